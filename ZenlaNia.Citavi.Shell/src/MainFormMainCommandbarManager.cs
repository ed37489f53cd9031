/*
 * Hands out typed commandbar wrappers for toolbars of the main form's primary toolbars manager.
 * Each getter maps a Menu or Toolbar id either to the shared "Menu" toolbar or to a module toolbar
 * keyed "KnowledgeOrganizer", "ReferenceEditor" or "TaskPlanner". It first checks that this
 * manager docks in a MainForm and is its MainToolbarsManager. Every call builds a new wrapper, and
 * unknown ids or a failed check give null.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormMainCommandbarManager : MainFormCommandbarManager
	{
		internal MainFormMainCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{

		}

		public MainFormKnowledgeOrganizerCommandbar GetKnowledgeOrganizerCommandbar(MainFormKnowledgeOrganizerCommandbarId id)
		{
			switch (id)
			{
				// The ownership check is repeated in each case block, so it runs only for a
				// recognized id.
				case MainFormKnowledgeOrganizerCommandbarId.Menu:
					{
						var mainForm = ToolbarsManager.DockWithinContainer.TopLevelControl as MainForm;
						if (mainForm == null) return null;
						if (ToolbarsManager != mainForm.MainToolbarsManager) return null;
						// The Menu id wraps the same "Menu" toolbar in every getter; only the
						// wrapper type differs. The knowledge organizer wrapper then resolves
						// nested menu keys for this toolbar.
						return new MainFormKnowledgeOrganizerCommandbar(ToolbarsManager.Toolbars["Menu"]);
					}
				case MainFormKnowledgeOrganizerCommandbarId.Toolbar:
					{
						var mainForm = ToolbarsManager.DockWithinContainer.TopLevelControl as MainForm;
						if (mainForm == null) return null;
						if (ToolbarsManager != mainForm.MainToolbarsManager) return null;
						// MainFormKnowledgeOrganizerCommandbar recognizes this key and switches to
						// top-level menu lookups for it.
						return new MainFormKnowledgeOrganizerCommandbar(ToolbarsManager.Toolbars["KnowledgeOrganizer"]);
					}
			}
			return null;
		}
		/// <summary>
		/// Same Menu or module-toolbar mapping as above, returning the reference editor wrapper
		/// around the "Menu" or "ReferenceEditor" toolbar.
		/// </summary>
		public MainFormReferenceEditorCommandbar GetReferenceEditorCommandbar(MainFormReferenceEditorCommandbarId id)
		{
			switch (id)
			{
				case MainFormReferenceEditorCommandbarId.Menu:
					{
						var mainForm = ToolbarsManager.DockWithinContainer.TopLevelControl as MainForm;
						if (mainForm == null) return null;
						if (ToolbarsManager != mainForm.MainToolbarsManager) return null;
						return new MainFormReferenceEditorCommandbar(ToolbarsManager.Toolbars["Menu"]);
					}
				case MainFormReferenceEditorCommandbarId.Toolbar:
					{
						var mainForm = ToolbarsManager.DockWithinContainer.TopLevelControl as MainForm;
						if (mainForm == null) return null;
						if (ToolbarsManager != mainForm.MainToolbarsManager) return null;
						return new MainFormReferenceEditorCommandbar(ToolbarsManager.Toolbars["ReferenceEditor"]);
					}
			}
			return null;
		}

		/// <summary>
		/// Same pattern for the task planner: the id selects the shared "Menu" toolbar or the one
		/// keyed "TaskPlanner".
		/// </summary>
		public MainFormTaskPlannerCommandbar GetTaskPlannerCommandbar(MainFormTaskPlannerCommandbarId id)
		{
			switch (id)
			{
				case MainFormTaskPlannerCommandbarId.Menu:
					{
						var mainForm = ToolbarsManager.DockWithinContainer.TopLevelControl as MainForm;
						if (mainForm == null) return null;
						if (ToolbarsManager != mainForm.MainToolbarsManager) return null;
						return new MainFormTaskPlannerCommandbar(ToolbarsManager.Toolbars["Menu"]);
					}
				case MainFormTaskPlannerCommandbarId.Toolbar:
					{
						var mainForm = ToolbarsManager.DockWithinContainer.TopLevelControl as MainForm;
						if (mainForm == null) return null;
						if (ToolbarsManager != mainForm.MainToolbarsManager) return null;
						return new MainFormTaskPlannerCommandbar(ToolbarsManager.Toolbars["TaskPlanner"]);
					}
			}
			// Ids other than Menu and Toolbar return null without touching the form.
			return null;
		}
	}
}
