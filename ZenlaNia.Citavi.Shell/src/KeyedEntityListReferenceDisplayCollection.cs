/*
 * Presents a notifying collection of references as grid-bound display items, each exposing a
 * reference's short title, and decides which source change notifications to disregard.
 */
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using System.Linq;

namespace ZenlaNia.Citavi.Shell
{
	internal class KeyedEntityListReferenceDisplayCollection : BindingCollectionWrapper<Reference, KeyedEntityListReferenceDisplayItem>
	{
		#region Constructors

		public KeyedEntityListReferenceDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Reference> collection) : base(ultraGrid, collection, null)
		{
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Returns true only for a property-change notification that has records, is not a reset,
		/// and was triggered by some property other than ShortTitle; every other change, such as an
		/// add or remove, returns false.
		/// </summary>
		protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Reference> e)
		{
			if(e.ChangeType == CollectionChangeType.PropertyChanged)
			{
				if(!e.HasRecords)
					return false;

				// A reset trigger may affect any property, so it is never treated as ignorable.
				if(e.Records.First().Trigger.IsReset)
					return false;

				//Don't update if a property other than the short title has been changed
				return e.FirstRecordTriggerProperty != Metadata.ReferencePropertyDescriptor.ShortTitle;
			}
			return false;
		}

		#endregion
	}
}
