using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Comparers
{
	public partial class SimpleCollectionComparer<T> : IEqualityComparer<IEnumerable<T>>
	{
		public int GetHashCode(IEnumerable<T> obj)
		{
			// A null collection hashes like an empty sequence; other collections hash by
			// reference, not by content.
			if (obj == null) return Enumerable.Empty<T>().GetHashCode();
			return obj.GetHashCode();
		}

		public static SimpleCollectionComparer<T> Default { get; } = new SimpleCollectionComparer<T>();
	}
}
