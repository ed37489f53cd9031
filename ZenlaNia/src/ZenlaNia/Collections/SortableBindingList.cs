/*
 * Sorts a binding list in place when a bound grid asks: ApplySortCore builds a stable order,
 * rewrites the items with change events muted, records the state the Core properties report, then
 * raises one Reset so views redraw once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// A <see cref="BindingList{T}"/> that a grid can sort by a column. The order comes from <see cref="GetComparer"/>,
	/// else from the property values (compared as IComparable, else as text).
	/// </summary>
	public class SortableBindingList<T> : BindingList<T>
	{
		#region Fields

		bool _isSorted;
		ListSortDirection _sortDirection;
		PropertyDescriptor _sortProperty;

		#endregion

		#region Constructors

		public SortableBindingList()
		{
		}

		public SortableBindingList(IList<T> list) : base(list)
		{
		}

		#endregion

		#region Sorting

		protected override bool SupportsSortingCore => true;

		protected override bool IsSortedCore => _isSorted;

		protected override ListSortDirection SortDirectionCore => _sortDirection;

		protected override PropertyDescriptor SortPropertyCore => _sortProperty;

		/// <summary>
		/// The order for <paramref name="property"/>; null sorts by the property values.
		/// </summary>
		protected virtual Comparison<T> GetComparer(PropertyDescriptor property) => null;

		protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
		{
			// With a null property every value is null, so all items compare equal and keep their
			// order.
			var comparison = GetComparer(property) ?? ((x, y) => CompareValues(property?.GetValue(x), property?.GetValue(y)));
			var sorted = Items.Select((item, index) => new { item, index }).ToList();
			sorted.Sort((a, b) =>
			{
				var result = comparison(a.item, b.item);
				if (direction == ListSortDirection.Descending) result = -result;
				// The original index breaks ties after the direction is applied, so equal items
				// keep their order in both directions.
				return result != 0 ? result : a.index.CompareTo(b.index);
			});

			var raise = RaiseListChangedEvents;
			// Muted so each assignment below raises no ItemChanged; restored in finally even on
			// failure.
			RaiseListChangedEvents = false;
			try
			{
				for (var i = 0; i < sorted.Count; i++) Items[i] = sorted[i].item;
			}
			finally
			{
				RaiseListChangedEvents = raise;
			}

			_sortProperty = property;
			_sortDirection = direction;
			_isSorted = true;
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		protected override void RemoveSortCore()
		{
			_isSorted = false;
			_sortProperty = null;
		}

		static int CompareValues(object x, object y)
		{
			// Nulls sort first: (null, 5) gives -1, (5, null) gives 1.
			if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
			// Same-type comparables use their own order; mixed types such as 2 and "10" compare as
			// text, where "10" comes first.
			if (x is IComparable && x.GetType() == y.GetType()) return Comparer.Default.Compare(x, y);
			return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion
	}
}
