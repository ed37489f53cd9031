/*
 * Treats null and empty strings as the same value and otherwise compares them ordinally.
 * GetHashCode gives both the empty string's hash, so values that Equals accepts hash alike in sets
 * and dictionaries.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Comparers
{
	public class NullEqualsEmptyOrdinalStringEqualityComparer : IEqualityComparer<string>
	{
		public bool Equals(string x, string y)
		{
			if (String.IsNullOrEmpty(x) && String.IsNullOrEmpty(y)) return true;
			return String.Compare(x, y, StringComparison.Ordinal) == 0;
		}

		public int GetHashCode(string obj)
		{
			if (String.IsNullOrEmpty(obj)) return String.Empty.GetHashCode();
			return obj.GetHashCode();
		}

		public static NullEqualsEmptyOrdinalStringEqualityComparer Default { get; } = new NullEqualsEmptyOrdinalStringEqualityComparer();
	}
}
