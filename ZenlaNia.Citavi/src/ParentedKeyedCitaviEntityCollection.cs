/*
 * Abstract base for keyed entity collections owned by a parent entity. Inserts go through
 * MatchToParent. For a bound parent, it adds each item to the project-wide keyed collection that
 * subclasses supply. When duplicates are not allowed, it swaps in an item already here with the
 * same key, compared ignoring case. Only items not already present are inserted. Tracking marks
 * the parent property named by PropertyDescriptor as modified.
 */
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi
{
	[System.Serializable]
	public abstract class ParentedKeyedCitaviEntityCollection<T, TParent> : CitaviEntityCollection<T>, IProjectEntityCollection<T> where T : CitaviKeyedEntity, ICitaviKeyedEntity<T>
																													 where TParent : CitaviEntity, ICitaviEntity<TParent>
	{

		#region Properties 

		/// <summary>
		/// Case-insensitive key lookup; null when no item has the key.
		/// </summary>
		public T this[string key] => this.FindKey(key);

		public TParent Parent { get; private set; }

		public override Project Project => Parent.Project;

		public CitaviPropertyDescriptor<TParent> PropertyDescriptor => _propertyDescriptor;
		private readonly CitaviPropertyDescriptor<TParent> _propertyDescriptor;

		#endregion
		
		#region Constructors

		internal ParentedKeyedCitaviEntityCollection(bool allowDuplicates, bool allowMove, TParent parent, CitaviPropertyDescriptor<TParent> propertyDescriptor) : base(isReadOnly: false, allowDuplicates: allowDuplicates, notifyItemChanges: true, allowMove: allowMove, project: parent.Project)
		{
			Parent = parent;
			_propertyDescriptor = propertyDescriptor;
		}

		#endregion

		#region Methods

		#region Overrides

		/// <summary>
		/// If an item with the same key is already here, nothing is inserted and that existing item
		/// is returned instead.
		/// </summary>
		internal override T InsertWithChecks(int index, T item)
		{
			bool existsAlready;
			item = MatchToParent(item, out existsAlready);
			if (!existsAlready)
				InsertItem(index, item);
			return item;
		}

		internal override IEnumerable<T> InsertWithChecks(int index, IEnumerable<T> collection)
		{
            var newItems = new List<T>();
            // The returned sequence holds every matched item, existing ones included, while only
            // newItems is inserted.
            collection = MatchToParent(collection, ref newItems);
            InsertItemRange(index, newItems, false);
            return collection;
		}

		/// <summary>
		/// A null item throws. Whatever ProjectCollection.Add returns replaces the item, so the
		/// caller may get back a different instance than it passed.
		/// </summary>
		internal virtual T MatchToParent(T item, out bool existsAlready)
		{
			existsAlready = false;
			if (item == null)
				throw new System.ArgumentNullException();

			if (Parent.IsBound)
				if (item.Project != Project || !item.IsBound)
					item = ProjectCollection.Add(item);

			if (!AllowDuplicates)
			{
				var existingItem = this.FindKey(item.Key);
				if (existingItem != null)
				{
					existsAlready = true;
					item = existingItem;
				}
			}

			return item;
		}

		internal virtual IEnumerable<T> MatchToParent(IEnumerable<T> collection, ref List<T> newItems)
		{
            // Empty input is returned as is and newItems stays unchanged.
            if (!collection.Any()) return collection;

            // Duplicates within the batch are collapsed first, since items are inserted only after
            // the loop and FindKey below sees just this collection; inputs "A" and "a" yield one
            // item.
            if (!AllowDuplicates)
                collection = collection.Distinct(item => item.Key, comparer: System.StringComparer.OrdinalIgnoreCase);

            var list = new List<T>(collection.Count());

            try
			{
				ProjectCollection.SuspendNotification();

				bool existsAlready;
                foreach (var item in collection.ToList())
                {
                    var matchedItem = MatchToParent(item, out existsAlready);
                    list.Add(matchedItem);

                    if (!existsAlready)
                        newItems.Add(matchedItem);
				}
            }
            finally
            {
				// Runs even when MatchToParent throws on a null item, so the project collection is
				// never left suspended.
				ProjectCollection.ResumeNotification(true, false);
			}

			return list;
		}

		protected override void ReplaceByItemRange(IEnumerable<T> collection, bool performChecks, out bool hasChanged)
		{
			// Without a persistence manager, or when it disallows existing keys, a replacement
			// with the same keys in the same order (ignoring case) reports no change and skips the
			// base replace.
			if (Project?.PersistenceManager?.AllowExistingKeys != true)
			{
				if (this.SequenceEqual(collection, item => item.Key, System.StringComparer.OrdinalIgnoreCase))
				{
					hasChanged = false;
					return;
				}
			}

			base.ReplaceByItemRange(collection, performChecks, out hasChanged);
		}

		internal abstract ProjectKeyedCitaviEntityCollection<T> ProjectCollection
		{
			get;
		}

		protected override void TrackSpecialProperty(T item)
		{
			// NOTE: Parent is maybe not bound as it's a prepared item. Once the item is bound, it will be added to the project collection.

			if (Parent.IsBound)
				if (Project.PersistenceManager != null)
					Project.PersistenceManager.TrackModified(Parent, PropertyDescriptor.PropertyEnum);

			base.TrackSpecialProperty(item);
		}

		CitaviEntityCollection<T> IProjectEntityCollection<T>.ProjectCollection => ProjectCollection;

		#endregion

		#endregion
	}
}
