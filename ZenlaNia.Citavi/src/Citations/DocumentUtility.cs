/*
 * Extension methods on a Word Document serve the citation add-in. Most of them delegate to named
 * VBA macros through VBABridge or the interop RunMacro and turn the results into lists or
 * entities. Bookmark IDs returned by macros use the same layout as in BookmarkUtitlity: a
 * 5-character type, 3 skipped characters and 32 hex digits, rebuilt into a Guid. The style methods
 * fetch the bibliography Word styles through a macro keyed by CitaviUsedWordStyle.
 * ResetCitationStyle returns those styles to plain formatting, and UpdateWordStyles applies a
 * citation style's indentation and spacing to them. Page positions are collected by jumping to
 * each page with screen updating paused and then restoring Word's original state.
 */
using Microsoft.Office.Interop.Word;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDocumentUtility = ZenlaNia.Citavi.WordAddIn.Interop.DocumentUtility;

namespace ZenlaNia.Citavi.Citations
{
    public static partial class DocumentUtility
    {
        #region Methods

        /// <summary>
        /// Returns null when Styles.Add throws, so callers must check the result. If only the
        /// Priority assignment fails, the new style is still returned.
        /// </summary>
        public static Style AddCitaviStyle(this Document doc, string name, WdStyleType wdStyleType)
        {
            /* https://msdn.microsoft.com/en-us/library/microsoft.office.interop.word.styles.add.aspx */

            Style style = null;

            try
            {
                style = doc.Styles.Add(name, wdStyleType);
                style.Priority = 100;
            }
            catch (Exception ex)
            {
                /* styleInUse http://msdn.microsoft.com/en-us/library/bb215862.aspx */
                if (ex.HelpLink != "wdmain11.chm#24653")
                    ex.TrackException();
            }

            return style;
        }

        /// <summary>
        /// Returns false both when the macro reports false and when running it throws. A throw is
        /// tracked as critical.
        /// </summary>
        public static bool AddCitaviStyles(this Document doc)
        {
            bool result = false;

            try
            {
                result = VBABridge.RunMacro<bool>(doc, WordMacro.AddCitaviStyles);
            }
            catch (Exception ex)
            {
                ex.TrackException(SeverityLevel.Critical);
            }

            return result;
        }

        /// <summary>
        /// Has no exception handling, so a bookmark ID shorter than 40 characters or one with
        /// non-hex digits throws to the caller. Only category and keyword prefixes resolve; every
        /// other prefix returns null.
        /// </summary>
        public static CitaviEntity GetActiveChapter(this Document doc, Project project)
        {
            var bookmarkId = InteropDocumentUtility.RunMacro<string>(doc, WordMacro.GetClosestHeadingBookmarkId);

            if (string.IsNullOrEmpty(bookmarkId))
                return null;

            var shortId = bookmarkId.Substring(8);
            var fullId = new Guid($"{shortId.Substring(0, 8)}-{shortId.Substring(8, 4)}-{shortId.Substring(12, 4)}-{shortId.Substring(16, 4)}-{shortId.Substring(20, 12)}");

            switch (bookmarkId.Substring(0, 5))
            {
                case "_CTVC":
                    // Categories are matched by either ID or static ID, whereas keywords below
                    // match only by ID.
                    return project.AllCategories.FindIdOrStaticId(fullId);

                case "_CTVE":
                    return project.Keywords.FindId(fullId);
            }

            return null;
        }

        public static List<Range> GetKeywordRanges(this Document doc)
        {
            // The macro result is typed object[], so each entry is cast to Range individually and
            // null slots are skipped.
            var ranges = InteropDocumentUtility.RunMacro<object[]>(doc, WordMacro.GetKeywordRanges);

            var results = new List<Range>();

            if (ranges == null)
                return results;

            foreach (object range in ranges)
            {
                if (range != null)
                    results.Add((Range)range);
            }

            return results;
        }

        public static List<Range> GetCategoryRanges(this Document doc)
        {
            // Unlike the keyword and knowledge-item variants, this expects the macro to return a
            // Range array directly.
            Range[] ranges = InteropDocumentUtility.RunMacro<Range[]>(doc, WordMacro.GetCategoryRanges);

            var results = new List<Range>();

            if (ranges == null)
                return results;

            foreach (Range range in ranges)
            {
                if (range != null)
                    results.Add(range);
            }

            return results;
        }

        public static WordFieldCollection GetCitaviPlaceholderFields(this Document doc, CitationStyle citationStyle)
        {
            // A null style yields true, because null never equals None, so casing is checked by
            // default.
            bool checkCharaterCasing = (citationStyle?.AutoFirstLetterCapitalization != AutoFirstLetterCapitalization.None);

            // A missing style or missing footnote rule set turns both options off, unlike
            // character casing, which defaults on.
            bool requiresIsPartOfCaptionCalculation = (citationStyle?.RequiresIsPartOfCaptionCalculation ?? false);

            bool collectPlaceholderEndIndex = (citationStyle?.FootnoteRuleSet?.AutoDotAfterReferencesAtEndOfFootnotes ?? false);

            return GetCitaviPlaceholderFields(doc, checkCharaterCasing, requiresIsPartOfCaptionCalculation, collectPlaceholderEndIndex);
        }

        public static WordFieldCollection GetCitaviPlaceholderFields(this Document doc, bool checkCharaterCasing, bool requiresIsPartOfCaptionCalculation, bool collectPlaceholderEndIndex)
        {
            return InteropDocumentUtility.RunMacro<WordFieldCollection>(doc, WordMacro.GetCitaviPlaceholderFields, checkCharaterCasing, requiresIsPartOfCaptionCalculation, collectPlaceholderEndIndex);
        }

        public static List<string> GetKnowledgeItemIds(this Document doc)
        {
            // The macro returns one string of semicolon-separated IDs. RemoveEmptyEntries drops
            // blanks, so "a;;b;" yields ["a", "b"].
            var list = InteropDocumentUtility.RunMacro<string>(doc, WordMacro.GetKnowledgeItemBookmarkIdsFromRngParagraphs);

            if (list == null)
                return new List<string>();

            return list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public static List<Range> GetKnowledgeItemRanges(this Document doc)
        {
            // Entries are cast from object to Range individually; null entries are skipped.
            var ranges = InteropDocumentUtility.RunMacro<object[]>(doc, WordMacro.GetKnowledgeItemDisplayTags);

            var results = new List<Range>();

            if (ranges == null)
                return results;

            foreach (object range in ranges)
            {
                if (range != null)
                    results.Add((Range)range);
            }

            return results;
        }

        /// <summary>
        /// Includes bookmarks whose Start equals beforeRangeStartIndex and excludes bookmarks
        /// outside the main text story. A bookmark whose Range access throws is tracked and
        /// omitted, and the loop continues with the next one.
        /// </summary>
        public static List<Bookmark> GetBookmarksBeforeRange(this Document document, int beforeRangeStartIndex)
        {
			var result = new List<Bookmark>();

            foreach (Bookmark bookmark in document.Bookmarks)
            {
                try
                {
                    if (bookmark.Range.Start > beforeRangeStartIndex) //if we are behind our range need to break because iteratability by start is assured by method
                        break;
                    if (bookmark.Range.StoryType != WdStoryType.wdMainTextStory) //check if bookmark is outside of Footnotes/Endnotes
                        continue;

                    result.Add(bookmark);
                }
                catch (Exception ex)
                {
                    ex.TrackException();
                }
            }

            return result;
        }

        public static WordRangeCollection GetParagraphsBeforeRange(this Document document, int beforeRangeStartIndex)
        {
            return VBABridge.RunMacro<WordRangeCollection>(document, WordMacro.GetParagraphsBeforePosition, beforeRangeStartIndex);
        }

        /// <summary>
        /// Returns the character start of each page in order, so index 0 is page 1. If the page
        /// count itself cannot be computed, the list is empty.
        /// </summary>
        public static List<int> GetPageStartPositions(this Document document)
        {
            var positions = new List<int>();

            int pageCount;

            try
            {
                pageCount = document.ComputeStatistics(WdStatistic.wdStatisticPages, Type.Missing);
            }
            catch (Exception ex)
            {
                Telemetry.TrackTrace(ex.Message, SeverityLevel.Warning);
                return positions;
            }

            Application wordApplication = null;
            // Defaults to true so the finally block has a defined value, but that value is used
            // only when successfulAccessToScreenUpdating is true.
            bool screenUpdatingOriginal = true;

            // Set only after the original value was read and updating was switched off, so Word's
            // setting is restored only if this method changed it.
            bool successfulAccessToScreenUpdating = false;

            try
            {
                wordApplication = document.Application;

                screenUpdatingOriginal = wordApplication.ScreenUpdating;
                // Each GoTo below moves through the document, and turning updating off avoids
                // redrawing for every page.
                wordApplication.ScreenUpdating = false;

                successfulAccessToScreenUpdating = true;
            }
            catch (Exception ex)
            {
                Telemetry.TrackTrace(ex.Message, SeverityLevel.Warning);
            }

            try
            {

                for (int pageIndex = 1; pageIndex <= pageCount; pageIndex++)
                {
                    try
                    {
                        var range = document.GoTo(What: WdGoToItem.wdGoToPage, Which: WdGoToDirection.wdGoToAbsolute, Count: pageIndex);
                        positions.Add(range.Start);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackTrace(ex.Message, SeverityLevel.Warning);
                        // Adding Int32.MaxValue on failure keeps exactly one entry per page. This
                        // keeps list indexes aligned with page numbers; with 3 pages and page 2
                        // failing, the result is [s1, MaxValue, s3].
                        positions.Add(Int32.MaxValue);
                    }
                }
            }
            finally
            {
                // Runs even if the page loop throws, so Word is not left with screen updating off.
                try
                {
                    if (wordApplication != null && successfulAccessToScreenUpdating) //back to original word state
                        wordApplication.ScreenUpdating = screenUpdatingOriginal;
                }
                catch (Exception ex)
                {
                    Telemetry.TrackTrace(ex.Message, SeverityLevel.Warning);
                }
            }

            return positions;
        }

        private static Style GetWordStyle(Document doc, CitaviUsedWordStyle citaviUsedWordStyle)
        {
            // The enum is passed to the macro as its integer value.
            return VBABridge.RunMacro<Style>(doc, WordMacro.GetWordStyleByUsedCitaviWordStyle, (int)citaviUsedWordStyle);
        }

        /// <summary>
        /// Aligns the bibliography heading and its eight subheading styles to the left, and clears
        /// the entry style's indents and tab stops. Styles the macro cannot find are skipped. Any
        /// exception stops the remaining steps and is tracked as critical.
        /// </summary>
        public static void ResetCitationStyle(this Document doc)
        {
            try
            {
                Style bibliography = GetWordStyle(doc, CitaviUsedWordStyle.BibliographyEntry);
                Style headingStyle = GetWordStyle(doc, CitaviUsedWordStyle.BibliographyHeading);
                Style headingStyle1 = GetWordStyle(doc, CitaviUsedWordStyle.BibliographySubheading1);
                Style headingStyle2 = GetWordStyle(doc, CitaviUsedWordStyle.BibliographySubheading2);
                Style headingStyle3 = GetWordStyle(doc, CitaviUsedWordStyle.BibliographySubheading3);
                Style headingStyle4 = GetWordStyle(doc, CitaviUsedWordStyle.BibliographySubheading4);
                Style headingStyle5 = GetWordStyle(doc, CitaviUsedWordStyle.BibliographySubheading5);
                Style headingStyle6 = GetWordStyle(doc, CitaviUsedWordStyle.BibliographySubheading6);
                Style headingStyle7 = GetWordStyle(doc, CitaviUsedWordStyle.BibliographySubheading7);
                Style headingStyle8 = GetWordStyle(doc, CitaviUsedWordStyle.BibliographySubheading8);

                #region Main Style
                /* Bibliography Heading */
                if (headingStyle != null)
                    headingStyle.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;

                if (headingStyle1 != null)
                    headingStyle1.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;

                if (headingStyle2 != null)
                    headingStyle2.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;

                if (headingStyle3 != null)
                    headingStyle3.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;

                if (headingStyle4 != null)
                    headingStyle4.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;

                if (headingStyle5 != null)
                    headingStyle5.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;

                if (headingStyle6 != null)
                    headingStyle6.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;

                if (headingStyle7 != null)
                    headingStyle7.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;

                if (headingStyle8 != null)
                    headingStyle8.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;

                /* Bibliography */
                if (bibliography != null)
                {
                    // Zeroing the indents and clearing tab stops undoes the hanging indent and tab
                    // stop that UpdateWordStyles adds.
                    bibliography.ParagraphFormat.LeftIndent = 0;
                    bibliography.ParagraphFormat.RightIndent = 0;
                    bibliography.ParagraphFormat.FirstLineIndent = 0;
                    bibliography.ParagraphFormat.TabStops.ClearAll();
                }

                #endregion
            }
            catch (Exception ex)
            {
                ex.TrackException(SeverityLevel.Critical);
            }
        }

        /// <summary>
        /// Null arguments throw, while other failures inside the try are logged and not rethrown.
        /// The style lookup runs before the try, so a failing macro propagates to the caller.
        /// </summary>
        public static void UpdateWordStyles(this Document doc, CitationStyle citationStyle, bool force = true)
        {
            if (doc == null)
                throw new ArgumentNullException("doc", "No valid Word document.");

            if (citationStyle == null)
                throw new ArgumentNullException("citationStyle", "No valid Citavi citation style to be used for updating word style.");

            // Returns without changes for SaveFormat values 1 through 10. Values of 0 and 11 or
            // more continue.
            if (doc.SaveFormat < 11 && doc.SaveFormat > 0)
                return;

            Style bibliography = GetWordStyle(doc, CitaviUsedWordStyle.BibliographyEntry);

            try
            {
                #region Main Style
                if (bibliography != null)
                {
                    // A zero hanging indentation enters neither branch, so the indents already on
                    // the style are kept.
                    if (citationStyle.BibliographyRuleSet.HangingIndentation > 0)
                    {
                        // The rule-set value is treated as twips and converted to points.
                        var value = MeasurementUnit.Twips.ConvertValue(citationStyle.BibliographyRuleSet.HangingIndentation, MeasurementUnitType.Point);

                        // Produces a hanging indent: with 720 twips converted to 36 pt, the first
                        // line starts at 0 and later lines start at 36 pt. The tab stop at 36 pt
                        // lets text after a tab on the first line line up with the wrapped lines.
                        bibliography.ParagraphFormat.FirstLineIndent = -value;
                        bibliography.ParagraphFormat.LeftIndent = value;
                        bibliography.ParagraphFormat.TabStops.Add(value, Alignment: WdTabAlignment.wdAlignTabLeft, Leader: WdTabLeader.wdTabLeaderSpaces);
                    }
                    else if (citationStyle.BibliographyRuleSet.HangingIndentation < 0)
                    {
                        // For a negative setting such as -360 twips (-18 pt), FirstLineIndent
                        // becomes +18 pt, giving an ordinary first-line indent. LeftIndent and tab
                        // stops are left unchanged.
                        var value = MeasurementUnit.Twips.ConvertValue(citationStyle.BibliographyRuleSet.HangingIndentation, MeasurementUnitType.Point);

                        bibliography.ParagraphFormat.FirstLineIndent = -value;
                    }
                    // A zero or negative SpacingAfter gives 0. A positive value is converted, so
                    // 240 twips becomes 12 pt.
                    bibliography.ParagraphFormat.SpaceAfter = (citationStyle.BibliographyRuleSet.SpacingAfter <= 0 ? 0 : MeasurementUnit.Twips.ConvertValue(citationStyle.BibliographyRuleSet.SpacingAfter, MeasurementUnitType.Point));

                    // Without this, Word would suppress the SpaceAfter between consecutive
                    // bibliography entries, since they share one style.
                    bibliography.NoSpaceBetweenParagraphsOfSameStyle = false;
                }
                #endregion
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                /* Ignore error is thrown when Style with name "Bibliography" belongs to a Table */
                Telemetry.TrackTrace(ex.Message, SeverityLevel.Information);
            }
            catch (Exception ex)
            {
                // Any failure other than a COMException is tracked as critical but continuable,
                // with a description attached.
                ex.TrackException(SeverityLevel.Critical, ExceptionFlow.Continuable, ("Description", "Word styles could not be updated based on citation style."));
            }
        }

        #endregion Methods
    }
}
