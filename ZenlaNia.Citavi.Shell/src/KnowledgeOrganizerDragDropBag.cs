/*
 * Carries the state of a knowledge organizer drag: the selected grid rows, the project key, and
 * which category, group, keyword or special list the drag started from. KnowledgeItems resolves
 * the selected rows to their source knowledge items on first read and caches the result.
 */
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	class KnowledgeOrganizerDragDropBag
  {
    #region Construtors

    public KnowledgeOrganizerDragDropBag()
    {
    }

    #endregion

    #region Properties

    List<KnowledgeItem> _knowledgeItems;
    public List<KnowledgeItem> KnowledgeItems
    {
      get
      {
		    // The list is built only once. Setting SelectedRows after the first read does not
		    // rebuild it.
		    if (_knowledgeItems == null)
			    _knowledgeItems = UltraGridUtility.GetSourceItems<KnowledgeItem,KnowledgeOrganizerDisplayItem>(SelectedRows);
        return _knowledgeItems;
      }
    }

    public string ProjectKey { get; set; }
    public SelectedRowsCollection SelectedRows { get; set; }
    public Category SourceCategory { get; set; }
    public Group SourceGroup { get; set; }
    public bool SourceIsAllKnowledgeItemsExceptSubheadings { get; set; }
    public bool SourceIsKnowledgeItemsWithNoCategory { get; set; }
    public bool SourceIsKnowledgeItemsWithNoGroup { get; set; }
    public bool SourceIsKnowledgeItemsWithNoKeyword { get; set; }
    public Keyword SourceKeyword { get; set; }

    #endregion
  }
}
