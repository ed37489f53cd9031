using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Controls
{
	/// <summary>Wraps one toolbar of a toolbars manager; subclasses hand out its menus by id.</summary>
	public class Commandbar
	{
		public Commandbar(UltraToolbar toolbar)
		{
			Toolbar = toolbar;
		}

		public UltraToolbar Toolbar { get; }
	}

	/// <summary>Wraps a toolbars manager; subclasses hand out its toolbars as typed commandbars by id.</summary>
	public class CommandbarManager
	{
		public CommandbarManager(UltraToolbarsManager toolbarsManager)
		{
			ToolbarsManager = toolbarsManager;
		}

		public UltraToolbarsManager ToolbarsManager { get; }
	}

	/// <summary>Wraps one drop-down menu of a toolbar.</summary>
	public class CommandbarMenu
	{
		protected CommandbarMenu(PopupMenuTool popupMenuTool)
		{
			PopupMenuTool = popupMenuTool;
		}

		/// <summary>The menu of the tool, or null for no tool.</summary>
		public static CommandbarMenu Create(PopupMenuTool popupMenuTool)
		{
			return popupMenuTool == null ? null : new CommandbarMenu(popupMenuTool);
		}

		public PopupMenuTool PopupMenuTool { get; }
	}
}
