/*
 * Holds the sizing rules of the main window's three panes: the left explorer bar, the centre panel
 * and the right pane. Collapse properties act only on a real change, and then call the matching
 * expand or collapse method. After a resize, the right pane is collapsed first if all three
 * expanded panes cannot fit. The explorer bar and centre widths are then set from the remaining
 * width, and the layout is applied, saved and repainted.
 */
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using System.Windows.Forms;
using System;

namespace ZenlaNia.Citavi.Shell
{
    /////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// This is the Main Form of Citavi 5
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Properties

        /// <summary>
        /// These widths are static with private setters, so they are shared by all MainForm
        /// instances and set only inside the class.
        /// </summary>
        public static int CenterPaneMinExpandedWidth { get; private set; }

        public static int CollapsedWidth { get; private set; }

        /// <summary>
        /// ChangeLeftPaneMinExpandedWidth updates the backing field together with the explorer
        /// bar's flyout minimum size.
        /// </summary>
        public static int LeftPaneMinExpandedWidth
        {
            get { return _leftPaneMinExpandedWidth; }
        }

        public bool IsCenterPaneCollapsed
        {
            get { return centerPanel.IsCollapsed; }
            set
            {
                // Setting the current value does nothing; otherwise the pane is toggled through
                // ExpandCenterPane or CollapseCenterPane.
                if (value == IsCenterPaneCollapsed)
                    return;

                if (IsCenterPaneCollapsed)
                    ExpandCenterPane();
                else
                    CollapseCenterPane();
            }
        }

        public bool IsLeftPaneCollapsed
        {
            // Any navigation-pane state other than Expanded counts as collapsed.
            get { return mainExplorerBar.NavigationPaneExpandedState != NavigationPaneExpandedState.Expanded; }
            set
            {
                if (value == IsLeftPaneCollapsed)
                    return;

                if (IsLeftPaneCollapsed)
                    ExpandLeftPane();
                else
                    CollapseLeftPane();
            }
        }

        public bool IsRightPaneCollapsed
        {
            get { return rightPanePanel.IsCollapsed; }
            set
            {
                if (value == IsRightPaneCollapsed)
                    return;

                if (IsRightPaneCollapsed)
                    ExpandRightPane();
                else
                    CollapseRightPane();
            }
        }

        public static int RightPaneMinExpandedWidth { get; private set; }

        #endregion Properties

        #region Methods

        private void AdjustSplittersAfterResize()
        {
            if (_initializing)
                return;

            //We cannot validate the sum with our Panle Size, because we are not sure if the current session already updated the left panel size to acurate Version.
            var effectiveWidth = GetEffectiveWidth();
            // A negative effective width ends the method before anything is resized or saved.
            if (effectiveWidth < 0) return;

            // All three panes are expanded but cannot fit with the right pane at its minimum, so
            // the right pane is collapsed to free space.
            if (!IsRightPaneCollapsed && !IsLeftPaneCollapsed && !IsCenterPaneCollapsed &&
                effectiveWidth < mainExplorerBar.Width + centerPanel.Width + RightPaneMinExpandedWidth)
            {
                #region Left + Center < Main Form

                rightPanePanel.IsCollapsed = true;

                if (ActiveWorkspace == MainFormWorkspace.TaskPlanner)
                {
                    // In the task planner the explorer bar keeps its width, and the centre takes
                    // the rest less one collapsed strip.
                    centerPanel.Width = effectiveWidth - mainExplorerBar.Width - CollapsedWidth;
                }
                else
                {
                    if (centerPanel.IsCollapsed)
                    {
                        mainExplorerBar.Width = effectiveWidth - CollapsedWidth - CollapsedWidth;
                    }
                    else
                    {
                        // If the centre would fall below its minimum, the explorer bar shrinks
                        // instead. Example: effective 1000, strip 20, minimum 400, explorer 700:
                        // 280 is too small, so the explorer becomes 580 and the centre 400.
                        if (effectiveWidth - mainExplorerBar.Width - CollapsedWidth <
                            CenterPaneMinExpandedWidth)
                        {
                            mainExplorerBar.Width = effectiveWidth - CenterPaneMinExpandedWidth - CollapsedWidth;
                            centerPanel.Width = CenterPaneMinExpandedWidth;
                        }
                        else
                        {
                            centerPanel.Width = effectiveWidth - mainExplorerBar.Width - CollapsedWidth;
                        }
                    }
                }

                #endregion Left + Center < Main Form
            }
            else
            {
                #region Left + Center >= Main Form

                // Outside the task planner only a collapsed right pane triggers refitting; an
                // expanded right pane leaves the widths alone.
                if (ActiveWorkspace == MainFormWorkspace.TaskPlanner)
                {
                    if (IsRightPaneCollapsed)
                    {
                        centerPanel.Width = effectiveWidth - mainExplorerBar.Width - CollapsedWidth;

                        if (!rightPanePanel.IsCollapsed)
                            rightPanePanel.IsCollapsed = true;
                    }
                    else
                    {
                        // The centre takes what is left after the explorer bar and the right
                        // pane's minimum width.
                        centerPanel.Width = effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth;
                    }
                }
                else
                {
                    if (IsRightPaneCollapsed)
                    {
                        if (centerPanel.IsCollapsed)
                        {
                            mainExplorerBar.Width = effectiveWidth - CollapsedWidth - CollapsedWidth;
                        }
                        else
                        {
                            if (effectiveWidth - mainExplorerBar.Width - CollapsedWidth < CenterPaneMinExpandedWidth)
                            {
                                mainExplorerBar.Width = effectiveWidth - CenterPaneMinExpandedWidth - CollapsedWidth;
                                centerPanel.Width = CenterPaneMinExpandedWidth;
                            }
                            else
                            {
                                centerPanel.Width = effectiveWidth - mainExplorerBar.Width - CollapsedWidth;
                            }
                        }

                        if (!rightPanePanel.IsCollapsed)
                            rightPanePanel.IsCollapsed = true;
                    }
                }

                #endregion Left + Center >= Main Form
            }

            // Each path past the early returns applies the new layout, stores it and repaints.
            UpdateSplitterLayout();
            SaveSplitterSettings();
            Refresh();
        }

        private void ChangeLeftPaneMinExpandedWidth(int value)
        {
            _leftPaneMinExpandedWidth = value;
            mainExplorerBar.NavigationPaneFlyoutMinimumSize = new System.Drawing.Size(value, 0);
        }

        #endregion Methods
    }
}
