/*
 * These properties drive the publication assistant window's layout and state. IsMinimized switches
 * between a compact layout and a full one. TopMost keeps the window above others and hides every
 * other project shell. Workspace swaps the toolbar between the knowledge-item tools and the
 * reference/placeholder tools. Each setter edits toolbar tools by string key inside a
 * BeginInit/EndInit batch. The fields _sizeBeforeMinimized and _sizeMiniaturized hold the two
 * window sizes across toggles. After reconfiguring tools, the Workspace setter re-runs the saved
 * filter, ensures a node is selected, refreshes the preview, and then calls ConfigureToolbar and
 * RefreshInternal.
 */
namespace ZenlaNia.Citavi.Shell
{
    using Infragistics.Documents.Excel;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinGrid.ExcelExport;
    using Infragistics.Win.UltraWinStatusBar;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win.UltraWinTree;
    using ZenlaNia.ApplicationInsights;
    using ZenlaNia.Citavi.Citations;
    using ZenlaNia.Citavi.Metadata;
    using ZenlaNia.Citavi.Settings;
    using ZenlaNia.Citavi.Shell.Properties;
    using ZenlaNia.Controls;
    using ZenlaNia.Resources;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using Resources = ZenlaNia.Citavi.Shell.Properties.Resources;

    public partial class PublicationAssistant : ProjectShellForm, IUIElementDrawFilter
    {
        #region Properties

        /// <summary>
        /// Toggles the compact layout; the getter returns the backing field, and the Workspace
        /// setter reads it to keep its toolbar changes consistent with the current layout.
        /// </summary>
        public bool IsMinimized
        {
            get => _isMinimized;
            set
            {
                // Without this guard, setting true twice would store the already-shrunk size in
                // _sizeBeforeMinimized, so restoring would not bring back the full size.
                if (value == _isMinimized) { return; }

                _isMinimized = value;

                // Batches all tool and toolbar changes below until EndInit, so the toolbar is not
                // re-laid out after each single property change.
                toolbarsManager.BeginInit();
                if (IsMinimized)
                {
                    // The main menu bar is demoted and hidden to free vertical space in the small
                    // window; the restore branch reverses these two steps in the opposite order.
                    toolbarsManager.Toolbars["MainMenu"].IsMainMenuBar = false;
                    toolbarsManager.Toolbars["MainMenu"].Visible = false;

                    // The miniaturize button turns into a restore button, and it and the
                    // foreground button drop their text so they fit the narrow toolbar.
                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.AppearancesSmall.Appearance.Image = Resources.ViewRestore;
                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.Caption = Tools.PublicationAssistant_Restore;
                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;

                    toolbarsManager.Tools["ViewKeepWindowInForeground"].SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;

                    // Filter captions are blanked and insert menus show only icons, saving
                    // horizontal space in the 260-pixel-wide compact window.
                    toolbarsManager.Tools["KnowledgeItemFilterText"].SharedProps.Caption = string.Empty;
                    toolbarsManager.Tools["KnowledgeItemInsertMenu"].SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;

                    toolbarsManager.Tools["PlaceholderFilterText"].SharedProps.Caption = string.Empty;
                    toolbarsManager.Tools["PlaceholderInsertMenu"].SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;

                    // Hides the reference preview. If the preview was already hidden, the flag is
                    // cleared so restoring does not reopen a preview the user had closed. The
                    // knowledge preview's state does not affect the flag.
                    if (referenceSplitContainer.Panel2Collapsed == false)
                    {
                        referenceSplitContainer.Panel2Collapsed = true;
                    }
                    else
                    {
                        _previewVisibleBeforeMiniaturized = false;
                    }

                    if (knowledgeSplitContainer.Panel2Collapsed == false)
                    {
                        knowledgeSplitContainer.Panel2Collapsed = true;
                    }

                    // The tab control fills the client area at the origin with no padding, leaving
                    // 50 pixels for the toolbar. This uses the client size from before the resize
                    // below; for example, a client area of 464x511 gives a tab control of 464x461.
                    knowledgeTabPageControl.Padding = new Padding(0);
                    referenceTabPageControl.Padding = new Padding(0);

                    mainTabControl.Location = new Point(0, 0);
                    mainTabControl.Size = new Size(ClientSize.Width, ClientSize.Height - 50);

                    // The full size is saved first so restore can return to it. MinimumSize is
                    // lowered before Size is assigned, because WinForms clamps Size to MinimumSize
                    // and the old 480x550 minimum would block the shrink.
                    _sizeBeforeMinimized = Size;
                    MinimumSize = new Size(260, 140);

                    // On the first minimize, no compact size is saved yet, so a default of 260x400
                    // is used. After that, the size the user last gave the compact window is
                    // reused.
                    if (_sizeMiniaturized == Size.Empty)
                    {
                        Size = new Size(260, 400);
                    }
                    else
                    {
                        Size = _sizeMiniaturized;
                    }
                }
                else
                {
                    // Restore brings back the main menu bar and the text-only captions of the
                    // miniaturize, foreground and insert-menu tools.
                    toolbarsManager.Toolbars["MainMenu"].Visible = true;
                    toolbarsManager.Toolbars["MainMenu"].IsMainMenuBar = true;

                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.AppearancesSmall.Appearance.Image = Resources.ViewMinimize;
                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.Caption = Tools.PublicationAssistant_Small;
                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;

                    toolbarsManager.Tools["ViewKeepWindowInForeground"].SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;

                    toolbarsManager.Tools["KnowledgeItemInsertMenu"].SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
                    toolbarsManager.Tools["PlaceholderInsertMenu"].SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;

                    // Both preview panels reopen only if the reference preview was visible when
                    // the window was minimized.
                    if (_previewVisibleBeforeMiniaturized)
                    {
                        if (referenceSplitContainer.Panel2Collapsed)
                        {
                            referenceSplitContainer.Panel2Collapsed = false;
                        }

                        if (knowledgeSplitContainer.Panel2Collapsed)
                        {
                            knowledgeSplitContainer.Panel2Collapsed = false;
                        }
                    }
                    // The compact size is saved before resizing, so the next minimize reopens at
                    // the size the user chose. MinimumSize is raised back to 480x550 before the
                    // full size is restored.
                    _sizeMiniaturized = Size;
                    MinimumSize = new Size(480, 550);

                    // If no full size was ever saved (Size.Empty), the window keeps its current
                    // size, grown as needed by the new MinimumSize.
                    if (_sizeBeforeMinimized != Size.Empty)
                    {
                        Size = _sizeBeforeMinimized;
                    }

                    // Unlike the minimize branch, this layout is computed after the resize. For
                    // example, a client area of 464x511 places the tab control at (10,10) with
                    // size 444x441.
                    knowledgeTabPageControl.Padding = new Padding(5);
                    referenceTabPageControl.Padding = new Padding(5);

                    mainTabControl.Location = new Point(10, 10);
                    mainTabControl.Size = new Size(ClientSize.Width - 20, ClientSize.Height - 70);
                }

                // Toolbar events are enabled before the batch ends, so tool clicks work again
                // after the layout change.
                toolbarsManager.EventManager.AllEventsEnabled = true;
                toolbarsManager.EndInit();
            }
        }

        /// <summary>
        /// Besides the window flag, this updates the foreground button and shows or hides the other
        /// project shells.
        /// </summary>
        public bool TopMost
        {
            get => base.TopMost;
            set
            {
                // Returns early when the value is unchanged, so shells are not shown or hidden
                // again.
                if (value == base.TopMost) { return; }

                base.TopMost = value;

                // Events are switched off while the state button's Checked value is set. Otherwise
                // the change would be raised like a user click on the button, which could set this
                // property again.
                toolbarsManager.EventManager.AllEventsEnabled = false;
                ((StateButtonTool)toolbarsManager.Tools["ViewKeepWindowInForeground"]).Checked = TopMost;
                toolbarsManager.EventManager.AllEventsEnabled = true;

                if (TopMost)
                {
                    toolbarsManager.Tools["ViewKeepWindowInForeground"].SharedProps.AppearancesSmall.Appearance.Image = Resources.WindowInForegroundTrue;

                    // While the window stays in front, only the owning project shell remains,
                    // showing just the assistant; every other project shell is hidden.
                    foreach (ProjectShell projectShell in Program.ProjectShells)
                    {
                        if (projectShell == ProjectShell)
                        {
                            projectShell.ShowPublicationAssistantOnly();
                        }
                        else
                        {
                            projectShell.Hide();
                        }
                    }
                }
                else
                {
                    toolbarsManager.Tools["ViewKeepWindowInForeground"].SharedProps.AppearancesSmall.Appearance.Image = Resources.WindowInForegroundFalse;

                    // Leaving foreground mode shows all project shells again, then raises this
                    // window so it is not buried under them.
                    foreach (ProjectShell projectShell in Program.ProjectShells)
                    {
                        projectShell.Show();
                    }

                    BringToFront();
                }
            }
        }

        /// <summary>
        /// Switches the assistant between knowledge items and references. The wait cursor and the
        /// suspended painting of paddingPanel are always undone in the outer finally, even if a
        /// step throws.
        /// </summary>
        private PublicationAssistantWorkspace Workspace
        {
            get => _workspace;
            set
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    ControlUtility.BeginUpdate(paddingPanel);

                    _workspace = value;

                    // The switch reads the value just stored, so every helper called below sees
                    // the new workspace.
                    switch (Workspace)
                    {
                        case PublicationAssistantWorkspace.Knowledge:
                            try
                            {
                                // The knowledge workspace hides the placeholder menu and shows the
                                // knowledge-item menu and the core-statement option.
                                toolbarsManager.BeginInit();

                                toolbarsManager.Tools["PlaceholderMenu"].SharedProps.Visible = false;

                                toolbarsManager.Tools["KnowledgeItemMenu"].SharedProps.Visible = true;
                                toolbarsManager.Tools["KnowledgeItemIncludeCoreStatement"].SharedProps.Visible = true;
                                // The insert menu's caption and icon follow
                                // Program.PreferredTextEditor, so they are rebuilt on every switch
                                // and pick up a changed preferred editor.
                                toolbarsManager.Tools["KnowledgeItemInsertMenu"].SharedProps.Caption = ToolbarsManagerStringUtility.ToToolbarString(
                                    AddressableTextEditorUtility.GetCaptionInsertPlaceholderMenu(Program.PreferredTextEditor),
                                    true);

                                toolbarsManager.Tools["KnowledgeItemInsertMenu"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;

                                // Only the arrange command that applies to this workspace stays
                                // visible; the reference branch swaps the two.
                                toolbarsManager.Tools["ArrangeByShortTitles"].SharedProps.Visible = false;
                                toolbarsManager.Tools["ArrangeByCoreStatement"].SharedProps.Visible = true;

                                // Used to show a smaller view for all elements when the window is minimized
                                if (IsMinimized)
                                {
                                    // Reapplies the compact or full state of the menu bar and the
                                    // miniaturize button, and only this workspace's filter caption
                                    // is blanked here.
                                    toolbarsManager.Toolbars["MainMenu"].IsMainMenuBar = false;
                                    toolbarsManager.Toolbars["MainMenu"].Visible = false;

                                    toolbarsManager.Tools["KnowledgeItemFilterText"].SharedProps.Caption = string.Empty;

                                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.AppearancesSmall.Appearance.Image = Resources.ViewRestore;
                                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.Caption = Tools.PublicationAssistant_Restore;
                                }
                                else
                                {
                                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.AppearancesSmall.Appearance.Image = Resources.ViewMinimize;
                                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.Caption = Tools.PublicationAssistant_Small;
                                }

                                // Update the TopMost button state
                                if (TopMost)
                                {
                                    // Keeps the foreground button's image and check state
                                    // consistent with the window's current TopMost value.
                                    toolbarsManager.Tools["ViewKeepWindowInForeground"].SharedProps.AppearancesSmall.Appearance.Image = Resources.WindowInForegroundTrue;
                                    ((StateButtonTool)toolbarsManager.Tools["ViewKeepWindowInForeground"]).Checked = true;
                                }
                                else
                                {
                                    toolbarsManager.Tools["ViewKeepWindowInForeground"].SharedProps.AppearancesSmall.Appearance.Image = Resources.WindowInForegroundFalse;
                                    ((StateButtonTool)toolbarsManager.Tools["ViewKeepWindowInForeground"]).Checked = false;
                                }

                                toolbarsManager.EndInit();
                            }
                            finally
                            {
                                // This finally runs even if the toolbar setup throws; that
                                // exception still propagates to the outer finally afterwards.
                                // Errors here are sent to Telemetry as warnings and are not
                                // rethrown.
                                try
                                {
                                    // When we were filtering the knowledge items, we want to
                                    // filter the knowledge items again.
                                    if (string.IsNullOrEmpty(_lastKnowledgeFilter) == false)
                                    {
                                        ExecuteFilter();
                                    }

                                    // Always select an element if still nothing selected
                                    if (knowledgeTree.ActiveNode == null && knowledgeTree.Nodes.Count > 0)
                                    {
                                        knowledgeTree.PerformAction(UltraTreeAction.MoveSelectionNextOrPrev, false, false);
                                    }

                                    // The preview is refreshed last, so it shows whichever node
                                    // the filter and selection steps left active.
                                    UpdateKnowledgePreview();
                                }
                                catch (Exception ex)
                                {
                                    Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
                                }
                            }
                            break;
                        // The reference workspace mirrors the knowledge branch. It also assigns
                        // icons to the placeholder tools for categories, keywords, clearing the
                        // filter and copying.
                        case PublicationAssistantWorkspace.References:
                            try
                            {
                                toolbarsManager.BeginInit();

                                toolbarsManager.Tools["KnowledgeItemMenu"].SharedProps.Visible = false;
                                toolbarsManager.Tools["KnowledgeItemIncludeCoreStatement"].SharedProps.Visible = false;
                                toolbarsManager.Tools["PlaceholderMenu"].SharedProps.Visible = true;

                                toolbarsManager.Tools["PlaceholderAssignCategories"].SharedProps.AppearancesSmall.Appearance.Image = Resources.Category;
                                toolbarsManager.Tools["PlaceholderApplyKeywords"].SharedProps.AppearancesSmall.Appearance.Image = Resources.Keyword;

                                toolbarsManager.Tools["PlaceholderInsertMenu"].SharedProps.Caption = ToolbarsManagerStringUtility.ToToolbarString(
                                    AddressableTextEditorUtility.GetCaptionInsertPlaceholderMenu(Program.PreferredTextEditor),
                                    true);
                                toolbarsManager.Tools["PlaceholderInsertMenu"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;

                                toolbarsManager.Tools["PlaceholderClearFilter"].SharedProps.AppearancesSmall.Appearance.Image = Resources.ClearFilter;
                                toolbarsManager.Tools["PlaceholderCopy"].SharedProps.AppearancesSmall.Appearance.Image = Resources.Copy;

                                toolbarsManager.Tools["ArrangeByCoreStatement"].SharedProps.Visible = false;
                                toolbarsManager.Tools["ArrangeByShortTitles"].SharedProps.Visible = true;

                                // Used to show a smaller view for all elements when the window is minimized
                                if (_isMinimized)
                                {
                                    // Same compact-mode toolbar state as in the knowledge branch,
                                    // but only the placeholder filter caption is blanked.
                                    toolbarsManager.Toolbars["MainMenu"].IsMainMenuBar = false;
                                    toolbarsManager.Toolbars["MainMenu"].Visible = false;

                                    toolbarsManager.Tools["PlaceholderFilterText"].SharedProps.Caption = string.Empty;

                                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.AppearancesSmall.Appearance.Image = Resources.ViewRestore;
                                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.Caption = Tools.PublicationAssistant_Restore;
                                }
                                else
                                {
                                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.AppearancesSmall.Appearance.Image = Resources.ViewMinimize;
                                    toolbarsManager.Tools["ViewMiniaturize"].SharedProps.Caption = Tools.PublicationAssistant_Small;
                                }

                                // Update the TopMost button state
                                if (TopMost)
                                {
                                    // Keeps the foreground button's image and check state
                                    // consistent with TopMost, as in the knowledge branch.
                                    toolbarsManager.Tools["ViewKeepWindowInForeground"].SharedProps.AppearancesSmall.Appearance.Image = Resources.WindowInForegroundTrue;
                                    ((StateButtonTool)toolbarsManager.Tools["ViewKeepWindowInForeground"]).Checked = true;
                                }
                                else
                                {
                                    toolbarsManager.Tools["ViewKeepWindowInForeground"].SharedProps.AppearancesSmall.Appearance.Image = Resources.WindowInForegroundFalse;
                                    ((StateButtonTool)toolbarsManager.Tools["ViewKeepWindowInForeground"]).Checked = false;

                                }
                                toolbarsManager.EndInit();
                            }
                            finally
                            {
                                try
                                {
                                    // When we were filtering the references, we want to
                                    // filter the references again.
                                    if (string.IsNullOrEmpty(_lastReferenceFilter) == false)
                                    {
                                        ExecuteFilter();
                                    }

                                    // Always select an element if still nothing selected
                                    if (referenceTree.ActiveNode == null && referenceTree.Nodes.Count > 0)
                                    {
                                        referenceTree.PerformAction(UltraTreeAction.MoveSelectionNextOrPrev, false, false);
                                    }

                                    UpdateReferencePreview();
                                }
                                catch (Exception ex)
                                {
                                    Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
                                }
                            }
                            break;
                        default:
                            // An unexpected value changes no tools and is only logged as a
                            // warning; ConfigureToolbar and RefreshInternal still run below.
                            Telemetry.TrackTrace("Unknown Workspace", SeverityLevel.Warning, ("Workspace", Workspace));
                            break;
                    }

                    // Runs after either branch, so the shared toolbar setup and refresh see the
                    // tools as the selected workspace left them.
                    ConfigureToolbar();

                    RefreshInternal();
                }
                finally
                {
                    // Painting is resumed and the cursor reset on every path, including when a
                    // step above throws.
                    ControlUtility.EndUpdate(paddingPanel);
                    Cursor = Cursors.Default;
                }
            }
        }
        #endregion
    }
}
