/*
 * Hosts the project's category tree editor together with a toolbar, a context menu and a go-to
 * search box, and turns toolbar command keys into calls on that editor. The constructor only
 * stores an optional category to select; OnLoad then sets up the tools for the user's permission,
 * resets the editor, selects that category, runs the base load and notifies every add-on.
 * UpdateToolbars enables or disables each tool from the current selection, the project's
 * categories and the focus state. OnLoad, UpdateToolbars and OnClosing each read the project
 * permission and treat only ReadWrite as an editor. The go-to handlers and the merge handler
 * answer events wired to the editor and the search box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using SH=ZenlaNia.Citavi.Shell;
using ZenlaNia.Drawing;
using SA=ZenlaNia.Controls;
using ZenlaNia.Resources;
using Strings = ZenlaNia.Resources.Strings;

namespace ZenlaNia.Citavi.Shell
{
	public partial class CategoryList : ProjectShellForm
	{
		#region Fields (1) 

		/// <summary>
		/// Category to select once the form has loaded. It is set by the constructor and read only
		/// in OnLoad; null means no category is selected on load.
		/// </summary>
		private Category _initiallyActiveTreeNode;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Opens the form with no category preselected by passing null to the main constructor.
		/// </summary>
		public CategoryList(ProjectShell projectShell) : this(projectShell, null)
		{ }

		public CategoryList(ProjectShell projectShell, Category activeTreeNode) : base(projectShell)
		{
			// Builds the controls and tools before the initial category is stored; the category is
			// not used until OnLoad.
			InitializeComponent();
			_initiallyActiveTreeNode = activeTreeNode;
		}


		#endregion Constructors 

		#region Methods (20) 

		// Public Methods (10) 

		public void ActivateAndSelect(Category activeTreeNode)
		{
			// Replaces the editor's whole selection with this single category, so any earlier
			// selection is dropped.
			this.mainCategoryEditor.SelectedCategories.ReplaceBy(new List<Category>() { activeTreeNode });
		}

		#region ChangeColorScheme

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			// Passes the scheme to the editor before the base form applies it to the rest of the
			// form.
			this.mainCategoryEditor.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		#endregion

		#region GetCommandbar

		public CategoryListCommandbar GetCommandbar(CategoryListCommandbarId id)
		{
			// Only the Standard id maps to a toolbar. That toolbar is looked up by the key
			// "Standard", and every other id returns null.
			switch (id)
			{
				case CategoryListCommandbarId.Standard:
					return new CategoryListCommandbar(this.toolbarsManager.Toolbars["Standard"]);
				default:
					return null;
			}
		}

		#endregion

		public override void Localize()
		{
			#region goToEditor
			// Sets the go-to box's default text from the localized resources before the base class
			// runs its own localizing.
			this.goToEditor.DefaultText = Strings.GoTo;
			#endregion

			base.Localize();
		}

		#region PerformCommand

		/// <summary>
		/// The command key chooses the editor call. After a handled case, base.PerformCommand runs
		/// as well; an exception from any case goes to HandlePerformCommandException instead.
		/// Because the method is async void, the catch block is what deals with failures from the
		/// awaited import.
		/// </summary>
		protected override async void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "CollapseAllCategories":
						this.mainCategoryEditor.CollapseAll();
						break;
					case "DeleteCategory":
                        // DeleteCategory carries the Del shortcut. Without this check, pressing
                        // Delete while typing in the go-to box would delete the selected
                        // categories. The early return also skips base.PerformCommand.
                        if(this.goToEditor.Focused)
                        {
                            return;
                        }
                        this.mainCategoryEditor.DeleteSelectedCategories();
						break;
					case "DemoteCategory":
						this.mainCategoryEditor.DemoteSelectedCategories();
						break;
					case "ExpandAllCategories":
						this.mainCategoryEditor.ExpandAll();
						break;
					case "ExportToConceptDraw":
						this.mainCategoryEditor.ExportToConceptDraw();
						break;
					case "ExportToFreeMind":
						this.mainCategoryEditor.ExportToFreeMind();
						break;
					case "ExportToMindManager":
						this.mainCategoryEditor.ExportToMindManager();
						break;
					case "ExportToWord":
						this.mainCategoryEditor.ExportToWord();
						break;
					case "ExportToWriter":
						this.mainCategoryEditor.ExportToWriter();
						break;
					case "GoTo":
						this.goToEditor.Focus();
						break;
					case "ImportFromCitaviProject":
						// This is the only awaited command. Code after the switch runs only when
						// the import has finished, and its exceptions land in the catch below.
						await this.mainCategoryEditor.ImportFromCitaviProject();
						break;
					case "ImportFromConceptDraw":
						this.mainCategoryEditor.ImportFromConceptDraw();
						break;
					case "ImportFromFreeMind":
						this.mainCategoryEditor.ImportFromFreeMind();
						break;
					case "ImportFromMindManager":
						this.mainCategoryEditor.ImportFromMindManager();
						break;
					case "ImportFromWordDocument":
						this.mainCategoryEditor.ImportFromWordDocument();
						break;
					case "ImportFromWriter":
						this.mainCategoryEditor.ImportFromWriter();
						break;
					// Both keys lead to the same merge of the selected categories.
					case "Merge":
                    case "MergeCategories":
						this.mainCategoryEditor.MergeSelectedCategories();
						break;
					case "MoveCategoryDown":
						this.mainCategoryEditor.MoveSelectedCategoriesDown();
						break;
					case "MoveCategoryUp":
						this.mainCategoryEditor.MoveSelectedCategoriesUp();
						break;
					case "NewCategory":
						this.mainCategoryEditor.NewCategory();
						break;
					case "NewSubcategory":
						this.mainCategoryEditor.NewSubcategory();
						break;
					case "PromoteCategory":
						this.mainCategoryEditor.PromoteSelectedCategories();
						break;
					case "RenameCategory":
						this.mainCategoryEditor.RenameActiveNode();
						break;
					case "ShowClassification":
						// Flips the stored setting. The menu caption that shows the state is
						// refreshed in OnBeforeToolDropDown the next time the tools menu opens.
						this.Project.ProjectUserSettings.ShowCategoryClassification = !this.Project.ProjectUserSettings.ShowCategoryClassification;
						break;
					default:
						// An unknown key is reported with a null exception, and
						// base.PerformCommand still runs afterwards.
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception exception)
			{
				HandlePerformCommandException(exception, key, tool, listToolItem);
			}
        }

        #endregion

        /// <summary>
        /// Hidden from editor IntelliSense, but it gives outside code the form's toolbar manager.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public SA.ToolbarsManager MainToolbarsManager { get { return toolbarsManager; } }

        #region ToolbarUpdating

        protected override void LocalizeToolbars()
        {
            // Remembers whether an update was already running. If none was, two BeginUpdate calls
            // are matched by two EndUpdate calls; if one was, a single pair is used, so the count
            // returns to where it started.
            var isUpdating = this.toolbarsManager.IsUpdating;
            try
            {
                if (!isUpdating)
                    this.toolbarsManager.BeginUpdate();
                // This second BeginUpdate runs on every call and is matched by its own EndUpdate
                // in the finally block.
                toolbarsManager.BeginUpdate();

                base.LocalizeToolbars();

                #region Standard

                #region NewSubcategory

                // Gives NewSubcategory the caption meant for its toolbar instance, overriding the
                // one set by base.LocalizeToolbars.
                toolbarsManager.Tools["NewSubcategory"].SharedProps.Caption = ZenlaNia.Resources.Tools.NewSubcategory_ToolbarsInstance;
                #endregion

                #region Move Category

                // Each of the four move tools uses its resolved caption as the tooltip title and
                // shares one tooltip text. The captions must already be localized, which is why
                // base.LocalizeToolbars runs first.
                var toolMove = toolbarsManager.Tools["DemoteCategory"];
                toolMove.SharedProps.ToolTipTitle = toolMove.CaptionResolved;
                toolMove.SharedProps.ToolTipText = ZenlaNia.Resources.Tools.MoveCategory_ToolTipText;

                toolMove = toolbarsManager.Tools["MoveCategoryUp"];
                toolMove.SharedProps.ToolTipTitle = toolMove.CaptionResolved;
                toolMove.SharedProps.ToolTipText = ZenlaNia.Resources.Tools.MoveCategory_ToolTipText;

                toolMove = toolbarsManager.Tools["MoveCategoryDown"];
                toolMove.SharedProps.ToolTipTitle = toolMove.CaptionResolved;
                toolMove.SharedProps.ToolTipText = ZenlaNia.Resources.Tools.MoveCategory_ToolTipText;

                toolMove = toolbarsManager.Tools["PromoteCategory"];
                toolMove.SharedProps.ToolTipTitle = toolMove.CaptionResolved;
                toolMove.SharedProps.ToolTipText = ZenlaNia.Resources.Tools.MoveCategory_ToolTipText;
                #endregion

                #region Import

                #region ImportFromCitaviProject

                // Replaces the base caption of the project-import tool with its own resource
                // string.
                toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Caption = ZenlaNia.Resources.Tools.ImportFromCitaviProject;
                #endregion

                #endregion
                #endregion

            }
            finally{
                // Runs even when localizing throws, so the toolbar is never left inside an update.
                toolbarsManager.EndUpdate();
                if (!isUpdating)
                    this.toolbarsManager.EndUpdate();
            }
        }

        #endregion

        protected override void OnBeforeToolDropDown(BeforeToolDropdownEventArgs e)
        {
            // Only the tools menu needs work before it opens; every other drop-down goes straight
            // to the base class.
            switch (e.Tool.Key)
            {
                case "ToolsMenu":
                    // The caption names the action the click will take: while classification is
                    // shown it offers the Off text, otherwise the On text.
                    this.toolbarsManager.Tools["ShowClassification"].SharedProps.Caption = this.Project.ProjectUserSettings.ShowCategoryClassification ? ZenlaNia.Resources.Tools.ShowClassification_Short_Off : ZenlaNia.Resources.Tools.ShowClassification_Short_On;
                    break;
                default:
                    break;
            }

            base.OnBeforeToolDropDown(e);
        }

        /// <summary>
        /// Saves the editor's settings only for ReadWrite permission, then lets the base class go
        /// on with closing.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Save user settings only for mere editors:
            var saveUserSettings = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (saveUserSettings)
            {
                this.mainCategoryEditor.SaveSettings();
            }

            base.OnClosing(e);
        }

		protected override void OnLoad(EventArgs e)
		{
            // Tool events are switched off and the toolbar is put in update mode, so the changes
            // below fire no tool events. Events are turned back on just before EndUpdate.
            this.toolbarsManager.EventManager.AllEventsEnabled = false;
            this.toolbarsManager.BeginUpdate();
			var isEditor = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			// Users without ReadWrite permission get the editing, import, merge and classification
			// tools hidden. Their visibility stays as set here, because UpdateToolbars does not
			// touch these tools for non-editors.
			if (!isEditor)
			{
				this.toolbarsManager.Tools["CategoriesImportMenu"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["DeleteCategory"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["DeleteCategory"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["DemoteCategory"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["DemoteCategory"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Enabled = false;
				this.toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["ImportFromConceptDraw"].SharedProps.Enabled = true;
                this.toolbarsManager.Tools["ImportFromConceptDraw"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["ImportFromFreeMind"].SharedProps.Enabled = true;
                this.toolbarsManager.Tools["ImportFromFreeMind"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["ImportFromMindManager"].SharedProps.Enabled = true;
                this.toolbarsManager.Tools["ImportFromMindManager"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["ImportFromWordDocument"].SharedProps.Enabled = true;
                this.toolbarsManager.Tools["ImportFromWordDocument"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["ImportFromWriter"].SharedProps.Enabled = true;
                this.toolbarsManager.Tools["ImportFromWriter"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["Merge"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["Merge"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["MoveCategoryDown"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["MoveCategoryDown"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["MoveCategoryUp"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["MoveCategoryUp"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["NewCategory"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["NewCategory"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["NewSubcategory"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["NewSubcategory"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["PromoteCategory"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["PromoteCategory"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["RenameCategory"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["RenameCategory"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["ShowClassification"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["ShowClassification"].SharedProps.Visible = false;
			}
			else
			{
				// Editing shortcuts are given only to editors. Each is built as a Keys combination
				// and cast to the Shortcut type, for example Ctrl+Shift+Minus for a new category.
				this.toolbarsManager.Tools["NewCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.OemMinus);
				this.toolbarsManager.Tools["NewSubcategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.OemMinus);
				this.toolbarsManager.Tools["MoveCategoryUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Up);
				this.toolbarsManager.Tools["MoveCategoryDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Down);
				this.toolbarsManager.Tools["PromoteCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Left);
				this.toolbarsManager.Tools["DemoteCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Right);
			}

			// Expand and collapse shortcuts apply to every user, since both tools stay available
			// without write permission.
			this.toolbarsManager.Tools["ExpandAllCategories"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Right);
			this.toolbarsManager.Tools["CollapseAllCategories"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Left);
            this.toolbarsManager.EventManager.AllEventsEnabled = true;
			this.toolbarsManager.EndUpdate(false);

			// The editor is reset before the initial category is selected, so the selection is
			// applied to the reset tree.
			Reset();

			if (_initiallyActiveTreeNode != null)
				ActivateAndSelect(_initiallyActiveTreeNode);

			// Add-ons are told about the form only after the base load has run.
			base.OnLoad(e);

            // Raise OnHostingFormLoaded for all AddOns
            foreach (var addOn in this.AddOns)
                addOn.OnHostingFormLoaded(this);
		}

		#region Reset

		/// <summary>
		/// Tool events stay off while the editor resets, so the toolbar does not react to the
		/// changes this causes. The finally block turns events back on even if the reset throws.
		/// </summary>
		private void Reset()
		{
			try
			{
				this.toolbarsManager.EventManager.AllEventsEnabled = false;
                this.mainCategoryEditor.Reset();
			}
			finally
			{
				this.toolbarsManager.EventManager.AllEventsEnabled = true;
			}
        }

        #endregion

        #region UpdateToolbars

        protected override void UpdateToolbars()
        {
            // Only ReadWrite permission counts as an editor, as in OnLoad.
            var isEditor = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            try
            {
                // While text is being typed in the go-to box or a category label is being edited,
                // the editing, import, export and view tools are disabled, so none of them can be
                // started from the toolbar during input.
                if (this.goToEditor.Focused || this.mainCategoryEditor.IsEditingLabel)
                {
                    string[] specificTools = new string[]
                    {
                        "DeleteCategory",
                        "DemoteCategory",
                        "MoveCategoryUp",
                        "MoveCategoryDown",
                        "NewCategory",
                        "NewSubcategory",
                        "RenameCategory",
                        "Merge",
                        "PromoteCategory",
                        "ExportToWord",
                        "ExportToMindManager",
                        "ExportToFreeMind",
                        "ExportToWriter",
                        "ExportToConceptDraw",
                        "ImportFromCitaviProject",
                        "ImportFromConceptDraw",
                        "ImportFromFreeMind",
                        "ImportFromMindManager",
                        "ImportFromWordDocument",
                        "ImportFromWriter",
                        "ExpandAllCategories",
                        "CollapseAllCategories",
                        "ShowClassification"
                    };
                    for (int i = 0; i < specificTools.Length; i++)
                    {
                        this.toolbarsManager.Tools[specificTools[i]].SharedProps.Enabled = false;
                    }
                }
                else
                {
                    // Works on a copy of the selection, because the list is sorted and indexed
                    // below.
                    var selectedCategories = this.mainCategoryEditor.SelectedCategories.ToList();

                    if (isEditor)
                    {
                        // Sorting uses the Category type's own ordering. Element 0 is then the
                        // reference for parent and index checks, and the last element is the one
                        // tested for moving down.
                        selectedCategories.Sort();

                        // A non-empty selection starts with both flags true. An empty selection
                        // leaves both false, and the short-circuit && below then stops
                        // selectedCategories[0] from ever being read.
                        var areCategoriesAdjacent = selectedCategories.Any();
                        var allSelectedCategoriesHaveTheSameParent = areCategoriesAdjacent;
                        var indentationLevel = 0;

                        // Example with siblings at indexes 2, 3 and 4: at i=1 the counter becomes
                        // 1 and 3 equals 2+1, and at i=2 the counter becomes 2 and 4 equals 2+2,
                        // so the selection is adjacent. With indexes 2 and 4, 4 does not equal 3,
                        // so the selection is not adjacent, but the same-parent flag stays true.
                        for (int i = 1; i < selectedCategories.Count; i++)
                        {
                            // A category whose ancestor is also selected is skipped. It counts
                            // neither toward the parent test nor toward the index counter.
                            var areAnyParentsInList = selectedCategories.Any(category => category != selectedCategories[i] && category.IsAncestorOf(selectedCategories[i]));
                            if (areAnyParentsInList)
                                continue;

                            // The categories are not adjacent, if they don't have the same parent.
                            if (selectedCategories[0].Parent != selectedCategories[i].Parent)
                            {
                                // A different parent decides both flags, so the loop stops here.
                                areCategoriesAdjacent = false;
                                allSelectedCategoriesHaveTheSameParent = false;
                                break;
                            }

                            // Counts the siblings checked so far; that count is the offset the
                            // next index must have from the first category.
                            indentationLevel++;

                            // The categories are not adjacent, if the indentation level doesn't match with the list order.
                            if (selectedCategories[i].Index != selectedCategories[0].Index + indentationLevel)
                            {
                                areCategoriesAdjacent = false;
                                continue;
                            }
                        }

                        // Deleting needs only a non-empty selection.
                        this.toolbarsManager.Tools["DeleteCategory"].SharedProps.Enabled = selectedCategories.Any();
                        // Promote and demote need all top-level selected categories to share one
                        // parent. They then take their permission from the first category only.
                        this.toolbarsManager.Tools["DemoteCategory"].SharedProps.Enabled = allSelectedCategoriesHaveTheSameParent && selectedCategories[0].CanDemote;
                        this.toolbarsManager.Tools["MoveCategoryUp"].SharedProps.Enabled = areCategoriesAdjacent && selectedCategories[0].CanMoveUp;
                        // Moving up asks the first sorted category and moving down asks the last,
                        // so a block of adjacent siblings moves as a whole.
                        this.toolbarsManager.Tools["MoveCategoryDown"].SharedProps.Enabled = areCategoriesAdjacent && selectedCategories[selectedCategories.Count - 1].CanMoveDown;
                        this.toolbarsManager.Tools["NewCategory"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["NewSubcategory"].SharedProps.Enabled = this.mainCategoryEditor.ActiveCategory != null;
                        this.toolbarsManager.Tools["RenameCategory"].SharedProps.Enabled = this.mainCategoryEditor.ActiveCategory != null;
                        // Merging is offered only when the project holds at least two categories
                        // in total.
                        this.toolbarsManager.Tools["Merge"].SharedProps.Enabled = this.Project.AllCategories.Count > 1;
                        this.toolbarsManager.Tools["PromoteCategory"].SharedProps.Enabled = allSelectedCategoriesHaveTheSameParent && selectedCategories[0].CanPromote;
                        // Export, expand and collapse depend on whether the project has any
                        // categories at all, not on the selection.
                        var anyCategories = Enumerable.Any(this.Project.Categories);
                        this.toolbarsManager.Tools["ExportToWord"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["ExportToMindManager"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["ExportToFreeMind"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["ExportToWriter"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["ExportToConceptDraw"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["ImportFromConceptDraw"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["ImportFromFreeMind"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["ImportFromMindManager"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["ImportFromWordDocument"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["ImportFromWriter"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["ShowClassification"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["ExpandAllCategories"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["CollapseAllCategories"].SharedProps.Enabled = anyCategories;
                    }
                    else
                    {
                        // Non-editors only get export, expand, collapse and classification updated
                        // here. The other tools keep the hidden state set in OnLoad.
                        var anyCategories = Enumerable.Any(this.Project.Categories);
                        this.toolbarsManager.Tools["ExportToWord"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["ExportToMindManager"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["ExportToFreeMind"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["ExportToWriter"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["ExportToConceptDraw"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["ShowClassification"].SharedProps.Enabled = true;
                        this.toolbarsManager.Tools["ExpandAllCategories"].SharedProps.Enabled = anyCategories;
                        this.toolbarsManager.Tools["CollapseAllCategories"].SharedProps.Enabled = anyCategories;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure while setting tool states is logged as a warning and swallowed, so
                // base.UpdateToolbars below still runs.
                Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
            }

			base.UpdateToolbars();
		}

		#endregion
        #endregion Methods 

        protected override SH.AddOnHostingForm AddOnHostingForm
        {
            get
            {
                // Tells the add-on system which form is hosting it.
                return SH.AddOnHostingForm.CategoryList;
            }
        }

        #region Events
        private void goToEditor_CloseDropDownCustomForm(object sender, SA.DropDownCustomFormClosingEventArgs e)
        {
            // Only an OK result changes the selection. A selection that is not a category, or a
            // drop-down of another type, leaves it unchanged. In every case focus returns to the
            // editor at the end.
            if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
            {
                // Get GoTo dropdown form selected item
                if (!(e.DropDownCustomForm is GoToDropDownForm goToForm))
                    return;

                if (!(goToForm.SelectedCategory is Category category))
                    return;

                try
                {
                    // The wait cursor covers the selection change and is put back in the finally
                    // block even if that change throws.
                    this.Cursor = Cursors.WaitCursor;
                    this.mainCategoryEditor.SelectedCategories.ReplaceBy(new List<Category>() { category });
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
            this.mainCategoryEditor.Focus();
        }

        private void goToEditor_InitializeDropDownCustomForm(object sender, SA.DropDownCustomFormInitializingEventArgs e)
        {
            // Each time the drop-down opens, a new go-to form is created that searches categories
            // only.
            e.DropDownCustomForm = new GoToDropDownForm(this) { GoToType = GoToType.Category };
        }

        private void goToEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are handled here only while the box is empty; with text present, Escape and
            // other keys go on to the text editor.
            if (!String.IsNullOrEmpty(goToEditor.Text))
                return;

            switch (e.KeyCode)
            {
                // Allow escaping from the editor
                case Keys.Escape:
                    e.Handled = true;
                    // Marking the key handled and moving the active control to the tree leaves the
                    // go-to box without other processing of the key.
                    ActiveControl = this.mainCategoryEditor;
                    break;

                default:
                    break;
            }
        }

        private void goToEditor_UserInputChanged(object sender, EventArgs e)
        {
            // Clearing the text closes the drop-down. Non-empty text opens it only when the editor
            // reports it should drop down as a filter, and otherwise leaves it as it is.
            if (String.IsNullOrEmpty(goToEditor.Text))
            {
                goToEditor.DroppedDown = false;
            }
            else if (goToEditor.ShouldDropDownAsFilterEditor)
            {
                goToEditor.DroppedDown = true;
            }
        }
        #endregion Events

        #region Methods
        /// <summary>
        /// Handles a merge requested by the editor. A source that is an ancestor of its target is
        /// refused with a warning. The confirmation dialog appears only while the drag-and-drop
        /// merge warning is switched on.
        /// </summary>
        void mainCategoryEditor_MergeCategories(object sender, MergeCategoriesEventArgs e)
        {
            if (e.Source.IsAncestorOf(e.Target))
            {
	            MessageBox.Show(this, Strings.MergeCategoriesForbiddenSourceIsAncestorOfTarget, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

	        if (Program.Settings.Warnings.MergeCategoriesDragDrop)
	        {
		        using (var messageBox = new CitaviMessageBox(this))
		        {
			        messageBox.Caption = this.ProductName;
			        messageBox.Description = String.Format(Strings.MergeCategories, e.Source.ToString(), e.Target.ToString());
			        messageBox.Icon = MessageBoxIcon.Asterisk;
			        messageBox.DontShowAgainCheckBox.Visible = true;

			        // Cancel stops the merge without any change.
			        if (messageBox.ShowDialog(this) == DialogResult.Cancel)
				        return;

			        // Ticking the box turns the setting off, so later merges skip this dialog.
			        if (messageBox.DontShowAgainCheckBox.Checked)
				        Program.Settings.Warnings.MergeCategoriesDragDrop = false;
		        }
	        }

            // The merge runs only when both categories are present, and it merges the source into
            // the target.
            if (e.Source != null && e.Target != null) e.Target.Merge(e.Source);
        }
        #endregion	
    }
}
