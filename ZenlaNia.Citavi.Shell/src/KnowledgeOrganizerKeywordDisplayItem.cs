/*
 * Wraps one keyword as a grid row. Its Name shows the keyword followed by its knowledge item
 * count, e.g. "name (3)" for three items, or only the keyword when it has none.
 */
using System.Linq;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	class KnowledgeOrganizerKeywordDisplayItem : IBindingCollectionWrapperItem<Keyword>, IDisplayItem<Keyword>
  {
    public KnowledgeOrganizerKeywordDisplayItem()
    {
    }

    #region Properties

    public string Name
		{
			get
			{
				if (!this.Keyword.KnowledgeItems.Any()) return this.Keyword.ToString();
				return this.Keyword + " (" + this.Keyword.KnowledgeItems.Count + ")";
			}
		}

    /// <summary>
    /// Assigned through the binding interface's SourceItem setter. Name throws until then.
    /// </summary>
    internal Keyword Keyword { get; private set; }

    #endregion

    #region Interface Implementations

    Keyword IBindingCollectionWrapperItem<Keyword>.SourceItem
    {
      get { return Keyword; }
      set { Keyword = value; }
    }

    Keyword IDisplayItem<Keyword>.SourceItem
    {
      get { return Keyword; }
    }

    #endregion
  }
}
