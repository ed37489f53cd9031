/*
 * Decides which change notifications from the keyword collection the keyword grid wrapper skips.
 * Only property changes can be skipped. A keyword's knowledge item changes are skipped when the
 * inner change was a property change, move or replace. ShowUniqueKnowledgeItemCount changes are
 * skipped. Resets, UniqueKnowledgeItemCount and other properties pass.
 */
using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	class KnowledgeOrganizerKeywordDisplayCollection : BindingCollectionWrapper<Keyword, KnowledgeOrganizerKeywordDisplayItem>
  {
    /// <summary>
    /// No filter is passed to the base.
    /// </summary>
    public KnowledgeOrganizerKeywordDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Keyword> collection) : base(ultraGrid, collection, null)
    {
    }

    protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Keyword> e)
    {
      if (e.ChangeType == CollectionChangeType.PropertyChanged)
      {
        // A reset trigger always passes through.
        if (e.Records.First().Trigger.IsReset)
          return false;

        // Property descriptors of any other type are not filtered.
        var keywordPropertyDescriptor = e.FirstRecordTriggerProperty as KeywordPropertyDescriptor;
        if (keywordPropertyDescriptor == null)
          return false;

        switch (keywordPropertyDescriptor.PropertyId)
        {
          case KeywordPropertyId.KnowledgeItems:
            // Adds and removes of knowledge items fall through to false, so they are kept and the
            // count shown in the keyword row's name can change.
            if (e.HasRecords && (e.Records.First().Trigger != null && e.Records.First().Trigger.CollectionChangedTrigger != null))
            {
              switch (e.Records.First().Trigger.CollectionChangedTrigger.ChangeType)
              {
                case CollectionChangeType.PropertyChanged:
                case CollectionChangeType.Move:
                case CollectionChangeType.Replace:
                  return true;
              }
            }
            return false;
          case KeywordPropertyId.ShowUniqueKnowledgeItemCount:
            return true;
          case KeywordPropertyId.UniqueKnowledgeItemCount:
            return false;
        }
        // Any other keyword property change refreshes the grid.
        return false;
      }
      return false;
    }
  }
}
