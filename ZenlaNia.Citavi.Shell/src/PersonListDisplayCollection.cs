/*
 * Binds a person collection to a grid as PersonListDisplayItem rows, disposing every row item
 * before the base wrapper cleans up, and passes every source change through.
 */
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  internal class PersonListDisplayCollection : BindingCollectionWrapper<Person, PersonListDisplayItem>
  {
    public PersonListDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Person> collection) : base(ultraGrid, collection)
    {
    }

    #region Methods

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Row items own lazily built references and series title collections, so each is disposed
        // here.
        foreach (var personListDisplayItem in this)
          personListDisplayItem.Dispose();
      }

      base.Dispose(disposing);
    }

    #endregion

    #region EventHandler
    protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Person> e)
    {
      return false;
    }
    #endregion

  }
}
