/*
 * Binds a publisher collection to a grid as PublisherListDisplayItem rows, disposing every row
 * item before the base wrapper cleans up, and passes every source change through.
 */
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  internal class PublisherListDisplayCollection : BindingCollectionWrapper<Publisher, PublisherListDisplayItem>
  {
    public PublisherListDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Publisher> collection) : base(ultraGrid, collection)
    {
    }

    #region Methods

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Each row item is disposed before base.Dispose.
        foreach (var publisherListDisplayItem in this)
          publisherListDisplayItem.Dispose();
      }

      base.Dispose(disposing);
    }

    #endregion

    #region EventHandler
    protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Publisher> e)
    {
      return false;
    }
    #endregion
  }
}
