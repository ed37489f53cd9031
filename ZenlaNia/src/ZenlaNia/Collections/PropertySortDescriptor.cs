/*
 * Pairs a property with a sort direction, one level of the list that PropertyComparer works
 * through; the direction can be changed after construction, the property cannot.
 */
using System.ComponentModel;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// One level of a sort: a property and its direction.
	/// </summary>
	public class PropertySortDescriptor<T>
	{
		#region Constructors

		public PropertySortDescriptor(PropertyDescriptor<T> propertyDescriptor, ListSortDirection sortDirection = ListSortDirection.Ascending)
		{
			PropertyDescriptor = propertyDescriptor;
			SortDirection = sortDirection;
		}

		#endregion

		#region Properties

		public PropertyDescriptor<T> PropertyDescriptor { get; }

		public ListSortDirection SortDirection { get; set; }

		#endregion

		public override string ToString() => PropertyDescriptor + " " + SortDirection;
	}
}
