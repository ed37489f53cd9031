using System.Linq;
using System.Text;

namespace System.Collections.Generic
{
	/// <summary>
	/// Helpers for collections, callable as static methods or as extension methods.
	/// </summary>
	public static class CollectionUtility
	{
		#region Iterate and search

		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
		{
			if (items == null) return;
			foreach (var item in items.ToList()) action(item);
		}

		public static int IndexOf<T>(this IEnumerable<T> items, T item)
		{
			var comparer = EqualityComparer<T>.Default;
			var index = 0;
			foreach (var candidate in items)
			{
				if (comparer.Equals(candidate, item)) return index;
				index++;
			}
			return -1;
		}

		/// <summary>
		/// The position of <paramref name="key"/> in the dictionary's order; -1 when missing.
		/// </summary>
		public static int IndexOf<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key) => dictionary.Keys.IndexOf(key);

		/// <summary>
		/// The first item that matches; default when none does.
		/// </summary>
		public static T Find<T>(this IEnumerable<T> items, Predicate<T> match)
		{
			foreach (var item in items)
			{
				if (match(item)) return item;
			}
			return default(T);
		}

		/// <summary>
		/// Whether any item matches (<see cref="List{T}.Exists"/> for any sequence, e.g. a <see cref="System.ComponentModel.BindingList{T}"/>).
		/// </summary>
		public static bool Exists<T>(this IEnumerable<T> items, Predicate<T> match)
		{
			foreach (var item in items)
			{
				if (match(item)) return true;
			}
			return false;
		}

		/// <summary>
		/// The position of the first item that matches; -1 when none does.
		/// </summary>
		public static int FindFirstIndex<T>(this IEnumerable<T> items, Func<T, bool> match)
		{
			var index = 0;
			foreach (var item in items)
			{
				if (match(item)) return index;
				index++;
			}
			return -1;
		}

		/// <summary>
		/// The items and, depth first, their children (each parent before its children).
		/// </summary>
		public static IEnumerable<T> TraverseHierarchy<T>(this IEnumerable<T> items, Func<T, bool> hasChildren, Func<T, IEnumerable<T>> children)
		{
			if (items == null) yield break;
			foreach (var item in items)
			{
				yield return item;
				if (!hasChildren(item)) continue;
				foreach (var child in TraverseHierarchy(children(item), hasChildren, children)) yield return child;
			}
		}

		/// <summary>
		/// The item and, depth first, its descendants.
		/// </summary>
		public static IEnumerable<T> TraverseHierarchy<T>(this T item, Func<T, bool> hasChildren, Func<T, IEnumerable<T>> children) => TraverseHierarchy(new[] { item }, hasChildren, children);

		/// <summary>
		/// The collection in the tree below <paramref name="roots"/> that holds <paramref name="item"/> (the roots themselves
		/// for a top-level item); null when the item is nowhere in the tree.
		/// </summary>
		public static IEnumerable<T> FindParentCollectionInHierarchy<T>(this IEnumerable<T> roots, T item, Func<T, bool> hasChildren, Func<T, IEnumerable<T>> children)
		{
			if (roots == null) return null;
			var comparer = EqualityComparer<T>.Default;
			if (roots.Any(candidate => comparer.Equals(candidate, item))) return roots;
			foreach (var node in roots.Where(hasChildren))
			{
				var found = FindParentCollectionInHierarchy(children(node), item, hasChildren, children);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>
		/// The node whose children hold <paramref name="item"/>; default for a top-level item or one not in the tree.
		/// </summary>
		public static T FindParentInHierarchy<T>(this IEnumerable<T> roots, T item, Func<T, bool> hasChildren, Func<T, IEnumerable<T>> children)
		{
			if (roots == null) return default(T);
			var comparer = EqualityComparer<T>.Default;
			foreach (var node in roots.Where(hasChildren))
			{
				var nodeChildren = children(node);
				if (nodeChildren != null && nodeChildren.Any(candidate => comparer.Equals(candidate, item))) return node;
				var found = FindParentInHierarchy(nodeChildren, item, hasChildren, children);
				if (!comparer.Equals(found, default(T))) return found;
			}
			return default(T);
		}

		public static List<T> FindAll<T>(this IEnumerable<T> items, Predicate<T> match) => items.Where(item => match(item)).ToList();

		public static List<TOutput> ConvertAll<TInput, TOutput>(this IEnumerable<TInput> items, Converter<TInput, TOutput> converter) => items.Select(item => converter(item)).ToList();

		public static IEnumerable<T> Except<T>(IEnumerable<T> items, IEnumerable<T> excluded) => Enumerable.Except(items, excluded);

		/// <summary>
		/// All items but <paramref name="item"/>.
		/// </summary>
		public static IEnumerable<T> Except<T>(this IEnumerable<T> items, T item)
		{
			var comparer = EqualityComparer<T>.Default;
			return items.Where(candidate => !comparer.Equals(candidate, item));
		}

		public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue)) => dictionary.TryGetValue(key, out var value) ? value : defaultValue;

		#endregion

		#region Change

		public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
		{
			if (items == null) return;
			foreach (var item in items.ToList()) collection.Add(item);
		}

		/// <summary>
		/// Adds <paramref name="item"/> unless it is null.
		/// </summary>
		public static void AddIfNotNull<T>(this ICollection<T> collection, T item)
		{
			if (item != null) collection.Add(item);
		}

		/// <summary>
		/// Removes the items from position <paramref name="count"/> on, so that at most <paramref name="count"/> remain.
		/// </summary>
		public static void RemoveFromCount<T>(this IList<T> list, int count)
		{
			while (list.Count > Math.Max(0, count)) list.RemoveAt(list.Count - 1);
		}

		/// <summary>
		/// Removes the items that match and gives their number.
		/// </summary>
		public static int RemoveAll<T>(this ICollection<T> collection, Predicate<T> match)
		{
			var removed = collection.Where(item => match(item)).ToList();
			foreach (var item in removed) collection.Remove(item);
			return removed.Count;
		}

		#endregion

		#region Compare

		/// <summary>
		/// Whether both collections hold the same items; in the same order when <paramref name="orderMatters"/>.
		/// </summary>
		public static bool ContentEquals<T>(this IEnumerable<T> x, IEnumerable<T> y, bool orderMatters = true, IEqualityComparer<T> comparer = null)
		{
			if (ReferenceEquals(x, y)) return true;
			if (x == null || y == null) return false;
			comparer = comparer ?? EqualityComparer<T>.Default;
			var xList = x.ToList();
			var yList = y.ToList();
			if (xList.Count != yList.Count) return false;
			if (orderMatters) return xList.SequenceEqual(yList, comparer);

			foreach (var item in xList)
			{
				var index = yList.FindIndex(candidate => comparer.Equals(candidate, item));
				if (index < 0) return false;
				yList.RemoveAt(index);
			}
			return true;
		}

		public static int CompareTo<T>(IEnumerable<T> x, IEnumerable<T> y) => CompareTo(x, y, null);

		/// <summary>
		/// Compares two collections item by item with <paramref name="comparer"/>; at equal items the shorter one comes first.
		/// </summary>
		public static int CompareTo<T>(IEnumerable<T> x, IEnumerable<T> y, IComparer<T> comparer)
		{
			if (ReferenceEquals(x, y)) return 0;
			if (x == null) return -1;
			if (y == null) return 1;
			comparer = comparer ?? Comparer<T>.Default;
			using (var xEnumerator = x.GetEnumerator())
			using (var yEnumerator = y.GetEnumerator())
			{
				while (true)
				{
					var xHas = xEnumerator.MoveNext();
					var yHas = yEnumerator.MoveNext();
					if (!xHas || !yHas) return xHas.CompareTo(yHas);
					var result = comparer.Compare(xEnumerator.Current, yEnumerator.Current);
					if (result != 0) return result;
				}
			}
		}

		/// <summary>
		/// The first item of each key, in the items' order.
		/// </summary>
		public static List<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector, IEqualityComparer<TKey> comparer = null)
		{
			var seen = new HashSet<TKey>(comparer ?? EqualityComparer<TKey>.Default);
			var result = new List<T>();
			foreach (var item in source)
			{
				if (seen.Add(keySelector(item))) result.Add(item);
			}
			return result;
		}

		/// <summary>
		/// Whether both sequences have the same keys in the same order.
		/// </summary>
		public static bool SequenceEqual<T, TKey>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, TKey> keySelector, IEqualityComparer<TKey> comparer = null)
		{
			if (first == null || second == null) return ReferenceEquals(first, second);
			return first.Select(keySelector).SequenceEqual(second.Select(keySelector), comparer ?? EqualityComparer<TKey>.Default);
		}

		#endregion

		#region Convert

		/// <summary>
		/// The items' texts joined with <paramref name="seperator"/>.
		/// </summary>
		public static string ToString<T>(this IEnumerable<T> items, string seperator)
		{
			if (items == null) return string.Empty;
			var sb = new StringBuilder();
			foreach (var item in items)
			{
				if (sb.Length > 0) sb.Append(seperator);
				sb.Append(item);
			}
			return sb.ToString();
		}

		/// <summary>
		/// A dictionary from alternating keys and values: key1, value1, key2, value2 …
		/// </summary>
		public static Dictionary<string, object> ToDictionary(params object[] keysAndValues)
		{
			if (keysAndValues.Length % 2 != 0) throw new ArgumentException("Keys and values must come in pairs.", nameof(keysAndValues));
			var dictionary = new Dictionary<string, object>();
			for (var i = 0; i < keysAndValues.Length; i += 2) dictionary[(string)keysAndValues[i]] = keysAndValues[i + 1];
			return dictionary;
		}

		#endregion
	}
}
