using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Comparers
{
	/// <summary>
	/// Treats a null sequence as equal to an empty one and otherwise compares element by element in
	/// order.
	/// </summary>
	public class SequenceEqualityComparer<T> : IEqualityComparer<IEnumerable<T>>
	{
		/// <summary>
		/// Determines whether two sequences are equal by comparing their elements using the default equality comparer for their type.
		/// </summary>
		/// <param name="x">An <see cref="IEnumerable{T}"/> to compare to <paramref name="y"/>.</param>
		/// <param name="y">An <see cref="IEnumerable{T}"/> to compare to the <paramref name="x"/>.</param>
		/// <returns>
		/// true if the two source sequences are of equal length and their corresponding elements 
		/// are equal according to the default equality comparer for their type;
		/// otherwise, false.
		/// </returns>
		public bool Equals(IEnumerable<T> x, IEnumerable<T> y)
		{
			// null == empty
			if (x == null)
			{
				return y == null || !y.Any();
			}
			else if (y == null)
			{
				return !x.Any();
			}
			return x.SequenceEqual(y);
		}

		public int GetHashCode(IEnumerable<T> obj)
		{
			// null == empty
			if (obj == null) obj = Enumerable.Empty<T>();
			// Combines the element hashes in order, so sequences that Equals accepts hash alike.
			int hash = 17;
			foreach (var item in obj) hash = unchecked(hash * 31 + EqualityComparer<T>.Default.GetHashCode(item));
			return hash;
		}

		public static SequenceEqualityComparer<T> Default { get; } = new SequenceEqualityComparer<T>();
	}
}
