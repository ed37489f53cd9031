/*
 * Converts the FontStyle flags enum into the boolean properties of WordTextUnitFontStyle, and
 * clones, compares and serializes those objects as XML. Save writes an element only for each true
 * flag, plus Name. Load sets a flag whenever it meets that flag's element, so flags absent from
 * the XML keep whatever value the object already had.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Drawing;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
    public static class WordTextUnitFontStyleUtility
    {
        /// <summary>
        /// Only ever sets properties to true and never clears them, so applying to a style that is
        /// already filled adds to it. For example, Bold | Italic sets Bold and Italic and leaves
        /// the rest unchanged. Neutral is set only when f equals Regular exactly.
        /// </summary>
        public static void ApplyFontStyle(this WordTextUnitFontStyle fontStyle, FontStyle f)
        {
            if (f == FontStyle.Regular)
                fontStyle.Neutral = true;
            if ((f & FontStyle.AllCaps) == FontStyle.AllCaps)
                fontStyle.AllCaps = true;
            if ((f & FontStyle.Bold) == FontStyle.Bold)
                fontStyle.Bold = true;
            if ((f & FontStyle.DoubleUnderline) == FontStyle.DoubleUnderline)
                fontStyle.DoubleUnderline = true;
            if ((f & FontStyle.Italic) == FontStyle.Italic)
                fontStyle.Italic = true;
            if ((f & FontStyle.SmallCaps) == FontStyle.SmallCaps)
                fontStyle.SmallCaps = true;
            if ((f & FontStyle.StrikeThrough) == FontStyle.StrikeThrough)
                fontStyle.StrikeThrough = true;
            if ((f & FontStyle.Subscript) == FontStyle.Subscript)
                fontStyle.Subscript = true;
            if ((f & FontStyle.Superscript) == FontStyle.Superscript)
                fontStyle.Superscript = true;
            if ((f & FontStyle.Underline) == FontStyle.Underline)
                fontStyle.Underline = true;
        }
        /// <summary>
        /// Copies Name and all ten boolean flags, so the clone shares no state with the source.
        /// </summary>
        public static WordTextUnitFontStyle Clone(this WordTextUnitFontStyle fontStyle)
        {
            return new WordTextUnitFontStyle()
            {
                AllCaps = fontStyle.AllCaps,
                Bold = fontStyle.Bold,
                DoubleUnderline = fontStyle.DoubleUnderline,
                Italic = fontStyle.Italic,
                Name = fontStyle.Name,
                Neutral = fontStyle.Neutral,
                SmallCaps = fontStyle.SmallCaps,
                StrikeThrough = fontStyle.StrikeThrough,
                Subscript = fontStyle.Subscript,
                Superscript = fontStyle.Superscript,
                Underline = fontStyle.Underline
            };


        }
        /// <summary>
        /// A null Name and an empty Name count as equal; every flag must match, including Neutral.
        /// </summary>
        public static bool ContentEquals(this WordTextUnitFontStyle fontStyle, WordTextUnitFontStyle fontStyleToCompare)
        {
            if (fontStyle.Neutral == fontStyleToCompare.Neutral &&
                fontStyle.AllCaps == fontStyleToCompare.AllCaps &&
                fontStyle.Bold == fontStyleToCompare.Bold &&
                fontStyle.DoubleUnderline == fontStyleToCompare.DoubleUnderline &&
                fontStyle.Italic == fontStyleToCompare.Italic &&
                fontStyle.SmallCaps == fontStyleToCompare.SmallCaps &&
                fontStyle.StrikeThrough == fontStyleToCompare.StrikeThrough &&
                fontStyle.Subscript == fontStyleToCompare.Subscript &&
                fontStyle.Superscript == fontStyleToCompare.Superscript &&
                (fontStyle.Name ?? "") == (fontStyleToCompare.Name ?? "") &&
                fontStyle.Underline == fontStyleToCompare.Underline)
                return true;
            return false;
        }
        /// <summary>
        /// An element's presence alone sets its flag, whatever text it holds. This round-trips
        /// because Save writes only true flags. Element names not listed are skipped, and the
        /// object is loaded into without being reset first.
        /// </summary>
        public static void Load(this WordTextUnitFontStyle fontStyle, XmlReader r)
        {
            while (r.ReadToElement())
            {
                switch (r.Name)
                {
                    case "AllCaps":
                        fontStyle.AllCaps = true;
                        break;
                    case "Bold":
                        fontStyle.Bold = true;
                        break;
                    case "DoubleUnderline":
                        fontStyle.DoubleUnderline = true;
                        break;
                    case "Italic":
                        fontStyle.Italic = true;
                        break;
                    case "SmallCaps":
                        fontStyle.SmallCaps = true;
                        break;
                    case "StrikeThrough":
                        fontStyle.StrikeThrough = true;
                        break;
                    case "Subscript":
                        fontStyle.Subscript = true;
                        break;
                    case "Superscript":
                        fontStyle.Superscript = true;
                        break;
                    case "Underline":
                        fontStyle.Underline = true;
                        break;
                    case "Neutral":
                        fontStyle.Neutral = true;
                        break;
                    // Name is the only entry whose element text is read.
                    case "Name":
                        fontStyle.Name = r.ReadString();
                        break;
                }
            }
        }
        public static void Save(this WordTextUnitFontStyle fontStyle, XmlWriterSafe w)
        {
            w.WriteStartElement("FontStyle");

            if (fontStyle.AllCaps)
                w.WriteElementValue("AllCaps", fontStyle.AllCaps);
            if (fontStyle.Bold)
                w.WriteElementValue("Bold", fontStyle.Bold);
            if (fontStyle.DoubleUnderline)
                w.WriteElementValue("DoubleUnderline", fontStyle.DoubleUnderline);
            if (fontStyle.Italic)
                w.WriteElementValue("Italic", fontStyle.Italic);
            if (fontStyle.SmallCaps)
                w.WriteElementValue("SmallCaps", fontStyle.SmallCaps);
            if (fontStyle.StrikeThrough)
                w.WriteElementValue("StrikeThrough", fontStyle.StrikeThrough);
            if (fontStyle.Subscript)
                w.WriteElementValue("Subscript", fontStyle.Subscript);
            if (fontStyle.Superscript)
                w.WriteElementValue("Superscript", fontStyle.Superscript);
            if (fontStyle.Underline)
                w.WriteElementValue("Underline", fontStyle.Underline);
            if (fontStyle.Neutral)
                w.WriteElementValue("Neutral", fontStyle.Neutral);

            // Name is written whether or not any flags are set.
            w.WriteElementString("Name", fontStyle.Name);

            w.WriteEndElement();
        }
    }
}
