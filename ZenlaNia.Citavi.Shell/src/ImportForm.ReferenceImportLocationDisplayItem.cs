/*
 * Wraps one location as an import-dialog grid row whose single visible value is the location's
 * ToString text; the wrapper collection assigns the location through the explicit SourceItem
 * setter.
 */
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell
{
  internal class ReferenceImportLocationDisplayItem : IBindingCollectionWrapperItem<Location>, IDisplayItem<Location>
  {
    public ReferenceImportLocationDisplayItem()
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

    internal Location Location { get; private set; }

    public string LocationInfo
    {
      get { return Location.ToString(); }
    }
    
    #endregion
  }
}
