/*
 * Keeps the filter toolbars of the reference editor and its quotations list in step with their
 * current filter sets, and gives other code a way to refresh the status bar. Each update method
 * has two paths. The light path, for when only a filter's name or description changed, touches
 * just the caption, tooltip and visibility of the "FilterBarEditor" tool. The full path rearranges
 * the toolbar's tools inside a BeginUpdate/EndUpdate batch. Both methods read the filter set from
 * the form rather than taking it as an argument, so callers assign the new set before calling.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Methods

        #region Private

        /// <summary>
        /// Mirrors _referenceEditorFilterSet onto ReferenceEditorFilterTBM. With descriptionOnly
        /// true, no update batch is opened and only the FilterBarEditor tool changes. Otherwise the
        /// whole bar is laid out again from two inputs: whether the set is empty, and the
        /// ReferenceEditorFilterTabsVisible setting.
        /// </summary>
        private void UpdateReferenceEditorFilterBar(bool descriptionOnly = false)
        {
            if (descriptionOnly)
            {
                // An empty set hides the tool and also clears its caption and tooltip, so no text
                // from the previous filter is left behind.
                if (_referenceEditorFilterSet.IsEmpty)
                {
                    ReferenceEditorFilterTBM.Tools["FilterBarEditor"].SharedProps.Caption = string.Empty;
                    ReferenceEditorFilterTBM.Tools["FilterBarEditor"].SharedProps.ToolTipText = null;
                    ReferenceEditorFilterTBM.Tools["FilterBarEditor"].SharedProps.Visible = false;
                }
                else
                {
                    // The name is shortened through Truncate with a limit of 18 before
                    // ToToolbarString formats it; the quotations bar uses a limit of 40. The full
                    // description goes into the tooltip instead.
                    ReferenceEditorFilterTBM.Tools["FilterBarEditor"].SharedProps.Caption = _referenceEditorFilterSet.Name.Truncate(18, true).ToToolbarString(true);
                    ReferenceEditorFilterTBM.Tools["FilterBarEditor"].SharedProps.ToolTipText = _referenceEditorFilterSet.Description;
                    ReferenceEditorFilterTBM.Tools["FilterBarEditor"].SharedProps.Visible = true;
                }
            }
            else
            {
                if (_referenceEditorFilterSet.IsEmpty)
                {
                    // Records whether the toolbar manager is already inside an update batch. This
                    // method then begins and ends only a batch it opened itself, so a call made
                    // during an outer batch leaves the single EndUpdate to the outer code.
                    var isUpdating = ReferenceEditorFilterTBM.IsUpdating;
                    try
                    {
                        // The matching EndUpdate sits in finally, so the manager leaves update
                        // mode even if one of the steps below throws.
                        if (!isUpdating) ReferenceEditorFilterTBM.BeginUpdate();

                        ReferenceEditorFilterTBM.Tools["FilterBarEditor"].SharedProps.Visible = false;
                        ReferenceEditorFilterTBM.Tools["FilterByMore"].SharedProps.Caption = Tools.MainForm_FilterByMore;

                        // ClearFilter is shown in its shared properties but hidden on the "Filter"
                        // toolbar through its instance properties. The instance setting wins on
                        // that toolbar, so the button stays hidden there while no filter is
                        // active.
                        ReferenceEditorFilterTBM.Tools["ClearFilter"].SharedProps.Visible = true;

                        ReferenceEditorFilterTBM.Toolbars["Filter"].Tools["ClearFilter"].InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;

                        // With filter tabs visible, all five show buttons are hidden and the bar
                        // gets 2 scaled pixels of top and bottom padding. Without tabs, the
                        // categories, keywords, groups and import groups buttons return and the
                        // vertical padding drops to 0.
                        if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible)
                        {
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingLeft = Control2.ScaleX(1);
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingBottom = Control2.ScaleX(2);
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingTop = Control2.ScaleX(2);
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorCategories"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorGroups"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorExplorerBar"].SharedProps.Visible = false;
                        }
                        else
                        {
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingLeft = Control2.ScaleX(1);
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingBottom = Control2.ScaleX(0);
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingTop = Control2.ScaleX(0);
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorCategories"].SharedProps.Visible = true;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.Visible = true;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorGroups"].SharedProps.Visible = true;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.Visible = true;
                            // The explorer bar button stays hidden whenever no filter is active,
                            // whatever the tab setting.
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorExplorerBar"].SharedProps.Visible = false;
                        }
                    }
                    finally
                    {
                        if (!isUpdating) ReferenceEditorFilterTBM.EndUpdate();
                    }
                }
                else
                {
                    var isUpdating = ReferenceEditorFilterTBM.IsUpdating;
                    try
                    {
                        if (!isUpdating) ReferenceEditorFilterTBM.BeginUpdate();

                        // The cast requires the "FilterBarEditor" tool to be a
                        // PopupControlContainerTool; any other tool type fails here with an
                        // InvalidCastException.
                        var popupControlContainer = (PopupControlContainerTool)ReferenceEditorFilterTBM.Tools["FilterBarEditor"];
                        // A FilterEditor is created and scaled on each full update, but it is
                        // attached only when the container has no control yet. On later calls the
                        // control already attached stays in place.
                        var filterEditor = new FilterEditor();
                        filterEditor.Scale(Control2.AutoScaleSize);
                        if (popupControlContainer.Control == null)
                            popupControlContainer.Control = filterEditor;
                        popupControlContainer.SharedProps.Enabled = true;
                        popupControlContainer.SharedProps.Visible = true;
                        // Caption and tooltip are set the same way as on the light path, so both
                        // paths show identical text for the same filter set.
                        popupControlContainer.SharedProps.Caption = _referenceEditorFilterSet.Name.Truncate(18, true).ToToolbarString(true);
                        popupControlContainer.SharedProps.ToolTipText = _referenceEditorFilterSet.Description;
                        // While a filter is active, the "FilterByMore" caption switches to the
                        // ProjectShell resource text. The empty-set path sets it back to
                        // MainForm_FilterByMore.
                        ReferenceEditorFilterTBM.Tools["FilterByMore"].SharedProps.Caption = Tools.MainForm_FilterByMore_ProjectShell;

                        ReferenceEditorFilterTBM.Tools["ClearFilter"].SharedProps.Visible = true;
                        // The instance setting now becomes True, which makes the ClearFilter
                        // button appear on the "Filter" toolbar itself.
                        ReferenceEditorFilterTBM.Toolbars["Filter"].Tools["ClearFilter"].InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.True;

                        // While a filter is active, both branches set the vertical padding to 0
                        // and hide the four show buttons for categories, keywords, groups and
                        // import groups. The only difference is the explorer bar button, which
                        // appears only when the filter tabs are hidden.
                        if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible)
                        {
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingLeft = Control2.ScaleX(1);
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingBottom = Control2.ScaleX(0);
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingTop = Control2.ScaleX(0);
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorCategories"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorGroups"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorExplorerBar"].SharedProps.Visible = false;
                        }
                        else
                        {
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingLeft = Control2.ScaleX(1);
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingBottom = Control2.ScaleX(0);
                            ReferenceEditorFilterTBM.ToolbarSettings.PaddingTop = Control2.ScaleX(0);
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorCategories"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorGroups"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.Visible = false;
                            ReferenceEditorFilterTBM.Tools["ShowReferenceEditorExplorerBar"].SharedProps.Visible = true;
                        }
                    }
                    finally
                    {
                        if (!isUpdating) ReferenceEditorFilterTBM.EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same two-path scheme to ReferenceEditorQuotationsTBM, driven by
        /// ReferenceEditorQuotationsFilterSet. The differences are a caption limit of 40, no tab
        /// setting or padding changes, and ClearFilter being switched through its shared properties
        /// alone.
        /// </summary>
        private void UpdateReferenceEditorQuotationsFilterBar(bool descriptionOnly = false)
        {
            if (descriptionOnly)
            {
                if (ReferenceEditorQuotationsFilterSet.IsEmpty)
                {
                    ReferenceEditorQuotationsTBM.Tools["FilterBarEditor"].SharedProps.Caption = string.Empty;
                    ReferenceEditorQuotationsTBM.Tools["FilterBarEditor"].SharedProps.ToolTipText = null;
                    ReferenceEditorQuotationsTBM.Tools["FilterBarEditor"].SharedProps.Visible = false;
                }
                else
                {
                    ReferenceEditorQuotationsTBM.Tools["FilterBarEditor"].SharedProps.Caption = ReferenceEditorQuotationsFilterSet.Name.Truncate(40, true).ToToolbarString(true);
                    ReferenceEditorQuotationsTBM.Tools["FilterBarEditor"].SharedProps.ToolTipText = ReferenceEditorQuotationsFilterSet.Description;
                    ReferenceEditorQuotationsTBM.Tools["FilterBarEditor"].SharedProps.Visible = true;
                }
            }
            else
            {
                if (ReferenceEditorQuotationsFilterSet.IsEmpty)
                {
                    // Uses the same ownership check on the update batch as the reference editor
                    // bar, so nested calls trigger only one layout pass.
                    var isUpdating = ReferenceEditorQuotationsTBM.IsUpdating;
                    try
                    {
                        if (!isUpdating) ReferenceEditorQuotationsTBM.BeginUpdate();

                        ReferenceEditorQuotationsTBM.Tools["FilterBarEditor"].SharedProps.Visible = false;
                        ReferenceEditorQuotationsTBM.Tools["FilterByMore"].SharedProps.Caption = Tools.MainForm_FilterByMore;
                        // Here ClearFilter is hidden through SharedProps, whereas the reference
                        // editor bar keeps it visible in shared properties and hides it per
                        // toolbar instance.
                        ReferenceEditorQuotationsTBM.Tools["ClearFilter"].SharedProps.Visible = false;
                    }
                    finally
                    {
                        if (!isUpdating) ReferenceEditorQuotationsTBM.EndUpdate();
                    }
                }
                else
                {
                    var isUpdating = ReferenceEditorQuotationsTBM.IsUpdating;
                    try
                    {
                        if (!isUpdating) ReferenceEditorQuotationsTBM.BeginUpdate();

                        // As on the reference editor bar, the cast fixes the tool type. A fresh
                        // FilterEditor is attached only if the container has no control yet.
                        var popupControlContainer = (PopupControlContainerTool)ReferenceEditorQuotationsTBM.Tools["FilterBarEditor"];
                        var filterEditor = new FilterEditor();
                        filterEditor.Scale(Control2.AutoScaleSize);
                        if (popupControlContainer.Control == null)
                            popupControlContainer.Control = filterEditor;
                        popupControlContainer.SharedProps.Enabled = true;
                        popupControlContainer.SharedProps.Visible = true;
                        popupControlContainer.SharedProps.Caption = ReferenceEditorQuotationsFilterSet.Name.Truncate(40, true).ToToolbarString(true);
                        popupControlContainer.SharedProps.ToolTipText = ReferenceEditorQuotationsFilterSet.Description;
                        ReferenceEditorQuotationsTBM.Tools["FilterByMore"].SharedProps.Caption = Tools.MainForm_FilterByMore_ProjectShell;
                        // Besides being made visible, ClearFilter is also explicitly enabled
                        // whenever the quotations filter is active.
                        ReferenceEditorQuotationsTBM.Tools["ClearFilter"].SharedProps.Enabled = true;
                        ReferenceEditorQuotationsTBM.Tools["ClearFilter"].SharedProps.Visible = true;
                    }
                    finally
                    {
                        if (!isUpdating) ReferenceEditorQuotationsTBM.EndUpdate();
                    }
                }
            }
        }

        #endregion Private

        #region Public

        /// <summary>
        /// Lets code outside this form ask MainForm to redraw its status bar by forwarding to
        /// UpdateStatusBar.
        /// </summary>
        public void RefreshStatusBar()
        {
            UpdateStatusBar();
        }

        #endregion Public

        #endregion Methods
    }
}
