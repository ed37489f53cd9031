/*
 * An Infragistics condition that matches a grid cell when the filter object bound to its row has
 * Invert set. The type argument decides whether the row is read as a ReferenceFilter or as a
 * KnowledgeItemFilter.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell;

internal class FilterEditorInvertCondition<T> : ICondition, ICloneable
{
    private EventHandler _propertyChanged;
    public bool Matches(object value, IConditionContextProvider contextProvider)
    {
        if (contextProvider == null || contextProvider.Context == null)
            return false;
        // The cell's own value is ignored. A missing provider or context, or any context that is
        // not a grid cell, counts as no match.
        if (contextProvider.Context is not UltraGridCell gridCell)
            return false;

        if (typeof(T) == typeof(ReferenceFilter))
        {
            var data = UltraGridUtility.GetSourceItem<ReferenceFilter>(gridCell.Row);
            return data.Invert;
        }
        else
        {
            // Every T other than ReferenceFilter is read as a KnowledgeItemFilter.
            var data = UltraGridUtility.GetSourceItem<KnowledgeItemFilter>(gridCell.Row);
            return data.Invert;
        }
    }

    event EventHandler ICondition.PropertyChanged
    {
        add => _propertyChanged += value;
        remove => _propertyChanged -= value;
    }

    object ICloneable.Clone()
    {
        // The clone starts with no subscribed handlers.
        return new FilterEditorInvertCondition<T>();
    }
}
