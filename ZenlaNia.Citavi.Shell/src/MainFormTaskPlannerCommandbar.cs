/*
 * Maps task planner menu ids to popup menus on toolbars of the MainForm's main toolbars manager. A
 * toolbar keyed after MainFormCommandbarId.TaskPlanner exposes its menus directly. Every other
 * toolbar of that manager is searched as a menu bar, where the planner's edit, file and view menus
 * carry their own keys such as "FileMenuTaskPlanner". A mismatch of form, manager, tool or id
 * gives null.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormTaskPlannerCommandbar : Commandbar
	{
		#region Constructors

		internal MainFormTaskPlannerCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}
		#endregion

		#region Public Methods

		public CommandbarMenu GetCommandbarMenu(MainFormTaskPlannerCommandbarMenuId id)
		{
			// Null unless the container's top-level control is a MainForm and this toolbar belongs
			// to its MainToolbarsManager.
			if (!(Toolbar.ToolbarsManager.DockWithinContainer.TopLevelControl is MainForm mainForm)) return null;
			if (Toolbar.ToolbarsManager != mainForm.MainToolbarsManager) return null;

			// Key "TaskPlanner" takes the first branch, which alone serves NewTask and NewThought;
			// any other key takes the menu bar branch.
			if (Toolbar.Key.Equals(MainFormCommandbarId.TaskPlanner.ToString(), StringComparison.Ordinal))
			{
				switch (id)
				{
					case MainFormTaskPlannerCommandbarMenuId.NewTask:
						return Toolbar.Tools["NewTaskMenu"] is PopupMenuTool newTaskMenu ? CommandbarMenu.Create(newTaskMenu) : null;
					case MainFormTaskPlannerCommandbarMenuId.NewThought:
						return Toolbar.Tools["NewThoughtMenu"] is PopupMenuTool newThoughtMenu ? CommandbarMenu.Create(newThoughtMenu) : null;
					case MainFormTaskPlannerCommandbarMenuId.Print:
						// On this toolbar Print is the top-level "PrintMenu"; in the menu bar
						// branch it is a child of "FileMenuTaskPlanner".
						return Toolbar.Tools["PrintMenu"] is PopupMenuTool printMenu ? CommandbarMenu.Create(printMenu) : null;
				}
			}
			else
			{
				switch (id)
				{
				// "ToolsMenu", "HelpMenu", "ListsMenu" and "WindowMenu" use the same keys as the
				// reference editor's menu bar, while Edit, File and View use planner-specific
				// keys.
				case MainFormTaskPlannerCommandbarMenuId.ChangeProjectColor:
						return Toolbar.Tools["ToolsMenu"] is PopupMenuTool toolsMenu && toolsMenu.Tools["ChangeProjectColor"] is PopupMenuTool changeProjectColorMenu ? CommandbarMenu.Create(changeProjectColorMenu) : null;
					case MainFormTaskPlannerCommandbarMenuId.Edit:
						return Toolbar.Tools["EditMenuTaskPlanner"] is PopupMenuTool editMenuTaskPlanner ? CommandbarMenu.Create(editMenuTaskPlanner) : null;
					case MainFormTaskPlannerCommandbarMenuId.File:
						return Toolbar.Tools["FileMenuTaskPlanner"] is PopupMenuTool fileMenuTaskPlanner ? CommandbarMenu.Create(fileMenuTaskPlanner) : null;
					case MainFormTaskPlannerCommandbarMenuId.FileThisProject:
						// The child key here is "FileThisProject", unlike "ThisProject" under the
						// reference editor's "FileMenu".
						return Toolbar.Tools["FileMenuTaskPlanner"] is PopupMenuTool fileMenuTaskPlannerTwo && fileMenuTaskPlannerTwo.Tools["FileThisProject"] is PopupMenuTool fileThisProject ? CommandbarMenu.Create(fileThisProject) : null;
					case MainFormTaskPlannerCommandbarMenuId.Help:
						return Toolbar.Tools["HelpMenu"] is PopupMenuTool helpMenu ? CommandbarMenu.Create(helpMenu) : null;
					case MainFormTaskPlannerCommandbarMenuId.Language:
						return Toolbar.Tools["ToolsMenu"] is PopupMenuTool toolsMenu2 && toolsMenu2.Tools["ToolsLanguage"] is PopupMenuTool toolsLanguageMenu ? CommandbarMenu.Create(toolsLanguageMenu) : null;
					case MainFormTaskPlannerCommandbarMenuId.Lists:
						return Toolbar.Tools["ListsMenu"] is PopupMenuTool listsMenu ? CommandbarMenu.Create(listsMenu) : null;
					case MainFormTaskPlannerCommandbarMenuId.OpenProject:
						// The open project menu is nested under the planner's own file menu, so
						// "FileMenu" is not consulted.
						return Toolbar.Tools["FileMenuTaskPlanner"] is PopupMenuTool fileMenuTaskPlannerThree && fileMenuTaskPlannerThree.Tools["OpenProjectMenu"] is PopupMenuTool openProjectMenu ? CommandbarMenu.Create(openProjectMenu) : null;
					case MainFormTaskPlannerCommandbarMenuId.Print:
						return Toolbar.Tools["FileMenuTaskPlanner"] is PopupMenuTool fileMenuTaskPlannerFour && fileMenuTaskPlannerFour.Tools["PrintMenu"] is PopupMenuTool printMenu ? CommandbarMenu.Create(printMenu) : null;
					case MainFormTaskPlannerCommandbarMenuId.Tasks:
						// The top menu key is "TasksMenu", which is not the "TaskMenu" key used on
						// the preview toolbar.
						return Toolbar.Tools["TasksMenu"] is PopupMenuTool tasksMenu ? CommandbarMenu.Create(tasksMenu) : null;
					case MainFormTaskPlannerCommandbarMenuId.Tools:
						return Toolbar.Tools["ToolsMenu"] is PopupMenuTool toolsMenu3 ? CommandbarMenu.Create(toolsMenu3) : null;
					case MainFormTaskPlannerCommandbarMenuId.View:
						return Toolbar.Tools["ViewMenuTaskPlanner"] is PopupMenuTool viewMenuTaskPlanner ? CommandbarMenu.Create(viewMenuTaskPlanner) : null;
					case MainFormTaskPlannerCommandbarMenuId.Window:
						return Toolbar.Tools["WindowMenu"] is PopupMenuTool windowMenu ? CommandbarMenu.Create(windowMenu) : null;
				}
			}

			// Reached by any id that the chosen branch does not list.
			return null;
		}

		#endregion
	}
}
