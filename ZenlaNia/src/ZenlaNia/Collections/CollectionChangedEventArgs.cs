using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Collections
{
	public delegate void CollectionChangedEventHandler<T>(object sender, CollectionChangedEventArgs<T> e);

	/// <summary>
	/// A change of a collection of <typeparamref name="T"/>: its kind and the items it touched.
	/// </summary>
	public class CollectionChangedEventArgs<T> : EventArgs, ICollectionChangedEventArgs
	{
		#region Constructors

		public CollectionChangedEventArgs(CollectionChangeType changeType, IEnumerable<CollectionChangeRecord<T>> records)
		{
			ChangeType = changeType;
			Records = records?.ToList() ?? new List<CollectionChangeRecord<T>>();
		}

		public CollectionChangedEventArgs(CollectionChangeType changeType, IEnumerable<T> items)
			: this(changeType, items?.Select(item => new CollectionChangeRecord<T>(item)))
		{
		}

		public CollectionChangedEventArgs(CollectionChangeType changeType, T item, int index = -1)
			: this(changeType, new[] { new CollectionChangeRecord<T>(item, index) })
		{
		}

		public CollectionChangedEventArgs(CollectionChangeType changeType)
			: this(changeType, (IEnumerable<CollectionChangeRecord<T>>)null)
		{
		}

		/// <summary>
		/// The change of a property of <paramref name="item"/>, which may have moved it from <paramref name="oldIndex"/>.
		/// </summary>
		public static CollectionChangedEventArgs<T> ItemChanged(T item, int oldIndex, PropertyChangedEventArgs<T> trigger) =>
			new CollectionChangedEventArgs<T>(CollectionChangeType.PropertyChanged, new[] { new CollectionChangeRecord<T>(item, -1, oldIndex, trigger) });

		/// <summary>
		/// The change of the collection as a whole.
		/// </summary>
		public static CollectionChangedEventArgs<T> Reset() => new CollectionChangedEventArgs<T>(CollectionChangeType.Reset);

		#endregion

		#region Properties

		public CollectionChangeType ChangeType { get; }

		public List<CollectionChangeRecord<T>> Records { get; }

		IList ICollectionChangedEventArgs.Records => Records;

		public bool HasRecords => Records.Count > 0;

		/// <summary>
		/// The property whose change caused the first record; null when there is none.
		/// </summary>
		public PropertyDescriptor<T> FirstRecordTriggerProperty => HasRecords ? Records[0].Trigger?.Property : null;

		/// <summary>
		/// The items of the change.
		/// </summary>
		public IEnumerable<T> Items => Records.Select(record => record.Item);

		#endregion
	}
}
