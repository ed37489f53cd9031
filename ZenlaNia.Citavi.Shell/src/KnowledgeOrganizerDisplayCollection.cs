/*
 * Decides which change notifications from a knowledge item collection the knowledge organizer grid
 * wrapper skips; returning true skips the change. Only property changes are filtered. Changes to
 * quotation status, categories, groups and keywords pass, unless a call-context marker is set or a
 * removal happens while the project suspends tracking of items lacking that link. Changes to any
 * other property are skipped.
 */
using System.Runtime.Remoting.Messaging;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	class KnowledgeOrganizerDisplayCollection : BindingCollectionWrapper<KnowledgeItem, KnowledgeOrganizerDisplayItem>
  {
    public KnowledgeOrganizerDisplayCollection(UltraGrid ultraGrid, NotificationCollection<KnowledgeItem> collection, IBindingCollectionFilter<KnowledgeItem> filter = null) : base(ultraGrid, collection, filter)
    {
    }

    protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<KnowledgeItem> e)
    {
      if (e.ChangeType == CollectionChangeType.PropertyChanged)
      {
        // A property change without a trigger property is kept.
        if (e.FirstRecordTriggerProperty == null)
          return false;

        var propertyId = (KnowledgeItemPropertyId)e.FirstRecordTriggerProperty.PropertyEnum;
        switch (propertyId)
        {
          case KnowledgeItemPropertyId.IsQuotation:
            return false;
          case KnowledgeItemPropertyId.Categories:
            // A value stored under this key in the logical call context flows to callees on the
            // same logical thread. While it is set, category changes are skipped. Keyword changes
            // below use their own key the same way.
            if (CallContext.LogicalGetData("MultiUserManager_UpdateKnowledgeItemCategories") != null)
              return true;

            // Only the first record is examined. With no records, the change is kept.
            var categoryRecord = e.HasRecords ? e.Records[0] : null;
            // Example: removing a category from an item while the project suspends tracking of
            // items with no category makes this true, and the change is skipped.
            if (categoryRecord != null && categoryRecord.Item.Project.IsTrackingOfKnowledgeItemsWithNoCategorySuspended && categoryRecord.Trigger.CollectionChangedTrigger != null && categoryRecord.Trigger.CollectionChangedTrigger.ChangeType == CollectionChangeType.Remove)
              return true;

            return false;
          case KnowledgeItemPropertyId.Groups:
            var groupRecord = e.HasRecords ? e.Records[0] : null;
            if (groupRecord != null && groupRecord.Item.Project.IsTrackingOfKnowledgeItemsWithNoGroupSuspended && groupRecord.Trigger.CollectionChangedTrigger != null && groupRecord.Trigger.CollectionChangedTrigger.ChangeType == CollectionChangeType.Remove)
              return true;

            return false;
          case KnowledgeItemPropertyId.Keywords:
            if (CallContext.LogicalGetData("MultiUserManager_UpdateKnowledgeItemKeywords") != null)
              return true;

            var keywordRecord = e.HasRecords ? e.Records[0] : null;
            if (keywordRecord != null && keywordRecord.Item.Project.IsTrackingOfKnowledgeItemsWithNoKeywordSuspended && keywordRecord.Trigger.CollectionChangedTrigger != null && keywordRecord.Trigger.CollectionChangedTrigger.ChangeType == CollectionChangeType.Remove)
              return true;

            return false;
        }
        // Any knowledge item property not listed above is skipped.
        return true;
      }
      // Adds, removes and other non-property changes are never skipped here.
      return false;
    }
  }
}
