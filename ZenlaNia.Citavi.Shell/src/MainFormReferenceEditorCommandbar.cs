/*
 * Resolves reference editor menu ids to popup menus on toolbars owned by the MainForm's main
 * toolbars manager. One id set serves two toolbars: the toolbar keyed after
 * MainFormCommandbarId.ReferenceEditor, whose menus sit directly on it, and every other toolbar of
 * that manager, treated as a menu bar. On the menu bar, many menus are nested one level under a
 * top menu such as "FileMenu" or "ReferencesMenu". A found PopupMenuTool is wrapped with
 * CommandbarMenu.Create, and a mismatch of form, manager or tool gives null.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormReferenceEditorCommandbar : Commandbar
	{
		#region Constructors

		internal MainFormReferenceEditorCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}
		#endregion

		#region Public Methods

		public CommandbarMenu GetCommandbarMenu(MainFormReferenceEditorCommandbarMenuId id)
		{
			// Null unless the container lives on a MainForm and the toolbar belongs to its
			// MainToolbarsManager. The categories-and-keywords manager is served by its own
			// commandbar class.
			if (!(Toolbar.ToolbarsManager.DockWithinContainer.TopLevelControl is MainForm mainForm)) return null;
			if (Toolbar.ToolbarsManager != mainForm.MainToolbarsManager) return null;

			// The key is compared ordinally with the enum name, so key "ReferenceEditor" takes the
			// first branch and any other key falls to the second. An id that the chosen branch
			// does not list, such as BatchModify on the ReferenceEditor toolbar, returns null.
			if(Toolbar.Key.Equals(MainFormCommandbarId.ReferenceEditor.ToString(), StringComparison.Ordinal))
			{
				switch (id)
				{
					case MainFormReferenceEditorCommandbarMenuId.Cite:
						// On this toolbar the citation placeholder menu is a top-level tool,
						// whereas the menu bar branch finds it under "CitationMenu".
						return Toolbar.Tools["CitationPlaceholderMenu"] is PopupMenuTool citationPlaceholderMenu ? CommandbarMenu.Create(citationPlaceholderMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.NewReference:
						return Toolbar.Tools["NewReferenceMenu"] is PopupMenuTool newReferencesMenu ? CommandbarMenu.Create(newReferencesMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.NewThought:
						return Toolbar.Tools["NewThoughtMenu"] is PopupMenuTool newThoughtMenu ? CommandbarMenu.Create(newThoughtMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.Print:
						return Toolbar.Tools["PrintMenu"] is PopupMenuTool printMenu ? CommandbarMenu.Create(printMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.SearchOnline:
						// Here "SearchOnline" is on the toolbar itself; in the menu bar branch it
						// is a child of "ReferencesMenu".
						return Toolbar.Tools["SearchOnline"] is PopupMenuTool searchOnlineMenu ? CommandbarMenu.Create(searchOnlineMenu) : null;
				}
			}
			else
			{
				// In this branch the same id can resolve to a different place; for example, Print
				// is looked up as "PrintMenu" inside "FileMenu" rather than as a top-level tool.
				switch (id)
				{
					case MainFormReferenceEditorCommandbarMenuId.BatchModify:
						// This is a two-level lookup: the parent must be a PopupMenuTool before
						// its child is read, and a miss at either level returns null.
						return Toolbar.Tools["ReferencesMenu"] is PopupMenuTool referencesPopupMenuTool && referencesPopupMenuTool.Tools["BatchModifyMenu"] is PopupMenuTool batchModifyMenu ? CommandbarMenu.Create(batchModifyMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.ChangeProjectColor:
						return Toolbar.Tools["ToolsMenu"] is PopupMenuTool toolsMenu && toolsMenu.Tools["ChangeProjectColor"] is PopupMenuTool changeProjectColorMenu ? CommandbarMenu.Create(changeProjectColorMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.Citation:
						return Toolbar.Tools["CitationMenu"] is PopupMenuTool citationMenu ? CommandbarMenu.Create(citationMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.CitationStyles:
						// CitationStyles takes the child "ShowCitationStyleList" of
						// "CitationMenu", while Citation returns "CitationMenu" itself.
						return Toolbar.Tools["CitationMenu"] is PopupMenuTool CitationMenu && CitationMenu.Tools["ShowCitationStyleList"] is PopupMenuTool citationstylemenu ? CommandbarMenu.Create(citationstylemenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.Cite:
						return Toolbar.Tools["CitationMenu"] is PopupMenuTool citationMenu2 && citationMenu2.Tools["CitationPlaceholderMenu"] is PopupMenuTool citationPlaceholderMenu ? CommandbarMenu.Create(citationPlaceholderMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.Edit:
						return Toolbar.Tools["EditMenu"] is PopupMenuTool editMenu ? CommandbarMenu.Create(editMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.File:
						return Toolbar.Tools["FileMenu"] is PopupMenuTool fileMenu ? CommandbarMenu.Create(fileMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.FileExportReferences:
						// FileExportReferences and ReferencesExportReferences both look for the
						// child key "ExportReferencesMenu", one under "FileMenu" and the other
						// under "ReferencesMenu".
						return Toolbar.Tools["FileMenu"] is PopupMenuTool fileMenuTwo && fileMenuTwo.Tools["ExportReferencesMenu"] is PopupMenuTool exportReferencesMenu ? CommandbarMenu.Create(exportReferencesMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.FileThisProject:
						return Toolbar.Tools["FileMenu"] is PopupMenuTool fileMenuThree && fileMenuThree.Tools["ThisProject"] is PopupMenuTool thisProjectMenu ? CommandbarMenu.Create(thisProjectMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.Help:
						return Toolbar.Tools["HelpMenu"] is PopupMenuTool helpMenu ? CommandbarMenu.Create(helpMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.Language:
						return Toolbar.Tools["ToolsMenu"] is PopupMenuTool toolsMenu2 && toolsMenu2.Tools["ToolsLanguage"] is PopupMenuTool toolsLanguageMenu ? CommandbarMenu.Create(toolsLanguageMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.Lists:
						return Toolbar.Tools["ListsMenu"] is PopupMenuTool listsMenu ? CommandbarMenu.Create(listsMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.OpenProject:
					{
						// This is written as an if block but gives the same result as the other
						// cases: a wrapper only when both levels are popups, otherwise null.
						if (Toolbar.Tools["FileMenu"] is PopupMenuTool fileMenu2 && fileMenu2.Tools["OpenProjectMenu"] is PopupMenuTool openProjectMenu2)
						{
							return  CommandbarMenu.Create(openProjectMenu2) ;
						}

						return null;
					}
					case MainFormReferenceEditorCommandbarMenuId.OpenUrlAndLookupFullText:
						// "OpenUrlAndLookupFullTextMenu" is searched only as a child of
						// "ReferencesMenu".
						return Toolbar.Tools["ReferencesMenu"] is PopupMenuTool referencesPopupMenuTool2 && referencesPopupMenuTool2.Tools["OpenUrlAndLookupFullTextMenu"] is PopupMenuTool openUrlAndLokupFullTextMenu ? CommandbarMenu.Create(openUrlAndLokupFullTextMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.Print:
						return Toolbar.Tools["FileMenu"] is PopupMenuTool fileMenu3 && fileMenu3.Tools["PrintMenu"] is PopupMenuTool printMenu ? CommandbarMenu.Create(printMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.References:
						return Toolbar.Tools["ReferencesMenu"] is PopupMenuTool referencesPopupMenuTool3 ? CommandbarMenu.Create(referencesPopupMenuTool3) : null;
					case MainFormReferenceEditorCommandbarMenuId.ReferencesExportReferences:
						return Toolbar.Tools["ReferencesMenu"] is PopupMenuTool referencesPopupMenuTool4 && referencesPopupMenuTool4.Tools["ExportReferencesMenu"] is PopupMenuTool referencesExportReferencesMenu ? CommandbarMenu.Create(referencesExportReferencesMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.SearchOnline:
						return Toolbar.Tools["ReferencesMenu"] is PopupMenuTool referencesPopupMenuTool5 && referencesPopupMenuTool5.Tools["SearchOnline"] is PopupMenuTool searchOnlineMenu ? CommandbarMenu.Create(searchOnlineMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.Tools:
						return Toolbar.Tools["ToolsMenu"] is PopupMenuTool toolsMenu3 ? CommandbarMenu.Create(toolsMenu3) : null;
					case MainFormReferenceEditorCommandbarMenuId.View:
						return Toolbar.Tools["ViewMenu"] is PopupMenuTool viewMenu ? CommandbarMenu.Create(viewMenu) : null;
					case MainFormReferenceEditorCommandbarMenuId.Window:
						return Toolbar.Tools["WindowMenu"] is PopupMenuTool windowMenu ? CommandbarMenu.Create(windowMenu) : null;
				}
			}

			// Reached by any id that the chosen branch does not list.
			return null;
		}

		#endregion
	}
}
