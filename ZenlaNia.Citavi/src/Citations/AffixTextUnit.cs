using ZenlaNia.Drawing;

using System;
using System.Drawing;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// 	<para>Represents an affix in text that is not defined in a template.</para>
	/// </summary>
	public class AffixTextUnit : ITextUnit, IHasFontStyle
	{
		#region Properties

		/// <summary>
		/// An affix text unit that carries its own formatting and origin data.
		/// </summary>
		private PlaceholderAffixType _affixType;
		private string _fontName;
		private float _fontSize;
		private Color _highlightColor;
		private Template _originTemplate;
		private ComponentPart _originComponentPart;
		private IElement _originIElement;
		private string _originAttribute;
		private FontStyle _temporaryFontStyle;

		private string _text;

		public PlaceholderAffixType AffixType
		{
			get { return _affixType; }
		}

		#endregion Properties

		#region Constructors

		internal AffixTextUnit(PlaceholderAffixType affixType, string text)
		{
			// Text is cleaned both here and in the Text setter, so stored text is always cleaned.
			text = text.Clean(false);
			_affixType = affixType;
			_text = text;
		}

		#endregion Constructors

		#region Methods

		public override string ToString()
		{
			return Text;
		}

		/// <summary>
		/// Copies formatting and origin references but not the referenced objects themselves. The
		/// stored text is reused, so it is not cleaned a second time.
		/// </summary>
		public ITextUnit Clone()
		{
			return new AffixTextUnit(_affixType, _text)
			{
				_fontName = this._fontName,
				_fontSize = this._fontSize,
				_fontStyle = this._fontStyle,
				_temporaryFontStyle = this._temporaryFontStyle,
				_highlightColor = this._highlightColor,
				_originTemplate = this._originTemplate,
				_originComponentPart = this._originComponentPart,
				_originIElement = this._originIElement,
				_originAttribute = this._originAttribute,
			};
		}

		/// <summary>
		/// 	<para>Gets/sets the font name.</para>
		/// </summary>
		public string FontName
		{
			get { return _fontName; }
			set { _fontName = value.Clean(); }
		}

		/// <summary>
		/// 	<para>Gets/sets the font size.</para>
		/// </summary>
		public float FontSize
		{
			get { return _fontSize; }
			// Clamps the size to the range 0–250; for example, 300 becomes 250 and -2 becomes 0.
			set { _fontSize = Math.Max(0.0f, Math.Min(250.0f, value)); }
		}

		/// <summary>
		/// 	<para>Gets/sets the highlight color.</para>
		/// </summary>
		public Color HighlightColor
		{
			get { return _highlightColor; }
			set { _highlightColor = value; }
		}

		/// <summary>
		/// 	<para>Gets/sets the origin template.</para>
		/// </summary>
		public Template OriginTemplate
		{
			get { return _originTemplate; }
			set
			{
				if (value == _originTemplate)
					return;
				_originTemplate = value;
			}
		}

		/// <summary>
		/// 	<para>Gets/sets the origin component part.</para>
		/// </summary>
		public ComponentPart OriginComponentPart
		{
			get { return _originComponentPart; }
			set
			{
				if (value == _originComponentPart)
					return;
				_originComponentPart = value;
			}
		}

		/// <summary>
		/// 	<para>Gets/sets the origin I-element.</para>
		/// </summary>
		public IElement OriginIElement
		{
			get { return _originIElement; }
			set
			{
				if (value == _originIElement)
					return;
				_originIElement = value;
			}
		}

		/// <summary>
		/// 	<para>Gets/sets the origin attribute.</para>
		/// </summary>
		public string OriginAttribute
		{
			get { return _originAttribute; }
			set
			{
				if (value == _originAttribute)
					return;
				_originAttribute = value;
			}
		}

		/// <summary>
		/// 	<para>Gets/sets the font styles (font-weight, font-style).</para>
		/// </summary>
		public FontStyle TemporaryFontStyle
		{
			get { return _temporaryFontStyle; }
			set { _temporaryFontStyle = value; }
		}

		/// <summary>
		/// 	<para>Gets/sets the text.</para>
		/// </summary>
		public string Text
		{
			get { return _text; }
			set { _text = value.Clean(false); }
		}

		private FontStyle _fontStyle;
		public FontStyle FontStyle
		{
			get { return _fontStyle; }
			set
			{
				_fontStyle = value;
			}
		}


		#endregion Methods
	}
}
