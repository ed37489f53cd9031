/*
 * Binds a library's locations to a grid and decides which source changes reach it, letting through
 * only updates that affect what the rows show.
 */
using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell
{
  internal class LibraryListLocationDisplayCollection : BindingCollectionWrapper<Location, LibraryListLocationDisplayItem>
  {
    public LibraryListLocationDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Location> collection) : base(ultraGrid, collection)
    {
    }

    #region EventHandler
    protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Location> e)
    {
      // Only Update changes can be ignored. An update passes when it has no records, when its
      // first record's trigger is a reset, or when the first trigger property is CallNumber or
      // Reference, the values the row displays; any other update is ignored.
      if (e.ChangeType == CollectionChangeType.Update)
      {
        if (!e.HasRecords) return false;
        if (e.Records.First().Trigger.IsReset) return false;
        if (e.FirstRecordTriggerProperty == LocationPropertyDescriptor.CallNumber || e.FirstRecordTriggerProperty == LocationPropertyDescriptor.Reference) return false;
        return true;
      }
      return false;
    }
    #endregion
  }
}
