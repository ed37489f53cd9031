/*
 * Replays a change event raised by a collection in one project onto the matching collection of
 * another project, pairing items by Id. The entry method checks the event, refuses a replay within
 * the same project and dispatches by change type to four helpers, each reporting whether it
 * changed anything. Additions, deletions and moves are replayed only under
 * AdditionsEditsDeletionsMoves; edits are replayed under either option, which maps to a
 * ReplaceContentByEditItemOption. Callers may pass a cloner for added items and a content replacer
 * for edited ones.
 */
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// This class contains methods to be used when receiving a notification from a CitaviEntityCollection about a change in a list to replicate these changes in another <see cref="Project"/>.
	/// </summary>
	static class ReproduceCollectionChangeUtility
	{
		#region Methods

		public static bool ReproduceCollectionChange<T>(this CitaviEntityCollection<T> collection, CollectionChangedEventArgs<T> e, ReproduceCollectionChangeOption reproduceCollectionChangeOption, Func<IEnumerable<T>, IList<T>> collectionCloner = null, Action<T, T, ReplaceContentByEditItemOption> replaceContentFunc = null) where T : CitaviEntity, ICitaviEntity<T>
		{
			// Only the first record is checked; its item also stands in for the whole event when
			// telling source and target projects apart.
			if ((e.HasRecords == false) || e.Records.First().Item == null) // safety check
				return false;

			if (e.Records.First().Item.Project == collection.Project)
				throw new InvalidOperationException("ReproduceCollectionChanges must not be called within the same project.");

			switch (e.ChangeType)
			{
				case CollectionChangeType.ItemsAdded:
					return ReproduceAdded(collection, e, reproduceCollectionChangeOption, collectionCloner);
				case CollectionChangeType.ItemsChanged:
					return ReproduceChanged(collection, e, reproduceCollectionChangeOption, replaceContentFunc);
				case CollectionChangeType.ItemsDeleted:
					return ReproduceDeleted(collection, e, reproduceCollectionChangeOption);
				case CollectionChangeType.ItemsMoved:
					return ReproduceMoved(collection, e, reproduceCollectionChangeOption);
				default:
					return false;
			}
		}

		private static bool ReproduceAdded<T>(CitaviEntityCollection<T> collection, CollectionChangedEventArgs<T> e, ReproduceCollectionChangeOption option, Func<IEnumerable<T>, IList<T>> collectionCloner) where T : CitaviEntity, ICitaviEntity<T>
		{
			if (option != ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves)
				return false;

			// Records whose Id already exists in the target are dropped, so replaying the same
			// addition twice adds nothing the second time.
			var records = e.Records.Where(r => collection.FindId(r.Item.Id) == null).ToList();
			if (records.Any() == false)
				return false;

			// Without a cloner the items are taken over as they are.
			var items = collectionCloner?.Invoke(records.Select(r => r.Item)) ?? records.Select(r => r.Item).ToList();

			collection.SuspendNotification();
			for (int i = 0; i < records.Count; i++)
			{
				// The index is clamped to the target's length: with 3 items in the target and
				// NewIndex 5, the item is inserted at 3, which appends it.
				collection.Insert(Math.Min(collection.Count, records[i].NewIndex), items[i]);
			}
			collection.ResumeNotification(true, false);
			return true;
		}

		private static bool ReproduceChanged<T>(CitaviEntityCollection<T> collection, CollectionChangedEventArgs<T> e, ReproduceCollectionChangeOption option, Action<T, T, ReplaceContentByEditItemOption> contentReplacer) where T : CitaviEntity, ICitaviEntity<T>
		{
			var hasChanges = false;
			// AdditionsEditsDeletionsMoves maps to RequireAllSubEntitiesExist; any other option
			// maps to SyncBibliographicInformation.
			var action = (option == ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves) ? ReplaceContentByEditItemOption.RequireAllSubEntitiesExist : ReplaceContentByEditItemOption.SyncBibliographicInformation;
			foreach (var newItem in e.Records.Select(r => r.Item))
			{
				var item = collection.FindId(newItem.Id);
				// A missing counterpart is skipped under SyncBibliographicInformation and throws
				// under any other option.
				if (item == null)
				{
					if (option == ReproduceCollectionChangeOption.SyncBibliographicInformation)
						continue;
					throw new ApplicationException("ReproduceCollectionChanges was called with CollectionChangeType.ItemsChanged and ReproduceCollectionChangeOption.AdditionsEditsDeletions, but no corresponding item was found in this project.");
				}

				// Without a replacer the item's own ReplaceContentByEditItem takes the content over.
				if (contentReplacer != null)
					contentReplacer(item, newItem, action);
				else
					item.ReplaceContentByEditItem(newItem, out _);
				hasChanges = true;
			}
			return hasChanges;
		}

		private static bool ReproduceDeleted<T>(CitaviEntityCollection<T> collection, CollectionChangedEventArgs<T> e, ReproduceCollectionChangeOption option) where T : CitaviEntity, ICitaviEntity<T>
		{
			if (option != ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves)
				return false;

			// Each record is mapped to the target item with the same Id, and the list is built in
			// full before RemoveRange runs.
			collection.RemoveRange(e.Records.Select(record => collection.FindId(record.Item.Id)).ToList());
			return true;
		}

		private static bool ReproduceMoved<T>(CitaviEntityCollection<T> collection, CollectionChangedEventArgs<T> e, ReproduceCollectionChangeOption option) where T : CitaviEntity, ICitaviEntity<T>
		{
			if (option != ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves)
				return false;

			// A collection that disallows moves reports no change instead of throwing.
			if (!collection.AllowMove)
				return false;

			foreach (var r in e.Records)
			{
				var item = collection.FindId(r.Item.Id);
				// While the moved item is still at its old place, its new predecessor sits at
				// NewIndex when moving down and at NewIndex - 1 when moving up: moving from 1 to 3
				// passes collection[3], moving from 3 to 1 passes collection[0].
				int adjust = r.OldIndex < r.NewIndex ? 0 : 1;
				// A move to index 0 has no predecessor, so default(T) is passed.
				T previous = r.NewIndex != 0 ? collection[r.NewIndex - adjust] : default(T);
				collection.Move(item, previous);
			}

			return true;
		}
		#endregion
	}
}
