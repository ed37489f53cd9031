using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Appearance = Infragistics.Win.Appearance;

namespace ZenlaNia.Citavi.Shell
{
    public class KeywordList : ProjectShellForm
    {
        private Keyword _initiallyActiveListItem;
        private Infragistics.Win.UltraWinGrid.UltraGridRow _dragOverRow;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordList_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordList_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordList_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordList_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel verticalLinePanel;
        private ZenlaNia.Controls.TextEditor goToEditor;
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private System.Windows.Forms.BindingSource mainGridBindingSource;
        protected override void OnBeforeShortcutKeyProcessed(Infragistics.Win.UltraWinToolbars.BeforeShortcutKeyProcessedEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Delete":
                case "EditItem":
                    if (goToEditor.ContainsFocus)
                        e.Cancel = true;
                    break;
            }

            base.OnBeforeShortcutKeyProcessed(e);
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            ObserveMainGrid(false);

            mainGrid.DataSource = null;
            mainGridBindingSource.DataSource = null;

            base.OnClosing(e);
        }
        protected override void OnLoad(EventArgs e)
        {
            bool isEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            toolbarsManager.BeginUpdate();
            if (!isEditable)
            {
                toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
                toolbarsManager.Tools["Cut"].SharedProps.Visible = false;
                toolbarsManager.Tools["Delete"].SharedProps.Visible = false;
                toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Enabled = false;
                toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Visible = false;
                toolbarsManager.Tools["KeywordsMenu"].SharedProps.Enabled = false;
                toolbarsManager.Tools["KeywordsMenu"].SharedProps.Visible = false;
                toolbarsManager.Tools["Merge"].SharedProps.Visible = false;
                toolbarsManager.Tools["New"].SharedProps.Enabled = false;
                toolbarsManager.Tools["New"].SharedProps.Visible = false;
                toolbarsManager.Tools["Paste"].SharedProps.Visible = false;
            }
            toolbarsManager.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
            toolbarsManager.Tools["CollapseAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Left);
            toolbarsManager.Tools["ExpandAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Right);
            toolbarsManager.EndUpdate(false);

            verticalLinePanel.BackColor = KnownColors.LightLineGray;

            #region mainGrid Value Based Images
            var valueAppearanceCoreStatement = new ConditionValueAppearance();

            //Quotation (Text)
            var appearanceQuotationDirectIcon = new Appearance();
            appearanceQuotationDirectIcon.Image = Control2.ScaleBitmap(Properties.Resources.QuotationText);
            valueAppearanceCoreStatement.Add(new KeywordListQuotationDirectIconCondition(), appearanceQuotationDirectIcon);

            //Quotation (Indirect)
            var appearanceQuotationIndirectIcon = new Appearance();
            appearanceQuotationIndirectIcon.Image = Control2.ScaleBitmap(Properties.Resources.QuotationIndirect);
            valueAppearanceCoreStatement.Add(new KeywordListQuotationIndirectIconCondition(), appearanceQuotationIndirectIcon);

            //Quotation Summary
            var appearanceQuotationSummaryIcon = new Appearance();
            appearanceQuotationSummaryIcon.Image = Control2.ScaleBitmap(Properties.Resources.QuotationSummary);
            valueAppearanceCoreStatement.Add(new KeywordListQuotationSummaryIconCondition(), appearanceQuotationSummaryIcon);

            //Quotation Comment
            var appearanceQuotationCommentIcon = new Appearance();
            appearanceQuotationCommentIcon.Image = Control2.ScaleBitmap(Properties.Resources.QuotationComment);
            valueAppearanceCoreStatement.Add(new KeywordListQuotationCommentIconCondition(), appearanceQuotationCommentIcon);

            //Quotation (File)
            var appearanceQuotationFileIcon = new Appearance();
            appearanceQuotationFileIcon.Image = Control2.ScaleBitmap(Properties.Resources.QuotationFile);
            valueAppearanceCoreStatement.Add(new KeywordListQuotationFileIconCondition(), appearanceQuotationFileIcon);

            //ThoughtText
            var appearanceThoughtTextIcon = new Appearance();
            appearanceThoughtTextIcon.Image = Control2.ScaleBitmap(Properties.Resources.ThoughtTextOn);
            valueAppearanceCoreStatement.Add(new KeywordListThoughtTextIconCondition(), appearanceThoughtTextIcon);

            //ThoughtFile
            var appearanceThoughtFileIcon = new Appearance();
            appearanceThoughtFileIcon.Image = Control2.ScaleBitmap(Properties.Resources.ThoughtFile);
            valueAppearanceCoreStatement.Add(new KeywordListThoughtFileIconCondition(), appearanceThoughtFileIcon);

            //Subheading
            var appearanceSubheadingIcon = new Appearance();
            appearanceSubheadingIcon.Image = Control2.ScaleBitmap(Properties.Resources.Subheading);
            valueAppearanceCoreStatement.Add(new KeywordListSubheadingIconCondition(), appearanceSubheadingIcon);

            mainGrid.DisplayLayout.Bands["KnowledgeItems"].Columns["CoreStatement"].ValueBasedAppearance = valueAppearanceCoreStatement;
            #endregion

            if (!this.Project.Keywords.AutoSort)
            {
                // We are going to assume that the library was sorted before,
                // so we are sorting the library now and no later (initially)
                this.Project.Keywords.SuspendNotification();
                this.Project.Keywords.AutoSort = true;
                this.Project.Keywords.ResumeNotification(false, false);
            }

            mainGridBindingSource.DataSource = new KeywordListDisplayCollection(mainGrid, this.Project.Keywords);
            mainGrid.ColumnForTypeAhead = mainGrid.GetColumnWithKey("Name");
            ObserveMainGrid(true);

            // This is a workaround, because the ActiveRowChanged event does not fire the first item
            // https://forums.infragistics.com/forums/t/83094.aspx?SortField=CreatedOn&SortDirection=DESC
            if (_initiallyActiveListItem != null)
                ActivateAndSelect(_initiallyActiveListItem);
            else
                mainGrid.ActivateAndSelectFirstRow();

            base.OnLoad(e);

            foreach (var instance in AddOns)
                instance.OnHostingFormLoaded(this);
        }
        public KeywordList(ProjectShell projectShell) : this(projectShell, null) { }
        public KeywordList(ProjectShell projectShell, Keyword activeListItem) : base(projectShell)
        {
            InitializeComponent();
            _initiallyActiveListItem = activeListItem;
        }
        public void ActivateAndSelect(Keyword activeListItem)
        {
            try
            {
                if (activeListItem == null) return;

                // Finds the keyword with arraylist index in the grid 
                // grid.Rows (not filteredRows) will not include the list item when it is filtered out and must be shown again
                mainGrid.ActivateAndSelectRowWithListObject<Keyword, KeywordListDisplayItem>(activeListItem);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainGrid.ChangeColorScheme(colorScheme);

            base.ChangeColorScheme(colorScheme);
        }
        private void Copy()
        {
            List<Keyword> keywords = GetSelectedKeywords();

            if (!keywords.Any()) return;

            Citavi.Composition.KeywordCollectionComposer keywordCollectionComposer = new Citavi.Composition.KeywordCollectionComposer(Program.Engine, keywords);

            keywordCollectionComposer.KeywordComposition = Program.Settings.Output.KeywordComposition.Clone();

            using (OutputHelper outputHelper = new OutputHelper(this, keywordCollectionComposer)) outputHelper.OutputToClipboard();
        }
        private void Delete()
        {
            List<Keyword> keywords = GetSelectedKeywords();

            if (!keywords.Any()) return;

            if (keywords.All(item => (item.References == null || !item.References.Any()) && (item.KnowledgeItems == null || !item.KnowledgeItems.Any())))
            {
                string message = Strings.DeleteKeywords_Smart.FormatSmart(keywords.Count(), keywords[0].Name);

                if (MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK) return;
            }
            else
            {
                string message = Strings.DeleteKeywordsInUse_Smart.FormatSmart(keywords.Count(), keywords[0].Name);

                if (MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    return;
            }

            bool isUpdating = mainGrid.IsUpdating;
            try
            {
                Cursor = Cursors.WaitCursor;
                if (!isUpdating) mainGrid.BeginUpdate();

                Project.Keywords.RemoveRange(keywords);
            }
            finally
            {
                if (!isUpdating) mainGrid.EndUpdate();
                Cursor = Cursors.Default;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
        public List<Keyword> GetSelectedKeywords()
        {
            if (mainGrid.Selected.Rows.Count == 0 || mainGrid.Selected.Rows[0].Band.Index != 0 ) return new List<Keyword>();

            return mainGrid.Selected.Rows.GetSourceItems<Keyword, KeywordListDisplayItem>();
        }
        public List<KnowledgeItem> GetSelectedKnowledgeItems()
        {
            if (mainGrid.Selected.Rows.Count == 0 || !mainGrid.Selected.Rows[0].Band.Key.Equals("KnowledgeItems", StringComparison.Ordinal)) return new List<KnowledgeItem>();

            return mainGrid.Selected.Rows.GetSourceItems<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>();
        }
        public List<Reference> GetSelectedReferences()
        {
            if (mainGrid.Selected.Rows.Count == 0 || !mainGrid.Selected.Rows[0].Band.Key.Equals("References", StringComparison.Ordinal)) return new List<Reference>();

            return mainGrid.Selected.Rows.GetSourceItems<Reference, KeyedEntityListReferenceDisplayItem>();
        }
        public override void Localize()
        {
            this.mainGrid.DisplayLayout.Bands["KnowledgeItems"].Header.Caption= Entities.Keyword_KnowledgeItems;
            this.mainGrid.DisplayLayout.Bands["References"].Header.Caption = Entities.Keyword_References;

            goToEditor.DefaultText = Strings.GoTo;

            base.Localize();
        }
        protected override void LocalizeToolbars()
        {
            base.LocalizeToolbars();
            toolbarsManager.Toolbars["Standard"].Tools["Merge"].InstanceProps.Caption = Tools.Merge_ToolbarInstance;

           MainToolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Caption = Tools.ImportFromCitaviProject;
        }
        private void ObserveMainGrid(bool start)
        {
            if (start)
                mainGrid.TypeAheadBufferChanged += mainGrid_TypeAheadBufferChanged;
            else
                mainGrid.TypeAheadBufferChanged -= mainGrid_TypeAheadBufferChanged;
        }
        protected override void UpdateToolbars()
        {
            bool isEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            try
            {
                toolbarsManager.Tools["EditItem"].SharedProps.Enabled = mainGrid.HasSingleActiveAndSelectedRow();
                bool hasRows = mainGrid.Rows.Any();
                toolbarsManager.Tools["CopyWithOptions"].SharedProps.Enabled = hasRows;
                toolbarsManager.Tools["Print"].SharedProps.Enabled = hasRows;
                toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = hasRows;
                toolbarsManager.Tools["SelectUnused"].SharedProps.Enabled = hasRows;
                toolbarsManager.Tools["SaveAs"].SharedProps.Enabled = hasRows;

                hasRows = mainGrid.Selected.Rows.Count != 0 && mainGrid.Selected.Rows[0].Band.Index == 0;
                toolbarsManager.Tools["Copy"].SharedProps.Enabled = hasRows;
                toolbarsManager.Tools["Delete"].SharedProps.Enabled = isEditable && hasRows;
                toolbarsManager.Tools["Merge"].SharedProps.Enabled = isEditable && hasRows;
                toolbarsManager.Tools["Paste"].SharedProps.Enabled = isEditable && CitaviClipboard.ContainsEntityCollection<Keyword>();
                toolbarsManager.Tools["CollapseAll"].SharedProps.Enabled = mainGrid.Rows.Count > 0;
                toolbarsManager.Tools["ExpandAll"].SharedProps.Enabled = mainGrid.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
            
            base.UpdateToolbars();
        }
        protected async override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "ApplyRelatedReferencesAsSelection":
                        IEnumerable<Reference> references = GetSelectedKeywords().SelectMany(keyword => keyword.References).Distinct();

                        var mainForm = ProjectShell.PrimaryMainForm;
                        mainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;

                        var filter = new ReferenceFilter(references, Tools.ListOfKeywords, false);

                        mainForm.ReferenceEditorFilterSet.Filters.Add(filter);
                        Program.ActivateForm(mainForm);
                        break;

                    case "Close":
                        Close();
                        break;

                    case "CollapseAll":
                        mainGrid.Rows.CollapseAll(true);
                        break;

                    case "Copy":
                        Copy();
                        break;

                    case "CopyWithOptions":
                        using (KeywordListOutputOptionsDialog outputOptionsDialog = new KeywordListOutputOptionsDialog(this, OutputOption.Clipboard)) outputOptionsDialog.ShowDialog(this);
                        break;

                    case "Cut":
                        Copy();
                        Delete();
                        break;

                    case "Delete":
                        Delete();
                        break;

                    case "EditItem":
                        if (mainGrid.ActiveRow == null) return;

                        // Keyword
                        if (mainGrid.ActiveRow.Band.Index == 0)
                        {
                            try
                            {
                                Cursor = Cursors.WaitCursor;

                                Keyword keyword = mainGrid.ActiveRow.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal) ? mainGrid.ActiveRow.ParentRow.GetSourceItem<Keyword, KeywordListDisplayItem>() : mainGrid.ActiveRow.GetSourceItem<Keyword, KeywordListDisplayItem>();
                                if (keyword == null) return;

                                this.ProjectShell.ShowKeywordForm(keyword);
                                return;
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        // Knowledge Item
                        else if (mainGrid.ActiveRow.Band.Key.Equals("KnowledgeItems", StringComparison.Ordinal))
                        {
                            try
                            {
                                Cursor = Cursors.WaitCursor;

                                KnowledgeItem knowledgeItem = mainGrid.ActiveRow.GetSourceItem<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>();
                                if (knowledgeItem == null) return;

                                this.ProjectShell.ShowKnowledgeItemFormForExistingItem(this, knowledgeItem);
                                return;
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        //References
                        else if (mainGrid.ActiveRow.Band.Key.Equals("References", StringComparison.Ordinal))
                        {
                            try
                            {
                                Cursor = Cursors.WaitCursor;

                                Reference reference = mainGrid.ActiveRow.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>();
                                if (reference == null) return;
                                this.ProjectShell.PrimaryMainForm.ActiveReference = reference;

                                Program.ActivateForm(this.ProjectShell.PrimaryMainForm);
                                return;
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }

                        break;

                    case "ExpandAll":
                        mainGrid.Rows.ExpandAll(true);
                        break;

                    case "GoTo":
                        goToEditor.Focus();
                        break;

                    case "ImportFromCitaviProject":
                        await ProjectShell.ImportKeywords(this);

                        break;

                    case "Merge":
                        if (!toolbarsManager.Tools["Merge"].SharedProps.Enabled) return;

                        Keyword source = null;
                        Keyword target = null;

                        List<Keyword> selectedItems = GetSelectedKeywords();

                        if (selectedItems.Count > 2)
                        {
                            MessageBox.Show(this, Strings.MergeMultipleItemsWithDragAndDrop, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        using (MergeItemsDialog mergeDialog = new MergeItemsDialog(this))
                        {
                            Keyword firstSelectedKeyword = selectedItems.Any() ? selectedItems[0] : null;
                            Keyword secondSelectedKeyword = selectedItems.Count < 2 ? null : selectedItems[1];
                            mergeDialog.MergeKeywords(firstSelectedKeyword, secondSelectedKeyword);

                            if (mergeDialog.ShowDialog(this) == DialogResult.OK)
                            {
                                source = (Keyword)mergeDialog.Source;
                                target = (Keyword)mergeDialog.Target;
                            }
                        }

                        if (source != null && target != null)
                        {
                            try
                            {
                                Cursor = Cursors.WaitCursor;

                                target.Merge(source);

                                mainGrid.ActivateAndSelectRowWithListObject<Keyword, KeywordListDisplayItem>(target);
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }

                        break;

                    case "New":
                        if (!toolbarsManager.Tools["New"].SharedProps.Enabled) return;
                        ProjectShell.ShowKeywordForm(null);
                        break;

                    case "Paste":
                        try
                        {
                            Cursor = Cursors.WaitCursor;

                            (IEnumerable<Keyword> keywords, bool validCitaviSignatures) data = CitaviClipboard.GetEntityCollection<Keyword>();

                            Project.Keywords.AddRange(data.keywords);
                        }
                        catch (Exception ex)
                        {
                            Exception exception = ex;
                            Telemetry.TrackException(ex, severity: SeverityLevel.Error);
                            MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        finally
                        {
                            Cursor = Cursors.Default;
                        }
                        break;

                    case "Print":
                        using (KeywordListOutputOptionsDialog outputOptionsDialog = new KeywordListOutputOptionsDialog(this, OutputOption.Printer)) outputOptionsDialog.ShowDialog(this);
                        break;

                    case "SaveAs":
                        using (KeywordListOutputOptionsDialog outputOptionsDialog = new KeywordListOutputOptionsDialog(this, OutputOption.File)) outputOptionsDialog.ShowDialog(this);
                        break;

                    case "SelectAll":
                        {
                            bool selectionEventEnabled = this.mainGrid.EventManager.AllEventsEnabled;
                            try
                            {
                                mainGrid.EventManager.AllEventsEnabled = false;
                                mainGrid.Selected.Rows.Clear();
                            }
                            finally
                            {
                                mainGrid.EventManager.AllEventsEnabled = selectionEventEnabled;
                            }

                            mainGrid.Selected.Rows.AddRange((UltraGridRow[])mainGrid.DisplayLayout.Rows.All);
                            if (mainGrid.ActiveRow == null)
                            {
                                if (mainGrid.Rows.Any()) mainGrid.ActiveRow = mainGrid.Rows[0];
                            }
                            else if (mainGrid.ActiveRow.Band.Index != 0) mainGrid.ActiveRow = mainGrid.ActiveRow.ParentRow;
                            break;
                        }

                    case "SelectUnused":
                        {
                            Cursor previousCursor = Cursor;
                            try
                            {
                                this.Cursor = Cursors.WaitCursor;
                                List<Keyword> keywords = Project.Keywords.Where(keyword => !keyword.References.Any() && !keyword.KnowledgeItems.Any()).ToList();
                                if (keywords.Any())
                                {
                                    bool isUpdating = mainGrid.IsUpdating;
                                    List<UltraGridRow> rows = new List<UltraGridRow>();
                                    try
                                    {
                                        if (!isUpdating) mainGrid.BeginUpdate();

                                        foreach (Keyword keyword in keywords)
                                        {
                                            int index = Project.Keywords.IndexOf(keyword);
                                            if (index == -1) continue;

                                            UltraGridRow row = mainGrid.Rows.GetRowWithListIndex(index);

                                            if (row != null) rows.Add(row);
                                        }

                                        mainGrid.Selected.Rows.Clear();
                                        mainGrid.Selected.Rows.AddRange(rows.ToArray(), true, true);
                                    }
                                    finally
                                    {
                                        if (!isUpdating) mainGrid.EndUpdate();
                                    }

                                    if (mainGrid.Selected.Rows.Count != 0)
                                        mainGrid.ActiveRow = mainGrid.Selected.Rows[0];

                                    string message = Strings.UnusedRecordsFoundAndSelected_Smart.FormatSmart(rows.Count());

                                    MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    MessageBox.Show(this, Strings.NoUnusedRecordsFound, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                break;
                            }
                            catch (Exception ex)
                            {
                                Telemetry.TrackException(ex, severity: SeverityLevel.Error);
                                throw;
                            }
                            finally
                            {
                                Cursor = previousCursor;
                            }
                        }

                    case "WindowList":
                        ProjectShell.ActivateWindowListForm(this, listToolItem);
                        break;

                    case "Search":
                        break;

                    default:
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
        private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
            {
                var customForm = e.DropDownCustomForm as GoToDropDownForm;

                if (customForm == null) return;

                Keyword keyword = customForm.SelectedKeyword;
                if (keyword == null) return;

                try
                {
                    Cursor = Cursors.WaitCursor;
                    mainGrid.ActivateAndSelectRowWithListObject<Keyword, KeywordListDisplayItem>(keyword);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }

            }
            mainGrid.Select();
        }
        private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            var customForm = new GoToDropDownForm(this);
            customForm.GoToType = GoToType.Keyword;
            e.DropDownCustomForm = customForm;
        }
        private void goToEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(goToEditor.Text)) return;

            switch (e.KeyCode)
            {
                case Keys.Escape:
                    e.Handled = true;
                    mainGrid.Focus();
                    break;
            }
        }
        private void goToEditor_UserInputChanged(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(goToEditor.Text))
                goToEditor.DroppedDown = false;
            else if (goToEditor.ShouldDropDownAsFilterEditor)
                goToEditor.DroppedDown = true;
        }
        private void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // A row of KeywordListDisplayItem (band index 0) in the mainGrid is selected
            if (e.Row.Band.Index == 0 || e.Row.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal))
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    Keyword keyword = e.Row.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal) ? e.Row.ParentRow.GetSourceItem<Keyword, KeywordListDisplayItem>() : e.Row.GetSourceItem<Keyword, KeywordListDisplayItem>();
                    if (keyword == null) return;

                    ProjectShell.ShowKeywordForm(keyword);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
            // A row of the KnowledgeItems band in the mainGrid is selected
            else if (e.Row.Band.Key.Equals("KnowledgeItems", StringComparison.Ordinal))
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    KnowledgeItem knowledgeItem = e.Row.GetSourceItem<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>();
                    if (knowledgeItem == null) return;

                    ProjectShell.ShowKnowledgeItemFormForExistingItem(this, knowledgeItem);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
            // A row of the References band in the mainGrid is selected
            else if (e.Row.Band.Key.Equals("References", StringComparison.Ordinal))
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    Reference selectedReference = e.Row.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>();
                    if (selectedReference == null) return;

                    this.ProjectShell.PrimaryMainForm.ActiveReference = selectedReference;
                    Program.ActivateForm(this.ProjectShell.PrimaryMainForm);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }
        private void mainGrid_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (!e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper))) return;

                if (this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
                {
                    CitaviEntityDragDropHelper keywordDragDropHelper = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
                    if (keywordDragDropHelper.GetProject() == Project)
                    {
                        List<Keyword> selectedKeywords = keywordDragDropHelper.GetKeywords()?.ToList();
                        if (selectedKeywords != null && selectedKeywords.Any())
                        {
                            Point structurePoint = mainGrid.PointToClient(new Point(e.X, e.Y));
                            UltraGridRow row = mainGrid.GetRowFromPoint(structurePoint);

                            if (row != null)
                            {
                                if (row.Band.Index > 0) row = row.ParentRow;
                                Keyword keyword = row.GetSourceItem<Keyword, KeywordListDisplayItem>();

                                if (!selectedKeywords.Contains(keyword))
                                {
                                    // This gets the DropImage from an item after the drag
                                    if (Environment.OSVersion.Version.Major >= 6) System.Windows.Forms.DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);
                                    if (Program.Settings.Warnings.MergeKeywordsDragDrop)
                                    {
                                        using (CitaviMessageBox messageBox = new CitaviMessageBox(this))
                                        {
                                            messageBox.Icon = MessageBoxIcon.Warning;

                                            if (selectedKeywords.Count == 1)
                                            {
                                                messageBox.Description = string.Format(Strings.MergeKeywords_DragDropMessage, keyword, selectedKeywords.First());
                                            }
                                            else
                                            {
                                                messageBox.Description = string.Format(Strings.MergeKeywords_DragDropMessage_Multi, keyword, selectedKeywords.Count);
                                            }

                                            messageBox.DontShowAgainCheckBox.Visible = true;

                                            if (messageBox.ShowDialog(this) != DialogResult.OK)
                                            {
                                                e.Effect = System.Windows.Forms.DragDropEffects.None;
                                                if (Environment.OSVersion.Version.Major >= 6) System.Windows.Forms.DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);
                                                return;
                                            }

                                            Program.Settings.Warnings.MergeKeywordsDragDrop = !messageBox.DontShowAgainCheckBox.Checked;
                                        }
                                    }

                                    keyword.Merge(selectedKeywords);

                                    return;
                                }
                            }
                        }
                    }
                }
                e.Effect = System.Windows.Forms.DragDropEffects.None;
                if (Environment.OSVersion.Version.Major >= 6) System.Windows.Forms.DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

            }
            finally
            {
                if (_dragOverRow != null)
                {
                    _dragOverRow.Appearance.Reset();
                    _dragOverRow = null;
                }
            }
        }
        private void mainGrid_DragEnter(object sender, DragEventArgs e)
        {
            if (this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;

            if (Environment.OSVersion.Version.Major >= 6) System.Windows.Forms.DropTargetHelper.DragEnter(mainGrid, e.Data, new Point(e.X, e.Y), e.Effect);
        }
        private void mainGrid_DragLeave(object sender, EventArgs e)
        {
            if (_dragOverRow != null)
            {
                _dragOverRow.Appearance.Reset();
                _dragOverRow = null;
            }
            if (Environment.OSVersion.Version.Major >= 6) System.Windows.Forms.DropTargetHelper.DragLeave(mainGrid);
        }
        private void mainGrid_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper))) return;

            if (this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
            {
                CitaviEntityDragDropHelper keywordDragDropHelper = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
                if (keywordDragDropHelper.GetProject() == Project)
                {
                    IEnumerable<Keyword> keywords = keywordDragDropHelper.GetKeywords();
                    if (keywords != null && keywords.Any())
                    {
                        Point structurePoint = mainGrid.PointToClient(new Point(e.X, e.Y));
                        if      (structurePoint.Y    < 20) mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
                        else if (structurePoint.Y > mainGrid.Height - 20) mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);

                        UltraGridRow currentRow = mainGrid.GetRowFromPoint(structurePoint);

                        if (currentRow != null && currentRow.Band.Index > 0) currentRow = currentRow.ParentRow;

                        bool isNewRow = false;
                        if (currentRow != _dragOverRow)
                        {
                            isNewRow = true;
                            if (_dragOverRow != null) _dragOverRow.Appearance.Reset();
                            if (currentRow != null)
                            {
                                _dragOverRow = currentRow;
                                _dragOverRow.Appearance.BackColor = KnownColors.MarkupDuplicates;
                            }
                        }

                        if (currentRow == null) return;
                        Keyword currentKeyword = currentRow.GetSourceItem<Keyword, KeywordListDisplayItem>();

                        if (!keywords.Contains(currentKeyword))
                        {
                            e.Effect = DragDropEffects.Move;

                            if (Environment.OSVersion.Version.Major >= 6)
                            {
                                if (isNewRow) System.Windows.Forms.SwfDataObjectExtensions.SetDropDescription(e.Data, (System.Windows.Forms.DropImageType)e.Effect, Strings.MergeAs + " %1", StringUtility.Truncate(currentKeyword.FullName, 40, true));
                                DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
                            }

                            return;
                        }
                    }
                }
            }

            e.Effect = DragDropEffects.None;
            if (Environment.OSVersion.Version.Major >= 6)
            {
                System.Windows.Forms.SwfDataObjectExtensions.SetDropDescription(e.Data, (System.Windows.Forms.DropImageType)e.Effect, null, null);
                DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
            }
        }
        private void mainGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 27) Close();
        }
        private void mainGrid_SelectionDrag(object sender, CancelEventArgs e)
        {
            // Do not allow more than 20 items to drag
            if (this.mainGrid.Selected.Rows.Count > 20 || this.mainGrid.Selected.Rows[0].Band.Index != 0)
            {
                e.Cancel = true;
            }
            else
            {
                List<Keyword> keywords = this.mainGrid.Selected.Rows.GetSourceItems<Keyword, KeywordListDisplayItem>();
                CitaviEntityDragDropHelper helper = new CitaviEntityDragDropHelper(keywords);

                if (Environment.OSVersion.Version.Major >= 6)
                {
                    int spacer = Control2.ScaleX(3);
                    Bitmap icon = Properties.Resources.Keyword;
                    Size textSize = TextRenderer.MeasureText(keywords.First().FullName, this.Font);
                    Size imageSize = new Size(Math.Min(300, icon.Width + spacer * 2 + textSize.Width), Math.Max(icon.Height, textSize.Height) + spacer * 2);

                    // Create bitmap
                    using (Bitmap dragImage = new Bitmap(imageSize.Width, imageSize.Height))
                    {
                        // Draw stuff on the bitmap
                        using (Graphics g = Graphics.FromImage(dragImage))
                        {
                            g.Clear(ColorScheme.Middle);
                            g.DrawImage(icon, new Point(spacer, (imageSize.Height - icon.Height) / 2));

                            int textStartX = icon.Width + spacer * 2;
                            Rectangle textRectangle = new Rectangle(textStartX, 0, imageSize.Width - textStartX, imageSize.Height);

                            TextRenderer.DrawText(g, keywords.First().FullName, this.Font, textRectangle, Color.Black, ColorScheme.Middle,
                                                  TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
                        }

                        Point offset = new Point(dragImage.Width - Control2.ScaleX(50), dragImage.Height * 2);
                        System.Windows.Forms.DragSourceHelper.DoDragDrop(this.mainGrid, dragImage, offset, DragDropEffects.Move, new KeyValuePair<string, object>(typeof(CitaviEntityDragDropHelper).FullName, helper));
                    }
                }
                else
                {
                    mainGrid.DoDragDrop(helper, DragDropEffects.Move);
                }
            }
        }
        private void mainGrid_TypeAheadBufferChanged(TypeAheadBufferChangedEventArgs e)
        {
            string buffer = e.TypeAheadBuffer;

            if (string.IsNullOrEmpty(buffer))
            {
                goToEditor.ResetText();
                goToEditor.Enabled = true;
            }
            else
            {
                goToEditor.Text = buffer;
                goToEditor.Enabled = false;
            }
        }
        protected override AddOnHostingForm AddOnHostingForm { get { return AddOnHostingForm.KeywordList; } }
        public KeywordListCommandbar GetCommandbar(KeywordListCommandbarId id)
        {
            switch (id)
            {
                case KeywordListCommandbarId.Menu:
                    return new KeywordListCommandbar(toolbarsManager.Toolbars["Menu"]);

                case KeywordListCommandbarId.Toolbar:
                    return new KeywordListCommandbar(toolbarsManager.Toolbars["Standard"]);
            }

            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ZenlaNia.Controls.ToolbarsManager MainToolbarsManager { get { return toolbarsManager; } }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("KeywordListDisplayItem", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AdditionalInformation");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KnowledgeItems");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("References");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("AdditionalInformation", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("KnowledgeItems", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CoreStatement");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("References", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook8 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar8 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool17 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool18 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool19 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("KeywordsMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool20 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar9 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool5 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool21 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool22 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool23 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyWithOptions");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool24 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
            Infragistics.Win.UltraWinToolbars.ListTool listTool8 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
            Infragistics.Win.UltraWinToolbars.ListTool listTool9 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool25 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("KeywordsMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyRelatedReferencesAsSelection");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyWithOptions");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool6 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool82 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyRelatedReferencesAsSelection");
            this.mainGrid = new ZenlaNia.Controls.UltraGrid();
            this.mainGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.goToEditor = new ZenlaNia.Controls.TextEditor();
            this.verticalLinePanel = new System.Windows.Forms.Panel();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this._KeywordList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._KeywordList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._KeywordList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._KeywordList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // mainGrid
            // 
            this.mainGrid.AllowDrop = true;
            this.mainGrid.DataSource = this.mainGridBindingSource;
            appearance1.BackColor = System.Drawing.Color.White;
            this.mainGrid.DisplayLayout.Appearance = appearance1;
            this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.ColHeadersVisible = false;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn2.Header.VisiblePosition = 2;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Keyword;
            ultraGridBand1.Override.RowAppearance = appearance2;
            ultraGridBand2.ColHeadersVisible = false;
            ultraGridColumn5.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FormattedText;
            ultraGridColumn5.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn5});
            ultraGridBand2.Indentation = 22;
            ultraGridBand2.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand2.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            ultraGridBand3.ColHeadersVisible = false;
            ultraGridColumn6.Header.VisiblePosition = 0;
            ultraGridColumn6.RowLayoutColumnInfo.CellInsets.Left = 22;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn6});
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.FontData.ItalicAsString = "True";
            ultraGridBand3.Header.Appearance = appearance3;
            ultraGridBand3.Header.Enabled = false;
            ultraGridBand3.HeaderVisible = true;
            ultraGridBand3.Indentation = 22;
            ultraGridBand3.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand3.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            ultraGridBand4.ColHeadersVisible = false;
            ultraGridColumn7.Header.VisiblePosition = 0;
            ultraGridColumn7.RowLayoutColumnInfo.CellInsets.Left = 22;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn7});
            appearance4.BackColor = System.Drawing.Color.White;
            appearance4.FontData.ItalicAsString = "True";
            ultraGridBand4.Header.Appearance = appearance4;
            ultraGridBand4.Header.Enabled = false;
            ultraGridBand4.HeaderVisible = true;
            ultraGridBand4.Indentation = 22;
            ultraGridBand4.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            appearance28.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.References;
            ultraGridBand4.Override.RowAppearance = appearance28;
            ultraGridBand4.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            ultraGridBand4.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance29.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance29.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance29.BorderColor = System.Drawing.SystemColors.Window;
            this.mainGrid.DisplayLayout.GroupByBox.Appearance = appearance29;
            appearance30.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance30;
            this.mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance31.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance31.BackColor2 = System.Drawing.SystemColors.Control;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance31.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mainGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance31;
            this.mainGrid.DisplayLayout.InterBandSpacing = 0;
            this.mainGrid.DisplayLayout.MaxBandDepth = 2;
            this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.mainGrid.DisplayLayout.MaxRowScrollRegions = 3;
            this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.mainGrid.DisplayLayout.Override.CellPadding = 0;
            this.mainGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
            appearance32.BackColor = System.Drawing.SystemColors.Control;
            appearance32.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance32.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance32.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance32.BorderColor = System.Drawing.SystemColors.Window;
            this.mainGrid.DisplayLayout.Override.GroupByRowAppearance = appearance32;
            appearance33.TextHAlignAsString = "Left";
            this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance33;
            this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.mainGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance34.BackColor = System.Drawing.SystemColors.Window;
            this.mainGrid.DisplayLayout.Override.RowAppearance = appearance34;
            this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
            appearance35.BackColor = System.Drawing.SystemColors.ControlLight;
            this.mainGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance35;
            this.mainGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            scrollBarLook8.ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.True;
            this.mainGrid.DisplayLayout.ScrollBarLook = scrollBarLook8;
            this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainGrid.Location = new System.Drawing.Point(0, 77);
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.Size = new System.Drawing.Size(549, 423);
            this.mainGrid.TabIndex = 0;
            this.mainGrid.Text = "ultraGrid1";
            this.mainGrid.TypeAheadScrollBehavior = ZenlaNia.Controls.TypeAheadScrollBehavior.StringSearchQueue;
            this.mainGrid.SelectionDrag += new System.ComponentModel.CancelEventHandler(this.mainGrid_SelectionDrag);
            this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
            this.mainGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragDrop);
            this.mainGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragEnter);
            this.mainGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragOver);
            this.mainGrid.DragLeave += new System.EventHandler(this.mainGrid_DragLeave);
            this.mainGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mainGrid_KeyPress);
            // 
            // mainGridBindingSource
            // 
            this.mainGridBindingSource.AllowNew = false;
            this.mainGridBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.KeywordListDisplayCollection);
            // 
            // goToEditor
            // 
            this.goToEditor.AllowUndo = false;
            this.goToEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownHistory;
            this.goToEditor.Location = new System.Drawing.Point(399, 24);
            this.goToEditor.Name = "goToEditor";
            this.goToEditor.Size = new System.Drawing.Size(150, 21);
            this.goToEditor.TabIndex = 3;
            this.goToEditor.TabStop = false;
            this.goToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.goToEditor_CloseDropDownCustomForm);
            this.goToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.goToEditor_InitializeDropDownCustomForm);
            this.goToEditor.UserInputChanged += new System.EventHandler(this.goToEditor_UserInputChanged);
            this.goToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.goToEditor_KeyDown);
            // 
            // verticalLinePanel
            // 
            this.verticalLinePanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.verticalLinePanel.Location = new System.Drawing.Point(549, 77);
            this.verticalLinePanel.Name = "verticalLinePanel";
            this.verticalLinePanel.Size = new System.Drawing.Size(1, 423);
            this.verticalLinePanel.TabIndex = 2;
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(550, 77);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 423);
            this.helpBox.TabIndex = 1;
            this.helpBox.Text = "citaviHelpBox1";
            // 
            // _KeywordList_Toolbars_Dock_Area_Left
            // 
            this._KeywordList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KeywordList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._KeywordList_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._KeywordList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KeywordList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 77);
            this._KeywordList_Toolbars_Dock_Area_Left.Name = "_KeywordList_Toolbars_Dock_Area_Left";
            this._KeywordList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 423);
            this._KeywordList_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this;
            this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
            this.toolbarsManager.ShowFullMenusDelay = 500;
            ultraToolbar8.DockedColumn = 0;
            ultraToolbar8.DockedRow = 0;
            ultraToolbar8.FloatingLocation = new System.Drawing.Point(238, 129);
            ultraToolbar8.FloatingSize = new System.Drawing.Size(369, 44);
            ultraToolbar8.IsMainMenuBar = true;
            ultraToolbar8.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool17,
            popupMenuTool18,
            popupMenuTool19,
            popupMenuTool20});
            ultraToolbar8.Text = "Menu";
            ultraToolbar9.DockedColumn = 0;
            ultraToolbar9.DockedRow = 1;
            buttonTool37.InstanceProps.IsFirstInGroup = true;
            buttonTool41.InstanceProps.IsFirstInGroup = true;
            controlContainerTool5.ControlName = "goToEditor";
            controlContainerTool5.InstanceProps.IsFirstInGroup = true;
            ultraToolbar9.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool37,
            buttonTool38,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool42,
            controlContainerTool5});
            ultraToolbar9.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar9.Text = "Standard";
            this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar8,
            ultraToolbar9});
            appearance17.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
            buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool43.SharedPropsInternal.Caption = "Delete";
            buttonTool43.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
            popupMenuTool21.SharedPropsInternal.Caption = "ContextMenu";
            buttonTool45.InstanceProps.IsFirstInGroup = true;
            buttonTool47.InstanceProps.IsFirstInGroup = true;
            buttonTool49.InstanceProps.IsFirstInGroup = true;
            buttonTool50.InstanceProps.IsFirstInGroup = true;
            popupMenuTool21.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool44,
            buttonTool45,
            buttonTool46,
            buttonTool47,
            buttonTool48,
            buttonTool49,
            buttonTool50});
            popupMenuTool22.SharedPropsInternal.Caption = "FileMenu";
            buttonTool51.InstanceProps.IsFirstInGroup = true;
            buttonTool53.InstanceProps.IsFirstInGroup = true;
            popupMenuTool22.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool51,
            buttonTool52,
            buttonTool53});
            popupMenuTool23.SharedPropsInternal.Caption = "EditMenu";
            buttonTool54.InstanceProps.IsFirstInGroup = true;
            buttonTool58.InstanceProps.IsFirstInGroup = true;
            popupMenuTool23.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool54,
            buttonTool55,
            buttonTool56,
            buttonTool57,
            buttonTool58,
            buttonTool59});
            buttonTool60.SharedPropsInternal.Caption = "SelectUnused";
            buttonTool60.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            buttonTool61.SharedPropsInternal.Caption = "SelectAll";
            buttonTool61.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            popupMenuTool24.SharedPropsInternal.Caption = "WindowMenu";
            popupMenuTool24.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listTool8});
            listTool9.SharedPropsInternal.Caption = "WindowList";
            appearance5.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.KeywordAdd;
            buttonTool62.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool62.SharedPropsInternal.Caption = "New";
            buttonTool62.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool62.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            popupMenuTool25.SharedPropsInternal.Caption = "KeywordsMenu";
            buttonTool65.InstanceProps.IsFirstInGroup = true;
            buttonTool66.InstanceProps.IsFirstInGroup = true;
            buttonTool68.InstanceProps.IsFirstInGroup = true;
            popupMenuTool25.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool63,
            buttonTool64,
            buttonTool65,
            buttonTool66,
            buttonTool67,
            buttonTool68});
            appearance11.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Merge;
            buttonTool69.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            buttonTool69.SharedPropsInternal.Caption = "Merge";
            buttonTool69.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance22.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Print;
            buttonTool70.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool70.SharedPropsInternal.Caption = "Print";
            buttonTool70.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            appearance23.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
            buttonTool71.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
            buttonTool71.SharedPropsInternal.Caption = "Copy";
            buttonTool71.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            buttonTool72.SharedPropsInternal.Caption = "Close";
            buttonTool73.SharedPropsInternal.Caption = "ImportFromCitaviProject";
            buttonTool74.SharedPropsInternal.Caption = "Paste";
            buttonTool74.SharedPropsInternal.Enabled = false;
            buttonTool74.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            appearance26.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Search;
            buttonTool75.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            buttonTool75.SharedPropsInternal.Caption = "Search";
            buttonTool75.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool75.SharedPropsInternal.Enabled = false;
            buttonTool75.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
            buttonTool75.SharedPropsInternal.Visible = false;
            appearance27.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Edit;
            buttonTool76.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            buttonTool76.SharedPropsInternal.Caption = "EditItem";
            buttonTool76.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool77.SharedPropsInternal.Caption = "SaveAs";
            buttonTool77.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F12;
            buttonTool78.SharedPropsInternal.Caption = "CopyWithOptions";
            buttonTool78.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
            controlContainerTool6.ControlName = "goToEditor";
            controlContainerTool6.SharedPropsInternal.Caption = "GoTo";
            controlContainerTool6.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            appearance36.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ExpandAllCategories;
            buttonTool79.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
            buttonTool79.SharedPropsInternal.Caption = "ExpandAll";
            appearance37.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CollapseAllCategories;
            buttonTool80.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
            buttonTool80.SharedPropsInternal.Caption = "CollapseAll";
            appearance38.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Cut;
            buttonTool81.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
            buttonTool81.SharedPropsInternal.Caption = "Cut";
            buttonTool81.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            buttonTool82.SharedPropsInternal.Caption = "ApplyRelatedReferencesAsSelection";
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool43,
            popupMenuTool21,
            popupMenuTool22,
            popupMenuTool23,
            buttonTool60,
            buttonTool61,
            popupMenuTool24,
            listTool9,
            buttonTool62,
            popupMenuTool25,
            buttonTool69,
            buttonTool70,
            buttonTool71,
            buttonTool72,
            buttonTool73,
            buttonTool74,
            buttonTool75,
            buttonTool76,
            buttonTool77,
            buttonTool78,
            controlContainerTool6,
            buttonTool79,
            buttonTool80,
            buttonTool81,
            buttonTool82});
            // 
            // _KeywordList_Toolbars_Dock_Area_Right
            // 
            this._KeywordList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KeywordList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._KeywordList_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._KeywordList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KeywordList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(750, 77);
            this._KeywordList_Toolbars_Dock_Area_Right.Name = "_KeywordList_Toolbars_Dock_Area_Right";
            this._KeywordList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 423);
            this._KeywordList_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _KeywordList_Toolbars_Dock_Area_Bottom
            // 
            this._KeywordList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KeywordList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._KeywordList_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._KeywordList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KeywordList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 500);
            this._KeywordList_Toolbars_Dock_Area_Bottom.Name = "_KeywordList_Toolbars_Dock_Area_Bottom";
            this._KeywordList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(750, 0);
            this._KeywordList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // _KeywordList_Toolbars_Dock_Area_Top
            // 
            this._KeywordList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KeywordList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._KeywordList_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._KeywordList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KeywordList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._KeywordList_Toolbars_Dock_Area_Top.Name = "_KeywordList_Toolbars_Dock_Area_Top";
            this._KeywordList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(750, 77);
            this._KeywordList_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // KeywordList
            // 
            this.ClientSize = new System.Drawing.Size(750, 500);
            this.Controls.Add(this.mainGrid);
            this.Controls.Add(this.goToEditor);
            this.Controls.Add(this.verticalLinePanel);
            this.Controls.Add(this.helpBox);
            this.Controls.Add(this._KeywordList_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._KeywordList_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._KeywordList_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._KeywordList_Toolbars_Dock_Area_Top);
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "KeywordList";
            StaticHelpContext = ZenlaNia.Citavi.HelpContext.KeywordList;
            this.Text = "Schlagwörter";
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
