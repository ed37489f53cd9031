/*
 * Handles drags of knowledge items onto the top category tree, and right-clicks on that tree.
 * DragOver and DragDrop run the same checks: the data must hold a KnowledgeOrganizerDragDropBag
 * from the current project with at least one selected row, and subheadings are filtered out of its
 * items. DragOver offers Move over any node whose Index is not 0. DragDrop acts only on the node
 * keyed "NoCategory": after the user confirms, it clears every dragged item's categories while
 * grid and preview events are held back, then restores them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Citavi.Shell
{
    #region Partial

    #region MainForm

    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Methods

        #region Events

        #region knowledgeOrganizerCategoriesTopTree_DragDrop
        private void knowledgeOrganizerCategoriesTopTree_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag)))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            var dragDropBag = e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) as KnowledgeOrganizerDragDropBag;

            // The bag is rejected if it is null, if its project key differs from this project's
            // key (compared ordinally), or if its selection is null or empty.
            if (dragDropBag == null || string.CompareOrdinal(dragDropBag.ProjectKey, Project.Key) != 0 || dragDropBag.SelectedRows == null || dragDropBag.SelectedRows.Count == 0)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            var p = knowledgeOrganizerCategoriesTopTree.PointToClient(new Point(e.X, e.Y));
            var dropTargetNode = knowledgeOrganizerCategoriesTopTree.GetNodeFromPoint(p);

            // Items dragged from the no-category list itself are ignored here, because they would
            // gain nothing from this drop.
            if (dropTargetNode != null && dropTargetNode.Key.Equals("NoCategory", StringComparison.Ordinal) && !dragDropBag.SourceIsKnowledgeItemsWithNoCategory)
            {
                // This Where result is lazy, so it is evaluated once by Any and again by the loop
                // below.
                var knowl = dragDropBag.KnowledgeItems.Where(ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter);
                if (knowl.Any())
                {
                    e.Effect = DragDropEffects.Move;

                    // Cancel is the default button, so only an explicit OK clears categories. Any
                    // other answer falls through to set the effect to None.
                    if (MessageBox.Show(this, Strings.DragOnNoCategoriesNode, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        // Prior states are saved so that the finally block undoes only what this
                        // method itself changed.
                        var isUpdating = knowledgeOrganizerGrid.IsUpdating;
                        var allEventsEnabled = knowledgeOrganizerGrid.EventManager.AllEventsEnabled;
                        // Despite its name, this is false only when the preview shows knowledge
                        // items and its events are live. Only that case suspends the preview and
                        // later refreshes it.
                        var previewEventsEnabled = PreviewControl.ActivePreviewType != PreviewType.KnowledgeItems || PreviewControl.EventsSuspended;

                        try
                        {
                            if (!isUpdating)
                                knowledgeOrganizerGrid.BeginUpdate();

                            // Grid events are switched off so that clearing many items does not
                            // raise a grid event for each change.
                            knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;

                            if (!previewEventsEnabled)
                                PreviewControl.EventsSuspended = true;

                            // Removes all categories from each non-subheading item in the drag.
                            foreach (var kn in knowl)
                                kn.Categories.Clear();
                        }
                        finally
                        {
                            // Restored even if clearing throws, which keeps the grid from being
                            // left silent.
                            knowledgeOrganizerGrid.EventManager.AllEventsEnabled = allEventsEnabled;

                            if (!isUpdating)
                                knowledgeOrganizerGrid.EndUpdate();

                            if (!previewEventsEnabled)
                                PreviewControl.EventsSuspended = false;

                            if (!previewEventsEnabled)
                                RefreshPreview(false, true);
                        }
                        // Returning here keeps the Move effect set above.
                        return;
                    }
                }
            }

            e.Effect = DragDropEffects.None;
        }
        #endregion

        #region knowledgeOrganizerCategoriesTopTree_DragOver
        private void knowledgeOrganizerCategoriesTopTree_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag)))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            var dragDropBag = e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) as KnowledgeOrganizerDragDropBag;

            if (dragDropBag == null || string.CompareOrdinal(dragDropBag.ProjectKey, Project.Key) != 0 || dragDropBag.SelectedRows == null || dragDropBag.SelectedRows.Count == 0)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            var p = knowledgeOrganizerCategoriesTopTree.PointToClient(new Point(e.X, e.Y));
            var dropTargetNode = knowledgeOrganizerCategoriesTopTree.GetNodeFromPoint(p);

            // Any node with Index 0 is refused, so hovering over it shows no drop.
            if (dropTargetNode != null && dropTargetNode.Index != 0 && !dragDropBag.SourceIsKnowledgeItemsWithNoCategory)
            {
                var knowl = dragDropBag.KnowledgeItems.Where(ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter);
                if (knowl.Any())
                {
                    e.Effect = DragDropEffects.Move;
                    return;
                }
            }

            e.Effect = DragDropEffects.None;
        }
        #endregion

        #region knowledgeOrganizerCategoriesTopTree_MouseDown
        private void knowledgeOrganizerCategoriesTopTree_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click makes the node under the cursor active. It also adds the node to the
            // selection if it is not already selected, and leaves other selected nodes as they
            // are.
            if (e.Button == MouseButtons.Right)
            {
                var node = knowledgeOrganizerCategoriesTopTree.GetNodeFromPoint(e.Location);
                if (node != null)
                {
                    knowledgeOrganizerCategoriesTopTree.ActiveNode = node;
                    if (!knowledgeOrganizerCategoriesTopTree.SelectedNodes.Contains(node))
                    {
                        node.Selected = true;
                    }
                }
            }
        }
        #endregion

        #endregion

        #endregion
    }

    #endregion
}

#endregion
