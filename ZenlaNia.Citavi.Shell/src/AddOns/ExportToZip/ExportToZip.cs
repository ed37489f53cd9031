/*
 * Backs a reference grid with two classes. ReferenceNavigationGridDisplayItem wraps one Reference
 * and builds the text for each column. Where the project shell's navigation grid filter covers a
 * column and reports a match, that filter's value wins; otherwise the text comes from the
 * reference's fields, with "–" for empty. ReferenceTableDisplayCollection is a BindingList of
 * ReferenceTableDisplayItem that mirrors a NotificationCollection<Reference>. It rebuilds itself
 * on Refresh, turning one reference into several rows when the grid is grouped by fan-out columns.
 * It follows source change events to add, remove or re-notify rows, hides non-matching rows as the
 * grid initializes them, and disposes itself when the grid is disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Controls;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using UltraGrid = ZenlaNia.Controls.UltraGrid;
namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	#region ExportToZip
    /// <summary>
    /// Exposes one Reference as grid column values; Reference must be set before any getter runs,
    /// since each getter dereferences it and its Project.
    /// </summary>
    internal class ReferenceNavigationGridDisplayItem : IBindingCollectionWrapperItem<Reference>, IDisplayItem<Reference>
    {
        #region Properties		

        /// <summary>
        /// Tries the filter value first, then authors, then editors, then organizations. The first
        /// non-empty list present on the reference type wins, and only its first 10 names are kept,
        /// joined by "; ".
        /// </summary>
        public string AuthorsOrEditors
        {
            get
            {
                var projectShell = ProjectShell.GetShell(Reference.Project);
                // The filter is asked only when it claims this column; without a match the code
                // falls through to the plain field text below.
                if (projectShell.NavigationGridItemFilter != null && projectShell.NavigationGridItemFilter.Filters(ReferenceNavigationGridDisplayItemColumn.AuthorsOrEditorsOrOrganizations))
                {
                    bool match;
                    var result = projectShell.NavigationGridItemFilter.GetValue(Reference, ReferenceNavigationGridDisplayItemColumn.AuthorsOrEditorsOrOrganizations, out match);
                    if (match) return result;
                }

                if (Reference.HasCoreField(ReferenceTypeCoreFieldId.Authors) && Reference.Authors.Any())
                {
                    return Reference.Authors.Take(10).ToString("; ");
                }
                else if (Reference.HasCoreField(ReferenceTypeCoreFieldId.Editors) && Reference.Editors.Any())
                {
                    // One editor gets the Strings.Ed suffix and two or more get Strings.Eds, both
                    // in parentheses; for example two editors give "A; B (" + Strings.Eds + ")".
                    if (Reference.Editors.Count == 1)
                        return Reference.Editors + " (" + Strings.Ed + ")";
                    return Reference.Editors.Take(10).ToString("; ") + " (" + Strings.Eds + ")";
                }
                else if (Reference.HasCoreField(ReferenceTypeCoreFieldId.Organizations) && 
                    Reference.Organizations.Any())
                {
                    return Reference.Organizations.Take(10).ToString("; ");
                }
                // Reached when none of the three lists is both present on the type and non-empty.
                return "–";
            }
        }

        /// <summary>
        /// Filter value if matched, else the reference's BibTeX key, with "–" in place of a null or
        /// empty key.
        /// </summary>
        public string BibTeXKey
        {
            get
            {
                var projectShell = ProjectShell.GetShell(Reference.Project);
                if (projectShell.NavigationGridItemFilter != null && projectShell.NavigationGridItemFilter.Filters(ReferenceNavigationGridDisplayItemColumn.BibTeXKey))
                {
                    bool match;
                    var result = projectShell.NavigationGridItemFilter.GetValue(Reference, ReferenceNavigationGridDisplayItemColumn.BibTeXKey, out match);
                    if (match) return result;
                }

                if (string.IsNullOrEmpty(Reference.BibTeXKey)) return "–";
                return Reference.BibTeXKey;
            }
        }

        /// <summary>
        /// Same pattern as BibTeXKey: filter value if matched, else the citation key, or "–" when
        /// it is null or empty.
        /// </summary>
        public string CitationKey
        {
            get
            {
                var projectShell = ProjectShell.GetShell(Reference.Project);
                if (projectShell.NavigationGridItemFilter != null && projectShell.NavigationGridItemFilter.Filters(ReferenceNavigationGridDisplayItemColumn.CitationKey))
                {
                    bool match;
                    var result = projectShell.NavigationGridItemFilter.GetValue(Reference, ReferenceNavigationGridDisplayItemColumn.CitationKey, out match);
                    if (match) return result;
                }

                if (string.IsNullOrEmpty(Reference.CitationKey)) return "–";
                return Reference.CitationKey;
            }
        }

        public bool HasAttachment
        {
            get { return ReferenceUtility.HasAttachment(Reference); }
        }

        /// <summary>
        /// Maps the two label booleans to flags: Label1 alone gives Label1, both give Label1 |
        /// Label2, neither gives None.
        /// </summary>
        public LabelState LabelState
        {
            get
            {
                LabelState retVal = LabelState.None;
                if (Reference.HasLabel1) retVal |= LabelState.Label1;
                if (Reference.HasLabel2) retVal |= LabelState.Label2;
                return retVal;
            }
            // Writes both booleans on every set, so assigning Label2 alone clears Label1.
            set
            {
                Reference.HasLabel1 = ((value & LabelState.Label1) == LabelState.Label1);
                Reference.HasLabel2 = ((value & LabelState.Label2) == LabelState.Label2);
            }
        }

        /// <summary>
        /// Single backing value shared by both explicit SourceItem implementations below.
        /// </summary>
        internal Reference Reference { get; set; }

        /// <summary>
        /// After a filter miss, builds "title. subtitle", using the tagged variants only when the
        /// property has formats and the tagged text really contains tags.
        /// </summary>
        public string Title
        {
            get
            {
                var projectShell = ProjectShell.GetShell(Reference.Project);
                if (projectShell.NavigationGridItemFilter != null && projectShell.NavigationGridItemFilter.Filters(ReferenceNavigationGridDisplayItemColumn.Title))
                {
                    bool match;
                    var result = projectShell.NavigationGridItemFilter.GetValue(Reference, ReferenceNavigationGridDisplayItemColumn.Title, out match);
                    if (match) return result;
                }
                string firstPart = Reference.HasFormatsForProperty(ReferencePropertyDescriptor.Title) && TaggedTextUtility.HasTags(Reference.TitleTagged) ? Reference.TitleTagged : Reference.Title;
                string secondPart = Reference.HasFormatsForProperty(ReferencePropertyDescriptor.Subtitle) && TaggedTextUtility.HasTags(Reference.SubtitleTagged) ? Reference.SubtitleTagged : Reference.Subtitle;
                // With one part empty the other is returned alone; with both empty the result is
                // "–".
                if (string.IsNullOrEmpty(firstPart))
                {
                    if (string.IsNullOrEmpty(secondPart)) return "–";
                    return secondPart;
                }
                if (string.IsNullOrEmpty(secondPart)) return firstPart;
                // The punctuation check reads the last character of the plain Title, not
                // firstPart. "Why?" + "Sub" gives "Why? Sub", while "Intro" + "Sub" gives "Intro.
                // Sub".
                switch (Reference.Title[Reference.Title.Length - 1])
                {
                    case '!':
                    case '?':
                    case '.':
                    case ',':
                    case ';':
                    case ':':
                        return firstPart + " " + secondPart;
                    default:
                        return firstPart + ". " + secondPart;
                }
            }
        }

        /// <summary>
        /// After a filter miss, yields "&lt;year&gt; – &lt;localized type name&gt;", or just the
        /// type name when YearResolved is null or empty.
        /// </summary>
        public string YearAndReferenceType
        {
            get
            {
                var projectShell = ProjectShell.GetShell(Reference.Project);
                if (projectShell.NavigationGridItemFilter != null && projectShell.NavigationGridItemFilter.Filters(ReferenceNavigationGridDisplayItemColumn.YearAndReferenceType))
                {
                    bool match;
                    var result = projectShell.NavigationGridItemFilter.GetValue(Reference, ReferenceNavigationGridDisplayItemColumn.YearAndReferenceType, out match);
                    if (match) return result;
                }

                return string.IsNullOrEmpty(Reference.YearResolved) ? Reference.ReferenceType.NameLocalized : Reference.YearResolved + " – " + Reference.ReferenceType.NameLocalized;
            }
        }

        /// <summary>
        /// The binding wrapper may both read and replace the wrapped reference; the display-item
        /// view below is read-only.
        /// </summary>
        Reference IBindingCollectionWrapperItem<Reference>.SourceItem
        {
            get { return Reference; }
            set { Reference = value; }
        }

        Reference IDisplayItem<Reference>.SourceItem
        {
            get { return Reference; }
        }

        #endregion 
    }

    /// <summary>
    /// Each item wraps one reference and may carry fan-out indices; several items can share a
    /// reference when the grid groups by a fan-out column.
    /// </summary>
    internal class ReferenceTableDisplayCollection : BindingList<ReferenceTableDisplayItem>, IDisposable
    {
        #region Constructors

        /// <summary>
        /// _grid must be set before Refresh(false), which reads the grid's sorted columns; the
        /// first fill raises no reset, and the source is subscribed only after it.
        /// </summary>
        internal ReferenceTableDisplayCollection(UltraGrid grid, NotificationCollection<Reference> references, IBindingCollectionFilter<Reference> filter = null)
        {
            _filter = filter;
            _grid = grid;
            ObserveGrid(true);
            _sourceCollection = references;
            Refresh(false);
            ObserveSourceCollection(true);
        }

        #endregion

        #region Fields

    /// <summary>
    /// Its group-by columns decide fan-out in Refresh, and its InitializeRow and Disposed events
    /// are observed until disposal.
    /// </summary>
    private UltraGrid _grid;

        private NotificationCollection<Reference> _sourceCollection;
        private IBindingCollectionFilter<Reference> _filter;

        #endregion

        #region Properties

        /// <summary>
        /// Assigning the same instance does nothing; any other value rebuilds the list with a
        /// reset.
        /// </summary>
        public IBindingCollectionFilter<Reference> Filter
        {
            get { return _filter; }
            set
            {
                if (value == _filter) return;
                _filter = value;
                Refresh();
            }
        }

        /// <summary>
        /// True whenever the item count differs from the source count; 3 references where one fans
        /// out into 2 rows give 4 items, so true.
        /// </summary>
        public bool IsFannedOut
        {
            get { return !(Count == _sourceCollection.Count); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Recursive step of the Cartesian product over the dimensions in setListNEW. Each level
        /// appends (property, j) to the indices inherited from the previous levels, and the last
        /// level emits one item with all indices set. Multiplicities 2 and 3 yield 6 items, (0,0)
        /// through (1,2).
        /// </summary>
        private void AddCartesianProduct_RefreshGroupBy(Reference reference, List<KeyValuePair<FanOutProperty, int>> setListNEW, List<KeyValuePair<FanOutProperty, int>> previousDimensionList, int dimensionCounter)
        {
            var dimensionCounterTMP = new List<KeyValuePair<FanOutProperty, int>>();
            for (int j = 0; j < setListNEW[dimensionCounter].Value; j++)
            {
                // The list is cleared and reused for each j; this is sound because the recursive
                // call copies it with AddRange before the next iteration clears it.
                dimensionCounterTMP.Clear();
                dimensionCounterTMP.AddRange(previousDimensionList);
                dimensionCounterTMP.Add(new KeyValuePair<FanOutProperty, int>(setListNEW[dimensionCounter].Key, j));
                if (dimensionCounter == setListNEW.Count - 1)
                {
                    var referenceTableDisplayItem = new ReferenceTableDisplayItem(reference);
                    foreach (var collection in dimensionCounterTMP)
                    {
                        referenceTableDisplayItem.SetGroupByFanOutListIndexNEW(collection.Key, collection.Value);
                    }
                    Add(referenceTableDisplayItem);
                }
                else
                {
                    AddCartesianProduct_RefreshGroupBy(reference, setListNEW, dimensionCounterTMP, dimensionCounter + 1);
                }
            }
        }

        /// <summary>
        /// Undoes the Observe(true) from InsertItem for every item before the base class drops
        /// them.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var reference in this) reference.Observe(false);
            base.ClearItems();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Events stay switched off so that clearing does not notify the grid, and they are never
        /// switched back on. The unsubscribes let the source collection and grid stop referencing
        /// this list.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                RaiseListChangedEvents = false;
                Clear();
                ObserveSourceCollection(false);
                ObserveGrid(false);
                _filter = null;
            }
        }

        /// <summary>
        /// Linear scan that returns a lazy sequence, so it reflects the list at enumeration time;
        /// one reference may yield several fanned-out items.
        /// </summary>
        public IEnumerable<ReferenceTableDisplayItem> GetDisplayItemsFromReference(Reference reference)
        {
            return this.Where(displayItem => displayItem.Reference == reference);
        }

        /// <summary>
        /// Collection&lt;T&gt;.Add routes through InsertItem, so every added item is observed here
        /// before insertion.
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
                _grid.Disposed += Grid_Disposed;
                _grid.InitializeRow += Grid_InitializeRow;
            }
            else
            {
                _grid.Disposed -= Grid_Disposed;
                _grid.InitializeRow -= Grid_InitializeRow;
            }
        }
        
        /// <summary>
        /// Filters ItemChanged notifications. Non-ItemChanged events, events without an index and
        /// events without a property descriptor pass through. A change to an unsorted property
        /// passes unless its name starts with "GroupBy", which is dropped. A change to a sorted or
        /// grouped column repositions the row with RefreshSortPosition instead of notifying.
        /// </summary>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.ItemChanged || e.NewIndex == -1)
            {
                base.OnListChanged(e);
            }
            else if (e.PropertyDescriptor == null)
            {
                base.OnListChanged(e);
            }
            else if (!_grid.DisplayLayout.Bands[0].SortedColumns.Exists(e.PropertyDescriptor.Name))
            {
                if (!e.PropertyDescriptor.Name.StartsWith("GroupBy", StringComparison.Ordinal))
                    base.OnListChanged(e);
            }
            else
            {
                var row = _grid.Rows.GetRowWithListIndex(e.NewIndex);
                // No grid row for the list index means nothing is repositioned and nothing is
                // raised.
                if (row == null) return;
                row.RefreshSortPosition();
            }
        }

        /// <summary>
        /// Public entry point that rebuilds the list and always raises a reset.
        /// </summary>
        public void Refresh()
        {
            Refresh(true);
        }
        
        /// <summary>
        /// Rebuilds every item from the source with list-change events off, restoring them in
        /// finally even if the rebuild throws. Three cases follow: no fan-out grouping, one fan-out
        /// group-by column, or several.
        /// </summary>
        internal void Refresh(bool raiseReset)
        {
            try
            {
                RaiseListChangedEvents = false;
                var groupByFanOutProperties = new List<string>();
                // Scans sorted columns only until the first non-group-by column, so only the
                // leading run of group-by columns counts, and of those only fan-out keys are kept.
                foreach (UltraGridColumn column in _grid.DisplayLayout.Bands[0].SortedColumns)
                {
                    if (column.IsGroupByColumn)
                    {
                        if (ReferenceTableDisplayItem.IsGroupByFanOutKey(column.Key))
                            groupByFanOutProperties.Add(column.Key);
                    }
                    else
                    {
                        break;
                    }
                }
                Clear();

                if (!groupByFanOutProperties.Any())
                {
                    foreach (Reference reference in _sourceCollection)
                    {
                        var referenceTableDisplayItem = new ReferenceTableDisplayItem(reference);
                        Add(referenceTableDisplayItem);
                    }
                }
                else if (groupByFanOutProperties.Count == 1)
                {
                    foreach (Reference reference in _sourceCollection)
                    {
                        var fanOutProperty = ReferenceTableDisplayItem.GetGroupByFanOutPropertyDescriptorNEW(groupByFanOutProperties[0]);
                        var referenceTableDisplayItem = new ReferenceTableDisplayItem(reference);
                        // This item only supplies the multiplicity and is never added; the rows
                        // added below are new instances.
                        var multiplicity = referenceTableDisplayItem.GetGroupByFanOutPropertyMultiplicity(fanOutProperty);
                        
                        // A multiplicity of 2 gives two rows with index 0 and 1; 0 or 1 gives one
                        // plain row with no index set.
                        if (multiplicity > 1)
                        {
                            for (int i = 0; i < multiplicity; i++)
                            {
                                var referenceTableDisplayItemFanOut = new ReferenceTableDisplayItem(reference);
                                referenceTableDisplayItemFanOut.SetGroupByFanOutListIndexNEW(fanOutProperty, i);
                                Add(referenceTableDisplayItemFanOut);
                            }
                        }
                        else
                        {
                            var referenceTableDisplayItemSingle = new ReferenceTableDisplayItem(reference);
                            Add(referenceTableDisplayItemSingle);
                        }
                    }
                }
                else
                {
                    foreach (Reference reference in _sourceCollection)
                    {
                        var setListNEW = new List<KeyValuePair<FanOutProperty, int>>();
                        var referenceTableDisplayItem = new ReferenceTableDisplayItem(reference);
                        // Only dimensions with multiplicity above 1 are kept, so a reference with
                        // one author and three keywords has a single dimension here.
                        foreach (var groupByFanOutProperty in groupByFanOutProperties)
                        {
                            var fanOutProperty = ReferenceTableDisplayItem.GetGroupByFanOutPropertyDescriptorNEW(groupByFanOutProperty);
                            var multiplicityTmp = referenceTableDisplayItem.GetGroupByFanOutPropertyMultiplicity(fanOutProperty);
                            
                            if (multiplicityTmp > 1)
                            {
                                setListNEW.Add(new KeyValuePair<FanOutProperty, int>(fanOutProperty, multiplicityTmp));
                            }
                        }
                        
                        // Zero kept dimensions give one plain row, one gives a row per index, and
                        // two or more go through the recursive Cartesian product.
                        if (!setListNEW.Any())
                        {
                            var referenceTableDisplayItemFanOut = new ReferenceTableDisplayItem(reference);
                            Add(referenceTableDisplayItemFanOut);
                        }
                        else if (setListNEW.Count == 1)
                        {
                            for (int i = 0; i < setListNEW[0].Value; i++)
                            {
                                var referenceTableDisplayItemFanOut = new ReferenceTableDisplayItem(reference);
                                referenceTableDisplayItemFanOut.SetGroupByFanOutListIndexNEW(setListNEW[0].Key, i);
                                Add(referenceTableDisplayItemFanOut);
                            }
                        }
                        else
                        {
                            AddCartesianProduct_RefreshGroupBy(reference, setListNEW, new List<KeyValuePair<FanOutProperty, int>>(), 0);
                        }
                    }
                }
            }
            finally
            {
                RaiseListChangedEvents = true;
            }

            // A single ResetBindings after the silent rebuild lets the grid reload once, and the
            // active row is then marked selected again.
            if (raiseReset)
            {
                ResetBindings();
                if (_grid.ActiveRow != null) _grid.ActiveRow.Selected = true;
            }
        }

        /// <summary>
        /// Counterpart of InsertItem: the item stops being observed before it leaves the list.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            Items[index].Observe(false);
            base.RemoveItem(index);
        }
        
        /// <summary>
        /// Keeps the list in step with the source. Added references each get one plain row, even
        /// while grouping would fan them out.
        /// </summary>
        private void SourceCollection_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
        {
            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                    if (!e.HasRecords) return;
                    // doBatch is true when the grid is already updating or only one record
                    // arrived; BeginUpdate/EndUpdate wrap the work only when it is false.
                    bool doBatch = _grid.IsUpdating || e.Records.Count() == 1;
                    try
                    {
                        if (!doBatch)
                            _grid.BeginUpdate();
                        foreach (var record in e.Records)
                        {
                            Add(new ReferenceTableDisplayItem(record.Item));
                        }
                    }
                    finally
                    {
                        if (!doBatch)
                            _grid.EndUpdate();
                    }
                    break;
                case CollectionChangeType.Remove:
                    if (!e.HasRecords) return;
                    bool doBatch1 = _grid.IsUpdating || e.Records.Count() == 1;
                    try
                    {
                        if (!doBatch1)
                            _grid.BeginUpdate();
                        // All matching items, fanned-out copies included, are collected into a
                        // list first, because GetDisplayItemsFromReference is lazy and removing
                        // while enumerating it would change the list mid-enumeration.
                        var referenceTableDisplayItems = new List<ReferenceTableDisplayItem>();
                        foreach (var record in e.Records)
                        {
                            referenceTableDisplayItems.AddRange(GetDisplayItemsFromReference(record.Item));
                        }
                        foreach (var referenceTableDisplayItem in referenceTableDisplayItems)
                            Remove(referenceTableDisplayItem);
                    }
                    finally
                    {
                        if (!doBatch1)
                            _grid.EndUpdate();
                    }
                    break;

                case CollectionChangeType.PropertyChange:
                    // Only changes whose first trigger property is Locations are forwarded, and
                    // only as a HasAttachment notification to every row of each affected
                    // reference.
                    if (e.HasRecords && e.FirstRecordTriggerProperty == ReferencePropertyDescriptor.Locations)
                    {
                        // update on attachment/link changes
                        foreach (var record in e.Records)
                        {
                            foreach (var display in GetDisplayItemsFromReference(record.Item))
                            {
                                display.OnPropertyChanged("HasAttachment");
                            }
                        }
                    }
                    break;
                // A source reset rebuilds everything and raises a reset on this list.
                case CollectionChangeType.Reset:
                    Refresh();
                    break;
            }
        }

        

        /// <summary>
        /// Hides rows whose reference fails a non-empty filter; with a null or empty filter the
        /// row's Hidden flag is left as it is.
        /// </summary>
        private void Grid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (_filter == null || _filter.IsEmpty) return;
            var source = e.Row.GetSourceItem<Reference, ReferenceTableDisplayItem>();
            e.Row.Hidden = !_filter.IsMatch(source, false);
        }

        /// <summary>
        /// Ties this list's lifetime to the grid, so disposing the grid also unsubscribes from the
        /// source collection.
        /// </summary>
        private void Grid_Disposed(object sender, EventArgs e)
        {
            Dispose();
        }
        #endregion
    }
	#endregion ExportToZip
}
