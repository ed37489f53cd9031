/*
 * Gives each contact key a chat color name from a fixed palette of ten, in the order the keys are
 * first requested, and maps names back to Color values. The key-to-color map is static and grows
 * with each new key, so a key keeps its color for the life of the process.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ZenlaNia.Citavi
{
	public static class ChatUserColor
	{
		#region CssNames
		public const string BlueCssName = "blue";
		public const string GreenCssName = "green";
		public const string PurpleCssName = "purple";
		public const string BrownCssName = "brown";
		public const string YellowCssName = "yellow";
		public const string RedCssName = "red";

		public const string DarkRedCssName = "darkred";
		public const string DarkBrownCssName = "darkbrown";
		public const string OrangeCssName = "orange";
		public const string DarkRed2CssName = "darkred2";
		#endregion

		#region Private Member

		/// <summary>
		/// GetCssColorName picks entries by their position when enumerated, so the order here is
		/// the order in which colors are handed out.
		/// </summary>
		private static Dictionary<string, Color> _colors = new Dictionary<string, Color>
		{
			{ BlueCssName, Drawing.KnownColors.ChatColorBlue },
			{ GreenCssName, Drawing.KnownColors.ChatColorGreen },
			{ PurpleCssName, Drawing.KnownColors.ChatColorPurple },
			{ BrownCssName, Drawing.KnownColors.ChatColorBrown },
			{ YellowCssName, Drawing.KnownColors.ChatColorYellow },
			{ RedCssName, Drawing.KnownColors.ChatColorRed },
			{ DarkRedCssName, Drawing.KnownColors.ChatColorDarkRed },
			{ DarkBrownCssName, Drawing.KnownColors.ChatColorDarkBrown },
			{ OrangeCssName, Drawing.KnownColors.ChatColorOrange },
			{ DarkRed2CssName, Drawing.KnownColors.ChatColorDarkRed2 },
		};

		private static Dictionary<string, string> _colorUserMap = new Dictionary<string, string>();

		#endregion

		#region Properties
		/// <summary>
		/// "me" is not a key in _colors, so GetColor cannot return the current user's color;
		/// MeColor provides it instead.
		/// </summary>
		public static string MeCssName { get; } = "me";
		public static Color MeColor { get; } = Color.FromArgb(255, 255, 103, 1);
		#endregion

		public static Color GetColor(string contactKey)
		{
			return _colors[GetCssColorName(contactKey)];
		}

		public static string GetCssColorName(string contactKey)
		{
			if (_colorUserMap.TryGetValue(contactKey, out string colorName))
				return colorName;
			// The n-th new key (counted from zero) gets palette entry n mod 10. For example, the
			// twelfth key arrives when the count is 11 and gets entry 1, so colors repeat after
			// ten contacts.
			var index = _colorUserMap.Count;
			if (index > 9)
				index %= 10;
			colorName = _colors.ElementAt(index).Key;
			_colorUserMap.Add(contactKey, colorName);
			return colorName;
		}
	}
}
