using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Comparers
{
	public partial class SimpleCollectionComparer<T> : IEqualityComparer<IEnumerable<T>>
	{
		/// <summary>
		/// Same items in the same order; a null collection equals an empty one.
		/// </summary>
		public bool Equals(IEnumerable<T> x, IEnumerable<T> y) => (x ?? Enumerable.Empty<T>()).SequenceEqual(y ?? Enumerable.Empty<T>());

		public int GetHashCode(IEnumerable<T> obj)
		{
			// A null collection hashes like an empty sequence; the element hashes are combined in
			// order, so collections that Equals accepts hash alike.
			if (obj == null) obj = Enumerable.Empty<T>();
			int hash = 17;
			foreach (var item in obj) hash = unchecked(hash * 31 + EqualityComparer<T>.Default.GetHashCode(item));
			return hash;
		}

		public static SimpleCollectionComparer<T> Default { get; } = new SimpleCollectionComparer<T>();
	}
}
