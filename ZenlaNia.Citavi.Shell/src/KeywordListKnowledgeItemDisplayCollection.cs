/*
 * Presents a keyword's notifying collection of knowledge items as grid-bound display items,
 * disregarding property changes that leave the core statement untouched.
 */
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using System.Linq;

namespace ZenlaNia.Citavi.Shell
{
	internal class KeywordListKnowledgeItemDisplayCollection : BindingCollectionWrapper<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>
	{
		#region Constructors

		public KeywordListKnowledgeItemDisplayCollection(UltraGrid ultraGrid, NotificationCollection<KnowledgeItem> collection) : base(ultraGrid, collection, null)
		{
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Returns true only for a non-reset property-change notification with records whose first
		/// record's trigger property is not CoreStatement; adds, removes and resets all return
		/// false.
		/// </summary>
		protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<KnowledgeItem> e)
		{
			if(e.ChangeType == CollectionChangeType.PropertyChanged)
			{
				if(!e.HasRecords)
					return false;

				// A reset could change the core statement, so it is never ignorable.
				if(e.Records.First().Trigger.IsReset)
					return false;

				//Don't update if some minor knowledge item property has been changed
				return e.FirstRecordTriggerProperty != Metadata.KnowledgeItemPropertyDescriptor.CoreStatement;
			}
			return false;
		}

		#endregion
	}
}
