/*
 * Compares two items by a list of sort descriptors: each property comparison is tried in order,
 * and the first non-zero result decides, negated for descending. The descriptors are copied into a
 * new list at construction, so later changes to the passed sequence do not affect the order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// Compares items by a list of properties: the first property that tells them apart decides.
	/// </summary>
	public class PropertyComparer<T> : IComparer<T>
	{
		#region Fields

		readonly List<PropertySortDescriptor<T>> _sortDescriptors;

		#endregion

		#region Constructors

		public PropertyComparer(IEnumerable<PropertySortDescriptor<T>> sortDescriptors) => _sortDescriptors = sortDescriptors?.ToList() ?? new List<PropertySortDescriptor<T>>();

		#endregion

		#region Properties

		public IReadOnlyList<PropertySortDescriptor<T>> SortDescriptors => _sortDescriptors;

		#endregion

		#region Methods

		public int Compare(T x, T y)
		{
			if (ReferenceEquals(x, y)) return 0;
			// A null item sorts before any non-null item; two nulls were already equal above.
			if (x == null) return -1;
			if (y == null) return 1;
			foreach (var sortDescriptor in _sortDescriptors)
			{
				var result = sortDescriptor.PropertyDescriptor.Compare(x, y);
				if (result != 0) return sortDescriptor.SortDirection == ListSortDirection.Descending ? -result : result;
			}
			// Every descriptor tied, or the list is empty.
			return 0;
		}

		#endregion
	}
}
