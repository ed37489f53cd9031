using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using UltraGrid = ZenlaNia.Controls.UltraGrid;

#nullable enable

namespace ZenlaNia.Citavi.Shell
{
    internal class ReferenceTableDisplayCollection : BindingList<ReferenceTableDisplayItem>, IDisposable
    {
        #region Constructors

        private UltraGrid _grid;
        private NotificationCollection<Reference> _sourceCollection;
        private IBindingCollectionFilter<Reference> _filter;
        /// <summary>
        /// This class wraps a NotificationCollection (our custom observable collection) of References (our main entity).
        /// The purpose is to 'snapshot' the references into a new collection which wraps the reference with our display item.
        /// The display items (<see cref="ReferenceTableDisplayItem"/>) sit between the UI and the core entity, and contain
        /// before we load the entity into memory all grouping columns. This also allows us to support the duplication of
        /// the references per grouping dimension (see <see cref="Refresh()"/> for more information).
        /// Finally, we also hook events on the grid and the collection to filter and refresh items, when the user interacts
        /// with the grid and to refresh items to the grid when the source collection changes.
        /// </summary>
        internal ReferenceTableDisplayCollection(UltraGrid grid, NotificationCollection<Reference> references, IBindingCollectionFilter<Reference> filter = null)
        {
            _filter = filter;
            _grid = grid;
            // The grid is hooked before the first fill so that rows built from the initial binding
            // pass through the filter.
            ObserveGrid(true);
            _sourceCollection = references;

            // No reset is raised while the list is being built in the constructor.
            Refresh(false);

            // The source is observed only after the first snapshot exists, so change events never
            // reach a half-built list.
            ObserveSourceCollection(true);
        }
        #endregion Constructors

        #region Properties

        public IBindingCollectionFilter<Reference>? Filter
        {
            get => _filter;
            set
            {
                // Setting the same filter instance again does not rebuild the list.
                if (value == _filter) return;
                _filter = value;
                Refresh();
            }
        }
        /// <summary>
        /// Refresh and Add create at least one item per reference, so the counts differ only when
        /// some reference has more than one row.
        /// </summary>
        public bool IsFannedOut => Count != _sourceCollection.Count;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds one display item for every combination of indexes across the fanned-out
        /// dimensions. For example, multiplicities 2 and 3 give 2 × 3 = 6 items, with index pairs
        /// (0,0) through (1,2). The recursion depth equals the number of dimensions, and each level
        /// adds one index to the combination.
        /// </summary>
        private void AddCartesianProduct_RefreshGroupBy(Reference reference, List<KeyValuePair<FanOutProperty, int>> setListNEW, List<KeyValuePair<FanOutProperty, int>> previousDimensionList, int dimensionCounter)
        {
            // Make a new temporary List, thus each function call will have its own data structure in the Stack-memory. A pointer is passed to the next function call.
            List<KeyValuePair<FanOutProperty, int>> tempSet = new List<KeyValuePair<FanOutProperty, int>>();

            // Each dimension in setListNEW has a multiplicity above 1, so this loop always runs at
            // least twice.
            for (int i = 0; i < setListNEW[dimensionCounter].Value; i++)
            {
                // The list is reused for every index i, so it is rebuilt from the prefix each
                // time. Callers below have already finished with it before the next clear.
                tempSet.Clear();

                // Merge the given dimensions together
                tempSet.AddRange(previousDimensionList);
                tempSet.Add(new KeyValuePair<FanOutProperty, int>(setListNEW[dimensionCounter].Key, i));

                if (dimensionCounter == setListNEW.Count - 1) // last dimension reached
                {
                    var newItem = new ReferenceTableDisplayItem(reference);

                    // final: set the actual groupings to new display item
                    foreach (KeyValuePair<FanOutProperty, int> item in tempSet)
                    {
                        newItem.SetGroupByFanOutListIndexNEW(item.Key, item.Value);
                    }

                    Add(newItem);
                }
                else
                {
                    // Pass over the current 'tempSet' variable to the next function call. Remember that creates a new tempSet variable each function call in Stack-memory.
                    this.AddCartesianProduct_RefreshGroupBy(reference, setListNEW, tempSet, dimensionCounter + 1);
                }
            }
        }

        /// <summary>
        /// Items are unhooked before base.ClearItems drops them. This mirrors the Observe(true) in
        /// InsertItem.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var item in this)
                item.Observe(false);
            base.ClearItems();
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Events are switched off first so that clearing the list does not notify a grid that may
        /// already be disposing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.RaiseListChangedEvents = false;
                this.Clear();
                ObserveSourceCollection(false);
                ObserveGrid(false);
                _filter = null;
            }
        }

        public IEnumerable<ReferenceTableDisplayItem> GetDisplayItemsFromReference(Reference reference) => this.Where(displayItem => displayItem.Reference == reference);

        /// <summary>
        /// Every item is observed while it is in the list; RemoveItem and ClearItems undo this.
        /// </summary>
        protected override void InsertItem(int index, ReferenceTableDisplayItem item)
        {
            item.Observe(true);
            base.InsertItem(index, item);
        }

        private void ObserveSourceCollection(bool start)
        {
            if (start)
                _sourceCollection.CollectionChanged += SourceCollection_CollectionChanged;
            else
                _sourceCollection.CollectionChanged -= SourceCollection_CollectionChanged;
        }
        private void ObserveGrid(bool start)
        {
            if (start)
            {
                _grid.Disposed += grid_Disposed;
                _grid.InitializeRow += grid_InitializeRow;
            }
            else
            {
                _grid.Disposed -= grid_Disposed;
                _grid.InitializeRow -= grid_InitializeRow;
            }
        }
        /// <summary>
        /// Item changes on a sorted column only move that row to its new sort position, with no
        /// ListChanged event. Changes to a GroupBy property that is not sorted are dropped
        /// entirely. All other changes pass through unchanged.
        /// </summary>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.ItemChanged || e.NewIndex == -1)
            {
                base.OnListChanged(e);
                return;
            }

            if (e.PropertyDescriptor == null)
            {
                base.OnListChanged(e);
                return;
            }

            // Property is not a sorted column: pass to base unless it is a GroupBy property.
            if (!_grid.DisplayLayout.Bands[0].SortedColumns.Exists(e.PropertyDescriptor.Name))
            {
                if (!e.PropertyDescriptor.Name.StartsWith("GroupBy", StringComparison.Ordinal))
                    base.OnListChanged(e);
                return;
            }

            var row = _grid.Rows.GetRowWithListIndex(e.NewIndex);
            // The changed item may have no row in the grid yet, in which case there is nothing to
            // reposition.
            if (row == null)
                return;

            row.RefreshSortPosition();
        }

        /// <summary>
        /// Rebuilds the display collection by enumerating the source references. When grouping is active on specific
        /// columns, each grouped value is stored in the corresponding <see cref="ReferenceTableDisplayItem"/>, and the
        /// grid decides which ones to show. In cases where one reference carries multiple values in a grouped property
        /// (e.g., multiple locations or institutions), this method fans out the reference into several display items —
        /// one per grouping value — so each value gets its own row. This allows the grid to show a reference multiple
        /// times under each of its group headings. The fan-out is limited to the currently active grouping dimensions,
        /// which are collected from the grid's sorted grouped columns. After the list is rebuilt, the grid's bindings
        /// are reset and the active row is selected again.
        /// </summary>
        public void Refresh() => Refresh(true);
        /// <summary>
        /// Events stay off while rebuilding, so the grid sees a single reset at the end rather than
        /// one event per added item.
        /// </summary>
        internal void Refresh(bool raiseReset)
        {
            try
            {
                RaiseListChangedEvents = false;
                // fanout consists of a set of multiple dimensions, each dimension can have 0 (no fanout), 1 (fanout for this dimension) or more occurrences (cartesian product of dimensions).
                // a dimension is a grouped FanOut column.
                // if there are more than 1 dimensions (a set) in this fanout set, then calculate the carthesian product.
                var dimensions = new List<string>();
                // Only the leading group-by columns count as dimensions. Group-by columns always
                // come first in SortedColumns, so the first plain sort column ends the scan.
                foreach (UltraGridColumn ultraGridColumn in _grid.DisplayLayout.Bands[0].SortedColumns)
                {
                    if (ultraGridColumn.IsGroupByColumn)
                    {
                        if (ReferenceTableDisplayItem.IsGroupByFanOutKey(ultraGridColumn.Key))
                            dimensions.Add(ultraGridColumn.Key);
                    }
                    else
                        break; // we stop reading sortedcolumns when we first come accross a non-Grouped column (as our FanOut columns all occur at the begining of the layout, because we can only fan out on grouped columns)
                }


                Clear();// with 'RaiseListChangedEvents = false', the grid does not repaint each time a Reference is added. note that 'ResetBindings()' is used to manually update the grid.

                // no fanout
                if (!dimensions.Any()) // if 'dimensions' doesn't contain any dimensions, then there is no fanout -> just wrap all references.
                {
                    foreach (var reference in _sourceCollection)
                    {
                        var newItem = new ReferenceTableDisplayItem(reference);
                        Add(newItem);
                    }
                }
                // single dimensional fanout
                else if (dimensions.Count == 1) // exactly one dimension (so just wrap and recognize the multiplicities)
                {
                    foreach (var reference in _sourceCollection)
                    {
                        // One dimension with multiplicity 3 gives three items, with indexes 0, 1
                        // and 2.
                        var fanoutProperty = ReferenceTableDisplayItem.GetGroupByFanOutPropertyDescriptorNEW(dimensions[0]);
                        var newItem = new ReferenceTableDisplayItem(reference);
                        var multiplicity = newItem.GetGroupByFanOutPropertyMultiplicity(fanoutProperty);

                        // single dimensional fanout with more than 1
                        if (multiplicity > 1)
                        {
                            for (int i = 0; i < multiplicity; i++)
                            {
                                var item = new ReferenceTableDisplayItem(reference);
                                item.SetGroupByFanOutListIndexNEW(fanoutProperty, i);
                                Add(item);
                            }
                        }
                        // single dimensional fanout with 1 or less
                        else
                        {
                            var item = new ReferenceTableDisplayItem(reference);
                            Add(item);
                        }
                    }
                }
                // multi-dimensional fanout
                else
                {
                    foreach (var reference in _sourceCollection)
                    {
                        var setUpdatedWithMultiplicitites = new List<KeyValuePair<FanOutProperty, int>>();

                        var newItem = new ReferenceTableDisplayItem(reference);
                        foreach (var dimension in dimensions)
                        {
                            var fanoutProperty = ReferenceTableDisplayItem.GetGroupByFanOutPropertyDescriptorNEW(dimension);
                            var multiplicity = newItem.GetGroupByFanOutPropertyMultiplicity(fanoutProperty);

                            // Eval: FanOut the fanout-dimension if there are more than 1 occurrences
                            if (multiplicity > 1)
                            {
                                setUpdatedWithMultiplicitites.Add(new KeyValuePair<FanOutProperty, int>(fanoutProperty, multiplicity));
                            }
                        }

                        if (!setUpdatedWithMultiplicitites.Any()) // Eval: no fanout occurred (just wrap reference around newItem and add)
                        {
                            var item = new ReferenceTableDisplayItem(reference);
                            Add(item);
                        }
                        else if (setUpdatedWithMultiplicitites.Count == 1) // Eval: fanout
                        {
                            // Eval: reference is multiplied N times where N is the number of occurrences of the only fanned-out dimension.
                            for (int i = 0; i < setUpdatedWithMultiplicitites[0].Value; i++)
                            {
                                var item = new ReferenceTableDisplayItem(reference);
                                item.SetGroupByFanOutListIndexNEW(setUpdatedWithMultiplicitites[0].Key, i);
                                Add(item);
                            }
                        }
                        else // multi-dimensional fanout happens
                        {
                            AddCartesianProduct_RefreshGroupBy(reference, setUpdatedWithMultiplicitites, new List<KeyValuePair<FanOutProperty, int>>(), 0);
                        }
                    }
                }

            }
            finally
            {
                // This is restored in finally so that a failed rebuild does not leave the list
                // permanently silent.
                RaiseListChangedEvents = true;
            }

            // The constructor passes false here.
            if (raiseReset)
            {
                ResetBindings();
                // The active row's selection is set again after ResetBindings.
                if (_grid.ActiveRow != null)
                    _grid.ActiveRow.Selected = true;
            }
            // after RaiseListChangedEvents = false; and 'Add()', a change event isn't recognized.
        }

        protected override void RemoveItem(int index)
        {
            // The item is unhooked while it is still reachable by index.
            Items[index].Observe(false);
            base.RemoveItem(index);
        }

        private void SourceCollection_CollectionChanged(object sender, Collections.CollectionChangedEventArgs<Reference> e)
        {
            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:// This block runs every time a new entry in the reference list is made. See 'Collection.AddRange()' is used to add mulitple items and raise one change event.
                    if (!e.HasRecords)
                        return;

                    // Grid updates are batched only for more than one record and only when no
                    // outer update is already running, so BeginUpdate and EndUpdate are never
                    // nested from here.
                    bool doNotBatchUpdate = _grid.IsUpdating || e.Records.Count() == 1;
                    try
                    {
                        if (!doNotBatchUpdate)
                            _grid.BeginUpdate();
                        foreach (var record in e.Records)
                        {
                            // Added references get one unindexed item each. They are fanned out
                            // only on the next Refresh, so IsFannedOut can change after that.
                            Add(new ReferenceTableDisplayItem(record.Item));
                        }

                    }
                    finally
                    {
                        if (!doNotBatchUpdate)
                            _grid.EndUpdate();
                    }
                    break;
                case CollectionChangeType.Remove:
                    if (!e.HasRecords)
                        return;

                    bool doNotBatchUpdateRemove = _grid.IsUpdating || e.Records.Count() == 1;
                    try
                    {
                        if (!doNotBatchUpdateRemove)
                            _grid.BeginUpdate();
                        // Matches are collected first, because removing while still enumerating
                        // this list through Where would change the list being enumerated.
                        var items = new List<ReferenceTableDisplayItem>();
                        foreach (var record in e.Records)
                        {
                            // A fanned-out reference contributes all of its items, so every row of
                            // that reference is removed.
                            items.AddRange(this.GetDisplayItemsFromReference(record.Item));
                        }
                        foreach (var item  in items)
                            Remove(item);
                    }
                    finally
                    {
                        if (!doNotBatchUpdateRemove)
                            _grid.EndUpdate();
                    }
                    break;
                case CollectionChangeType.Update:
                    if(e.HasRecords)
                    { 
                        // Handle field "references.properties.locations", and thus also "references.absoluteshelfmark".
                        // The attachment column observes the SourceItemChanged event but does not recalculate based on it,
                        // so we must push an explicit trigger value to the tooltip. The other properties trigger their own
                        // recalculations on SourceItemChanged, but the UltraWinGrid.BeginUpdate and EndUpdate flush appears
                        // to cancel some of them. Simplest fix: check if this event is triggered by locations.
                        if (e.FirstRecordTriggerProperty == ReferencePropertyDescriptor.Locations)
                        {
                            foreach (var record in e.Records)
                            {
                                foreach (var displayItems in this.GetDisplayItemsFromReference(record.Item))
                                {
                                    displayItems.OnPropertyChanged(nameof(ReferenceTableDisplayItem.HasAttachment));
                                }
                            }
                        }
                    }
                    break;
                case CollectionChangeType.Reset:
                    // A reset of the source discards all items and rebuilds the fan-out from
                    // scratch.
                    Refresh();
                    break;
            }
        }

        private void grid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Without a filter, or with an empty one, Hidden is left as it is on the row.
            if (_filter == null || _filter.IsEmpty)
                return;

            var reference = e.Row.GetSourceItem<Reference, ReferenceTableDisplayItem>();
            // Each row is matched through its own Reference, so all fanned-out rows of one
            // reference are shown or hidden together.
            e.Row.Hidden = !_filter.IsMatch(reference, false);
        }
        /// <summary>
        /// Disposing the grid disposes this list as well, which unhooks it from the source
        /// collection.
        /// </summary>
        private void grid_Disposed(object sender, EventArgs e) => Dispose();
        #endregion Methods
    }
}
