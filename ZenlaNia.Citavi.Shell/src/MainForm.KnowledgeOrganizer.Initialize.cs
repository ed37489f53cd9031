/*
 * Sets up the knowledge organizer view of the main form, doing its work only on the first call. It
 * colors the panels, trees and grids from the form's color scheme and labels the category, keyword
 * and group top lists with localized captions and counts of the project's filtered knowledge
 * items. It then binds display collections over the project's keywords, groups and knowledge items
 * to their grids through binding sources, assigns toolbar shortcuts and bolds subheadings. Finally
 * it restores the filter tab saved in the program settings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Methods

		private void InitializeKnowledgeOrganizer()
		{
			// The flag is set before any other step runs, so once a call has started, later calls
			// return at once even if that first call stopped part way.
			if (_knowledgeOrganizerInitialized)
				return;

			_knowledgeOrganizerInitialized = true;

			// Only a resolved ReadWrite permission counts as editor. Any other value turns off row
			// deletion in the keyword grid and in the knowledge item grid further down.
			bool permissionIsEditor = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			// Design
			knowledgeOrganizerCategoriesPanel.BackColor = ColorScheme.Light;
			knowledgeOrganizerCategoriesTopTree.Appearance.BackColor = ColorScheme.Light;
			// Selected category nodes are marked with the dark shade against the light tree
			// background.
			knowledgeOrganizerCategoriesTopTree.Override.SelectedNodeAppearance.BackColor = ColorScheme.Dark;

			knowledgeOrganizerCategoriesEditor.ChangeColorScheme(ColorScheme);
			knowledgeOrganizerCategoriesEditor.BackColor = ColorScheme.Light;

			knowledgeOrganizerKeywordsPanel.BackColor = ColorScheme.Light;
			knowledgeOrganizerKeywordsTopGrid.ChangeColorScheme(ColorScheme);
			knowledgeOrganizerKeywordsTopGrid.DisplayLayout.Appearance.BackColor = ColorScheme.Light;
			knowledgeOrganizerKeywordsTopGrid.DisplayLayout.Override.CellAppearance.BackColor = ColorScheme.Light;

			knowledgeOrganizerKeywordsGrid.ChangeColorScheme(ColorScheme);
			knowledgeOrganizerKeywordsGrid.DisplayLayout.Appearance.BackColor = ColorScheme.Light;
			knowledgeOrganizerKeywordsGrid.DisplayLayout.Override.CellAppearance.BackColor = ColorScheme.Light;

			knowledgeOrganizerGrid.ChangeColorScheme(ColorScheme);
			// Border and text colors of the main grid come from fixed known colors rather than the
			// scheme. Only the selected row background follows the scheme, using its middle shade.
			knowledgeOrganizerGrid.DisplayLayout.Appearance.BorderColor = Drawing.KnownColors.DarkLineGray;
			knowledgeOrganizerGrid.DisplayLayout.Appearance.ForeColor = Drawing.KnownColors.TitleBlue;
			knowledgeOrganizerGrid.DisplayLayout.DefaultSelectedForeColor = Drawing.KnownColors.TitleBlue;
			knowledgeOrganizerGrid.DisplayLayout.DefaultSelectedBackColor = ColorScheme.Middle;

			knowledgeOrganizerGroupsPanel.BackColor = ColorScheme.Light;
			knowledgeOrganizerGroupsGrid.ChangeColorScheme(ColorScheme);
			knowledgeOrganizerGroupsGrid.DisplayLayout.Appearance.BackColor = ColorScheme.Light;
			knowledgeOrganizerGroupsGrid.DisplayLayout.Override.CellAppearance.BackColor = ColorScheme.Light;

			knowledgeOrganizerGroupsTopGridPanel.BackColor = ColorScheme.Light;
			knowledgeOrganizerGroupsTopGrid.ChangeColorScheme(ColorScheme);
			knowledgeOrganizerGroupsTopGrid.DisplayLayout.Appearance.BackColor = ColorScheme.Light;
			knowledgeOrganizerGroupsTopGrid.DisplayLayout.Override.CellAppearance.BackColor = ColorScheme.Light;

			// Category top tree
			knowledgeOrganizerCategoriesTopTree.Nodes["All"].Text =
				string.Format("({0}) ({1})", Resources.Strings.All, Project.AllKnowledgeItemsFiltered.Count);

			// Both top tree labels use the pattern "({0}) ({1})". For example, a caption X and 12
			// matching items give "(X) (12)".
			knowledgeOrganizerCategoriesTopTree.Nodes["NoCategory"].Text =
				string.Format("({0}) ({1})", Resources.Strings.KnowledgeItemsWithNoCategory, Project.KnowledgeItemsWithNoCategoryFiltered.Count);

			knowledgeOrganizerCategoriesEditor.Reset();

			// The category editor is reset before ObserveKnowledgeOrganizerCategoryEditor is
			// called with true.
			ObserveKnowledgeOrganizerCategoryEditor(true);

			// Keywords
			Telemetry.TrackTrace("Start initializing keywords list");

			// Keywords are switched to AutoSort before the display collection below wraps them.
			// The switch is made while notifications are suspended, and they are resumed with
			// false.
			if (!Project.Keywords.AutoSort)
			{
				Telemetry.TrackTrace("Setting AutoSort to true");

				Project.Keywords.SuspendNotification();
				Project.Keywords.AutoSort = true;
				Project.Keywords.ResumeNotification(false);
			}

			// Top grid
			var list = new System.Collections.Generic.List<string>()
			{
				string.Format("({0}) ({1})", Resources.Strings.All, Project.AllKnowledgeItemsFiltered.Count(ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter)),
				string.Format("({0}) ({1})", Resources.Strings.KnowledgeItemsWithNoKeyword, Project.KnowledgeItemsWithNoKeywordFiltered.Count)
			};

			// The "All" count in this list uses ExcludeSubheadingsFilter, so it can be lower than
			// the count in the category tree's "All" node, which counts every filtered item.
			knowledgeOrganizerKeywordsTopGrid.DataSource = list;

			// Bottom grid
			var collection = new KnowledgeOrganizerKeywordDisplayCollection(knowledgeOrganizerKeywordsGrid, Project.Keywords);
			// The display collection gets the grid as well as the keyword list, and it reaches the
			// grid through the binding source.
			knowledgeOrganizerKeywordsBindingSource.DataSource = collection;

			// Non-editors cannot delete keyword rows.
			if (!permissionIsEditor)
				knowledgeOrganizerKeywordsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;

			// Group
			if (!Project.Groups.AutoSort)
			{
				// Groups follow the same AutoSort pattern as keywords, without the telemetry
				// traces.
				Project.Groups.SuspendNotification();
				Project.Groups.AutoSort = true;
				Project.Groups.ResumeNotification(false);
			}

			var groupCollection = new KnowledgeOrganizerGroupDisplayCollection(knowledgeOrganizerGroupsGrid, Project.Groups);
			knowledgeOrganizerGroupsBindingSource.DataSource = groupCollection;

			// All
			list = new System.Collections.Generic.List<string>()
			{
				string.Format("({0}) ({1})", Resources.Strings.All, Project.AllKnowledgeItemsFiltered.Count(ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter)),
				string.Format("({0}) ({1})", Resources.Strings.KnowledgeItemsWithNoGroup, Project.KnowledgeItemsWithNoGroupFiltered.Count)
			};
			// A new list is built for the groups, so the keyword top grid keeps its own data
			// source even though the variable is reused.
			knowledgeOrganizerGroupsTopGrid.DataSource = list;

			// Localization
			LocalizeKnowledgeOrganizerTools();

			// Keyboard Shortcuts
			KnowledgeOrganizerCategoriesTBM.Tools["CollapseAllCategories"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Left);
			// Each shortcut is a combination of Keys flags cast to the Shortcut enum. Ctrl+Alt+E
			// is given to GoToCategory, GoToKeyword and GoToGroup, which sit in three separate
			// toolbar managers, and Enter is given to EditItem in two of them.
			KnowledgeOrganizerCategoriesTBM.Tools["DemoteCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Right);
			KnowledgeOrganizerCategoriesTBM.Tools["ExpandAllCategories"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Right);
			KnowledgeOrganizerCategoriesTBM.Tools["GoToCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.E);
			KnowledgeOrganizerCategoriesTBM.Tools["MoveCategoryUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Up);
			KnowledgeOrganizerCategoriesTBM.Tools["MoveCategoryDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Down);
			KnowledgeOrganizerCategoriesTBM.Tools["NewCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.OemMinus);
			KnowledgeOrganizerCategoriesTBM.Tools["NewSubcategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.OemMinus);
			KnowledgeOrganizerCategoriesTBM.Tools["PromoteCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Left);
			KnowledgeOrganizerKeywordsTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
			KnowledgeOrganizerKeywordsTBM.Tools["GoToKeyword"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.E);
			KnowledgeOrganizerGroupsTBM.Tools["GoToGroup"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.E);
			KnowledgeOrganizerKnowledgeItemsTBM.Tools["BatchApplyKeywords"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.H);
			KnowledgeOrganizerKnowledgeItemsTBM.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
			KnowledgeOrganizerKnowledgeItemsTBM.Tools["MoveKnowledgeItemsUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Up);
			KnowledgeOrganizerKnowledgeItemsTBM.Tools["MoveKnowledgeItemsDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Down);

			// The spring label's caption is cleared, so it shows no text.
			KnowledgeOrganizerKnowledgeItemsTBM.Tools["SpringLabel"].SharedProps.Caption = string.Empty;

			// Adjust the appearance of subheadings (add bold formatting)
			var valueAppearance = new Infragistics.Win.ConditionValueAppearance();
			// This bold appearance is applied only to CoreStatement cells whose value satisfies
			// KnowledgeOrganizerSubheadingCondition.
			Infragistics.Win.Appearance appearance = new();
			appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;

			valueAppearance.Add(new KnowledgeOrganizerSubheadingCondition(), appearance);

			// Bands[0] is the grid's first band, which holds the knowledge item rows.
			knowledgeOrganizerGrid.DisplayLayout.Bands[0].Columns["CoreStatement"].ValueBasedAppearance = valueAppearance;

			// Init the knowledge items
			ObserveKnowledgeOrganizerFilterSet(true);

			// The collection combines the filtered knowledge items with
			// _knowledgeOrganizerFilterSet. ObserveKnowledgeOrganizerFilterSet(true) is called
			// before the collection is built.
			_knowledgeOrganizerDisplayCollection = new KnowledgeOrganizerDisplayCollection(knowledgeOrganizerGrid, Project.AllKnowledgeItemsFiltered, _knowledgeOrganizerFilterSet);
			_knowledgeOrganizerDisplayCollection.AfterVisibleRowsChanged += new EventHandler(knowledgeOrganizerDisplayCollection_AfterVisibleRowsChanged);
			// The collection is bound only after its AfterVisibleRowsChanged handler is attached.
			// Restoring the saved filter tab comes after all bindings are in place.
			knowledgeOrganizerDisplayCollectionBindingSource.DataSource = _knowledgeOrganizerDisplayCollection;

			// Permissions
			if (!permissionIsEditor)
				knowledgeOrganizerGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;

			// Last Config
			ChangeActiveKnowledgeOrganizerFilterTab(Program.Settings.MainForm.KnowledgeOrganizerActiveFilterTab);
		}

		#endregion
	}
}
