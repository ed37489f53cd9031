/*
 * Converts between System.Drawing colors and HTML color text: it writes #RRGGBB and reads #RRGGBB,
 * #RGB or known color names, using Color.Empty for empty or unreadable input.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace ZenlaNia.Citavi;

internal static class HtmlColorTranslator
{
	#region Static methods
	public static string ToHtml(Color color)
	{
		if (color.IsEmpty) return string.Empty;
		// Alpha is dropped, so a half-transparent pure red still gives #FF0000.
		return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
	}

	public static Color FromHtml(string htmlColor)
	{
		if (string.IsNullOrWhiteSpace(htmlColor))
			return Color.Empty;

		htmlColor = htmlColor.Trim();

		// Indexing is safe here because whitespace-only input has already returned, so the trimmed
		// text has at least one character.
		if (htmlColor[0] == '#')
		{
			var hex = htmlColor.Substring(1);
			if (hex.Length == 6 && int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var intValue))
			{
				// For example, #1A2B3C parses to 0x1A2B3C and splits into 26, 43 and 60.
				return Color.FromArgb((intValue >> 16) & 0xff, (intValue >> 8) & 0xff, intValue & 0xff);
			}
			if (hex.Length == 3 && int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var shortIntValue))
			{
				var r = (shortIntValue >> 8) & 0xf;
				var g = (shortIntValue >> 4) & 0xf;
				var b = shortIntValue & 0xf;
				// Each nibble is doubled: #F80 gives r=15, g=8, b=0, which become 255, 136 and 0.
				return Color.FromArgb((r << 4) | r, (g << 4) | g, (b << 4) | b);
			}
			return Color.Empty;
		}

		//Versuche .NET Farbnamen
		var color = Color.FromName(htmlColor);
		// An unknown name gives Color.Empty, not the unknown color that FromName returns.
		return color.IsKnownColor ? color : Color.Empty;
	}
	#endregion
}
