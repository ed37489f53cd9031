/*
 * Publisher list of a single reference. On insert and remove it keeps each publisher's back-list
 * of references and the project's publisher cache in step, and it tells the reference about
 * changes that count as a touch.
 */
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using System.Linq;

namespace ZenlaNia.Citavi
{
	[System.Serializable]
	public class ReferencePublisherCollection : ParentedKeyedCitaviEntityCollection<Publisher, Reference>
	{
		#region Methods

		protected override void OnCollectionChanged(CollectionChangedEventArgs<Publisher> e)
		{
			// As with keywords, an insert counts as a touch only on a reset or when triggered by
			// the publisher Name property; every other change type counts.
			bool trackAsTouch = true;
			if (e.ChangeType == CollectionChangeType.Insert)
				trackAsTouch = e.Records.First().Trigger.IsReset || e.FirstRecordTriggerProperty == PublisherPropertyDescriptor.Name;

			base.OnCollectionChanged(e);

			if (trackAsTouch)
				Parent.Publishers_CollectionChanged(this, e);
		}

		#endregion

		#region Constructors

		internal ReferencePublisherCollection(Reference parent) : base(false, true, parent, ReferencePropertyDescriptor.Publishers)
		{ }

		#endregion

		#region Properties

		internal override ProjectKeyedCitaviEntityCollection<Publisher> ProjectCollection
		{
			get { return Project.Publishers; }
		}

		#endregion

		#region Methods

		public Publisher Add(string name)
		{
			// The publisher is created in the project and passes through the base Add.
			return Add(new Publisher(Project, name));
		}

		protected override void OnAfterInsertAfterChangeNotification(int index, Publisher item)
		{
			// prevent unnecessary initialization when discarding all changes on project load & save:
			if (Parent.IsBound)
			{
				// update cross-reference lookup caches:
				if (item._references != null && !item._references.Contains(Parent))
					item._references.AddItem(Parent);

				// The cache is updated only if it is already built; a new publisher key gets a
				// fresh list, and the parent is added to it once.
				if (Project._publisherReferencesCache != null)
				{
					if (!Project.PublisherReferencesCache.TryGetValue(item, out var publisherReferences))
					{
						publisherReferences = new System.Collections.Generic.List<Reference>();
						Project.PublisherReferencesCache[item] = publisherReferences;
					}
					if (!publisherReferences.Contains(Parent))
						publisherReferences.Add(Parent);
				}
			}

			base.OnAfterInsertAfterChangeNotification(index, item);
		}

		protected override void OnAfterRemove(Publisher item)
		{
			// update cross-reference lookup caches:
			if (item._references != null)
				item.References.RemoveItemInternal(Parent);

			// On removal the cache entry is updated without checking whether the parent is bound.
			if (Project._publisherReferencesCache != null && Project.PublisherReferencesCache.TryGetValue(item, out var publisherReferences))
				publisherReferences.Remove(Parent);

			base.OnAfterRemove(item);
		}

		#endregion
	}
}
