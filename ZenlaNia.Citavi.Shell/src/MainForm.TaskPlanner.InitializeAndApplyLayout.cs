/*
 * Sets up the task planner, restores the main window layout for each workspace, and swaps
 * filter-tab icons so the active tool shows its white variant. InitializeTaskPlanner runs at most
 * once per form. It collects every task that is not done, localizes and styles the planner
 * controls, and restores the grid's column layout from settings or resets it. It then sets
 * captions, editors and conditional appearances, binds the display collection, and selects the
 * first visible row. All grid work happens between BeginUpdate and EndUpdate so the grid does not
 * repaint while half configured.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using Control = System.Windows.Forms.Control;
using Screen = System.Windows.Forms.Screen;

namespace ZenlaNia.Citavi.Shell;

partial class MainForm
{
	#region Initializers

	/// <summary>
	/// Builds the task planner UI on first use; later calls return at once because of the flag
	/// check.
	/// </summary>
	void InitializeTaskPlanner()
	{
		// The flag is set before any work is done, so if a later step throws, the next call still
		// returns early and initialization is not retried.
		if (_taskPlannerInitialized) return;
		_taskPlannerInitialized = true;
		// The Task Planner applies the following permissions:
		// - The grid is read-only if no permission is granted to edit an attached reference or organization item.  
		var taskPlannerGridCellActivationAllowed = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

		// Only tasks whose State is not Done go into the planner's collection; done tasks are
		// excluded from the start.
		var taskItems = from taskItem in Project.AllTaskItems
					where taskItem.State != TaskState.Done
                    select taskItem;
		_taskPlannerTaskItems = new NotificationCollection<TaskItem>(false, false, true, false, taskItems);

		#region Tool Texts
		// Quick-Selection
		LocalizeTaskPlannerTools();
		#region Tool Style
		// Both gradient colors are DarkDark, so the vertical gradient renders as a solid dark
		// background behind white text.
		AppearanceBase appearance = TaskPlannerExplorerBarTBM.Tools[ToolName.ShowQuickTaskPlanningSelectionTools].SharedProps.AppearancesSmall.AppearanceOnToolbar;
		appearance.BackGradientStyle = GradientStyle.Vertical;
		appearance.BackGradientAlignment = GradientAlignment.Element;
		Color backColor = appearance.BackColor = ColorScheme.DarkDark;
		appearance.BackColor2 = ColorScheme.DarkDark;
		appearance.ForeColor = Color.White;
		// On hover the text turns black, while it stays white on the dark background at rest.
		TaskPlannerExplorerBarTBM.Tools[ToolName.ShowQuickTaskPlanningSelectionTools].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;
		#endregion
		taskPlannerQuickSelectionPanel.BackColor = ColorScheme.Light;
		taskPlannerAdvancedSelectionPanel.BackColor = ColorScheme.Light;
		// Radio Buttons
		taskPlannerMyTasksRadioButton.Text = Resources.Enums.TaskPlannerQuickFilter_MyTasks;
		taskPlannerAllRadioButton.Text = Resources.Enums.TaskPlannerQuickFilter_AllTaskItems;
		taskPlannerImportantRadioButton.Text = Resources.Enums.TaskPlannerQuickFilter_ImportantTaskItems;
		// The tooltip font follows the form's font; the Current and Project tooltips below keep
		// the default tooltip font.
		UltraToolTipInfo ultraToolTipInfo = new();
		ultraToolTipInfo.Appearance.FontData.Name = Font.Name;
		ultraToolTipInfo.ToolTipText = ControlTexts.MainForm_TaskPlanner_ImportantTasks_ToolTipText;
		ultraToolTipInfo.ToolTipTitle = ControlTexts.MainForm_TaskPlanner_ImportantTasks_ToolTipTitle;
		toolTipManager.SetUltraToolTip(taskPlannerImportantRadioButton, ultraToolTipInfo);
		taskPlannerCurrentRadioButton.Text = Resources.Enums.TaskPlannerQuickFilter_CurrentTaskItems;
		ultraToolTipInfo = new UltraToolTipInfo();
		ultraToolTipInfo.ToolTipText = ControlTexts.MainForm_TaskPlanner_CurrentTasks_ToolTipText;
		ultraToolTipInfo.ToolTipTitle = ControlTexts.MainForm_TaskPlanner_CurrentTasks_ToolTipTitle;
		toolTipManager.SetUltraToolTip(taskPlannerCurrentRadioButton, ultraToolTipInfo);
		taskPlannerProjectTasksRadioButton.Text = Resources.Enums.TaskPlannerQuickFilter_ProjectTasks;
		ultraToolTipInfo = new UltraToolTipInfo();
		ultraToolTipInfo.ToolTipText = ControlTexts.MainForm_TaskPlanner_ProjectTasks_ToolTipText;
		ultraToolTipInfo.ToolTipTitle = ControlTexts.MainForm_TaskPlanner_ProjectTasks_ToolTipTitle;
		toolTipManager.SetUltraToolTip(taskPlannerProjectTasksRadioButton, ultraToolTipInfo);
		// Others
		taskPlannerSavedSearchesRenameOrDeleteEditor.ResetText();
		// ResetText clears the editor before the localized prompt text is assigned.
		taskPlannerSavedSearchesRenameOrDeleteEditor.Text = ControlTexts.taskPlannerSavedSearchesRenameOrDeleteEditor;
		// The rename/delete editor starts disabled here.
		taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
		// Advanced-Selection
		taskPlannerImportanceLabel.Text = ControlTexts.TaskItemForm_importanceLabel;
		taskPlannerStateLabel.Text = ControlTexts.TaskItemForm_stateLabel;
		taskPlannerDueDateLabel.Text = ControlTexts.TaskItemForm_dueDateLabel;
		taskPlannerTaskNameLabel.Text = ControlTexts.TaskItemForm_nameLabel;
		taskPlannerLibraryLabel.Text = ControlTexts.LocationForm_libraryLabel;
		taskPlannerQuickSelectionRefreshLabel.Text = Tools.ViewRefresh;
		taskPlannerAdvancedSelectionRefreshLabel.Text = Tools.ViewRefresh;
		#endregion
		// Both panels are refreshed only after their labels and tooltips have been localized.
		RefreshTaskPlannerQuickSelectionPanel();
		RefreshTaskPlannerAdvancedSelectionPanel();
		#region Grid
		// Grid
		try
		{
			// Without ReadWrite permission, cells cannot be activated, so no cell goes into edit
			// mode.
			taskPlannerGrid.AllowCellActivation = taskPlannerGridCellActivationAllowed;
			if (!taskPlannerGridCellActivationAllowed)
			{
				// In read-only mode, deleting rows is also turned off and a click selects the
				// whole row instead of a cell.
				taskPlannerGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
				taskPlannerGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
			}

			// For any UI language other than English, three grid error messages are replaced with
			// the application's localized strings. The ordinal comparison matches only the exact
			// lowercase code "en".
			if (!Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName.Equals("en", StringComparison.Ordinal))
			{
				ResourceCustomizer customizer = Infragistics.Win.UltraWinGrid.Resources.Customizer;
				customizer.SetCustomizedString("DataErrorCellUpdateUnableToUpdateValue", Resources.Strings.DataErrorCellUpdateUnableToUpdateValue);
				customizer.SetCustomizedString("ErrMSgEditorValNotValid", Resources.Strings.ErrMsgEditorValNotValid);
				customizer.SetCustomizedString("DataErrorMessageTitle", Resources.Strings.DataErrorMessageTitle);
			}

			// Painting is suspended for the whole layout pass; the finally block always calls
			// EndUpdate, even if a step throws.
			taskPlannerGrid.BeginUpdate();
			ColumnsCollection columns = taskPlannerGrid.DisplayLayout.Bands[0].Columns;
			ColumnDescriptorCollection columnDescriptorsCollection = Program.Settings.MainForm.TaskPlannerGridColumnDescriptors;
			// An empty descriptor collection means no saved layout exists, so the else branch
			// falls back to the default layout.
			if (columnDescriptorsCollection.Any())
			{
				#region Load settings
				// A saved layout is accepted only if its Name column starts at OriginX 0 and the
				// HasPdfTaskItemLink column is present. Any other saved layout is discarded in
				// favor of the default.
				ColumnDescriptor columnDescriptor = columnDescriptorsCollection.FirstOrDefault(item => item.Key.Equals("Name", StringComparison.Ordinal));
				// Use the settings only if the Name column starts at X origin 0 and the Has PDF column is present
				if (columnDescriptor != null && columnDescriptor.OriginX == 0 && // Column name
					columnDescriptorsCollection.Contains("HasPdfTaskItemLink")) // Has PDF
				{
					// Hide the columns according to the Settings
					foreach (UltraGridColumn column in columns)
					{
						// A column stays visible only if a descriptor with the same key was saved.
						// For example, if only Name and DueDate were saved, every other column is
						// hidden.
						column.Hidden = !columnDescriptorsCollection.Any(item => item.Key.Equals(column.Key, StringComparison.Ordinal));
					}

					foreach (ColumnDescriptor columnDescriptorItem in columnDescriptorsCollection)
					{
						// Descriptors whose key matches no current grid column are skipped instead
						// of failing the restore.
						if (!columns.Exists(columnDescriptorItem.Key)) continue;
						UltraGridColumn column = columns[columnDescriptorItem.Key];
						// Set the origin and span.
						column.RowLayoutColumnInfo.OriginX = columnDescriptorItem.OriginX;
						column.RowLayoutColumnInfo.SpanX = columnDescriptorItem.SpanX;
						// Set the PreferredCellSize and MinimumCellSize
						switch (columnDescriptorItem.Key)
						{
							case "HasPdfTaskItemLink":
							case "Importance":
								// For the PDF and Importance columns, the saved width is ignored.
								// Only their existing minimum size is scaled for the current DPI.
								column.RowLayoutColumnInfo.MinimumCellSize = new Size(Control2.ScaleX(column.RowLayoutColumnInfo.MinimumCellSize.Width), Control2.ScaleY(column.RowLayoutColumnInfo.MinimumCellSize.Height));
								break;
							case "State":
								// The State column's minimum width comes from a resource string,
								// parsed as an integer and then DPI-scaled; int.Parse throws if
								// that string is not a valid integer. A height of 0 leaves the
								// height unconstrained.
								column.RowLayoutColumnInfo.MinimumCellSize = new Size(Control2.ScaleX(int.Parse(Properties.Resources.MainFormTaskPlannerGridStateColumnWidth)), 0);
								break;
							default:
								// Every other column gets the saved width as its preferred size,
								// with height left at 0.
								column.RowLayoutColumnInfo.PreferredCellSize = new Size(columnDescriptorItem.Width, 0);
								break;
						}
					}
				}
				else
				{
					// Reset the grid to the default layout
					ResetTaskPlannerGrid();
				}
				#endregion
			}
			else
			{
				ResetTaskPlannerGrid();
			}
			#region Display Setup
			// Sets each column's header caption and the caption of the matching toolbar tool.
			// These tools are named "TaskPlannerGridColumn" followed by the column key.
			foreach (UltraGridColumn column in taskPlannerGrid.DisplayLayout.Bands[0].Columns)
			{
				{
					switch (column.Key)
					{
						case "DueDate":
							// The DueDate caption is looked up by resource key rather than through
							// a typed resource property.
							column.Header.Caption = Resources.Entities.ResourceManager.GetString("TaskItem_DueDate");
							MainTBM.Tools["TaskPlannerGridColumnDueDate"].SharedProps.Caption = ToolbarsManagerStringUtility.ToToolbarString(column.Header.Caption, true);
							// In read-only mode, DueDate gets a date editor whose drop-down button
							// is always shown.
							if (!taskPlannerGridCellActivationAllowed)
							{
								DateTimeEditor dateTimeEditor = new();
								dateTimeEditor.DropDownButtonDisplayStyle = Infragistics.Win.UltraWinEditors.ButtonDisplayStyle.Always;
								column.EditorComponent = dateTimeEditor;
							}
							break;
						// The PDF column keeps its existing header, and no toolbar caption is set
						// for it.
						case "HasPdfTaskItemLink":
							break;
						// For Importance, only the toolbar tool caption is localized; the column
						// header stays as it is.
						case "Importance":
							MainTBM.Tools["TaskPlannerGridColumnImportance"].SharedProps.Caption = Resources.Entities.TaskItem_Importance;
							break;
						// Name gets a custom comparer and becomes the initial sort column; the
						// second argument false means ascending order.
						case "Name":
							column.Header.Caption = Resources.Entities.TaskItem_Name;
							column.SortComparer = UltraGridCellTaskPlannerDisplayItemPropertyComparer.Default;
							taskPlannerGrid.DisplayLayout.Bands[0].SortedColumns.Add(column, false);
							break;
						case "ShortTitle":
							column.Header.Caption = ControlTexts.MainForm_TaskPlannerGrid_ColumnHeader_ShortTitle;
							column.SortComparer = UltraGridCellTaskPlannerDisplayItemPropertyComparer.Default;
							MainTBM.Tools["TaskPlannerGridColumnShortTitle"].SharedProps.Caption = ToolbarsManagerStringUtility.ToToolbarString(column.Header.Caption, true);
							break;
						case "LibraryLocations":
							column.Header.Caption = ControlTexts.MainForm_TaskPlannerGrid_ColumnHeader_LibraryLocations;
							column.SortComparer = UltraGridCellTaskPlannerDisplayItemPropertyComparer.Default;
							MainTBM.Tools["TaskPlannerGridColumnLibraryLocations"].SharedProps.Caption = ToolbarsManagerStringUtility.ToToolbarString(column.Header.Caption, true);
							break;
						default:
							// Other columns take their caption from the resource entry "TaskItem_"
							// plus the key. For example, the key State looks up "TaskItem_State"
							// and updates the tool "TaskPlannerGridColumnState".
							column.Header.Caption = Resources.Entities.ResourceManager.GetString("TaskItem_" + column.Key);
							MainTBM.Tools["TaskPlannerGridColumn" + column.Key].SharedProps.Caption = ToolbarsManagerStringUtility.ToToolbarString(column.Header.Caption, true);
							break;
					}
				}
			}
			// Configure columns with custom editors and behaviour
			taskPlannerGrid.DisplayLayout.Bands[0].Columns["Importance"].Editor = new TaskImportanceEmbeddableEditor();
			// Importance and HasPdfTaskItemLink are drawn by dedicated embeddable editors instead
			// of the default cell editor.
			taskPlannerGrid.DisplayLayout.Bands[0].Columns["HasPdfTaskItemLink"].Editor = new HasPdfTaskItemLinkEmbeddableEditor();

			// The color scheme is applied first, and the lines that follow override its selection,
			// border and header colors.
			taskPlannerGrid.ChangeColorScheme(ColorScheme);
			taskPlannerGrid.DisplayLayout.DefaultSelectedBackColor = ColorScheme.DarkDark;
			taskPlannerGrid.DisplayLayout.DefaultSelectedForeColor = Color.White;
			taskPlannerGrid.DisplayLayout.Override.RowAppearance.BorderColor = Drawing.KnownColors.DarkLineGray;
			taskPlannerGrid.DisplayLayout.Override.HeaderAppearance.BorderColor = Drawing.KnownColors.DarkLineGray;
			taskPlannerGrid.DisplayLayout.Override.HeaderAppearance.BackColor = ColorScheme.Middle;
			taskPlannerGrid.DisplayLayout.Override.HeaderAppearance.BackColor2 = ColorScheme.Dark;
			ConditionValueAppearance conditionValueAppearance = new();
			Appearance conditionAppearance;
			// A DueDate cell turns red when TaskPlannerDueDateCondition matches its value.
			conditionValueAppearance.Add(new TaskPlannerDueDateCondition(), new Appearance { ForeColor = Drawing.KnownColors.TitleRed });
			taskPlannerGrid.DisplayLayout.Bands[0].Columns["DueDate"].ValueBasedAppearance = conditionValueAppearance;
			// A fresh ConditionValueAppearance is created so the Name rule does not share the
			// DueDate column's instance.
			conditionValueAppearance = new ConditionValueAppearance();
			conditionAppearance = new Appearance();
			conditionAppearance.FontData.Italic = DefaultableBoolean.True;
			// A Name cell is shown in italics when TaskPlannerProjectTaskCondition matches.
			conditionValueAppearance.Add(new TaskPlannerProjectTaskCondition(), conditionAppearance);
			taskPlannerGrid.DisplayLayout.Bands[0].Columns["Name"].ValueBasedAppearance = conditionValueAppearance;
			// The display collection wraps the grid and the filtered task collection, and binding
			// it fills the grid's rows.
			var displayCollection = new TaskPlannerDisplayCollection(taskPlannerGrid, _taskPlannerTaskItems);
			taskPlannerDisplayCollectionBindingSource.DataSource = displayCollection;

			#endregion

			#region Activtate First Row
			// If no row is active or the active row is hidden, the first visible row is activated.
			// An empty grid is left with no active row.
			if (taskPlannerGrid.ActiveRow == null || taskPlannerGrid.ActiveRow.Hidden)
			{
				if (taskPlannerGrid.Rows.VisibleRowCount != 0) taskPlannerGrid.Rows.GetRowAtVisibleIndex(0).Activate();
			}
			// The active row is also selected, so it shows the selection colors set above.
			if (taskPlannerGrid.ActiveRow != null) taskPlannerGrid.ActiveRow.Selected = true;
			#endregion
		}
		finally
		{
			// EndUpdate(false) resumes painting after the grid has been configured.
			taskPlannerGrid.EndUpdate(false);
		}
		#endregion
	}

	/// <summary>
	/// Only records that initialization has taken place; no other setup is done here.
	/// </summary>
	void InitializeAiAssistant()
	{
		if (_aiAssistantInitialized) return;
		_aiAssistantInitialized = true;
	}

	#endregion

	/// <summary>
	/// Restores the window state, size, workspace and per-workspace pane sizes from a saved
	/// MainFormLayout.
	/// </summary>
	internal void ApplyLayout(MainFormLayout layout)
	{
		WindowState = layout.WindowState;
		// Size and position are applied only in the Normal state. The window is centered using the
		// working area's width and height; for example, an area of 1920x1040 and a size of
		// 1200x800 give the location (360, 120).
		if (WindowState == System.Windows.Forms.FormWindowState.Normal)
		{
			Size = layout.Size;
			Rectangle screen = Screen.GetWorkingArea(this);
			Location = new Point((screen.Width - Size.Width) / 2, (screen.Height - Size.Height) / 2);
		}

		// Use the property instead of _mainFormWorkspace avoid switching the UI twice if the user switches the workspace after the MainForm has been initialized
		ActiveWorkspace = layout.Workspace;
		// The switch reads the property back after assigning it, so it branches on whatever
		// workspace the setter left active.
		switch (ActiveWorkspace)
		{
			case MainFormWorkspace.KnowledgeOrganizer:
				// Knowledge Organizer restores the explorer and center panel widths, then its
				// filter tab and right pane tab.
				mainExplorerBar.Width = layout.ExplorerBarWidth;
				centerPanel.Width = layout.CenterPanelWidth;
				ActiveKnowledgeOrganizerFilterTab = layout.KnowledgeOrganizerActiveFilterTab;
				ActiveRightPaneTab = layout.RightPaneTab;
				break;
			case MainFormWorkspace.ReferenceEditor:
				// The filter tab settings are written to the program settings before the tab page
				// is switched, so the switch can see the saved values.
				Program.Settings.MainForm.ReferenceEditorFilterTabsVisible = layout.ReferenceEditorFilterTabsVisible;
				Program.Settings.MainForm.ReferenceEditorActiveFilterTab = layout.ReferenceEditorActiveFilterTab;
				mainExplorerBar.Width = layout.ExplorerBarWidth;
				centerPanel.Width = layout.CenterPanelWidth;
				ActiveReferenceEditorTabPage = layout.ReferenceEditorTabPage;
				ActiveRightPaneTab = layout.RightPaneTab;
				// A splitter distance of 0 means no value was saved, and the splitters are left as
				// they are. The nested splitters are restored only together with their parent
				// splitter.
				if (layout.ContentSplitContainerSplitterDistance != 0)
				{
					contentSplitContainer.SetSplitterDistance(layout.ContentSplitContainerSplitterDistance);
					tableOfContentsEvaluationSplitContainer.SetSplitterDistance(layout.TableOfContentsEvaluationSplitContainerSplitterDistance);
				}
				if (layout.ContextSplitContainerSplitterDistance != 0)
				{
					contextSplitContainer.SetSplitterDistance(layout.ContextSplitContainerSplitterDistance);
					keywordsCategoriesSplitContainer.SetSplitterDistance(layout.KeywordsCategoriesSplitContainerSplitterDistance);
					entityLinksTextLinksSplitContainer.SetSplitterDistance(layout.EntityLinksTextLinksSplitContainerSplitterDistance);
				}
				if (layout.TasksAndLocationsSplitContainerSplitterDistance != 0)
				{
					tasksAndLocationsSplitContainer.SetSplitterDistance(layout.TasksAndLocationsSplitContainerSplitterDistance);
				}
				break;
			// The Task Planner workspace has no layout values to restore here.
			case MainFormWorkspace.TaskPlanner:
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Gives the active Knowledge Organizer filter tool its white icon and every other filter tool
	/// its dark icon.
	/// </summary>
	void ApplyKnowledgeOrganizerFilterTabIcon(string activeToolKey)
	{
		// The dark dictionary's keys drive the loop below; the white dictionary must contain the
		// same keys, or the lookup throws.
		var darkIcons = new Dictionary<string, Image>
		{
			[ToolName.ShowKnowledgeOrganizerCategories] = Shell.Properties.Resources.CategoryFilter,
			[ToolName.ShowKnowledgeOrganizerKeywords] = Shell.Properties.Resources.KeywordFilter,
			[ToolName.ShowKnowledgeOrganizerGroups] = Shell.Properties.Resources.GroupFilter,
		};

		var whiteIcons = new Dictionary<string, Image>
		{
			[ToolName.ShowKnowledgeOrganizerCategories] = Shell.Properties.Resources.CategoryFilter_White,
			[ToolName.ShowKnowledgeOrganizerKeywords] = Shell.Properties.Resources.KeywordFilter_White,
			[ToolName.ShowKnowledgeOrganizerGroups] = Shell.Properties.Resources.GroupFilter_White,
		};

		foreach (var icons in darkIcons)
		{
			bool isActive = icons.Key == activeToolKey;
			var image = isActive ? whiteIcons[icons.Key] : icons.Value;
			// The normal appearance always gets the chosen icon, whether the tool is active or
			// not.
			KnowledgeOrganizerExplorerBarTBM.Tools[icons.Key].SharedProps.AppearancesSmall.Appearance.Image = image;

			// Always set for active panel, otherwise set it to Null to make it inherit its color schemed parent image.
			if (isActive) KnowledgeOrganizerExplorerBarTBM.Tools[icons.Key].SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = image;
			else KnowledgeOrganizerExplorerBarTBM.Tools[icons.Key].SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = null;
		}
	}

	/// <summary>
	/// The same active tool key is applied to two toolbars: the expanded filter bar and the
	/// horizontal navigation bar, each with its own icon set. Groups and ImportGroups use the same
	/// icons in both sets.
	/// </summary>
	void ApplyReferenceEditorFilterTabIcon(string activeToolKey)
	{
		var expandedDarkIcons = new Dictionary<string, Image>
		{
			[ToolName.ShowReferenceEditorCategories] = Shell.Properties.Resources.CategoryFilterExpand,
			[ToolName.ShowReferenceEditorKeywords] = Shell.Properties.Resources.KeywordFilterExpand,
			[ToolName.ShowReferenceEditorGroups] = Shell.Properties.Resources.GroupFilter,
			[ToolName.ShowReferenceEditorImportGroups] = Shell.Properties.Resources.ImportFilter,
		};

		var expandedWhiteIcons = new Dictionary<string, Image>
		{
			[ToolName.ShowReferenceEditorCategories] = Shell.Properties.Resources.CategoryFilterExpand_White,
			[ToolName.ShowReferenceEditorKeywords] = Shell.Properties.Resources.KeywordFilterExpand_White,
			[ToolName.ShowReferenceEditorGroups] = Shell.Properties.Resources.GroupFilter_White,
			[ToolName.ShowReferenceEditorImportGroups] = Shell.Properties.Resources.ImportFilter_White,
		};

		var horizontalDarkIcons = new Dictionary<string, Image>
		{
			[ToolName.ShowReferenceEditorCategories] = Shell.Properties.Resources.CategoryFilter,
			[ToolName.ShowReferenceEditorKeywords] = Shell.Properties.Resources.KeywordFilter,
			[ToolName.ShowReferenceEditorGroups] = Shell.Properties.Resources.GroupFilter,
			[ToolName.ShowReferenceEditorImportGroups] = Shell.Properties.Resources.ImportFilter,
		};

		var horizontalWhiteIcons = new Dictionary<string, Image>
		{
			[ToolName.ShowReferenceEditorCategories] = Shell.Properties.Resources.CategoryFilter_White,
			[ToolName.ShowReferenceEditorKeywords] = Shell.Properties.Resources.KeywordFilter_White,
			[ToolName.ShowReferenceEditorGroups] = Shell.Properties.Resources.GroupFilter_White,
			[ToolName.ShowReferenceEditorImportGroups] = Shell.Properties.Resources.ImportFilter_White,
		};

		ApplyIcons(ReferenceEditorFilterTBM, expandedDarkIcons, expandedWhiteIcons, activeToolKey);
		ApplyIcons(ReferenceEditorNavigationTopTBM, horizontalDarkIcons, horizontalWhiteIcons, activeToolKey);
	}

	/// <summary>
	/// Tools that do not exist in the given manager are skipped. Unlike the Knowledge Organizer
	/// version, the image is set on both the normal and the on-toolbar appearance. A key that
	/// matches no tool, including null, leaves every tool dark.
	/// </summary>
	static void ApplyIcons(UltraToolbarsManager tbm, IDictionary<string, Image> darkIcons, IDictionary<string, Image> whiteIcons, string activeToolKey)
	{
		foreach (var icons in darkIcons)
		{
			if (!tbm.Tools.Exists(icons.Key)) continue;
			var tool = tbm.Tools[icons.Key];
			var image = icons.Key == activeToolKey ? whiteIcons[icons.Key] : icons.Value;
			tool.SharedProps.AppearancesSmall.Appearance.Image = image;
			tool.SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = image;
		}
	}
}
