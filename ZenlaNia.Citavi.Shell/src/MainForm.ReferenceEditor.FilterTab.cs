/*
 * Switches the reference editor's navigation pane between its four filter tabs: categories,
 * groups, import groups and keywords. The method records the chosen tab, then restyles the tab
 * buttons on the top toolbar so only the chosen one looks active. It shows the matching panel and
 * explorer-bar toolbar, moves the shared go-to editor into the matching host tool and enables the
 * tab's "new" command. Unless events are suspended, it then resets the filter set, may move
 * keyboard focus and saves the tab to settings. Drawing of the pane is suspended for the whole
 * switch and resumed in a finally block.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;

using ZenlaNia.Logging;
using ZenlaNia.Resources;

using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ZenlaNia.Citavi.Shell.Dialogs;
namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ISupportReferenceSelection
    {
        #region Properties

        /// <summary>
        /// Called with the tab to activate; the order inside each case (restyle the buttons, swap
        /// the panels and toolbars, then reset the filters and move focus) keeps the panel the user
        /// sees in step with the active filter list.
        /// </summary>
        private void ChangeActiveReferenceEditorFilterTab(ReferenceEditorFilterTab value)
        {
            // The field is written before the suspension check, so the chosen tab is kept even
            // when the UI is not updated now. An unknown enum value is also stored, because no
            // later step validates it.
            _activeReferenceEditorFilterTab = value;
            // While events are suspended the method does no UI work at all: no restyling, no panel
            // swap and no settings write.
            if (EventsSuspended)
                return;

            // Stops repaints of the navigation panel so hiding one panel and showing another does
            // not flicker through states in between; drawing resumes in the finally block below.
            NativeMethods.SuspendDrawing(referenceEditorNavigationSplitContainer.Panel1);

            // Every exit path passes through the finally block: the early returns inside the cases
            // and any exception thrown by a tool lookup. That guarantees the panel is never left
            // with drawing suspended.
            try
            {
                switch (value)
                {
                    case ReferenceEditorFilterTab.Categories:
                        // The update block batches the appearance changes on the top toolbar
                        // manager. It wraps the resets of the three inactive tab buttons and the
                        // styling of the active one.
                        using (new UpdateBlock(ReferenceEditorNavigationTopTBM))
                        {
                            // Each inactive tab button has both its normal and its hot-track
                            // appearance reset. Otherwise a button that was active before would
                            // keep its dark background or its black hot-track text.
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            // The active tab button gets a dark vertical gradient with white text.
                            // This block is the same in all four cases; only the tool key changes.
                            var activeToolbarAppearance = ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.AppearanceOnToolbar;
                            activeToolbarAppearance.BackGradientStyle = GradientStyle.Vertical;
                            activeToolbarAppearance.BackGradientAlignment = GradientAlignment.Element;
                            // BackColor and BackColor2 get the same colour, so the vertical
                            // gradient draws as a solid fill of ColorScheme.DarkDark.
                            activeToolbarAppearance.BackColor = activeToolbarAppearance.BackColor2 = ColorScheme.DarkDark;
                            activeToolbarAppearance.ForeColor = Color.White;


                            // Sets the icon for the active tab button, using the same tool key
                            // whose appearance was just styled.
                            ApplyReferenceEditorFilterTabIcon("ShowReferenceEditorCategories");

                            // The hot-track text is black, while the normal text set above is
                            // white, so hovering over the active button changes its text colour.
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;
                        }
                        // Exactly one of the four filter panels is visible after this block; the
                        // go-to editor is shown for categories.
                        referenceEditorCategoriesPanel.Visible = true;
                        referenceEditorKeywordsPanel.Visible = false;
                        referenceEditorGroupsPanel.Visible = false;
                        referenceEditorImportGroupsPanel.Visible = false;
                        referenceEditorFilterTabGoToEditor.Visible = true;
                        // Each tab shows only its own explorer-bar toolbar. The three
                        // ControlContainerTool lines after it clear the other go-to hosts first,
                        // then place the shared go-to editor in the "GoTo" host. That way no
                        // second host still refers to the single editor instance.
                        ReferenceEditorExplorerBarTBM.Toolbars["Category"].Visible = true;
                        ReferenceEditorExplorerBarTBM.Toolbars["Keyword"].Visible = false;
                        ReferenceEditorExplorerBarTBM.Toolbars["Group"].Visible = false;
                        ReferenceEditorExplorerBarTBM.Toolbars["ImportGroup"].Visible = false;
                        ((ControlContainerTool)ReferenceEditorExplorerBarTBM.Tools["GoToGroup"]).Control = null;
                        ((ControlContainerTool)ReferenceEditorExplorerBarTBM.Tools["GoToKeyword"]).Control = null;
                        ((ControlContainerTool)ReferenceEditorExplorerBarTBM.Tools["GoTo"]).Control = referenceEditorFilterTabGoToEditor;

                        // This second check returns before the filter reset, the focus change and
                        // the settings write. The return is inside try, so drawing still resumes.
                        if (EventsSuspended)
                            return;

                        // Raising a reset on the filters tells their listeners that the filter
                        // collection should be re-read now that the visible filter tab has
                        // changed.
                        _referenceEditorFilterSet.Filters.RaiseReset();

                        // Focus moves only if it is already inside the references explorer bar but
                        // not in the newly shown panel. A user working elsewhere in the form keeps
                        // their focus.
                        if (explorerBarReferencesContainer.ContainsFocus && !referenceEditorCategoriesPanel.ContainsFocus)
                        {
                            // With no category selected, focus goes to the top tree, which offers
                            // the tab's entry point. With a selection, it goes to the categories
                            // editor so the user can keep working on that category.
                            if (GetSelectedReferenceEditorCategory() == null)
                                referenceEditorCategoriesTopTree.Focus();
                            else
                                referenceEditorCategoriesEditor.Focus();
                        }

                        // The "new category" menu is enabled or disabled from the same command
                        // check used elsewhere, and it is updated every time the tab is shown.
                        ReferenceEditorExplorerBarTBM.Tools["NewCategoryMenu"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.NewCategory);

                        break;

                    case ReferenceEditorFilterTab.Groups:
                        using (new UpdateBlock(ReferenceEditorNavigationTopTBM))
                        {
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            // In this case the go-to host swap happens inside the update block. It
                            // follows the same order as for categories: clear the other two hosts,
                            // then host the editor in "GoToGroup".
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            ((ControlContainerTool)ReferenceEditorExplorerBarTBM.Tools["GoTo"]).Control = null;
                            ((ControlContainerTool)ReferenceEditorExplorerBarTBM.Tools["GoToKeyword"]).Control = null;
                            ((ControlContainerTool)ReferenceEditorExplorerBarTBM.Tools["GoToGroup"]).Control = referenceEditorFilterTabGoToEditor;

                            // Same active-button styling as the other cases, applied to the groups
                            // tool.
                            var activeToolbarAppearance = ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar;
                            activeToolbarAppearance.BackGradientStyle = GradientStyle.Vertical;
                            activeToolbarAppearance.BackGradientAlignment = GradientAlignment.Element;
                            activeToolbarAppearance.BackColor = activeToolbarAppearance.BackColor2 = ColorScheme.DarkDark;
                            activeToolbarAppearance.ForeColor = Color.White;

                            ApplyReferenceEditorFilterTabIcon("ShowReferenceEditorGroups");

                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;

                        }
                        // Only the "Group" toolbar is shown; its "NewGroup" tool is enabled below
                        // from the NewGroup command.
                        ReferenceEditorExplorerBarTBM.Toolbars["Category"].Visible = false;
                        ReferenceEditorExplorerBarTBM.Toolbars["Keyword"].Visible = false;
                        ReferenceEditorExplorerBarTBM.Toolbars["Group"].Visible = true;
                        ReferenceEditorExplorerBarTBM.Toolbars["ImportGroup"].Visible = false;

                        referenceEditorKeywordsPanel.Visible = false;
                        referenceEditorCategoriesPanel.Visible = false;
                        referenceEditorGroupsPanel.Visible = true;
                        referenceEditorImportGroupsPanel.Visible = false;
                        // The go-to editor stays visible for groups, now hosted in the "GoToGroup"
                        // tool.
                        referenceEditorFilterTabGoToEditor.Visible = true;
                        ReferenceEditorExplorerBarTBM.Tools["NewGroup"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.NewGroup);

                        if (EventsSuspended)
                            return;

                        // Same reset as in the other cases, raised only when events are not
                        // suspended.
                        _referenceEditorFilterSet.Filters.RaiseReset();

                        if (explorerBarReferencesContainer.ContainsFocus &&
                            !referenceEditorGroupsPanel.ContainsFocus)
                        {
                            // Focus goes to the top grid when no group is selected, otherwise to
                            // the groups grid.
                            if (GetSelectedReferenceEditorGroup() == null)
                                referenceEditorGroupsTopGrid.Focus();
                            else
                                referenceEditorGroupsGrid.Focus();
                        }

                        break;

                    // Import groups differ from the other tabs: no go-to host is reassigned, and
                    // the go-to editor is hidden instead.
                    case ReferenceEditorFilterTab.ImportGroups:
                        using (new UpdateBlock(ReferenceEditorNavigationTopTBM))
                        {
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            // Same active-button styling, applied to the import groups tool.
                            var activeToolbarAppearance = ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.AppearanceOnToolbar;
                            activeToolbarAppearance.BackGradientStyle = GradientStyle.Vertical;
                            activeToolbarAppearance.BackGradientAlignment = GradientAlignment.Element;
                            activeToolbarAppearance.BackColor = activeToolbarAppearance.BackColor2 = ColorScheme.DarkDark;
                            activeToolbarAppearance.ForeColor = Color.White;

                            ApplyReferenceEditorFilterTabIcon("ShowReferenceEditorImportGroups");

                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;
                        }


                        // Only the "ImportGroup" toolbar is shown among the four explorer-bar
                        // toolbars.
                        ReferenceEditorExplorerBarTBM.Toolbars["Category"].Visible = false;
                        ReferenceEditorExplorerBarTBM.Toolbars["Keyword"].Visible = false;
                        ReferenceEditorExplorerBarTBM.Toolbars["Group"].Visible = false;
                        ReferenceEditorExplorerBarTBM.Toolbars["ImportGroup"].Visible = true;

                        referenceEditorKeywordsPanel.Visible = false;
                        referenceEditorCategoriesPanel.Visible = false;
                        // The groups panel is hidden here, so only the import groups panel is
                        // shown.
                        referenceEditorGroupsPanel.Visible = false;
                        referenceEditorImportGroupsPanel.Visible = true;

                        // Hiding the go-to editor leaves it in whichever host tool held it before,
                        // since this case does not touch the GoTo tools.
                        referenceEditorFilterTabGoToEditor.Visible = false;
                        // The "NewGroup" tool is enabled from the NewGroup command here as well,
                        // even though the "Group" toolbar was just hidden.
                        ReferenceEditorExplorerBarTBM.Tools["NewGroup"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.NewGroup);

                        // Returning here still skips the reset, the focus change and the settings
                        // write, as in the other cases.
                        if (EventsSuspended)
                            return;

                        _referenceEditorFilterSet.Filters.RaiseReset();

                        if (explorerBarReferencesContainer.ContainsFocus &&
                            !referenceEditorImportGroupsPanel.ContainsFocus)
                        {
                            // Focus goes to the import-groups top grid when no import group is
                            // selected, otherwise to the import-groups grid.
                            if (GetSelectedReferenceEditorImportGroup() == null)
                                referenceEditorImportGroupsTopGrid.Focus();
                            else
                                referenceEditorImportGroupsGrid.Focus();
                        }

                        break;

                    case ReferenceEditorFilterTab.Keywords:
                        using (new UpdateBlock(ReferenceEditorNavigationTopTBM))
                        {
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorCategories"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorGroups"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                            // The go-to editor moves to the "GoToKeyword" host after the other two
                            // hosts are cleared.
                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorImportGroups"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();

                            ((ControlContainerTool)ReferenceEditorExplorerBarTBM.Tools["GoTo"]).Control = null;
                            ((ControlContainerTool)ReferenceEditorExplorerBarTBM.Tools["GoToGroup"]).Control = null;
                            ((ControlContainerTool)ReferenceEditorExplorerBarTBM.Tools["GoToKeyword"]).Control = referenceEditorFilterTabGoToEditor;


                            var activeToolbarAppearance = ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.AppearanceOnToolbar;
                            activeToolbarAppearance.BackGradientStyle = GradientStyle.Vertical;
                            activeToolbarAppearance.BackGradientAlignment = GradientAlignment.Element;
                            activeToolbarAppearance.BackColor = activeToolbarAppearance.BackColor2 = ColorScheme.DarkDark;
                            activeToolbarAppearance.ForeColor = Color.White;

                            ApplyReferenceEditorFilterTabIcon("ShowReferenceEditorKeywords");

                            ReferenceEditorNavigationTopTBM.Tools["ShowReferenceEditorKeywords"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;
                        }

                        // The keyword toolbar is made visible first here; because the toolbar
                        // manager's state is set from all four assignments together, the order
                        // does not change the result.
                        ReferenceEditorExplorerBarTBM.Toolbars["Keyword"].Visible = true;
                        ReferenceEditorExplorerBarTBM.Toolbars["Category"].Visible = false;
                        ReferenceEditorExplorerBarTBM.Toolbars["Group"].Visible = false;
                        ReferenceEditorExplorerBarTBM.Toolbars["ImportGroup"].Visible = false;

                        referenceEditorKeywordsPanel.Visible = true;
                        referenceEditorCategoriesPanel.Visible = false;
                        referenceEditorGroupsPanel.Visible = false;
                        referenceEditorImportGroupsPanel.Visible = false;
                        referenceEditorFilterTabGoToEditor.Visible = true;
                        // "NewKeyword" is enabled from the NewKeyword command each time the
                        // keywords tab is shown.
                        ReferenceEditorExplorerBarTBM.Tools["NewKeyword"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.NewKeyword);

                        if (EventsSuspended)
                            return;

                        _referenceEditorFilterSet.Filters.RaiseReset();

                        if (explorerBarReferencesContainer.ContainsFocus &&
                            !referenceEditorKeywordsPanel.ContainsFocus)
                        {
                            // Focus goes to the keywords top grid when no keyword is selected,
                            // otherwise to the keywords grid.
                            if (GetSelectedReferenceEditorKeyword() == null)
                                referenceEditorKeywordsTopGrid.Focus();
                            else
                                referenceEditorKeywordsGrid.Focus();
                        }

                        break;
                }

                // The tab is saved to settings only after a full switch. An early return while
                // events are suspended skips it, and so does an enum value that no case matches,
                // although that value is still saved here.
                Program.Settings.MainForm.ReferenceEditorActiveFilterTab = value;
            }
            finally
            {
                // Resumes drawing and repaints the panel once, after all visibility and appearance
                // changes are made.
                NativeMethods.ResumeDrawing(referenceEditorNavigationSplitContainer.Panel1);
            }
        }
        #endregion
    }
}
