/*
 * Applies, stores and drags the three-pane layout of the main form: the explorer bar on the left,
 * centerPanel in the middle and rightPanePanel on the right. MouseDown on a splitter records the
 * start X. MouseMove on the left splitter opens one or two DragForm previews once the pointer has
 * moved far enough, then snaps the previews to minimum or collapsed positions. MouseUp turns the
 * preview positions into widths for mainExplorerBar and centerPanel, calls UpdateSplitterLayout
 * and then SaveSplitterSettings, and closes the previews. SaveSplitterSettings and
 * UpdateSplitterLayout do nothing while _initializing is true. The collapse-button and
 * double-click handlers only flip the collapse flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm
	{
		#region Properties

		#endregion


		#region Methods

		/// <summary>
		/// Saves the splitter layouts for the current workspace
		/// </summary>
		private void SaveSplitterSettings()
		{
			// Nothing is written while _initializing is true, so size changes made during set-up
			// never overwrite the stored layout.
			if (_initializing) return;

			//save splitter settings independently for each workspace
			switch (ActiveWorkspace)
			{
				case MainFormWorkspace.ReferenceEditor:
					// When the left pane is minimized, a collapsed center is tested before a
					// collapsed right pane. With both collapsed, the result is therefore
					// ShowRightPaneOnly. Only the HideLeftPane layout stores a width here.
					if (mainExplorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.MinimizedNormal)
					{
						if (centerPanel.IsCollapsed)
						{
							Program.Settings.MainForm.ReferencesActiveSplitterLayout = MainFormSplitterLayout.ShowRightPaneOnly;
						}
						else if (rightPanePanel.IsCollapsed)
						{
							Program.Settings.MainForm.ReferencesActiveSplitterLayout = MainFormSplitterLayout.ShowCenterPaneOnly;
						}
						else
						{
							Program.Settings.MainForm.ReferencesActiveSplitterLayout = MainFormSplitterLayout.HideLeftPane;
							// Each layout has its own settings object, so widths saved under
							// HideLeftPane never replace those saved under ShowAllPanes. The set
							// methods receive the total width together with the pane width.
							Program.Settings.MainForm.ReferencesSplitterLayoutHideLeftPane.SetCenterPaneWidth(ClientRectangle.Width, centerPanel.Width);
						}
					}
					else
					{
						// The filter-tab splitter is stored as a fraction of the container width.
						// For example, SplitterDistance 300 in a width of 600 gives 0.5.
						// Convert.ToSingle makes the division floating point; integer division
						// would give 0.
						if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && Program.Settings.MainForm.ReferenceEditorFilterTabsVisible)
						{
							Program.Settings.MainForm.ReferenceEditorNavigationSplitterRelativeDistance = Convert.ToSingle(this.referenceEditorNavigationSplitContainer.SplitterDistance) / referenceEditorNavigationSplitContainer.Width;
						}

						// With the left pane visible and both other panes collapsed, the result is
						// ShowLeftPaneOnly and no width is stored. No layout with a single visible
						// pane stores a width.
						if (centerPanel.IsCollapsed)
						{
							if (rightPanePanel.IsCollapsed)
							{
								Program.Settings.MainForm.ReferencesActiveSplitterLayout = MainFormSplitterLayout.ShowLeftPaneOnly;
							}
							else
							{
								Program.Settings.MainForm.ReferencesActiveSplitterLayout = MainFormSplitterLayout.HideCenterPane;
								Program.Settings.MainForm.ReferencesSplitterLayoutHideCenterPane.SetLeftPaneWidth(ClientRectangle.Width, mainExplorerBar.Width);
							}
						}
						else if (rightPanePanel.IsCollapsed)
						{
							// The right pane is hidden, so both the left width and the center
							// width are stored against the client width.
							Program.Settings.MainForm.ReferencesActiveSplitterLayout = MainFormSplitterLayout.HideRightPane;
							Program.Settings.MainForm.ReferencesSplitterLayoutHideRightPane.SetLeftPaneWidth(ClientRectangle.Width, mainExplorerBar.Width);
							Program.Settings.MainForm.ReferencesSplitterLayoutHideRightPane.SetCenterPaneWidth(ClientRectangle.Width, centerPanel.Width);
						}
						else
						{
							// All three panes are visible, so both the left and the center width
							// are stored. The right pane takes what remains.
							Program.Settings.MainForm.ReferencesActiveSplitterLayout = MainFormSplitterLayout.ShowAllPanes;
							Program.Settings.MainForm.ReferencesSplitterLayoutShowAllPanes.SetLeftPaneWidth(ClientRectangle.Width, mainExplorerBar.Width);
							Program.Settings.MainForm.ReferencesSplitterLayoutShowAllPanes.SetCenterPaneWidth(ClientRectangle.Width, centerPanel.Width);
						}
					}
					break;
				case MainFormWorkspace.KnowledgeOrganizer:
					if (mainExplorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.MinimizedNormal)
					{
						if (centerPanel.IsCollapsed)
						{
							Program.Settings.MainForm.KnowledgeActiveSplitterLayout = MainFormSplitterLayout.ShowRightPaneOnly;
						}
						else if (rightPanePanel.IsCollapsed)
						{
							Program.Settings.MainForm.KnowledgeActiveSplitterLayout = MainFormSplitterLayout.ShowCenterPaneOnly;
						}
						else
						{
							Program.Settings.MainForm.KnowledgeActiveSplitterLayout = MainFormSplitterLayout.HideLeftPane;
							// This workspace measures pane widths against mainPanel.Width instead
							// of ClientRectangle.Width, so its stored values are relative to a
							// different total.
							Program.Settings.MainForm.KnowledgeSplitterLayoutHideLeftPane.SetCenterPaneWidth(mainPanel.Width, centerPanel.Width);
						}
					}
					else
					{
						if (centerPanel.IsCollapsed)
						{
							if (rightPanePanel.IsCollapsed)
							{
								Program.Settings.MainForm.KnowledgeActiveSplitterLayout = MainFormSplitterLayout.ShowLeftPaneOnly;
							}
							else
							{
								Program.Settings.MainForm.KnowledgeActiveSplitterLayout = MainFormSplitterLayout.HideCenterPane;
								Program.Settings.MainForm.KnowledgeSplitterLayoutHideCenterPane.SetLeftPaneWidth(mainPanel.Width, mainExplorerBar.Width);
							}
						}
						else if (rightPanePanel.IsCollapsed)
						{
							Program.Settings.MainForm.KnowledgeActiveSplitterLayout = MainFormSplitterLayout.HideRightPane;
							Program.Settings.MainForm.KnowledgeSplitterLayoutHideRightPane.SetLeftPaneWidth(mainPanel.Width, mainExplorerBar.Width);
							Program.Settings.MainForm.KnowledgeSplitterLayoutHideRightPane.SetCenterPaneWidth(mainPanel.Width, centerPanel.Width);
						}
						else
						{
							Program.Settings.MainForm.KnowledgeActiveSplitterLayout = MainFormSplitterLayout.ShowAllPanes;
							Program.Settings.MainForm.KnowledgeSplitterLayoutShowAllPanes.SetLeftPaneWidth(mainPanel.Width, mainExplorerBar.Width);
							Program.Settings.MainForm.KnowledgeSplitterLayoutShowAllPanes.SetCenterPaneWidth(mainPanel.Width, centerPanel.Width);
						}
					}
					break;
				case MainFormWorkspace.TaskPlanner:
					// TaskPlanner never reads centerPanel.IsCollapsed. It picks one of four
					// layouts from the explorer bar state and the right pane alone, and stores no
					// widths.
					if (mainExplorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.MinimizedNormal)
					{
						if (rightPanePanel.IsCollapsed) Program.Settings.MainForm.TaskPlannerActiveSplitterLayout = MainFormSplitterLayout.ShowCenterPaneOnly;
						else Program.Settings.MainForm.TaskPlannerActiveSplitterLayout = MainFormSplitterLayout.HideLeftPane;
					}
					else
					{
						if (rightPanePanel.IsCollapsed) Program.Settings.MainForm.TaskPlannerActiveSplitterLayout = MainFormSplitterLayout.HideRightPane;
						else Program.Settings.MainForm.TaskPlannerActiveSplitterLayout = MainFormSplitterLayout.ShowAllPanes;
					}
					break;
				case MainFormWorkspace.AiAssistant:
					if (mainExplorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.MinimizedNormal)
					{
						if (centerPanel.IsCollapsed)
						{
							Program.Settings.MainForm.AiAssistantActiveSplitterLayout = MainFormSplitterLayout.ShowRightPaneOnly;
						}
						else if (rightPanePanel.IsCollapsed)
						{
							Program.Settings.MainForm.AiAssistantActiveSplitterLayout = MainFormSplitterLayout.ShowCenterPaneOnly;
						}
						else
						{
							Program.Settings.MainForm.AiAssistantActiveSplitterLayout = MainFormSplitterLayout.HideLeftPane;
							// Same decision tree as ReferenceEditor, written to the AiAssistant
							// settings and measured against ClientRectangle.Width.
							Program.Settings.MainForm.AiAssistantSplitterLayoutHideLeftPane.SetCenterPaneWidth(ClientRectangle.Width, centerPanel.Width);
						}
					}
					else
					{
						if (centerPanel.IsCollapsed)
						{
							if (rightPanePanel.IsCollapsed)
							{
								Program.Settings.MainForm.AiAssistantActiveSplitterLayout = MainFormSplitterLayout.ShowLeftPaneOnly;
							}
							else
							{
								Program.Settings.MainForm.AiAssistantActiveSplitterLayout = MainFormSplitterLayout.HideCenterPane;
								Program.Settings.MainForm.AiAssistantSplitterLayoutHideCenterPane.SetLeftPaneWidth(ClientRectangle.Width, mainExplorerBar.Width);
							}
						}
						else if (rightPanePanel.IsCollapsed)
						{
							Program.Settings.MainForm.AiAssistantActiveSplitterLayout = MainFormSplitterLayout.HideRightPane;
							Program.Settings.MainForm.AiAssistantSplitterLayoutHideRightPane.SetLeftPaneWidth(ClientRectangle.Width, mainExplorerBar.Width);
							Program.Settings.MainForm.AiAssistantSplitterLayoutHideRightPane.SetCenterPaneWidth(ClientRectangle.Width, centerPanel.Width);
						}
						else
						{
							Program.Settings.MainForm.AiAssistantActiveSplitterLayout = MainFormSplitterLayout.ShowAllPanes;
							Program.Settings.MainForm.AiAssistantSplitterLayoutShowAllPanes.SetLeftPaneWidth(ClientRectangle.Width, mainExplorerBar.Width);
							Program.Settings.MainForm.AiAssistantSplitterLayoutShowAllPanes.SetCenterPaneWidth(ClientRectangle.Width, centerPanel.Width);
						}
					}
					break;
				case MainFormWorkspace.AiPaperSearch:
					if (mainExplorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.MinimizedNormal)
					{
						if (centerPanel.IsCollapsed)
						{
							Program.Settings.MainForm.AiPaperSearchActiveSplitterLayout = MainFormSplitterLayout.ShowRightPaneOnly;
						}
						else if (rightPanePanel.IsCollapsed)
						{
							Program.Settings.MainForm.AiPaperSearchActiveSplitterLayout = MainFormSplitterLayout.ShowCenterPaneOnly;
						}
						else
						{
							Program.Settings.MainForm.AiPaperSearchActiveSplitterLayout = MainFormSplitterLayout.HideLeftPane;
							// Same decision tree again, written to the AiPaperSearch settings.
							Program.Settings.MainForm.AiPaperSearchSplitterLayoutHideLeftPane.SetCenterPaneWidth(ClientRectangle.Width, centerPanel.Width);
						}
					}
					else
					{
						if (centerPanel.IsCollapsed)
						{
							if (rightPanePanel.IsCollapsed)
							{
								Program.Settings.MainForm.AiPaperSearchActiveSplitterLayout = MainFormSplitterLayout.ShowLeftPaneOnly;
							}
							else
							{
								Program.Settings.MainForm.AiPaperSearchActiveSplitterLayout = MainFormSplitterLayout.HideCenterPane;
								Program.Settings.MainForm.AiPaperSearchSplitterLayoutHideCenterPane.SetLeftPaneWidth(ClientRectangle.Width, mainExplorerBar.Width);
							}
						}
						else if (rightPanePanel.IsCollapsed)
						{
							Program.Settings.MainForm.AiPaperSearchActiveSplitterLayout = MainFormSplitterLayout.HideRightPane;
							Program.Settings.MainForm.AiPaperSearchSplitterLayoutHideRightPane.SetLeftPaneWidth(ClientRectangle.Width, mainExplorerBar.Width);
							Program.Settings.MainForm.AiPaperSearchSplitterLayoutHideRightPane.SetCenterPaneWidth(ClientRectangle.Width, centerPanel.Width);
						}
						else
						{
							Program.Settings.MainForm.AiPaperSearchActiveSplitterLayout = MainFormSplitterLayout.ShowAllPanes;
							Program.Settings.MainForm.AiPaperSearchSplitterLayoutShowAllPanes.SetLeftPaneWidth(ClientRectangle.Width, mainExplorerBar.Width);
							Program.Settings.MainForm.AiPaperSearchSplitterLayoutShowAllPanes.SetCenterPaneWidth(ClientRectangle.Width, centerPanel.Width);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Both panels get a minimum of 200 scaled units only when setToZero is false,
		/// ReferenceEditor is active, the left pane is expanded and the filter tabs are visible.
		/// Otherwise both minimums drop to 0 so the container can shrink freely. Any exception is
		/// passed to Track and swallowed rather than thrown to the caller.
		/// </summary>
		private void UpdateReferenceEditorNavigationSplitContainerMinSize(bool setToZero = false)
		{
			try
			{
				if (!setToZero && ActiveWorkspace == MainFormWorkspace.ReferenceEditor && IsLeftPaneCollapsed == false && Program.Settings.MainForm.ReferenceEditorFilterTabsVisible)
				{
					referenceEditorNavigationSplitContainer.Panel1MinSize = Control2.ScaleX(200);
					referenceEditorNavigationSplitContainer.Panel2MinSize = Control2.ScaleX(200);
				}
				else
				{
					// The minimums are cleared whenever any of the conditions above fails, for
					// example when the left pane is collapsed.
					referenceEditorNavigationSplitContainer.Panel1MinSize = 0;
					referenceEditorNavigationSplitContainer.Panel2MinSize = 0;
				}
			}
			catch (Exception ex)
			{
				ex.Track();
			}
		}

		/// <summary>
		/// Copies the collapse flags onto the splitters. For ReferenceEditor only, it also moves
		/// the navigation toolbar and the heading label depending on the explorer bar state. All
		/// other workspaces get only the splitter update.
		/// </summary>
		private void UpdateSplitterLayout()
		{
			if (_initializing) return;

			// The flags are what the toggle handlers change, so this call is what makes the
			// splitters show them.
			leftSplitter.IsCollapsed = IsLeftPaneCollapsed;
			rightSplitter.IsCollapsed = IsRightPaneCollapsed;

			switch (ActiveWorkspace)
			{
				case MainFormWorkspace.ReferenceEditor:
					if (mainExplorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.MinimizedNormal)
					{
						try
						{
							// BeginUpdate is matched by EndUpdate in the finally block, so the
							// toolbar manager is resumed even if one of the steps throws.
							ReferenceEditorNavigationTBM.BeginUpdate();

							ReferenceEditorNavigationTBM.ToolbarSettings.BorderStyleDocked = Infragistics.Win.UIElementBorderStyle.None;
							ReferenceEditorNavigationTBM.DrawLineBelow = false;
							ReferenceEditorNavigationTBM.InheritColorScheme = false;

							// With the left pane minimized, the toolbar docks into
							// outsourcedReferenceNavigationPanel. The heading then starts 13
							// scaled units to the right of that panel and stretches to 10 units
							// short of the form's edge. For example, at a scale of 1, panel Right
							// 200 and form Width 1000 give Left 213 and Width 777.
							ReferenceEditorNavigationTBM.DockWithinContainer = outsourcedReferenceNavigationPanel;
							headingLabel.Left = outsourcedReferenceNavigationPanel.Right + Control2.ScaleX(13);
							headingLabel.Width = this.Width - headingLabel.Left - Control2.ScaleX(10);
							// The "ToolsMenu" and "Dummy" tools are hidden while docked in the
							// outsourced panel and shown again when the toolbar returns to the
							// explorer bar.
							ReferenceEditorNavigationTBM.Tools["ToolsMenu"].SharedProps.Visible = false;
							ReferenceEditorNavigationTBM.Tools["Dummy"].SharedProps.Visible = false;
						}
						finally
						{
							ReferenceEditorNavigationTBM.EndUpdate();
						}
					}
					else
					{
						try
						{
							ReferenceEditorNavigationTBM.BeginUpdate();
							ReferenceEditorNavigationTBM.ToolbarSettings.BorderStyleDocked = Infragistics.Win.UIElementBorderStyle.Solid;
							ReferenceEditorNavigationTBM.DrawLineBelow = true;
							ReferenceEditorNavigationTBM.InheritColorScheme = true;

							// With the explorer bar expanded, the toolbar goes back inside it and
							// the heading aligns with the left edge of the outsourced panel.
							ReferenceEditorNavigationTBM.DockWithinContainer = explorerBarReferencesContainerInnerPanel;
							headingLabel.Left = outsourcedReferenceNavigationPanel.Left;
							headingLabel.Width = this.Width - headingLabel.Left - Control2.ScaleX(10);
							ReferenceEditorNavigationTBM.Tools["ToolsMenu"].SharedProps.Visible = true;
							ReferenceEditorNavigationTBM.Tools["Dummy"].SharedProps.Visible = true;
						}
						finally
						{
							ReferenceEditorNavigationTBM.EndUpdate();
						}

					}
					break;
			}
		}

		/// <summary>
		/// Only the flag changes here. The splitter picks it up on the next UpdateSplitterLayout.
		/// </summary>
		private void leftSplitter_CollapseButtonClicked(object sender, EventArgs e)
		{
			IsLeftPaneCollapsed = !IsLeftPaneCollapsed;
		}

		private void leftSplitter_DoubleClick(object sender, EventArgs e)
		{
			IsLeftPaneCollapsed = !IsLeftPaneCollapsed;
		}

		/// <summary>
		/// The start X is in the splitter's own client coordinates. A press on the collapse button
		/// leaves the old start value, so the drag threshold in MouseMove is measured from that
		/// value.
		/// </summary>
		private void leftSplitter_MouseDown(object sender, MouseEventArgs e)
		{
			//initialize splitter drag properties
			if (e.Button == MouseButtons.Left && !leftSplitter.IsMouseOverCollapseButton)
			{
				_splitterInitialX = e.X;
			}
		}

		private void leftSplitter_MouseMove(object sender, MouseEventArgs e)
		{
			// Only left-button drags move a preview. Mouse moves without the button pressed return
			// at once.
			if (e.Button != MouseButtons.Left) return;

			// TaskPlanner drags only the left preview. Its snapping also allows just two results:
			// the expanded minimum or the collapsed position.
			if (ActiveWorkspace == MainFormWorkspace.TaskPlanner)
			{
				//get padding values from mainPanel
				var padL = mainPanel.Padding.Left;

				//initialize the DragForm if the mouse went down
				if (_splitterLeftDragForm == null && Math.Abs(_splitterInitialX - e.X) > SystemInformation.DragSize.Width / 2)
				{
					// Screen positions and limits are captured once at drag start. Later moves and
					// MouseUp reuse them from these fields.
					_splitterLeftScreenLocation = mainPanel.PointToScreen(leftSplitter.Location);
					_splitterParentScreenRect = mainPanel.Parent.RectangleToScreen(mainPanel.ClientRectangle);
					// Expanded minimum is the parent's screen left plus the minimum width plus
					// left padding. The collapsed position uses CollapsedWidth in place of the
					// minimum width.
					_splitterLeftExpandedMinimum = _splitterParentScreenRect.Left + LeftPaneMinExpandedWidth + padL;
					_splitterLeftCollapsed = _splitterParentScreenRect.Left + CollapsedWidth + padL;

					_splitterLeftDragForm = new DragForm(ColorScheme);
					_splitterLeftDragForm.Show();
					_splitterLeftDragForm.Location = _splitterLeftScreenLocation;
					_splitterLeftDragForm.Size = leftSplitter.Size;
				}

				//if the drag form was initialized, resize it
				if (_splitterLeftDragForm == null) return;

				// Candidate position: the splitter's start screen X moved by the pointer offset
				// since MouseDown. For example, start 500, initial X 3 and e.X -50 give 447.
				var sizeLeft = _splitterLeftScreenLocation.X + e.X - _splitterInitialX;

				//check and correct maximum and minimum pane sizes
				if (sizeLeft < _splitterLeftExpandedMinimum) // left splitter is near the top pane minimum, so check the collapsing
				{
					// When the bar is minimized, the splitter starts near the collapsed position.
					// Moving more than 40 pixels right of the start opens the pane to the minimum
					// width; less keeps it collapsed.
					if (mainExplorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.MinimizedNormal)
					{
						// center pane is far away, so keep the center pane from collapsing
						if (sizeLeft > _splitterLeftScreenLocation.X + 40)
						{
							sizeLeft = _splitterLeftExpandedMinimum;
						}
						//center pane can collapse without further user interaction
						else
						{
							sizeLeft = _splitterLeftCollapsed;
						}
					}
					else
					{
						// When expanded, the collapse zone begins a quarter of the minimum width
						// below the minimum. With parent left 0, no padding and a minimum of 325,
						// the limit is 325 - 81 = 244: a candidate of 250 snaps to 325, and 200
						// collapses.
						if (sizeLeft < _splitterParentScreenRect.Left + padL + LeftPaneMinExpandedWidth - LeftPaneMinExpandedWidth / 4)
						{
							// Collapse area
							sizeLeft = _splitterLeftCollapsed;
						}
						else
						{
							sizeLeft = _splitterLeftExpandedMinimum;
						}
					}
				}
				else
				{
					// At or above the minimum, the TaskPlanner preview is pinned to the minimum,
					// so a wider drag still ends at the minimum width.
					sizeLeft = _splitterLeftExpandedMinimum;
				}

				_splitterLeftDragForm.Left = sizeLeft;
			}
			else
			{
				//get padding values from mainPanel
				var padL = mainPanel.Padding.Left;
				var padR = mainPanel.Padding.Right;

				//initialize the DragForm if the mouse went down
				if (_splitterLeftDragForm == null && Math.Abs(_splitterInitialX - e.X) > SystemInformation.DragSize.Width / 2)
				{
					_splitterLeftScreenLocation = mainPanel.PointToScreen(leftSplitter.Location);
					_splitterRightScreenLocation = mainPanel.PointToScreen(rightSplitter.Location);
					_splitterParentScreenRect = mainPanel.Parent.RectangleToScreen(mainPanel.ClientRectangle);
					_splitterLeftExpandedMinimum = _splitterParentScreenRect.Left + LeftPaneMinExpandedWidth + padL;
					// Right-side limits are measured in from the parent's screen right,
					// subtracting the right pane's minimum (or CollapsedWidth), the right padding
					// and the right splitter's width.
					_splitterRightExpandedMinimum = _splitterParentScreenRect.Right - RightPaneMinExpandedWidth - padR - rightSplitter.Width;
					_splitterLeftCollapsed = _splitterParentScreenRect.Left + CollapsedWidth + padL;
					_splitterRightCollapsed = _splitterParentScreenRect.Right - CollapsedWidth - rightSplitter.Width - padR;

					_splitterLeftDragForm = new DragForm(ColorScheme);
					_splitterLeftDragForm.Show();
					_splitterLeftDragForm.Location = _splitterLeftScreenLocation;
					_splitterLeftDragForm.Size = leftSplitter.Size;

					// A right preview exists only when the right pane is expanded at drag start,
					// so _splitterRightDragForm stays null otherwise.
					if (!rightPanePanel.IsCollapsed)
					{
						_splitterRightDragForm = new DragForm(ColorScheme);
						_splitterRightDragForm.Show();
						_splitterRightDragForm.Location = _splitterRightScreenLocation;
						_splitterRightDragForm.Size = rightSplitter.Size;
					}
				}

				//if the drag form was initialized, resize it
				if (_splitterLeftDragForm == null) return;

				var sizeLeft = _splitterLeftScreenLocation.X + e.X - _splitterInitialX;
				// Both candidates move by the same pointer offset, so without snapping the center
				// width stays unchanged.
				var sizeRight = _splitterRightScreenLocation.X + e.X - _splitterInitialX;

				//check and correct maximum and minimum pane sizes
				if (sizeLeft < _splitterLeftExpandedMinimum) // left splitter is near the top pane minimum, so check the collapsing
				{
					if (mainExplorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.MinimizedNormal)
					{
						// center pane is far away, so keep the center pane from collapsing
						if (sizeLeft > _splitterLeftScreenLocation.X + 40)
						{
							sizeLeft = _splitterParentScreenRect.Left + padL + LeftPaneMinExpandedWidth;
						}
						//center pane can collapse without further user interaction
						else
						{
							sizeLeft = _splitterLeftCollapsed;
						}
					}
					else
					{
						// Here the collapse zone begins half of the minimum width below the
						// minimum, not a quarter as in TaskPlanner.
						if (sizeLeft < _splitterParentScreenRect.Left + padL + LeftPaneMinExpandedWidth - LeftPaneMinExpandedWidth / 2)
						{
							// Collapse area
							sizeLeft = _splitterLeftCollapsed;
						}
						else
						{
							sizeLeft = _splitterParentScreenRect.Left + padL + LeftPaneMinExpandedWidth;
						}
					}

					// The right preview keeps its original distance from the left one, so the
					// center pane keeps its width while the left pane snaps.
					sizeRight = sizeLeft + _splitterRightScreenLocation.X - _splitterLeftScreenLocation.X;
				}
				else if (rightPanePanel.IsCollapsed) // right pane is collapsed so we are only checking the center pane and then collapsing
				{
					// With the center already collapsed, a drag within 40 pixels to the left keeps
					// the splitter in place. A drag up to CenterPaneMinExpandedWidth reopens the
					// center at exactly its minimum width. Farther drags are left as they are.
					if (centerPanel.IsCollapsed)
					{
						if (sizeLeft > _splitterLeftScreenLocation.X - 40)
						{
							sizeLeft = _splitterLeftScreenLocation.X;
						}
						else if (sizeLeft > _splitterLeftScreenLocation.X - CenterPaneMinExpandedWidth)
						{
							sizeLeft = _splitterRightScreenLocation.X - CenterPaneMinExpandedWidth - leftSplitter.Width;
						}
					}
					else
					{
						// The center is about to get narrower than its minimum. In the first
						// quarter of that zone it snaps back to its minimum; deeper in, it
						// collapses to CollapsedWidth. CenterPaneMinExpandedWidth / 4 * 3 divides
						// first, so 301 gives 225.
						if (sizeLeft > _splitterRightScreenLocation.X - CenterPaneMinExpandedWidth - leftSplitter.Width)
						{
							if (sizeLeft < _splitterRightScreenLocation.X - CenterPaneMinExpandedWidth / 4 * 3)
							{
								sizeLeft = _splitterRightScreenLocation.X - CenterPaneMinExpandedWidth - leftSplitter.Width;
							}
							else
							{
								sizeLeft = _splitterRightScreenLocation.X - CollapsedWidth - leftSplitter.Width;
							}
						}
					}
				}
				else if (sizeRight > _splitterRightExpandedMinimum) // we are expanded, so we are about to do one of the two other cases: collapse center pane, collapse both
				{
					sizeRight = _splitterRightExpandedMinimum;

					if (centerPanel.IsCollapsed)
					{
						// Pushing the left preview more than half of the right minimum past the
						// clamp collapses the right pane as well. The left preview then sits
						// CollapsedWidth plus a splitter width left of the right one.
						if (sizeLeft > _splitterRightExpandedMinimum + RightPaneMinExpandedWidth / 2)
						{
							sizeRight = _splitterRightCollapsed;
						}
						sizeLeft = sizeRight - CollapsedWidth - leftSplitter.Width;
					}
					else if (sizeLeft + leftSplitter.Width + CenterPaneMinExpandedWidth > sizeRight)  // centerPane is on its way to collapse
					{
						// Before the collapsing area, the left preview snaps so the center keeps
						// exactly its minimum width. Inside the area, the right pane collapses
						// first, and the center is then re-checked against the new right position.
						if (sizeLeft + leftSplitter.Width < sizeRight - CenterPaneMinExpandedWidth / 4 * 3) // we are above the start of the "collapsing area"
						{
							sizeLeft = sizeRight - CenterPaneMinExpandedWidth - leftSplitter.Width;
						}
						else // we are in the collapsing area
						{
							sizeRight = _splitterRightCollapsed;

							if (sizeLeft + leftSplitter.Width + CenterPaneMinExpandedWidth > sizeRight)
							{
								if (sizeLeft + leftSplitter.Width + CenterPaneMinExpandedWidth / 4 * 3 > sizeRight)
								{
									sizeLeft = sizeRight - CollapsedWidth - leftSplitter.Width;
								}
								else
								{
									sizeLeft = sizeRight - CenterPaneMinExpandedWidth - leftSplitter.Width;
								}
							}
						}
					}
				}

				// When none of the branches apply, both previews follow the pointer unchanged.
				_splitterLeftDragForm.Left = sizeLeft;
				if (_splitterRightDragForm != null)
				{
					_splitterRightDragForm.Left = sizeRight;
				}
			}

			//redraw, due to double buffer issues
			if (!Environment.IsAeroActive) this.Refresh();
		}

		/// <summary>
		/// Releasing the mouse without a started drag, meaning no preview exists, changes nothing.
		/// </summary>
		private void leftSplitter_MouseUp(object sender, MouseEventArgs e)
		{
			//get padding values from mainPanel
			var padL = mainPanel.Padding.Left;
			var padR = mainPanel.Padding.Right;

			//calculate the new width and resize leftPanePanel
			if (_splitterLeftDragForm == null) return;

			// The prior update state is remembered so this method ends only an update it began
			// itself, never an outer one.
			var wasUpdating = mainExplorerBar.IsUpdating;

			//if the drag form has NOT been moved at all, return
			if (_splitterLeftDragForm.Location.X == _splitterLeftScreenLocation.X && (_splitterRightDragForm == null || _splitterRightDragForm.Location.X == _splitterRightScreenLocation.X))
			{
				_splitterLeftDragForm.Close();
				_splitterLeftDragForm = null;
				if (_splitterRightDragForm != null)
				{
					_splitterRightDragForm.Close();
					_splitterRightDragForm = null;
				}
			}
			else
			{
				try
				{
					if (!wasUpdating) mainExplorerBar.BeginUpdate();

					if (ActiveWorkspace == MainFormWorkspace.TaskPlanner)
					{
						var rightPaneWasCollapsed = rightPanePanel.IsCollapsed;
						// The new left width is the preview's screen X minus the parent's screen
						// left and the left padding. For example, 400 - 100 - 5 gives 295.
						mainExplorerBar.Width = _splitterLeftDragForm.Location.X - _splitterParentScreenRect.Left - padL;
						var effectiveWidth = GetEffectiveWidth();
						// In TaskPlanner the center takes the effective width minus the left pane
						// and minus the right pane's collapsed or minimum width.
						if (rightPaneWasCollapsed) centerPanel.Width = effectiveWidth - mainExplorerBar.Width - CollapsedWidth;
						else centerPanel.Width = effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth;
					}
					else
					{
						var rightPaneWasCollapsed = rightPanePanel.IsCollapsed;
						mainExplorerBar.Width = _splitterLeftDragForm.Location.X - _splitterParentScreenRect.Left - padL;
						if (_splitterRightDragForm != null)
						{
							// The right preview's screen position is converted into the
							// coordinates of centerPanel's parent. The center width is then the
							// gap between the two splitters after padding and the left pane.
							centerPanel.Width = centerPanel.Parent.PointToClient(_splitterRightDragForm.Location).X - padL - mainExplorerBar.Width - leftSplitter.Width;
						}
						else if (rightPaneWasCollapsed)
						{
							// With the right pane collapsed, the center fills the rest of
							// mainPanel after both splitters, both paddings and the collapsed
							// right pane.
							centerPanel.Width = mainPanel.Width - padL - mainExplorerBar.Width - leftSplitter.Width - rightSplitter.Width - CollapsedWidth - padR;
						}
					}

					// The layout is applied before saving, so SaveSplitterSettings reads the new
					// widths and collapse states.
					UpdateSplitterLayout();
					SaveSplitterSettings();
				}
				// ensure the drag forms are always closed again, even in case of an exception
				finally
				{
					// The fields are cleared here so the next MouseMove starts a fresh drag
					// instead of reusing stale screen positions.
					_splitterLeftDragForm.Close();
					_splitterLeftDragForm = null;
					if (_splitterRightDragForm != null)
					{
						_splitterRightDragForm.Close();
						_splitterRightDragForm = null;
					}

					// EndUpdate runs only when BeginUpdate was called above.
					if (!wasUpdating) mainExplorerBar.EndUpdate();
				}
			}
		}

		private void rightSplitter_CollapseButtonClicked(object sender, EventArgs e)
		{
			IsRightPaneCollapsed = !IsRightPaneCollapsed;
		}

		/// <summary>
		/// Double-clicking the right splitter toggles the same flag as its collapse button.
		/// </summary>
		private void rightSplitter_DoubleClick(object sender, EventArgs e)
		{
			IsRightPaneCollapsed = !IsRightPaneCollapsed;
		}

		/// <summary>
		/// Writes the same _splitterInitialX field that the left splitter uses.
		/// </summary>
		private void rightSplitter_MouseDown(object sender, MouseEventArgs e)
		{
			//initialize splitter drag properties
			if (e.Button == MouseButtons.Left && !rightSplitter.IsMouseOverCollapseButton)
			{
				_splitterInitialX = e.X;
			}
		}

		#endregion
	}
}
