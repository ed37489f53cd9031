using System.Collections.Generic;
using System.Text;

namespace ZenlaNia.Globalization
{
	/// <summary>
	/// A piece of text that runs in one direction.
	/// </summary>
	public class BidiGroup
	{
		internal BidiGroup(string text, BidiCategorySimplified bidiCategorySimplified)
		{
			Text = text;
			BidiCategorySimplified = bidiCategorySimplified;
		}

		public string Text { get; }

		public BidiCategorySimplified BidiCategorySimplified { get; }

		public override string ToString() => BidiCategorySimplified + ": " + Text;
	}

	/// <summary>
	/// Splits text into runs of one writing direction.
	/// </summary>
	public static class BidiUtility
	{
		/// <summary>
		/// The text's runs of right-to-left letters (Hebrew, Arabic and related scripts), left-to-right letters and neutral
		/// characters. Neutral characters between two runs of the same direction belong to that run.
		/// </summary>
		public static List<BidiGroup> GetBidiGroups(this string text)
		{
			var groups = new List<BidiGroup>();
			if (string.IsNullOrEmpty(text)) return groups;

			var categories = new BidiCategorySimplified[text.Length];
			for (var i = 0; i < text.Length; i++) categories[i] = GetCategory(text[i]);

			for (var i = 0; i < text.Length; i++)
			{
				if (categories[i] != BidiCategorySimplified.Neutral) continue;
				var end = i;
				while (end < text.Length && categories[end] == BidiCategorySimplified.Neutral) end++;
				var before = i > 0 ? categories[i - 1] : BidiCategorySimplified.Neutral;
				var after = end < text.Length ? categories[end] : BidiCategorySimplified.Neutral;
				if (before != BidiCategorySimplified.Neutral && before == after)
				{
					for (var j = i; j < end; j++) categories[j] = before;
				}
				i = end - 1;
			}

			var run = new StringBuilder();
			var current = categories[0];
			for (var i = 0; i < text.Length; i++)
			{
				if (categories[i] != current)
				{
					groups.Add(new BidiGroup(run.ToString(), current));
					run.Clear();
					current = categories[i];
				}
				run.Append(text[i]);
			}
			groups.Add(new BidiGroup(run.ToString(), current));
			return groups;
		}

		static BidiCategorySimplified GetCategory(char c)
		{
			if ((c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF')) return BidiCategorySimplified.RightToLeft;
			return char.IsLetter(c) ? BidiCategorySimplified.LeftToRight : BidiCategorySimplified.Neutral;
		}
	}
}
