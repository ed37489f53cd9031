/*
 * Binds a library collection to a grid as LibraryListDisplayItem rows, disposing every row item
 * before the base wrapper cleans up, and passes every source change through.
 */
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  internal class LibraryListDisplayCollection : BindingCollectionWrapper<Library, LibraryListDisplayItem>
  {
    public LibraryListDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Library> collection) : base(ultraGrid, collection)
    {
    }

    #region Methods

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Row items own lazily built location collections, so each is disposed here.
        foreach (var libraryListItem in this)
          libraryListItem.Dispose();
      }

      base.Dispose(disposing);
    }

    #endregion

    #region EventHandler
    protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Library> e)
    {
      return false;
    }
    #endregion
  }
}
