using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using System;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
    public partial class CitationStyleAnalysis
    {
        #region Public members        

        /// <summary>
        /// Tries to find out which the separator between the authors is used in a book bibliography item 
        /// according to the citation/bibliography style. 
        /// </summary>
        public StyleFinderEnumerationSeparator BibliographyBookAuthorsSeparator
        {
            // The result is cached in a backing field, with Unknown meaning "not yet determined".
            // Every branch that stores a value must store something other than Unknown, or the
            // work is repeated on each read.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookAuthorsSeparator != StyleFinderEnumerationSeparator.Unknown) return _bibliographyBookAuthorsSeparator;
                // If the fall back template list is null or empty or the authors PersonFieldElement is null then return NotApplicable.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyBookAuthorsPersonFieldElement == null)

                {
                    // NotApplicable is cached as well, so a style without the authors element is
                    // only examined once.
                    _bibliographyBookAuthorsSeparator = StyleFinderEnumerationSeparator.NotApplicable;
                    return _bibliographyBookAuthorsSeparator;
                }

                // Find the separator.
                var separator = BibliographyBookAuthorsPersonFieldElement.FirstGroupPersonSeparator;
                // A separator element that exists with a null group separator is returned as
                // NotApplicable. Nothing is stored in this case, so the lookup runs again on the
                // next read.
                if (separator == null) return StyleFinderEnumerationSeparator.NotApplicable;

                // The separator text is trimmed before matching, so ", " and "," both map to
                // Comma. Any inner spacing must still match exactly; for example, ",  and" with
                // two spaces falls to Other.
                switch (separator.Text.Trim())
                {
                    case ",":
                        _bibliographyBookAuthorsSeparator = StyleFinderEnumerationSeparator.Comma;
                        break;
                    case ";":
                        _bibliographyBookAuthorsSeparator = StyleFinderEnumerationSeparator.Semicolon;
                        break;
                    case "/":
                        _bibliographyBookAuthorsSeparator = StyleFinderEnumerationSeparator.Slash;
                        break;
                    case "&":
                        _bibliographyBookAuthorsSeparator = StyleFinderEnumerationSeparator.Ampersand;
                        break;
                    // These are forms of the word "and" in several languages, alone or after a
                    // comma or semicolon. A separator that mixes punctuation with the word counts
                    // as WordAnd, not as Comma or Semicolon.
                    case ", and":
                    case ", und":
                    case "; and":
                    case "; und":
                    case "and":
                    case "und":
                    case ", i":
                    case ", e":
                    case ", y":
                    case "; i":
                    case "; e":
                    case "; y":
                    case ", et":
                    case "; et":
                    case "et":
                    case "e":
                    case "i":
                    case "y":
                        _bibliographyBookAuthorsSeparator = StyleFinderEnumerationSeparator.WordAnd;
                        break;
                    default:
                        _bibliographyBookAuthorsSeparator = StyleFinderEnumerationSeparator.Other;
                        break;
                }

                // Return result.
                return _bibliographyBookAuthorsSeparator;
            }
        }

        /// <summary>
        /// Tries to find out which editors are shown in edited books
        /// according to the citation/bibliography style. 
        /// </summary>
        public StyleFinderEnumeration BibliographyBookEditedEditorsEnumeration
        {
            // The editors element and its Abbreviate flag are taken from the edited-book fallback
            // template, not the plain book template used by the author checks.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookEditedEditorsEnumeration != StyleFinderEnumeration.Unknown) return _bibliographyBookEditedEditorsEnumeration;
                // If the fall back template list is null or empty or the editors PersonFieldElement is null then return NotApplicable.
                if (BibliographyBookEditedFallbackTemplateFlattenedElementList == null || BibliographyBookEditedFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyBookEditedEditorsPersonFieldElement == null)
                {
                    _bibliographyBookEditedEditorsEnumeration = StyleFinderEnumeration.NotApplicable;
                    return _bibliographyBookEditedEditorsEnumeration;
                }

                // Find the enumeration.
                if (BibliographyBookEditedEditorsPersonFieldElement.Abbreviate)
                    _bibliographyBookEditedEditorsEnumeration = StyleFinderEnumeration.Abbreviated;
                else
                    _bibliographyBookEditedEditorsEnumeration = StyleFinderEnumeration.All;

                // Return result.
                return _bibliographyBookEditedEditorsEnumeration;
            }
        }

        /// <summary>
        /// Tries to find out which first name format editors of edited books use
        /// according to the citation/bibliography style. 
        ///   The "Other" value indicates that the style uses a different format or that in a certain
        /// context no first names are used at all (for instance, in case a style has no editors token but 
        /// something else).
        ///   The "NotApplicable" value just indicates that the current citation/bibliography 
        /// style does not use the editors token.
        /// </summary>
        public StyleFinderPersonFirstNameFormat BibliographyBookEditedEditorsFirstNameFormat
        {
            // This relies only on the editors element being present; it does not test the fallback
            // template list as the enumeration check does.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookEditedEditorsFirstNameFormat != StyleFinderPersonFirstNameFormat.Unknown) return _bibliographyBookEditedEditorsFirstNameFormat;
                // If the editors PersonFieldElement is null then return NotApplicable.
                if (BibliographyBookEditedEditorsPersonFieldElement == null)
                {
                    _bibliographyBookEditedEditorsFirstNameFormat = StyleFinderPersonFirstNameFormat.NotApplicable;
                    return _bibliographyBookEditedEditorsFirstNameFormat;
                }

                // Find the first name format.
                switch (BibliographyBookEditedEditorsPersonFieldElement.FirstGroupFirstNameFormat)
                {
                    // Each known NameFormat maps one to one. Any format not listed here, including
                    // ones added later, becomes Other.
                    case NameFormat.Abbreviated:
                        _bibliographyBookEditedEditorsFirstNameFormat = StyleFinderPersonFirstNameFormat.Abbreviated;
                        break;
                    case NameFormat.AbbreviatedCompact:
                        _bibliographyBookEditedEditorsFirstNameFormat = StyleFinderPersonFirstNameFormat.AbbreviatedCompact;
                        break;
                    case NameFormat.AbbreviatedNoPeriod:
                        _bibliographyBookEditedEditorsFirstNameFormat = StyleFinderPersonFirstNameFormat.AbbreviatedNoPeriod;
                        break;
                    case NameFormat.Compact:
                        _bibliographyBookEditedEditorsFirstNameFormat = StyleFinderPersonFirstNameFormat.Compact;
                        break;
                    case NameFormat.Full:
                        _bibliographyBookEditedEditorsFirstNameFormat = StyleFinderPersonFirstNameFormat.Full;
                        break;
                    default:
                        _bibliographyBookEditedEditorsFirstNameFormat = StyleFinderPersonFirstNameFormat.Other;
                        break;
                }

                // Return result.
                return _bibliographyBookEditedEditorsFirstNameFormat;
            }
        }

        /// <summary>
        /// Tries to find out how editors names are typographically formatted in editors names
        /// according to the citation/bibliography style. 
        ///   The "Other" value indicates that the style uses a different complex from the one covered
        /// by the ones mentioned above or that in a certain context no last names are used at all 
        /// (for instance, in case a style has an editors token but no editors names are used).
        ///   The "NotApplicable" value just indicates that the current citation/bibliography 
        /// style does not use the editors token.
        /// </summary>
        public StyleFinderBasicFontStyle BibliographyBookEditedEditorsLastNameFontStyle
        {
            // Only the first group's last-name font style is read.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookEditedEditorsLastNameFontStyle != StyleFinderBasicFontStyle.Unknown) return _bibliographyBookEditedEditorsLastNameFontStyle;
                // If the editors PersonFieldElement is null then return NotApplicable.
                if (BibliographyBookEditedEditorsPersonFieldElement == null)
                {
                    _bibliographyBookEditedEditorsLastNameFontStyle = StyleFinderBasicFontStyle.NotApplicable;
                    return _bibliographyBookEditedEditorsLastNameFontStyle;
                }

                // Find the font style.
                var lastNameFontStyle = BibliographyBookEditedEditorsPersonFieldElement.FirstGroupLastNameFontStyle;
                // FontStyle is a flag set, so several styles can be combined. The order of these
                // tests decides which one wins. For example, Bold together with SmallCaps reports
                // SmallCaps, and Bold together with Italic reports Bold.
                if (lastNameFontStyle == FontStyle.Regular)
                    _bibliographyBookEditedEditorsLastNameFontStyle = StyleFinderBasicFontStyle.Neutral;
                else if (lastNameFontStyle.HasFlag(FontStyle.SmallCaps))
                    _bibliographyBookEditedEditorsLastNameFontStyle = StyleFinderBasicFontStyle.SmallCaps;
                else if (lastNameFontStyle.HasFlag(FontStyle.AllCaps))
                    _bibliographyBookEditedEditorsLastNameFontStyle = StyleFinderBasicFontStyle.AllCaps;
                else if (lastNameFontStyle.HasFlag(FontStyle.Bold))
                    _bibliographyBookEditedEditorsLastNameFontStyle = StyleFinderBasicFontStyle.Bold;
                else if (lastNameFontStyle.HasFlag(FontStyle.Italic))
                    _bibliographyBookEditedEditorsLastNameFontStyle = StyleFinderBasicFontStyle.Italics;
                else
                    _bibliographyBookEditedEditorsLastNameFontStyle = StyleFinderBasicFontStyle.Other;

                // Return result.
                return _bibliographyBookEditedEditorsLastNameFontStyle;
            }
        }

        /// <summary>
        /// Tries to find out which name order editors of edited bibliographic items have
        /// according to the citation/bibliography style. 
        ///   The "Other" value indicates that the style uses a different format from the standard ones 
        /// mentioned above or that in a certain context no first names are used at all (for instance, 
        /// in case a style has no editors token but something else). For instance, it is not covered if 
        /// first name and last name are separated by other elements than space(s).
        ///   The "NotApplicable" value just indicates that the current citation/bibliography 
        /// style does not use the editors token.
        /// </summary>
        public StyleFinderPersonNameOrder BibliographyBookEditedEditorsNameOrder
        {
            // Only the first group's name order is read, so a style that inverts just the first
            // editor is described by that first group.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookEditedEditorsNameOrder != StyleFinderPersonNameOrder.Unknown) return _bibliographyBookEditedEditorsNameOrder;
                // If the editors PersonFieldElement is null then return NotApplicable.
                if (BibliographyBookEditedEditorsPersonFieldElement == null)
                {
                    _bibliographyBookEditedEditorsNameOrder = StyleFinderPersonNameOrder.NotApplicable;
                    return _bibliographyBookEditedEditorsNameOrder;
                }

                // Find the name order.
                switch (BibliographyBookEditedEditorsPersonFieldElement.FirstGroupPersonNameOrder)
                {
                    // Known orders map one to one, and anything else becomes Other.
                    case PersonNameOrder.FirstNameLastName:
                        _bibliographyBookEditedEditorsNameOrder = StyleFinderPersonNameOrder.FirstNameLastName;
                        break;
                    case PersonNameOrder.LastNameFirstName:
                        _bibliographyBookEditedEditorsNameOrder = StyleFinderPersonNameOrder.LastNameFirstName;
                        break;
                    case PersonNameOrder.LastNameFirstNameCompact:
                        _bibliographyBookEditedEditorsNameOrder = StyleFinderPersonNameOrder.LastNameFirstNameCompact;
                        break;
                    case PersonNameOrder.LastNameOnly:
                        _bibliographyBookEditedEditorsNameOrder = StyleFinderPersonNameOrder.LastNameOnly;
                        break;
                    default:
                        _bibliographyBookEditedEditorsNameOrder = StyleFinderPersonNameOrder.Other;
                        break;
                }

                // Return result.
                return _bibliographyBookEditedEditorsNameOrder;
            }
        }

        /// <summary>
        /// Tries to find out whether the edition of a book is typographically formatted as a superscript
        /// according to the citation/bibliography style. 
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyBookEditionUsesSuperscript
        {
            // The edition field element is expected to sit in the book fallback template, which is
            // also checked for being present and non-empty.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookEditionUsesSuperscript != StyleFinderStyleUsesProperty.Unknown) return _bibliographyBookEditionUsesSuperscript;
                // If the fall back template list is null or empty or the edition field element is null then return NotApplicable.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyBookEditionFieldElement == null)

                {
                    _bibliographyBookEditionUsesSuperscript = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyBookEditionUsesSuperscript;
                }

                // Find out whether superscript formatting is in use.
                var fontStyle = BibliographyBookEditionFieldElement.FontStyle;
                // Regular is tested first as a plain equality. Any flag combination without
                // Superscript also yields No, so the final branch gives the same result by a
                // different path.
                if (fontStyle == FontStyle.Regular)
                    _bibliographyBookEditionUsesSuperscript = StyleFinderStyleUsesProperty.No;
                else if (fontStyle.HasFlag(FontStyle.Superscript))
                    _bibliographyBookEditionUsesSuperscript = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyBookEditionUsesSuperscript = StyleFinderStyleUsesProperty.No;

                // Return result.
                return _bibliographyBookEditionUsesSuperscript;
            }
        }

        /// <summary>
        /// Tries to find out which place of publication entries are shown in books
        /// according to the citation/bibliography style. 
        /// </summary>
        public StyleFinderEnumeration BibliographyBookPlaceOfPublicationEnumeration
        {
            // The place field's Abbreviate flag decides the result: set gives Abbreviated, clear
            // gives All.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookPlaceOfPublicationEnumeration != StyleFinderEnumeration.Unknown) return _bibliographyBookPlaceOfPublicationEnumeration;
                // If the fall back template list is null or empty or the place of publication field element is null then return NotApplicable.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyBookPlaceOfPublicationFieldElement == null)
                {
                    _bibliographyBookPlaceOfPublicationEnumeration = StyleFinderEnumeration.NotApplicable;
                    return _bibliographyBookPlaceOfPublicationEnumeration;
                }

                // Find the enumeration.
                if (BibliographyBookPlaceOfPublicationFieldElement.Abbreviate)
                    _bibliographyBookPlaceOfPublicationEnumeration = StyleFinderEnumeration.Abbreviated;
                else
                    _bibliographyBookPlaceOfPublicationEnumeration = StyleFinderEnumeration.All;

                // Return result.
                return _bibliographyBookPlaceOfPublicationEnumeration;
            }
        }

        /// <summary>
        /// Tries to find out which punctuation is used before the year in book bibliography items
        /// according to the citation/bibliography style. 
        /// </summary>
        public StyleFinderPunctuationBefore BibliographyBookPunctuationBeforeYear
        {
            // Both the template and its flattened list are required, along with a year field that
            // belongs to a component part, because the neighbours are looked up inside that part.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookPunctuationBeforeYear != StyleFinderPunctuationBefore.Unknown) return _bibliographyBookPunctuationBeforeYear;
                // If the fall back template or its list is null or empty or the year field element is null then return NotApplicable.
                if (BibliographyBookFallbackTemplate == null || BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyBookYearFieldElement == null || BibliographyBookYearFieldElement.ComponentPart == null)

                {
                    _bibliographyBookPunctuationBeforeYear = StyleFinderPunctuationBefore.NotApplicable;
                    return _bibliographyBookPunctuationBeforeYear;
                }

                // Find the punctuation token. Construct sub-list of three elements covering the Year token and the two elements before and after it.
                var componentPart = BibliographyBookYearFieldElement.ComponentPart;
                // FindWithPreviousAndNext is expected to return the matched element at index 1,
                // with its neighbours at index 0 and 2. The shape of the year is read from the
                // literals on either side of it within the same component part. Other parts of the
                // template are never inspected here.
                var yearTokenPreviousAndNextList = componentPart.Elements.FindWithPreviousAndNext(element =>
                {
                    // Year and YearResolved both count as the year token, so a style that prints
                    // the resolved year is handled the same way.
                    var dateTimeFieldElement = element as DateTimeFieldElement;
                    if (dateTimeFieldElement != null)
                    {
                        if (dateTimeFieldElement.PropertyId == ReferencePropertyId.Year || dateTimeFieldElement.PropertyId == ReferencePropertyId.YearResolved)
                            return true;
                    }
                    return false;
                });
                if (yearTokenPreviousAndNextList != null)
                {
                    // A neighbour that is not a literal, such as another field, casts to null.
                    // That null is what sends the check on to the component part's own leading
                    // punctuation.
                    var punctuationBefore = yearTokenPreviousAndNextList.ElementAt(0) as LiteralElement;
                    var yearFieldElement = yearTokenPreviousAndNextList.ElementAt(1) as DateTimeFieldElement;
                    var punctuationAfter = yearTokenPreviousAndNextList.ElementAt(2) as LiteralElement;
                    if (yearFieldElement != null)
                    {
                        // Both sides must match as a pair. "(" before and "]" after fits neither
                        // bracket test, and because a literal is present, it ends up as Other.
                        if (punctuationBefore != null && punctuationAfter != null && punctuationBefore.Text.Trim() == "(" && punctuationAfter.Text.Trim() == ")")
                            _bibliographyBookPunctuationBeforeYear = StyleFinderPunctuationBefore.InParenthesis;
                        else if (punctuationBefore != null && punctuationAfter != null && punctuationBefore.Text.Trim() == "[" && punctuationAfter.Text.Trim() == "]")
                            _bibliographyBookPunctuationBeforeYear = StyleFinderPunctuationBefore.InParenthesis;
                        else if (punctuationBefore == null)
                        {
                            // When the year has no literal right before it inside its component
                            // part, the punctuation before the whole component part is what
                            // precedes the year in output. For example, a part whose
                            // PunctuationBefore is ", " yields "…, 2001" and maps to Comma.
                            if (componentPart.PunctuationBefore != null)
                            {
                                // These comparisons are exact and not trimmed, unlike the bracket
                                // checks. "," with no trailing space, or ",  " with two spaces,
                                // falls through to Other.
                                if (componentPart.PunctuationBefore.Text == ", ")
                                    _bibliographyBookPunctuationBeforeYear = StyleFinderPunctuationBefore.Comma;
                                else if (componentPart.PunctuationBefore.Text == ". ")
                                    _bibliographyBookPunctuationBeforeYear = StyleFinderPunctuationBefore.Period;
                                else if (componentPart.PunctuationBefore.Text == ": ")
                                    _bibliographyBookPunctuationBeforeYear = StyleFinderPunctuationBefore.Colon;
                                else if (componentPart.PunctuationBefore.Text == " ")
                                    _bibliographyBookPunctuationBeforeYear = StyleFinderPunctuationBefore.Space;
                                else
                                    _bibliographyBookPunctuationBeforeYear = StyleFinderPunctuationBefore.Other;
                            }
                        }
                        else
                            _bibliographyBookPunctuationBeforeYear = StyleFinderPunctuationBefore.Other;
                    }
                }
                // In some cases the match or the cast fails, or the component part has no
                // PunctuationBefore. The field then keeps whatever it held on entry, and no new
                // result is stored.
                return _bibliographyBookPunctuationBeforeYear;
            }
        }

        /// <summary>
        /// Tries to find out which punctuation is used before the title in book bibliography items
        /// according to the citation/bibliography style. 
        /// </summary>
        public StyleFinderPunctuationBefore BibliographyBookPunctuationBeforeTitle
        {
            // The title field must belong to a component part, since its neighbours are read from
            // that part's elements.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookPunctuationBeforeTitle != StyleFinderPunctuationBefore.Unknown) return _bibliographyBookPunctuationBeforeTitle;
                // If the fall back template or its list is null or empty or the title field element is null then return NotApplicable.
                if (BibliographyBookFallbackTemplate == null || BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyBookTitleFieldElement == null || BibliographyBookTitleFieldElement.ComponentPart == null)

                {
                    _bibliographyBookPunctuationBeforeTitle = StyleFinderPunctuationBefore.NotApplicable;
                    return _bibliographyBookPunctuationBeforeTitle;
                }

                // Find the punctuation token. Construct sub-list of three elements covering the Title token and the two elements before and after it.
                var componentPart = BibliographyBookTitleFieldElement.ComponentPart;
                // Only a text field bound to Title counts as the anchor. A subtitle or short-title
                // field next to it is treated as an ordinary neighbour.
                var yearTokenPreviousAndNextList = componentPart.Elements.FindWithPreviousAndNext(element =>
                {
                    var titleFieldElement = element as TextFieldElement;
                    if (titleFieldElement != null)
                    {
                        if (titleFieldElement.PropertyId == ReferencePropertyId.Title)
                            return true;
                    }
                    return false;
                });
                if (yearTokenPreviousAndNextList != null)
                {
                    var punctuationBefore = yearTokenPreviousAndNextList.ElementAt(0) as LiteralElement;
                    var titleFieldElement = yearTokenPreviousAndNextList.ElementAt(1) as TextFieldElement;
                    var punctuationAfter = yearTokenPreviousAndNextList.ElementAt(2) as LiteralElement;
                    if (titleFieldElement != null)
                    {
                        // The pairing rule matches the year check. Both neighbours must be
                        // literals and must form "( )" or "[ ]" after trimming.
                        if (punctuationBefore != null && punctuationAfter != null && punctuationBefore.Text.Trim() == "(" && punctuationAfter.Text.Trim() == ")")
                            _bibliographyBookPunctuationBeforeTitle = StyleFinderPunctuationBefore.InParenthesis;
                        else if (punctuationBefore != null && punctuationAfter != null && punctuationBefore.Text.Trim() == "[" && punctuationAfter.Text.Trim() == "]")
                            _bibliographyBookPunctuationBeforeTitle = StyleFinderPunctuationBefore.InParenthesis;
                        else if (punctuationBefore == null)
                        {
                            // With no literal directly before the title in its part, the part's
                            // own leading punctuation is used. For example, a part preceded by ":
                            // " gives Colon.
                            if (componentPart.PunctuationBefore != null)
                            {
                                // Semicolon is recognised here, but the year check has no such
                                // case, so "; " before a year is Other while "; " before a title
                                // is Semicolon. As with the year, matching is exact and untrimmed.
                                if (componentPart.PunctuationBefore.Text == ", ")
                                    _bibliographyBookPunctuationBeforeTitle = StyleFinderPunctuationBefore.Comma;
                                else if (componentPart.PunctuationBefore.Text == "; ")
                                    _bibliographyBookPunctuationBeforeTitle = StyleFinderPunctuationBefore.Semicolon;
                                else if (componentPart.PunctuationBefore.Text == ". ")
                                    _bibliographyBookPunctuationBeforeTitle = StyleFinderPunctuationBefore.Period;
                                else if (componentPart.PunctuationBefore.Text == ": ")
                                    _bibliographyBookPunctuationBeforeTitle = StyleFinderPunctuationBefore.Colon;
                                else if (componentPart.PunctuationBefore.Text == " ")
                                    _bibliographyBookPunctuationBeforeTitle = StyleFinderPunctuationBefore.Space;
                                else
                                    _bibliographyBookPunctuationBeforeTitle = StyleFinderPunctuationBefore.Other;
                            }
                        }
                        else
                            _bibliographyBookPunctuationBeforeTitle = StyleFinderPunctuationBefore.Other;
                    }
                }
                // As with the year, some paths store nothing new and return the field unchanged.
                return _bibliographyBookPunctuationBeforeTitle;
            }
        }

        /// <summary>
        /// Tries to find out how the titles of books are typographically formatted
        /// according to the citation/bibliography style. 
        ///   The "Other" value indicates that the style uses a different complex from the one covered
        /// by the ones mentioned above or that in a certain context no titles are used at all 
        /// (for instance, in case a style has tokens for book bibliographies that appear in the
        /// body of text).
        ///   The "NotApplicable" value just indicates that the current citation/bibliography 
        /// style does not use the book bibliography token.
        /// </summary>
        public StyleFinderBasicFontStyle BibliographyBookTitleFontStyle
        {
            // This uses the same flag priority as the editors' last-name check. SmallCaps beats
            // AllCaps, which beats Bold, which beats Italic, and Regular alone is Neutral.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookTitleFontStyle != StyleFinderBasicFontStyle.Unknown) return _bibliographyBookTitleFontStyle;
                // If the fall back template list is null or empty or the title field element is null then return NotApplicable.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyBookTitleFieldElement == null)

                {
                    _bibliographyBookTitleFontStyle = StyleFinderBasicFontStyle.NotApplicable;
                    return _bibliographyBookTitleFontStyle;
                }

                // Find the font style.
                var titleFontStyle = BibliographyBookTitleFieldElement.FontStyle;
                // This is an exact equality test. Regular combined with any other flag is handled
                // by the HasFlag tests below.
                if (titleFontStyle == FontStyle.Regular)
                    _bibliographyBookTitleFontStyle = StyleFinderBasicFontStyle.Neutral;
                else if (titleFontStyle.HasFlag(FontStyle.SmallCaps))
                    _bibliographyBookTitleFontStyle = StyleFinderBasicFontStyle.SmallCaps;
                else if (titleFontStyle.HasFlag(FontStyle.AllCaps))
                    _bibliographyBookTitleFontStyle = StyleFinderBasicFontStyle.AllCaps;
                else if (titleFontStyle.HasFlag(FontStyle.Bold))
                    _bibliographyBookTitleFontStyle = StyleFinderBasicFontStyle.Bold;
                else if (titleFontStyle.HasFlag(FontStyle.Italic))
                    _bibliographyBookTitleFontStyle = StyleFinderBasicFontStyle.Italics;
                else
                    _bibliographyBookTitleFontStyle = StyleFinderBasicFontStyle.Other;

                // Return result.
                return _bibliographyBookTitleFontStyle;
            }
        }

        /// <summary>
        /// Tries to find out whether the title of a book is typographically set off by quotation marks
        /// according to the citation/bibliography style. 
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyBookTitleUsesQuotationMarks
        {
            // A title field outside any component part is reported as NotApplicable, because there
            // are no neighbours to inspect.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookTitleUsesQuotationMarks != StyleFinderStyleUsesProperty.Unknown) return _bibliographyBookTitleUsesQuotationMarks;
                // If the fall back template list is null or empty or the title field element is null then return NotApplicable.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0 || BibliographyBookTitleFieldElement == null || BibliographyBookTitleFieldElement.ComponentPart == null)

                {
                    _bibliographyBookTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyBookTitleUsesQuotationMarks;
                }

                // Find out whether quotation marks are in use.
                var titlePreviousAndNextList = BibliographyBookTitleFieldElement.ComponentPart.Elements.FindWithPreviousAndNext(element =>
                {
                    var titleFieldElement = element as TextFieldElement;
                    if (titleFieldElement != null)
                    {
                        if (titleFieldElement.PropertyId == ReferencePropertyId.Title)
                            return true;
                    }
                    return false;
                });
                if (titlePreviousAndNextList != null)
                {
                    var beforeElement = titlePreviousAndNextList.ElementAt(0) as LiteralElement;
                    var afterElement = titlePreviousAndNextList.ElementAt(2) as LiteralElement;
                    // Only the last character of the literal before the title is tested, so a
                    // literal like ", “" still counts as an opening quote. Trimming first keeps
                    // trailing spaces from hiding the mark. The IsNullOrEmpty test guards LastChar
                    // against a literal made only of whitespace.
                    var quotationMarkBefore = beforeElement != null && !string.IsNullOrEmpty(beforeElement.Text.Trim()) && IsQuotationMark(beforeElement.Text.Trim().LastChar());
                    // Only the first character of the literal after the title is tested, so "”."
                    // still counts as a closing mark. Both sides must hold a quotation mark for
                    // Yes, and a mark on one side alone gives No.
                    var quotationMarkAfter = afterElement != null && !string.IsNullOrEmpty(afterElement.Text.Trim()) && IsQuotationMark(afterElement.Text.Trim().FirstChar());
                    if (quotationMarkBefore && quotationMarkAfter)
                        _bibliographyBookTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.Yes;
                    else
                        _bibliographyBookTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.No;
                }
                else
                    _bibliographyBookTitleUsesQuotationMarks = StyleFinderStyleUsesProperty.NotApplicable;
                // Return result.
                return _bibliographyBookTitleUsesQuotationMarks;
            }
        }

        /// <summary>
        /// Tries to find out whether the edition is used in book bibliography items
        /// according to the citation/bibliography style. 
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyBookUsesEdition
        {
            // This property only checks whether an edition field element was found. An empty
            // template gives NotApplicable rather than No.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookUsesEdition != StyleFinderStyleUsesProperty.Unknown) return _bibliographyBookUsesEdition;
                // If the fall back template list is null or empty then return NotApplicable.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0)

                {
                    _bibliographyBookUsesEdition = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyBookUsesEdition;
                }

                // Find out whether the edition is in use.
                if (BibliographyBookEditionFieldElement != null)
                    _bibliographyBookUsesEdition = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyBookUsesEdition = StyleFinderStyleUsesProperty.No;

                // Return result.
                return _bibliographyBookUsesEdition;
            }
        }

        /// <summary>
        /// Tries to find out whether the publisher is used in book bibliography items
        /// according to the citation/bibliography style. 
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyBookUsesPublisher
        {
            // The whole flattened template is searched, so a publisher field anywhere, even inside
            // a part that rarely prints, counts as Yes.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookUsesPublisher != StyleFinderStyleUsesProperty.Unknown) return _bibliographyBookUsesPublisher;
                // If the fall back template list is null or empty then return NotApplicable.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0)

                {
                    _bibliographyBookUsesPublisher = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyBookUsesPublisher;
                }

                // Find out whether publishers are in use.
                if (BibliographyBookFallbackTemplateFlattenedElementList.OfType<TextFieldElement>().Any((textFieldElement) => textFieldElement.PropertyId == ReferencePropertyId.Publishers))
                    _bibliographyBookUsesPublisher = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyBookUsesPublisher = StyleFinderStyleUsesProperty.No;

                // Return result.
                return _bibliographyBookUsesPublisher;
            }
        }

        /// <summary>
        /// Tries to find out whether a title of the series is used in book bibliography items
        /// according to the citation/bibliography style. 
        /// </summary>
        public StyleFinderStyleUsesProperty BibliographyBookUsesSeriesTitle
        {
            // Any series-title field element anywhere in the flattened template gives Yes,
            // whatever property or position it has.
            get
            {
                // Return previously determined result.
                if (_bibliographyBookUsesSeriesTitle != StyleFinderStyleUsesProperty.Unknown) return _bibliographyBookUsesSeriesTitle;
                // If the fall back template list is null or empty then return NotApplicable.
                if (BibliographyBookFallbackTemplateFlattenedElementList == null || BibliographyBookFallbackTemplateFlattenedElementList.Count() == 0)

                {
                    _bibliographyBookUsesSeriesTitle = StyleFinderStyleUsesProperty.NotApplicable;
                    return _bibliographyBookUsesSeriesTitle;
                }

                // Find out whether series have been in use.
                if (BibliographyBookFallbackTemplateFlattenedElementList.OfType<SeriesTitleFieldElement>().Any())
                    _bibliographyBookUsesSeriesTitle = StyleFinderStyleUsesProperty.Yes;
                else
                    _bibliographyBookUsesSeriesTitle = StyleFinderStyleUsesProperty.No;

                // Return result.
                return _bibliographyBookUsesSeriesTitle;
            }
        }

        #endregion
    }
}
