/*
 * Gives out popup menus of the reference editor's categories-and-keywords toolbar. It does so only
 * when that toolbar sits on a MainForm and belongs to the form's
 * ReferenceEditorCategoriesAndKeywordsToolbarsManager. The export and import category menus are
 * nested inside "ToolsMenu", so their lookup goes through two levels.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormReferenceEditorCategoriesAndKeywordsCommandbar : Commandbar
	{
		#region Constructors

		internal MainFormReferenceEditorCategoriesAndKeywordsCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}
		#endregion

		#region Public Methods

		public CommandbarMenu GetCommandbarMenu(MainFormReferenceEditorCategoriesAndKeywordsCommandbarMenuId id)
		{
			// The form is reached through TopLevelControl, so the container may be nested at any
			// depth inside the MainForm; any other top-level host yields null.
			if (!(Toolbar.ToolbarsManager.DockWithinContainer.TopLevelControl is MainForm mainForm)) return null;
			if (Toolbar.ToolbarsManager != mainForm.ReferenceEditorCategoriesAndKeywordsToolbarsManager) return null;

			switch(id)
			{
				case MainFormReferenceEditorCategoriesAndKeywordsCommandbarMenuId.ExportCategories:
					// Both levels must be PopupMenuTools. If "ToolsMenu" is absent or not a popup,
					// the child is never read and null is returned.
					return Toolbar.Tools["ToolsMenu"] is PopupMenuTool toolsMenu && toolsMenu.Tools["CategoriesExportMenu"] is PopupMenuTool categoriesExportMenu ? CommandbarMenu.Create(categoriesExportMenu) : null;
				case MainFormReferenceEditorCategoriesAndKeywordsCommandbarMenuId.ImportCategories:
					return Toolbar.Tools["ToolsMenu"] is PopupMenuTool toolsMenuTwo && toolsMenuTwo.Tools["CategoriesImportMenu"] is PopupMenuTool categoriesImportMenu ? CommandbarMenu.Create(categoriesImportMenu) : null;
				case MainFormReferenceEditorCategoriesAndKeywordsCommandbarMenuId.Tools:
					// Tools returns the parent menu itself rather than one of its children.
					return Toolbar.Tools["ToolsMenu"] is PopupMenuTool toolsMenu2 ? CommandbarMenu.Create(toolsMenu2) : null;
			}

			return null;
		}
		#endregion
	}
}
