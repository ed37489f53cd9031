/*
 * Gives access to the keywords pane's "Standard" toolbar and its Tools menu. GetCommandbar wraps
 * that toolbar only when this manager docks in a MainForm and is its
 * KnowledgeOrganizerKeywordsToolbarsManager. The commandbar's GetCommandbarMenu repeats the same
 * check before returning the ToolsMenu popup. Any other id or owner yields null.
 */
using ZenlaNia.Citavi.Shell;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormKnowledgeOrganizerKeywordsCommandbarManager : MainFormCommandbarManager
	{
		internal MainFormKnowledgeOrganizerKeywordsCommandbarManager(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{
		}

		public MainFormKnowledgeOrganizerKeywordsCommandbar GetCommandbar(MainFormKnowledgeOrganizerKeywordsCommandbarId id)
		{
			switch (id)
			{
				case MainFormKnowledgeOrganizerKeywordsCommandbarId.Toolbar:
					{
						var mainForm = ToolbarsManager.DockWithinContainer.TopLevelControl as MainForm;
						if (mainForm == null) return null;
						// A commandbar created here is owned by the same manager, so it also
						// passes the identity check in GetCommandbarMenu.
						if (ToolbarsManager != mainForm.KnowledgeOrganizerKeywordsToolbarsManager) return null;
						// A new wrapper is built on each call around the toolbar keyed "Standard".
						return new MainFormKnowledgeOrganizerKeywordsCommandbar(ToolbarsManager.Toolbars["Standard"]);
					}
			}
			return null;
		}
	}

	public class MainFormKnowledgeOrganizerKeywordsCommandbar : ZenlaNia.Controls.Commandbar
	{
		internal MainFormKnowledgeOrganizerKeywordsCommandbar(Infragistics.Win.UltraWinToolbars.UltraToolbar toolbar) : base(toolbar)
		{

		}

		public ZenlaNia.Controls.CommandbarMenu GetCommandbarMenu(MainFormKnowledgeOrganizerKeywordsCommandbarMenuId id)
		{
			var mainForm = this.Toolbar.ToolbarsManager.DockWithinContainer.TopLevelControl as MainForm;
			if (mainForm == null) return null;
			if (this.Toolbar.ToolbarsManager != mainForm.KnowledgeOrganizerKeywordsToolbarsManager) return null;

			switch (id)
			{
				case MainFormKnowledgeOrganizerKeywordsCommandbarMenuId.Tools:
					// Tools is the only menu id this bar handles; every other id falls through to
					// null.
					return ZenlaNia.Controls.CommandbarMenu.Create(this.Toolbar.Tools["ToolsMenu"] as Infragistics.Win.UltraWinToolbars.PopupMenuTool);
			}

			return null;
		}
	}
}
