/*
 * Holds the ordered filters of one knowledge-item filter set and keeps each filter's FilterSet
 * back-reference in step with membership. Inserting a filter claims it for the owning set, and
 * removing it releases it.
 */
using System;
using System.Linq;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell;

public class KnowledgeItemFilterCollection : NotificationCollection<KnowledgeItemFilter>
{
    #region Constructors

    internal KnowledgeItemFilterCollection(KnowledgeItemFilterSet filterSet) : base(false, true, true, true)
    {
        FilterSet = filterSet;
    }

    #endregion

    #region Properties

    public KnowledgeItemFilterSet FilterSet { get; private set; }

    #endregion

    #region Methods

    /// <summary>
    /// FilterSet.Filters is this same collection when the set built it, so this scans the
    /// collection's own filters and returns false when it is empty.
    /// </summary>
    internal bool Exists(Predicate<KnowledgeItemFilter> predicate)
    {
        foreach (var filter in FilterSet.Filters)
        {
            if (predicate(filter))
                return true;
        }
        return false;
    }

    #endregion

    #region Events

    protected override void OnAfterRemove(KnowledgeItemFilter item)
    {
        item.FilterSet = null;
        base.OnAfterRemove(item);
    }

    protected override void OnBeforeInsert(int index, KnowledgeItemFilter item)
    {
        // A filter already owned by another set is rejected with InvalidOperationException;
        // re-inserting one owned by this set is allowed.
        if (item.FilterSet != null && item.FilterSet != FilterSet)
            throw new InvalidOperationException("Cannot add a filter from a different FilterSet.");

        item.FilterSet = FilterSet;
        base.OnBeforeInsert(index, item);
    }

    #endregion
}
