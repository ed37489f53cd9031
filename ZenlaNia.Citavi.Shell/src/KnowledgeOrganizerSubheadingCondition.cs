/*
 * Grid condition that matches a cell only when the knowledge item behind the cell's row is a
 * subheading. Null values, DBNull values and contexts that are not grid cells never match.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
  class KnowledgeOrganizerSubheadingCondition : ICondition, ICloneable
  {
    public bool Matches(object value, IConditionContextProvider contextProvider)
    {
      // Empty cells never match, even on subheading rows.
      if (value == null || value == DBNull.Value)
        return false;

      if (contextProvider == null || contextProvider.Context == null)
        return false;

      // A context of any other type, such as a row, does not match.
      var gridCell = contextProvider.Context as UltraGridCell;
      if (gridCell == null)
        return false;

      return UltraGridUtility.GetSourceItem<KnowledgeItem,KnowledgeOrganizerDisplayItem>(gridCell.Row).KnowledgeItemType == KnowledgeItemType.Subheading;
    }

    #region Interface Implementations

    event EventHandler ICondition.PropertyChanged
    {
      add { _propertyChanged += value; }
      remove { _propertyChanged -= value; }
    }

    object ICloneable.Clone()
    {
      // The condition holds no state beyond its event subscribers, which the clone does not carry
      // over.
      return new KnowledgeOrganizerSubheadingCondition();
    }

    #endregion

    #region Properties

    EventHandler _propertyChanged;
    #endregion
  }
}
