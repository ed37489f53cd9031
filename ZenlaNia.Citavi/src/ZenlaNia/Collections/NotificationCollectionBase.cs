using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Collections
{
	public partial class NotificationCollectionBase<T> : IEnumerable<T>, IList<T>, IReadOnlyList<T>, ICloneable
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="NotificationCollectionBase{T}"/> class.
		/// </summary>
		/// <param name="items">The items.</param>
		public NotificationCollectionBase(IReadOnlyList<T> items) => this.Items = items?.ToList() ?? new List<T>();

		/// <summary>
		/// Initializes a new instance of the <see cref="NotificationCollectionBase{T}"/> class.
		/// </summary>
		/// <param name="items">The items.</param>
		public NotificationCollectionBase(NotificationCollectionBase<T> items) : this((IEnumerable<T>)items)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NotificationCollectionBase{T}"/> class.
		/// </summary>
		/// <param name="items">The items.</param>
		public NotificationCollectionBase(IEnumerable<T> items) => this.Items = items?.ToList() ?? new List<T>();

		#endregion

		#region IList Properties

		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>
		/// The count.
		/// </value>
		public virtual int Count => this.Items.Count;

		/// <summary>
		/// Explicit implementation forwards to the virtual Count, so an override also applies
		/// through IReadOnlyList.
		/// </summary>
		int IReadOnlyCollection<T>.Count => this.Count;

		/// <summary>
		/// A read-only collection is changed only through the internal AddItem/RemoveItem methods.
		/// </summary>
		public bool IsReadOnly => _isReadOnly;

		#endregion

		#region Opimized Members

		/// <summary>
		/// Gets all citavi entities of the <typeparamref name="TCitaviEntity"/> type
		/// </summary>
		/// <typeparam name="TCitaviEntity"></typeparam>
		/// <param name="citaviEntities"></param>
		/// <returns></returns>
		public static IEnumerable<TCitaviEntity> FindAll<TCitaviEntity>(IEnumerable<T> citaviEntities) where TCitaviEntity : T
		{
			// The checks run only when enumeration starts, because this is an iterator method;
			// null or empty input yields nothing.
			if (citaviEntities == null)
				yield break;

			var iList = citaviEntities as IList<T> ?? citaviEntities.ToList();

			if (iList.Count == 0)
				yield break;

			// Only instances of TCitaviEntity are returned, subclasses included, in source order.
			foreach (var citaviEntity in citaviEntities)
				if (citaviEntity is TCitaviEntity entity)
					yield return entity;
		}

		#endregion

		#region IList Methods

		public void Add(T item)
		{
			CheckWritable();
			AddItem(item, true);
		}

		/// <summary>
		/// A null argument is ignored, not rejected.
		/// </summary>
		public void AddRange(IEnumerable<T> items)
		{
			if (items == null)
				return;

			CheckWritable();
			AddItemRange(items, true);
		}

		public void Clear()
		{
			CheckWritable();
			RemoveItemRange(this.Items.ToList(), false);
		}

		public virtual bool Contains(T item) => this.Items.Contains(item);

		public void CopyTo(T[] array, int arrayIndex) => this.Items.CopyTo(array, arrayIndex);

		public bool Remove(T item)
		{
			CheckWritable();
			if (!this.Items.Contains(item))
				return false;

			RemoveItem(item);
			return true;
		}

		/// <summary>
		/// Removes items that do not match the predicate
		/// </summary>
		/// <param name="predicate"></param>
		public void FilterItems(Func<T, bool> predicate)
		{
			// The loop walks backwards so that removing an element does not shift the items not
			// yet visited.
			for (var i = this.Items.Count - 1; i >= 0; i--)
			{
				T item = this.Items[i];
				
				if (!predicate(item))
					this.Items.Remove(item);
			}
		}

		/// <summary>
		/// Removes items that do not match the types
		/// </summary>
		/// <param name="types"></param>
		public void FilterItems(params Type[] types)
		{
			if (types.Length == 0)
				return;

			for (var i = this.Items.Count - 1; i >= 0; i--)
			{
				var citaviSelectableEntityProxy = this.Items[i];
				
				var type = citaviSelectableEntityProxy.GetType();

				var filterTypeMatch = false;

				foreach (var filterType in types)
				{
					if (type == filterType)
					{
						filterTypeMatch = true;

						break;
					}
				}

				if (!filterTypeMatch)
					this.Items.RemoveAt(i);
			}
		}

		public IEnumerator<T> GetEnumerator() => this.Items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => this.Items.GetEnumerator();

		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns></returns>
		public int IndexOf(T item) => this.Items.IndexOf(item);

		/// <summary>
		/// Inserts the specified item.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="item">The item.</param>
		public void Insert(int index, T item)
		{
			CheckWritable();
			InsertItem(index, item, true);
		}

		/// <summary>
		/// Removes at.
		/// </summary>
		/// <param name="index">The index.</param>
		public void RemoveAt(int index)
		{
			CheckWritable();
			RemoveItem(this.Items[index]);
		}

		/// <summary>
		/// Returns an <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString() => $"{this.GetType().Name}: {this.Count}";

		/// <summary>
		/// The indexer throws ArgumentOutOfRangeException outside 0 to Count-1, as List does.
		/// </summary>
		public T this[int index]
		{
			get => this.Items[index];
			set
			{
				CheckWritable();
				RemoveItem(this.Items[index]);
				InsertItem(index, value, true);
			}
		}

		#endregion
	}
}
