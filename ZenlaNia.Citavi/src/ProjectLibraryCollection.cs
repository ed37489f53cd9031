using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Citavi
{
	///<summary>
	///Represents a list of Libraries within a Citavi.Project.
	///</summary>
	[Serializable]
	public class ProjectLibraryCollection : ProjectKeyedCitaviEntityCollection<Library>
	{
		/// <summary>
		/// Unlike the keyword collection, the fourth base flag is true here.
		/// </summary>
		internal ProjectLibraryCollection(Project parent) : base(false, false, true, true, parent) { }
		public Library Add(string name) => base.Add(new Library(Project, name));

        protected override void OnAfterRemove(Library item)
		{
			// Remove links to/from the Library
			var links = Project.EntityLinks.FindLinksForSource(item);
			if (links.Any()) Project.EntityLinks.RemoveRange(links);

			links = Project.EntityLinks.FindLinksForTarget(item);
			if (links.Any()) Project.EntityLinks.RemoveRange(links);

			// Remove Library Locations from the References (Only if it is not in a MultiUser sync or there is no other library with the same key)
			if (Project.PersistenceManager?.IsMultiUserSync != true || Project.Libraries.FindKey(item.Key) == null)
				foreach (var locations in item.Locations.ToList())
					locations._reference._locations.RemoveItemInternal(locations);

			// Remove Library's Location from the cache
            if (Project._libraryLocationsCache != null)
                Project.LibraryLocationsCache.Remove(item);

            if (item._locations != null)
            {
                item._locations.ReleaseEvents();
                item._locations = null;
            }
			
			base.OnAfterRemove(item);
		}

		// This Method used by PersistenceManager
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void ReproduceCollectionChange(CollectionChangedEventArgs<Library> e) => this.ReproduceCollectionChange(e, ReproduceCollectionChangeOption.AdditionsEditsDeletionsMoves,
			items => items.CloneCollection(Project, CitaviEntityCloneOptions.RetainOriginalId),
			(existingItem, editItem, replaceContentOption) => existingItem.ReplaceContentByEditItem(editItem, out _)
		);

		/// <summary>
		/// A priority change is tracked only for libraries not already marked deleted in the
		/// persistence manager.
		/// </summary>
		protected override void TrackSpecialProperty(Library item)
		{
			if (Project.PersistenceManager != null)
			{
				var entityState = Project.PersistenceManager.GetEntityState(item);
				// A null entity state counts as not deleted, so the change is still tracked.
				if (entityState?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) != true)
					Project.PersistenceManager.TrackModified(item, Metadata.LibraryPropertyId.Priority);
			}

			base.TrackSpecialProperty(item);
		}
	}
}
