using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Shell.Properties;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// Matches rows whose knowledge item is a subheading.
  /// </summary>
  internal class KeywordListSubheadingIconCondition : ICondition, ICloneable
  {
    public bool Matches(object value, IConditionContextProvider contextProvider)
    {
      // A null or DBNull cell value never matches, whatever the row's item is.
      if (value == null || value == DBNull.Value) return false;
      // The cell comes from the context provider, so a missing provider or context means no match.
      if (contextProvider == null || contextProvider.Context == null) return false;

      var gridCell = contextProvider.Context as UltraGridCell;

      if (gridCell == null) return false;

      // Resolves the KnowledgeItem behind the row through its KeywordListKnowledgeItemDisplayItem
      // wrapper.
      var knowledgeItem = UltraGridUtility.GetSourceItem<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>(gridCell.Row);

      return knowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading;
    }

    #region Event Handling
    /// <summary>
    /// Stores subscribers only; nothing in this class raises it.
    /// </summary>
    private EventHandler _propertyChanged;
    event EventHandler ICondition.PropertyChanged
    {
      add { _propertyChanged += value; }
      remove { _propertyChanged -= value; }
    }
    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
      // Returns a new instance; subscribed handlers are not carried over to the copy.
      return new KeywordListSubheadingIconCondition();
    }
    #endregion
  }
  
  /// <summary>
  /// Matches text knowledge items that are linked to a reference.
  /// </summary>
  internal class KeywordListQuotationFileIconCondition : ICondition, ICloneable
  {
    public bool Matches(object value, IConditionContextProvider contextProvider)
    {
      if (value == null || value == DBNull.Value) return false;
      if (contextProvider == null || contextProvider.Context == null) return false;

      var gridCell = contextProvider.Context as UltraGridCell;

      if (gridCell == null) return false;

      var knowledgeItem = UltraGridUtility.GetSourceItem<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>(gridCell.Row);

      // The reference test comes first, so both parts must hold: a text item without a reference
      // does not match here.
      return knowledgeItem.Reference != null && knowledgeItem.KnowledgeItemType == KnowledgeItemType.Text;
    }

    #region Event Handling
    private EventHandler _propertyChanged;
    event EventHandler ICondition.PropertyChanged
    {
      add { _propertyChanged += value; }
      remove { _propertyChanged -= value; }
    }
    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
      return new KeywordListQuotationFileIconCondition();
    }
    #endregion
  }

  /// <summary>
  /// Matches text knowledge items that have no reference, the counterpart of the quotation file
  /// condition.
  /// </summary>
  internal class KeywordListThoughtFileIconCondition : ICondition, ICloneable
  {
    public bool Matches(object value, IConditionContextProvider contextProvider)
    {
      if (value == null || value == DBNull.Value) return false;
      if (contextProvider == null || contextProvider.Context == null) return false;

      var gridCell = contextProvider.Context as UltraGridCell;

      if (gridCell == null) return false;

      var knowledgeItem = UltraGridUtility.GetSourceItem<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>(gridCell.Row);

      return knowledgeItem.Reference == null && knowledgeItem.KnowledgeItemType == KnowledgeItemType.Text;
    }

    #region Event Handling
    private EventHandler _propertyChanged;
    event EventHandler ICondition.PropertyChanged
    {
      add { _propertyChanged += value; }
      remove { _propertyChanged -= value; }
    }
    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
      return new KeywordListThoughtFileIconCondition();
    }
    #endregion
  }

  /// <summary>
  /// Its test is the same as KeywordListThoughtFileIconCondition's, so both match exactly the same
  /// rows.
  /// </summary>
  internal class KeywordListThoughtTextIconCondition : ICondition, ICloneable
  {
    public bool Matches(object value, IConditionContextProvider contextProvider)
    {
      if (value == null || value == DBNull.Value) return false;
      if (contextProvider == null || contextProvider.Context == null) return false;

      var gridCell = contextProvider.Context as UltraGridCell;

      if (gridCell == null) return false;

      var knowledgeItem = UltraGridUtility.GetSourceItem<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>(gridCell.Row);

      return knowledgeItem.Reference == null && knowledgeItem.KnowledgeItemType == KnowledgeItemType.Text;
    }

    #region Event Handling
    private EventHandler _propertyChanged;
    event EventHandler ICondition.PropertyChanged
    {
      add { _propertyChanged += value; }
      remove { _propertyChanged -= value; }
    }
    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
      return new KeywordListThoughtTextIconCondition();
    }
    #endregion
  }

  /// <summary>
  /// Matches items whose quotation type is Comment; the item's knowledge item type is not checked.
  /// </summary>
  internal class KeywordListQuotationCommentIconCondition : ICondition, ICloneable
  {
    public bool Matches(object value, IConditionContextProvider contextProvider)
    {
      if (value == null || value == DBNull.Value) return false;
      if (contextProvider == null || contextProvider.Context == null) return false;

      var gridCell = contextProvider.Context as UltraGridCell;

      if (gridCell == null) return false;

      var knowledgeItem = UltraGridUtility.GetSourceItem<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>(gridCell.Row);

      return knowledgeItem.QuotationType == QuotationType.Comment;
    }

    #region Event Handling
    private EventHandler _propertyChanged;
    event EventHandler ICondition.PropertyChanged
    {
      add { _propertyChanged += value; }
      remove { _propertyChanged -= value; }
    }
    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
      return new KeywordListQuotationCommentIconCondition();
    }
    #endregion
  }

  /// <summary>
  /// Matches items whose quotation type is Summary, independent of whether a reference is set.
  /// </summary>
  internal class KeywordListQuotationSummaryIconCondition : ICondition, ICloneable
  {
    public bool Matches(object value, IConditionContextProvider contextProvider)
    {
      if (value == null || value == DBNull.Value) return false;
      if (contextProvider == null || contextProvider.Context == null) return false;

      var gridCell = contextProvider.Context as UltraGridCell;

      if (gridCell == null) return false;

      var knowledgeItem = UltraGridUtility.GetSourceItem<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>(gridCell.Row);

      return knowledgeItem.QuotationType == QuotationType.Summary;
    }

    #region Event Handling
    private EventHandler _propertyChanged;
    event EventHandler ICondition.PropertyChanged
    {
      add { _propertyChanged += value; }
      remove { _propertyChanged -= value; }
    }
    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
      return new KeywordListQuotationSummaryIconCondition();
    }
    #endregion
  }

  /// <summary>
  /// Matches items whose quotation type is IndirectQuotation.
  /// </summary>
  internal class KeywordListQuotationIndirectIconCondition : ICondition, ICloneable
  {
    public bool Matches(object value, IConditionContextProvider contextProvider)
    {
      if (value == null || value == DBNull.Value) return false;
      if (contextProvider == null || contextProvider.Context == null) return false;

      var gridCell = contextProvider.Context as UltraGridCell;

      if (gridCell == null) return false;

      var knowledgeItem = UltraGridUtility.GetSourceItem<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>(gridCell.Row);

      return knowledgeItem.QuotationType == QuotationType.IndirectQuotation;
    }

    #region Event Handling
    private EventHandler _propertyChanged;
    event EventHandler ICondition.PropertyChanged
    {
      add { _propertyChanged += value; }
      remove { _propertyChanged -= value; }
    }
    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
      return new KeywordListQuotationIndirectIconCondition();
    }
    #endregion
  }

  /// <summary>
  /// Matches items whose quotation type is DirectQuotation.
  /// </summary>
  internal class KeywordListQuotationDirectIconCondition : ICondition, ICloneable
  {
    public bool Matches(object value, IConditionContextProvider contextProvider)
    {
      if (value == null || value == DBNull.Value) return false;
      if (contextProvider == null || contextProvider.Context == null) return false;

      var gridCell = contextProvider.Context as UltraGridCell;

      if (gridCell == null) return false;

      var knowledgeItem = UltraGridUtility.GetSourceItem<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>(gridCell.Row);

      return knowledgeItem.QuotationType == QuotationType.DirectQuotation;
    }

    #region Event Handling
    private EventHandler _propertyChanged;
    event EventHandler ICondition.PropertyChanged
    {
      add { _propertyChanged += value; }
      remove { _propertyChanged -= value; }
    }
    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
      return new KeywordListQuotationDirectIconCondition();
    }
    #endregion
  }
}
