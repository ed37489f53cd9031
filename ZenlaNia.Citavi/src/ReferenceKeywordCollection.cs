/*
 * Keyword list of a single reference. When keywords are added or removed, it keeps the keyword's
 * back-list of references, the project's list of references with no keyword, and the project's
 * keyword cache in step. It forwards changes to the parent reference only when they count as a
 * touch.
 */
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using System.Linq;

namespace ZenlaNia.Citavi
{
	[System.Serializable]
	public class ReferenceKeywordCollection : ParentedKeyedCitaviEntityCollection<Keyword, Reference>
	{
		#region Methods

		protected override void OnCollectionChanged(CollectionChangedEventArgs<Keyword> e)
		{
			// Every change except an insert counts as a touch; an insert counts only when its
			// first record was a reset or was triggered by the keyword Name property. The base
			// handler runs before the parent is told.
			bool trackAsTouch = true;
			if (e.ChangeType == CollectionChangeType.Insert)
				trackAsTouch = e.Records.First().Trigger.IsReset || e.FirstRecordTriggerProperty == KeywordPropertyDescriptor.Name;

			base.OnCollectionChanged(e);

			if (trackAsTouch)
				Parent.Keywords_CollectionChanged(this, e);
		}

		#endregion

		#region Constructors

		internal ReferenceKeywordCollection(Reference parent) : base(false, true, parent, ReferencePropertyDescriptor.Keywords)
		{ }

		#endregion

		#region Properties

		internal override ProjectKeyedCitaviEntityCollection<Keyword> ProjectCollection
		{
			get { return Project.Keywords; }
		}

		#endregion

		#region Methods

		public Keyword Add(string name)
		{
			// The new keyword is created for the parent's project and then goes through the base
			// Add.
			return Add(new Keyword(Parent.Project, name));
		}

		protected override void OnAfterInsertAfterChangeNotification(int index, Keyword item)
		{
			// prevent unnecessary initialization when discarding all changes on project load & save:
			if (Parent.IsBound)
			{
				// The back-list update skips a list that is not loaded (null) and does not add the
				// parent twice.
				if (item._references != null && !item._references.Contains(Parent))
					item._references.AddItem(Parent);

				// update cross-reference lookup caches:
				if (Project._referencesWithNoKeyword != null && !Project.IsTrackingOfReferencesWithNoKeywordSuspended)
					Project._referencesWithNoKeyword.RemoveItemInternal(Parent);

				// The project cache is updated only if it is already built; a keyword seen for the
				// first time gets a new list, and the parent is added to it once.
				if (Project._keywordReferencesCache != null)
				{
					if (!Project.KeywordReferencesCache.TryGetValue(item, out var keywordReferences))
					{
						keywordReferences = new System.Collections.Generic.List<Reference>();
						Project.KeywordReferencesCache[item] = keywordReferences;
					}
					if (!keywordReferences.Contains(Parent))
						keywordReferences.Add(Parent);
				}
			}

			base.OnAfterInsertAfterChangeNotification(index, item);
		}

		protected override void OnAfterRemove(Keyword item)
		{
			// update cross-reference lookup caches:
			if (item._references != null)
				item._references.RemoveItemInternal(Parent);

			// The parent joins the no-keyword list only after its last keyword is gone.
			if (Project._referencesWithNoKeyword != null
				&& !Project.IsTrackingOfReferencesWithNoKeywordSuspended
				// prevent unnecessary initialization when discarding all changes on project load & save:
				&& Parent.IsBound
				&& !Parent.Keywords.Any())
				Project._referencesWithNoKeyword.AddItem(Parent);

			if (Project._keywordReferencesCache != null && Project.KeywordReferencesCache.TryGetValue(item, out var keywordReferences))
				keywordReferences.Remove(Parent);

			base.OnAfterRemove(item);
		}

		#endregion
	}
}
