/*
 * Maps each KnownColorIdentifier to a fixed RGB color in one table built when the type loads, and
 * exposes it through GetColor and one property for each color outside the schemes. Every property
 * goes through GetColor, so the table is the one place a value is set. ColorScheme and
 * KnownBrushes read their colors the same way, so an entry changed here changes them too.
 * Identifiers missing from the table give Color.Empty instead of throwing.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ZenlaNia.Drawing
{
	/// <summary>
	/// The colors behind <see cref="KnownColorIdentifier"/>.
	/// </summary>
	public static class KnownColors
	{
		#region Fields

		/// <summary>
		/// Three-argument Color.FromArgb sets alpha to 255, so every color here is opaque. The
		/// scheme shades at the end keep a rule: in every scheme each channel stays level or falls
		/// from Light through Middle and Dark to DarkDark, e.g. the blue scheme's red channel runs
		/// 235, 207, 139, 71. ColorSchemes needs all four shades of a scheme here, or the missing
		/// ones come back as Color.Empty.
		/// </summary>
		static readonly Dictionary<KnownColorIdentifier, Color> Colors = new Dictionary<KnownColorIdentifier, Color>
		{
			{ KnownColorIdentifier.White, Color.FromArgb(255, 255, 255) },
			{ KnownColorIdentifier.FontBlack, Color.FromArgb(0, 0, 0) },
			{ KnownColorIdentifier.FontGray, Color.FromArgb(109, 109, 109) },
			{ KnownColorIdentifier.LineGray, Color.FromArgb(204, 204, 204) },
			{ KnownColorIdentifier.LightLineGray, Color.FromArgb(228, 228, 228) },
			{ KnownColorIdentifier.DarkLineGray, Color.FromArgb(160, 160, 160) },
			{ KnownColorIdentifier.LightGray, Color.FromArgb(240, 240, 240) },
			{ KnownColorIdentifier.Gray, Color.FromArgb(128, 128, 128) },
			{ KnownColorIdentifier.DarkGray, Color.FromArgb(90, 90, 90) },
			{ KnownColorIdentifier.DarkDarkGray, Color.FromArgb(64, 64, 64) },
			{ KnownColorIdentifier.LinkBlue, Color.FromArgb(0, 102, 204) },
			{ KnownColorIdentifier.TitleBlue, Color.FromArgb(31, 73, 125) },
			{ KnownColorIdentifier.TitleRed, Color.FromArgb(192, 0, 0) },
			{ KnownColorIdentifier.Blue, Color.FromArgb(0, 112, 192) },
			{ KnownColorIdentifier.LightBlue, Color.FromArgb(221, 235, 247) },
			{ KnownColorIdentifier.DarkBlue, Color.FromArgb(45, 89, 140) },
			{ KnownColorIdentifier.DarkDarkBlue, Color.FromArgb(24, 52, 90) },
			{ KnownColorIdentifier.DarkRed, Color.FromArgb(139, 0, 0) },
			{ KnownColorIdentifier.DarkDarkBrown, Color.FromArgb(77, 51, 25) },
			{ KnownColorIdentifier.HighlightYellow, Color.FromArgb(255, 242, 0) },
			{ KnownColorIdentifier.WordHighlightSilver, Color.FromArgb(192, 192, 192) },
			{ KnownColorIdentifier.MarkupDuplicates, Color.FromArgb(255, 199, 206) },
			{ KnownColorIdentifier.MarkupStatusBarWarning, Color.FromArgb(255, 235, 156) },
			{ KnownColorIdentifier.ProjectorMode, Color.FromArgb(255, 255, 204) },
			{ KnownColorIdentifier.MenuIconBackground, Color.FromArgb(232, 239, 247) },
			{ KnownColorIdentifier.MenuIconPressed, Color.FromArgb(196, 215, 235) },
			{ KnownColorIdentifier.ZenlaNiaLighterGreen, Color.FromArgb(198, 224, 180) },
			{ KnownColorIdentifier.AnnotationDirectQuotation100, Color.FromArgb(255, 203, 107) },
			{ KnownColorIdentifier.AnnotationIndirectQuotation100, Color.FromArgb(140, 198, 255) },
			{ KnownColorIdentifier.AnnotationComment100, Color.FromArgb(255, 160, 200) },
			{ KnownColorIdentifier.AnnotationSummary100, Color.FromArgb(180, 225, 140) },
			{ KnownColorIdentifier.AnnotationQuickReference100, Color.FromArgb(170, 170, 255) },
			{ KnownColorIdentifier.AnnotationUnknownType100, Color.FromArgb(200, 200, 200) },
			{ KnownColorIdentifier.AnnotationHighlightYellow100, Color.FromArgb(255, 255, 0) },
			{ KnownColorIdentifier.AnnotationHighlightRed100, Color.FromArgb(255, 120, 120) },
			{ KnownColorIdentifier.ChatColorBlue, Color.FromArgb(0, 112, 192) },
			{ KnownColorIdentifier.ChatColorBrown, Color.FromArgb(153, 102, 51) },
			{ KnownColorIdentifier.ChatColorDarkBrown, Color.FromArgb(102, 68, 34) },
			{ KnownColorIdentifier.ChatColorDarkRed, Color.FromArgb(153, 0, 0) },
			{ KnownColorIdentifier.ChatColorDarkRed2, Color.FromArgb(128, 0, 32) },
			{ KnownColorIdentifier.ChatColorGreen, Color.FromArgb(0, 128, 0) },
			{ KnownColorIdentifier.ChatColorOrange, Color.FromArgb(230, 126, 0) },
			{ KnownColorIdentifier.ChatColorPurple, Color.FromArgb(112, 48, 160) },
			{ KnownColorIdentifier.ChatColorRed, Color.FromArgb(220, 20, 60) },
			{ KnownColorIdentifier.ChatColorYellow, Color.FromArgb(191, 144, 0) },
			{ KnownColorIdentifier.BlueLight, Color.FromArgb(235, 241, 250) },
			{ KnownColorIdentifier.BlueMiddle, Color.FromArgb(207, 222, 242) },
			{ KnownColorIdentifier.BlueDark, Color.FromArgb(139, 171, 215) },
			{ KnownColorIdentifier.BlueDarkDark, Color.FromArgb(71, 111, 168) },
			{ KnownColorIdentifier.GrayLight, Color.FromArgb(242, 242, 242) },
			{ KnownColorIdentifier.GrayMiddle, Color.FromArgb(220, 220, 220) },
			{ KnownColorIdentifier.GrayDark, Color.FromArgb(165, 165, 165) },
			{ KnownColorIdentifier.GrayDarkDark, Color.FromArgb(100, 100, 100) },
			{ KnownColorIdentifier.GrapeLight, Color.FromArgb(243, 236, 246) },
			{ KnownColorIdentifier.GrapeMiddle, Color.FromArgb(224, 207, 232) },
			{ KnownColorIdentifier.GrapeDark, Color.FromArgb(178, 140, 196) },
			{ KnownColorIdentifier.GrapeDarkDark, Color.FromArgb(112, 66, 135) },
			{ KnownColorIdentifier.BrownLight, Color.FromArgb(246, 240, 232) },
			{ KnownColorIdentifier.BrownMiddle, Color.FromArgb(232, 218, 198) },
			{ KnownColorIdentifier.BrownDark, Color.FromArgb(196, 167, 125) },
			{ KnownColorIdentifier.BrownDarkDark, Color.FromArgb(128, 94, 55) },
			{ KnownColorIdentifier.YellowLight, Color.FromArgb(255, 250, 225) },
			{ KnownColorIdentifier.YellowMiddle, Color.FromArgb(255, 240, 170) },
			{ KnownColorIdentifier.YellowDark, Color.FromArgb(240, 205, 80) },
			{ KnownColorIdentifier.YellowDarkDark, Color.FromArgb(180, 140, 0) },
			{ KnownColorIdentifier.RedLight, Color.FromArgb(250, 235, 235) },
			{ KnownColorIdentifier.RedMiddle, Color.FromArgb(240, 205, 205) },
			{ KnownColorIdentifier.RedDark, Color.FromArgb(215, 130, 130) },
			{ KnownColorIdentifier.RedDarkDark, Color.FromArgb(160, 50, 50) },
			{ KnownColorIdentifier.GreenLight, Color.FromArgb(236, 246, 234) },
			{ KnownColorIdentifier.GreenMiddle, Color.FromArgb(208, 232, 202) },
			{ KnownColorIdentifier.GreenDark, Color.FromArgb(146, 198, 134) },
			{ KnownColorIdentifier.GreenDarkDark, Color.FromArgb(74, 130, 62) },
			{ KnownColorIdentifier.GraphiteLight, Color.FromArgb(236, 238, 240) },
			{ KnownColorIdentifier.GraphiteMiddle, Color.FromArgb(206, 211, 216) },
			{ KnownColorIdentifier.GraphiteDark, Color.FromArgb(140, 150, 160) },
			{ KnownColorIdentifier.GraphiteDarkDark, Color.FromArgb(66, 76, 86) },
			{ KnownColorIdentifier.LightLight, Color.FromArgb(255, 255, 255) },
			{ KnownColorIdentifier.LightMiddle, Color.FromArgb(246, 246, 246) },
			{ KnownColorIdentifier.LightDark, Color.FromArgb(226, 226, 226) },
			{ KnownColorIdentifier.LightDarkDark, Color.FromArgb(190, 190, 190) }
		};

		#endregion

		#region Methods

		/// <summary>
		/// TryGetValue avoids a KeyNotFoundException. An identifier with no entry, e.g. one added
		/// to the enum but not to the table, gives Color.Empty, whose alpha of 0 makes anything
		/// painted with it invisible. The table is only read after its initializer, so repeated
		/// calls return equal values.
		/// </summary>
		public static Color GetColor(KnownColorIdentifier identifier) => Colors.TryGetValue(identifier, out var color) ? color : Color.Empty;

		#endregion

		#region Properties

		/// <summary>
		/// Each property looks its color up again on every read; Color is a struct, so a caller
		/// changing its copy changes nothing here. ColorScheme returns White for each role it does
		/// not map, such as None, FieldBackground and BackgroundWhite. The light scheme's
		/// LightLight holds the same value as a separate entry.
		/// </summary>
		public static Color White => GetColor(KnownColorIdentifier.White);
		public static Color FontBlack => GetColor(KnownColorIdentifier.FontBlack);
		public static Color FontGray => GetColor(KnownColorIdentifier.FontGray);
		/// <summary>
		/// The line grays step per channel from 228 (LightLineGray) through 204 (LineGray) to 160
		/// (DarkLineGray).
		/// </summary>
		public static Color LineGray => GetColor(KnownColorIdentifier.LineGray);
		public static Color LightLineGray => GetColor(KnownColorIdentifier.LightLineGray);
		public static Color DarkLineGray => GetColor(KnownColorIdentifier.DarkLineGray);
		/// <summary>
		/// ColorScheme.ReadOnly returns this gray for every scheme, so read-only fields do not
		/// follow the scheme shades.
		/// </summary>
		public static Color LightGray => GetColor(KnownColorIdentifier.LightGray);
		public static Color Gray => GetColor(KnownColorIdentifier.Gray);
		public static Color DarkGray => GetColor(KnownColorIdentifier.DarkGray);
		/// <summary>
		/// Backs KnownBrushes.DarkDarkGray; FontGray and DarkLineGray also have brushes there,
		/// while the other grays do not.
		/// </summary>
		public static Color DarkDarkGray => GetColor(KnownColorIdentifier.DarkDarkGray);
		/// <summary>
		/// ColorScheme also returns LinkBlue for the LabelLinkBlueHovered role, whatever the
		/// scheme.
		/// </summary>
		public static Color LinkBlue => GetColor(KnownColorIdentifier.LinkBlue);
		public static Color TitleBlue => GetColor(KnownColorIdentifier.TitleBlue);
		public static Color TitleRed => GetColor(KnownColorIdentifier.TitleRed);
		/// <summary>
		/// Same value as ChatColorBlue; the two are separate entries, so changing one leaves the
		/// other as it is.
		/// </summary>
		public static Color Blue => GetColor(KnownColorIdentifier.Blue);
		public static Color LightBlue => GetColor(KnownColorIdentifier.LightBlue);
		public static Color DarkBlue => GetColor(KnownColorIdentifier.DarkBlue);
		/// <summary>
		/// DarkBlue and DarkDarkBlue are a blue pair apart from the blue scheme shades; ColorScheme
		/// never returns either.
		/// </summary>
		public static Color DarkDarkBlue => GetColor(KnownColorIdentifier.DarkDarkBlue);
		public static Color DarkRed => GetColor(KnownColorIdentifier.DarkRed);
		public static Color DarkDarkBrown => GetColor(KnownColorIdentifier.DarkDarkBrown);
		/// <summary>
		/// HighlightYellow and AnnotationHighlightYellow100 differ in the green channel, 242
		/// against 255, so they draw slightly different yellows.
		/// </summary>
		public static Color HighlightYellow => GetColor(KnownColorIdentifier.HighlightYellow);
		public static Color WordHighlightSilver => GetColor(KnownColorIdentifier.WordHighlightSilver);
		public static Color MarkupDuplicates => GetColor(KnownColorIdentifier.MarkupDuplicates);
		public static Color MarkupStatusBarWarning => GetColor(KnownColorIdentifier.MarkupStatusBarWarning);
		/// <summary>
		/// An ordinary table entry: it is returned whether or not IsProjectorMode is set.
		/// </summary>
		public static Color ProjectorMode => GetColor(KnownColorIdentifier.ProjectorMode);

		/// <summary>Whether the program draws for a projector (the high-contrast setting of the user interface).</summary>
		public static bool IsProjectorMode { get; set; }
		/// <summary>
		/// The backing colors of KnownBrushes.MenuIconBackground and KnownBrushes.MenuIconPressed,
		/// which are cached as brushes on first use.
		/// </summary>
		public static Color MenuIconBackground => GetColor(KnownColorIdentifier.MenuIconBackground);
		public static Color MenuIconPressed => GetColor(KnownColorIdentifier.MenuIconPressed);
		public static Color ZenlaNiaLighterGreen => GetColor(KnownColorIdentifier.ZenlaNiaLighterGreen);
		/// <summary>
		/// None of the annotation colors belongs to a ColorScheme or has a brush in KnownBrushes;
		/// they are reached through these properties or GetColor.
		/// </summary>
		public static Color AnnotationDirectQuotation100 => GetColor(KnownColorIdentifier.AnnotationDirectQuotation100);
		public static Color AnnotationIndirectQuotation100 => GetColor(KnownColorIdentifier.AnnotationIndirectQuotation100);
		public static Color AnnotationComment100 => GetColor(KnownColorIdentifier.AnnotationComment100);
		public static Color AnnotationSummary100 => GetColor(KnownColorIdentifier.AnnotationSummary100);
		public static Color AnnotationQuickReference100 => GetColor(KnownColorIdentifier.AnnotationQuickReference100);
		public static Color AnnotationUnknownType100 => GetColor(KnownColorIdentifier.AnnotationUnknownType100);
		public static Color AnnotationHighlightYellow100 => GetColor(KnownColorIdentifier.AnnotationHighlightYellow100);
		public static Color AnnotationHighlightRed100 => GetColor(KnownColorIdentifier.AnnotationHighlightRed100);
		/// <summary>
		/// The chat colors belong to no ColorScheme. ChatColorDarkRed (153, 0, 0) and
		/// ChatColorDarkRed2 (128, 0, 32) are distinct entries despite their similar names.
		/// </summary>
		public static Color ChatColorBlue => GetColor(KnownColorIdentifier.ChatColorBlue);
		public static Color ChatColorBrown => GetColor(KnownColorIdentifier.ChatColorBrown);
		public static Color ChatColorDarkBrown => GetColor(KnownColorIdentifier.ChatColorDarkBrown);
		public static Color ChatColorDarkRed => GetColor(KnownColorIdentifier.ChatColorDarkRed);
		public static Color ChatColorDarkRed2 => GetColor(KnownColorIdentifier.ChatColorDarkRed2);
		public static Color ChatColorGreen => GetColor(KnownColorIdentifier.ChatColorGreen);
		public static Color ChatColorOrange => GetColor(KnownColorIdentifier.ChatColorOrange);
		public static Color ChatColorPurple => GetColor(KnownColorIdentifier.ChatColorPurple);
		public static Color ChatColorRed => GetColor(KnownColorIdentifier.ChatColorRed);
		/// <summary>
		/// Last property. The scheme shades from BlueLight to LightDarkDark get no property here
		/// and are reached through GetColor, which ColorScheme calls for each role.
		/// </summary>
		public static Color ChatColorYellow => GetColor(KnownColorIdentifier.ChatColorYellow);

		#endregion
	}
}
