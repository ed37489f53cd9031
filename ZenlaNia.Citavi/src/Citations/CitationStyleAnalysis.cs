/*
 * Works out Style Finder settings from a CitationStyle. The constructor stores the style and a
 * fixed list of reference use cases. Each public property is a lazy getter: it returns its backing
 * field once that field holds something other than Unknown. Otherwise it reads the person field
 * element of the Book bibliography fallback template (through other properties of this class),
 * maps the engine's values for name format, name order, font style or separator text onto a
 * StyleFinder enum, stores the result and returns it. Getters fall back to NotApplicable when the
 * element they need is absent.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// This class lets you analyze a citation style and map the results into Style Finder settings.
	/// </summary>
    public partial class CitationStyleAnalysis
	{
		#region Private Fields

		#region General

		#region Styles

		/// <summary>
		/// Text setting that starts as "Unknown" rather than null; it has no Unknown enum value to
		/// test against the way the enum-typed settings below do.
		/// </summary>
		private string _generalComponentPartScripts = "Unknown";
		/// <summary>
		/// Backing fields for the enum-typed settings. Each getter treats the value Unknown as "not
		/// yet computed", then overwrites it with the mapped result. A later read of the same
		/// instance returns the stored value without repeating the analysis.
		/// </summary>
		private StyleFinderEnumeration _bibliographyBookAuthorsEnumeration;
		private StyleFinderPersonFirstNameFormat _bibliographyBookAuthorsFirstNameFormat;
		private StyleFinderEnumerationSeparator _bibliographyBookAuthorsLastAuthorSeparator;
		private StyleFinderBasicFontStyle _bibliographyBookAuthorsLastNameFontStyle;
		private StyleFinderPersonNameOrder _bibliographyBookAuthorsNameOrder;
		private StyleFinderEnumerationSeparator _bibliographyBookAuthorsSeparator;
		private StyleFinderEnumeration _bibliographyBookEditedEditorsEnumeration;
		private StyleFinderPersonFirstNameFormat _bibliographyBookEditedEditorsFirstNameFormat;
		private StyleFinderBasicFontStyle _bibliographyBookEditedEditorsLastNameFontStyle;
		private StyleFinderPersonNameOrder _bibliographyBookEditedEditorsNameOrder;
		private StyleFinderStyleUsesProperty _bibliographyBookEditionUsesSuperscript;
		private StyleFinderEnumeration _bibliographyBookPlaceOfPublicationEnumeration;
		private StyleFinderPunctuationBefore _bibliographyBookPunctuationBeforeYear;
		private StyleFinderPunctuationBefore _bibliographyBookPunctuationBeforeTitle;
		private StyleFinderBasicFontStyle _bibliographyBookTitleFontStyle;
		private StyleFinderStyleUsesProperty _bibliographyBookTitleUsesQuotationMarks;
		private StyleFinderStyleUsesProperty _bibliographyBookUsesEdition;
		private StyleFinderStyleUsesProperty _bibliographyBookUsesPublisher;
		private StyleFinderStyleUsesProperty _bibliographyBookUsesSeriesTitle;
		private StyleFinderStyleUsesProperty _bibliographyBookYearSucceedsAuthor;
		private StyleFinderStyleUsesProperty _bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks;
		private StyleFinderStyleUsesProperty _bibliographyInternetDocumentOnlineAddressUsesPrefix;
		private StyleFinderStyleUsesProperty _bibliographyInternetDocumentUsesAccessDate;
		private StyleFinderStyleUsesProperty _bibliographyJournalArticleIssueNumberUsesPrefix;
		private StyleFinderStyleUsesProperty _bibliographyJournalArticlePageRangeUsesPrefix;
		private StyleFinderBasicFontStyle _bibliographyJournalArticlePeriodicalNameFontStyle;
		private StyleFinderStyleUsesProperty _bibliographyJournalArticlePeriodicalNameUsesAbbreviation;
		private StyleFinderPunctuationBefore _bibliographyJournalArticlePunctuationBeforeYear;
		private StyleFinderBasicFontStyle _bibliographyJournalArticleTitleFontStyle;
		private StyleFinderStyleUsesProperty _bibliographyJournalArticleTitleUsesQuotationMarks;
		private StyleFinderStyleUsesProperty _bibliographyJournalArticleUsesIssueNumber;
		private StyleFinderStyleUsesProperty _bibliographyJournalArticleUsesPeriodicalName;
		private StyleFinderStyleUsesProperty _bibliographyJournalArticleVolumeUsesPrefix;
		private StyleFinderStyleUsesProperty _bibliographyUsesDoi;
		private StyleFinderStyleUsesProperty _bibliographyUsesPubMedId;
		private StyleFinderStyleUsesProperty _bibliographyUsesPMCID;
		private StyleFinderStyleUsesProperty _bibliographyUsesPublisher;
		private StyleFinderStyleUsesProperty _bibliographyUsesIssueNumber;

		#endregion

		#region Meta information


		/// <summary>
		/// Meta-information settings. The two flags below are text fields that start as "No"
		/// instead of being left null.
		/// </summary>
		private string _generalAbbreviations;
		private StyleFinderBibliographySorting _generalBibliographySorting;
		private string _generalConcentrationAreas;
		private StyleFinderStyleUsesProperty _generalJournalArticleHasFormattingBasedOnPagination;
		private StyleFinderStyleUsesProperty _generalJournalArticleUsesYearAndOriginalPublication;
		private string _generalKeywords;
		private string _languageISOCode;
		private string _generalIsDuplicate = "No";
		private string _generalIsMaster = "No";
		private string _generalMasterReplicaGroup;
		private StyleFinderStyleUsesProperty _generalPersonFieldElementHasOrganizationNameFormattingDiscrepancy;
		private StyleFinderStyleUsesProperty _generalUsesBibliography;
		private StyleFinderStyleUsesProperty _generalUsesCitationKey;
		private StyleFinderStyleUsesProperty _generalUsesFirstFootnoteCitationNumber;
		private StyleFinderStyleUsesProperty _generalUsesFullReferenceInBibliography;
		private StyleFinderStyleUsesProperty _generalUsesFullReferenceInFootnote;
		private StyleFinderStyleUsesProperty _generalUsesIndexInBibliography;
		private StyleFinderStyleUsesProperty _generalUsesLiteralElementIbid;
		private StyleFinderStyleUsesProperty _generalUsesOriginalPublication;
		private StyleFinderStyleUsesProperty _generalUsesQuotationPrefixVgl;
		private StyleFinderStyleUsesProperty _generalUsesRepeatedFootnoteCitationConditionalTemplates;
		private StyleFinderStyleUsesProperty _generalUsesRepeatedInTextCitationConditionalTemplates;
		private StyleFinderStyleUsesProperty _generalHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage;

		#endregion

		#region Shortcitation

		/// <summary>
		/// Short-citation settings, kept in the same cached form as the bibliography settings
		/// above.
		/// </summary>
		private StyleFinderEnumeration _shortCitationAuthorsEditorsOrOrganizationsEnumeration;
		private StyleFinderBasicFontStyle _shortCitationAuthorsEditorsOrOrganizationsFontStyle;
		private StyleFinderStyleUsesProperty _shortCitationQuotationPageRangeHasFormattingError;
		private StyleFinderPunctuationBefore _shortCitationQuotationPageRangePunctuationBefore;
		private StyleFinderStyleUsesProperty _shortCitationQuotationPageRangeUsesPrefix;
		private StyleFinderStyleUsesProperty _shortCitationIndexInBibliographyUsesSuperscript;
		private StyleFinderBasicFontStyle _shortCitationIndexInBibliographyFontStyle;
		private StyleFinderPunctuationBefore _shortCitationIndexInBibliographyBracketType;
		private StyleFinderPropertyPosition _shortCitationIndexInBibliographyBracketPosition;
		private StyleFinderStyleUsesProperty _shortCitationIsInSquareBrackets;
		private StyleFinderStyleUsesProperty _shortCitationUsesQuotationPageRange;
		private StyleFinderPunctuationBefore _shortCitationYearPunctuationBefore;

        #endregion
        #endregion // Styles

        #region Analysis

        /// <summary>
        /// The style under analysis. It is set once in the constructor and is never null after
        /// construction, because the constructor rejects null.
        /// </summary>
        private CitationStyle _citationStyle;
        /// <summary>
        /// Working collections, use cases, templates and single elements that the analysis reads
        /// from. The property getters use them as inputs, while the StyleFinder fields above hold
        /// the mapped outputs.
        /// </summary>
        private IEnumerable<TemplateUseCase> _allInTextTemplateUseCases;
        private IEnumerable<TemplateUseCase> _allFootnoteTemplateUseCases;
        private IEnumerable<TemplateUseCase> _allBibliographyTemplateUseCases;
        private IEnumerable<TemplateUseCase> _allTemplateUseCases;
        private IEnumerable<Template> _allTemplates;
        private IEnumerable<Template> _allInTextTemplates;
        private IEnumerable<Template> _allInTextFallbackTemplates;
        private IEnumerable<ConditionalTemplate> _allInTextConditionalTemplates;
        private IEnumerable<Template> _allFootnoteTemplates;
        private IEnumerable<FallbackTemplate> _allFootnoteFallbackTemplates;
        private IEnumerable<Template> _allBibliographyTemplates;
        private IEnumerable<Template> _allJournalArticleTemplates;
        private IEnumerable<ComponentPart> _allUsedComponentParts;
        private IEnumerable<IElement> _allUsedElements;
        private IEnumerable<ReferencePropertyId> _allUsedReferenceProperties;
        private IEnumerable<ReferenceUseCase> _analyzedReferenceUseCases;
        private IEnumerable<TemplateUseCase> _analyzedInTextTemplateUseCases;
        private IEnumerable<TemplateUseCase> _analyzedFootnoteTemplateUseCases;
        private IEnumerable<TemplateUseCase> _analyzedInTextAndFootnoteTemplateUseCases;
        private IEnumerable<TemplateUseCase> _analyzedBibliographyTemplateUseCases;
        private IEnumerable<TemplateUseCase> _analyzedTemplateUseCases;
        private IEnumerable<Template> _analyzedTemplates;
        private IEnumerable<Template> _analyzedInTextTemplates;
        private IEnumerable<Template> _analyzedInTextFallbackTemplates;
        private IEnumerable<ConditionalTemplate> _analyzedInTextConditionalTemplates;
        private IEnumerable<Template> _analyzedFootnoteTemplates;
        private IEnumerable<FallbackTemplate> _analyzedFootnoteFallbackTemplates;
        private IEnumerable<ConditionalTemplate> _analyzedFootnoteConditionalTemplates;
        private IEnumerable<Template> _analyzedInTextAndFootnoteTemplates;
        private IEnumerable<Template> _analyzedFootnoteAndInTextTemplates;
        private IEnumerable<Template> _analyzedInTextAndFootnoteFallbackTemplates;
        private IEnumerable<Template> _analyzedFootnoteAndInTextFallbackTemplates;
        private IEnumerable<Template> _analyzedBibliographyTemplates;
        private Template _analyzedShortCitationFallbackTemplate;
        private IEnumerable<ComponentPart> _analyzedShortCitationFallbackTemplateComponentParts;
        private IEnumerable<IElement> _analyzedShortCitationFallbackTemplateFlattenedElementsList;
        private PersonFieldElement _analyzedShortCitationAuthorEditorOrOrganizationFieldElement;
        private ComponentPart _analyzedShortCitationAuthorEditorOrOrganizationComponentPart;
        private IndexInBibliographyFieldElement _analyzedShortCitationIndexInBibliographyFieldElement;
        private ComponentPart _analyzedShortCitationIndexInBibliographyComponentPart;
        private DateTimeFieldElement _analyzedShortCitationYearFieldElement;
        private ComponentPart _analyzedShortCitationYearComponentPart;
        private QuotationPageRangeFieldElement _analyzedShortCitationQuotationPageRangeFieldElement;
        private ComponentPart _analyzedShortCitationQuotationPageRangeComponentPart;
        private IEnumerable<ComponentPart> _analyzedComponentParts;
        private IEnumerable<ComponentPart> _analyzedFootnoteConditionalTemplatesComponentParts;
        private IEnumerable<ComponentPart> _analyzedInTextComponentParts;
        private IEnumerable<ComponentPart> _analyzedInTextConditionalTemplatesComponentParts;
        private IEnumerable<ComponentPart> _analyzedFootnoteComponentParts;
        private IEnumerable<ComponentPart> _analyzedInTextAndFootnoteComponentParts;
        private IEnumerable<ComponentPart> _analyzedBibliographyComponentParts;
        private TemplateUseCase _inTextBookTemplateUseCase;
        private IEnumerable<Template> _inTextBookTemplates;
        private Template _inTextBookFallbackTemplate;
        private TemplateUseCase _inTextBookEditedTemplateUseCase;
        private IEnumerable<Template> _inTextBookEditedTemplates;
        private Template _inTextBookEditedFallbackTemplate;
        private TemplateUseCase _inTextContributionInBookEditedTemplateUseCase;
        private IEnumerable<Template> _inTextContributionInBookEditedTemplates;
        private Template _inTextContributionInBookEditedFallbackTemplate;
        private TemplateUseCase _inTextJournalArticleTemplateUseCase;
        private IEnumerable<Template> _inTextJournalArticleTemplates;
        private Template _inTextJournalArticleFallbackTemplate;
        private TemplateUseCase _footnoteBookTemplateUseCase;
        private IEnumerable<Template> _footnoteBookTemplates;
        private Template _footnoteBookFallbackTemplate;
        private TemplateUseCase _footnoteBookEditedTemplateUseCase;
        private IEnumerable<Template> _footnoteBookEditedTemplates;
        private Template _footnoteBookEditedFallbackTemplate;
        private TemplateUseCase _footnoteContributionInBookEditedTemplateUseCase;
        private IEnumerable<Template> _footnoteContributionInBookEditedTemplates;
        private Template _footnoteContributionInBookEditedFallbackTemplate;
        private TemplateUseCase _footnoteJournalArticleTemplateUseCase;
        private IEnumerable<Template> _footnoteJournalArticleTemplates;
        private Template _footnoteJournalArticleFallbackTemplate;
        /// <summary>
        /// Flattened element lists and single field elements picked from the fallback templates.
        /// Getters such as the Book authors settings test these for null or emptiness before
        /// reading any formatting from them.
        /// </summary>
        private IEnumerable<IElement> _footnoteJournalArticleFallbackTemplateFlattenedElementList;
        private PeriodicalFieldElement _footnoteJournalArticlePeriodicalFieldElement;
        private TemplateUseCase _bibliographyBookTemplateUseCase;
        private IEnumerable<Template> _bibliographyBookTemplates;
        private Template _bibliographyBookFallbackTemplate;
        private IEnumerable<IElement> _bibliographyBookFallbackTemplateFlattenedElementList;
        private PersonFieldElement _bibliographyBookAuthorsPersonFieldElement;
        private TextFieldElement _bibliographyBookTitleFieldElement;
        private DateTimeFieldElement _bibliographyBookYearFieldElement;
        private PlaceOfPublicationFieldElement _bibliographyBookPlaceOfPublicationFieldElement;
        private NumericFieldElement _bibliographyBookEditionFieldElement;
        private TemplateUseCase _bibliographyBookEditedTemplateUseCase;
        private IEnumerable<Template> _bibliographyBookEditedTemplates;
        private Template _bibliographyBookEditedFallbackTemplate;
        private IEnumerable<IElement> _bibliographyBookEditedFallbackTemplateFlattenedElementList;
        private PersonFieldElement _bibliographyBookEditedEditorsPersonFieldElement;
        private TemplateUseCase _bibliographyContributionInBookEditedTemplateUseCase;
        private IEnumerable<Template> _bibliographyContributionInBookEditedTemplates;
        private Template _bibliographyContributionInBookEditedFallbackTemplate;
        private IEnumerable<IElement> _bibliographyContributionInBookEditedFallbackTemplateFlattenedElementList;
        private TextFieldElement _bibliographyContributionInBookEditedTitleOfContributionFieldElement;
        private TemplateUseCase _bibliographyJournalArticleTemplateUseCase;
        private IEnumerable<Template> _bibliographyJournalArticleTemplates;
        private Template _bibliographyJournalArticleFallbackTemplate;
        private IEnumerable<IElement> _bibliographyJournalArticleFallbackTemplateFlattenedElementList;
        private TextFieldElement _bibliographyJournalArticleTitleFieldElement;
        private DateTimeFieldElement _bibliographyJournalArticleYearFieldElement;
        private PeriodicalFieldElement _bibliographyJournalArticlePeriodicalFieldElement;
        private NumericFieldElement _bibliographyJournalArticleIssueNumberFieldElement;
        private TemplateUseCase _bibliographyInternetDocumentTemplateUseCase;
        private IEnumerable<Template> _bibliographyInternetDocumentTemplates;
        private Template _bibliographyInternetDocumentFallbackTemplate;
        private IEnumerable<IElement> _bibliographyInternetDocumentFallbackTemplateFlattenedElementList;
        private ElectronicAddressFieldElement _bibliographyInternetDocumentOnlineAddressFieldElement;
        private DateTimeFieldElement _bibliographyInternetDocumentAccessDateFieldElement;
        /// <summary>
        /// Static, so this one list of property descriptors is shared by every
        /// CitationStyleAnalysis instance rather than held per style.
        /// </summary>
        private static List<CitationStyleAnalysisPropertyDescriptor> _properties;

        #endregion

        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the CitationStyleAnalysis class for the passed CitationStyle object.
        /// </summary>
        /// <param name="citationStyle">The CitationStyle object that is to be analyzed.</param>
        /// <exception cref="System.ArgumentNullException" />
        public CitationStyleAnalysis(CitationStyle citationStyle)
        {
            // A null style is rejected at once, so every later getter can rely on _citationStyle
            // being set.
            if (citationStyle == null) throw new ArgumentNullException("CitationStyle");

            _citationStyle = citationStyle;
            // The fixed set of reference use cases analyzed for every style: journal article,
            // book, edited book, a contribution paired with an edited book, and internet document.
            // It is built fresh for each instance, and no other reference type is part of this
            // list.
            _analyzedReferenceUseCases = new[]{
                new ReferenceUseCase(ReferenceType.JournalArticle),
                new ReferenceUseCase(ReferenceType.Book),
                new ReferenceUseCase(ReferenceType.BookEdited),
                new ReferenceUseCase(ReferenceType.Contribution, ReferenceType.BookEdited),
                new ReferenceUseCase(ReferenceType.InternetDocument)
            };
        }
        #endregion
        #region Properties
        /// <summary>
        /// Enumeration setting for Book Bibliography reference type: Authors.
        /// </summary>
        public StyleFinderEnumeration BibliographyBookAuthorsEnumeration
        {
            // Maps whether the Book authors list is abbreviated onto Abbreviated or All, or
            // reports NotApplicable when there is no Book fallback template content or no authors
            // element.
            get
            {
                #region Value retrieval

                // Cache check: after the first successful read the stored value is returned
                // directly, and none of the properties below are consulted again.
                if (_bibliographyBookAuthorsEnumeration != StyleFinderEnumeration.Unknown) return _bibliographyBookAuthorsEnumeration;

                // Three conditions each lead to NotApplicable: the flattened element list is null,
                // the list has zero elements, or no authors person element was found. Count()
                // walks the whole sequence to test for emptiness.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyBookAuthorsPersonFieldElement == null)
                {
                    // NotApplicable is stored as well, so an absent element is not looked up again
                    // on the next read.
                    _bibliographyBookAuthorsEnumeration = StyleFinderEnumeration.NotApplicable;
                    return _bibliographyBookAuthorsEnumeration;
                }

                // The element's Abbreviate flag alone decides the result: true gives Abbreviated,
                // false gives All. No author count or threshold is consulted here.
                if (BibliographyBookAuthorsPersonFieldElement.Abbreviate) _bibliographyBookAuthorsEnumeration = StyleFinderEnumeration.Abbreviated;
                else _bibliographyBookAuthorsEnumeration = StyleFinderEnumeration.All;

                return _bibliographyBookAuthorsEnumeration;

                #endregion Value retrieval
            }
        }
        /// <summary>
        /// Style setting for Book Bibliography reference type: Authors' first name format.
        /// </summary>
        public StyleFinderPersonFirstNameFormat BibliographyBookAuthorsFirstNameFormat
        {
            // Translates the first name format of the Book authors element into the Style Finder
            // enum.
            get
            {
                #region Value retrieval

                if (_bibliographyBookAuthorsFirstNameFormat != StyleFinderPersonFirstNameFormat.Unknown) return _bibliographyBookAuthorsFirstNameFormat;

                // Unlike the enumeration getter above, only the person element is checked here,
                // not the flattened element list.
                if (BibliographyBookAuthorsPersonFieldElement == null)
                {
                    _bibliographyBookAuthorsFirstNameFormat = StyleFinderPersonFirstNameFormat.NotApplicable;
                    return _bibliographyBookAuthorsFirstNameFormat;
                }

                // Only the first group's first name format is read; any second group formatting on
                // the element does not affect this setting.
                switch (BibliographyBookAuthorsPersonFieldElement.FirstGroupFirstNameFormat)
                {
                    case NameFormat.Abbreviated:
                        _bibliographyBookAuthorsFirstNameFormat = StyleFinderPersonFirstNameFormat.Abbreviated;
                        break;

                    case NameFormat.AbbreviatedCompact:
                        _bibliographyBookAuthorsFirstNameFormat = StyleFinderPersonFirstNameFormat.AbbreviatedCompact;
                        break;

                    case NameFormat.AbbreviatedNoPeriod:
                        _bibliographyBookAuthorsFirstNameFormat = StyleFinderPersonFirstNameFormat.AbbreviatedNoPeriod;
                        break;

                    case NameFormat.Compact:
                        _bibliographyBookAuthorsFirstNameFormat = StyleFinderPersonFirstNameFormat.Compact;
                        break;

                    case NameFormat.Full:
                        _bibliographyBookAuthorsFirstNameFormat = StyleFinderPersonFirstNameFormat.Full;
                        break;

                    // Any NameFormat value without its own case, including values added to the
                    // enum later, is reported as Other rather than Unknown, so the result is still
                    // cached.
                    default:
                        _bibliographyBookAuthorsFirstNameFormat = StyleFinderPersonFirstNameFormat.Other;
                        break;
                }

                return _bibliographyBookAuthorsFirstNameFormat;

                #endregion Value retrieval
            }
        }
        /// <summary>
        /// Style setting for Book Bibliography reference type: Authors'list last author separator.
        /// </summary>
        public StyleFinderEnumerationSeparator BibliographyBookAuthorsLastAuthorSeparator
        {
            // Classifies the text placed before the last author in the Book bibliography as a
            // symbol (comma, semicolon, slash, ampersand), a localized word "and", or Other.
            get
            {
                #region Value retrieval

                // Same cache check as the other getters; a stored Comma, WordAnd, Other or
                // NotApplicable is returned as is.
                if (_bibliographyBookAuthorsLastAuthorSeparator != StyleFinderEnumerationSeparator.Unknown) return _bibliographyBookAuthorsLastAuthorSeparator;

                // Same guard as BibliographyBookAuthorsEnumeration: no template content or no
                // authors element gives NotApplicable, and that value is stored.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyBookAuthorsPersonFieldElement == null)
                {
                    _bibliographyBookAuthorsLastAuthorSeparator = StyleFinderEnumerationSeparator.NotApplicable;
                    return _bibliographyBookAuthorsLastAuthorSeparator;
                }

                // When FirstGroupLength is -1, the separator is taken from the first group. Any
                // other length reads the second group's last person separator instead.
                var lastPersonSeparator = BibliographyBookAuthorsPersonFieldElement.FirstGroupLength == -1 ? BibliographyBookAuthorsPersonFieldElement.FirstGroupLastPersonSeparator : BibliographyBookAuthorsPersonFieldElement.SecondGroupLastPersonSeparator;
                // The group chosen above may have no last person separator. In that case
                // NotApplicable is returned without being stored in the field, so each read
                // repeats the lookup.
                if (lastPersonSeparator == null)
                {
                    return StyleFinderEnumerationSeparator.NotApplicable;
                }

                // Surrounding whitespace is removed before comparing. For example " & " becomes
                // "&" and maps to Ampersand, and " , " becomes "," and maps to Comma. Inner spaces
                // are kept, so ", and" stays as it is.
                var value = lastPersonSeparator.Text.Trim();

                // Exact, case-sensitive string matches. A separator such as ", &" matches none of
                // the symbol cases and falls through to the word search below.
                switch (value)
                {
                    #region Symbols

                    case ",":
                        _bibliographyBookAuthorsLastAuthorSeparator = StyleFinderEnumerationSeparator.Comma;
                        break;
                    case ";":
                        _bibliographyBookAuthorsLastAuthorSeparator = StyleFinderEnumerationSeparator.Semicolon;
                        break;
                    case "/":
                        _bibliographyBookAuthorsLastAuthorSeparator = StyleFinderEnumerationSeparator.Slash;
                        break;
                    case "&":
                        _bibliographyBookAuthorsLastAuthorSeparator = StyleFinderEnumerationSeparator.Ampersand;
                        break;

                    #endregion Symbols
                    #region Words

                    default:
                        // Tries every installed UI culture in turn, so a style written in any of
                        // those languages can be recognized as using the word "and".
                        foreach (var cultureInfo in CitaviEngine.InstalledUICultures)
                        {
                            // Reads the localized "And" resource string for this culture. A
                            // culture with a missing or empty entry is skipped.
                            var and = ZenlaNia.Resources.Strings.ResourceManager.GetString("And", cultureInfo);
                            if (!String.IsNullOrEmpty(and))
                            {
                                // Five spellings are accepted: the word alone, or the word
                                // preceded by a comma or semicolon, with or without a space. If a
                                // culture's resource were "and", then "and", ", and", "; and",
                                // ",and" and ";and" would all match, but "and," would not.
                                if (value == and
                                    || value == String.Format(", {0}", and)
                                    || value == String.Format("; {0}", and)
                                    || value == String.Format(",{0}", and)
                                    || value == String.Format(";{0}", and))
                                {
                                    _bibliographyBookAuthorsLastAuthorSeparator = StyleFinderEnumerationSeparator.WordAnd;
                                    // This break leaves only the foreach, ending the culture
                                    // search at the first match. The following break then leaves
                                    // the switch.
                                    break;
                                }
                            }
                        }
                        break;

                    #endregion Words
                }

                // Any value matched by no case, such as a text like "with", ends as Other. This
                // works only because the field was still Unknown on entry, as the cache check
                // above ensures.
                if (_bibliographyBookAuthorsLastAuthorSeparator == StyleFinderEnumerationSeparator.Unknown) _bibliographyBookAuthorsLastAuthorSeparator = StyleFinderEnumerationSeparator.Other;

                return _bibliographyBookAuthorsLastAuthorSeparator;

                #endregion Value retrieval
            }
        }
        /// <summary>
        /// Font style setting for Book Bibliography reference type: Authors' last name.
        /// </summary>
        public StyleFinderBasicFontStyle BibliographyBookAuthorsLastNameFontStyle
        {
            // Reduces the first group's last name font style to a single Style Finder font style.
            get
            {
                #region Value retrieval

                if (_bibliographyBookAuthorsLastNameFontStyle != StyleFinderBasicFontStyle.Unknown) return _bibliographyBookAuthorsLastNameFontStyle;

                // With no authors element, NotApplicable is stored and returned.
                if (BibliographyBookAuthorsPersonFieldElement == null)
                {
                    _bibliographyBookAuthorsLastNameFontStyle = StyleFinderBasicFontStyle.NotApplicable;
                    return _bibliographyBookAuthorsLastNameFontStyle;
                }

                // Only the first group's last name style is read; any second group styling is not
                // considered.
                var fontStyle = BibliographyBookAuthorsPersonFieldElement.FirstGroupLastNameFontStyle;
                // Regular is tested by equality, so only a style with no flags at all counts as
                // Neutral. The flag tests then run in a fixed priority: SmallCaps, AllCaps, Bold,
                // Italic. For example, Bold plus Italic gives Bold, and SmallCaps plus Bold gives
                // SmallCaps. A style carrying none of these four flags, such as one with only
                // underline, gives Other.
                if (fontStyle == FontStyle.Regular) _bibliographyBookAuthorsLastNameFontStyle = StyleFinderBasicFontStyle.Neutral;
                else if (fontStyle.HasFlag(FontStyle.SmallCaps)) _bibliographyBookAuthorsLastNameFontStyle = StyleFinderBasicFontStyle.SmallCaps;
                else if (fontStyle.HasFlag(FontStyle.AllCaps)) _bibliographyBookAuthorsLastNameFontStyle = StyleFinderBasicFontStyle.AllCaps;
                else if (fontStyle.HasFlag(FontStyle.Bold)) _bibliographyBookAuthorsLastNameFontStyle = StyleFinderBasicFontStyle.Bold;
                else if (fontStyle.HasFlag(FontStyle.Italic)) _bibliographyBookAuthorsLastNameFontStyle = StyleFinderBasicFontStyle.Italics;
                else _bibliographyBookAuthorsLastNameFontStyle = StyleFinderBasicFontStyle.Other;

                return _bibliographyBookAuthorsLastNameFontStyle;

                #endregion Value retrieval
            }
        }
        /// <summary>
        /// Style setting for Book Bibliography reference type: Authors' name order.
        /// </summary>
        public StyleFinderPersonNameOrder BibliographyBookAuthorsNameOrder
        {
            // Translates the first group's person name order of the Book authors element into the
            // Style Finder enum.
            get
            {
                #region Value retrieval

                if (_bibliographyBookAuthorsNameOrder != StyleFinderPersonNameOrder.Unknown) return _bibliographyBookAuthorsNameOrder;

                // With no authors element, NotApplicable is stored, so later reads skip this
                // lookup.
                if (BibliographyBookAuthorsPersonFieldElement == null)
                {
                    _bibliographyBookAuthorsNameOrder = StyleFinderPersonNameOrder.NotApplicable;
                    return _bibliographyBookAuthorsNameOrder;
                }

                // The four known PersonNameOrder values each map to the Style Finder value of the
                // same name.
                switch (BibliographyBookAuthorsPersonFieldElement.FirstGroupPersonNameOrder)
                {
                    case PersonNameOrder.FirstNameLastName:
                        _bibliographyBookAuthorsNameOrder = StyleFinderPersonNameOrder.FirstNameLastName;
                        break;

                    case PersonNameOrder.LastNameFirstName:
                        _bibliographyBookAuthorsNameOrder = StyleFinderPersonNameOrder.LastNameFirstName;
                        break;

                    case PersonNameOrder.LastNameFirstNameCompact:
                        _bibliographyBookAuthorsNameOrder = StyleFinderPersonNameOrder.LastNameFirstNameCompact;
                        break;

                    case PersonNameOrder.LastNameOnly:
                        _bibliographyBookAuthorsNameOrder = StyleFinderPersonNameOrder.LastNameOnly;
                        break;

                    // Any other name order is reported as Other, which also counts as a computed
                    // value for the cache check.
                    default:
                        _bibliographyBookAuthorsNameOrder = StyleFinderPersonNameOrder.Other;
                        break;
                }

                return _bibliographyBookAuthorsNameOrder;

                #endregion Value retrieval
            }
        }
        #endregion
    }
}
