/*
 * Looks up the top-level popup menus of a FormatPublicationForm's main menu bar and wraps them as
 * CommandbarMenu objects. GetCommandbarMenu answers only when this commandbar's toolbar belongs to
 * that form's main toolbars manager and carries the key "Menu". In every other case it returns
 * null. Each menu identifier maps to one fixed tool key.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class FormatPublicationFormCommandbar : Commandbar
	{
		#region  Constructors 

		internal FormatPublicationFormCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		#endregion


		#region  Public Methods 

		public CommandbarMenu GetCommandbarMenu(FormatPublicationFormCommandbarMenuId id)
		{
			// The dock container's top-level control is the owning window. If that window is any
			// other form type, the cast gives null and no menu is returned.
			var mainForm = Toolbar.ToolbarsManager.DockWithinContainer.TopLevelControl as FormatPublicationForm;
			if (mainForm == null) return null;
			if (ReferenceEquals(Toolbar.ToolbarsManager, mainForm.MainToolbarsManager) == false) return null;
			// Ordinal matching means only the exact, case-sensitive key "Menu" qualifies.
			if (Toolbar.Key.Equals("Menu", StringComparison.Ordinal) == false) return null;
			switch (id)
			{
				case FormatPublicationFormCommandbarMenuId.Citation:
					return CommandbarMenu.Create(Toolbar.Tools["CitationMenu"] as PopupMenuTool);
				case FormatPublicationFormCommandbarMenuId.Edit:
					return CommandbarMenu.Create(Toolbar.Tools["EditMenu"] as PopupMenuTool);
				case FormatPublicationFormCommandbarMenuId.File:
					return CommandbarMenu.Create(Toolbar.Tools["FileMenu"] as PopupMenuTool);
				case FormatPublicationFormCommandbarMenuId.Format:
					return CommandbarMenu.Create(Toolbar.Tools["FormatMenu"] as PopupMenuTool);
				case FormatPublicationFormCommandbarMenuId.Help:
					return CommandbarMenu.Create(Toolbar.Tools["HelpMenu"] as PopupMenuTool);
				case FormatPublicationFormCommandbarMenuId.View:
					return CommandbarMenu.Create(Toolbar.Tools["ViewMenu"] as PopupMenuTool);
				case FormatPublicationFormCommandbarMenuId.Window:
					return CommandbarMenu.Create(Toolbar.Tools["WindowMenu"] as PopupMenuTool);
				default:
					return null;
			}
		}

		#endregion
	}
}
