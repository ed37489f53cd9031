using System.Collections.Generic;

namespace System.Linq
{
	/// <summary>
	/// Query helpers beside <see cref="Enumerable"/>.
	/// </summary>
	public static class LinqUtility
	{
		#region Search

		/// <summary>
		/// The position of the first item that matches; -1 when none does.
		/// </summary>
		public static int FindIndex<T>(this IEnumerable<T> items, Func<T, bool> match)
		{
			return items.FindFirstIndex(match);
		}

		#endregion

		#region Distinct

		/// <summary>
		/// The first item of each key, in the items' order (see <see cref="CollectionUtility.Distinct{T, TKey}"/>).
		/// </summary>
		public static List<T> Distinct<T, TKey>(IEnumerable<T> source, Func<T, TKey> keySelector, IEqualityComparer<TKey> comparer = null)
		{
			return CollectionUtility.Distinct(source, keySelector, comparer);
		}

		#endregion
	}
}
