/*
 * Gives access to the knowledge items pane's "Standard" toolbar and two of its menus.
 * GetCommandbar wraps that toolbar only when this manager docks in a MainForm and is its
 * KnowledgeOrganizerKnowledgeItemsToolbarsManager, and builds a new wrapper on each call.
 * GetCommandbarMenu repeats that ownership check, then returns either the ToolsMenu popup or a
 * citation submenu found inside it. Unknown ids, a form that is not a MainForm, or a different
 * manager all give null.
 */
using ZenlaNia.Citavi.Shell;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormKnowledgeOrganizerKnowledgeItemsCommandbarManager : MainFormCommandbarManager
	{
		internal MainFormKnowledgeOrganizerKnowledgeItemsCommandbarManager(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}

		public MainFormKnowledgeOrganizerKnowledgeItemsCommandbar GetCommandbar(MainFormKnowledgeOrganizerKnowledgeItemsCommandbarId id)
		{
			switch (id)
			{
				case MainFormKnowledgeOrganizerKnowledgeItemsCommandbarId.Toolbar:
					{
						var mainForm = ToolbarsManager.DockWithinContainer.TopLevelControl as MainForm;
						if (mainForm == null) return null;
						// This identity test matches the one in GetCommandbarMenu, so the returned
						// commandbar can resolve its menus.
						if (ToolbarsManager != mainForm.KnowledgeOrganizerKnowledgeItemsToolbarsManager) return null;
						return new MainFormKnowledgeOrganizerKnowledgeItemsCommandbar(ToolbarsManager.Toolbars["Standard"]);
					}
			}
			return null;
		}
	}

	public class MainFormKnowledgeOrganizerKnowledgeItemsCommandbar : ZenlaNia.Controls.Commandbar
	{
		internal MainFormKnowledgeOrganizerKnowledgeItemsCommandbar(Infragistics.Win.UltraWinToolbars.UltraToolbar toolbar) : base(toolbar)
		{

		}

		public ZenlaNia.Controls.CommandbarMenu GetCommandbarMenu(MainFormKnowledgeOrganizerKnowledgeItemsCommandbarMenuId id)
		{
			var mainForm = this.Toolbar.ToolbarsManager.DockWithinContainer.TopLevelControl as MainForm;
			if (mainForm == null) return null;
			// A toolbar from another manager of the same form, such as the keywords one, is
			// rejected here.
			if (this.Toolbar.ToolbarsManager != mainForm.KnowledgeOrganizerKnowledgeItemsToolbarsManager) return null;

			switch (id)
			{
				case MainFormKnowledgeOrganizerKnowledgeItemsCommandbarMenuId.Cite:
					// Cite is nested: CitationPlaceholderMenu is looked up in the ToolsMenu
					// popup's own Tools collection, not on the toolbar itself.
					return ZenlaNia.Controls.CommandbarMenu.Create((this.Toolbar.Tools["ToolsMenu"] as Infragistics.Win.UltraWinToolbars.PopupMenuTool).Tools["CitationPlaceholderMenu"] as Infragistics.Win.UltraWinToolbars.PopupMenuTool);
				case MainFormKnowledgeOrganizerKnowledgeItemsCommandbarMenuId.Tools:
					return ZenlaNia.Controls.CommandbarMenu.Create(this.Toolbar.Tools["ToolsMenu"] as Infragistics.Win.UltraWinToolbars.PopupMenuTool);
			}

			// Ids other than Cite and Tools return null.
			return null;
		}
	}
}
