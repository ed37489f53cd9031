using System.Collections.Generic;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Text helpers of the import rules.
	/// </summary>
	public static class ImportTextUtility
	{
		/// <summary>
		/// English title casing of an imported value, with the same rules as the citation styles
		/// (particles such as "of", "and", "the" stay lower case except at the start; words in all
		/// capitals are handled as for the styles' default).
		/// </summary>
		public static string ToTitleCaseProperEnglish(this string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return text;

			var textUnits = new List<ITextUnit> { new LiteralTextUnit(text) };
			textUnits.ToTitleCase(culture: new System.Globalization.CultureInfo("en-US"));
			return textUnits[0].Text;
		}
	}
}
