/*
 * Binds a person's series titles to a grid as PersonListSeriesTitleDisplayItem rows and passes
 * every change of the source list through.
 */
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  internal class PersonListSeriesTitleDisplayCollection : BindingCollectionWrapper<SeriesTitle, PersonListSeriesTitleDisplayItem>
  {
    public PersonListSeriesTitleDisplayCollection(UltraGrid ultraGrid, NotificationCollection<SeriesTitle> collection) : base(ultraGrid, collection)
    {
    }

    #region EventHandler
    protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<SeriesTitle> e)
    {
      return false;
    }
    #endregion
  }
}
