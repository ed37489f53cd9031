using System;
using System.Collections.Generic;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// One level of a grouping: the property whose values form the groups, and how the group values are ordered.
	/// </summary>
	public class GroupDescriptor<T>
	{
		public GroupDescriptor(PropertyDescriptor<T> property) => Property = property;

		public PropertyDescriptor<T> Property { get; }

		/// <summary>
		/// Orders the group values; null keeps the property's own order.
		/// </summary>
		public Comparison<object> SortComparison { get; set; }

		public override string ToString() => Property?.ToString();
	}

	/// <summary>
	/// The levels of a grouping, outermost first.
	/// </summary>
	public class GroupDescriptorCollection<T> : List<GroupDescriptor<T>>
	{
		public GroupDescriptorCollection()
		{
		}

		public GroupDescriptorCollection(int capacity) : base(capacity)
		{
		}

		/// <summary>
		/// Adds a level for <paramref name="property"/> and returns it.
		/// </summary>
		public GroupDescriptor<T> Add(PropertyDescriptor<T> property)
		{
			var descriptor = new GroupDescriptor<T>(property);
			Add(descriptor);
			return descriptor;
		}
	}
}
