/*
 * Tells whether a word is a short-title stopword, using a case-insensitive set built on first use
 * from a '|'-separated resource string.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi
{
	internal static class ShortTitleStopwords
	{
		private static HashSet<string> _stopwords;

		private static void Initialize()
		{
			_stopwords = new HashSet<string>(Properties.Resources.Stopwords.Split(new char[] { '|' }), StringComparer.OrdinalIgnoreCase);
		}

		internal static bool IsStopword(string word)
		{
			if (_stopwords == null)
				Initialize();

			return _stopwords.Contains(word);
		}
	}
}
