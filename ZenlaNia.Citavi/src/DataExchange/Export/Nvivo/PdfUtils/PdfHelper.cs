/*
 * Turns the selection quads of PDF annotations into character offset ranges for quotation
 * metadata. GenerateQuotationMetaData groups each annotation's quads by page and finds container
 * quads that enclose others. Depending on what it finds, it emits one quotation per container, one
 * per quad on a shared line, or one per page. ConvertQuadToOffset walks the page text with the
 * pdftron TextExtractor, rebuilding a running character count from the separator constants. It
 * uses a segment intersection test to find the glyphs under a selection, widens partial words when
 * snapping to words, and finally adds the page's TotalOffset from the source document.
 */
using pdftron.PDF;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models;
using ZenlaNia.Pdf;
using ZenlaNia.Pdf.Analysis;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.PdfUtils
{
    public class PdfHelper
    {
        #region Constants

        /// <summary>
        /// Ligature expansion is off, so the counted text follows the extractor's characters
        /// without expanding ligatures into several letters.
        /// </summary>
        private const TextExtractor.ProcessingFlags TEXT_EXTRACTOR_PROCESSING_FLAGS = TextExtractor.ProcessingFlags.e_no_ligature_exp;

        /// <summary>
        /// Only the lengths of these separators feed the offsets: one character after each word
        /// that does not end in a removed hyphen, nothing at a line end, and two characters when
        /// the paragraph changes.
        /// </summary>
        private const string CUSTOM_WORD_SEP = " ";
        private const string CUSTOM_END_OF_LINE_SEP = "";
        private const string CUSTOM_PARAGRAPH_SEP = "\r\n";
        private const string CUSTOM_PAGE_SEP = "\r\n";

        #endregion Constants

        #region Public Methods

        /// <summary>
        /// An annotation without quads yields nothing. One with quads yields at least one quotation
        /// per page it touches, and more when containers or same-line quads split it, so the result
        /// can be longer than the input.
        /// </summary>
        public static List<QuotationMetaData> GenerateQuotationMetaData(PDFDoc aPdfDoc, PdfDocument aPdfSource, List<AnnotationWithKnowledgeItem> annotationWithKnowledgeItems, bool anIsSnapToWords)
        {
            List<QuotationMetaData> result = new List<QuotationMetaData>();
            foreach (AnnotationWithKnowledgeItem annotationWithKnowledgeItem in annotationWithKnowledgeItems)
            {
                Annotation annotation = annotationWithKnowledgeItem.Annotation;
                if (annotation.Quads.Any())
                {
                    // Each page group is a new list, so removing items from it below leaves
                    // annotation.Quads as a list untouched.
                    List<List<Quad>> quadsGroupedByPageIndex = annotation.Quads.GroupBy(u => u.PageIndex).Select(grp => grp.ToList()).ToList();
                    foreach (List<Quad> pageQuads in quadsGroupedByPageIndex)
                    {
                        // FindContainerQuads also writes its flagged quads back into pageQuads,
                        // and the RemoveAll on the next line depends on those IsContainer flags.
                        List<Quad> containerQuads = FindContainerQuads(pageQuads);
                        // remove container quads from quads on the page
                        pageQuads.RemoveAll(q => q.IsContainer);

                        // Each container becomes its own quotation, built from the non-container
                        // quads lying fully within its bounds. A quad inside two containers is
                        // counted in both.
                        if (containerQuads.Count > 1) // In this case, the PDF Reader is split the quads when rending the NV Summary pdf (Happen when using Citavi 6)
                        {
                            foreach (Quad containerQuad in containerQuads)
                            {
                                // quads that are completely inside current 'container' quad.
                                List<Quad> quadsInsideContainer = pageQuads.Where(q => q.MinX >= containerQuad.MinX && q.MaxX <= containerQuad.MaxX &&
                                                                                  q.MinY >= containerQuad.MinY && q.MaxY <= containerQuad.MaxY).ToList();
                                result.Add(ConvertQuadToQuotationMetadata(annotationWithKnowledgeItem, aPdfDoc, aPdfSource, quadsInsideContainer, anIsSnapToWords));
                            }
                        }
                        else
                        {
                            // Others exceptions cases 
                            if (HaveManyQuadsOnSameLine(pageQuads)) // Case with the existing PDF annotations
                            {
                                foreach (Quad sameLineQuad in pageQuads)
                                {
                                    // Containers were already removed by their flag, so this skips
                                    // quads whose bounds equal a container's, such as a duplicate
                                    // that FindContainerQuads did not flag.
                                    if (!containerQuads.Any(cq => cq.MinX == sameLineQuad.MinX && cq.MaxX == sameLineQuad.MaxX && cq.MinY == sameLineQuad.MinY && cq.MaxY == sameLineQuad.MaxY))
                                    {
                                        var quadsInsideContainer = new List<Quad>();
                                        quadsInsideContainer.Add(sameLineQuad);
                                        result.Add(ConvertQuadToQuotationMetadata(annotationWithKnowledgeItem, aPdfDoc, aPdfSource, quadsInsideContainer, anIsSnapToWords));
                                    }
                                }
                            }
                            else // General case
                            {
                                // All remaining quads on the page form one quotation.
                                // ConvertQuadToOffset reads the page from the first quad, so the
                                // list must not be empty.
                                result.Add(ConvertQuadToQuotationMetadata(annotationWithKnowledgeItem, aPdfDoc, aPdfSource, pageQuads, anIsSnapToWords));
                            }
                        }
                    }
                }
            }
            return result;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// We convert the quads (array of double) of Pdf.Net into individual char position and lenght which will be the quotation metadata for Nvivo
        /// </summary>
        /// <param name="aPdfDoc">the pdf of pdftron</param>
        /// <param name="aPdfSource">the pdf of the export model</param>
        /// <param name="quads">the quads selected by the user</param>
        /// <param name="anIsSnapToWords">true if word selected or false if character</param>
        /// <returns>Range object that contains the position and lenght</returns>
        private static TextRange ConvertQuadToOffset(PDFDoc aPdfDoc, PdfDocument aPdfSource, List<Quad> quads, bool anIsSnapToWords)
        {
            // The range keeps its initial values when the page index is negative; in that case
            // neither the text walk nor the TotalOffset shift happens.
            TextRange textRange = new TextRange();

            var lTextExtractor = new TextExtractor();
            // The first quad alone gives the page; callers pass quads grouped by page.
            int pageIndex = quads[0].PageIndex;
            // The document stays locked for the whole text walk and is unlocked only after every
            // line has been read.
            aPdfDoc.Lock();

            if (pageIndex >= 0)
            {
                var currentPage = aPdfDoc.GetPage(pageIndex);

                var quadsList = new List<double[]>();
                foreach (Quad lQuad in quads)
                {
                    // Corners go in the order (MinX,MinY), (MaxX,MinY), (MaxX,MaxY), (MinX,MaxY).
                    // QueryInSelectionQuad therefore pairs points 0 and 3 as the left edge and
                    // points 1 and 2 as the right edge.
                    double[] quadArray = new double[] { lQuad.MinX, lQuad.MinY, lQuad.MaxX, lQuad.MinY, lQuad.MaxX, lQuad.MaxY, lQuad.MinX, lQuad.MaxY };
                    quadsList.Add(quadArray);
                }

                // Extract page text char with same algorithm as seen in pdftron
                int charPosition = 0;
                // Records whether the previous word lost a trailing hyphen, so a selection
                // starting on the next line can reach back over that fragment.
                bool wasPagesCategorySplitAfterSoftHypen = false;

                lTextExtractor.Begin(currentPage, null, TEXT_EXTRACTOR_PROCESSING_FLAGS);
                TextExtractor.Word aLastWord = null;
                int aLastParagraphID = -1;
                bool hasFoundStartWord = false;
                bool wasDehyphenateWord = false;
                TextExtractor.Line lNextLine;
                // The next line is fetched up front because both ShouldDehyphenate and the
                // separator counting after the word loop need it.
                for (TextExtractor.Line lLine = lTextExtractor.GetFirstLine(); lLine.IsValid(); lLine = lNextLine)
                {
                    double[] lineQuad = lLine.GetQuad();
                    lNextLine = lLine.GetNextLine();
                    // Despite its name, this is true when a following line exists. It decides
                    // whether line-end and paragraph separators are counted.
                    bool lLineIsValid = lNextLine.IsValid();
                    // Only the first selection quad crossing the line's quad is used, and glyph
                    // hits on this line are measured against it alone.
                    double[] selectionQuad = FindLineQuadInSelectionQuads(lineQuad, quadsList);
                    bool lLineHasSelectedChars = selectionQuad != null;

                    for (TextExtractor.Word lWord = lLine.GetFirstWord(); lWord.IsValid(); lWord = lWord.GetNextWord())
                    {
                        /*
                        *** CALCULATING THE OFFSET OF EACH CHAR
                        */
                        int lTmpCharPosition = lWord.GetStringLen();
                        bool hasSoftHyphen = false;
                        // A dehyphenated word is counted one character short, and it gets no word
                        // separator at the bottom of the loop. For example, "exam-" adds 4, and
                        // "ple" on the next line continues straight after it, giving "example".
                        if (ShouldDehyphenate(lLine, lWord, lNextLine))
                        {
                            hasSoftHyphen = true;
                            lTmpCharPosition--;
                        }

                        /*
                        *** FIND THE START POSITION OF THE RANGE
                        */
                        if (lLineHasSelectedChars)
                        {
                            int lWordMinIndex = 0;
                            int lWordMaxIndex = 0;
                            List<double> lWordGlyphsInIntersection = GetGlyphIntersection(lWord, selectionQuad, out lWordMinIndex, out lWordMaxIndex);
                            // The end index becomes exclusive. When no glyph is hit, both indices
                            // are -1, so the end becomes 0, and the empty glyph list skips the
                            // block below.
                            ++lWordMaxIndex;

                            if (lWordGlyphsInIntersection.Any())
                            {
                                // Only partially hit words are widened. For example, glyphs 1 to 3
                                // of "hello" give 1 and 4, and FindWholeWordsRange turns them into
                                // 0 and 5.
                                if (anIsSnapToWords && lWordMinIndex >= 0 && lWordMaxIndex > lWordMinIndex && lWordMaxIndex - lWordMinIndex < lWord.GetStringLen())
                                {
                                    var wordRange = FindWholeWordsRange(lWord.GetString(), new TextRange(lWordMinIndex, lWordMaxIndex - lWordMinIndex));
                                    lWordMinIndex = wordRange.StartPosition;
                                    lWordMaxIndex = wordRange.EndPosition;
                                }
                                wasDehyphenateWord = false;
                                if (!hasFoundStartWord)
                                {
                                    // The start is fixed by the first word with a hit; later hit
                                    // words only extend the length.
                                    textRange.StartPosition = charPosition + lWordMinIndex;
                                    hasFoundStartWord = true;
                                    if (anIsSnapToWords && aLastWord != null)
                                    {
                                        string lastWordString = aLastWord.GetString();
                                        // If the previous word was a dehyphenated fragment in the
                                        // same paragraph, the start moves back by that fragment's
                                        // string length so the joined word is covered.
                                        if (wasPagesCategorySplitAfterSoftHypen && aLastParagraphID == lLine.GetParagraphID())
                                        {
                                            textRange.StartPosition -= lastWordString.Length;
                                        }
                                    }
                                }
                                // The length is recomputed on every hit word so it ends at the
                                // last selected glyph. For example, start 10 and a hit word at
                                // charPosition 20 with an exclusive end of 3 give a length of 13.
                                textRange.Length = charPosition + lWordMaxIndex - textRange.StartPosition;
                                if (hasSoftHyphen && anIsSnapToWords)
                                {
                                    // Marks that the next unselected word, the continuation of the
                                    // hyphenated word, should be added whole.
                                    wasDehyphenateWord = true;
                                }
                            }
                        }
                        else if (wasDehyphenateWord)
                        {
                            // The continuation is added only when it lies in the same paragraph as
                            // the previous line. The flag is cleared either way, so only one word
                            // is appended.
                            if (lLine.GetParagraphID() == aLastParagraphID)
                            {
                                textRange.Length += lWord.GetStringLen();
                            }
                            wasDehyphenateWord = false;
                        }

                        charPosition += lTmpCharPosition;

                        if (!hasSoftHyphen)
                        {
                            charPosition += CUSTOM_WORD_SEP.Length;
                        }

                        aLastWord = lWord;
                        wasPagesCategorySplitAfterSoftHypen = hasSoftHyphen;
                    }

                    // Recorded after the word loop, so during the next line's words it holds the
                    // paragraph of the line before.
                    aLastParagraphID = lLine.GetParagraphID();

                    if (lLineIsValid)
                    {
                        charPosition += CUSTOM_END_OF_LINE_SEP.Length;
                    }

                    // start a new line if we have a new paragraph
                    if (lLineIsValid && lLine.GetNextLine().GetParagraphID() != lLine.GetParagraphID())
                    {
                        charPosition += CUSTOM_PARAGRAPH_SEP.Length;
                    }
                }
            }
            aPdfDoc.Unlock();
            lTextExtractor.Dispose();


            if (pageIndex >= 0)
            {
                // TotalOffset converts the page-relative start into an offset within the whole
                // document text; the length stays unchanged.
                textRange.StartPosition += aPdfSource.GetPage(pageIndex).TotalOffset;
            }

            return textRange;
        }

        /// <summary>
        /// Copies the annotation item's identifiers, categories and type unchanged and attaches the
        /// offset range computed for just these quads.
        /// </summary>
        private static QuotationMetaData ConvertQuadToQuotationMetadata(AnnotationWithKnowledgeItem annotationWithKnowledgeItem, PDFDoc aPdfDoc, PdfDocument aPdfSource, List<Quad> quads, bool anIsSnapToWords)
        {
            TextRange textRange = ConvertQuadToOffset(aPdfDoc, aPdfSource, quads, anIsSnapToWords);
            return new QuotationMetaData()
            {
                KnowledgeItemId = annotationWithKnowledgeItem.KnowledgeItemId,
                CoreStatement = annotationWithKnowledgeItem.CoreStatement,
                CoreStatementUpdateType = annotationWithKnowledgeItem.CoreStatementUpdateType,
                ReferenceId = annotationWithKnowledgeItem.ReferenceId,
                Categories = annotationWithKnowledgeItem.Categories,
                TextRange = textRange,
                Type = annotationWithKnowledgeItem.QuotationType
            };
        }

        /// <summary>
        /// A quad counts as a container when at least two quads, itself included, lie within its
        /// bounds, so a single enclosed quad or an exact duplicate is enough. Among quads with
        /// equal bounds, only the first is flagged and returned.
        /// </summary>
        private static List<Quad> FindContainerQuads(List<Quad> quads)
        {
            List<Quad> containerQuads = new List<Quad>();
            Quad[] arrQuads = quads.ToArray();
            for (int i = 0; i < arrQuads.Length; i++)
            {
                List<Quad> quadsInsideQuad = quads.Where(q => q.MinX >= arrQuads[i].MinX && q.MaxX <= arrQuads[i].MaxX
                                    && q.MinY >= arrQuads[i].MinY && q.MaxY <= arrQuads[i].MaxY).ToList();
                if (quadsInsideQuad.Count > 1)
                {
                    // check first that quad hasn't already been added
                    if (!containerQuads.Any(cq => cq.MinX == arrQuads[i].MinX && cq.MaxX == arrQuads[i].MaxX &&
                                cq.MinY == arrQuads[i].MinY && cq.MaxY == arrQuads[i].MaxY))
                    {
                        arrQuads[i].IsContainer = true;
                        containerQuads.Add(arrQuads[i]);
                    }
                }
            }
            // The array is copied back into the caller's list so the IsContainer flags set on the
            // array elements are visible through that list.
            quads.Clear();
            quads.AddRange(arrQuads);
            return containerQuads;
        }

        /// <summary>
        /// Returns true only for two or more distinct quads that all share the first quad's MinY,
        /// MaxY and page; no quads or one distinct quad give false.
        /// </summary>
        private static bool HaveManyQuadsOnSameLine(List<Quad> quads)
        {
            List<Quad> quadsDistinct = quads.Distinct().ToList();
            if (quadsDistinct.Count <= 1)
            {
                return false;
            }
            else
            {
                Quad firstQuad = quadsDistinct[0];
                return quadsDistinct.Where(q => q.MinY == firstQuad.MinY && q.MaxY == firstQuad.MaxY && q.PageIndex == firstQuad.PageIndex).ToList().Count == quadsDistinct.Count;
            }
        }

        /// <summary>
        /// Splits a flat array into 8-value quads. Values past the last full group of eight are
        /// dropped, so 17 values give 2 quads.
        /// </summary>
        private static List<double[]> ConvertQuadsToList(double[] anArrayOfQuads)
        {
            int numberOfCharsInQuad = anArrayOfQuads.Length / 8;
            List<double[]> result = new List<double[]>(numberOfCharsInQuad);

            for (int i = 0; i < numberOfCharsInQuad; i++)
            {
                result.Add(new double[] { anArrayOfQuads[i * 8], anArrayOfQuads[i * 8 + 1], anArrayOfQuads[i * 8 + 2], anArrayOfQuads[i * 8 + 3], anArrayOfQuads[i * 8 + 4], anArrayOfQuads[i * 8 + 5], anArrayOfQuads[i * 8 + 6], anArrayOfQuads[i * 8 + 7] });
            }

            return result;
        }

        /// <summary>
        /// Both argument orders are tried because the test is not symmetric: the first quad is used
        /// for its diagonal and the second for its mid-line.
        /// </summary>
        private static double[] FindLineQuadInSelectionQuads(double[] aLineQuad, List<double[]> aListOfSelectionQuads)
        {
            double[] result = null;
            int arraySize = aListOfSelectionQuads.Count;

            for (int i = 0; i < arraySize && result == null; i++)
            {
                if (QueryInSelectionQuad(aListOfSelectionQuads[i], aLineQuad) || QueryInSelectionQuad(aLineQuad, aListOfSelectionQuads[i]))
                {
                    result = aListOfSelectionQuads[i];
                }
            }

            return result;
        }

        /// <summary>
        /// The hit glyphs need not be consecutive. The out indices span from the first hit to the
        /// last, and both stay -1 when nothing is hit; the returned list holds the 8 values of each
        /// hit glyph.
        /// </summary>
        private static List<double> GetGlyphIntersection(TextExtractor.Word aWord, double[] aLineSelectionQuad, out int aStartIndex, out int anEndIndex)
        {
            int lWordGlyphCount = aWord.GetNumGlyphs();
            List<double> result = new List<double>(lWordGlyphCount * 8);
            // set OUT references to -1
            aStartIndex = -1;
            anEndIndex = -1;

            for (int i = 0; i < lWordGlyphCount; i++)
            {
                double[] lGlyphQuad = aWord.GetGlyphQuad(i);

                // if any corner of the current glyph quad intersecte with the line selection quad -> add it
                if (QueryInSelectionQuad(lGlyphQuad, aLineSelectionQuad))
                {
                    if (aStartIndex < 0)
                        aStartIndex = i;

                    anEndIndex = i;
                    result.AddRange(lGlyphQuad);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the segment from the midpoint of the selection's left edge to the midpoint of its
        /// right edge, and the query's diagonal from point 0 to point 2, then reports whether the
        /// two segments cross.
        /// </summary>
        private static bool QueryInSelectionQuad(double[] aQueryQuad, double[] aSelectionQuad)
        {
            // get the line mid points
            var lLineSelectionMidBottom = GetMidPoint(aSelectionQuad[0], aSelectionQuad[1], aSelectionQuad[6], aSelectionQuad[7]);
            var lLineSelectionMidUp = GetMidPoint(aSelectionQuad[2], aSelectionQuad[3], aSelectionQuad[4], aSelectionQuad[5]);

            // make the glyph diagonal
            var lGlyphTopLeft = new SimplePoint(aQueryQuad[0], aQueryQuad[1]);
            var lGlyphBottomRight = new SimplePoint(aQueryQuad[4], aQueryQuad[5]);

            // the selection and the glyph are intersecting if one of these lines are intersecting
            return LinesIntersect(lLineSelectionMidBottom, lLineSelectionMidUp, lGlyphTopLeft, lGlyphBottomRight);
        }

        private static SimplePoint GetMidPoint(double anX1, double aY1, double anX2, double aY2)
        {
            return new SimplePoint((anX1 + anX2) / 2.0, (aY1 + aY2) / 2.0);
        }

        /// <summary>
        /// Check if two lines intersect with this formula: https://stackoverflow.com/a/1968345
        /// </summary>
        /// <param name="aFirstLinePoint1">point 1 of first line</param>
        /// <param name="aFirstLinePoint2">point 2 of first line</param>
        /// <param name="aSecondLinePoint1">point 1 of second line</param>
        /// <param name="aSecondLinePoint2">point 2 of second line</param>
        private static bool LinesIntersect(SimplePoint aFirstLinePoint1, SimplePoint aFirstLinePoint2, SimplePoint aSecondLinePoint1, SimplePoint aSecondLinePoint2)
        {
            // the lines are colineated or paralellei if they've got the same gradient, in this case denominator = 0
            double denominator = ((aSecondLinePoint2.y - aSecondLinePoint1.y) * (aFirstLinePoint2.x - aFirstLinePoint1.x))
                                - ((aSecondLinePoint2.x - aSecondLinePoint1.x) * (aFirstLinePoint2.y - aFirstLinePoint1.y));

            if (denominator == 0)
            {
                return false;
            }

            // solve for ua and ub, those values are sames
            // this will give the intersecting point
            double ua = (((aSecondLinePoint2.x - aSecondLinePoint1.x) * (aFirstLinePoint1.y - aSecondLinePoint1.y))
                        - ((aSecondLinePoint2.y - aSecondLinePoint1.y) * (aFirstLinePoint1.x - aSecondLinePoint1.x)))
                        / denominator;

            // ua can't be < or > than 1 to insure that the second line is going to intersect with the first
            if (ua < 0 || ua > 1)
            {
                return false;
            }

            // ub can't be < or > than 1 to insure that the first line is going to intercept with the second
            double ub = (((aFirstLinePoint2.x - aFirstLinePoint1.x) * (aFirstLinePoint1.y - aSecondLinePoint1.y))
                        - ((aFirstLinePoint2.y - aFirstLinePoint1.y) * (aFirstLinePoint1.x - aSecondLinePoint1.x)))
                        / denominator;

            if (ub >= 0 && ub <= 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Grows the range outward to whole words using IsCountingCharacter. For "hello world" with
        /// start 2 and EndPosition 4, the backward scan runs past index 0, so the start becomes 0.
        /// The forward scan from index 3 stops at the space at 5, so the length becomes 5 and the
        /// result covers "hello".
        /// </summary>
        private static TextRange FindWholeWordsRange(string aSearchText, TextRange aTextRange)
        {
            TextRange result = new TextRange();
            result.StartPosition = aTextRange.StartPosition;
            int i = aTextRange.StartPosition;
            // A start beyond the text skips the backward scan; i keeps the start value, and the
            // start is left unchanged.
            if (i < aSearchText.Length)
            {
                //move back start index until we find a non-counting char
                for (; i >= 0; i--)
                {
                    if (!IsCountingCharacter(aSearchText[i]))
                    {
                        break;//found the preceding non-counting char
                    }
                }
            }
            if (i < 0)
            {
                result.StartPosition = 0;
            }
            else if (i != aTextRange.StartPosition)
            {
                //i is indexing a non-counting character and i+1 should start the first counting character in this region
                result.StartPosition = i + 1;
            }
            // A zero-length range begins the forward scan at its start instead of one before it.
            int j = aTextRange.Length == 0 ? aTextRange.StartPosition : aTextRange.EndPosition - 1;
            //move inc end index until we find a non-counting char

            for (; j <= aSearchText.Length - 1; j++)
            {
                if (!IsCountingCharacter(aSearchText[j]))
                {
                    break;
                }
            }
            // A scan that runs off the end stretches the range to the end of the text.
            if (j >= aSearchText.Length)
            {
                // Reach end of searchText, = length
                result.Length = aSearchText.Length - result.StartPosition;
            }
            else if (j == aTextRange.EndPosition - 1)
            {
                // Already enclosed by whole words, no extension
                result.Length = j - result.StartPosition + 1;
            }
            else
            {
                result.Length = j - result.StartPosition;
            }

            return result;
        }

        private static bool IsCountingCharacter(char aChar)
        {
            UnicodeCategory lUc = Char.GetUnicodeCategory(aChar);
            return CodingQueryFunctions.IsCountingCharacter(aChar, lUc);
        }

        /// <summary>
        /// True only for the last word of a line that ends with a hyphen, is longer than one
        /// character and is followed by a valid line in the same paragraph. A null next line is
        /// looked up from aLine.
        /// </summary>
        private static bool ShouldDehyphenate(TextExtractor.Line aLine, TextExtractor.Word aWord, TextExtractor.Line aNextLine)
        {
            if (!aWord.GetNextWord().IsValid() && aLine.EndsWithHyphen() && aWord.GetStringLen() > 1)
            {
                //word is last on line and line ends with hyphen, nonetheless it might be an original word
                if (aNextLine == null)
                {
                    aNextLine = aLine.GetNextLine();
                }
                if (aNextLine.IsValid() && aNextLine.GetParagraphID() == aLine.GetParagraphID())
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Private Methods

        /// <summary>
        /// A mutable pair of coordinates used by the intersection test.
        /// </summary>
        internal class SimplePoint
        {
            internal double x;
            internal double y;

            internal SimplePoint(double aX, double aY)
            {
                this.x = aX;
                this.y = aY;
            }
        }

    }
}
