/*
 * Sets up and drives the reference grid. Column visibility, editors and sort comparers come from
 * user settings, and the saved sort and group-by order is restored. Mouse handlers lock moving for
 * certain columns and choose between the general context menu and the columns menu. Filter changes
 * refresh the display. The form also hands out its commandbars and implements
 * ISupportReferenceSelection by forwarding to its own filtered and selected reference members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ColumnHeader = Infragistics.Win.UltraWinGrid.ColumnHeader;
namespace ZenlaNia.Citavi.Shell;
/// <summary>
/// Represents the reference grid form view.
/// </summary>
/// <seealso cref="ZenlaNia.Citavi.Shell.ProjectShellForm" />
/// <seealso cref="ZenlaNia.Citavi.Shell.ISupportReferenceSelection" />
public sealed partial class ReferenceGridForm : ProjectShellForm, ISupportReferenceSelection
{
    #region Private Methods

    /// <summary>
    /// Applies visibility settings from user preferences and sets column editors:
    /// hides grouping helper columns, respects visibility settings, sets
    /// custom editors (HasAttachment, Label1, Label2, Rating), and sets
    /// the CategoryGroupByRowComparer for category column grouping.
    /// </summary>
    private void ApplyColumnVisibilityAndEditors(ColumnsCollection columns)
    {
        // Group-by helper columns stay hidden whatever the settings say, while every other column
        // is shown only if its key appears in the saved column descriptors.
        foreach (var column in columns)
        {
            if (ReferenceTableDisplayItem.IsGroupByFanOutKey(column.Key) ||
                ReferenceTableDisplayItem.IsGroupByModeKey(column.Key))
            {
                column.Hidden = true;
            }
            else
            {
                column.Hidden = !Program.Settings.ReferenceGridForm.ColumnDescriptors.Contains(column.Key);
                // Only non-helper columns get the shared reference-property sort comparer.
                column.SortComparer = UltraGridCellReferencePropertyComparer.Default;
            }
        }
        // These keyed lookups expect the category, attachment, label and rating columns to exist
        // in the collection.
        columns["GroupByCategories"].GroupByComparer = new CategoryGroupByRowComparer(Project);
        columns[HasAttachmentKey].Editor = new HasAttachmentEmbeddableEditor();
        columns[HasLabel1Key].Editor = new Label1EmbeddableEditor();
        columns[HasLabel2Key].Editor = new Label2EmbeddableEditor();
        columns["Rating"].Editor = new RatingEmbeddableEditor();
    }

    /// <summary>
    /// Restores sorting and grouping state from user preferences.
    /// </summary>
    private void RestoreSortingAndGrouping(ColumnsCollection columns, ColumnDescriptorCollection columnDescriptors)
    {
        // Descriptors whose indicator is None are dropped, and the rest are ordered by SortIndex
        // so sorted columns are re-added in the saved sequence.
        var descriptors = columnDescriptors.Where(item => item.SortIndicator != ColumnSortIndicator.None)
                                           .OrderBy(item => item.SortIndex);
        // Any existing sort is removed first, so only the restored descriptors remain sorted.
        mainGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
        // Descriptors is a lazy query, so Count and ElementAtOrDefault evaluate it again on each
        // pass.
        for (var i = 0; i < descriptors.Count(); i++)
        {
            var item = descriptors.ElementAtOrDefault(i);
            if (item == null) continue;
            // Saved keys with no matching column in the current layout are skipped.
            if (columns.Exists(item.Key))
            {
                var isDescending = item.SortIndicator == ColumnSortIndicator.Descending;
                mainGrid.DisplayLayout.Bands[0].SortedColumns.Add(item.Key, isDescending, item.IsGroupByColumn);
                // The list is created on first use, and this method only ever appends group-by
                // columns to it.
                if (item.IsGroupByColumn) (_previousGroupByColumns ??= new List<UltraGridColumn>()).Add(mainGrid.DisplayLayout.Bands[0].Columns[item.Key]);
            }
        }
    }
    /// <summary>
    /// Runs on a left press before any drag starts, so the column-moving rule applies to the header
    /// about to be dragged.
    /// </summary>
    private void mainGrid_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Left)
            return;

        if (mainGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location) == null)
            return;

        // GetContext yields null when the point is not inside a column header, and the method then
        // exits.
        var headerElement = (ColumnHeader)mainGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location).GetContext(typeof(ColumnHeader));
        if (headerElement == null)
            return;

        // The attachment, two label and ID columns cannot be moved, while any other header may
        // move within its group.
        mainGrid.DisplayLayout.Override.AllowColMoving = headerElement.Column.Key.Equals(HasAttachmentKey, StringComparison.Ordinal) ||
                                                         headerElement.Column.Key.Equals(HasLabel1Key, StringComparison.Ordinal) || 
                                                         headerElement.Column.Key.Equals(HasLabel2Key, StringComparison.Ordinal) ||
                                                         headerElement.Column.Key.Equals("ID", StringComparison.Ordinal) ?
                                                         AllowColMoving.NotAllowed : AllowColMoving.WithinGroup;
    }
    /// <summary>
    /// Right-button release picks which popup to show.
    /// </summary>
    private void mainGrid_MouseUp(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Right)
            return;

        var element = mainGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
        if (element == null)
            return;

        //Disable context-menu on GroupByBox
        if (element is GroupByBoxUIElement || element.GetAncestor(typeof(GroupByBoxUIElement)) is GroupByBoxUIElement) return;

        // Disable context-menu click on empty space
        if (element is RowColRegionIntersectionUIElement) return;

        // A click on a column header opens the columns menu, and any other grid area opens the
        // general context menu at the cursor.
        if (!(element.GetContext(typeof(ColumnHeader)) is ColumnHeader)) toolbarsManager.ShowPopup("ContextMenu", this, Control.MousePosition);
        else toolbarsManager.ShowPopup(ColumnsMenuKey);
    }
    #region Event Handling
    /// <summary>
    /// When the parent form's filters change, the display collection is re-evaluated, then the
    /// status bar is updated and the form is redrawn.
    /// </summary>
    private void parentMainFormFilters_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ReferenceFilter> e)
    {
        _displayCollection.Refresh();
        UpdateStatusBar();
        Refresh();
    }

    private void statusBar_ButtonClick(object sender, PanelEventArgs e)
    {
        // Only the clear-filter panel acts, and it empties the parent form's reference filter set.
        if (e.Panel.Key == ClearFilterKey)
            _parentMainForm.ReferenceEditorFilterSet.Filters.Clear();
    }

    protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.ReferenceGridForm;

    #endregion

    /// <summary>
    /// Returns the form's commandbars.
    /// </summary>
    public ReferenceGridFormCommandbar GetCommandbar(ReferenceGridFormCommandbarId id) => id switch
    {
        ReferenceGridFormCommandbarId.Menu => new ReferenceGridFormCommandbar(toolbarsManager.Toolbars["MainMenu"]),
        ReferenceGridFormCommandbarId.Toolbar => new ReferenceGridFormCommandbar(toolbarsManager.Toolbars["Standard"]),
        _ => null
    };
    #endregion

    /// <summary>
    /// Gets the form's ToolbarsManager.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public ToolbarsManager MainToolbarsManager => toolbarsManager;

    bool ISupportReferenceSelection.HasFilter => HasFilter;

    /// <summary>
    /// Compares selected rows with top-level rows by count, so an empty grid with nothing selected
    /// reports true, since zero equals zero.
    /// </summary>
    bool ISupportReferenceSelection.IsAllSelected => mainGrid.Selected.Rows.Count == mainGrid.Rows.Count;

    IList<Reference> ISupportReferenceSelection.GetFilteredReferences() => GetFilteredReferences();

    IList<Reference> ISupportReferenceSelection.GetSelectedReferences() => GetSelectedReferences();
}
