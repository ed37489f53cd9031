using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Hands out the single toolbar of the KnowledgeOrganizerCategories pane of the main window, wrapped as a typed commandbar.
	/// </summary>
	public class MainFormKnowledgeOrganizerCategoriesCommandbarManager : MainFormCommandbarManager
	{
		internal MainFormKnowledgeOrganizerCategoriesCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}

		/// <summary>Null unless the manager is the main window's toolbars manager of that pane.</summary>
		public MainFormKnowledgeOrganizerCategoriesCommandbar GetCommandbar(MainFormKnowledgeOrganizerCategoriesCommandbarId id)
		{
			switch (id)
			{
				case MainFormKnowledgeOrganizerCategoriesCommandbarId.Toolbar:
					{
						if (!(ToolbarsManager.DockWithinContainer?.TopLevelControl is MainForm mainForm)) return null;
						if (ToolbarsManager != mainForm.KnowledgeOrganizerCategoriesToolbarsManager) return null;
						return new MainFormKnowledgeOrganizerCategoriesCommandbar(ToolbarsManager.Toolbars["Standard"]);
					}
			}
			return null;
		}
	}

	/// <summary>The toolbar of the KnowledgeOrganizerCategories pane of the main window with its menus.</summary>
	public class MainFormKnowledgeOrganizerCategoriesCommandbar : Commandbar
	{
		internal MainFormKnowledgeOrganizerCategoriesCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(MainFormKnowledgeOrganizerCategoriesCommandbarMenuId id)
		{
			switch (id)
			{
				case MainFormKnowledgeOrganizerCategoriesCommandbarMenuId.NewCategory:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("NewCategoryMenu") ? Toolbar.Tools["NewCategoryMenu"] as PopupMenuTool : null);
				case MainFormKnowledgeOrganizerCategoriesCommandbarMenuId.ExportCategories:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ExportCategoriesMenu") ? Toolbar.Tools["ExportCategoriesMenu"] as PopupMenuTool : null);
				case MainFormKnowledgeOrganizerCategoriesCommandbarMenuId.ImportCategories:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ImportCategoriesMenu") ? Toolbar.Tools["ImportCategoriesMenu"] as PopupMenuTool : null);
				case MainFormKnowledgeOrganizerCategoriesCommandbarMenuId.Tools:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ToolsMenu") ? Toolbar.Tools["ToolsMenu"] as PopupMenuTool : null);
			}

			return null;
		}
	}

	/// <summary>
	/// Hands out the single toolbar of the ReferenceEditorFilter pane of the main window, wrapped as a typed commandbar.
	/// </summary>
	public class MainFormReferenceEditorFilterCommandbarManager : MainFormCommandbarManager
	{
		internal MainFormReferenceEditorFilterCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}

		/// <summary>Null unless the manager is the main window's toolbars manager of that pane.</summary>
		public MainFormReferenceEditorFilterCommandbar GetCommandbar(MainFormReferenceEditorFilterCommandbarId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorFilterCommandbarId.Toolbar:
					{
						if (!(ToolbarsManager.DockWithinContainer?.TopLevelControl is MainForm mainForm)) return null;
						if (ToolbarsManager != mainForm.ReferenceEditorFilterToolbarsManager) return null;
						return new MainFormReferenceEditorFilterCommandbar(ToolbarsManager.Toolbars["Filter"]);
					}
			}
			return null;
		}
	}

	/// <summary>The toolbar of the ReferenceEditorFilter pane of the main window with its menus.</summary>
	public class MainFormReferenceEditorFilterCommandbar : Commandbar
	{
		internal MainFormReferenceEditorFilterCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(MainFormReferenceEditorFilterCommandbarMenuId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorFilterCommandbarMenuId.Filter:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FilterMenu") ? Toolbar.Tools["FilterMenu"] as PopupMenuTool : null);
				case MainFormReferenceEditorFilterCommandbarMenuId.FilterMore:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("FilterMoreMenu") ? Toolbar.Tools["FilterMoreMenu"] as PopupMenuTool : null);
			}

			return null;
		}
	}

	/// <summary>
	/// Hands out the single toolbar of the ReferenceEditorLocations pane of the main window, wrapped as a typed commandbar.
	/// </summary>
	public class MainFormReferenceEditorLocationsCommandbarManager : MainFormCommandbarManager
	{
		internal MainFormReferenceEditorLocationsCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}

		/// <summary>Null unless the manager is the main window's toolbars manager of that pane.</summary>
		public MainFormReferenceEditorLocationsCommandbar GetCommandbar(MainFormReferenceEditorLocationsCommandbarId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorLocationsCommandbarId.Toolbar:
					{
						if (!(ToolbarsManager.DockWithinContainer?.TopLevelControl is MainForm mainForm)) return null;
						if (ToolbarsManager != mainForm.ReferenceEditorLocationsToolbarsManager) return null;
						return new MainFormReferenceEditorLocationsCommandbar(ToolbarsManager.Toolbars["Standard"]);
					}
			}
			return null;
		}
	}

	/// <summary>The toolbar of the ReferenceEditorLocations pane of the main window with its menus.</summary>
	public class MainFormReferenceEditorLocationsCommandbar : Commandbar
	{
		internal MainFormReferenceEditorLocationsCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(MainFormReferenceEditorLocationsCommandbarMenuId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorLocationsCommandbarMenuId.NewLocation:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("NewLocationMenu") ? Toolbar.Tools["NewLocationMenu"] as PopupMenuTool : null);
			}

			return null;
		}
	}

	/// <summary>
	/// Hands out the single toolbar of the ReferenceEditorNavigation pane of the main window, wrapped as a typed commandbar.
	/// </summary>
	public class MainFormReferenceEditorNavigationCommandbarManager : MainFormCommandbarManager
	{
		internal MainFormReferenceEditorNavigationCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}

		/// <summary>Null unless the manager is the main window's toolbars manager of that pane.</summary>
		public MainFormReferenceEditorNavigationCommandbar GetCommandbar(MainFormReferenceEditorNavigationCommandbarId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorNavigationCommandbarId.Toolbar:
					{
						if (!(ToolbarsManager.DockWithinContainer?.TopLevelControl is MainForm mainForm)) return null;
						if (ToolbarsManager != mainForm.ReferenceEditorNavigationToolbarsManager) return null;
						return new MainFormReferenceEditorNavigationCommandbar(ToolbarsManager.Toolbars["Standard"]);
					}
			}
			return null;
		}
	}

	/// <summary>The toolbar of the ReferenceEditorNavigation pane of the main window with its menus.</summary>
	public class MainFormReferenceEditorNavigationCommandbar : Commandbar
	{
		internal MainFormReferenceEditorNavigationCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(MainFormReferenceEditorNavigationCommandbarMenuId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorNavigationCommandbarMenuId.BatchModify:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("BatchModifyMenu") ? Toolbar.Tools["BatchModifyMenu"] as PopupMenuTool : null);
				case MainFormReferenceEditorNavigationCommandbarMenuId.GoBackInHistory:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("GoBackInHistoryMenu") ? Toolbar.Tools["GoBackInHistoryMenu"] as PopupMenuTool : null);
				case MainFormReferenceEditorNavigationCommandbarMenuId.Label1:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("Label1Menu") ? Toolbar.Tools["Label1Menu"] as PopupMenuTool : null);
				case MainFormReferenceEditorNavigationCommandbarMenuId.Label2:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("Label2Menu") ? Toolbar.Tools["Label2Menu"] as PopupMenuTool : null);
				case MainFormReferenceEditorNavigationCommandbarMenuId.Sort:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("SortMenu") ? Toolbar.Tools["SortMenu"] as PopupMenuTool : null);
				case MainFormReferenceEditorNavigationCommandbarMenuId.Tools:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ToolsMenu") ? Toolbar.Tools["ToolsMenu"] as PopupMenuTool : null);
			}

			return null;
		}
	}

	/// <summary>
	/// Hands out the single toolbar of the ReferenceEditorQuotations pane of the main window, wrapped as a typed commandbar.
	/// </summary>
	public class MainFormReferenceEditorQuotationsCommandbarManager : MainFormCommandbarManager
	{
		internal MainFormReferenceEditorQuotationsCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}

		/// <summary>Null unless the manager is the main window's toolbars manager of that pane.</summary>
		public MainFormReferenceEditorQuotationsCommandbar GetCommandbar(MainFormReferenceEditorQuotationsCommandbarId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorQuotationsCommandbarId.Toolbar:
					{
						if (!(ToolbarsManager.DockWithinContainer?.TopLevelControl is MainForm mainForm)) return null;
						if (ToolbarsManager != mainForm.ReferenceEditorQuotationsToolbarsManager) return null;
						return new MainFormReferenceEditorQuotationsCommandbar(ToolbarsManager.Toolbars["Standard"]);
					}
			}
			return null;
		}
	}

	/// <summary>The toolbar of the ReferenceEditorQuotations pane of the main window with its menus.</summary>
	public class MainFormReferenceEditorQuotationsCommandbar : Commandbar
	{
		internal MainFormReferenceEditorQuotationsCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(MainFormReferenceEditorQuotationsCommandbarMenuId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorQuotationsCommandbarMenuId.NewQuotationMenu:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("NewQuotationMenuMenu") ? Toolbar.Tools["NewQuotationMenuMenu"] as PopupMenuTool : null);
			}

			return null;
		}
	}

	/// <summary>
	/// Hands out the single toolbar of the ReferenceEditorTargetEntityLinks pane of the main window, wrapped as a typed commandbar.
	/// </summary>
	public class MainFormReferenceEditorTargetEntityLinksCommandbarManager : MainFormCommandbarManager
	{
		internal MainFormReferenceEditorTargetEntityLinksCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}

		/// <summary>Null unless the manager is the main window's toolbars manager of that pane.</summary>
		public MainFormReferenceEditorTargetEntityLinksCommandbar GetCommandbar(MainFormReferenceEditorTargetEntityLinksCommandbarId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorTargetEntityLinksCommandbarId.Toolbar:
					{
						if (!(ToolbarsManager.DockWithinContainer?.TopLevelControl is MainForm mainForm)) return null;
						if (ToolbarsManager != mainForm.ReferenceEditorTargetEntityLinksToolbarsManager) return null;
						return new MainFormReferenceEditorTargetEntityLinksCommandbar(ToolbarsManager.Toolbars["Standard"]);
					}
			}
			return null;
		}
	}

	/// <summary>The toolbar of the ReferenceEditorTargetEntityLinks pane of the main window.</summary>
	public class MainFormReferenceEditorTargetEntityLinksCommandbar : Commandbar
	{
		internal MainFormReferenceEditorTargetEntityLinksCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}
	}

	/// <summary>
	/// Hands out the single toolbar of the ReferenceEditorTasks pane of the main window, wrapped as a typed commandbar.
	/// </summary>
	public class MainFormReferenceEditorTasksCommandbarManager : MainFormCommandbarManager
	{
		internal MainFormReferenceEditorTasksCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}

		/// <summary>Null unless the manager is the main window's toolbars manager of that pane.</summary>
		public MainFormReferenceEditorTasksCommandbar GetCommandbar(MainFormReferenceEditorTasksCommandbarId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorTasksCommandbarId.Toolbar:
					{
						if (!(ToolbarsManager.DockWithinContainer?.TopLevelControl is MainForm mainForm)) return null;
						if (ToolbarsManager != mainForm.ReferenceEditorTasksToolbarsManager) return null;
						return new MainFormReferenceEditorTasksCommandbar(ToolbarsManager.Toolbars["Standard"]);
					}
			}
			return null;
		}
	}

	/// <summary>The toolbar of the ReferenceEditorTasks pane of the main window with its menus.</summary>
	public class MainFormReferenceEditorTasksCommandbar : Commandbar
	{
		internal MainFormReferenceEditorTasksCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(MainFormReferenceEditorTasksCommandbarMenuId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorTasksCommandbarMenuId.NewRoutineTask:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("NewRoutineTaskMenu") ? Toolbar.Tools["NewRoutineTaskMenu"] as PopupMenuTool : null);
			}

			return null;
		}
	}
}
