/*
 * Provides a drop-down under a category text editor that searches the project's categories as the
 * user types, lists the matches in a grid and shows a status line below it. Each text change in
 * the host editor restarts a timer. When the timer fires, ExecuteFilter takes the text after the
 * last semicolon, queries the categories, adds every hit's ancestors and fills the grid,
 * activating the first hit. UpdateInfo reads Result and writes a message; for add, insert and
 * too-high or too-deep cases, ShowDummyEntry lists a preview category held in a separate project.
 * OnLoad must run before the first tick, because Reset creates the display collection that
 * ExecuteFilter fills.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell;
using Appearance = Infragistics.Win.Appearance;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Closes with OK on Enter or a grid click, and with Cancel on Escape; the caller reads Result
    /// to see what was chosen or typed.
    /// </summary>
    class CategoryTextEditorDropDownForm : DropDownForm
    {
        #region Fields

        /// <summary>
        /// The row the result reports: the first hit after a query, or the row the user activated
        /// or clicked; null when no hit is shown.
        /// </summary>
        private CategoryDisplayItem _activeCategoryDisplayItem;
        private CategoryDisplayCollection _categoryDisplayCollection;
        /// <summary>
        /// Direct query hits only, without the ancestors added for context; the rows-changed
        /// handler uses it to set IsHit.
        /// </summary>
        private List<Category> _categoryHits;
        /// <summary>
        /// The filter after quote removal and before it is rewritten into query syntax; it both
        /// suppresses repeated queries and travels into Result.
        /// </summary>
        private string _lastFilter;
        private Project _project;
        /// <summary>
        /// Preview category and the separate project that holds it; the project is closed when
        /// replaced and on dispose.
        /// </summary>
        private Category _dummyCategory;
        private Project _dummyProject;

        private System.Windows.Forms.Timer filterTimer;
        private IContainer components;
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private ZenlaNia.Controls.TextEditor infoTextEditor;
        private Panel infoPanel;

        /// <summary>
        /// Matches text that starts with a classification number such as "3", "3.12" or "3.12."
        /// followed by whitespace or the end; a leading zero or "2..1" does not match.
        /// ExplicitCapture keeps the unnamed groups from capturing.
        /// </summary>
        private static Regex _categoryFilterRegex = new Regex(@"^([1-9][0-9]*)(\.[1-9][0-9]*)*(\.?)(\s|$)", RegexOptions.ExplicitCapture | RegexOptions.CultureInvariant);

        #endregion

        #region Overrides

        /// <summary>
        /// A key already handled elsewhere is passed to the base class untouched.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Handled)
            {
                base.OnKeyDown(e);
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Escape:
                    e.Handled = true;
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
                case Keys.Return:
                    e.Handled = true;
                    DialogResult = DialogResult.OK;
                    Close();
                    break;
            }

            base.OnKeyDown(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Assumes DialogOwner is a FormBase; the grid and info panel take its colour scheme.
            ChangeColorScheme(((FormBase)DialogOwner).ColorScheme);

            // Host events are attached before the timer starts, so typing is seen from the first
            // tick.
            ObserveDropDownHost(true);

            Reset();

            // The settings interval replaces the 500 ms set in InitializeComponent.
            filterTimer.Interval = Program.Settings.General.KeyboardSearchTimerInterval;
            filterTimer.Start();

            base.OnLoad(e);

        }

        #endregion

        #region Constructors

        internal CategoryTextEditorDropDownForm() : base(null) { }
        /// <summary>
        /// A null editor gives a null owner and a null project.
        /// </summary>
        internal CategoryTextEditorDropDownForm(CitaviCategoryTextEditor editor) : base(editor?.FindForm())
        {
            DropDownHost = editor;

            _project = editor?.CategorizableEntity.Project;

            InitializeComponent();
        }

        #endregion

        #region Properties
        
        internal bool IsClosing { get; set; }

        /// <summary>
        /// Built anew on each read from the host's entity, the active row and the last filter, so
        /// it always reflects the current state.
        /// </summary>
        public CategoryTextEditorDropDownFormResult Result => new CategoryTextEditorDropDownFormResult(((CitaviCategoryTextEditor)DropDownHost).CategorizableEntity, _activeCategoryDisplayItem, _lastFilter);
        #endregion

        #region Methods

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainGrid.ChangeColorScheme(colorScheme);
            infoPanel.BackColor = colorScheme.Middle;

            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// The timer is stopped first so no tick runs against a form being torn down, and host
        /// events are detached so the editor stops calling into it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                filterTimer.Stop();

                ObserveDropDownHost(false);

                if (_categoryDisplayCollection != null)
                    ObserveCategoryDisplayCollection(false);

                _dummyCategory = null;
                _dummyProject?.Close();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Exits early once the form is closing or disposed, because a tick can still arrive after
        /// that.
        /// </summary>
        internal async Task ExecuteFilter()
        {
            if (Disposing || IsDisposed || IsClosing)
                return;

            if (!(DropDownHost is TextEditor ownerEditor))
                return;

            // Finds the last semicolon before the caret; the filter then runs from after it to the
            // end of the text. Example: "Alpha; Be" gives startIndex 5 and filter "Be".
            int startIndex = ownerEditor.PreviousIndexOf(ownerEditor.Text, ';', ownerEditor.SelectionStart);

            string filter = startIndex == -1 ? ownerEditor.Text : ownerEditor.Text.Substring(startIndex + 1).TrimStart(' ');

            // Nothing left to search for, so the drop-down closes.
            if (string.IsNullOrEmpty(filter))
            {
                Close();
                return;
            }

            // allow also to find category by name with quotes at start or end
            filter = filter.Replace("\"", string.Empty);

            // Unchanged text, for example after a cursor move only, does not query again.
            if (!string.IsNullOrEmpty(_lastFilter) && filter.Equals(_lastFilter, StringComparison.Ordinal))
                return;

            _lastFilter = filter;

            // A leading classification number is searched both as a range from that number and as
            // literal text, e.g. "2.1" becomes >=2.1 OR "2.1".
            if (_categoryFilterRegex.IsMatch(filter))
            {
                filter = ">=" + filter + " OR \"" + filter + "\"";
            }

            try
            {
                Cursor = Cursors.WaitCursor;

                // Reachable when the text held only quotes: "\"\"" becomes empty after quote
                // removal and clears the list.
                if (string.IsNullOrEmpty(filter))
                    _categoryDisplayCollection?.SourceCollection?.Clear();
                else
                {
                    var result = await ExecuteQuery(filter);

                    // The await lets the form close in the meantime, so the state is checked again
                    // before touching controls.
                    if (Disposing || IsDisposed || IsClosing)
                        return;

                    if (result != null)
                    {
                        _categoryDisplayCollection.SourceCollection.ReplaceBy(result);

                        // The grid is bound on the first result only; later results update the
                        // same collection.
                        if (mainGrid.DataSource == null)
                            mainGrid.DataSource = _categoryDisplayCollection;

                        if (mainGrid.Rows.Any())
                        {
                            // Rows added only as ancestors have IsHit false, so the first real
                            // match is activated.
                            var matchRow = mainGrid.Rows.FirstOrDefault(item => item.GetSourceItem<CategoryDisplayItem>().IsHit);
                            if (matchRow == null)
                            {
                                mainGrid.ActiveRow = null;

                                mainGrid.Selected.Rows.Clear();

                                _activeCategoryDisplayItem = null;
                            }
                            else
                            {
                                mainGrid.ActiveRow = matchRow;
                                matchRow.Selected = true;

                                _activeCategoryDisplayItem = matchRow.ListObject as CategoryDisplayItem;
                            }
                        }
                        else
                        {
                            mainGrid.ActiveRow = null;

                            mainGrid.Selected.Rows.Clear();

                            _activeCategoryDisplayItem = null;
                        }
                    }

                    // Refreshes the status line for the new active item, or for none.
                    UpdateInfo();
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs the category query over all project categories and returns the hits followed by
        /// their ancestors, so the grid shows each hit in its tree. Example: a hit 2.1.3 also
        /// brings in 2.1 and 2.
        /// </summary>
        private async Task<List<Category>> ExecuteQuery(string filter)
        {
            var query = Query.Create(VirtualSearchFieldType.Category, filter, false);
            var result = (await QueryEngine.CollectAsync(_project.AllCategories, query)).ToList();

            // Copied before ancestors are added, so _categoryHits holds hits only.
            _categoryHits = result.ToList();

            //Also add all parent categories
            foreach (var category in result.ToList())
            {
                var parent = category.ParentCategory;
                while (parent != null)
                {
                    if (!result.Contains(parent))
                        result.Add(parent);

                    parent = parent.ParentCategory;
                }
            }

            return result;
        }

        private void ObserveCategoryDisplayCollection(bool start)
        {
            if (start)
                _categoryDisplayCollection.AfterVisibleRowsChanged += categoryDisplayCollection_AfterVisibleRowsChanged;
            else
                _categoryDisplayCollection.AfterVisibleRowsChanged -= categoryDisplayCollection_AfterVisibleRowsChanged;
        }

        /// <summary>
        /// Only a TextEditor host gets key and text handlers; any other host is ignored.
        /// </summary>
        private void ObserveDropDownHost(bool start)
        {
            if (!(DropDownHost is TextEditor ownerEditor))
                return;

            if (start)
            {
                ownerEditor.KeyDown += ownerEditor_KeyDown;
                ownerEditor.TextChanged += ownerEditor_TextChanged;
            }
            else
            {
                ownerEditor.KeyDown -= ownerEditor_KeyDown;
                ownerEditor.TextChanged -= ownerEditor_TextChanged;
            }
        }

        /// <summary>
        /// Creates an empty, auto-sorted source collection wrapped for the grid and starts watching
        /// its row changes; the grid is bound later, on the first result.
        /// </summary>
        private void Reset()
        {
            var visibleObservableCollection = new NotificationCollection<Category>();
            visibleObservableCollection.AutoSort = true;
            _categoryDisplayCollection = new CategoryDisplayCollection(mainGrid, visibleObservableCollection, false);
            ObserveCategoryDisplayCollection(true);

        }

        /// <summary>
        /// Fills the grid from a fresh throwaway project so a proposed category can be shown
        /// without touching the real project. Counterparts are found by classification.
        /// </summary>
        private void ShowDummyEntry(CategoryTextEditorDropDownFormResult result)
        {
            _dummyProject?.Close();
            _dummyProject = new Project();

            _dummyProject.Categories.AddRange(_project.Categories);

            List<Category> categoryList = new List<Category>();

            var hierarchyParent = result.CategoryHierarchyParent;
            // Walks from the target parent up to the project, inserting at the front so the list
            // runs from the root down. Example: parent 2.1 gives [2, 2.1], then its children.
            while (hierarchyParent != _project)
            {
                categoryList.Insert(0, _dummyProject.AllCategories.FindClassification(hierarchyParent.Classification));
                hierarchyParent = hierarchyParent.Parent;
            }

            foreach (Category category in result.CategoryHierarchyParent.Categories)
            {
                categoryList.Add(_dummyProject.AllCategories.FindClassification(category.Classification));
            }

            ICategoryHierarchyParent parentCategory;

            // The counterpart of the target parent, or the throwaway project itself when the
            // target is the project root.
            parentCategory = (result.CategoryHierarchyParent != _project) ? (ICategoryHierarchyParent)_dummyProject.AllCategories.FindClassification(result.CategoryHierarchyParent.Classification) : _dummyProject;
            switch (result.Info)
            {
                case CategoryTextEditorDropDownFormResultInfo.AddCategory:
                case CategoryTextEditorDropDownFormResultInfo.AddCategoryNameMissing:
                    _dummyCategory = parentCategory.Categories.Add(result.NewCategoryName);
                    break;
                case CategoryTextEditorDropDownFormResultInfo.InsertCategory:
                case CategoryTextEditorDropDownFormResultInfo.InsertCategoryNameMissing:
                    // NewCategoryNumber is 1-based and Insert takes a 0-based index: number 3
                    // inserts at index 2.
                    _dummyCategory = parentCategory.Categories.Insert(result.NewCategoryNumber - 1, result.NewCategoryName, false);
                    break;
                default:
                    _dummyCategory = null;
                    break;
            }

            if (_dummyCategory != null)
                categoryList.Add(_dummyCategory);

            _categoryDisplayCollection.SourceCollection.ReplaceBy(categoryList);

            if (mainGrid.DataSource == null)
                mainGrid.DataSource = _categoryDisplayCollection;

            // No row stays selected while the preview shows; rows from the throwaway project are
            // ignored by the row-activate handler anyway.
            mainGrid.ActiveRow = null;

            mainGrid.Selected.Rows.Clear();

            Category activeCategory = null;
            if (_dummyCategory == null)
            {
                switch (result.Info)
                {
                    case CategoryTextEditorDropDownFormResultInfo.IllegalClassificationTooDeep:
                        activeCategory = parentCategory as Category;
                        break;
                    case CategoryTextEditorDropDownFormResultInfo.IllegalClassificationTooHigh:
                        // Too high scrolls to the parent's last existing child, or to the parent
                        // itself when it has none.
                        activeCategory = parentCategory.Categories.Count == 0 ? parentCategory as Category : parentCategory.Categories.Last();
                        break;
                }
            }
            else
            {
                activeCategory = _dummyCategory;
            }

            if (activeCategory != null)
            {
                // Brings the preview, or the spot the illegal input refers to, into view.
                mainGrid.ActiveRowScrollRegion.ScrollRowIntoView(mainGrid.Rows.GetRowWithListObject<Category, CategoryDisplayItem>(activeCategory));
            }
        }

        /// <summary>
        /// Chooses the status text from the Result's Info value; add, insert and too-high or
        /// too-deep cases also refresh the preview list.
        /// </summary>
        private void UpdateInfo()
        {
            var result = Result;

            switch (result.Info)
            {
                case CategoryTextEditorDropDownFormResultInfo.UseSelectedCategory:
                    infoTextEditor.Text = StringUtility.FormatString(Strings.CategoryTextEditorDropDownForm_UpdateInfo_UseSelectedCategory, result.SelectedCategory.FullName);
                    break;
                case CategoryTextEditorDropDownFormResultInfo.Duplicate:
                    infoTextEditor.Text = StringUtility.FormatString(Strings.CategoryTextEditorDropDownForm_UpdateInfo_Duplicate, result.SelectedCategory.FullName);
                    break;
                case CategoryTextEditorDropDownFormResultInfo.AddCategory:
                case CategoryTextEditorDropDownFormResultInfo.InsertCategory:
                    // Examples: at the root with classification shown, "3 Name"; without it,
                    // "Name"; under parent 2.1, "2.1.3 Name".
                    string parentCategoryParam = (result.CategoryHierarchyParent == _project)
                                        ? (_project.ProjectUserSettings.ShowCategoryClassification ? StringUtility.FormatString("{0} {1}", result.NewCategoryNumber, result.NewCategoryName) : result.NewCategoryName)
                                        : StringUtility.FormatString("{0}.{1} {2}", result.CategoryHierarchyParent.Classification, result.NewCategoryNumber, result.NewCategoryName);
                    string messageFromCategory = result.Info == CategoryTextEditorDropDownFormResultInfo.AddCategory
                                               ? Strings.CategoryTextEditorDropDownForm_UpdateInfo_AddCategory
                                               : Strings.CategoryTextEditorDropDownForm_UpdateInfo_InsertCategory;
                    infoTextEditor.Text = StringUtility.FormatString(messageFromCategory, parentCategoryParam);
                    ShowDummyEntry(result);
                    break;
                case CategoryTextEditorDropDownFormResultInfo.AddCategoryNameMissing:
                case CategoryTextEditorDropDownFormResultInfo.InsertCategoryNameMissing:
                    // Same shape without a name, e.g. "3" at the root or "2.1.3" under 2.1.
                    string parentCategoryParam2 = result.CategoryHierarchyParent == _project ? result.NewCategoryNumber.ToString() : StringUtility.FormatString("{0}.{1}", result.CategoryHierarchyParent.Classification, result.NewCategoryNumber);
                    string messageFromCategory2 = result.Info == CategoryTextEditorDropDownFormResultInfo.AddCategoryNameMissing
                                               ? Strings.CategoryTextEditorDropDownForm_UpdateInfo_AddCategoryNameMissing
                                               : Strings.CategoryTextEditorDropDownForm_UpdateInfo_InsertCategoryNameMissing;
                    infoTextEditor.Text = StringUtility.FormatString(messageFromCategory2, parentCategoryParam2);
                    ShowDummyEntry(result);
                    break;
                // A plain illegal filter gets the message but no preview.
                case CategoryTextEditorDropDownFormResultInfo.Illegal:
                    infoTextEditor.Text = StringUtility.FormatString(Strings.CategoryTextEditorDropDownForm_UpdateInfo_Illegal, _lastFilter);
                    break;
                case CategoryTextEditorDropDownFormResultInfo.IllegalClassificationTooHigh:
                    infoTextEditor.Text = StringUtility.FormatString(Strings.CategoryTextEditorDropDownForm_UpdateInfo_Illegal, _lastFilter);
                    ShowDummyEntry(result);
                    break;
                case CategoryTextEditorDropDownFormResultInfo.IllegalClassificationTooDeep:
                    infoTextEditor.Text = StringUtility.FormatString(Strings.CategoryTextEditorDropDownForm_UpdateInfo_Illegal, _lastFilter);
                    ShowDummyEntry(result);
                    break;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Recomputes both flags for every row whenever the visible rows change; the grid's
        /// value-based appearance colours rows by them.
        /// </summary>
        private void categoryDisplayCollection_AfterVisibleRowsChanged(object sender, EventArgs e)
        {
            foreach (var categoryDisplayItem in _categoryDisplayCollection)
            {
                categoryDisplayItem.IsNew = categoryDisplayItem.Category == _dummyCategory;
                categoryDisplayItem.IsHit = _categoryHits.Contains(categoryDisplayItem.Category);
            }
        }

        /// <summary>
        /// Rows whose category belongs to another project, such as the preview, never become the
        /// active item.
        /// </summary>
        private void mainGrid_AfterRowActivate(object sender, EventArgs e)
        {
            var activeItem = mainGrid.ActiveRow.ListObject as CategoryDisplayItem;
            if (activeItem != null && activeItem.Category.Project == _project)
            {
                _activeCategoryDisplayItem = activeItem;
                UpdateInfo();
            }
        }

        /// <summary>
        /// A click commits the row at once and closes with OK.
        /// </summary>
        private void mainGrid_ClickCell(object sender, ClickCellEventArgs e)
        {
            var clickedItem = e.Cell.Row.ListObject as CategoryDisplayItem;
            if (clickedItem != null && clickedItem.Category.Project == _project)
            {
                _activeCategoryDisplayItem = clickedItem;
                UpdateInfo();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Values matching CategoryHitCondition are drawn gray and values matching
        /// CategoryNewCondition dark green.
        /// </summary>
        private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            var valueAppearance = new ConditionValueAppearance();
            valueAppearance.Add(new CategoryHitCondition(), new Appearance { ForeColor = KnownColors.FontGray });
            valueAppearance.Add(new CategoryNewCondition(), new Appearance() { ForeColor = System.Drawing.Color.DarkGreen });
            mainGrid.DisplayLayout.Bands[0].Columns["FullName"].ValueBasedAppearance = valueAppearance;
        }

        /// <summary>
        /// Forwards Up and Down from the text box to the grid, so the user can move through matches
        /// without leaving the editor.
        /// </summary>
        private void ownerEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled)
            {
                base.OnKeyDown(e);
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Down:
                    e.Handled = true;
                    mainGrid.PerformAction(UltraGridAction.NextRow, (e.Modifiers & Keys.Shift) == Keys.Shift, (e.Modifiers & Keys.Control) == Keys.Control);
                    // Activating the selected row raises AfterRowActivate, which updates the
                    // active item and the status text.
                    if (mainGrid.Selected.Rows.Count != 0)
                        mainGrid.ActiveRow = mainGrid.Selected.Rows[0];
                    break;
                case Keys.Up:
                    e.Handled = true;
                    mainGrid.PerformAction(UltraGridAction.PrevRow, (e.Modifiers & Keys.Shift) == Keys.Shift, (e.Modifiers & Keys.Control) == Keys.Control);
                    if (mainGrid.Selected.Rows.Count != 0)
                        mainGrid.ActiveRow = mainGrid.Selected.Rows[0];
                    break;
            }
        }

        /// <summary>
        /// Restarting the timer means the query runs only after typing pauses for one interval.
        /// </summary>
        private void ownerEditor_TextChanged(object sender, EventArgs e)
        {
            filterTimer.Stop();

            filterTimer.Start();
        }

        /// <summary>
        /// Stopped before filtering so one pause yields one query; async void because it is an
        /// event handler.
        /// </summary>
        private async void filterTimer_Tick(object sender, EventArgs e)
        {
            filterTimer.Stop();
            await ExecuteFilter();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Sets up a read-only, single-band grid without headers and with single-row selection,
        /// above a read-only status editor, and wires the grid and timer events.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            UltraGridBand ultraGridBand1 = new UltraGridBand("", -1);
            Appearance cellAppearance = new Appearance();
            Appearance rowAppearance = new Appearance();
            filterTimer = new System.Windows.Forms.Timer(components);
            mainGrid = new ZenlaNia.Controls.UltraGrid();
            infoTextEditor = new ZenlaNia.Controls.TextEditor();
            infoPanel = new Panel();
            ((ISupportInitialize)mainGrid).BeginInit();
            infoPanel.SuspendLayout();
            SuspendLayout();
            // 
            // filterTimer
            // 
            filterTimer.Interval = 500;
            filterTimer.Tick += filterTimer_Tick;
            // 
            // mainGrid
            // 
            mainGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.ColHeadersVisible = false;
            mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            mainGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
            mainGrid.DisplayLayout.GroupByBox.Hidden = true;
            mainGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            mainGrid.DisplayLayout.MaxBandDepth = 1;
            mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
            mainGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            mainGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            mainGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            mainGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            mainGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
            cellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
            mainGrid.DisplayLayout.Override.CellAppearance = cellAppearance;
            mainGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            mainGrid.DisplayLayout.Override.FixedHeaderIndicator = FixedHeaderIndicator.None;
            rowAppearance.TextVAlignAsString = "Middle";
            mainGrid.DisplayLayout.Override.RowAppearance = rowAppearance;
            mainGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            mainGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            mainGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            mainGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
            mainGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            mainGrid.Dock = DockStyle.Fill;
            mainGrid.Location = new System.Drawing.Point(1, 1);
            mainGrid.Margin = new Padding(0);
            mainGrid.Name = "mainGrid";
            mainGrid.Size = new System.Drawing.Size(348, 192);
            mainGrid.TabIndex = 2;
            mainGrid.InitializeLayout += mainGrid_InitializeLayout;
            mainGrid.AfterRowActivate += mainGrid_AfterRowActivate;
            mainGrid.ClickCell += mainGrid_ClickCell;
            // 
            // infoTextEditor
            // 
            infoTextEditor.AllowCut = false;
            infoTextEditor.AllowPaste = false;
            infoTextEditor.AmbientBackColor = true;
            infoTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            infoTextEditor.Cursor = Cursors.Arrow;
            infoTextEditor.Dock = DockStyle.Fill;
            infoTextEditor.Location = new System.Drawing.Point(10, 10);
            infoTextEditor.Multiline = true;
            infoTextEditor.Name = "infoTextEditor";
            infoTextEditor.ReadOnly = true;
            infoTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.None;
            infoTextEditor.Size = new System.Drawing.Size(328, 36);
            infoTextEditor.TabIndex = 3;
            // 
            // infoPanel
            // 
            infoPanel.Controls.Add(infoTextEditor);
            infoPanel.Dock = DockStyle.Bottom;
            infoPanel.Location = new System.Drawing.Point(1, 193);
            infoPanel.Name = "infoPanel";
            infoPanel.Padding = new Padding(10);
            infoPanel.Size = new System.Drawing.Size(348, 56);
            infoPanel.TabIndex = 4;
            // 
            // CategoryTextEditorDropDownForm
            // 
            ClientSize = new System.Drawing.Size(350, 250);
            Controls.Add(mainGrid);
            Controls.Add(infoPanel);
            Name = "CategoryTextEditorDropDownForm";
            Padding = new Padding(1);
            ((ISupportInitialize)mainGrid).EndInit();
            infoPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
