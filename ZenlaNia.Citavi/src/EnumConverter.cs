/*
 * Translates names from an older naming scheme into the current ReferenceTypeId and
 * ReferencePropertyId enum values. Each method first renames the known legacy spellings and then
 * parses the resulting string with ParseEnum. The type conversion reports any exception from the
 * mapping or the parse as warning telemetry and returns ReferenceTypeId.None. The property
 * conversion has no exception handling, so a parse failure reaches its caller. Two legacy property
 * names have no current counterpart and yield ReferencePropertyId.None.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.ApplicationInsights;
using System;

namespace ZenlaNia.Citavi
{
    internal static class EnumConverter
    {
        /// <summary>
        /// Converts a legacy reference type name to a ReferenceTypeId
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static ReferenceTypeId ConvertLegacyReferenceTypeName(string name)
        {
            try
            {
                // Only the listed legacy names are rewritten. For example, "Monograph" becomes
                // "Book" before parsing, while a current name such as "Book" passes through
                // unchanged.
                switch (name)
                {
                    case "ArchivesMaterial":
                        name = "ArchiveMaterial";
                        break;
                    case "AudioPlay":
                        name = "RadioPlay";
                        break;
                    case "CollectedEdition":
                        name = "BookEdited";
                        break;
                    case "Monograph":
                        name = "Book";
                        break;
                    case "MusicScore":
                        name = "MusicTrack";
                        break;
                    case "RadioOrTVTransmission":
                        name = "Broadcast";
                        break;
                    case "Record":
                        name = "File";
                        break;
                    case "RecordAlbum":
                        name = "MusicAlbum";
                        break;
                    case "StandardSpecificationSheet":
                        name = "Standard";
                        break;
                }

                return name.ParseEnum<ReferenceTypeId>();
            }
            catch (Exception ex)
            {
                // The exception is recorded and not rethrown, so control falls through to the None
                // return below.
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
            }

            // This line is reached only after an exception was caught, since the try block returns
            // on success.
            return ReferenceTypeId.None;
        }

        internal static ReferencePropertyId ConvertReferencePropertyId(string referencePropertyIdString)
        {
            // The result starts as None, so any case that does not assign a value returns None.
            var result = ReferencePropertyId.None;
            switch (referencePropertyIdString)
            {
                case "Comment":
                    result = ReferencePropertyId.Evaluation;
                    break;
                case "FreeText1":
                    result = ReferencePropertyId.CustomField1;
                    break;
                case "FreeText2":
                    result = ReferencePropertyId.CustomField2;
                    break;
                case "FreeText3":
                    result = ReferencePropertyId.CustomField3;
                    break;
                case "FreeText4":
                    result = ReferencePropertyId.CustomField4;
                    break;
                case "Institutions":
                    result = ReferencePropertyId.Organizations;
                    break;
                case "Journal":
                    result = ReferencePropertyId.Periodical;
                    break;
                case "AuthorsOrEditorsOrInstitutions":
                    result = ReferencePropertyId.AuthorsOrEditorsOrOrganizations;
                    break;
                case "NumberOfPages":
                    result = ReferencePropertyId.PageCount;
                    break;
                case "PlacePublished":
                    result = ReferencePropertyId.PlaceOfPublication;
                    break;
                case "SpecialText1":
                    result = ReferencePropertyId.SpecificField1;
                    break;
                case "SpecialText2":
                    result = ReferencePropertyId.SpecificField2;
                    break;
                case "SpecialText3":
                    result = ReferencePropertyId.SpecificField3;
                    break;
                case "SpecialText4":
                    result = ReferencePropertyId.SpecificField4;
                    break;
                case "SpecialText5":
                    result = ReferencePropertyId.SpecificField5;
                    break;
                case "SpecialText6":
                    result = ReferencePropertyId.SpecificField6;
                    break;
                case "SpecialText7":
                    result = ReferencePropertyId.SpecificField7;
                    break;
                case "Title1":
                    result = ReferencePropertyId.Title;
                    break;
                case "Title2":
                    result = ReferencePropertyId.Subtitle;
                    break;
                case "TitleSource":
                    result = ReferencePropertyId.SourceOfBibliographicInformation;
                    break;
                // These two names have no current property, so they return None without reaching
                // ParseEnum.
                case "FileType": // non existent
                    break;
                case "DefaultLocationID": // non existent
                    break;

                default:
                    // Any name that is not listed is parsed as it stands, for example "Title" maps
                    // to ReferencePropertyId.Title. Nothing here catches an exception thrown by
                    // the parse.
                    result = referencePropertyIdString.ParseEnum<ReferencePropertyId>();
                    break;
            }

            return result;
        }

    }
}
