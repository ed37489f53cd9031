/*
 * Maps a knowledge organizer menu id to a popup menu on a main form toolbar and returns it wrapped
 * as a CommandbarMenu, or null. GetCommandbarMenu first checks that the toolbar's manager docks in
 * a MainForm and is that form's MainToolbarsManager. On the toolbar keyed "KnowledgeOrganizer", a
 * few ids are looked up as top-level tools. On any other toolbar, such as the shared "Menu" bar, a
 * larger set of ids is resolved, some through nested popup menus.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormKnowledgeOrganizerCommandbar : Commandbar
	{
		internal MainFormKnowledgeOrganizerCommandbar(UltraToolbar toolbar) : base(toolbar)
		{

		}

		public CommandbarMenu GetCommandbarMenu(MainFormKnowledgeOrganizerCommandbarMenuId id)
		{
			// The owning form is found through the container the toolbars dock in; if the
			// top-level control is not a MainForm, the cast gives null and so does the method.
			var mainForm = Toolbar.ToolbarsManager.DockWithinContainer.TopLevelControl as MainForm;
			if (mainForm == null) return null;
			// Only toolbars owned by the form's main manager are served, so a bar from the
			// keywords or knowledge items manager gets null here.
			if (Toolbar.ToolbarsManager != mainForm.MainToolbarsManager) return null;

			// Ordinal, case-sensitive key match. On this toolbar the menus sit at top level, so
			// Cite maps straight to CitationPlaceholderMenu. Ids it does not list, such as Help,
			// hit the default branch and return null instead of reaching the second switch.
			if (Toolbar.Key.Equals("KnowledgeOrganizer", StringComparison.Ordinal))
			{
				switch (id)
				{
					case MainFormKnowledgeOrganizerCommandbarMenuId.Cite:
						return CommandbarMenu.Create(Toolbar.Tools["CitationPlaceholderMenu"] as PopupMenuTool);
					case MainFormKnowledgeOrganizerCommandbarMenuId.NewKnowledgeItem:
						return CommandbarMenu.Create(Toolbar.Tools["NewKnowledgeItemMenu"] as PopupMenuTool);
					case MainFormKnowledgeOrganizerCommandbarMenuId.NewThought:
						return CommandbarMenu.Create(Toolbar.Tools["NewThoughtMenu"] as PopupMenuTool);
					case MainFormKnowledgeOrganizerCommandbarMenuId.Print:
						return CommandbarMenu.Create(Toolbar.Tools["PrintMenu"] as PopupMenuTool);
					default:
						return null;
				}
			}

			// For any other toolbar key, the same id can resolve to a nested menu. For example,
			// Cite becomes CitationPlaceholderMenu inside CitationMenu rather than a top-level
			// tool.
			switch (id)
			{
				case MainFormKnowledgeOrganizerCommandbarMenuId.ChangeProjectColor:
					// Two-level lookup: the submenu key is searched in the ToolsMenu popup's own
					// Tools collection, not in the toolbar's.
					return CommandbarMenu.Create((Toolbar.Tools["ToolsMenu"] as PopupMenuTool).Tools["ChangeProjectColor"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.Citation:
					return CommandbarMenu.Create(Toolbar.Tools["CitationMenu"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.CitationStyles:
					return CommandbarMenu.Create((Toolbar.Tools["CitationMenu"] as PopupMenuTool).Tools["ShowCitationStyleList"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.Cite:
					return CommandbarMenu.Create((Toolbar.Tools["CitationMenu"] as PopupMenuTool).Tools["CitationPlaceholderMenu"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools["EditMenuKnowledgeOrganizer"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools["FileMenuKnowledgeOrganizer"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.FileThisProject:
					return CommandbarMenu.Create((Toolbar.Tools["FileMenuKnowledgeOrganizer"] as PopupMenuTool).Tools["ThisProject"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools["HelpMenu"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.KnowledgeItems:
					return CommandbarMenu.Create(Toolbar.Tools["KnowledgeItemsMenu"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.Language:
					return CommandbarMenu.Create((Toolbar.Tools["ToolsMenu"] as PopupMenuTool).Tools["ToolsLanguage"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.Lists:
					return CommandbarMenu.Create(Toolbar.Tools["ListsMenu"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.NewKnowledgeItem:
					// NewKnowledgeItem here lives inside KnowledgeItemsMenu, unlike the top-level
					// tool used on the KnowledgeOrganizer toolbar.
					return CommandbarMenu.Create((Toolbar.Tools["KnowledgeItemsMenu"] as PopupMenuTool).Tools["NewKnowledgeItemMenu"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.OpenProject:
					return CommandbarMenu.Create((Toolbar.Tools["FileMenuKnowledgeOrganizer"] as PopupMenuTool).Tools["OpenProjectMenu"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.Print:
					// Print is nested under the file menu on this bar, while the
					// KnowledgeOrganizer toolbar holds PrintMenu directly.
					return CommandbarMenu.Create((Toolbar.Tools["FileMenuKnowledgeOrganizer"] as PopupMenuTool).Tools["PrintMenu"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.Tools:
					return CommandbarMenu.Create(Toolbar.Tools["ToolsMenu"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.View:
					return CommandbarMenu.Create(Toolbar.Tools["ViewMenuKnowledgeOrganizer"] as PopupMenuTool);
				case MainFormKnowledgeOrganizerCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools["WindowMenu"] as PopupMenuTool);
			}

			// Ids not matched by this switch return null.
			return null;
		}
	}
}
