using System.Collections.Generic;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// This is the plain list type used for properties such as ITaggable.Keywords.
	/// </summary>
	public class NotificationCollection<T> : NotificationCollectionBase<T>
	{
		#region Constructors

        /// <summary>
        /// Starts empty with its own list.
        /// </summary>
        public NotificationCollection() : base(new List<T>()) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationCollection{T}"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        public NotificationCollection(IReadOnlyList<T> items) : base(items) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="NotificationCollection{T}"/> class.
		/// </summary>
		/// <param name="items">The items.</param>
		public NotificationCollection(NotificationCollection<T> items) : this((IEnumerable<T>)items) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="NotificationCollection{T}"/> class.
		/// </summary>
		/// <param name="items">The items.</param>
		public NotificationCollection(IEnumerable<T> items) : base(items) { }

		/// <summary>
		/// Starts empty with room for the given number of items.
		/// </summary>
		public NotificationCollection(int capacity) : base(new List<T>(capacity)) { }

		/// <summary>
		/// Starts empty with the given behaviour: a read-only collection changes only through the
		/// internal methods; notifyItemChanges announces property changes of the items.
		/// </summary>
		public NotificationCollection(bool isReadOnly, bool allowDuplicates, bool notifyItemChanges, bool allowMove)
			: base(isReadOnly, allowDuplicates, notifyItemChanges, allowMove, new List<T>()) { }

		public NotificationCollection(bool isReadOnly, bool allowDuplicates, bool notifyItemChanges, bool allowMove, int capacity)
			: base(isReadOnly, allowDuplicates, notifyItemChanges, allowMove, new List<T>(capacity)) { }

		public NotificationCollection(bool isReadOnly, bool allowDuplicates, bool notifyItemChanges, bool allowMove, IEnumerable<T> items)
			: base(isReadOnly, allowDuplicates, notifyItemChanges, allowMove, items) { }

		#endregion

		#region Methods

        /// <summary>
        /// Returns a new <see cref="NotificationCollection{TCitaviSelectableEntityProxy}"/> with all items that are instances of <typeparam name="TSelectableCitaviEntity">type</typeparam> .
        /// </summary>
        /// <returns></returns>
        /// <typeparam name="TSelectableCitaviEntity">Filter type.</typeparam>
        public NotificationCollection<TSelectableCitaviEntity> FilterByType<TSelectableCitaviEntity>() where TSelectableCitaviEntity : T
        {
            // Always returns a new collection, even when empty, so callers never receive this
            // instance or null.
            if (this.Count == 0)
                return new NotificationCollection<TSelectableCitaviEntity>();

            var selectableIdTypes = new NotificationCollection<TSelectableCitaviEntity>();

            foreach (var item in this)
            {
                // Pattern matching includes subclasses and drops null elements.
                if (item is TSelectableCitaviEntity citaviEntity)
                    selectableIdTypes.Add(citaviEntity);
            }

            return selectableIdTypes;
        }

		/// <summary>
		/// The items' texts joined with "; ", as the exports, the search and the citations read a collection property.
		/// </summary>
		public override string ToString() => this.ToString("; ");
        #endregion
    }
}
