/*
 * Clones, compares, converts styles for and serializes WordTextUnit objects. Save and Load work as
 * a pair: Save turns the vertical tabs Word uses for line breaks back into newlines, and Load
 * turns them into vertical tabs again. The nested FontStyle element is handled by
 * WordTextUnitFontStyleUtility.
 */
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Drawing;
using System;
using System.Globalization;
using System.Xml;
using WdReadingOrder = Microsoft.Office.Interop.Word.WdReadingOrder;

namespace ZenlaNia.Citavi.Citations
{
    public static class WordTextUnitUtility
    {
        /// <summary>
        /// FontStyle is cloned as well, so the copy does not share it with the source. HyperlinkId
        /// is not among the copied fields.
        /// </summary>
        public static WordTextUnit Clone(this WordTextUnit textUnit)
        {
            return new WordTextUnit()
            {
                FontName = textUnit.FontName,
                FontSize = textUnit.FontSize,
                FontStyle = textUnit.FontStyle.Clone(),
                InsertParagraphAfter = textUnit.InsertParagraphAfter,
                ReadingOrder = textUnit.ReadingOrder,
                Text = textUnit.Text
            };
        }
        /// <summary>
        /// Null and empty font names and texts count as equal. ReadingOrder is not compared.
        /// </summary>
        public static bool ContentEquals(this WordTextUnit textUnit, WordTextUnit textUnitToCompare)
        {
            if ((textUnit.FontName ?? "") == (textUnitToCompare.FontName ?? "") &&
                textUnit.FontSize == textUnitToCompare.FontSize &&
                textUnit.FontStyle.ContentEquals(textUnitToCompare.FontStyle) &&
                textUnit.InsertParagraphAfter == textUnitToCompare.InsertParagraphAfter &&
                (textUnit.Text ?? "") == (textUnitToCompare.Text ?? ""))
                return true;
            return false;
        }
        /// <summary>
        /// Replaces the font style entirely rather than adding to it. Exactly Regular, Inherited or
        /// Bidi yields Neutral only. Bold | Underline yields Bold and Underline with Neutral false,
        /// because a combined value does not match the switch.
        /// </summary>
        public static void MergeFontStyle(this WordTextUnit textUnit, FontStyle fontStyle)
        {
            textUnit.FontStyle = new WordTextUnitFontStyle();

            switch (fontStyle)
            {
                case FontStyle.Regular:
                case FontStyle.Inherited:
                case FontStyle.Bidi:
                    textUnit.FontStyle.Neutral = true;
                    return;
            }

            if ((fontStyle & FontStyle.AllCaps) == FontStyle.AllCaps)
                textUnit.FontStyle.AllCaps = true;
            if ((fontStyle & FontStyle.Bold) == FontStyle.Bold)
                textUnit.FontStyle.Bold = true;
            if ((fontStyle & FontStyle.DoubleUnderline) == FontStyle.DoubleUnderline)
                textUnit.FontStyle.DoubleUnderline = true;
            if ((fontStyle & FontStyle.Italic) == FontStyle.Italic)
                textUnit.FontStyle.Italic = true;
            if ((fontStyle & FontStyle.SmallCaps) == FontStyle.SmallCaps)
                textUnit.FontStyle.SmallCaps = true;
            if ((fontStyle & FontStyle.StrikeThrough) == FontStyle.StrikeThrough)
                textUnit.FontStyle.StrikeThrough = true;
            if ((fontStyle & FontStyle.Subscript) == FontStyle.Subscript)
                textUnit.FontStyle.Subscript = true;
            if ((fontStyle & FontStyle.Superscript) == FontStyle.Superscript)
                textUnit.FontStyle.Superscript = true;
            if ((fontStyle & FontStyle.Underline) == FontStyle.Underline)
                textUnit.FontStyle.Underline = true;
        }
        /// <summary>
        /// Dispatches on element name, so element order does not matter and unknown elements are
        /// ignored.
        /// </summary>
        public static void Load(this WordTextUnit textUnit, XmlReader r)
        {
            while (r.ReadToElement())
            {
                switch (r.Name)
                {
                    case "FontName":
                        textUnit.FontName = r.ReadString();
                        break;
                    case "FontSize":
                        string fontSizeValue = r.ReadString();
                        // Parsing with the invariant culture reads the decimal point the same way
                        // on every system locale.
                        textUnit.FontSize = Convert.ToDouble(fontSizeValue, CultureInfo.InvariantCulture);
                        break;
                    case "FontStyle":

                        // The subtree reader limits the font style parsing to the FontStyle
                        // element, so the outer loop continues after it.
                        using (XmlReader subtree = r.ReadSubtree())
                        {
                            textUnit.FontStyle = new WordTextUnitFontStyle();
                            textUnit.FontStyle.Load(subtree);
                        }
                        break;
                    case "InsertParagraphAfter":
                        textUnit.InsertParagraphAfter = Convert.ToBoolean(r.ReadString());
                        break;
                    case "ReadingOrder":
                        // Save writes this element only for right-to-left text, as 0, which is the
                        // value of wdReadingOrderRtl. A unit without the element keeps its default
                        // reading order.
                        textUnit.ReadingOrder = (WdReadingOrder)Convert.ToInt16(r.ReadString());
                        break;
                    case "Text":
                        string text = r.ReadString();

                        textUnit.Text = text.Replace("\n", "\v");
                        break;
                }
            }
        }
        public static void Save(this WordTextUnit textUnit, XmlWriterSafe w)
        {
            w.WriteStartElement("TextUnit");

            w.WriteStartElement("InsertParagraphAfter");
            w.WriteValue(textUnit.InsertParagraphAfter);
            w.WriteEndElement();

            w.WriteElementString("FontName", textUnit.FontName);
            textUnit.FontStyle.Save(w);

            w.WriteStartElement("FontSize");
            w.WriteValue(textUnit.FontSize);
            w.WriteEndElement();

            // Only right-to-left reading order is saved; any other order is left out of the XML.
            if (textUnit.ReadingOrder == WdReadingOrder.wdReadingOrderRtl)
            {
                w.WriteStartElement("ReadingOrder");
                w.WriteValue(0);
                w.WriteEndElement();
            }

            // Empty or null text writes no Text element, so Load leaves Text unset for such a
            // unit.
            if (!string.IsNullOrEmpty(textUnit.Text))
                w.WriteElementString("Text", textUnit.Text.Replace("\v", "\n"));

            w.WriteEndElement();
        }
    }
}
