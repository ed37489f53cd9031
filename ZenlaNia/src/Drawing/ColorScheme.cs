using System.Drawing;

namespace ZenlaNia.Drawing
{
	/// <summary>
	/// A color scheme: four shades of one color and the known colors that the scheme's roles map to.
	/// </summary>
	public class ColorScheme
	{
		#region Fields

		readonly KnownColorIdentifier _light;
		readonly KnownColorIdentifier _middle;
		readonly KnownColorIdentifier _dark;
		readonly KnownColorIdentifier _darkDark;

		#endregion

		#region Constructors

		internal ColorScheme(ColorSchemeIdentifier identifier, KnownColorIdentifier light, KnownColorIdentifier middle, KnownColorIdentifier dark, KnownColorIdentifier darkDark)
		{
			Identifier = identifier;
			_light = light;
			_middle = middle;
			_dark = dark;
			_darkDark = darkDark;
		}

		#endregion

		#region Properties

		public ColorSchemeIdentifier Identifier { get; }

		public Color Light => KnownColors.GetColor(_light);

		public Color Middle => KnownColors.GetColor(_middle);

		public Color Dark => KnownColors.GetColor(_dark);

		public Color DarkDark => KnownColors.GetColor(_darkDark);

		/// <summary>
		/// The back color of fields that cannot be edited.
		/// </summary>
		public Color ReadOnly => KnownColors.LightGray;

		#endregion

		#region Methods

		/// <summary>
		/// The known color that plays <paramref name="member"/> in this scheme.
		/// </summary>
		public KnownColorIdentifier GetKnownColorIdentifier(ColorSchemeMember member)
		{
			switch (member)
			{
				case ColorSchemeMember.Light:
				case ColorSchemeMember.Selection:
					return _light;
				case ColorSchemeMember.Middle:
				case ColorSchemeMember.TabControlTabSelected:
					return _middle;
				case ColorSchemeMember.Dark:
				case ColorSchemeMember.Line:
					return _dark;
				case ColorSchemeMember.DarkDark:
				case ColorSchemeMember.Selected:
					return _darkDark;
				case ColorSchemeMember.LabelLinkBlueHovered:
					return KnownColorIdentifier.LinkBlue;
				default:
					return KnownColorIdentifier.White;
			}
		}

		/// <summary>
		/// The color that plays <paramref name="member"/> in this scheme.
		/// </summary>
		public Color GetMember(ColorSchemeMember member) => KnownColors.GetColor(GetKnownColorIdentifier(member));

		public override string ToString() => Identifier.ToString();

		#endregion
	}
}
