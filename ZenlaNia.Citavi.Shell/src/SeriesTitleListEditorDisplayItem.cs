using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// Grid row for one editor of a series title.
  /// </summary>
  internal class SeriesTitleListEditorDisplayItem : IBindingCollectionWrapperItem<Person>, IDisplayItem<Person>
  {
    Person IBindingCollectionWrapperItem<Person>.SourceItem
    {
      get { return Person; }
      set { Person = value; }
    }

    Person IDisplayItem<Person>.SourceItem
    {
      get { return Person; }
    }

    public string Name => Person?.FullName;

    internal Person Person { get; private set; }
  }

  /// <summary>
  /// The editors of a series title as grid rows.
  /// </summary>
  internal class SeriesTitleListEditorDisplayCollection : BindingCollectionWrapper<Person, SeriesTitleListEditorDisplayItem>
  {
    public SeriesTitleListEditorDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Person> collection) : base(ultraGrid, collection)
    {
    }
  }
}
