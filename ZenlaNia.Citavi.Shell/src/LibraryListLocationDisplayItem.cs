/*
 * Wraps one location as a library-list grid row showing its call number and the text of its
 * reference.
 */
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  internal class LibraryListLocationDisplayItem : IBindingCollectionWrapperItem<Location>, IDisplayItem<Location>
  {
    public LibraryListLocationDisplayItem()
    {

    }

    #region Interfaces

    #region IBindingCollectionWrapperItem<Location> Members

    Location IBindingCollectionWrapperItem<Location>.SourceItem
    {
      get { return Location; }
      set { Location = value; }
    }

    #endregion

    #region IDisplayItem<Location> Members

    Location IDisplayItem<Location>.SourceItem
    {
      get { return Location; }
    }

    #endregion

    #endregion

    #region Properties

    public string CallNumber
    {
      get { return Location.CallNumber; }
    }

    internal Location Location { get; private set; }

    public string ShortTitle
    {
      // A location without a reference shows an empty string rather than failing.
      get { return Location.Reference == null ? string.Empty : Location.Reference.ToString(); }
    }

    #endregion
  }
}
