/*
 * Holds the ordered filters of one reference filter set and ties each filter's FilterSet
 * back-reference to membership. Insertion assigns the owning set, and removal clears it.
 */
using System;
using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell;

public class ReferenceFilterCollection : NotificationCollection<ReferenceFilter>
{
    #region Constructors

    internal ReferenceFilterCollection(ReferenceFilterSet filterSet) : base(false, true, true, true)
    {
        FilterSet = filterSet;
    }

    #endregion

    #region Properties

    public ReferenceFilterSet FilterSet { get; private set; }

    #endregion

    #region Methods

    /// <summary>
    /// FilterSet.Filters is this same collection for the set that built it, so the scan covers this
    /// collection's own filters and an empty one gives false.
    /// </summary>
    internal bool Exists(Predicate<ReferenceFilter> predicate)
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

    protected override void OnAfterRemove(ReferenceFilter item)
    {
        item.FilterSet = null;
        base.OnAfterRemove(item);
    }

    protected override void OnBeforeInsert(int index, ReferenceFilter item)
    {
        // Moving a filter between sets requires removing it first, since removal clears its owner;
        // otherwise InvalidOperationException is thrown.
        if (item.FilterSet != null && item.FilterSet != FilterSet)
            throw new InvalidOperationException("Cannot add a filter from a different FilterSet.");

        item.FilterSet = FilterSet;
        base.OnBeforeInsert(index, item);
    }

    #endregion
}
