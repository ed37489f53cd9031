/*
 * Hands out the popup menus of a toolbar that is docked inside a preview control. It walks up from
 * the docking container to the enclosing PreviewControl and checks that this toolbar belongs to
 * that control's own toolbars manager. Only then does it map the id to a named PopupMenuTool,
 * which CommandbarMenu.Create wraps.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormPreviewCommandbar : Commandbar
	{
		#region Constructors

		internal MainFormPreviewCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}
		#endregion

		#region Public Methods

		public CommandbarMenu GetCommandbarMenu(MainFormPreviewCommandbarMenuId id)
		{
			PreviewControl previewControl;
			var dockWithinContainer = Toolbar.ToolbarsManager.DockWithinContainer;
			// Climbs the parent chain until a PreviewControl is found or the chain ends, so a
			// toolbar docked outside any preview control yields null.
			while (dockWithinContainer != null && !(dockWithinContainer is PreviewControl))
			{
				dockWithinContainer = dockWithinContainer.Parent;
			}
			if (dockWithinContainer == null) return null;
			
			previewControl = (PreviewControl)dockWithinContainer;
			
			// A toolbar of a different manager under the same preview control gets no menus.
			if (Toolbar.ToolbarsManager != previewControl.toolbarsManager) return null;

			switch (id)
			{
				case MainFormPreviewCommandbarMenuId.More:
					// A tool that is not a PopupMenuTool gives null instead of a wrapper.
					return Toolbar.Tools["MoreMenu"] is PopupMenuTool moreMenu ? CommandbarMenu.Create(moreMenu) : null;
				case MainFormPreviewCommandbarMenuId.Tasks:
					return Toolbar.Tools["TaskMenu"] is PopupMenuTool taskMenu ? CommandbarMenu.Create(taskMenu) : null;
				case MainFormPreviewCommandbarMenuId.Tools:
					return Toolbar.Tools["ToolsMenu"] is PopupMenuTool toolsMenu ? CommandbarMenu.Create(toolsMenu) : null;
			}

			return null;
		}
		#endregion
	}
}
