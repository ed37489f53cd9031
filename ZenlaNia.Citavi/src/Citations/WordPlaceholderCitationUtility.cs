/*
 * Extension methods that build, compare, copy and serialize the WordTextUnit array of a
 * WordPlaceholderCitation. AddTextUnitCollection works in two passes: it first merges consecutive
 * text units that resolve to the same font style, keeping bidi units apart. It then converts the
 * merged units to WordTextUnits and appends them after the existing ones. Load and Save read and
 * write the array as XML through the per-unit methods of WordTextUnitUtility.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using WdReadingOrder = Microsoft.Office.Interop.Word.WdReadingOrder;

namespace ZenlaNia.Citavi.Citations
{
    internal static class WordPlaceholderCitationUtility
    {
        /// <summary>
        /// Builds a new array one element longer rather than growing the old one; a null TextUnits
        /// counts as empty.
        /// </summary>
        public static void Add(this WordPlaceholderCitation collection, WordTextUnit textUnit)
        {
            List<WordTextUnit> newList = new List<WordTextUnit>();

            if (collection.TextUnits != null)
                newList.AddRange(collection.TextUnits);

            newList.Add(textUnit);

            collection.TextUnits = newList.ToArray();
        }
        /// <summary>
        /// Stores and returns the existing units followed by the new ones. Merging appends text
        /// into earlier input units and writes resolved styles back, so the caller's ITextUnit
        /// objects are modified.
        /// </summary>
        public static WordTextUnit[] AddTextUnitCollection(this WordPlaceholderCitation collection, List<ITextUnit> textUnits, bool isRTLDocument, bool isBibliograpy)
        {
            List<ITextUnit> _textUnits = new List<ITextUnit>();
            List<WordTextUnit> _newTextUnits = new List<WordTextUnit>();
            bool isNameList = false;
            string hyperlinkName = "";

            // Collecting all new TextUnits
            {
                // Starting at Regular means a leading Inherited unit resolves to Regular.
                FontStyle? lastFontStyle = FontStyle.Regular;
                bool lastIsBidi = false;
                bool lastHadTemporaryStyle = false;

                for (int i = 0; i < textUnits.Count; i++)
                {
                    ITextUnit textUnit = textUnits[i];

                    if (textUnit is BookmarkTextUnit)
                    {
                        // Outside a bibliography every bookmark is dropped; inside one only start
                        // bookmarks are kept, and these later supply a hyperlink name.
                        if (isBibliograpy && ((BookmarkTextUnit)textUnit).IsStart)
                        {
                            _textUnits.Add(textUnit);
                        }

                        continue;
                    }

                    // Bidi counts as Regular and Inherited takes the previous unit's resolved base
                    // style. For example, "Smith" (Regular), ", " (Inherited) and "J." (Regular)
                    // all resolve to Regular and merge below into one unit "Smith, J.".
                    FontStyle textUnitFontStyle = textUnit.FontStyle;
                    if (textUnitFontStyle == FontStyle.Bidi)
                        textUnitFontStyle = FontStyle.Regular;
                    if (textUnitFontStyle == FontStyle.Inherited)
                        textUnitFontStyle = lastFontStyle.Value;
                    // The temporary style is ORed in and written back to the unit, so the
                    // conversion pass sees it through textUnit.FontStyle.
                    if (TextUnitCollectionUtility.HasTemporaryFontStyle(textUnit))
                    {
                        textUnitFontStyle = textUnitFontStyle | textUnit.TemporaryFontStyle;
                        textUnit.FontStyle = textUnitFontStyle;
                    }

                    BidiInfoTextUnit bidiInfoTextUnit = textUnit as BidiInfoTextUnit;
                    bool thisIsBidi = false;

                    // Once any bidi unit belongs to an author, editor or organization list, every
                    // unit converted below gets right-to-left reading order.
                    if (bidiInfoTextUnit != null && bidiInfoTextUnit.Bidi)
                    {
                        // Due to special beginning and ending characters always a new TextUnit will be started
                        _textUnits.Add(textUnit);
                        thisIsBidi = true;
                        if (bidiInfoTextUnit.FieldElement != null && (bidiInfoTextUnit.FieldElement.PropertyId == ReferencePropertyId.AuthorsOrEditorsOrOrganizations || bidiInfoTextUnit.FieldElement.PropertyId == ReferencePropertyId.Authors || bidiInfoTextUnit.FieldElement.PropertyId == ReferencePropertyId.Editors))
                            isNameList = true;
                    }
                    else if (lastFontStyle == textUnitFontStyle && lastIsBidi == thisIsBidi && _textUnits.Count > 0 && !(_textUnits[_textUnits.Count - 1] is BookmarkTextUnit) && !lastHadTemporaryStyle)
                    {
                        _textUnits[_textUnits.Count - 1].Text += textUnit.Text;
                    }
                    else
                    {
                        _textUnits.Add(textUnit);
                    }

                    // The temporary style is removed again so lastFontStyle holds the base style,
                    // and the flag stops the next unit from merging into this one.
                    if (TextUnitCollectionUtility.HasTemporaryFontStyle(textUnit))
                    {
                        textUnitFontStyle = (FontStyle)(textUnitFontStyle - textUnit.TemporaryFontStyle);
                        lastHadTemporaryStyle = true;
                    }
                    else
                        lastHadTemporaryStyle = false;

                    lastFontStyle = textUnitFontStyle;
                    lastIsBidi = thisIsBidi;
                }
            }

            // Adding all existing TextUnits
            if (collection.TextUnits != null)
                _newTextUnits.AddRange(collection.TextUnits);

            // Converting TextUnits to WordTextUnits
            foreach (ITextUnit textUnit in _textUnits)
            {
                // A bookmark's name is given to the next converted unit only and then cleared.
                if (textUnit is BookmarkTextUnit)
                {
                    hyperlinkName = ((BookmarkTextUnit)textUnit).Name;
                    continue;
                }

                WordTextUnit _textUnit = new WordTextUnit();

                if (isNameList)
                    _textUnit.ReadingOrder = WdReadingOrder.wdReadingOrderRtl;
                else
                    _textUnit.ReadingOrder = WdReadingOrder.wdReadingOrderLtr;

                _textUnit.FontName = textUnit.FontName;
                _textUnit.FontSize = textUnit.FontSize;

                // Word uses a vertical tab for a manual line break, so newlines are converted
                // here.
                if (!string.IsNullOrEmpty(textUnit.Text))
                    _textUnit.Text = textUnit.Text.Replace("\n", "\v");


                BidiInfoTextUnit bidiInfoTextUnit = textUnit as BidiInfoTextUnit;
                // In a document that is not right-to-left, bidi text is wrapped in a right-to-left
                // mark and a left-to-right mark.
                if (bidiInfoTextUnit != null && bidiInfoTextUnit.Bidi && !isRTLDocument)
                    _textUnit.Text = "\u200F" + _textUnit.Text + "\u200E";

                if (!string.IsNullOrEmpty(hyperlinkName))
                {
                    _textUnit.HyperlinkId = RangeUtility.CreateHyperlinkBookmarkId(hyperlinkName);
                    hyperlinkName = null;
                }

                // The word unit's font style is rebuilt from the resolved flags, including any
                // temporary style.
                _textUnit.MergeFontStyle(textUnit.FontStyle);

                _newTextUnits.Add(_textUnit);
            }

            collection.TextUnits = _newTextUnits.ToArray();
            return collection.TextUnits;
        }
        /// <summary>
        /// Order matters: units are compared pairwise by index after the counts match. Reading
        /// order and hyperlink id are not part of the comparison.
        /// </summary>
        public static bool ContentEquals(this WordPlaceholderCitation citation, WordPlaceholderCitation citationToCompare)
        {
            if (citation.TextUnits.Count() != citationToCompare.TextUnits.Count())
                return false;

            for (int i = 0; i < citation.TextUnits.Count(); i++)
                if (!WordTextUnitUtility.ContentEquals(citation.TextUnits[i], citationToCompare.TextUnits[i]))
                    return false;

            return true;
        }
        /// <summary>
        /// Collects every following TextUnit element until none remain, each parsed from its own
        /// subtree. The result replaces TextUnits instead of being added to it.
        /// </summary>
        public static void Load(this WordPlaceholderCitation citation, XmlReader r)
        {
            List<WordTextUnit> textUnits = new List<WordTextUnit>();

            while (r.ReadToFollowing("TextUnit"))
            {
                WordTextUnit textUnit = new WordTextUnit();

                using (XmlReader subtree = r.ReadSubtree())
                    textUnit.Load(subtree);

                textUnits.Add(textUnit);
            }

            citation.TextUnits = textUnits.ToArray();
        }
        /// <summary>
        /// Load searches only for TextUnit elements, so the TextUnits wrapper written here is not
        /// needed when reading.
        /// </summary>
        public static void Save(this WordPlaceholderCitation citation, XmlWriterSafe w)
        {
            w.WriteStartElement("TextUnits");

            foreach (WordTextUnit textUnit in citation.TextUnits)
                textUnit.Save(w);

            w.WriteEndElement();
        }
        /// <summary>
        /// Each unit is cloned so later changes to the passed units do not reach the citation; see
        /// WordTextUnitUtility.Clone for the fields that are copied.
        /// </summary>
        public static void SetTextUnits(this WordPlaceholderCitation placeholderCitation, WordTextUnit[] textUnits)
        {
            placeholderCitation.TextUnits = textUnits.Select(item => item.Clone()).ToArray();
        }
    }
}
