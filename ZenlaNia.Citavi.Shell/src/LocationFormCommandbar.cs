using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>A toolbar of the LocationForm window with its menus.</summary>
	public class LocationFormCommandbar : Commandbar
	{
		internal LocationFormCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}

		/// <summary>The drop-down menu of the toolbar, or null when the toolbar has no such menu.</summary>
		public CommandbarMenu GetCommandbarMenu(LocationFormCommandbarMenuId id)
		{
			switch (id)
			{
				case LocationFormCommandbarMenuId.Tools:
					return CommandbarMenu.Create(Toolbar.Tools.Exists("ToolsMenu") ? Toolbar.Tools["ToolsMenu"] as PopupMenuTool : null);
			}

			return null;
		}
	}
}
