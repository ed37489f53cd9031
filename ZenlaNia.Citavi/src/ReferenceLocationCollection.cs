/*
 * Location list of a single reference. Inserts and removals keep the project-wide location and
 * annotation lists, each location's back-pointers and the reference's mirrored online addresses in
 * step. An inserted address that is not yet attached starts attaching once the reference is bound
 * to a project.
 */
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi
{
	[System.Serializable]
	public class ReferenceLocationCollection : ReferenceSubEntityCollection<Location>
	{
		#region Methods

		protected override void OnCollectionChanged(CollectionChangedEventArgs<Location> e)
		{
			bool trackAsTouch = true;
			// Inserts triggered by a location's Annotations, Values or Locations property do not
			// count as a touch and are not forwarded to the parent; all other changes are.
			if (e.ChangeType == CollectionChangeType.Insert && e.FirstRecordTriggerProperty is LocationPropertyDescriptor locationPropertyDescriptor)
			{
				var locationPropertyId = locationPropertyDescriptor.PropertyId;
				if (locationPropertyId == LocationPropertyId.Annotations
					|| locationPropertyId == LocationPropertyId.Values
					|| locationPropertyId == LocationPropertyId.Locations)
					trackAsTouch = false;
			}

			base.OnCollectionChanged(e);

			if (trackAsTouch)
				Parent.Locations_CollectionChanged(this, e);
		}

		#endregion

		#region Constructors

		internal ReferenceLocationCollection(Reference parent) : base(parent, false)
		{ }

		#endregion

		#region Methods

		public Location Add(string address, AttachmentAction attachmentAction, AttachmentNaming attachmentNaming = AttachmentNaming.Auto)
		{
			// Creates an electronic-address location with an empty call number; the attachment
			// action and naming go into its LinkedResource.
			return Add(new Location(Parent, LocationType.ElectronicAddress, new LinkedResource(address, attachmentAction, attachmentNaming), ""));
		}
		public Location Add(LocationType locationType, string address = null, string callNumber = "")
		{
			return Add(new Location(Parent, locationType, address, callNumber));
		}
		public Location Add(LocationType locationType, LinkedResource address = null, string callNumber = "")
		{
			return Add(new Location(Parent, locationType, address, callNumber));
		}
		public Location Add(Library library, string callNumber = "")
		{
			return Add(new Location(Parent, library, callNumber));
		}
		internal Location Add(LinkedResource linkedResource, ReferencePropertyDescriptor mirrorsReferencePropertyId)
		{
			return Add(new Location(Parent, linkedResource, mirrorsReferencePropertyId));
		}

		/// <summary>
		/// After the base match, a location that is kept and whose parent is bound registers each
		/// loaded annotation with the persistence manager. A library that is not bound is replaced
		/// by the entry returned from Project.Libraries.Add.
		/// </summary>
		internal override (Location Match, bool ExistsAlready) MatchToParent(Location item)
		{
			(Location matchedObject, bool isDiscarded) baseResult = base.MatchToParent(item);
			if (!baseResult.isDiscarded && Parent.IsBound)
			{
				// prevent unnecessary initialization when discarding all changes on project load & save:
				if (baseResult.matchedObject._annotations != null
					&& Project.PersistenceManager != null)
				{
					foreach (var annotation in baseResult.matchedObject._annotations)
					{
						Project.PersistenceManager.TrackAdded(annotation);
					}
				}
				if (item.Library != null && !item.Library.IsBound)
				{
					item.Library = Project.Libraries.Add(item.Library); // match and refresh location's possibly outdated library object
				}
			}
			return baseResult;
		}

		protected override void OnAfterInitializeBulk()
		{
			base.OnAfterInitializeBulk();
			// Each item loaded in bulk gets its reference back-pointer if it has none; pointers
			// already set are left unchanged.
			foreach (var item in this)
			{
				if (item._reference == null)
					item._reference = Parent;
			}
		}

		protected override void OnAfterInsertAfterChangeNotification(int index, Location item)
		{
			// Annotations join the project list after the change notification, while the location
			// itself joins AllLocations before it.
			if (Parent.IsBound && item._annotations != null) // prevent unnecessary initialization when discarding all changes on project load & save
				Project.AllAnnotations.AddItemRange(item._annotations);
		}

		protected override void OnAfterInsertBeforeChangeNotification(int index, Location item)
		{
			if (Parent.IsBound) // prevent unnecessary initialization when discarding all changes on project load & save
			{
				Project.AllLocations.AddItem(item);
				// The address gets this location as its parent only if it has none yet.
				if (item.Address.ParentInternal == null)
					item.Address.ParentInternal = item;
			}

			base.OnAfterInsertBeforeChangeNotification(index, item);
		}

		protected override void OnAfterRemove(Location item)
		{
			// A location that mirrors a reference property clears that online address on the
			// parent and resets its mirror mark to None.
			if (item._valueData.MirrorsReferencePropertyId != ReferencePropertyId.None)
			{
				Parent.SetOnlineAddress(string.Empty, item.MirrorsReferenceOnlineAddress);
				item._valueData.MirrorsReferencePropertyId = ReferencePropertyId.None;
			}

			if (Parent.IsBound) // prevent unnecessary initialization when discarding all changes on project load & save
				Project.AllLocations.RemoveItemInternal(item);

			base.OnAfterRemove(item);
		}

		protected override void OnBeforeInsert(int index, Location item)
		{
			// The base runs first. Attaching starts only when the parent is bound, the address is
			// not empty and its status is not Attached, and AttachAsync is not awaited.
			base.OnBeforeInsert(index, item);

			// If this reference already exists in the project and the linked resource still needs to be attached, start attaching:
			if (Parent.IsBound && !LinkedResource.IsNullOrEmpty(item.Address) && item.Address.LinkedResourceStatus != LinkedResourceStatus.Attached)
				item.Address.AttachAsync(false);
		}

		#endregion
	}
}
