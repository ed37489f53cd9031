/*
 * Normalises text entered for a reference property and orders two references by the value of that
 * property, with both choices driven by PropertyId. Clean picks one cleaning rule per property.
 * Compare first lets CompareStart settle null references and core-field grouping, and gets back
 * the sentinel -2 when these leave the order open. It then switches on PropertyId to a comparison
 * made for that property; date-like values run through two helpers whose sentinel codes are
 * combined. Equality of descriptors rests on PropertyId alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Metadata;

public sealed partial class ReferencePropertyDescriptor : CitaviPropertyDescriptor<Reference>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<ReferencePropertyDescriptor>
{
    /// <summary>
    /// Cleans the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>System.String.</returns>
    public string Clean(string value)
    {
        // The rule depends only on PropertyId, never on the reference the value belongs to, so the
        // same input always cleans to the same output for a given descriptor.
        switch (PropertyId)
        {
            // These six properties hold longer free text, so they use the parameterless Clean
            // overload rather than the flagged one used for the single-line properties below.
            case ReferencePropertyId.Abstract:
            case ReferencePropertyId.Evaluation:
            case ReferencePropertyId.Notes:
            case ReferencePropertyId.TableOfContents:
            case ReferencePropertyId.TextLinks:
            case ReferencePropertyId.Affiliation:
                return value.Clean();

            // AccessDate belongs to the group below, which strips characters flagged as Control
            // and Line_Separators before storing the value.
            case ReferencePropertyId.AccessDate:

            case ReferencePropertyId.Additions:
            case ReferencePropertyId.BibTeXKey:
            case ReferencePropertyId.CitationKey:
            case ReferencePropertyId.CoverPath:
            case ReferencePropertyId.CustomField1:
            case ReferencePropertyId.CustomField2:
            case ReferencePropertyId.CustomField3:
            case ReferencePropertyId.CustomField4:
            case ReferencePropertyId.CustomField5:
            case ReferencePropertyId.CustomField6:
            case ReferencePropertyId.CustomField7:
            case ReferencePropertyId.CustomField8:
            case ReferencePropertyId.CustomField9:
            case ReferencePropertyId.Date:
            case ReferencePropertyId.Date2:
            case ReferencePropertyId.Doi:
            case ReferencePropertyId.Edition:
            case ReferencePropertyId.Language:
            case ReferencePropertyId.LanguageCode:
            case ReferencePropertyId.Number:
            case ReferencePropertyId.NumberOfVolumes:
            case ReferencePropertyId.OnlineAddress:
            case ReferencePropertyId.OriginalCheckedBy:
            case ReferencePropertyId.OriginalPublication:
            case ReferencePropertyId.PageCount:
            case ReferencePropertyId.ParallelTitle:
            case ReferencePropertyId.Price:
            case ReferencePropertyId.PubMedId:
            case ReferencePropertyId.ShortTitle:
            case ReferencePropertyId.SpecificField1:
            case ReferencePropertyId.SpecificField2:
            case ReferencePropertyId.SpecificField3:
            case ReferencePropertyId.SpecificField4:
            case ReferencePropertyId.SpecificField5:
            case ReferencePropertyId.SpecificField6:
            case ReferencePropertyId.SpecificField7:
            case ReferencePropertyId.StorageMedium:
            case ReferencePropertyId.Subtitle:
            case ReferencePropertyId.SubtitleTagged:
            case ReferencePropertyId.Title:
            case ReferencePropertyId.TitleInOtherLanguages:
            case ReferencePropertyId.TitleSupplement:
            case ReferencePropertyId.TitleSupplementTagged:
            case ReferencePropertyId.TitleTagged:
            case ReferencePropertyId.TranslatedTitle:
            case ReferencePropertyId.UniformTitle:
            case ReferencePropertyId.Volume:
            case ReferencePropertyId.Year:
            case ReferencePropertyId.ArxivId:
            case ReferencePropertyId.PmcId:
                return value.Clean(IllegalCharacters.Control | IllegalCharacters.Line_Separators);

            // The value is cleaned first, so control and line-separator characters are gone before
            // the list is split.
            case ReferencePropertyId.PlaceOfPublication:
                value = value.Clean(IllegalCharacters.Control | IllegalCharacters.Line_Separators);

                // Each part between semicolons is trimmed and blank parts are dropped, e.g. "
                // Berlin ;;New York; " splits into " Berlin ", "", "New York" and " ", which trim
                // and filter to Berlin and New York.
                var placesOfPublication = value.Split(';').Select(item => new { item, trimmed = item.Trim() }).Where(a => !string.IsNullOrEmpty(a.trimmed)).Select(a => a.trimmed);

                // The parts are joined with "; ", so the example above comes back as "Berlin; New
                // York" and an input holding only semicolons and spaces becomes an empty string.
                return string.Join("; ", placesOfPublication);

            case ReferencePropertyId.SourceOfBibliographicInformation:
                value = value.Clean(IllegalCharacters.Control | IllegalCharacters.Line_Separators);
                // The cleaned text is passed to a Reference helper, and that helper's result is
                // what gets stored, not the cleaned text itself.
                return Reference.GetKnownSourceOfBibliographicInformationValueFromNameLocalized(value);

            case ReferencePropertyId.Isbn:
                // ISBN input skips the flagged Clean call here; all of its normalisation is left
                // to Reference.CleanIsbnInput.
                return Reference.CleanIsbnInput(value);

            default:

                // Any property not listed above is returned exactly as given, including a null
                // value.
                return value;
        }
    }

    /// <summary>
    /// Compares the specified left.
    /// </summary>
    /// <param name="x">The left.</param>
    /// <param name="y">The right.</param>
    /// <returns>System.Int32.</returns>
    public override int Compare(Reference x, Reference y) => Compare(x, y, false);

    /// <summary>
    /// With compareAsTableRows false, the core-field grouping in CompareStart applies and Edition,
    /// Number and Volume use the plain volume comparer. With it true, grouping is skipped and those
    /// four use the table-row comparer.
    /// </summary>
    public int Compare(Reference x, Reference y, bool compareAsTableRows)
    {
        // CompareStart can only return -1, 0, 1 or -2, so -2 safely means it has not decided.
        int result = CompareStart(x, y, compareAsTableRows);
        if (result != -2)
        {
            // A null reference or a core-field mismatch settles the order before any property
            // value is read, so the cases below may dereference x and y freely.
            return result;
        }

        switch (PropertyId)
        {
            case ReferencePropertyId.AbstractComplexity:
                return x.Abstract.TextComplexity.CompareTo(y.Abstract.TextComplexity);

            case ReferencePropertyId.AbstractSourceTextFormat:
                return x.Abstract.TextSourceTextFormat.CompareTo(y.Abstract.TextSourceTextFormat);

            case ReferencePropertyId.Authors:
                return x.Authors.CompareTo(y.Authors);

            case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
                return x.AuthorsOrEditorsOrOrganizations.CompareTo(y.AuthorsOrEditorsOrOrganizations);

            case ReferencePropertyId.Categories:
                // Copies of the category lists are sorted, so two references with the same
                // categories in a different order compare equal and the references' own
                // collections are not reordered.
                var xCategories = x.Categories.ToList();
                xCategories.Sort();
                var yCategories = y.Categories.ToList();
                yCategories.Sort();
                return xCategories.CompareTo(yCategories);

            case ReferencePropertyId.ChildReferences:
                return x.ChildReferences.CompareTo(y.ChildReferences);

            case ReferencePropertyId.CitationKeyUpdateType:
                return x.CitationKeyUpdateType.CompareTo(y.CitationKeyUpdateType);

            case ReferencePropertyId.Collaborators:
                return x.Collaborators.CompareTo(y.Collaborators);

            case ReferencePropertyId.CoverPath:
                return StringComparer.OrdinalIgnoreCase.Compare(x.CoverPath, y.CoverPath);

            case ReferencePropertyId.CustomField1:
            case ReferencePropertyId.CustomField2:
            case ReferencePropertyId.CustomField3:
            case ReferencePropertyId.CustomField4:
            case ReferencePropertyId.CustomField5:
            case ReferencePropertyId.CustomField6:
            case ReferencePropertyId.CustomField7:
            case ReferencePropertyId.CustomField8:
            case ReferencePropertyId.CustomField9:
                // The compare type comes from the custom-field settings of x's project, keyed by
                // this descriptor. Both references are compared under that type.
                switch (x.Project.ProjectSettings.CustomFields[this].CompareType)
                {
                    case CompareType.DateTime:
                        return DateTimeStringComparer.Default.Compare(x.GetValue(PropertyId).ToString(), y.GetValue(PropertyId).ToString());

                    case CompareType.Number:
                        return _customFieldNumberComparer.Compare(x.GetValue(PropertyId).ToString(), y.GetValue(PropertyId).ToString());

                    default:
                        // Custom fields that are neither dates nor numbers fall back to a
                        // culture-aware comparison of the GetCompareValue form of each value's
                        // string.
                        return StringComparer.CurrentCulture.Compare(x.GetValue(PropertyId).ToString().GetCompareValue(), y.GetValue(PropertyId).ToString().GetCompareValue());
                }

            case ReferencePropertyId.Edition:
            case ReferencePropertyId.EditionNumberResolved:
            case ReferencePropertyId.Number:
            case ReferencePropertyId.Volume:
                // Edition and volume values are compared as strings through one of two comparers.
                // compareAsTableRows decides which one.
                if (compareAsTableRows)
                {
                    return _volumeTableRowComparer.Compare(x.GetValue(PropertyId).ToString(), y.GetValue(PropertyId).ToString());
                }
                else
                {
                    return _volumeComparer.Compare(x.GetValue(PropertyId).ToString(), y.GetValue(PropertyId).ToString());
                }

            case ReferencePropertyId.Editors:
                return x.Editors.CompareTo(y.Editors);

            case ReferencePropertyId.EvaluationComplexity:
                return x.Evaluation.TextComplexity.CompareTo(y.Evaluation.TextComplexity);

            case ReferencePropertyId.EvaluationSourceTextFormat:
                return x.Evaluation.TextSourceTextFormat.CompareTo(y.Evaluation.TextSourceTextFormat);

            case ReferencePropertyId.Groups:
                return x.Groups.CompareTo(y.Groups);

            case ReferencePropertyId.HasLabel1:
                return x.HasLabel1.CompareTo(y.HasLabel1);

            case ReferencePropertyId.HasLabel2:
                return x.HasLabel2.CompareTo(y.HasLabel2);

            case ReferencePropertyId.Keywords:
                return x.Keywords.CompareTo(y.Keywords);

            case ReferencePropertyId.Locations:
                // The Locations comparison is made only after both collections have AutoSort on.
                // This changes x and y, and the switch is wrapped in suspended change notification
                // so that turning AutoSort on does not announce property changes during the
                // comparison.
                if (!x.Locations.AutoSort)
                {
                    x.SuspendPropertyChangeNotification();
                    x.Locations.AutoSort = true;
                    x.ResumePropertyChangeNotification();
                }
                if (!y.Locations.AutoSort)
                {
                    y.SuspendPropertyChangeNotification();
                    y.Locations.AutoSort = true;
                    y.ResumePropertyChangeNotification();
                }
                return x.Locations.CompareTo(y.Locations, null, true);

            case ReferencePropertyId.AccessDate:
            case ReferencePropertyId.OriginalCheckedBy:
                // These two properties compare their string forms as dates through the shared
                // DateTimeStringComparer.
                return DateTimeStringComparer.Default.Compare(x.GetValue(PropertyId).ToString(), y.GetValue(PropertyId).ToString());

            case ReferencePropertyId.Date:
            case ReferencePropertyId.Date2:
            case ReferencePropertyId.OriginalPublication:
            case ReferencePropertyId.Year:
            case ReferencePropertyId.YearResolved:
                var xText = x.GetValue(PropertyId).ToString();
                var yText = y.GetValue(PropertyId).ToString();

                // When both texts are plain integers they compare numerically, e.g. "999" against
                // "2010" gives -1, where an ordinal string comparison would put "999" last.
                if (int.TryParse(xText, out int xYear) && int.TryParse(yText, out int yYear))
                {
                    return xYear.CompareTo(yYear);
                }

                // byInPrint is -100 when neither text has in-print information, 1 when only x has
                // it, -1 when only y has it, and 0 when both do. byDateTime is -100 when neither
                // parses, -10 when only x parses, 10 when only y parses, and otherwise the
                // DateTimeInformation comparison.
                var byInPrint = CompareStringsByInPrintInformation(xText, yText);
                var byDateTime = CompareStringsByDateTimeInformation(xText, yText);

                //both are (°o°) (ref:is in print)
                if (byInPrint == 0)
                {
                    // Both are in print and only one parses as a date, so the ±10 code is returned
                    // unchanged: with only x parsing, -10 puts x first.
                    if (byDateTime == 10 || byDateTime == -10)
                    {
                        return byDateTime;
                    }
                }

                // Both are in print and both parse, so their date order decides.
                if (byInPrint == 0 && byDateTime != -100 && byDateTime != -10 && byDateTime != 10)
                {
                    return byDateTime;
                }

                // Both are in print and neither parses, so they count as equal.
                if (byInPrint == 0 && byDateTime == -100)
                {
                    return 0;
                }

                // Neither is in print and only one parses, so the code is negated and the parsable
                // text sorts after the unparsable one: only x parsing gives -10, returned as 10.
                if (byInPrint == -100)
                {
                    if (byDateTime == -10 || byDateTime == 10)
                    {
                        return -1 * byDateTime;
                    }
                }

                //distinction of years
                if (byInPrint == -100 && byDateTime != -100 && byDateTime != -10 && byDateTime != 10)
                {
                    return byDateTime;
                }

                //not a date or year
                if (byInPrint == -100 && byDateTime == -100)
                {
                    return 0;
                }

                // Exactly one is in print and only one parses. Here the in-print side decides and
                // sorts last, e.g. x in print with only y parsing gives byInPrint 1 and returns 1.
                if (byInPrint != -100 && byInPrint != 0)
                {
                    if (byDateTime == -10 || byDateTime == 10)
                    {
                        return byInPrint;
                    }
                }

                if (byInPrint != -100 && byInPrint != 0 && byDateTime != -100 && byDateTime != -10 && byDateTime != 10)
                {
                    // Exactly one is in print and both parse. The dates decide, and in-print
                    // status breaks a tie only when the dates compare equal.
                    if (byDateTime == 0)
                    {
                        return byInPrint;
                    }
                    else
                    {
                        return byDateTime;
                    }
                }

                // Exactly one is in print and neither parses, so the in-print text sorts after the
                // other.
                if (byInPrint != -100 && byInPrint != 0 && byDateTime == -100)
                {
                    return byInPrint;
                }

                // Any combination not matched above falls back to equal.
                if (byDateTime == -100)
                {
                    return 0;
                }

                return 0;

            case ReferencePropertyId.CreatedOn:
            case ReferencePropertyId.ModifiedOn:
                // These values are cast straight to DateTime, so this case assumes GetValue
                // returns a DateTime for them.
                return DateTime.Compare((DateTime)x.GetValue(PropertyId), (DateTime)y.GetValue(PropertyId));

            case ReferencePropertyId.CreatedBy:
            case ReferencePropertyId.ModifiedBy:
            case ReferencePropertyId.Abstract:
            case ReferencePropertyId.AbstractHtml:
            case ReferencePropertyId.AbstractRtf:
            case ReferencePropertyId.Additions:
            case ReferencePropertyId.BibTeXKey:
            case ReferencePropertyId.CitationKey:
            case ReferencePropertyId.Doi:
            case ReferencePropertyId.Evaluation:
            case ReferencePropertyId.EvaluationHtml:
            case ReferencePropertyId.EvaluationRtf:
            case ReferencePropertyId.FormattedReference:
            case ReferencePropertyId.Language:
            case ReferencePropertyId.Notes:
            case ReferencePropertyId.OnlineAddress:
            case ReferencePropertyId.ParallelTitle:
            case ReferencePropertyId.PlaceOfPublication:
            case ReferencePropertyId.PubMedId:
            case ReferencePropertyId.ShortTitle:
            case ReferencePropertyId.SourceOfBibliographicInformation:
            case ReferencePropertyId.SpecificField1:
            case ReferencePropertyId.SpecificField2:
            case ReferencePropertyId.SpecificField3:
            case ReferencePropertyId.SpecificField4:
            case ReferencePropertyId.SpecificField5:
            case ReferencePropertyId.SpecificField6:
            case ReferencePropertyId.SpecificField7:
            case ReferencePropertyId.StorageMedium:
            case ReferencePropertyId.Subtitle:
            case ReferencePropertyId.TableOfContents:
            case ReferencePropertyId.TableOfContentsHtml:
            case ReferencePropertyId.TableOfContentsRtf:
            case ReferencePropertyId.TextLinks:
            case ReferencePropertyId.Title:
            case ReferencePropertyId.TitleInOtherLanguages:
            case ReferencePropertyId.TitleSupplement:
            case ReferencePropertyId.TranslatedTitle:
            case ReferencePropertyId.UniformTitle:
            case ReferencePropertyId.Affiliation:
            case ReferencePropertyId.ArxivId:
            case ReferencePropertyId.PmcId:
                // Plain text properties compare by a culture-aware comparison of the
                // GetCompareValue form of each string value.
                return StringComparer.CurrentCulture.Compare(x.GetValue(PropertyId).ToString().GetCompareValue(), y.GetValue(PropertyId).ToString().GetCompareValue());

            case ReferencePropertyId.PageCount:
                return x.PageCount.CompareTo(y.PageCount);

            case ReferencePropertyId.NumberOfVolumes:
            case ReferencePropertyId.Price:
                // Number of volumes and price both go through _priceComparer on their string
                // forms.
                return _priceComparer.Compare(x.GetValue(PropertyId).ToString(), y.GetValue(PropertyId).ToString());

            case ReferencePropertyId.PageRange:
                return x.PageRange.CompareTo(y.PageRange);

            case ReferencePropertyId.FirstFootnoteCitationNumber:
            case ReferencePropertyId.IdentifyingLetter:
            case ReferencePropertyId.IndexInBibliography:
            case ReferencePropertyId.QuotationPageRange:
                // These four always compare equal, so sorting by them never orders any pair of
                // references.
                return 0;

            case ReferencePropertyId.Isbn:
                return x.Isbn.CompareTo(y.Isbn);

            case ReferencePropertyId.ParentReference:
                // A reference with no parent sorts before one that has a parent. Two with no
                // parent compare equal.
                if (x.ParentReference is null)
                {
                    return y.ParentReference is null ? 0 : -1;
                }
                if (y.ParentReference is null)
                {
                    return 1;
                }
                return x.ParentReference.CompareTo(y.ParentReference);

            case ReferencePropertyId.Periodical:
                // A null periodical sorts first, using the same pattern as ParentReference.
                if (x.Periodical is null)
                {
                    return y.Periodical is null ? 0 : -1;
                }
                if (y.Periodical is null)
                {
                    return 1;
                }
                return x.Periodical.CompareTo(y.Periodical);

            case ReferencePropertyId.Rating:
                return x.Rating.CompareTo(y.Rating);

            case ReferencePropertyId.ReferenceType:
                return x.ReferenceType.CompareTo(y.ReferenceType);

            case ReferencePropertyId.SeriesTitle:
                // A null series title sorts first. Two nulls compare equal.
                if (x.SeriesTitle is null)
                {
                    return y.SeriesTitle is null ? 0 : -1;
                }
                if (y.SeriesTitle is null)
                {
                    return 1;
                }
                return x.SeriesTitle.CompareTo(y.SeriesTitle);

            case ReferencePropertyId.SubtitleTagged:
                // The tagged subtitle is ordered by Subtitle's Compare with the same row flag, so
                // it sorts the same way as the plain field.
                return Subtitle.Compare(x, y, compareAsTableRows);

            case ReferencePropertyId.TitleTagged:
                // The tagged title sorts the same way as Title.
                return Title.Compare(x, y, compareAsTableRows);

            case ReferencePropertyId.TitleSupplementTagged:
                // The tagged title supplement sorts the same way as TitleSupplement.
                return TitleSupplement.Compare(x, y, compareAsTableRows);

            case ReferencePropertyId.Organizations:
                return x.Organizations.CompareTo(y.Organizations);

            case ReferencePropertyId.OthersInvolved:
                return x.OthersInvolved.CompareTo(y.OthersInvolved);

            case ReferencePropertyId.Publishers:
                return x.Publishers.CompareTo(y.Publishers);

            case ReferencePropertyId.Quotations:
                // As with Locations, AutoSort is switched on for both quotation collections under
                // suspended change notification before they are compared.
                if (!x.Quotations.AutoSort)
                {
                    x.SuspendPropertyChangeNotification();
                    x.Quotations.AutoSort = true;
                    x.ResumePropertyChangeNotification();
                }
                if (!y.Quotations.AutoSort)
                {
                    y.SuspendPropertyChangeNotification();
                    y.Quotations.AutoSort = true;
                    y.ResumePropertyChangeNotification();
                }
                return x.Quotations.CompareTo(y.Quotations);

            case ReferencePropertyId.QuotationsFiltered:
                return x.QuotationsFiltered.CompareTo(y.QuotationsFiltered);

            case ReferencePropertyId.SeriesTitleEditors:
                // A null collection of series title editors sorts first.
                if (x.SeriesTitleEditors is null)
                {
                    return y.SeriesTitleEditors is null ? 0 : -1;
                }
                if (y.SeriesTitleEditors is null)
                {
                    return 1;
                }
                return x.SeriesTitleEditors.CompareTo(y.SeriesTitleEditors);

            case ReferencePropertyId.ShortTitleUpdateType:
                return x.ShortTitleUpdateType.CompareTo(y.ShortTitleUpdateType);

            case ReferencePropertyId.StaticIds:
                return x.StaticIds.CompareTo(y.StaticIds);

            case ReferencePropertyId.TableOfContentsComplexity:
                return x.TableOfContents.TextComplexity.CompareTo(y.TableOfContents.TextComplexity);

            case ReferencePropertyId.TableOfContentsSourceTextFormat:
                return x.TableOfContents.TextSourceTextFormat.CompareTo(y.TableOfContents.TextSourceTextFormat);

            case ReferencePropertyId.Translators:
                return x.Translators.CompareTo(y.Translators);

            case ReferencePropertyId.Tasks:
                // Tasks follow the same AutoSort pattern as Locations and Quotations.
                if (!x.Tasks.AutoSort)
                {
                    x.SuspendPropertyChangeNotification();
                    x.Tasks.AutoSort = true;
                    x.ResumePropertyChangeNotification();
                }
                if (!y.Tasks.AutoSort)
                {
                    y.SuspendPropertyChangeNotification();
                    y.Tasks.AutoSort = true;
                    y.ResumePropertyChangeNotification();
                }
                return x.Tasks.CompareTo(y.Tasks);

            default:

                // Ids below 100 are cast to CitaviEntityPropertyId and handed to that shared
                // descriptor's two-argument Compare, so the row flag is not passed on.
                if ((int)PropertyId < 100)
                {
                    return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).Compare(x, y);
                }
                // Any other id without a case is logged as a warning trace with its PropertyId,
                // then treated as equal by the return 0 that follows the switch.
                Telemetry.TrackTrace("Comparison for ReferencePropertyId is not defined", SeverityLevel.Warning, ("PropertyId", PropertyId));
                break;
        }
        return 0;
    }

    /// <summary>
    /// Orders null references first: two nulls compare equal, x null gives -1 and y null gives 1.
    /// </summary>
    private int CompareStart(Reference x, Reference y, bool compareAsTableRows = false)
    {
        if (x is null)
        {
            return y is null ? 0 : -1;
        }
        if (y is null)
        {
            return 1;
        }
        // As soon as the title changes the items "jump": So we want to avoid that when the user selects a reference the sorting changes
        if (!compareAsTableRows && IsCoreField)
        {
            if (x.ReferenceType.CoreFields.Contains(CoreFieldId) && !y.ReferenceType.CoreFields.Contains(CoreFieldId))
            {
                return -1;
            }

            if (!x.ReferenceType.CoreFields.Contains(CoreFieldId) && y.ReferenceType.CoreFields.Contains(CoreFieldId))
            {
                return 1;
            }
        }
        // -2 means undecided: both references are non-null and either the grouping does not apply
        // or both sides fall in the same core-field group.
        return -2;
    }

    /// <summary>
    /// Codes -100, -10 and 10 mean that neither, only x, or only y parses as DateTimeInformation.
    /// When both parse, the result of their CompareTo is returned.
    /// </summary>
    private int CompareStringsByDateTimeInformation(string x, string y)
    {
        var hasDateTimeInformationX = DateTimeInformation.TryParse(x, out var dateTimeInformationX);
        var hasDateTimeInformationY = DateTimeInformation.TryParse(y, out var dateTimeInformationY);

        if (!hasDateTimeInformationX && !hasDateTimeInformationY)
        {
            return -100;
        }

        if (hasDateTimeInformationX && !hasDateTimeInformationY)
        {
            return -10;
        }

        if (!hasDateTimeInformationX && hasDateTimeInformationY)
        {
            return 10;
        }

        return dateTimeInformationX.CompareTo(dateTimeInformationY);
    }

    /// <summary>
    /// Codes -100, 1, -1 and 0 mean that neither, only x, only y, or both texts carry in-print
    /// information. A text with in-print information therefore sorts after one without.
    /// </summary>
    private int CompareStringsByInPrintInformation(string x, string y)
    {
        var hasInPrintX = x.ContainsInPrintInformation();
        var hasInPrintY = y.ContainsInPrintInformation();

        if (!hasInPrintX && !hasInPrintY)
        {
            return -100;
        }

        if (hasInPrintX && !hasInPrintY)
        {
            return 1;
        }

        if (!hasInPrintX && hasInPrintY)
        {
            return -1;
        }

        //both have in Print

        return 0;
    }

    /// <summary>
    /// Equalses the specified object.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns>System.Boolean.</returns>
    public override bool Equals(object obj) => Equals(obj as ReferencePropertyDescriptor);

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>true if the current object is equal to the <paramref name="other">other</paramref> parameter; otherwise, false.</returns>
    public bool Equals(ReferencePropertyDescriptor other)
    {
        return (other is not null) && (PropertyId == other.PropertyId);
    }

    /// <summary>
    /// Gets differences between References
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns>A list of PropertyDescriptors</returns>
    public static List<ReferencePropertyDescriptor> GetDifferences(Reference x, Reference y) => GetDifferences(x, y, null);
}
