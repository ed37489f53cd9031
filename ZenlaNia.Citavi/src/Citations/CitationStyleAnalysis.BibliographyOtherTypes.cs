/*
 * Derives yes/no, font-style and punctuation answers about the bibliography fallback templates for
 * books, contributions in edited books, internet documents and journal articles. The answers come
 * from each template's flattened element list and from the class's field element properties. Every
 * property caches its answer in a backing field and computes only while that field holds Unknown,
 * so a stored answer is returned unchanged on later reads. A missing or empty element list gives
 * NotApplicable. A missing field also gives NotApplicable when the question is about that field's
 * form, but No when the question is whether the field is used. Where a field's neighbours matter,
 * the property looks inside the field's own component part rather than in the flattened list.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using System;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
    public partial class CitationStyleAnalysis
    {
        /// <summary>
        /// Analyzes if the bibliography template matching the given publication type starts with the Author(s)/Editor(s)/Organization(s) reference field, followed by the Year / Original Publication reference field, either directly or after a superscript Edition reference field.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyBookYearSucceedsAuthor
        {
            get
            {
                // Unknown marks a value not yet computed. Any stored answer, NotApplicable
                // included, is returned as is without looking at the template again.
                if (_bibliographyBookYearSucceedsAuthor != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyBookYearSucceedsAuthor;

                // Without a flattened list for the book fallback template there is nothing to
                // analyse. Count() walks the whole sequence just to decide whether it is empty.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0)
                {
                    _bibliographyBookYearSucceedsAuthor = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyBookYearSucceedsAuthor;
                }

                bool condition1 = false;
                bool condition2 = false;

                // Only FieldElement entries are counted, so literals between fields do not shift
                // the positions. In [Authors, literal ', ', Year] the Year field is field 1 and
                // the author test passes on field 0.
                if (BibliographyBookFallbackTemplateFlattenedElementList.OfType<FieldElement>().ElementAtOrDefault(0) is FieldElement fieldElement1 &&
                    (fieldElement1.PropertyId == ReferencePropertyId.Authors || fieldElement1.PropertyId == ReferencePropertyId.AuthorsOrEditorsOrOrganizations))
                    condition1 = true;

                if (BibliographyBookFallbackTemplateFlattenedElementList.OfType<FieldElement>().ElementAtOrDefault(1) is FieldElement fieldElement2 &&
                    (fieldElement2.PropertyId == ReferencePropertyId.Year || fieldElement2.PropertyId == ReferencePropertyId.YearResolved || fieldElement2.PropertyId == ReferencePropertyId.OriginalPublication))
                    condition2 = true;

                // Second chance for the year: field 1 must be a NumericFieldElement for Edition or
                // EditionNumberResolved with the Superscript flag, and field 2 must be the year.
                // For example, [Authors, Edition superscript, Year] gives Yes, while the same
                // template with a plain Edition gives No.
                if (!condition2)
                {
                    if (BibliographyBookFallbackTemplateFlattenedElementList.OfType<FieldElement>().ElementAtOrDefault(2) is FieldElement fieldElement3 &&
                        (fieldElement3.PropertyId == ReferencePropertyId.Year || fieldElement3.PropertyId == ReferencePropertyId.YearResolved || fieldElement3.PropertyId == ReferencePropertyId.OriginalPublication) &&
                        BibliographyBookFallbackTemplateFlattenedElementList.OfType<FieldElement>().ElementAtOrDefault(1) is NumericFieldElement fieldElement4 &&
                        (fieldElement4.PropertyId == ReferencePropertyId.Edition || fieldElement4.PropertyId == ReferencePropertyId.EditionNumberResolved)
                        && fieldElement4.FontStyle.HasFlag(FontStyle.Superscript))
                        condition2 = true;
                }

                // The author test and one of the year tests must both hold. Anything else, such as
                // a template whose first field is Title, is stored as No.
                if (condition1 && condition2)
                    _bibliographyBookYearSucceedsAuthor = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyBookYearSucceedsAuthor = StyleFinderStyleUsesProperty.No;

                return _bibliographyBookYearSucceedsAuthor;
            }
        }

        /// <summary>
        /// Analyzes if the Title of Contribution reference field is enclosed in quotation marks for the editing publication type of the bibliography.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks
        {
            get
            {
                if (_bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks;

                // The title field element must exist and belong to a component part, because the
                // search below runs over that part's elements.
                if (BibliographyContributionInBookEditedFallbackTemplateFlattenedElementList == null || BibliographyContributionInBookEditedFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyContributionInBookEditedTitleOfContributionFieldElement == null || BibliographyContributionInBookEditedTitleOfContributionFieldElement.ComponentPart == null)
                {
                    _bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks;
                }

                // Searches the part for a text field with the Title property. Entries 0 and 2 of
                // the result are then read as literal elements on either side of the match; a
                // non-literal there becomes null.
                var result = BibliographyContributionInBookEditedTitleOfContributionFieldElement.ComponentPart.Elements.FindWithPreviousAndNext(element =>
                {
                    if (element is TextFieldElement textFieldElement && textFieldElement.PropertyId == ReferencePropertyId.Title)
                        return true;

                    return false;
                });

                if (result != null)
                {
                    var previousElement = result.ElementAt(0) as LiteralElement;
                    var nextElement = result.ElementAt(2) as LiteralElement;

                    // A side counts only when it is a literal whose trimmed text is non-blank and
                    // ends (before the title) or starts (after it) with a character
                    // IsQuotationMark accepts. For example, for a literal ', “' before the title,
                    // the last character '“' is what gets checked.
                    bool condition1 = previousElement != null && !string.IsNullOrEmpty(previousElement.Text.Trim()) && IsQuotationMark(previousElement.Text.Trim().LastChar());
                    bool condition2 = nextElement != null && !string.IsNullOrEmpty(nextElement.Text.Trim()) && IsQuotationMark(nextElement.Text.Trim().FirstChar());

                    // Both sides must pass. A quotation mark on one side only, or a non-literal
                    // neighbour, gives No.
                    if (condition1 && condition2)
                        _bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks = StyleFinderStyleUsesProperty.Yes;
                    else
                        _bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks = StyleFinderStyleUsesProperty.No;
                }
                else
                {
                    // No Title text field in the part gives NotApplicable rather than No.
                    _bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks = StyleFinderStyleUsesProperty.NotApplicable;
                }

                return _bibliographyContributionInBookEditedTitleOfContributionUsesQuotationMarks;
            }
        }

        /// <summary>
        /// Analyzes if the online address reference field uses a prefix for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyInternetDocumentOnlineAddressUsesPrefix
        {
            get
            {
                if (_bibliographyInternetDocumentOnlineAddressUsesPrefix != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyInternetDocumentOnlineAddressUsesPrefix;

                if (BibliographyInternetDocumentFallbackTemplateFlattenedElementList == null || BibliographyInternetDocumentFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyInternetDocumentOnlineAddressFieldElement == null)
                {
                    _bibliographyInternetDocumentOnlineAddressUsesPrefix = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyInternetDocumentOnlineAddressUsesPrefix;
                }

                // The position of the online address field within its own component part decides
                // the answer, not its position in the flattened list.
                int index = BibliographyInternetDocumentOnlineAddressFieldElement.ComponentPart.Elements.IndexOf(BibliographyInternetDocumentOnlineAddressFieldElement);

                // A field not found in its part (a negative index) gives NotApplicable.
                if (index is -1 || 0 > index)
                    _bibliographyInternetDocumentOnlineAddressUsesPrefix = StyleFinderStyleUsesProperty.NotApplicable;

                // At position 0 nothing precedes the field in its part, so there is no prefix.
                if (index is 0)
                    _bibliographyInternetDocumentOnlineAddressUsesPrefix = StyleFinderStyleUsesProperty.No;

                // Any literal directly before the field counts as a prefix, whatever its text. For
                // example, [literal 'URL: ', address] puts the field at index 1 and gives Yes,
                // while another field element just before it gives No.
                if (index > 0)
                {
                    if (BibliographyInternetDocumentOnlineAddressFieldElement.ComponentPart.Elements[index - 1] is LiteralElement)
                        _bibliographyInternetDocumentOnlineAddressUsesPrefix = StyleFinderStyleUsesProperty.Yes;
                    else
                        _bibliographyInternetDocumentOnlineAddressUsesPrefix = StyleFinderStyleUsesProperty.No;
                }

                // Each possible index falls into one of the three branches above, so a stored
                // answer is returned here.
                return _bibliographyInternetDocumentOnlineAddressUsesPrefix;
            }
        }

        /// <summary>
        /// Analyzes if the access date reference field is used for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyInternetDocumentUsesAccessDate
        {
            get
            {
                if (_bibliographyInternetDocumentUsesAccessDate != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyInternetDocumentUsesAccessDate;

                if (BibliographyInternetDocumentFallbackTemplateFlattenedElementList == null || BibliographyInternetDocumentFallbackTemplateFlattenedElementList.Count() == 0)
                {
                    _bibliographyInternetDocumentUsesAccessDate = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyInternetDocumentUsesAccessDate;
                }

                // With a template present, a missing access date field is a real No rather than
                // NotApplicable.
                if (BibliographyInternetDocumentAccessDateFieldElement != null)
                    _bibliographyInternetDocumentUsesAccessDate = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyInternetDocumentUsesAccessDate = StyleFinderStyleUsesProperty.No;

                return _bibliographyInternetDocumentUsesAccessDate;
            }
        }

        /// <summary>
        /// Analyzes if the issue number reference field uses a prefix for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyJournalArticleIssueNumberUsesPrefix
        {
            get
            {
                if (_bibliographyJournalArticleIssueNumberUsesPrefix != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyJournalArticleIssueNumberUsesPrefix;

                // The prefix question needs the issue number field itself; without it the answer
                // is NotApplicable instead of No.
                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null || BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyJournalArticleIssueNumberFieldElement == null)
                {
                    _bibliographyJournalArticleIssueNumberUsesPrefix = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyJournalArticleIssueNumberUsesPrefix;
                }

                // Any one of the singular, plural or text prefixes with non-blank trimmed text
                // makes Yes. For example, only TextPrefix 'no. ' set gives Yes, while prefixes
                // holding nothing but spaces give No.
                if (!string.IsNullOrEmpty(BibliographyJournalArticleIssueNumberFieldElement.SingularPrefix.Text.Trim()) || !string.IsNullOrEmpty(BibliographyJournalArticleIssueNumberFieldElement.PluralPrefix.Text.Trim()) || !string.IsNullOrEmpty(BibliographyJournalArticleIssueNumberFieldElement.TextPrefix.Text.Trim()))
                    _bibliographyJournalArticleIssueNumberUsesPrefix = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyJournalArticleIssueNumberUsesPrefix = StyleFinderStyleUsesProperty.No;

                return _bibliographyJournalArticleIssueNumberUsesPrefix;
            }
        }

        /// <summary>
        /// Analyzes if the page range reference field uses a prefix for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyJournalArticlePageRangeUsesPrefix
        {
            get
            {
                if (_bibliographyJournalArticlePageRangeUsesPrefix != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyJournalArticlePageRangeUsesPrefix;

                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null || BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0)
                {
                    _bibliographyJournalArticlePageRangeUsesPrefix = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyJournalArticlePageRangeUsesPrefix;
                }

                // The page range field is looked up in the flattened list itself rather than taken
                // from a field property. The first PageRangeFieldElement whose property is
                // PageRange is used.
                var pageRangeFieldElement = BibliographyJournalArticleFallbackTemplateFlattenedElementList.OfType<PageRangeFieldElement>().FirstOrDefault(FieldElement => FieldElement.PropertyId == ReferencePropertyId.PageRange);

                // No such field gives NotApplicable, not No, even though the template exists.
                if (pageRangeFieldElement == null)
                {
                    _bibliographyJournalArticlePageRangeUsesPrefix = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyJournalArticlePageRangeUsesPrefix;
                }

                // The page-one, page-two and multi-page prefixes are tested like the issue number
                // prefixes: one non-blank trimmed text is enough for Yes.
                if (!string.IsNullOrEmpty(pageRangeFieldElement.PageOnePrefix.Text.Trim()) || !string.IsNullOrEmpty(pageRangeFieldElement.PageTwoPrefix.Text.Trim()) || !string.IsNullOrEmpty(pageRangeFieldElement.PageMultiPrefix.Text.Trim()))
                    _bibliographyJournalArticlePageRangeUsesPrefix = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyJournalArticlePageRangeUsesPrefix = StyleFinderStyleUsesProperty.No;

                return _bibliographyJournalArticlePageRangeUsesPrefix;
            }
        }

        /// <summary>
        /// Analyzes what is the font style used by the periodical name reference field for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderBasicFontStyle BibliographyJournalArticlePeriodicalNameFontStyle
        {
            get
            {
                if (_bibliographyJournalArticlePeriodicalNameFontStyle != StyleFinderBasicFontStyle.Unknown)
                    return _bibliographyJournalArticlePeriodicalNameFontStyle;

                // Needs the periodical field; without it the font style is NotApplicable.
                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null || BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyJournalArticlePeriodicalFieldElement == null)
                {
                    _bibliographyJournalArticlePeriodicalNameFontStyle = StyleFinderBasicFontStyle.NotApplicable;
                    return _bibliographyJournalArticlePeriodicalNameFontStyle;
                }

                var fontStyle = BibliographyJournalArticlePeriodicalFieldElement.FontStyle;

                // The checks run in a fixed order, so a combined style reports the first flag that
                // matches. SmallCaps wins over AllCaps, Bold and Italic, and Bold|Italic gives
                // Bold. Neutral is tested by equality, and a style carrying none of the four
                // tested flags gives Other.
                if (fontStyle == FontStyle.Neutral)
                    _bibliographyJournalArticlePeriodicalNameFontStyle = StyleFinderBasicFontStyle.Neutral;
                else if (fontStyle.HasFlag(FontStyle.SmallCaps))
                    _bibliographyJournalArticlePeriodicalNameFontStyle = StyleFinderBasicFontStyle.SmallCaps;
                else if (fontStyle.HasFlag(FontStyle.AllCaps))
                    _bibliographyJournalArticlePeriodicalNameFontStyle = StyleFinderBasicFontStyle.AllCaps;
                else if (fontStyle.HasFlag(FontStyle.Bold))
                    _bibliographyJournalArticlePeriodicalNameFontStyle = StyleFinderBasicFontStyle.Bold;
                else if (fontStyle.HasFlag(FontStyle.Italic))
                    _bibliographyJournalArticlePeriodicalNameFontStyle = StyleFinderBasicFontStyle.Italics;
                else
                    _bibliographyJournalArticlePeriodicalNameFontStyle = StyleFinderBasicFontStyle.Other;

                return _bibliographyJournalArticlePeriodicalNameFontStyle;
            }
        }

        /// <summary>
        /// Analyzes if the periodical name reference field uses an abbreviation for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyJournalArticlePeriodicalNameUsesAbbreviation
        {
            get
            {
                if (_bibliographyJournalArticlePeriodicalNameUsesAbbreviation != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyJournalArticlePeriodicalNameUsesAbbreviation;

                // Needs the periodical field; without it the answer is NotApplicable instead of
                // No.
                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null || BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyJournalArticlePeriodicalFieldElement == null)
                {
                    _bibliographyJournalArticlePeriodicalNameUsesAbbreviation = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyJournalArticlePeriodicalNameUsesAbbreviation;
                }

                // Every usage other than the full name is reported as Yes.
                if (BibliographyJournalArticlePeriodicalFieldElement.PeriodicalNameUsage == PeriodicalNameUsage.Name)
                    _bibliographyJournalArticlePeriodicalNameUsesAbbreviation = StyleFinderStyleUsesProperty.No;
                else
                    _bibliographyJournalArticlePeriodicalNameUsesAbbreviation = StyleFinderStyleUsesProperty.Yes;

                return _bibliographyJournalArticlePeriodicalNameUsesAbbreviation;
            }
        }

        /// <summary>
        /// Analyzes what is the punctuation used before the year reference field for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderPunctuationBefore BibliographyJournalArticlePunctuationBeforeYear
        {
            get
            {
                if (_bibliographyJournalArticlePunctuationBeforeYear != StyleFinderPunctuationBefore.Unknown)
                    return _bibliographyJournalArticlePunctuationBeforeYear;

                // This property also needs the template itself. The year field must belong to a
                // component part, because the search below runs over that part's elements.
                if (BibliographyJournalArticleFallbackTemplate == null || BibliographyJournalArticleFallbackTemplateFlattenedElementList == null || BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyJournalArticleYearFieldElement == null || BibliographyJournalArticleYearFieldElement.ComponentPart == null)
                {
                    _bibliographyJournalArticlePunctuationBeforeYear = StyleFinderPunctuationBefore.NotApplicable;
                    return _bibliographyJournalArticlePunctuationBeforeYear;
                }

                var componentPart = BibliographyJournalArticleYearFieldElement.ComponentPart;

                // Looks for a DateTimeFieldElement with Year or YearResolved inside the year
                // field's part. Entries 0, 1 and 2 of the result are then taken as the literal
                // before, the date field and the literal after.
                var result = componentPart.Elements.FindWithPreviousAndNext(element =>
                {
                    if (element is DateTimeFieldElement dateTimeFieldElement && (dateTimeFieldElement.PropertyId == ReferencePropertyId.Year || dateTimeFieldElement.PropertyId == ReferencePropertyId.YearResolved))
                        return true;

                    return false;
                });

                if (result != null)
                {
                    var previousElement = result.ElementAt(0) as LiteralElement;
                    var thisElement = result.ElementAt(1) as DateTimeFieldElement;
                    var nextElement = result.ElementAt(2) as LiteralElement;


                    // Brackets count only when both neighbours are literals whose trimmed text is
                    // exactly the opening and the closing sign. '(' with ')' and '[' with ']' both
                    // give InParenthesis, while '(' with '),' falls through to Other.
                    if (thisElement != null)
                    {
                        if (previousElement != null && nextElement != null &&
                            previousElement.Text.Trim() == "(" && nextElement.Text.Trim() == ")")
                            _bibliographyJournalArticlePunctuationBeforeYear = StyleFinderPunctuationBefore.InParenthesis;

                        else if (previousElement != null && nextElement != null &&
                            previousElement.Text.Trim() == "[" && nextElement.Text.Trim() == "]")
                            _bibliographyJournalArticlePunctuationBeforeYear = StyleFinderPunctuationBefore.InParenthesis;

                        else if (previousElement == null)
                        {
                            // With no literal before the year, the part's own leading punctuation
                            // decides. Its text is compared untrimmed, so ', ' gives Comma, but
                            // ',' without the trailing space gives Other.
                            if (componentPart.PunctuationBefore != null)
                            {
                                if (componentPart.PunctuationBefore.Text == ", ")
                                    _bibliographyJournalArticlePunctuationBeforeYear = StyleFinderPunctuationBefore.Comma;
                                else if (componentPart.PunctuationBefore.Text == ". ")
                                    _bibliographyJournalArticlePunctuationBeforeYear = StyleFinderPunctuationBefore.Period;
                                else if (componentPart.PunctuationBefore.Text == ": ")
                                    _bibliographyJournalArticlePunctuationBeforeYear = StyleFinderPunctuationBefore.Colon;
                                else if (componentPart.PunctuationBefore.Text == " ")
                                    _bibliographyJournalArticlePunctuationBeforeYear = StyleFinderPunctuationBefore.Space;
                                else
                                    _bibliographyJournalArticlePunctuationBeforeYear = StyleFinderPunctuationBefore.Other;
                            }
                        }
                        else
                            _bibliographyJournalArticlePunctuationBeforeYear = StyleFinderPunctuationBefore.Other;
                    }
                }

                // Some paths store nothing: no match, an entry 1 that is not a
                // DateTimeFieldElement, or no literal before the year combined with no
                // PunctuationBefore. The property then returns Unknown and searches again on the
                // next read.
                return _bibliographyJournalArticlePunctuationBeforeYear;
            }
        }

        /// <summary>
        /// Analyzes what is the font style used by the Title reference field for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderBasicFontStyle BibliographyJournalArticleTitleFontStyle
        {
            get
            {
                if (_bibliographyJournalArticleTitleFontStyle != StyleFinderBasicFontStyle.Unknown)
                    return _bibliographyJournalArticleTitleFontStyle;

                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null || BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyJournalArticleTitleFieldElement == null)
                {
                    _bibliographyJournalArticleTitleFontStyle = StyleFinderBasicFontStyle.NotApplicable;
                    return _bibliographyJournalArticleTitleFontStyle;
                }

                var fontStyle = BibliographyJournalArticleTitleFieldElement.FontStyle;

                // Same order of checks as for the periodical name. For example, Italic|SmallCaps
                // gives SmallCaps.
                if (fontStyle == FontStyle.Neutral)
                    _bibliographyJournalArticleTitleFontStyle = StyleFinderBasicFontStyle.Neutral;
                else if (fontStyle.HasFlag(FontStyle.SmallCaps))
                    _bibliographyJournalArticleTitleFontStyle = StyleFinderBasicFontStyle.SmallCaps;
                else if (fontStyle.HasFlag(FontStyle.AllCaps))
                    _bibliographyJournalArticleTitleFontStyle = StyleFinderBasicFontStyle.AllCaps;
                else if (fontStyle.HasFlag(FontStyle.Bold))
                    _bibliographyJournalArticleTitleFontStyle = StyleFinderBasicFontStyle.Bold;
                else if (fontStyle.HasFlag(FontStyle.Italic))
                    _bibliographyJournalArticleTitleFontStyle = StyleFinderBasicFontStyle.Italics;
                else
                    _bibliographyJournalArticleTitleFontStyle = StyleFinderBasicFontStyle.Other;

                return _bibliographyJournalArticleTitleFontStyle;
            }
        }

        /// <summary>
        /// Analyzes if the Title reference field is enclosed in quotation marks for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyJournalArticleTitleUsesQuotationMarks
        {
            get
            {
                if (_bibliographyJournalArticleTitleUsesQuotationMarks != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyJournalArticleTitleUsesQuotationMarks;

                // The title field and its component part are both required, since the neighbouring
                // literals are looked up in that part.
                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null || BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyJournalArticleTitleFieldElement == null || BibliographyJournalArticleTitleFieldElement.ComponentPart == null)
                {
                    _bibliographyJournalArticleTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyJournalArticleTitleUsesQuotationMarks;
                }

                // Same test as for the contribution title: the Title text field is searched in the
                // title field's part, and both neighbouring literals must carry a quotation mark
                // at their inner edge.
                var result = BibliographyJournalArticleTitleFieldElement.ComponentPart.Elements.FindWithPreviousAndNext(element =>
                {
                    if (element is TextFieldElement textFieldElement && textFieldElement.PropertyId == ReferencePropertyId.Title)
                        return true;

                    return false;
                });

                if (result != null)
                {
                    var previousElement = result.ElementAt(0) as LiteralElement;
                    var nextElement = result.ElementAt(2) as LiteralElement;

                    bool condition1 = previousElement != null && !string.IsNullOrEmpty(previousElement.Text.Trim()) && IsQuotationMark(previousElement.Text.Trim().LastChar());
                    bool condition2 = nextElement != null && !string.IsNullOrEmpty(nextElement.Text.Trim()) && IsQuotationMark(nextElement.Text.Trim().FirstChar());

                    if (condition1 && condition2)
                        _bibliographyJournalArticleTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.Yes;
                    else
                        _bibliographyJournalArticleTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.No;
                }
                else
                {
                    // No Title text field in the part gives NotApplicable.
                    _bibliographyJournalArticleTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.NotApplicable;
                }

                return _bibliographyJournalArticleTitleUsesQuotationMarks;
            }
        }

        /// <summary>
        /// Analyzes if the issue number reference field is used for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyJournalArticleUsesIssueNumber
        {
            get
            {
                if (_bibliographyJournalArticleUsesIssueNumber != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyJournalArticleUsesIssueNumber;

                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null || BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0)
                {
                    _bibliographyJournalArticleUsesIssueNumber = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyJournalArticleUsesIssueNumber;
                }

                // With a template present, a missing issue number field is No rather than
                // NotApplicable.
                if (BibliographyJournalArticleIssueNumberFieldElement != null)
                    _bibliographyJournalArticleUsesIssueNumber = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyJournalArticleUsesIssueNumber = StyleFinderStyleUsesProperty.No;

                return _bibliographyJournalArticleUsesIssueNumber;
            }
        }

        /// <summary>
        /// Analyzes if the periodical name reference field is used for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyJournalArticleUsesPeriodicalName
        {
            get
            {
                if (_bibliographyJournalArticleUsesPeriodicalName != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyJournalArticleUsesPeriodicalName;

                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null || BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0)
                {
                    _bibliographyJournalArticleUsesPeriodicalName = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyJournalArticleUsesPeriodicalName;
                }

                // With a template present, a missing periodical field is No rather than
                // NotApplicable.
                if (BibliographyJournalArticlePeriodicalFieldElement != null)
                    _bibliographyJournalArticleUsesPeriodicalName = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyJournalArticleUsesPeriodicalName = StyleFinderStyleUsesProperty.No;

                return _bibliographyJournalArticleUsesPeriodicalName;
            }
        }

        /// <summary>
        /// Analyzes if the Volume number reference field uses a prefix for the bibliography template matching the given publication type.
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyJournalArticleVolumeUsesPrefix
        {
            get
            {
                if (_bibliographyJournalArticleVolumeUsesPrefix != StyleFinderStyleUsesProperty.Unknown)
                    return _bibliographyJournalArticleVolumeUsesPrefix;

                if (BibliographyJournalArticleFallbackTemplateFlattenedElementList == null || BibliographyJournalArticleFallbackTemplateFlattenedElementList.Count() == 0)
                {
                    _bibliographyJournalArticleVolumeUsesPrefix = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyJournalArticleVolumeUsesPrefix;
                }

                // The volume field is found in the flattened list as the first NumericFieldElement
                // with property Volume.
                var numericFieldElement = BibliographyJournalArticleFallbackTemplateFlattenedElementList.OfType<NumericFieldElement>().FirstOrDefault(fieldElement => fieldElement.PropertyId == ReferencePropertyId.Volume);

                // No volume field gives NotApplicable, not No.
                if (numericFieldElement is null)
                {
                    _bibliographyJournalArticleVolumeUsesPrefix = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyJournalArticleVolumeUsesPrefix;
                }

                // Same prefix rule as for the issue number. For example, SingularPrefix 'vol. '
                // alone gives Yes, and all-blank prefixes give No.
                if (!string.IsNullOrEmpty(numericFieldElement.SingularPrefix.Text.Trim()) || !string.IsNullOrEmpty(numericFieldElement.PluralPrefix.Text.Trim()) || !string.IsNullOrEmpty(numericFieldElement.TextPrefix.Text.Trim()))
                    _bibliographyJournalArticleVolumeUsesPrefix = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyJournalArticleVolumeUsesPrefix = StyleFinderStyleUsesProperty.No;

                return _bibliographyJournalArticleVolumeUsesPrefix;
            }
        }
    }
}
