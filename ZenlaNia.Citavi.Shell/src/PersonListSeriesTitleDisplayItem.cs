/*
 * Wraps one series title as a grid row whose name column shows the title's ToString text; the
 * wrapper collection assigns it through the explicit SourceItem setter.
 */
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  internal class PersonListSeriesTitleDisplayItem : IBindingCollectionWrapperItem<SeriesTitle>, IDisplayItem<SeriesTitle>
  {
    public PersonListSeriesTitleDisplayItem()
    {

    }

    #region Interfaces

    #region IBindingCollectionWrapperItem<SeriesTitle> Members

    SeriesTitle IBindingCollectionWrapperItem<SeriesTitle>.SourceItem
    {
      get { return SeriesTitle; }
      set { SeriesTitle = value; }
    }

    #endregion

    #region IDisplayItem<SeriesTitle> Members

    SeriesTitle IDisplayItem<SeriesTitle>.SourceItem
    {
      get { return SeriesTitle; }
    }

    #endregion

    #endregion

    #region Properties

    public string Name
    {
      get
      {
          // Dereferences SeriesTitle directly, so the wrapper must have assigned it first.
          return SeriesTitle.ToString();
      }
    }
    internal SeriesTitle SeriesTitle { get; private set; }

    #endregion
  }

}
