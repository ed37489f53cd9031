/*
 * Wraps another text unit and adds a simplified bidirectional category and a Bidi flag to it.
 * Text, font and origin members all read from and write to the wrapped unit, so changing them
 * through the wrapper changes the wrapped unit itself. FieldElement and LiteralElement expose the
 * wrapped unit's element only when it is of the matching unit type.
 */
using ZenlaNia.Drawing;
using System;
using System.Drawing;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// 	<para>Decorator to add bidirectional text (<see cref="Bidi"/>) info to a given <see cref="ITextUnit"/>.</para>
	/// </summary>
	public class BidiInfoTextUnit : ITextUnit, IHasFontStyle
	{
		#region Constructors

		public BidiInfoTextUnit(ITextUnit baseTextUnit, Globalization.BidiCategorySimplified bidiCategorySimplified)
		{
			if (baseTextUnit == null)
				throw new ArgumentNullException(nameof(baseTextUnit));

			// Enum.IsDefined rejects integers cast to the enum that have no named member, for
			// example (BidiCategorySimplified)99.
			if (!Enum.IsDefined(typeof(Globalization.BidiCategorySimplified), bidiCategorySimplified))
				throw new ArgumentOutOfRangeException(nameof(bidiCategorySimplified));

			BaseTextUnit = baseTextUnit;
			BidiCategorySimplified = bidiCategorySimplified;
		}

		#endregion Constructors

		#region Properties

		public ITextUnit BaseTextUnit { get; private set; }

		public ZenlaNia.Globalization.BidiCategorySimplified BidiCategorySimplified { get; private set; }

		/// <summary>
		/// The constructor does not set this flag; it starts false, and only Clone copies it.
		/// </summary>
		public bool Bidi { get; internal set; }


		public FieldElement FieldElement
		{
			get
			{
				// Returns null for any wrapped unit that is not a FieldTextUnit, including literal
				// and affix units.
				if (BaseTextUnit is FieldTextUnit fieldTextUnit)
					return fieldTextUnit.FieldElement;
				return null;
			}
		}

		public LiteralElement LiteralElement
		{
			get
			{
				// Returns null for any wrapped unit that is not a LiteralTextUnit.
				if (BaseTextUnit is LiteralTextUnit literalTextUnit)
					return literalTextUnit.LiteralElement;
				return null;
			}
		}


		#endregion Properties

		#region Methods

		/// <summary>
		/// The clone wraps the same BaseTextUnit instance rather than a copy, so text or font edits
		/// made through either wrapper show up in both.
		/// </summary>
		public ITextUnit Clone()
		{
			return new BidiInfoTextUnit(BaseTextUnit, BidiCategorySimplified)
			{
				Bidi = Bidi
			};
		}

		#region ITextUnit Interface

		/// <summary>
		/// These explicit interface members are reachable only through an ITextUnit or
		/// IHasFontStyle reference.
		/// </summary>
		string ITextUnit.FontName
		{
			get
			{
				return BaseTextUnit.FontName;
			}
			set
			{
				BaseTextUnit.FontName = value;
			}
		}

		float ITextUnit.FontSize
		{
			get
			{
				return BaseTextUnit.FontSize;
			}
			set
			{
				BaseTextUnit.FontSize = value;
			}
		}

		public System.Drawing.Color HighlightColor
		{
			get
			{
				// Falls back to Color.Empty if there is no wrapped unit.
				return BaseTextUnit?.HighlightColor ?? Color.Empty;
			}
			set
			{
				if (BaseTextUnit is null)
					return;
				// Equal values are not written to the wrapped unit, so its setter runs only on a
				// real change.
				if (value == BaseTextUnit.HighlightColor)
					return;
				BaseTextUnit.HighlightColor = value;
			}
		}

		public Template OriginTemplate
		{
			get
			{
				return BaseTextUnit?.OriginTemplate;
			}
			set
			{
				if (BaseTextUnit is null)
					return;
				if (value == BaseTextUnit.OriginTemplate)
					return;
				BaseTextUnit.OriginTemplate = value;
			}
		}

		public ComponentPart OriginComponentPart
		{
			get
			{
				return BaseTextUnit?.OriginComponentPart;
			}
			set
			{
				if (BaseTextUnit is null)
					return;
				if (value == BaseTextUnit.OriginComponentPart)
					return;
				BaseTextUnit.OriginComponentPart = value;
			}
		}

		public IElement OriginIElement
		{
			get
			{
				return BaseTextUnit?.OriginIElement;
			}
			set
			{
				if (BaseTextUnit is null)
					return;
				if (value == BaseTextUnit.OriginIElement)
					return;
				BaseTextUnit.OriginIElement = value;
			}
		}

		public string OriginAttribute
		{
			get
			{
				return BaseTextUnit?.OriginAttribute;
			}
			set
			{
				if (BaseTextUnit is null)
					return;
				if (value == BaseTextUnit.OriginAttribute)
					return;
				BaseTextUnit.OriginAttribute = value;
			}
		}

		FontStyle ITextUnit.TemporaryFontStyle
		{
			get
			{
				return BaseTextUnit.TemporaryFontStyle;
			}
			set
			{
				BaseTextUnit.TemporaryFontStyle = value;
			}
		}

		string ITextUnit.Text
		{
			get
			{
				return BaseTextUnit.Text;
			}
			set
			{
				BaseTextUnit.Text = value;
			}
		}

		FontStyle IHasFontStyle.FontStyle
		{
			get
			{
				return BaseTextUnit.FontStyle;
			}
			set
			{
				BaseTextUnit.FontStyle = value;
			}
		}
		#endregion ITextUnit Interface

		#endregion Methods
	}
}
