/*
 * Resizes the main window's three panes (the explorer bar on the left, the center panel, and the
 * right pane) when a pane is collapsed or expanded, or when a preset layout is chosen. Each method
 * first suspends redrawing, either through the explorer bar's and tab control's BeginUpdate or
 * through the form's own BeginUpdate. It then sets pane widths from the effective width, the pane
 * minimum constants and, for some layouts, widths stored in Program.Settings. It finishes with
 * UpdateSplitterLayout and SaveSplitterSettings, and the update scope is closed in a finally
 * block. The TaskPlanner workspace mostly pins the left pane to its minimum width, while the other
 * workspaces read widths stored for each layout.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Azure;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Internal Methods

        /// <summary>
        /// Applies a preset layout to the active workspace. Each width is the smaller of the stored
        /// width for that layout and whatever room is left once the other panes keep their minimum
        /// or collapsed widths. So a stored width never pushes a neighbouring pane below its
        /// minimum.
        /// </summary>
        internal void ChangeSplitterLayout(MainFormSplitterLayout layout)
        {
            // The current update state is read first so that nested callers keep ownership. Only a
            // call that started BeginUpdate here ends it in the finally block, and a scope opened
            // further out is left open.
            var mainExplorerBarIsUpdating = mainExplorerBar.IsUpdating;
            var mainTabControlIsUpdating = mainTabControl.IsUpdating;

            try
            {
                // This is called with true before any widths change, and is paired with the call
                // with false after all widths are set.
                UpdateReferenceEditorNavigationSplitContainerMinSize(true);

                if (mainExplorerBarIsUpdating == false)
                    mainExplorerBar.BeginUpdate();
                if (mainTabControlIsUpdating == false)
                    mainTabControl.BeginUpdate();

                // Stored widths are looked up against the full client width, but the caps are
                // computed from the effective width, which excludes the main panel padding and
                // both splitters.
                var effectiveWidth = GetEffectiveWidth();
                var clientRectangleWidth = ClientRectangle.Width;

                switch (layout)
                {
                    case MainFormSplitterLayout.ShowAllPanes:
                        {
                            // The left pane is shown, so its width is capped to leave room for
                            // both the center and right minimums.
                            mainExplorerBar.NavigationPaneExpandedState = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Auto;

                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        // For example, with an effective width of 1000, a center
                                        // minimum of 300 and a right minimum of 250, the left pane
                                        // is capped at 450. If the stored width is 500 the left
                                        // pane gets 450, and the center is then capped at 1000 -
                                        // 450 - 250 = 300.
                                        mainExplorerBar.Width = Math.Min(Program.Settings.MainForm.ReferencesSplitterLayoutShowAllPanes.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CenterPaneMinExpandedWidth - RightPaneMinExpandedWidth);
                                        // The center cap uses the left width just assigned, so
                                        // these two assignments must stay in this order.
                                        centerPanel.Width = Math.Min(Program.Settings.MainForm.ReferencesSplitterLayoutShowAllPanes.GetCenterPaneWidth(clientRectangleWidth), effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth);
                                        break;
                                    }
                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        mainExplorerBar.Width = Math.Min(Program.Settings.MainForm.KnowledgeSplitterLayoutShowAllPanes.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CenterPaneMinExpandedWidth - RightPaneMinExpandedWidth);
                                        centerPanel.Width = Math.Min(Program.Settings.MainForm.KnowledgeSplitterLayoutShowAllPanes.GetCenterPaneWidth(clientRectangleWidth), effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth);
                                        break;
                                    }
                                case MainFormWorkspace.TaskPlanner:
                                    {
                                        // TaskPlanner ignores stored widths: the left pane sits at
                                        // its minimum and the center takes all the rest, leaving
                                        // the right pane exactly its minimum.
                                        mainExplorerBar.Width = LeftPaneMinExpandedWidth;

                                        centerPanel.Width = effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth;
                                        break;
                                    }
                                case MainFormWorkspace.AiAssistant:
                                {
                                    mainExplorerBar.Width = Math.Min(Program.Settings.MainForm.AiAssistantSplitterLayoutShowAllPanes.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CenterPaneMinExpandedWidth - RightPaneMinExpandedWidth);
                                    centerPanel.Width = Math.Min(Program.Settings.MainForm.AiAssistantSplitterLayoutShowAllPanes.GetCenterPaneWidth(clientRectangleWidth), effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth);
                                    break;
                                }
                                case MainFormWorkspace.AiPaperSearch:
                                {
                                    mainExplorerBar.Width = Math.Min(Program.Settings.MainForm.AiPaperSearchSplitterLayoutShowAllPanes.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CenterPaneMinExpandedWidth - RightPaneMinExpandedWidth);
                                    centerPanel.Width = Math.Min(Program.Settings.MainForm.AiPaperSearchSplitterLayoutShowAllPanes.GetCenterPaneWidth(clientRectangleWidth), effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth);
                                    break;
                                }
                            }
                            // Workspaces without a case in the inner switch leave the pane widths
                            // unchanged.
                            break;
                        }
                    case MainFormSplitterLayout.HideLeftPane:
                        {
                            // With the left pane hidden, only a collapsed strip is reserved for it
                            // when capping the center width.
                            mainExplorerBar.NavigationPaneExpandedState = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Hidden;

                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        centerPanel.Width = Math.Min(Program.Settings.MainForm.ReferencesSplitterLayoutHideLeftPane.GetCenterPaneWidth(clientRectangleWidth), effectiveWidth - CollapsedWidth - RightPaneMinExpandedWidth);
                                        break;
                                    }
                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        centerPanel.Width = Math.Min(Program.Settings.MainForm.KnowledgeSplitterLayoutHideLeftPane.GetCenterPaneWidth(clientRectangleWidth), effectiveWidth - CollapsedWidth - RightPaneMinExpandedWidth);
                                        break;
                                    }
                                case MainFormWorkspace.TaskPlanner:
                                    {
                                        // Here the center gets the full remainder, because
                                        // TaskPlanner has no stored width.
                                        centerPanel.Width = effectiveWidth - CollapsedWidth - RightPaneMinExpandedWidth;
                                        break;
                                    }
                                case MainFormWorkspace.AiAssistant:
                                {
                                    centerPanel.Width = Math.Min(Program.Settings.MainForm.AiAssistantSplitterLayoutHideLeftPane.GetCenterPaneWidth(clientRectangleWidth), effectiveWidth - CollapsedWidth - RightPaneMinExpandedWidth);
                                    break;
                                }
                                case MainFormWorkspace.AiPaperSearch:
                                {
                                    centerPanel.Width = Math.Min(Program.Settings.MainForm.AiPaperSearchSplitterLayoutHideLeftPane.GetCenterPaneWidth(clientRectangleWidth), effectiveWidth - CollapsedWidth - RightPaneMinExpandedWidth);
                                    break;
                                }
                            }
                            break;
                        }
                    case MainFormSplitterLayout.HideCenterPane:
                        {
                            mainExplorerBar.NavigationPaneExpandedState = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Auto;
                            // Only the left width is set below. The collapsed center's size is
                            // left to UpdateSplitterLayout.
                            centerPanel.IsCollapsed = true;

                            // TaskPlanner has no case here, so its left width stays whatever it
                            // was.
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        // The left pane is capped so that a collapsed center strip
                                        // and the right pane's minimum still fit.
                                        mainExplorerBar.Width = Math.Min(Program.Settings.MainForm.ReferencesSplitterLayoutHideCenterPane.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CollapsedWidth - RightPaneMinExpandedWidth);
                                        break;
                                    }
                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        mainExplorerBar.Width = Math.Min(Program.Settings.MainForm.KnowledgeSplitterLayoutHideCenterPane.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CollapsedWidth - RightPaneMinExpandedWidth);
                                        break;
                                    }
                                case MainFormWorkspace.AiAssistant:
                                {
                                    mainExplorerBar.Width = Math.Min(Program.Settings.MainForm.AiAssistantSplitterLayoutHideCenterPane.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CollapsedWidth - RightPaneMinExpandedWidth);
                                    break;
                                }
                                case MainFormWorkspace.AiPaperSearch:
                                {
                                    mainExplorerBar.Width = Math.Min(Program.Settings.MainForm.AiPaperSearchSplitterLayoutHideCenterPane.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CollapsedWidth - RightPaneMinExpandedWidth);
                                    break;
                                }
                            }


                            break;
                        }
                    case MainFormSplitterLayout.HideRightPane:
                        {
                            mainExplorerBar.NavigationPaneExpandedState = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Auto;

                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        // The left pane is capped so that the center minimum and a
                                        // collapsed right strip still fit.
                                        mainExplorerBar.Width = Math.Min(Program.Settings.MainForm.ReferencesSplitterLayoutHideRightPane.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CenterPaneMinExpandedWidth - CollapsedWidth);
                                        break;
                                    }
                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        mainExplorerBar.Width = Math.Min(Program.Settings.MainForm.KnowledgeSplitterLayoutHideRightPane.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CenterPaneMinExpandedWidth - CollapsedWidth);
                                        break;
                                    }
                                case MainFormWorkspace.TaskPlanner:
                                    {
                                        mainExplorerBar.Width = LeftPaneMinExpandedWidth;
                                        break;
                                    }
                                case MainFormWorkspace.AiAssistant:
                                {
                                    mainExplorerBar.Width =  Math.Min(Program.Settings.MainForm.AiAssistantSplitterLayoutHideRightPane.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CenterPaneMinExpandedWidth - CollapsedWidth);
                                    break;
                                }
                                case MainFormWorkspace.AiPaperSearch:
                                {
                                    mainExplorerBar.Width =  Math.Min(Program.Settings.MainForm.AiPaperSearchSplitterLayoutHideRightPane.GetLeftPaneWidth(clientRectangleWidth), effectiveWidth - CenterPaneMinExpandedWidth - CollapsedWidth);
                                    break;
                                }
                            }

                            // After any left width is chosen, the center takes everything except a
                            // collapsed right strip. This also sets the center for TaskPlanner,
                            // whose left width is its minimum.
                            centerPanel.Width = effectiveWidth - mainExplorerBar.Width - CollapsedWidth;
                            break;
                        }
                    case MainFormSplitterLayout.ShowLeftPaneOnly:
                        {
                            mainExplorerBar.NavigationPaneExpandedState = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Auto;
                            centerPanel.IsCollapsed = true;
                            // The left pane fills the width except for two collapsed strips, one
                            // for the center and one for the right pane.
                            mainExplorerBar.Width = effectiveWidth - CollapsedWidth - CollapsedWidth;
                            break;
                        }
                    case MainFormSplitterLayout.ShowCenterPaneOnly:
                        {
                            mainExplorerBar.NavigationPaneExpandedState = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Hidden;
                            // The center fills the width except for the collapsed left strip and
                            // the collapsed right strip.
                            centerPanel.Width = effectiveWidth - CollapsedWidth - CollapsedWidth;
                            break;
                        }
                    case MainFormSplitterLayout.ShowRightPaneOnly:
                        {
                            mainExplorerBar.NavigationPaneExpandedState = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Hidden;
                            // No widths are assigned here. With the left pane hidden and the
                            // center collapsed, the remaining layout is left to
                            // UpdateSplitterLayout.
                            centerPanel.IsCollapsed = true;
                            break;
                        }
                }

                // The final layout is applied and persisted only after all widths are set, so the
                // saved settings reflect this layout.
                UpdateReferenceEditorNavigationSplitContainerMinSize(false);
                UpdateSplitterLayout();
                SaveSplitterSettings();
            }
            finally
            {
                // Updates end in the reverse order of BeginUpdate, and only for controls whose
                // scope was opened in this method.
                if (mainTabControlIsUpdating == false)
                    mainTabControl.EndUpdate();
                if (mainExplorerBarIsUpdating == false)
                    mainExplorerBar.EndUpdate();
            }

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only the collapsed flag changes. The widths of the other panes are left to
        /// UpdateSplitterLayout, inside a form-level update scope.
        /// </summary>
        private void CollapseCenterPane()
        {
            try
            {
                this.BeginUpdate();

                centerPanel.IsCollapsed = true;

                UpdateSplitterLayout();
                SaveSplitterSettings();
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Hides the explorer bar and, when the right pane is also collapsed (or in TaskPlanner),
        /// gives the freed space to the center.
        /// </summary>
        private void CollapseLeftPane()
        {
            var mainExplorerBarIsUpdating = mainExplorerBar.IsUpdating;
            var mainTabControlIsUpdating = mainTabControl.IsUpdating;

            try
            {
                if (mainExplorerBarIsUpdating == false)
                    mainExplorerBar.BeginUpdate();
                if (mainTabControlIsUpdating == false)
                    mainTabControl.BeginUpdate();

                // This is read before the left pane is hidden, so the branches below use the state
                // from before the change.
                var isRightPaneCollapsed = IsRightPaneCollapsed;

                mainExplorerBar.NavigationPaneExpandedState = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Hidden;

                if (ActiveWorkspace == MainFormWorkspace.TaskPlanner)
                {
                    // In TaskPlanner the center takes all the remaining width, leaving either a
                    // collapsed right strip or the right pane's minimum.
                    var effectiveWidth = GetEffectiveWidth();
                    if (isRightPaneCollapsed)
                        centerPanel.Width = effectiveWidth - mainExplorerBar.Width - CollapsedWidth;
                    else
                        centerPanel.Width = effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth;
                }
                else
                {
                    // In the other workspaces the center is resized only when the right pane is
                    // collapsed; otherwise its width is left unchanged.
                    if (isRightPaneCollapsed)
                    {
                        // This width is derived from the main panel width and both splitter widths
                        // rather than from GetEffectiveWidth.
                        centerPanel.Width = mainPanel.Width - mainExplorerBar.Width - leftSplitter.Width - rightSplitter.Width - CollapsedWidth;
                    }
                }

                UpdateSplitterLayout();
                SaveSplitterSettings();
            }
            finally
            {
                if (mainTabControlIsUpdating == false)
                    mainTabControl.EndUpdate();

                if (mainExplorerBarIsUpdating == false)
                    mainExplorerBar.EndUpdate();
            }
        }

        /// <summary>
        /// Collapses the right pane by widening the center (or the left pane when the center is
        /// collapsed) until only a collapsed strip remains on the right.
        /// </summary>
        private void CollapseRightPane()
        {
            // Padding and effective width are read before the update scope opens, and are reused
            // in every branch below.
            var mainPanelPaddingLeft = mainPanel.Padding.Left;
            var mainPanelPaddingRight = mainPanel.Padding.Right;
            var effectiveWidth = GetEffectiveWidth();

            try
            {
                this.BeginUpdate();

                if (ActiveWorkspace == MainFormWorkspace.TaskPlanner)
                {
                    centerPanel.Width = effectiveWidth - mainExplorerBar.Width - CollapsedWidth;
                    // TaskPlanner sets the collapsed flag itself, and only when it is not already
                    // set.
                    if (rightPanePanel.IsCollapsed == false)
                        rightPanePanel.IsCollapsed = true;
                }
                else
                {
                    if (centerPanel.IsCollapsed)
                    {
                        // This checks whether the space right of the left splitter, less a
                        // collapsed right strip, the right splitter and the padding, is smaller
                        // than the center minimum. For example, with a main panel width of 1000, a
                        // left splitter ending at 800, a strip of 20, a splitter of 5 and padding
                        // of 5, the space is 170, and 170 < 300 shrinks the left pane.
                        if ((mainPanel.Width - leftSplitter.Right - CollapsedWidth - rightSplitter.Width - mainPanelPaddingRight) < CenterPaneMinExpandedWidth)
                        {
                            // The left pane gives up width so the center minimum, both splitters,
                            // the collapsed right strip and the padding all fit.
                            mainExplorerBar.Width = mainPanel.Width - mainPanelPaddingLeft - leftSplitter.Width - CenterPaneMinExpandedWidth - rightSplitter.Width - CollapsedWidth - mainPanelPaddingRight;
                        }
                        else if ((mainPanel.Width - leftSplitter.Right - RightPaneMinExpandedWidth - rightSplitter.Width - mainPanelPaddingRight) < CenterPaneMinExpandedWidth)
                        {
                            // The center takes everything right of the left splitter except the
                            // right splitter, the collapsed strip and the padding.
                            centerPanel.Width = mainPanel.Width - leftSplitter.Right - rightSplitter.Width - CollapsedWidth - mainPanelPaddingRight;
                        }
                        else
                        {
                            centerPanel.Width = mainPanel.Width - leftSplitter.Right - rightSplitter.Width - CollapsedWidth - mainPanelPaddingRight;
                        }
                    }
                    else
                    {
                        // With the center expanded, it takes all space left of a collapsed right
                        // strip, after padding, the left pane and both splitters.
                        centerPanel.Width = mainPanel.Width - mainPanelPaddingLeft - mainExplorerBar.Width - leftSplitter.Width - rightSplitter.Width - CollapsedWidth - mainPanelPaddingRight;
                    }
                }

                UpdateSplitterLayout();
                SaveSplitterSettings();
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Un-collapses the center and fits the panes around it, inside a form-level update scope.
        /// </summary>
        private void ExpandCenterPane()
        {
            try
            {
                this.BeginUpdate();

                // When the right pane is also collapsed, the center keeps its current width and
                // the left pane takes what remains beside a collapsed right strip.
                if (IsCenterPaneCollapsed && IsRightPaneCollapsed)
                {
                    centerPanel.IsCollapsed = false;
                    mainExplorerBar.Width = GetEffectiveWidth() - centerPanel.Width - CollapsedWidth;
                }
                else
                {
                    centerPanel.IsCollapsed = false;
                    // Otherwise the center fills what remains after the left pane and either a
                    // collapsed strip or the right pane's current width.
                    centerPanel.Width = GetEffectiveWidth() - mainExplorerBar.Width - (IsRightPaneCollapsed ? CollapsedWidth : rightPanePanel.Width);
                }

                UpdateSplitterLayout();
                SaveSplitterSettings();
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Shows the explorer bar with at least its minimum width, then reconciles the center and
        /// right widths so that the total fits the effective width.
        /// </summary>
        private void ExpandLeftPane()
        {
            // The effective width is read before any update scope opens, and is used in every
            // branch below.
            var effectiveWidth = GetEffectiveWidth();
            var mainExplorerBarIsUpdating = mainExplorerBar.IsUpdating;
            var mainTabControlIsUpdating = mainTabControl.IsUpdating;

            try
            {
                if (mainExplorerBarIsUpdating == false)
                    mainExplorerBar.BeginUpdate();

                if (mainTabControlIsUpdating == false)
                    mainTabControl.BeginUpdate();

                if (ActiveWorkspace == MainFormWorkspace.TaskPlanner)
                {
                    var isRightPaneCollapsed = IsRightPaneCollapsed;
                    mainExplorerBar.NavigationPaneExpandedState = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Auto;
                    // In TaskPlanner the left pane is reset to its minimum, and the center takes
                    // the rest beside either a collapsed strip or the right pane's minimum.
                    mainExplorerBar.Width = LeftPaneMinExpandedWidth;

                    if (isRightPaneCollapsed)
                        centerPanel.Width = effectiveWidth - mainExplorerBar.Width - CollapsedWidth;
                    else
                        centerPanel.Width = effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth;

                }
                else
                {
                    var isCenterCollapsed = centerPanel.IsCollapsed;
                    var isRightPaneCollapsed = IsRightPaneCollapsed;

                    mainExplorerBar.NavigationPaneExpandedState = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Auto;
                    // A left width below the minimum is raised to it. This happens before any
                    // caps, so a cap below can still reduce it again.
                    if (mainExplorerBar.Width < LeftPaneMinExpandedWidth)
                        mainExplorerBar.Width = LeftPaneMinExpandedWidth;

                    if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible)
                        UpdateReferenceEditorNavigationSplitContainerMinSize(false);

                    if (isCenterCollapsed)
                    {
                        // With the center collapsed, the left pane is capped so that a collapsed
                        // center strip and the right pane's minimum still fit.
                        mainExplorerBar.Width = Math.Min(mainExplorerBar.Width, effectiveWidth - CollapsedWidth - RightPaneMinExpandedWidth);
                    }
                    else if (isRightPaneCollapsed)
                    {
                        // left pane fixed and center pane may expand up to remaining width - effective
                        mainExplorerBar.Width = Math.Min(mainExplorerBar.Width, effectiveWidth - CollapsedWidth - CenterPaneMinExpandedWidth);
                        // The center absorbs all the space beside the capped left pane and a
                        // collapsed right strip.
                        centerPanel.Width = effectiveWidth - mainExplorerBar.Width - CollapsedWidth;
                    }
                    else if (rightPanePanel.IsCollapsed)
                    {

                        // This tests whether all three pane minimums fit. If they do not, the
                        // right pane is counted as a collapsed strip instead of its minimum.
                        if ((effectiveWidth - LeftPaneMinExpandedWidth - CenterPaneMinExpandedWidth - RightPaneMinExpandedWidth) < 0)
                        {
                            // For example, with an effective width of 700, a left width of 250, a
                            // strip of 20 and a center minimum of 300, the center is max(300, 430)
                            // = 430. The left pane is then min(250, 700 - 430 - 20) = 250.
                            var centerPanelValue = Math.Max(CenterPaneMinExpandedWidth, effectiveWidth - mainExplorerBar.Width - CollapsedWidth);

                            mainExplorerBar.Width = Math.Min(mainExplorerBar.Width, effectiveWidth - centerPanelValue - CollapsedWidth);

                            centerPanel.Width = centerPanelValue;
                        }
                        else
                        {
                            // When the minimums fit, the right pane's minimum is reserved instead.
                            // With an effective width of 1000, a left width of 250 and a right
                            // minimum of 250, the center is max(300, 500) = 500 and the left pane
                            // stays 250.
                            var centerPanelValue = Math.Max(CenterPaneMinExpandedWidth, effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth);

                            mainExplorerBar.Width = Math.Min(mainExplorerBar.Width, effectiveWidth - centerPanelValue - RightPaneMinExpandedWidth);

                            centerPanel.Width = centerPanelValue;
                        }
                    }
                }

                UpdateSplitterLayout();
                SaveSplitterSettings();
            }
            finally
            {
                if (mainTabControlIsUpdating == false)
                    mainTabControl.EndUpdate();

                if (mainExplorerBarIsUpdating == false)
                    mainExplorerBar.EndUpdate();
            }
        }

        /// <summary>
        /// Opens the right pane at its preferred width where room allows, taking space first from
        /// free width, then from the center down to its minimum, then from the left pane.
        /// </summary>
        private void ExpandRightPane()
        {
            var effectiveWidth = GetEffectiveWidth();

            try
            {
                this.BeginUpdate();

                if (ActiveWorkspace == MainFormWorkspace.TaskPlanner)
                {
                    // In TaskPlanner the right pane gets exactly its minimum, and the center
                    // shrinks to make room.
                    centerPanel.Width = effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth;
                }
                else
                {
                    if (centerPanel.IsCollapsed)
                    {
                        // With the center collapsed, the left pane takes what remains after the
                        // preferred right width and a collapsed center strip, but never less than
                        // its minimum.
                        mainExplorerBar.Width = Math.Max(LeftPaneMinExpandedWidth, effectiveWidth - CollapsedWidth - rightPanePanel.PreferredWidth);
                    }
                    else if (IsLeftPaneCollapsed)
                    {
                        // With the left pane collapsed, the center plays the same role and never
                        // drops below its minimum.
                        centerPanel.Width = Math.Max(CenterPaneMinExpandedWidth, effectiveWidth - CollapsedWidth - rightPanePanel.PreferredWidth);
                    }
                    else
                    {
                        // When the current widths plus the preferred right width leave free space,
                        // the center grows into it.
                        if ((effectiveWidth - mainExplorerBar.Width - centerPanel.Width - rightPanePanel.PreferredWidth) > 0)
                        {
                            centerPanel.Width = effectiveWidth - mainExplorerBar.Width - rightPanePanel.PreferredWidth;
                        }
                        else if ((effectiveWidth - LeftPaneMinExpandedWidth - CenterPaneMinExpandedWidth - RightPaneMinExpandedWidth) < 0)
                        {
                            // If the three minimums cannot fit side by side, the left pane is
                            // hidden and the center is sized beside a collapsed left strip.
                            mainExplorerBar.NavigationPaneExpandedState = Infragistics.Win.UltraWinExplorerBar.NavigationPaneExpandedState.Hidden;
                            centerPanel.Width = Math.Max(CenterPaneMinExpandedWidth, effectiveWidth - CollapsedWidth - rightPanePanel.PreferredWidth);
                        }
                        else
                        {
                            // This is the overflow: how much the current left and center widths
                            // plus the preferred right width exceed the effective width, as a
                            // positive number.
                            var remainingWidthFreeSpace = (effectiveWidth - mainExplorerBar.Width - centerPanel.Width - rightPanePanel.PreferredWidth) * -1;
                            // The center shrinks by the overflow, but not below its minimum.
                            var minimumDistributableCenterPanelWidth = Math.Max(CenterPaneMinExpandedWidth, centerPanel.Width - remainingWidthFreeSpace);   //needed max to keep CenterPaneMinExpandedWidth 
                            // What is left is the overflow the center could not absorb. For
                            // example, with an effective width of 1000, a left width of 400, a
                            // center of 350 and a preferred right width of 400, the overflow is
                            // 150. The center drops to 300 and 100 remains.
                            remainingWidthFreeSpace -= centerPanel.Width - minimumDistributableCenterPanelWidth;
                            if (remainingWidthFreeSpace == 0)
                            {
                                // If the center absorbed the whole overflow, the left pane is
                                // untouched.
                                centerPanel.Width = minimumDistributableCenterPanelWidth;
                            }
                            else
                            {
                                // The right pane gives up the rest, down to its minimum.
                                // Continuing the example with a right minimum of 350, it is
                                // max(350, 300) = 350.
                                var minimumDistributableRightPanelWidth = Math.Max(RightPaneMinExpandedWidth, rightPanePanel.PreferredWidth - remainingWidthFreeSpace);
                                // Whatever still exceeds the effective width is taken from the
                                // left pane. Here 400 + 300 + 350 - 1000 = 50, so the left pane
                                // shrinks to 350.
                                var remainingFreeSpace = mainExplorerBar.Width + minimumDistributableCenterPanelWidth + minimumDistributableRightPanelWidth - effectiveWidth;
                                mainExplorerBar.Width -= remainingFreeSpace;
                                centerPanel.Width = minimumDistributableCenterPanelWidth;
                            }
                        }
                    }
                }

                UpdateSplitterLayout();
                SaveSplitterSettings();
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Returns the width the three panes can share: the client width minus the main panel's
        /// left and right padding and both splitter widths.
        /// </summary>
        private int GetEffectiveWidth()
        {
            var mainPanelPaddingLeft = mainPanel.Padding.Left;
            var mainPanelPaddingRight = mainPanel.Padding.Right;

            return ClientSize.Width - mainPanelPaddingLeft - leftSplitter.Width - rightSplitter.Width - mainPanelPaddingRight;
        }

        #endregion
    }
}
