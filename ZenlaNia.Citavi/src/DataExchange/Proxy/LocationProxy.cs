/*
 * Collects the call number, library and notes of one location during import; the location's own
 * field types and their parent-reference variants read and write the same three strings. SetValue
 * is called once per imported field, with notes accumulating, IsValid then tells whether the
 * location is worth keeping, and SetEmpty resets the instance for the next one.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;

namespace ZenlaNia.Citavi.DataExchange.Proxy
{
    internal class LocationProxy
    {
        public string CallNumber = string.Empty;
        public string Library = string.Empty;
        public string Notes = string.Empty;

        /// <summary>
        /// Needs a call number or a library; a location with only notes counts as invalid.
        /// </summary>
        public bool IsValid
        {
            get { return CallNumber.Length > 0 || Library.Length > 0; }
        }

        public string GetValue(ImportFieldType fieldType)
        {
            switch (fieldType)
            {
                // Each parent-reference type and its plain counterpart share one field, so
                // whichever is set last wins for call number and library.
                case ImportFieldType.ParentReferenceLocationCallNumber:
                case ImportFieldType.LocationCallNumber:
                    return CallNumber;

                case ImportFieldType.ParentReferenceLocationLibrary:
                case ImportFieldType.LocationLibrary:
                    return Library;

                case ImportFieldType.ParentReferenceLocationNotes:
                case ImportFieldType.LocationNotes:
                    return Notes;

                // Unsupported types are logged as a warning and read as an empty string.
                default:
                    Telemetry.TrackTrace("ImportFieldType not supported", SeverityLevel.Warning, ("FieldType", fieldType));
                    return string.Empty;
            }
        }

        public void SetEmpty()
        {
            CallNumber = string.Empty;
            Library = string.Empty;
            Notes = string.Empty;
        }

        public void SetValue(ImportFieldType fieldType, string value)
        {
            switch (fieldType)
            {
                case ImportFieldType.ParentReferenceLocationCallNumber:
                case ImportFieldType.LocationCallNumber:
                    CallNumber = value;
                    break;

                case ImportFieldType.ParentReferenceLocationLibrary:
                case ImportFieldType.LocationLibrary:
                    Library = value;
                    break;

                case ImportFieldType.ParentReferenceLocationNotes:
                case ImportFieldType.LocationNotes:
                    // Notes from several fields are joined with CRLF, e.g. "x" then "y" gives
                    // "x\r\ny"; the first note is stored as given.
                    if(Notes.Length > 0)
                    {
                        Notes = Notes + "\r\n" + value;
                    }
                    else
                    {
                        Notes = value;
                    }
                    break;

                // Unsupported types are logged as warnings and leave every field unchanged.
                default:
                    Telemetry.TrackTrace("ImportFieldType not supported", SeverityLevel.Warning, ("FieldType", fieldType));
                    return;
            }
        }
    }
}
