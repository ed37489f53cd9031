/*
 * Represents the start or end of a named bookmark as a text unit that contributes no visible
 * characters. The explicitly implemented ITextUnit formatting and origin members return null, zero
 * or Color.Empty and discard any value written to them. Through IHasFontStyle the unit reports a
 * hidden-text start or end style, chosen by IsStart. Clone rebuilds the unit from its three public
 * properties.
 */
using System.Drawing;

namespace ZenlaNia.Citavi.Citations
{
    public class BookmarkTextUnit : ITextUnit, IHasFontStyle
    {
        private ZenlaNia.Drawing.FontStyle _temporaryFontStyle;

        public BookmarkTextUnit(BookmarkUnitType bookmarkType, string name, bool isStart)
        {
            BookmarkType = bookmarkType;
            Name = name;
            IsStart = isStart;
        }

        public BookmarkUnitType BookmarkType { get; set; }
        public string Name { get; set; }
        public bool IsStart { get; set; }

        /// <summary>
        /// Text is always empty and writes are ignored, so a bookmark adds no characters to the
        /// output.
        /// </summary>
        public string Text { get { return string.Empty; } set { } }

        public ITextUnit Clone()
        {
            // Only the three constructor values need copying, because every other member returns a
            // constant.
            return new BookmarkTextUnit(BookmarkType, Name, IsStart);
        }

        string ITextUnit.FontName { get { return null; } set { } }
        float ITextUnit.FontSize { get { return 0; } set { } }
        Color ITextUnit.HighlightColor { get { return Color.Empty; } set { } }
        Template ITextUnit.OriginTemplate { get { return null; } set { } }
        ComponentPart ITextUnit.OriginComponentPart { get { return null; } set { } }
        IElement ITextUnit.OriginIElement { get { return null; } set { } }
        string ITextUnit.OriginAttribute { get { return null; } set { } }

        public ZenlaNia.Drawing.FontStyle TemporaryFontStyle
        {
            get => _temporaryFontStyle;
            set
            {
            }
        }

        ZenlaNia.Drawing.FontStyle IHasFontStyle.FontStyle
        {
            // IsStart true gives HiddenTextStart and false gives HiddenTextEnd; the setter ignores
            // assignments, so callers cannot change this style.
            get { return IsStart ? ZenlaNia.Drawing.FontStyle.HiddenTextStart : ZenlaNia.Drawing.FontStyle.HiddenTextEnd; }
            set
            {
            }
        }
    }
}
