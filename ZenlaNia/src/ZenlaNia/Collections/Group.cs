using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// Items that share a value of a grouping property, with the groups of the next level inside.
	/// </summary>
	public class Group<T>
	{
		#region Constructors

		internal Group(int level, object value, string headerText)
		{
			Level = level;
			Value = value;
			HeaderText = headerText;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The depth, 0 for the outermost level.
		/// </summary>
		public int Level { get; }

		/// <summary>
		/// The property value the items share.
		/// </summary>
		public object Value { get; }

		public string HeaderText { get; }

		public List<T> Items { get; } = new List<T>();

		public List<Group<T>> Subgroups { get; } = new List<Group<T>>();

		public bool HasSubgroups => Subgroups.Count > 0;

		#endregion

		public override string ToString() => HeaderText + " (" + Items.Count + ")";
	}

	/// <summary>
	/// Groups items by the properties of a <see cref="GroupDescriptorCollection{T}"/>, one level per descriptor.
	/// </summary>
	public static class GroupUtility
	{
		/// <summary>
		/// The groups of the first descriptor's values, each holding the groups of the next descriptor, and so on.
		/// An item whose value is a list (e.g. several keywords) goes into the group of each list entry; an item without
		/// a value goes into a group with an empty header. Groups are ordered by the descriptor's <see cref="GroupDescriptor{T}.SortComparison"/>
		/// of their values, else by the property's own order; items keep their order.
		/// </summary>
		public static IEnumerable<Group<T>> Group<T>(this IEnumerable<T> items, IList<GroupDescriptor<T>> descriptors) => Group(items, descriptors, 0);

		/// <summary>
		/// The groups of one property's values (a single level).
		/// </summary>
		public static IEnumerable<Group<T>> Group<T>(this IEnumerable<T> items, PropertyDescriptor<T> property) => Group(items, new[] { new GroupDescriptor<T>(property) }, 0);

		static List<Group<T>> Group<T>(IEnumerable<T> items, IList<GroupDescriptor<T>> descriptors, int level)
		{
			var groups = new List<Group<T>>();
			if (descriptors == null || level >= descriptors.Count) return groups;

			var descriptor = descriptors[level];
			var byKey = new Dictionary<string, Group<T>>(StringComparer.CurrentCulture);
			foreach (var item in items)
			{
				foreach (var value in GetValues(descriptor.Property.GetValue(item)))
				{
					var key = value.ToStringSafe();
					if (!byKey.TryGetValue(key, out var group))
					{
						group = new Group<T>(level, value, key);
						byKey.Add(key, group);
						groups.Add(group);
					}
					group.Items.Add(item);
				}
			}

			Comparison<Group<T>> order = descriptor.SortComparison != null
				? (Comparison<Group<T>>)((x, y) => descriptor.SortComparison(x.Value, y.Value))
				: (x, y) => descriptor.Property.Compare(x.Items[0], y.Items[0]);
			var sorted = groups.Select((group, index) => new { group, index }).ToList();
			sorted.Sort((x, y) =>
			{
				var result = order(x.group, y.group);
				return result != 0 ? result : x.index.CompareTo(y.index);
			});

			foreach (var entry in sorted) entry.group.Subgroups.AddRange(Group(entry.group.Items, descriptors, level + 1));
			return sorted.Select(entry => entry.group).ToList();
		}

		static IEnumerable<object> GetValues(object value)
		{
			if (value is IEnumerable list && !(value is string))
			{
				var values = list.Cast<object>().ToList();
				return values.Count > 0 ? values : new List<object> { null };
			}
			return new[] { value };
		}
	}
}
