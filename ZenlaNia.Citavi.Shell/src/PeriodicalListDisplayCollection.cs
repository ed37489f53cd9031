using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// Collection of periodical rows; every source change reaches the grid.
  /// </summary>
  internal class PeriodicalListDisplayCollection : BindingCollectionWrapper<Periodical, PeriodicalListDisplayItem>
  {
    public PeriodicalListDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Periodical> collection) : base(ultraGrid, collection)
    {
    }

    #region Methods

    /// <summary>
    /// Items are disposed first so that the collections they own are released before the base
    /// collection tears down.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        foreach (var item in this)
          item.Dispose();
      }

      base.Dispose(disposing);
    }

    protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Periodical> e)
    {
      return false;
    }

    #endregion
  }
}
