using System;
using ZenlaNia.Drawing;
using IText = ZenlaNia.Citavi.Citations.ITextUnit;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Represents literal text.
    /// </summary>
    public class LiteralTextUnit : ITextUnit, IHasFontStyle
    {
        #region Constructors

        ///// <summary>
        ///// Initializes a new instance of a <see cref="ZenlaNia.Citavi.Citations.LiteralTextUnit" />.
        ///// </summary>
        ///// <param name="text">The text.</param>
        ///// <param name="origin">The <see cref="ZenlaNia.Citavi.Citations.IElement" /> which is the origin of this <see cref="ZenlaNia.Citavi.Citations.LiteralTextUnit" />.</param>
        public LiteralTextUnit(string text, IElement origin = null) : this(text, FontStyle.Neutral) { _originIElement = origin; }

        ///// <summary>
        ///// Initializes a new instance of a <see cref="ZenlaNia.Citavi.Citations.LiteralTextUnit" />.
        ///// </summary>
        ///// <param name="text">The text.</param>
        ///// <param name="fontStyle">The font style.</param>
        public LiteralTextUnit(string text, FontStyle fontStyle)
        {
            // Text is passed through StringUtility.Clean here and in the Text setter. Text copied
            // from a LiteralElement in the other constructor bypasses this cleaning.
            _text = StringUtility.Clean(text);
            FontStyle = fontStyle;
        }

        ///// <summary>
        ///// Initializes a new instance of a <see cref="ZenlaNia.Citavi.Citations.LiteralTextUnit" />.
        ///// </summary>
        ///// <param name="literalElement">The <see cref="ZenlaNia.Citavi.Citations.LiteralElement" />.</param>
        public LiteralTextUnit(LiteralElement literalElement)
        {
            LiteralElement = literalElement;

            // Delimiter can be null
            if (literalElement == null)
            {
                _text = string.Empty;
                FontStyle = FontStyle.None;
                return;
            }

            _text = literalElement.Text;
            FontStyle = literalElement.FontStyle;

            _originComponentPart = literalElement.ComponentPart;
            _originIElement      = literalElement.FieldElement;
            _originIElementAttribute = literalElement.Attribute;
        }

        #endregion

        #region Properties

        ///// <summary>
        ///// Gets the <see cref="ZenlaNia.Citavi.Citations.LiteralElement" />.
        ///// </summary>
        public LiteralElement LiteralElement { get; internal set; }

        #endregion

        #region Methods

        /// <summary>
        /// Converts this instance to it's equivalent <see cref="System.String" /> representation.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <returns>System.Object.</returns>
        public ITextUnit Clone()
        {
            // Text is cleaned again through the constructor, and every field is then overwritten
            // from this instance. LiteralElement and the origin objects are shared by reference
            // rather than copied, so the copy is only deep for value fields.
            var clone = new LiteralTextUnit(Text)
            {
                LiteralElement = LiteralElement,
                _fontName      = _fontName,
                _fontSize      = _fontSize,
                _fontStyle     = _fontStyle,
                _temporaryFontStyle = _temporaryFontStyle,
                _highlightColor= _highlightColor,
                _originTemplate  = _originTemplate,
                _originComponentPart = _originComponentPart,
                _originIElement  = _originIElement,
                _originIElementAttribute = _originIElementAttribute
            };
            return clone;
        }


        // IText


        /// <summary>
        /// Gets or sets the FontName.
        /// </summary>
        public string FontName
        {
            get
            {
                return _fontName;
            }

            set
            {
                _fontName = StringUtility.Clean(value);
            }
        }

        /// <summary>
        /// Gets or sets the FontSize.
        /// </summary>
        public float FontSize
        {
            get
            {
                return _fontSize;
            }

            set
            {
                // Clamps to the range 0–250: for example, 300 is stored as 250 and -5 as 0.
                _fontSize = Math.Max(0, Math.Min(250, value));
            }
        }

        /// <summary>
        /// Gets or sets the HighlightColor.
        /// </summary>
        public System.Drawing.Color HighlightColor
        {
            get
            {
                return _highlightColor;
            }

            set
            {
                _highlightColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the OriginTemplate.
        /// </summary>
        public Template OriginTemplate
        {
            get
            {
                return _originTemplate;
            }

            set
            {
                if (value == _originTemplate)
                    return;

                _originTemplate = value;
            }
        }

        /// <summary>
        /// Gets or sets the OriginComponentPart.
        /// </summary>
        public ComponentPart OriginComponentPart
        {
            get
            {
                return _originComponentPart;
            }

            set
            {
                if (value == _originComponentPart)
                    return;

                _originComponentPart = value;
            }
        }

        /// <summary>
        /// Gets or sets the OriginIElement.
        /// </summary>
        public IElement OriginIElement
        {
            get
            {
                return _originIElement;
            }

            set
            {
                if (value == _originIElement)
                    return;

                _originIElement = value;
            }
        }

        /// <summary>
        /// Gets or sets the OriginIElement's attribute.
        /// </summary>
        public string OriginAttribute
        {
            get
            {
                return _originIElementAttribute;
            }

            set
            {
                if (value == _originIElementAttribute)
                    return;

                _originIElementAttribute = value;
            }
        }

        /// <summary>
        /// Gets or sets the temporary FontStyle.
        /// </summary>
        public FontStyle TemporaryFontStyle
        {
            get
            {
                return _temporaryFontStyle;
            }

            set
            {
                _temporaryFontStyle = value;
            }
        }



        #endregion



        #region IITextUnit

        private string _fontName;

        private float _fontSize;

        private System.Drawing.Color _highlightColor;

        private Template _originTemplate;

        private ComponentPart _originComponentPart;

        private IElement _originIElement;

        private string _originIElementAttribute;

        private FontStyle _temporaryFontStyle;

        private string _text;

        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }

            set
            {
                _text = StringUtility.Clean(value);
            }
        }

        private FontStyle _fontStyle;

        /// <summary>
        /// Gets the font style.
        /// </summary>
        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set { _fontStyle = value; }
        }
        #endregion
    }
}
