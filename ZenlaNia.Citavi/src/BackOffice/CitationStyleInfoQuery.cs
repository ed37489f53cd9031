/*
 * Holds search criteria for citation styles and turns them into two outputs: a URL query string
 * and a local filter over a list of KnownCitationStyle items. Scalar criteria are plain
 * properties, where zero or a blank string means not set. Multi-valued criteria are sets that are
 * created on first access and filled by the caller. BuildQueryString checks every criterion in a
 * fixed order and emits only those that are set. FilterKnownCitationStyleList applies only the
 * name, culture, concentration area and citation system criteria, reading Name, Culture and
 * ConcentrationArea from the base class.
 */
using ZenlaNia.Citavi.Citations;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace ZenlaNia.Citavi.BackOffice;

/// <summary>
/// Extends CitaviResourceInfoQuery, whose Name, Culture and ConcentrationArea members are read
/// here; every other criterion is declared in this class. The criteria declared here start unset:
/// every enum property holds its default of zero, and no set is allocated until its getter runs.
/// </summary>
public class CitationStyleInfoQuery : CitaviResourceInfoQuery
{
    /// <summary>
    /// Backing fields for the multi-valued criteria. Each stays null until its public getter first
    /// runs, which then stores a new empty set. Nothing else in the class assigns them, so after
    /// first access the getter returns the same set instance every time.
    /// </summary>
    private HashSet<CitationSystem> _citationSystem;        
    private HashSet<StyleFinderBibliographySorting> _generalBibliographySorting;        
    private HashSet<StyleFinderPersonNameOrder> _bibliographyBookAuthorsNameOrder;
    private HashSet<StyleFinderEnumerationSeparator> _bibliographyBookAuthorsSeparator;
    private HashSet<StyleFinderEnumerationSeparator> _bibliographyBookAuthorsLastAuthorSeparator;
    private HashSet<StyleFinderPersonFirstNameFormat> _bibliographyBookAuthorsFirstNameFormat;
    private HashSet<StyleFinderBasicFontStyle> _bibliographyBookAuthorsLastNameFontStyle;
    private HashSet<StyleFinderPunctuationBefore> _bibliographyBookPunctuationBeforeYear;
    private HashSet<StyleFinderBasicFontStyle> _bibliographyBookTitleFontStyle;
    private HashSet<StyleFinderPersonNameOrder> _bibliographyBookEditedEditorsNameOrder;
    private HashSet<StyleFinderPersonFirstNameFormat> _bibliographyBookEditedEditorsFirstNameFormat;
    private HashSet<StyleFinderBasicFontStyle> _bibliographyBookEditedEditorsLastNameFontStyle;
    private HashSet<StyleFinderPunctuationBefore> _bibliographyJournalArticlePunctuationBeforeYear;
    private HashSet<StyleFinderBasicFontStyle> _bibliographyJournalArticleTitleFontStyle;
    private HashSet<StyleFinderBasicFontStyle> _bibliographyJournalArticlePeriodicalNameFontStyle;
    private HashSet<StyleFinderBasicFontStyle> _shortCitationAuthorsEditorsOrOrganizationsFontStyle;
    private HashSet<StyleFinderPunctuationBefore> _shortCitationYearPunctuationBefore;
    private HashSet<StyleFinderPunctuationBefore> _shortCitationQuotationPageRangePunctuationBefore;

    /// <summary>
    /// Getter-only: callers choose systems by adding to the returned set, not by replacing it. An
    /// empty set means no restriction in both places: the query string leaves the parameter out,
    /// and FilterKnownCitationStyleList accepts any citation system.
    /// </summary>
    public HashSet<CitationSystem> CitationSystem
    {
        get { return _citationSystem ??= new HashSet<CitationSystem>(); }
    }
    /// <summary>
    /// Free-text criteria such as this one are sent unchanged when not null, empty or whitespace.
    /// They take no part in FilterKnownCitationStyleList.
    /// </summary>
    public string Comment { get; set; }
    public string GeneralBasedOnStyleName { get; set; }
    public string GeneralAbbreviations { get; set; }
    public string GeneralKeywords { get; set; }
    /// <summary>
    /// The StyleFinderStyleUsesProperty criteria below count as unset while their value is zero,
    /// the enum default. Any other value is sent under its enum name through ToString. None of them
    /// affects FilterKnownCitationStyleList.
    /// </summary>
    public StyleFinderStyleUsesProperty GeneralUsesBibliography { get; set; }
    /// <summary>
    /// Like the other set-valued criteria, this set is sent as one comma-separated list of enum
    /// names. It cannot hold duplicates because it is a HashSet.
    /// </summary>
    public HashSet<StyleFinderBibliographySorting> GeneralBibliographySorting
    {
        get { return _generalBibliographySorting ??= new HashSet<StyleFinderBibliographySorting>(); }
    }
    public StyleFinderStyleUsesProperty GeneralUsesFullReferenceInBibliography { get; set; }
    public StyleFinderStyleUsesProperty GeneralUsesFullReferenceInFootnote { get; set; }
    public StyleFinderStyleUsesProperty GeneralUsesRepeatedFootnoteCitationConditionalTemplates { get; set; }
    public StyleFinderStyleUsesProperty GeneralUsesRepeatedInTextCitationConditionalTemplates { get; set; }
    public StyleFinderStyleUsesProperty GeneralUsesLiteralElementIbid { get; set; }
    public StyleFinderStyleUsesProperty GeneralUsesQuotationPrefixVgl { get; set; }
    public StyleFinderStyleUsesProperty GeneralUsesFirstFootnoteCitationNumber { get; set; }
    public StyleFinderStyleUsesProperty GeneralUsesCitationKey { get; set; }

    public StyleFinderStyleUsesProperty GeneralUsesIndexInBibliography { get; set; }
    public StyleFinderStyleUsesProperty GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy { get; set; }
    /// <summary>
    /// StyleFinderEnumeration criteria follow the same rule as the StyleFinderStyleUsesProperty
    /// ones: zero means unset, and any other value is sent by name.
    /// </summary>
    public StyleFinderEnumeration BibliographyBookAuthorsEnumeration { get; set; }
    /// <summary>
    /// Each of the name order, separator, first-name format and font style sets may hold several
    /// values. The query string carries all of them in one parameter instead of repeating the key.
    /// </summary>
    public HashSet<StyleFinderPersonNameOrder> BibliographyBookAuthorsNameOrder
    {
        get { return _bibliographyBookAuthorsNameOrder ??= new HashSet<StyleFinderPersonNameOrder>(); }
    }
    public HashSet<StyleFinderEnumerationSeparator> BibliographyBookAuthorsSeparator
    {
        get { return _bibliographyBookAuthorsSeparator ??= new HashSet<StyleFinderEnumerationSeparator>(); }
    }
    public HashSet<StyleFinderEnumerationSeparator> BibliographyBookAuthorsLastAuthorSeparator
    {
        get { return _bibliographyBookAuthorsLastAuthorSeparator ??= new HashSet<StyleFinderEnumerationSeparator>(); }
    }
    public HashSet<StyleFinderPersonFirstNameFormat> BibliographyBookAuthorsFirstNameFormat
    {
        get { return _bibliographyBookAuthorsFirstNameFormat ??= new HashSet<StyleFinderPersonFirstNameFormat>(); }
    }
    public HashSet<StyleFinderBasicFontStyle> BibliographyBookAuthorsLastNameFontStyle
    {
        get { return _bibliographyBookAuthorsLastNameFontStyle ??= new HashSet<StyleFinderBasicFontStyle>(); }
    }
    public HashSet<StyleFinderPunctuationBefore> BibliographyBookPunctuationBeforeYear
    {
        get { return _bibliographyBookPunctuationBeforeYear ??= new HashSet<StyleFinderPunctuationBefore>(); }
    }
    public HashSet<StyleFinderBasicFontStyle> BibliographyBookTitleFontStyle
    {
        get { return _bibliographyBookTitleFontStyle ??= new HashSet<StyleFinderBasicFontStyle>(); }
    }
    public StyleFinderStyleUsesProperty BibliographyBookTitleUsesQuotationMarks { get; set; }
    public StyleFinderStyleUsesProperty BibliographyBookUsesPublisher { get; set; }
    public StyleFinderEnumeration BibliographyBookPlaceOfPublicationEnumeration { get; set; }
    public StyleFinderStyleUsesProperty BibliographyBookUsesEdition { get; set; }
    public StyleFinderStyleUsesProperty BibliographyBookEditionUsesSuperscript { get; set; }
    public StyleFinderStyleUsesProperty BibliographyBookUsesSeriesTitle { get; set; }
    /// <summary>
    /// Editor criteria mirror the author criteria above and are serialized the same way, under
    /// their own parameter names.
    /// </summary>
    public StyleFinderEnumeration BibliographyBookEditedEditorsEnumeration { get; set; }
    public HashSet<StyleFinderPersonNameOrder> BibliographyBookEditedEditorsNameOrder
    {
        get { return _bibliographyBookEditedEditorsNameOrder ??= new HashSet<StyleFinderPersonNameOrder>(); }
    }
    public HashSet<StyleFinderPersonFirstNameFormat> BibliographyBookEditedEditorsFirstNameFormat
    {
        get { return _bibliographyBookEditedEditorsFirstNameFormat ??= new HashSet<StyleFinderPersonFirstNameFormat>(); }
    }
    public HashSet<StyleFinderBasicFontStyle> BibliographyBookEditedEditorsLastNameFontStyle
    {
        get { return _bibliographyBookEditedEditorsLastNameFontStyle ??= new HashSet<StyleFinderBasicFontStyle>(); }
    }
    public StyleFinderStyleUsesProperty BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks { get; set; }
    public HashSet<StyleFinderPunctuationBefore> BibliographyJournalArticlePunctuationBeforeYear
    {
        get { return _bibliographyJournalArticlePunctuationBeforeYear ??= new HashSet<StyleFinderPunctuationBefore>(); }
    }
    public HashSet<StyleFinderBasicFontStyle> BibliographyJournalArticleTitleFontStyle
    {
        get { return _bibliographyJournalArticleTitleFontStyle ??= new HashSet<StyleFinderBasicFontStyle>(); }
    }
    public StyleFinderStyleUsesProperty BibliographyJournalArticleTitleUsesQuotationMarks { get; set; }
    public StyleFinderStyleUsesProperty BibliographyJournalArticleUsesPeriodicalName { get; set; }
    public HashSet<StyleFinderBasicFontStyle> BibliographyJournalArticlePeriodicalNameFontStyle
    {
        get { return _bibliographyJournalArticlePeriodicalNameFontStyle ??= new HashSet<StyleFinderBasicFontStyle>(); }
    }
    public StyleFinderStyleUsesProperty BibliographyJournalArticlePeriodicalNameUsesAbbreviation { get; set; }
    public StyleFinderStyleUsesProperty BibliographyJournalArticlePeriodicalNameUsesQuotationMarks { get; set; }
    public StyleFinderStyleUsesProperty BibliographyJournalArticleUsesIssueNumber { get; set; }
    public StyleFinderStyleUsesProperty BibliographyJournalArticleIssueNumberUsesPrefix { get; set; }
    public StyleFinderStyleUsesProperty BibliographyJournalArticleVolumeUsesPrefix { get; set; }
    public StyleFinderStyleUsesProperty BibliographyJournalArticlePageRangeUsesPrefix { get; set; }
    public StyleFinderStyleUsesProperty BibliographyInternetDocumentOnlineAddressUsesPrefix { get; set; }
    public StyleFinderStyleUsesProperty BibliographyInternetDocumentUsesAccessDate { get; set; }
    /// <summary>
    /// Short-citation criteria, like the bibliography ones, reach only the query string; the local
    /// filter ignores them.
    /// </summary>
    public StyleFinderEnumeration ShortCitationAuthorsEditorsOrOrganizationsEnumeration { get; set; }
    public HashSet<StyleFinderBasicFontStyle> ShortCitationAuthorsEditorsOrOrganizationsFontStyle
    {
        get { return _shortCitationAuthorsEditorsOrOrganizationsFontStyle ??= new HashSet<StyleFinderBasicFontStyle>(); }
    }
    public HashSet<StyleFinderPunctuationBefore> ShortCitationYearPunctuationBefore
    {
        get { return _shortCitationYearPunctuationBefore ??= new HashSet<StyleFinderPunctuationBefore>(); }
    }
    /// <summary>
    /// This switch and the page range criteria after it are serialized independently. The
    /// punctuation set and the prefix value are sent whenever they are set, whatever this property
    /// holds.
    /// </summary>
    public StyleFinderStyleUsesProperty ShortCitationUsesQuotationPageRange { get; set; }
    public HashSet<StyleFinderPunctuationBefore> ShortCitationQuotationPageRangePunctuationBefore
    {
        get { return _shortCitationQuotationPageRangePunctuationBefore ??= new HashSet<StyleFinderPunctuationBefore>(); }
    }
    public StyleFinderStyleUsesProperty ShortCitationQuotationPageRangeUsesPrefix { get; set; }
    public StyleFinderStyleUsesProperty ShortCitationQuotationPageRangeHasFormattingError { get; set; }
    /// <summary>
    /// Builds the query text from every criterion that is set, in the fixed order of the checks
    /// below, which is also the order of the pairs in the result. Reading a set property here runs
    /// its getter, so after one call every backing set exists, empty if the caller never used it.
    /// Parameter names come from nameof, so renaming a property also renames its parameter.
    /// </summary>
    internal override string BuildQueryString()
    {
        // Keys stay in the order they are added, which fixes the order of the pairs produced at
        // the end.
        NameValueCollection queryStringParameters = new NameValueCollection();

        // Unlike the enum criteria declared in this class, ConcentrationArea is sent as its
        // integer value. The filter method treats it as a bit mask, so a value that combines bits
        // goes out as one number; for example, bits 1 and 4 together give 5.
        if (ConcentrationArea != 0)
            queryStringParameters.Add(nameof(ConcentrationArea), ((int)ConcentrationArea).ToString());
        // Culture and Name are skipped when null, empty or whitespace-only. Otherwise they are
        // added unchanged and escaped only in the final join.
        if (!string.IsNullOrWhiteSpace(Culture))
            queryStringParameters.Add(nameof(Culture), Culture);
        if (!string.IsNullOrWhiteSpace(Name))
            queryStringParameters.Add(nameof(Name), Name);
        if (!string.IsNullOrWhiteSpace(Comment))
            queryStringParameters.Add(nameof(Comment), Comment);
        if (CitationSystem.Count > 0)
        {
            // Citation systems are sent as their integer values, unlike the other set criteria,
            // which are sent as enum names. Example: a set holding the values 2 and 7 gives the
            // value "2,7" before encoding. The order follows the set's enumeration and is not sorted.
            var value = CitationSystem.Select(item => ((int)item).ToString());
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(CitationSystem), string.Join(",", value));
        }
        // These three strings follow the same blank-skipping rule as Name and Comment.
        if (!string.IsNullOrWhiteSpace(GeneralBasedOnStyleName))
            queryStringParameters.Add(nameof(GeneralBasedOnStyleName), GeneralBasedOnStyleName);
        if (!string.IsNullOrWhiteSpace(GeneralAbbreviations))
            queryStringParameters.Add(nameof(GeneralAbbreviations), GeneralAbbreviations);
        if (!string.IsNullOrWhiteSpace(GeneralKeywords))
            queryStringParameters.Add(nameof(GeneralKeywords), GeneralKeywords);
        // A zero value is skipped. Otherwise ToString gives the name of the declared member, not
        // its number.
        if (GeneralUsesBibliography != 0)
            queryStringParameters.Add(nameof(GeneralUsesBibliography), GeneralUsesBibliography.ToString());
        // Set criteria go out as enum names joined by commas. For example, a set holding members A
        // and B gives "A,B", which the final escaping turns into "A%2CB". The order follows the
        // set's enumeration and is not sorted.
        if (GeneralBibliographySorting.Count > 0)
        {
            // Interpolation formats each enum value the same way ToString does, so these names
            // match those used for the scalar enum criteria.
            var value = GeneralBibliographySorting.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(GeneralBibliographySorting), string.Join(",", value));
        }
        if (GeneralUsesFullReferenceInBibliography != 0)
            queryStringParameters.Add(nameof(GeneralUsesFullReferenceInBibliography), GeneralUsesFullReferenceInBibliography.ToString());
        if (GeneralUsesFullReferenceInFootnote != 0)
            queryStringParameters.Add(nameof(GeneralUsesFullReferenceInFootnote), GeneralUsesFullReferenceInFootnote.ToString());
        if (GeneralUsesRepeatedFootnoteCitationConditionalTemplates != 0)
            queryStringParameters.Add(nameof(GeneralUsesRepeatedFootnoteCitationConditionalTemplates), GeneralUsesRepeatedFootnoteCitationConditionalTemplates.ToString());
        if (GeneralUsesRepeatedInTextCitationConditionalTemplates != 0)
            queryStringParameters.Add(nameof(GeneralUsesRepeatedInTextCitationConditionalTemplates), GeneralUsesRepeatedInTextCitationConditionalTemplates.ToString());
        if (GeneralUsesLiteralElementIbid != 0)
            queryStringParameters.Add(nameof(GeneralUsesLiteralElementIbid), GeneralUsesLiteralElementIbid.ToString());
        if (GeneralUsesQuotationPrefixVgl != 0)
            queryStringParameters.Add(nameof(GeneralUsesQuotationPrefixVgl), GeneralUsesQuotationPrefixVgl.ToString());
        if (GeneralUsesFirstFootnoteCitationNumber != 0)
            queryStringParameters.Add(nameof(GeneralUsesFirstFootnoteCitationNumber), GeneralUsesFirstFootnoteCitationNumber.ToString());
        if (GeneralUsesCitationKey != 0)
            queryStringParameters.Add(nameof(GeneralUsesCitationKey), GeneralUsesCitationKey.ToString());
        if (GeneralUsesIndexInBibliography != 0)
            queryStringParameters.Add(nameof(GeneralUsesIndexInBibliography), GeneralUsesIndexInBibliography.ToString());
        if (GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy != 0)
            queryStringParameters.Add(nameof(GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy), GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy.ToString());
        // Enumeration criteria are scalar: one value, sent by name like the uses-property
        // criteria.
        if (BibliographyBookAuthorsEnumeration != 0)
            queryStringParameters.Add(nameof(BibliographyBookAuthorsEnumeration), BibliographyBookAuthorsEnumeration.ToString());
        if (BibliographyBookAuthorsNameOrder.Count > 0)
        {
            var value = BibliographyBookAuthorsNameOrder.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyBookAuthorsNameOrder), string.Join(",", value));
        }
        if (BibliographyBookAuthorsSeparator.Count > 0)
        {
            var value = BibliographyBookAuthorsSeparator.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyBookAuthorsSeparator), string.Join(",", value));
        }
        if (BibliographyBookAuthorsLastAuthorSeparator.Count > 0)
        {
            var value = BibliographyBookAuthorsLastAuthorSeparator.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyBookAuthorsLastAuthorSeparator), string.Join(",", value));
        }
        if (BibliographyBookAuthorsFirstNameFormat.Count > 0)
        {
            var value = BibliographyBookAuthorsFirstNameFormat.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyBookAuthorsFirstNameFormat), string.Join(",", value));
        }
        if (BibliographyBookAuthorsLastNameFontStyle.Count > 0)
        {
            var value = BibliographyBookAuthorsLastNameFontStyle.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyBookAuthorsLastNameFontStyle), string.Join(",", value));
        }
        if (BibliographyBookPunctuationBeforeYear.Count > 0)
        {
            var value = BibliographyBookPunctuationBeforeYear.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyBookPunctuationBeforeYear), string.Join(",", value));
        }
        if (BibliographyBookTitleFontStyle.Count > 0)
        {
            var value = BibliographyBookTitleFontStyle.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyBookTitleFontStyle), string.Join(",", value));
        }
        if (BibliographyBookTitleUsesQuotationMarks != 0)
            queryStringParameters.Add(nameof(BibliographyBookTitleUsesQuotationMarks), BibliographyBookTitleUsesQuotationMarks.ToString());
        if (BibliographyBookUsesPublisher != 0)
            queryStringParameters.Add(nameof(BibliographyBookUsesPublisher), BibliographyBookUsesPublisher.ToString());
        if (BibliographyBookPlaceOfPublicationEnumeration != 0)
            queryStringParameters.Add(nameof(BibliographyBookPlaceOfPublicationEnumeration), BibliographyBookPlaceOfPublicationEnumeration.ToString());
        if (BibliographyBookUsesEdition != 0)
            queryStringParameters.Add(nameof(BibliographyBookUsesEdition), BibliographyBookUsesEdition.ToString());
        if (BibliographyBookEditionUsesSuperscript != 0)
            queryStringParameters.Add(nameof(BibliographyBookEditionUsesSuperscript), BibliographyBookEditionUsesSuperscript.ToString());
        if (BibliographyBookUsesSeriesTitle != 0)
            queryStringParameters.Add(nameof(BibliographyBookUsesSeriesTitle), BibliographyBookUsesSeriesTitle.ToString());
        if (BibliographyBookEditedEditorsEnumeration != 0)
            queryStringParameters.Add(nameof(BibliographyBookEditedEditorsEnumeration), BibliographyBookEditedEditorsEnumeration.ToString());
        // The editor sets go out under their own keys. The author and editor name-order sets
        // therefore stay separate parameters even when they hold the same values.
        if (BibliographyBookEditedEditorsNameOrder.Count > 0)
        {
            var value = BibliographyBookEditedEditorsNameOrder.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyBookEditedEditorsNameOrder), string.Join(",", value));
        }
        if (BibliographyBookEditedEditorsFirstNameFormat.Count > 0)
        {
            var value = BibliographyBookEditedEditorsFirstNameFormat.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyBookEditedEditorsFirstNameFormat), string.Join(",", value));
        }
        if (BibliographyBookEditedEditorsLastNameFontStyle.Count > 0)
        {
            var value = BibliographyBookEditedEditorsLastNameFontStyle.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyBookEditedEditorsLastNameFontStyle), string.Join(",", value));
        }
        if (BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks != 0)
            queryStringParameters.Add(nameof(BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks), BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks.ToString());
        if (BibliographyJournalArticlePunctuationBeforeYear.Count > 0)
        {
            var value = BibliographyJournalArticlePunctuationBeforeYear.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyJournalArticlePunctuationBeforeYear), string.Join(",", value));
        }
        if (BibliographyJournalArticleTitleFontStyle.Count > 0)
        {
            var value = BibliographyJournalArticleTitleFontStyle.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyJournalArticleTitleFontStyle), string.Join(",", value));
        }
        if (BibliographyJournalArticleTitleUsesQuotationMarks != 0)
            queryStringParameters.Add(nameof(BibliographyJournalArticleTitleUsesQuotationMarks), BibliographyJournalArticleTitleUsesQuotationMarks.ToString());
        if (BibliographyJournalArticleUsesPeriodicalName != 0)
            queryStringParameters.Add(nameof(BibliographyJournalArticleUsesPeriodicalName), BibliographyJournalArticleUsesPeriodicalName.ToString());
        if (BibliographyJournalArticlePeriodicalNameFontStyle.Count > 0)
        {
            var value = BibliographyJournalArticlePeriodicalNameFontStyle.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(BibliographyJournalArticlePeriodicalNameFontStyle), string.Join(",", value));
        }
        if (BibliographyJournalArticlePeriodicalNameUsesAbbreviation != 0)
            queryStringParameters.Add(nameof(BibliographyJournalArticlePeriodicalNameUsesAbbreviation), BibliographyJournalArticlePeriodicalNameUsesAbbreviation.ToString());
        if (BibliographyJournalArticlePeriodicalNameUsesQuotationMarks != 0)
            queryStringParameters.Add(nameof(BibliographyJournalArticlePeriodicalNameUsesQuotationMarks), BibliographyJournalArticlePeriodicalNameUsesQuotationMarks.ToString());
        if (BibliographyJournalArticleUsesIssueNumber != 0)
            queryStringParameters.Add(nameof(BibliographyJournalArticleUsesIssueNumber), BibliographyJournalArticleUsesIssueNumber.ToString());
        if (BibliographyJournalArticleIssueNumberUsesPrefix != 0)
            queryStringParameters.Add(nameof(BibliographyJournalArticleIssueNumberUsesPrefix), BibliographyJournalArticleIssueNumberUsesPrefix.ToString());
        if (BibliographyJournalArticleVolumeUsesPrefix != 0)
            queryStringParameters.Add(nameof(BibliographyJournalArticleVolumeUsesPrefix), BibliographyJournalArticleVolumeUsesPrefix.ToString());
        if (BibliographyJournalArticlePageRangeUsesPrefix != 0)
            queryStringParameters.Add(nameof(BibliographyJournalArticlePageRangeUsesPrefix), BibliographyJournalArticlePageRangeUsesPrefix.ToString());
        if (BibliographyInternetDocumentOnlineAddressUsesPrefix != 0)
            queryStringParameters.Add(nameof(BibliographyInternetDocumentOnlineAddressUsesPrefix), BibliographyInternetDocumentOnlineAddressUsesPrefix.ToString());
        if (BibliographyInternetDocumentUsesAccessDate != 0)
            queryStringParameters.Add(nameof(BibliographyInternetDocumentUsesAccessDate), BibliographyInternetDocumentUsesAccessDate.ToString());
        // Short-citation criteria come last, so when set they end the query string.
        if (ShortCitationAuthorsEditorsOrOrganizationsEnumeration != 0)
            queryStringParameters.Add(nameof(ShortCitationAuthorsEditorsOrOrganizationsEnumeration), ShortCitationAuthorsEditorsOrOrganizationsEnumeration.ToString());
        if (ShortCitationAuthorsEditorsOrOrganizationsFontStyle.Count > 0)
        {
            var value = ShortCitationAuthorsEditorsOrOrganizationsFontStyle.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(ShortCitationAuthorsEditorsOrOrganizationsFontStyle), string.Join(",", value));
        }
        if (ShortCitationYearPunctuationBefore.Count > 0)
        {
            var value = ShortCitationYearPunctuationBefore.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(ShortCitationYearPunctuationBefore), string.Join(",", value));
        }
        if (ShortCitationUsesQuotationPageRange != 0)
            queryStringParameters.Add(nameof(ShortCitationUsesQuotationPageRange), ShortCitationUsesQuotationPageRange.ToString());
        if (ShortCitationQuotationPageRangePunctuationBefore.Count > 0)
        {
            var value = ShortCitationQuotationPageRangePunctuationBefore.Select(item => $"{item}");
            if (value.Count() > 0)
                queryStringParameters.Add(nameof(ShortCitationQuotationPageRangePunctuationBefore), string.Join(",", value));
        }
        if (ShortCitationQuotationPageRangeUsesPrefix != 0)
            queryStringParameters.Add(nameof(ShortCitationQuotationPageRangeUsesPrefix), ShortCitationQuotationPageRangeUsesPrefix.ToString());
        // Last check. After it, the collection holds one entry for each criterion that is set on
        // this instance.
        if (ShortCitationQuotationPageRangeHasFormattingError != 0)
            queryStringParameters.Add(nameof(ShortCitationQuotationPageRangeHasFormattingError), ShortCitationQuotationPageRangeHasFormattingError.ToString());

        // Each key is added once, so every GetValues call yields one entry and each pair appears
        // exactly once. Values are percent-encoded, so commas, '&', '=', '#' or spaces inside a
        // value do not split the query text. Example: ConcentrationArea 5 and Culture "de" give
        // "ConcentrationArea=5&Culture=de". When no criterion is set, the result is an empty
        // string.
        var values = queryStringParameters.AllKeys.SelectMany(key => queryStringParameters.GetValues(key), (key, value) => string.Format("{0}={1}", key, Uri.EscapeDataString(value)));
        // The result has no leading '?', so anything that appends it to a URL has to add that
        // separator itself.
        return string.Join("&", values);
    }
    /// <summary>
    /// Applies the name, culture, concentration area and citation system criteria to an in-memory
    /// list. A null or empty input gives null rather than an empty sequence, so callers must check
    /// for null. Every other criterion of this class is ignored here, including all Bibliography
    /// and ShortCitation ones.
    /// </summary>
    public IEnumerable<KnownCitationStyle> FilterKnownCitationStyleList(IEnumerable<KnownCitationStyle> knownCitationStyles)
    {
        if (knownCitationStyles is null)
            return null;
        // Count() walks the whole input once. The query returned below walks it again each time it
        // is read.
        if (knownCitationStyles.Count() == 0)
            return null;
        // The filter is lazy: nothing is tested until the result is enumerated. The lambda reads
        // this object's criteria at that moment, so changes made after the call but before
        // enumeration change the outcome. A style is kept only when all four tests pass.
        return knownCitationStyles.Where(item =>
        {
            // Name matches as a case-insensitive substring: "apa" matches "APA 7th edition", and
            // an empty Name matches everything. Culture must equal the style's two-letter language
            // name exactly, so "de" matches a de-AT style, "de-AT" matches nothing, and a style
            // without a culture is dropped. For ConcentrationArea, every bit set in the query must
            // also be set on the style. A query of 3 against a style of 7 gives 3 & 7 = 3 and
            // passes; against 5 it gives 1 and fails. Zero skips this test.
            if (string.IsNullOrEmpty(Name) || item.Name.ToLower().IndexOf(Name.ToLower()) != -1)
                if (string.IsNullOrEmpty(Culture) || item.Culture != null && (item.Culture.TwoLetterISOLanguageName == Culture))
                    if (ConcentrationArea == 0 || ((ConcentrationArea & item.ConcentrationArea) == ConcentrationArea))
                        return CitationSystem.Count == 0 || CitationSystem.Contains(item.CitationSystem);
            // Reached when the name, culture or concentration area test fails. The citation system
            // test returns directly above: it accepts any system when the set is empty and
            // otherwise only a system contained in the set.
            return false;
        });
    }
}
