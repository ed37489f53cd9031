/*
 * Classifies a citation style into coarse answers for a style finder: whether it uses certain
 * fields, prefixes or conditional templates, and how its short citation formats authors, quotation
 * page ranges and bibliography index numbers. Each property is a getter that computes its answer
 * once from the Analyzed members or _citationStyle of this partial class and stores it in its
 * backing field. The Unknown value of each result enum serves as the "not yet computed" marker, so
 * the first read does the work and later reads return the stored value. A stored answer is not
 * recomputed by these getters, so the analyzed inputs must be in their final state before the
 * first read.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
    public partial class CitationStyleAnalysis
    {
        #region Properties

        /// <summary>
        /// Answers Yes when any in-text or footnote component part contains a date field bound to
        /// the original publication property, otherwise No; it never yields NotApplicable, so a
        /// style with no analyzed parts reads as No.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralUsesOriginalPublication
        {
            get
            {
                // Unknown means not computed yet; any other stored value is the cached answer and
                // is returned without rescanning.
                if (_generalUsesOriginalPublication != StyleFinderStyleUsesProperty.Unknown)
                    return _generalUsesOriginalPublication;

                // Any stops at the first matching element, and the type pattern both filters out
                // non-date elements and gives access to PropertyId in one step.
                if (AnalyzedInTextAndFootnoteComponentParts.Any(componentPart => componentPart.Elements.Any(element => element is DateTimeFieldElement dateTimeFieldElement && dateTimeFieldElement.PropertyId == ReferencePropertyId.OriginalPublication)))
                    _generalUsesOriginalPublication = StyleFinderStyleUsesProperty.Yes;
                else
                    _generalUsesOriginalPublication = StyleFinderStyleUsesProperty.No;

                return _generalUsesOriginalPublication;
            }
        }

        /// <summary>
        /// Answers Yes when any of five quotation types (comment, direct, indirect, summary,
        /// highlight) has a standard prefix containing "vgl." in either the in-text or the footnote
        /// rule set, otherwise No.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralUsesQuotationPrefixVgl
        {
            get
            {
                // Returns the cached answer once one has been stored.
                if (_generalUsesQuotationPrefixVgl != StyleFinderStyleUsesProperty.Unknown)
                    return _generalUsesQuotationPrefixVgl;

                // Without a style nothing is cached here, so the field stays Unknown and the next
                // read tries again, unlike the other branches, which store their answer.
                if (_citationStyle is null)
                    return StyleFinderStyleUsesProperty.Unknown;

                // Each clause checks ContainsKey before indexing, and the short-circuiting &&
                // keeps the lookup from running for a type with no stored prefix; && binds tighter
                // than ||, so each line is one self-contained test and the first true line ends
                // the whole check.
                if (_citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.Comment) && _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.Comment].Contains("vgl.") ||
                   _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.DirectQuotation) && _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.DirectQuotation].Contains("vgl.") ||
                   _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.IndirectQuotation) && _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.IndirectQuotation].Contains("vgl.") ||
                   _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.Summary) && _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.Summary].Contains("vgl.") ||
                   _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.Highlight) && _citationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType[QuotationType.Highlight].Contains("vgl.") ||
                   _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.Comment) && _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.Comment].Contains("vgl.") ||
                   _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.DirectQuotation) && _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.DirectQuotation].Contains("vgl.") ||
                   _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.IndirectQuotation) && _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.IndirectQuotation].Contains("vgl.") ||
                   _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.Summary) && _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.Summary].Contains("vgl.") ||
                   _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType.ContainsKey(QuotationType.Highlight) && _citationStyle.FootnoteRuleSet.StandardPrefixForQuotationType[QuotationType.Highlight].Contains("vgl."))
                    _generalUsesQuotationPrefixVgl = StyleFinderStyleUsesProperty.Yes;
                else
                    _generalUsesQuotationPrefixVgl = StyleFinderStyleUsesProperty.No;

                return _generalUsesQuotationPrefixVgl;
            }
        }

        /// <summary>
        /// Answers Yes when at least one analyzed footnote conditional template carries one of the
        /// four built-in repeating-footnote conditions, otherwise No.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralUsesRepeatedFootnoteCitationConditionalTemplates
        {
            get
            {
                // A cached Yes or No is returned directly.
                if (_generalUsesRepeatedFootnoteCitationConditionalTemplates != StyleFinderStyleUsesProperty.Unknown)
                    return _generalUsesRepeatedFootnoteCitationConditionalTemplates;

                // A missing or empty template list is treated as No rather than NotApplicable, and
                // that answer is cached like any other.
                if (AnalyzedFootnoteConditionalTemplates is null || AnalyzedFootnoteConditionalTemplates.Count() == 0)
                {
                    _generalUsesRepeatedFootnoteCitationConditionalTemplates = StyleFinderStyleUsesProperty.No;
                    return _generalUsesRepeatedFootnoteCitationConditionalTemplates;
                }

                // The four conditions that count as a repeated footnote citation; adding a
                // built-in condition here widens what counts as Yes.
                var templateConditions = new TemplateCondition[]
                {
                    BuiltInTemplateCondition.RepeatingFootnote,
                    BuiltInTemplateCondition.RepeatingFootnoteNonConsecutive,
                    BuiltInTemplateCondition.RepeatingFootnoteParentOrOtherContribution,
                    BuiltInTemplateCondition.RepeatingFootnoteParentReference
                };

                // Intersect uses the default equality of TemplateCondition; a template with
                // conditions {RepeatingFootnote, X} shares one element with the array, giving a
                // count of 1 and therefore Yes.
                if (AnalyzedFootnoteConditionalTemplates.Any(conditionalTemplate => conditionalTemplate.Conditions.Intersect(templateConditions).Count() > 0))
                    _generalUsesRepeatedFootnoteCitationConditionalTemplates = StyleFinderStyleUsesProperty.Yes;
                else
                    _generalUsesRepeatedFootnoteCitationConditionalTemplates = StyleFinderStyleUsesProperty.No;

                return _generalUsesRepeatedFootnoteCitationConditionalTemplates;
            }
        }

        /// <summary>
        /// Same test as the footnote variant, applied to in-text conditional templates and the
        /// three repeating in-text conditions.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralUsesRepeatedInTextCitationConditionalTemplates
        {
            get
            {
                // A cached Yes or No is returned directly.
                if (_generalUsesRepeatedInTextCitationConditionalTemplates != StyleFinderStyleUsesProperty.Unknown)
                    return _generalUsesRepeatedInTextCitationConditionalTemplates;

                // As with footnotes, no templates means No, not NotApplicable.
                if (AnalyzedInTextConditionalTemplates is null || AnalyzedInTextConditionalTemplates.Count() == 0)
                {
                    _generalUsesRepeatedInTextCitationConditionalTemplates = StyleFinderStyleUsesProperty.No;
                    return _generalUsesRepeatedInTextCitationConditionalTemplates;
                }

                // The in-text counterpart of the repeating conditions; there is no non-consecutive
                // variant in this list.
                var templateConditions = new TemplateCondition[]
                {
                    BuiltInTemplateCondition.RepeatingInTextCitation,
                    BuiltInTemplateCondition.RepeatingInTextCitationParentOrOtherContribution,
                    BuiltInTemplateCondition.RepeatingInTextCitationParentReference
                };

                // Yes as soon as one template lists any of these conditions among its own; Count()
                // > 0 on the intersection means at least one shared condition.
                if (AnalyzedInTextConditionalTemplates.Any(conditionalTemplate => conditionalTemplate.Conditions.Intersect(templateConditions).Count() > 0))
                    _generalUsesRepeatedInTextCitationConditionalTemplates = StyleFinderStyleUsesProperty.Yes;
                else
                    _generalUsesRepeatedInTextCitationConditionalTemplates = StyleFinderStyleUsesProperty.No;

                return _generalUsesRepeatedInTextCitationConditionalTemplates;
            }
        }

        /// <summary>
        /// Answers Yes when any page range or quotation page range element in any component part of
        /// the whole style, not only the analyzed parts, uses AbbreviateLastPage for any of its
        /// twenty numbering styles.
        /// </summary>
        public StyleFinderStyleUsesProperty GeneralHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage
        {
            get
            {
                // A cached answer is returned without walking the component parts again.
                if (_generalHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage != StyleFinderStyleUsesProperty.Unknown)
                    return _generalHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage;

                // Walks every component part of the style in order and stops at the first match,
                // so the scan cost depends on where the first abbreviated range appears.
                foreach (var componentPart in _citationStyle.ComponentParts)
                {
                    // OfType skips all elements that are not page range fields, so parts without
                    // one contribute nothing.
                    foreach (var pageRangeFieldElement in componentPart.Elements.OfType<PageRangeFieldElement>())
                    {
                        // Five kinds (column, page, margin, paragraph, other) each have Multi,
                        // One, Two and a plain numbering style; all twenty are tested, so
                        // abbreviation configured only for, say, margin numbers still gives Yes.
                        if (pageRangeFieldElement.ColumnMultiNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.ColumnOneNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.ColumnTwoNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.ColumnNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.PageMultiNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.PageOneNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.PageTwoNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.PageNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.MarginMultiNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.MarginOneNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.MarginTwoNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.MarginNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.ParagraphMultiNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.ParagraphOneNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.ParagraphTwoNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.ParagraphNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.OtherMultiNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.OtherOneNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.OtherTwoNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           pageRangeFieldElement.OtherNumberingStyle == NumberingStyle.AbbreviateLastPage)
                        {
                            // The Yes is cached before returning, so later reads skip the scan.
                            _generalHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage = StyleFinderStyleUsesProperty.Yes;
                            return _generalHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage;
                        }
                    }
                    // Quotation page range elements get the same twenty checks, since they carry
                    // the same set of numbering-style properties.
                    foreach (var quotationPageRangeFieldElement in componentPart.Elements.OfType<QuotationPageRangeFieldElement>())
                    {
                        if (quotationPageRangeFieldElement.ColumnMultiNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.ColumnOneNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.ColumnTwoNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.ColumnNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.PageMultiNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.PageOneNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.PageTwoNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.PageNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.MarginMultiNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.MarginOneNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.MarginTwoNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.MarginNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.ParagraphMultiNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.ParagraphOneNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.ParagraphTwoNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.ParagraphNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.OtherMultiNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.OtherOneNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.OtherTwoNumberingStyle == NumberingStyle.AbbreviateLastPage ||
                           quotationPageRangeFieldElement.OtherNumberingStyle == NumberingStyle.AbbreviateLastPage)
                        {
                            // A match in a quotation page range also ends the whole scan with a
                            // cached Yes.
                            _generalHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage = StyleFinderStyleUsesProperty.Yes;
                            return _generalHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage;
                        }
                    }
                }

                // Reached only when no element of either type matched in any part; No is cached
                // the same way Yes is.
                _generalHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage = StyleFinderStyleUsesProperty.No;
                return _generalHasPageRangeFieldElementWithNumberingStyleAbbreviateLastPage;
            }
        }

        /// <summary>
        /// Reports whether the short citation lists its author, editor or organization names in
        /// full or abbreviated form, based on the element's Abbreviate flag.
        /// </summary>
        public StyleFinderEnumeration ShortCitationAuthorsEditorsOrOrganizationsEnumeration
        {
            get
            {
                // Returns the cached answer once computed.
                if (_shortCitationAuthorsEditorsOrOrganizationsEnumeration != StyleFinderEnumeration.Unknown)
                    return _shortCitationAuthorsEditorsOrOrganizationsEnumeration;

                // Without an analyzed short-citation name element the question does not apply;
                // this answer is cached too.
                if (AnalyzedShortCitationAuthorEditorOrOrganizationFieldElement is null)
                {
                    _shortCitationAuthorsEditorsOrOrganizationsEnumeration = StyleFinderEnumeration.NotApplicable;
                    return _shortCitationAuthorsEditorsOrOrganizationsEnumeration;
                }

                // The flag is the only input: true gives Abbreviated and false gives All, with no
                // further rule consulted.
                if (AnalyzedShortCitationAuthorEditorOrOrganizationFieldElement.Abbreviate)
                    _shortCitationAuthorsEditorsOrOrganizationsEnumeration = StyleFinderEnumeration.Abbreviated;
                else
                    _shortCitationAuthorsEditorsOrOrganizationsEnumeration = StyleFinderEnumeration.All;

                return _shortCitationAuthorsEditorsOrOrganizationsEnumeration;
            }
        }

        /// <summary>
        /// Maps the font style of the first name group's last names in the short citation onto the
        /// coarse categories of StyleFinderBasicFontStyle.
        /// </summary>
        public StyleFinderBasicFontStyle ShortCitationAuthorsEditorsOrOrganizationsFontStyle
        {
            get
            {
                // Returns the cached category once computed.
                if (_shortCitationAuthorsEditorsOrOrganizationsFontStyle != StyleFinderBasicFontStyle.Unknown)
                    return _shortCitationAuthorsEditorsOrOrganizationsFontStyle;

                // No analyzed name element means NotApplicable, cached like the other answers.
                if (AnalyzedShortCitationAuthorEditorOrOrganizationFieldElement is null)
                {
                    _shortCitationAuthorsEditorsOrOrganizationsFontStyle = StyleFinderBasicFontStyle.NotApplicable;
                    return _shortCitationAuthorsEditorsOrOrganizationsFontStyle;
                }

                // FontStyle is tested as a set of flags, so only the first matching case counts;
                // the order of cases sets the priority when several flags are combined.
                switch (AnalyzedShortCitationAuthorEditorOrOrganizationFieldElement.FirstGroupLastNameFontStyle)
                {
                    // Only a style equal to Regular exactly is Neutral; combinations are handled
                    // by the flag tests below.
                    case FontStyle.Regular:
                        _shortCitationAuthorsEditorsOrOrganizationsFontStyle = StyleFinderBasicFontStyle.Neutral;
                        break;
                    // SmallCaps outranks every later case: SmallCaps together with Bold is
                    // reported as SmallCaps.
                    case var fontStyle when (fontStyle).HasFlag(FontStyle.SmallCaps):
                        _shortCitationAuthorsEditorsOrOrganizationsFontStyle = StyleFinderBasicFontStyle.SmallCaps;
                        break;
                    // AllCaps comes next, so AllCaps with Italic reports AllCaps.
                    case var fontStyle when (fontStyle).HasFlag(FontStyle.AllCaps):
                        _shortCitationAuthorsEditorsOrOrganizationsFontStyle = StyleFinderBasicFontStyle.AllCaps;
                        break;
                    // Bold outranks Italic: Bold | Italic reports Bold, and Italics is only
                    // reported when none of the earlier flags is set.
                    case var fontStyle when (fontStyle).HasFlag(FontStyle.Bold):
                        _shortCitationAuthorsEditorsOrOrganizationsFontStyle = StyleFinderBasicFontStyle.Bold;
                        break;
                    case var fontStyle when (fontStyle).HasFlag(FontStyle.Italic):
                        _shortCitationAuthorsEditorsOrOrganizationsFontStyle = StyleFinderBasicFontStyle.Italics;
                        break;
                    // Any style that is not Regular and has none of the four tested flags falls
                    // into Other.
                    default:
                        _shortCitationAuthorsEditorsOrOrganizationsFontStyle = StyleFinderBasicFontStyle.Other;
                        break;
                }

                return _shortCitationAuthorsEditorsOrOrganizationsFontStyle;
            }
        }

        /// <summary>
        /// Flags a specific pattern in the short citation's quotation page range: for any of page,
        /// column, paragraph, margin or other numbers, the second ("Two") variant has a special
        /// format, is numeric and has a blank separator.
        /// </summary>
        public StyleFinderStyleUsesProperty ShortCitationQuotationPageRangeHasFormattingError
        {
            get
            {
                // Returns the cached answer once computed.
                if (_shortCitationQuotationPageRangeHasFormattingError != StyleFinderStyleUsesProperty.Unknown)
                    return _shortCitationQuotationPageRangeHasFormattingError;

                // Both a short-citation fallback template and a quotation page range element are
                // needed; if either is missing the check does not apply.
                if (AnalyzedShortCitationFallbackTemplate is null || AnalyzedShortCitationQuotationPageRangeFieldElement is null)
                {
                    _shortCitationQuotationPageRangeHasFormattingError = StyleFinderStyleUsesProperty.NotApplicable;
                    return _shortCitationQuotationPageRangeHasFormattingError;
                }

                // A separator counts as blank after trimming, so " " or an empty text both
                // qualify; for example PageTwoHasSpecialFormat true, numeric style and a separator
                // of one space gives Yes, while the same setup with a non-numeric style does not.
                if (AnalyzedShortCitationQuotationPageRangeFieldElement.PageTwoHasSpecialFormat && AnalyzedShortCitationQuotationPageRangeFieldElement.PageTwoNumberingStyle == NumberingStyle.Numeric && AnalyzedShortCitationQuotationPageRangeFieldElement.PageTwoSeparator.Text.Trim() == string.Empty ||
                   AnalyzedShortCitationQuotationPageRangeFieldElement.ColumnTwoHasSpecialFormat && AnalyzedShortCitationQuotationPageRangeFieldElement.ColumnTwoNumberingStyle == NumberingStyle.Numeric && AnalyzedShortCitationQuotationPageRangeFieldElement.ColumnTwoSeparator.Text.Trim() == string.Empty ||
                   AnalyzedShortCitationQuotationPageRangeFieldElement.ParagraphTwoHasSpecialFormat && AnalyzedShortCitationQuotationPageRangeFieldElement.ParagraphTwoNumberingStyle == NumberingStyle.Numeric && AnalyzedShortCitationQuotationPageRangeFieldElement.ParagraphTwoSeparator.Text.Trim() == string.Empty ||
                   AnalyzedShortCitationQuotationPageRangeFieldElement.MarginTwoHasSpecialFormat && AnalyzedShortCitationQuotationPageRangeFieldElement.MarginTwoNumberingStyle == NumberingStyle.Numeric && AnalyzedShortCitationQuotationPageRangeFieldElement.MarginTwoSeparator.Text.Trim() == string.Empty ||
                   AnalyzedShortCitationQuotationPageRangeFieldElement.OtherTwoHasSpecialFormat && AnalyzedShortCitationQuotationPageRangeFieldElement.OtherTwoNumberingStyle == NumberingStyle.Numeric && AnalyzedShortCitationQuotationPageRangeFieldElement.OtherTwoSeparator.Text.Trim() == string.Empty)
                    _shortCitationQuotationPageRangeHasFormattingError = StyleFinderStyleUsesProperty.Yes;
                else
                    _shortCitationQuotationPageRangeHasFormattingError = StyleFinderStyleUsesProperty.No;

                return _shortCitationQuotationPageRangeHasFormattingError;
            }
        }

        /// <summary>
        /// Classifies the punctuation placed before the quotation page range component part of the
        /// short citation as comma, period, colon, a single space or something else.
        /// </summary>
        public StyleFinderPunctuationBefore ShortCitationQuotationPageRangePunctuationBefore
        {
            get
            {
                // Returns the cached classification once computed.
                if (_shortCitationQuotationPageRangePunctuationBefore != StyleFinderPunctuationBefore.Unknown)
                    return _shortCitationQuotationPageRangePunctuationBefore;

                // This check needs the component part rather than the field element, plus the
                // fallback template; without either it reads NotApplicable.
                if (AnalyzedShortCitationFallbackTemplate is null || AnalyzedShortCitationQuotationPageRangeComponentPart is null)
                {
                    _shortCitationQuotationPageRangePunctuationBefore = StyleFinderPunctuationBefore.NotApplicable;
                    return _shortCitationQuotationPageRangePunctuationBefore;
                }

                // When the part has no PunctuationBefore at all, no branch assigns a value, so the
                // getter returns Unknown and nothing is cached; later reads evaluate again.
                if (AnalyzedShortCitationQuotationPageRangeComponentPart.PunctuationBefore != null)
                {
                    // Comma, period and colon compare the trimmed text, so ", " or " ," both count
                    // as Comma.
                    if (AnalyzedShortCitationQuotationPageRangeComponentPart.PunctuationBefore.Text.Trim() == ",")
                        _shortCitationQuotationPageRangePunctuationBefore = StyleFinderPunctuationBefore.Comma;
                    else if (AnalyzedShortCitationQuotationPageRangeComponentPart.PunctuationBefore.Text.Trim() == ".")
                        _shortCitationQuotationPageRangePunctuationBefore = StyleFinderPunctuationBefore.Period;
                    else if (AnalyzedShortCitationQuotationPageRangeComponentPart.PunctuationBefore.Text.Trim() == ":")
                        _shortCitationQuotationPageRangePunctuationBefore = StyleFinderPunctuationBefore.Colon;
                    else if (AnalyzedShortCitationQuotationPageRangeComponentPart.PunctuationBefore.Text == " ")
                        _shortCitationQuotationPageRangePunctuationBefore = StyleFinderPunctuationBefore.Space;
                    else
                        _shortCitationQuotationPageRangePunctuationBefore = StyleFinderPunctuationBefore.Other;
                }

                return _shortCitationQuotationPageRangePunctuationBefore;
            }
        }

        /// <summary>
        /// Answers Yes when any page prefix of the short citation's quotation page range (single
        /// page, two pages or multiple pages) has visible text; column, paragraph, margin and other
        /// prefixes are not checked.
        /// </summary>
        public StyleFinderStyleUsesProperty ShortCitationQuotationPageRangeUsesPrefix
        {
            get
            {
                // Returns the cached answer once computed.
                if (_shortCitationQuotationPageRangeUsesPrefix != StyleFinderStyleUsesProperty.Unknown)
                    return _shortCitationQuotationPageRangeUsesPrefix;

                // Missing fallback template or quotation page range element makes the question
                // NotApplicable.
                if (AnalyzedShortCitationFallbackTemplate is null || AnalyzedShortCitationQuotationPageRangeFieldElement is null)
                {
                    _shortCitationQuotationPageRangeUsesPrefix = StyleFinderStyleUsesProperty.NotApplicable;
                    return _shortCitationQuotationPageRangeUsesPrefix;
                }

                // Trimming before IsNullOrEmpty treats whitespace-only prefixes as absent, so a
                // prefix of "  " gives No while "S. " gives Yes.
                if (!string.IsNullOrEmpty(AnalyzedShortCitationQuotationPageRangeFieldElement.PageOnePrefix.Text.Trim()) || !string.IsNullOrEmpty(AnalyzedShortCitationQuotationPageRangeFieldElement.PageTwoPrefix.Text.Trim()) || !string.IsNullOrEmpty(AnalyzedShortCitationQuotationPageRangeFieldElement.PageMultiPrefix.Text.Trim()))
                    _shortCitationQuotationPageRangeUsesPrefix = StyleFinderStyleUsesProperty.Yes;
                else
                    _shortCitationQuotationPageRangeUsesPrefix = StyleFinderStyleUsesProperty.No;

                return _shortCitationQuotationPageRangeUsesPrefix;
            }
        }

        /// <summary>
        /// Answers whether the main index number of the short citation's bibliography index field
        /// is set in superscript.
        /// </summary>
        public StyleFinderStyleUsesProperty ShortCitationIndexInBibliographyUsesSuperscript
        {
            get
            {
                // Returns the cached answer once computed.
                if (_shortCitationIndexInBibliographyUsesSuperscript != StyleFinderStyleUsesProperty.Unknown)
                    return _shortCitationIndexInBibliographyUsesSuperscript;

                // Needs both the fallback template and the index field element; otherwise
                // NotApplicable.
                if (AnalyzedShortCitationFallbackTemplate is null || AnalyzedShortCitationIndexInBibliographyFieldElement is null)
                {
                    _shortCitationIndexInBibliographyUsesSuperscript = StyleFinderStyleUsesProperty.NotApplicable;
                    return _shortCitationIndexInBibliographyUsesSuperscript;
                }

                // Only the Superscript flag decides: a Regular style and any style without that
                // flag both end as No, and Superscript combined with other flags such as Bold is
                // still Yes.
                switch (AnalyzedShortCitationIndexInBibliographyFieldElement.MainIndexNumberFontStyle)
                {
                    case FontStyle.Regular:
                        _shortCitationIndexInBibliographyUsesSuperscript = StyleFinderStyleUsesProperty.No;
                        break;
                    case var fontStyle when (fontStyle).HasFlag(FontStyle.Superscript):
                        _shortCitationIndexInBibliographyUsesSuperscript = StyleFinderStyleUsesProperty.Yes;
                        break;
                    default:
                        _shortCitationIndexInBibliographyUsesSuperscript = StyleFinderStyleUsesProperty.No;
                        break;
                }

                return _shortCitationIndexInBibliographyUsesSuperscript;
            }
        }

        /// <summary>
        /// Maps the same main index number font style as the superscript check onto the coarse
        /// categories, using the same case order as the author font style property.
        /// </summary>
        public StyleFinderBasicFontStyle ShortCitationIndexInBibliographyFontStyle
        {
            get
            {
                // Returns the cached category once computed.
                if (_shortCitationIndexInBibliographyFontStyle != StyleFinderBasicFontStyle.Unknown)
                    return _shortCitationIndexInBibliographyFontStyle;

                // Same preconditions as the superscript check: both the fallback template and the
                // index field element must exist.
                if (AnalyzedShortCitationFallbackTemplate is null || AnalyzedShortCitationIndexInBibliographyFieldElement is null)
                {
                    _shortCitationIndexInBibliographyFontStyle = StyleFinderBasicFontStyle.NotApplicable;
                    return _shortCitationIndexInBibliographyFontStyle;
                }

                // Superscript itself has no category here; a style that is only superscript falls
                // through every flag test to Other, while superscript with Bold reports Bold.
                switch (AnalyzedShortCitationIndexInBibliographyFieldElement.MainIndexNumberFontStyle)
                {
                    case FontStyle.Regular:
                        _shortCitationIndexInBibliographyFontStyle = StyleFinderBasicFontStyle.Neutral;
                        break;
                    // SmallCaps outranks AllCaps, Bold and Italic when several flags are combined.
                    case var fontStyle when (fontStyle).HasFlag(FontStyle.SmallCaps):
                        _shortCitationIndexInBibliographyFontStyle = StyleFinderBasicFontStyle.SmallCaps;
                        break;
                    case var fontStyle when (fontStyle).HasFlag(FontStyle.AllCaps):
                        _shortCitationIndexInBibliographyFontStyle = StyleFinderBasicFontStyle.AllCaps;
                        break;
                    case var fontStyle when (fontStyle).HasFlag(FontStyle.Bold):
                        _shortCitationIndexInBibliographyFontStyle = StyleFinderBasicFontStyle.Bold;
                        break;
                    // Italics is reported only when none of SmallCaps, AllCaps or Bold is set, so
                    // Bold | Italic reports Bold.
                    case var fontStyle when (fontStyle).HasFlag(FontStyle.Italic):
                        _shortCitationIndexInBibliographyFontStyle = StyleFinderBasicFontStyle.Italics;
                        break;
                    default:
                        _shortCitationIndexInBibliographyFontStyle = StyleFinderBasicFontStyle.Other;
                        break;
                }

                return _shortCitationIndexInBibliographyFontStyle;
            }
        }

        #endregion
    }
}
