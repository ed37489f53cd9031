/*
 * Names each property that a citation style analysis reports, and tags every member with an Order
 * number. Order has nothing to do with a member's place in the list, which follows names only
 * loosely. The Order numbers fall into bands of thousands: 1000s for general style data, 3000s for
 * short citations, 4000s for books, 5000s for internet documents and 6000s for journal articles.
 * The bands continue up to 8000s for errors and duplicates and 9000s for identity, master and
 * version data.
 */
namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// No member has an explicit value, so each member's integer is its place in this list.
    /// Inserting or reordering members shifts the integers of all later ones, while their Order
    /// numbers stay as written.
    /// </summary>
    public enum CitationStyleAnalysisPropertyId
    {
        /// <summary>
        /// This member is first in the list but not first by Order: it has 4000, whereas the lowest
        /// Order, 1000, belongs to GeneralInternalName.
        /// </summary>
        [Order(4000)] BibliographyBookAuthorsEnumeration,
        [Order(4016)] BibliographyBookAuthorsFirstNameFormat,
        [Order(4012)] BibliographyBookAuthorsLastAuthorSeparator,
        [Order(4015)] BibliographyBookAuthorsLastNameFontStyle,
        [Order(4014)] BibliographyBookAuthorsNameOrder,
        [Order(4011)] BibliographyBookAuthorsSeparator,
        [Order(4080)] BibliographyBookEditedEditorsEnumeration,
        [Order(4086)] BibliographyBookEditedEditorsFirstNameFormat,
        [Order(4085)] BibliographyBookEditedEditorsLastNameFontStyle,
        [Order(4081)] BibliographyBookEditedEditorsNameOrder,
        [Order(4041)] BibliographyBookEditionUsesSuperscript,
        [Order(4075)] BibliographyBookPlaceOfPublicationEnumeration,
        [Order(4021)] BibliographyBookPunctuationBeforeYear,
        [Order(4030)] BibliographyBookPunctuationBeforeTitle,
        [Order(4031)] BibliographyBookTitleFontStyle,
        [Order(4032)] BibliographyBookTitleUsesQuotationMarks,
        [Order(4040)] BibliographyBookUsesEdition,
        [Order(4070)] BibliographyBookUsesPublisher,
        [Order(4050)] BibliographyBookUsesSeriesTitle,
        [Order(4020)] BibliographyBookYearSucceedsAuthor,
        [Order(7015)] BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks,
        [Order(5010)] BibliographyInternetDocumentOnlineAddressUsesPrefix,
        [Order(5015)] BibliographyInternetDocumentUsesAccessDate,
        [Order(6051)] BibliographyJournalArticleIssueNumberUsesPrefix,
        [Order(6060)] BibliographyJournalArticlePageRangeUsesPrefix,
        [Order(6034)] BibliographyJournalArticlePeriodicalNameFontStyle,
        [Order(6032)] BibliographyJournalArticlePeriodicalNameUsesAbbreviation,
        [Order(6020)] BibliographyJournalArticlePunctuationBeforeYear,
        [Order(6010)] BibliographyJournalArticleTitleFontStyle,
        [Order(6015)] BibliographyJournalArticleTitleUsesQuotationMarks,
        [Order(6040)] BibliographyJournalArticleUsesIssueNumber,
        [Order(6030)] BibliographyJournalArticleUsesPeriodicalName,
        [Order(6045)] BibliographyJournalArticleVolumeUsesPrefix,
        /// <summary>
        /// Shares Order 6060 with BibliographyJournalArticlePageRangeUsesPrefix, so an Order value
        /// does not single out one member.
        /// </summary>
        [Order(6060)] BibliographyUsesDoi,
        /// <summary>
        /// Likewise shares 6051 with BibliographyJournalArticleIssueNumberUsesPrefix.
        /// </summary>
        [Order(6051)] BibliographyUsesIssueNumber,
        /// <summary>
        /// Order 4072 places it inside the book band, between BibliographyBookUsesPublisher at 4070
        /// and the place of publication at 4075, although its name has no Book in it.
        /// </summary>
        [Order(4072)] BibliographyUsesPublisher,
        [Order(6065)] BibliographyUsesPubMedId,
        [Order(6066)] BibliographyUsesPMCID,
        /// <summary>
        /// The General prefix does not fix the band: this member is 1080, while
        /// GeneralCompilationErrors is 8035 and GeneralCreatedOn is 9000.
        /// </summary>
        [Order(1080)] GeneralAbbreviations,
        [Order(1090)] GeneralBasedOnStyleName,
        [Order(1025)] GeneralBibliographySorting,
        [Order(1015)] GeneralCitationSystem,
        [Order(8035)] GeneralCompilationErrors,
        [Order(8030)] GeneralComponentPartScripts,
        [Order(1095)] GeneralConcentrationAreas,
        [Order(9070)] GeneralContentVersion,
        [Order(9000)] GeneralCreatedOn,
        [Order(9060)] GeneralFileName,
        [Order(7050)] GeneralHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage,
        [Order(9050)] GeneralId,
        [Order(1000)] GeneralInternalName,
        [Order(8010)] GeneralIsDuplicate,
        [Order(9055)] GeneralIsMaster,
        [Order(6052)] GeneralJournalArticleHasFormattingBasedOnPagination,
        [Order(6021)] GeneralJournalArticleUsesYearAndOriginalPublication,
        [Order(1085)] GeneralKeywords,
        [Order(1010)] GeneralLanguage,
        [Order(9020)] GeneralMasterId,
        [Order(9025)] GeneralMasterReplicaGroup,
        [Order(9015)] GeneralModifiedBy,
        [Order(9010)] GeneralModifiedOn,
        [Order(8021)] GeneralPersonFieldElementHasOrganizationNameFormattingDiscrepancy,
        [Order(9030)] GeneralStoredSchemaVersion,
        [Order(1020)] GeneralUsesBibliography,
        [Order(2040)] GeneralUsesCitationKey,
        [Order(2025)] GeneralUsesFirstFootnoteCitationNumber,
        [Order(1028)] GeneralUsesFullReferenceInBibliography,
        [Order(1018)] GeneralUsesFullReferenceInFootnote,
        [Order(2060)] GeneralUsesOriginalPublication,
        [Order(2090)] GeneralUsesIndexInBibliography,
        [Order(2010)] GeneralUsesLiteralElementIbid,
        [Order(2050)] GeneralUsesQuotationPrefixVgl,
        [Order(2020)] GeneralUsesRepeatedFootnoteCitationConditionalTemplates,
        [Order(2030)] GeneralUsesRepeatedInTextCitationConditionalTemplates,
        [Order(3000)] ShortCitationAuthorsEditorsOrOrganizationsEnumeration,
        [Order(3010)] ShortCitationAuthorsEditorsOrOrganizationsFontStyle,
        /// <summary>
        /// The index-in-bibliography properties run from 3090 to 3092 with font style first,
        /// although this list puts bracket type first.
        /// </summary>
        [Order(3091)] ShortCitationIndexInBibliographyBracketType,
        [Order(3092)] ShortCitationIndexInBibliographyBracketPosition,
        /// <summary>
        /// Shares 3092 with ShortCitationIndexInBibliographyBracketPosition.
        /// </summary>
        [Order(3092)] ShortCitationIndexInBibliographyUsesSuperscript,
        [Order(3090)] ShortCitationIndexInBibliographyFontStyle,
        [Order(3085)] ShortCitationIsInSquareBrackets,
        /// <summary>
        /// This error property has 8020, which puts it in the error band rather than with the other
        /// short citation page range entries at 3080 to 3082.
        /// </summary>
        [Order(8020)] ShortCitationQuotationPageRangeHasFormattingError,
        [Order(3081)] ShortCitationQuotationPageRangePunctuationBefore,
        [Order(3082)] ShortCitationQuotationPageRangeUsesPrefix,
        [Order(3080)] ShortCitationUsesQuotationPageRange,
        [Order(3020)] ShortCitationYearPunctuationBefore
    }
}
