/*
 * Handles mouse, drag and filter events for the quotation list of the Reference Editor. A
 * right-click opens the quotations context menu, and a double-click opens the knowledge item form
 * for the clicked row. Ctrl or Ctrl+Shift with the right button instead shows the quotation in the
 * preview pane. Dragging is allowed only when the project permission resolves to ReadWrite. A
 * change to the filter collection rebuilds the filter bar and replaces QuotationFilter.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;

namespace ZenlaNia.Citavi.Shell
{
    partial class MainForm
    {
        #region EventHandler

        #region quotationSmartRepeater

        private void quotationSmartRepeater_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    ReferenceEditorQuotationsTBM.ShowPopup("ReferenceEditorQuotationsContextMenu");
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        private void quotationSmartRepeater_RowDoubleClick(object sender, SmartRepeaterRowMouseEventArgs<KnowledgeItem> e)
        {
            // Skips a double-click that another handler has already marked as handled.
            if (e.Handled) return;

            // The finally block puts the cursor back even if opening the form throws; exceptions
            // are not caught here, unlike in the mouse-up handlers.
            try
            {
                // Cursor
                TopLevelControl.Cursor = Cursors.WaitCursor;

                // With Alt held, the form is opened for the bare list item. Otherwise the row
                // itself is passed on, after the clicked control and the event args are recorded
                // on it as initial focus info.
                if ((ModifierKeys & Keys.Alt) == Keys.Alt)
                {
                    ProjectShell.ShowKnowledgeItemFormForExistingItem(this, e.Row.ListItem);
                }
                else
                {
                    var smartRepeaterRow = (IKnowledgeItemTextInplaceEditorParent)e.Row;
                    smartRepeaterRow.SetInitialFocusInfo(e.Control, e);
                    smartRepeaterRow.ProjectShellForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(smartRepeaterRow);
                }
            }
            finally
            {
                // Cursor
                TopLevelControl.Cursor = Cursors.Default;
            }
        }

        private void quotationSmartRepeater_RowMouseDown(object sender, SmartRepeaterRowMouseEventArgs<KnowledgeItem> e)
		{
            if (e.Handled) return;

            // <Ctrl+RightClick>: Quotation Preview
            if (ModifierKeys == Keys.Control && e.Button == MouseButtons.Right)
            {
                // ModifierKeys is compared for equality, so this branch needs Ctrl alone and
                // Ctrl+Shift falls through to the next branch. Setting Handled marks the press as
                // consumed by the preview gesture.
                e.Handled = true;

                ActiveRightPaneTab = RightPaneTab.Preview;
                PreviewControl.ShowReferenceEditorOverviewKnowledgeItemPreview(e.Row.ListItem, false);
            }

            // <Ctrl+Shift+RightClick>: Quotation Preview (Highlight on start)
            else if (ModifierKeys == (Keys.Shift | Keys.Control) && e.Button == MouseButtons.Right)
            {
                e.Handled = true;

                ActiveRightPaneTab = RightPaneTab.Preview;
                PreviewControl.ShowReferenceEditorOverviewKnowledgeItemPreview(e.Row.ListItem, true);
            }
        }

        private void quotationSmartRepeater_RowMouseUp(object sender, SmartRepeaterRowMouseEventArgs<KnowledgeItem> e)
        {
            try
            {
                // The bitwise Ctrl test means any right-click with Ctrl held, including
                // Ctrl+Shift, skips the menu, so the preview gestures in RowMouseDown do not also
                // open the context menu.
                if (e.Button == MouseButtons.Right && !((ModifierKeys & Keys.Control) == Keys.Control))
                {
                    ReferenceEditorQuotationsTBM.ShowPopup("ReferenceEditorQuotationsContextMenu");
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        private void quotationSmartRepeater_DragStart(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel drag and drop for quotations if we don't have the required permission.
            e.Cancel = !(Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite);
        }

		private void referenceEditorQuotationsFilters_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<KnowledgeItemFilter> e)
		{
			// Avoids touching filter bar controls of a form that is disposed or being disposed.
			if (IsDisposed || Disposing) return;

			UpdateReferenceEditorQuotationsFilterBar(false);
			// The lambda reads the field _referenceEditorQuotationsFilterSet each time it runs,
			// not a copy taken here.
			QuotationFilter = ki => _referenceEditorQuotationsFilterSet.IsMatch(ki, false);
		}

		#endregion

		#endregion
	}
}
