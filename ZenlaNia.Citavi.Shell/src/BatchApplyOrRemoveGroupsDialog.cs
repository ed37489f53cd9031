/*
 * Shows a modal dialog that adds chosen groups to, or removes them from, a batch of references or
 * knowledge items. Reset runs on load and binds the grid. In remove mode the grid shows the
 * sorted, distinct groups already on the entities. In apply mode it shows the project's group
 * collection. UpdateGui enables OK while at least one row is selected, and OK calls Save. Save
 * pauses refreshing in the open main forms, changes every entity's groups inside a progress
 * dialog, and then restores the saved UI states in a finally block.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// The toolbar holds the "New" and "GoTo" tools, which let the user create a group or jump to
    /// one by name; both are hidden in remove mode.
    /// </summary>
    public class BatchApplyOrRemoveGroupsDialog : ProjectShellForm
    {
        #region Fields

        /// <summary>
        /// Decides between remove mode and apply mode for the title, the window text, the grid
        /// source and the change made in Save.
        /// </summary>
        BatchApplyAction _action;
        /// <summary>
        /// Set by the public constructors and enumerated several times: for the label count, for
        /// the remove list and for each pass in Save.
        /// </summary>
        IEnumerable<IGroupable> _groupableEntities;

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // Reset runs before base.OnLoad, so the grid already has its data source when the base
            // load logic runs.
            Reset();

            base.OnLoad(e);
        }

        #region Constructors

        /// <summary>
        /// Shared by both public constructors: it builds the controls first and then stores the
        /// mode, which Localize and Reset read later.
        /// </summary>
        BatchApplyOrRemoveGroupsDialog(ProjectShellForm dialogOwner, BatchApplyAction action) : base(dialogOwner)
        {
            InitializeComponent();

            _action = action;
        }

        public BatchApplyOrRemoveGroupsDialog(ProjectShellForm dialogOwner, IEnumerable<Reference> references, BatchApplyAction action) : this(dialogOwner, action)
        {
            _groupableEntities = references;
        }

        public BatchApplyOrRemoveGroupsDialog(ProjectShellForm dialogOwner, IEnumerable<KnowledgeItem> knowledgeItems, BatchApplyAction action) : this(dialogOwner, action)
        {
            _groupableEntities = knowledgeItems;
        }

        #endregion

        #region Overridden Methods

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            allGroupsGrid.ChangeColorScheme(colorScheme);

            base.ChangeColorScheme(colorScheme);
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, cancelledButton, okButton);

            // Count() enumerates the whole sequence, so the label shows how many entities the
            // batch holds.
            referencesOrKnowledgeItemsLabel.Text = string.Format(ControlTexts.BatchApplyOrRemoveGroupsDialog_referencesOrKnowledgeItemsLabel, _groupableEntities.Count());
            titleLabel.Text = _action == BatchApplyAction.Remove ? ControlTexts.BatchApplyOrRemoveGroupsDialog_Remove_titleLabel : ControlTexts.BatchApplyOrRemoveGroupsDialog_Apply_titleLabel;

            goToEditor.DefaultText = Strings.GoTo;

            base.Localize();
        }

        public override void LocalizeFormText()
        {
            string productAndProjectTypeString = $"{ResourceHelper.GetEnumName(Project.ProjectType)} - {ProductName}";
            // Names longer than 15 characters are cut to 12 characters plus "...", so a
            // 20-character name becomes 15 characters; a name of 15 characters or fewer is kept
            // whole.
            string projectName = $"{(Project.Name.Length > 15 ? $"{Project.Name.Substring(0, 12)}..." : Project.Name)} - ";
            Text = _action == BatchApplyAction.Remove ?
                $"{projectName}{FormTexts.BatchApplyOrRemoveGroupsDialog_Remove} - {productAndProjectTypeString}" :
                $"{projectName}{FormTexts.BatchApplyOrRemoveGroupsDialog_Apply} - {productAndProjectTypeString}";
        }

        #endregion

        #region Methods

        void Reset()
        {
            if(_action == BatchApplyAction.Remove)
            {
                // Distinct merges a group shared by several entities, so a group that sits on 3
                // items is listed only once.
                var groups = _groupableEntities.SelectMany(item => item.Groups).Distinct();

                var sortedGroups = new NotificationCollection<Group>(false, false, true, false, groups);

                // Sorting here sets the row order, because this collection is built fresh and is
                // not the project's auto-sorted list.
                sortedGroups.Sort();

                allGroupsGrid.DataSource = new BindingCollection<Group>(sortedGroups);
                // Hiding the toolbar removes New and GoTo, so only groups already on the entities
                // can be chosen.
                toolbarsManager.Visible = false;
                helpBox.ShowHelp(HelpContext.FilteringGroupsToRemove);
            }
            else
            {
                // Auto-sort is switched on with notifications suspended and resumed without a UI
                // refresh or change event, so other views are not redrawn; the code does not
                // switch it back afterwards.
                if(!Project.Groups.AutoSort)
                {
                    Project.Groups.SuspendNotification();
                    Project.Groups.AutoSort = true;
                    Project.Groups.ResumeNotification(refreshUi: false, raiseCollectionChanged: false);
                }
                allGroupsGrid.DataSource = new BindingCollection<Group>(Project.Groups);

                helpBox.ShowHelp(HelpContext.FilteringGroupsToApply);
            }
        }

        private void Save(bool autoSave)
        {
            // Each tuple stores a main form and, from before the change, its grid IsUpdating flag,
            // its AllEventsEnabled value and its preview EventsSuspended value, which the finally
            // block uses to restore that form.
            var mainFormGridsState = new List<Tuple<MainForm, bool, bool, bool>>();
            // Stays null when the batch has no knowledge items; the finally block checks for this
            // before resuming.
            List<QuotationSmartRepeater> quotationSmartReapters = null;

            try
            {
                // Gridview optimization 
                if(_groupableEntities.Where(entity => entity is Reference).Any
                    () == true)
                {
                    foreach(var mainForm in ProjectShell.MainForms)
                    {
                        // Only forms showing the reference editor are paused; other workspaces are
                        // left as they are.
                        if(mainForm.ActiveWorkspace != MainFormWorkspace.ReferenceEditor)
                        {
                            continue;
                        }

                        // refember states
                        mainFormGridsState.Add(Tuple.Create<MainForm, bool, bool, bool>(
                            mainForm,
                            mainForm.ReferenceEditorNavigationGrid.IsUpdating,
                            mainForm.ReferenceEditorNavigationGrid.EventManager.AllEventsEnabled,
                            mainForm.PreviewControl.EventsSuspended));

                        // Set states
                        if(mainForm.ReferenceEditorNavigationGrid.IsUpdating == false)
                        {
                            // BeginUpdate is called only when the grid was not already updating,
                            // so the matching EndUpdate in finally keeps the begin and end calls
                            // balanced.
                            mainForm.ReferenceEditorNavigationGrid.BeginUpdate();
                        }
                        mainForm.ReferenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;
                        if(mainForm.PreviewControl.EventsSuspended == false)
                        {
                            mainForm.PreviewControl.EventsSuspended = true;
                        }
                    }
                }
                /* Suspend quotation repeater refresh */
                if(_groupableEntities.Where(entity => entity is KnowledgeItem).Any
                    () == true)
                {
                    // Only forms whose reference editor is on the Quotations tab have their
                    // quotation repeater suspended.
                    quotationSmartReapters = ProjectShell.MainForms.Where(mainForm => mainForm.ActiveWorkspace == MainFormWorkspace.ReferenceEditor && mainForm.ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations)
                        .Select(mainForm => mainForm.quotationSmartRepeater).ToList();

                    foreach(var quotationSmartReapter in quotationSmartReapters)
                    {
                        quotationSmartReapter.SuspendRefresh();
                    }
                }

                // The selected groups are read before the progress action starts, and that same
                // set is applied to every entity.
                var groups = allGroupsGrid.Selected.Rows.GetSourceItems<Group>();

                // The delegate runs inside the progress dialog, and each entity gets the whole
                // group set in one RemoveRange or AddRange call.
                GenericProgressDialog.RunAction(this,
                    delegate ()
                    {
                        if(_action == BatchApplyAction.Remove)
                        {
                            foreach(var groupable in _groupableEntities)
                            {
                                groupable.Groups.RemoveRange(groups);
                            }
                        }
                        else
                        {
                            foreach(var groupable in _groupableEntities)
                            {
                                groupable.Groups.AddRange(groups);
                            }
                        }
                    });
            }
            finally
            {
                if(mainFormGridsState != null)
                {
                    // restore states
                    foreach(var values in mainFormGridsState)
                    {
                        // Events are turned back on first, and EndUpdate follows only for grids
                        // that this method began updating.
                        values.Item1.ReferenceEditorNavigationGrid.EventManager.AllEventsEnabled = values.Item3;

                        if(values.Item2 == false)
                        {
                            values.Item1.ReferenceEditorNavigationGrid.EndUpdate();
                        }
                        if(values.Item4 == false)
                        {
                            values.Item1.PreviewControl.EventsSuspended = false;
                        }

                        // The preview is refreshed only where it was not suspended before, because
                        // changes made while it was suspended were not shown.
                        if(values.Item4 == false)
                        {
                            values.Item1.RefreshPreview();
                        }
                    }
                }

                if(quotationSmartReapters != null)
                {
                    foreach(var quotationSmartReapter in quotationSmartReapters)
                    {
                        // Every repeater suspended above is resumed, even when the progress action
                        // threw an exception.
                        quotationSmartReapter.ResumeRefresh();
                    }
                }
            }
        }

        protected override void UpdateGui()
        {
            try
            {
                // Exceptions from reading the selection are sent to telemetry, so base.UpdateGui
                // still runs.
                okButton.Enabled = allGroupsGrid.Selected.Rows.Count >= 1;
            }
            catch(Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            base.UpdateGui();
        }

        protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
        {
            try
            {
                switch(key)
                {
                    case "GoTo":
                        // The designer gives the GoTo tool the Ctrl+E shortcut, and it moves focus
                        // to the search editor.
                        goToEditor.Focus();
                        break;

                    case "New":
                        // The group form is disposed after it closes; AddedGroup is checked
                        // because the user may cancel without adding a group.
                        using(var groupForm = new GroupForm(this, true))
                        {
                            groupForm.ShowDialog(this);

                            if(groupForm.AddedGroup != null)
                            {
                                // The first row whose list object is the new group becomes active
                                // and selected, so the user can apply it at once.
                                foreach(var knowledgeItem in allGroupsGrid.Rows.GetAllNonGroupByRows())
                                {
                                    if(knowledgeItem.ListObject == groupForm.AddedGroup)
                                    {
                                        allGroupsGrid.ActiveRow = knowledgeItem;
                                        allGroupsGrid.ActiveRow.Selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        break;

                    // Keys that are not handled are passed to the command exception handler with a
                    // null exception.
                    default: HandlePerformCommandException(null, key, tool, listToolItem); break;
                }

                // The base command handling runs after the switch for every key, including the
                // ones handled above.
                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch(Exception ex)
            {
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }
        }

        #endregion

        private void allGroupsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Appearance.Image = Properties.Resources.Group;

            // The enumerator is walked by hand and disposed in finally if it is disposable, which
            // is what a foreach loop would do.
            var enumerator = e.Layout.Bands[0].Columns.GetEnumerator();

            try
            {
                while(enumerator.MoveNext())
                {
                    UltraGridColumn column = enumerator.Current;

                    // Only the Name column stays visible; every other bound column is hidden.
                    switch(column.Key)
                    {
                        case "Name": break;
                        default:
                            column.Hidden = true;
                            break;
                    }
                }
            }
            finally
            {
                var disposable = enumerator as IDisposable;

                if(disposable != null) disposable.Dispose();
            }

            allGroupsGrid.DisplayLayout.Appearance.BorderColor = KnownColors.DarkLineGray;
            // The scroll tip shows the value of the first column of the band.
            allGroupsGrid.DisplayLayout.Bands[0].ScrollTipField = allGroupsGrid.DisplayLayout.Bands[0].Columns[0].Key;
        }

        private void cancelledButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            // Only an OK result with a selected group activates a row; in every case focus then
            // returns to the grid.
            if(e.DropDownCustomForm.DialogResult == DialogResult.OK)
            {
                if(e.DropDownCustomForm is GoToDropDownForm goToDropDownForm == false) return;

                var group = goToDropDownForm.SelectedGroup;

                if(group == null) return;

                try
                {
                    Cursor = Cursors.WaitCursor;
                    allGroupsGrid.ActivateAndSelectRowWithListObject(group);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }

            allGroupsGrid.Select();
        }

        private void goToEditor_Enter(object sender, EventArgs e)
        {
            // While the editor has focus, Enter and Escape must not trigger OK or Cancel; the
            // Leave handler restores both buttons.
            AcceptButton = null;
            CancelButton = null;
        }

        private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            var form = new GoToDropDownForm(this);
            form.GoToType = GoToType.Group;
            e.DropDownCustomForm = form;
        }

        private void goToEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape only moves focus to the grid when the editor is empty; when it holds text,
            // the key is left to the editor.
            if(string.IsNullOrEmpty(goToEditor.Text) == false) return;

            switch(e.KeyCode)
            {
                case Keys.Escape:
                    e.Handled = true;
                    allGroupsGrid.Select();
                    break;
            }
        }

        private void goToEditor_Leave(object sender, EventArgs e)
        {
            AcceptButton = okButton;
            CancelButton = cancelledButton;
        }

        private void goToEditor_UserInputChanged(object sender, EventArgs e)
        {
            // Clearing the text closes the drop-down, and typing opens it only when the editor
            // says it should drop down as a filter.
            if(string.IsNullOrEmpty(goToEditor.Text))
            {
                goToEditor.DroppedDown = false;
                return;
            }

            if(goToEditor.ShouldDropDownAsFilterEditor)
            {
                goToEditor.DroppedDown = true;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Save runs to the end, including its restore steps, before the dialog closes.
            Save(false);
            Close();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel paddingPanel;
        private System.Windows.Forms.Panel redrawPanel;
        private CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Label referencesOrKnowledgeItemsLabel;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.UltraGrid allGroupsGrid;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.TextEditor goToEditor;
        private ZenlaNia.Controls.Label titleLabel;

        /// <summary>
        /// Disposes the designer container, which holds the toolbars manager, before the base form
        /// is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The toolbar tool keys "New" and "GoTo" match the cases in PerformCommand, and the grid
        /// allows extended row selection for picking several groups.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var ultraGridBand1 = new UltraGridBand("", -1);
            var appearance1 = new Infragistics.Win.Appearance();
            var appearance2 = new Infragistics.Win.Appearance();
            var optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Language");
            var ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            var buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            var controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
            var buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            var appearance3 = new Infragistics.Win.Appearance();
            var controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
            redrawPanel = new System.Windows.Forms.Panel();
            paddingPanel = new System.Windows.Forms.Panel();
            contentPanel = new System.Windows.Forms.Panel();
            goToEditor = new ZenlaNia.Controls.TextEditor();
            okButton = new ZenlaNia.Controls.Button();
            cancelledButton = new ZenlaNia.Controls.Button();
            allGroupsGrid = new ZenlaNia.Controls.UltraGrid();
            titleLabel = new ZenlaNia.Controls.Label();
            referencesOrKnowledgeItemsLabel = new ZenlaNia.Controls.Label();
            _contentPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(components);
            _contentPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _contentPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _contentPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            helpBox = new CitaviHelpBox();
            redrawPanel.SuspendLayout();
            paddingPanel.SuspendLayout();
            contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)allGroupsGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)toolbarsManager).BeginInit();
            SuspendLayout();
            // 
            // redrawPanel
            // 
            redrawPanel.Controls.Add(paddingPanel);
            redrawPanel.Controls.Add(helpBox);
            redrawPanel.Dock = DockStyle.Fill;
            redrawPanel.Location = new System.Drawing.Point(0, 0);
            redrawPanel.Name = "redrawPanel";
            redrawPanel.Size = new System.Drawing.Size(584, 512);
            redrawPanel.TabIndex = 0;
            // 
            // paddingPanel
            // 
            paddingPanel.Controls.Add(contentPanel);
            paddingPanel.Cursor = Cursors.Default;
            paddingPanel.Dock = DockStyle.Fill;
            paddingPanel.Location = new System.Drawing.Point(0, 0);
            paddingPanel.Name = "paddingPanel";
            paddingPanel.Padding = new Padding(20, 20, 20, 10);
            paddingPanel.Size = new System.Drawing.Size(384, 512);
            paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            contentPanel.Controls.Add(goToEditor);
            contentPanel.Controls.Add(okButton);
            contentPanel.Controls.Add(cancelledButton);
            contentPanel.Controls.Add(allGroupsGrid);
            contentPanel.Controls.Add(titleLabel);
            contentPanel.Controls.Add(referencesOrKnowledgeItemsLabel);
            contentPanel.Controls.Add(_contentPanel_Toolbars_Dock_Area_Left);
            contentPanel.Controls.Add(_contentPanel_Toolbars_Dock_Area_Right);
            contentPanel.Controls.Add(_contentPanel_Toolbars_Dock_Area_Bottom);
            contentPanel.Controls.Add(_contentPanel_Toolbars_Dock_Area_Top);
            contentPanel.Location = new System.Drawing.Point(20, 20);
            contentPanel.Margin = new Padding(0);
            contentPanel.Name = "contentPanel";
            contentPanel.Padding = new Padding(0, 65, 0, 33);
            contentPanel.Size = new System.Drawing.Size(344, 482);
            contentPanel.TabIndex = 0;
            // 
            // goToEditor
            // 
            goToEditor.AllowUndo = false;
            goToEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomForm;
            goToEditor.Location = new System.Drawing.Point(122, 69);
            goToEditor.Name = "goToEditor";
            goToEditor.ResetTextOnLeave = true;
            goToEditor.Size = new System.Drawing.Size(254, 21);
            goToEditor.TabIndex = 0;
            goToEditor.TabStop = false;
            goToEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(goToEditor_CloseDropDownCustomForm);
            goToEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(goToEditor_InitializeDropDownCustomForm);
            goToEditor.UserInputChanged += new EventHandler(goToEditor_UserInputChanged);
            goToEditor.Enter += new EventHandler(goToEditor_Enter);
            goToEditor.KeyDown += new KeyEventHandler(goToEditor_KeyDown);
            goToEditor.Leave += new EventHandler(goToEditor_Leave);
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new System.Drawing.Point(168, 459);
            okButton.Margin = new Padding(6, 10, 0, 0);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(85, 23);
            okButton.TabIndex = 2;
            okButton.Text = "Zuweisen";
            okButton.Click += new EventHandler(okButton_Click);
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelledButton.DialogResult = DialogResult.Cancel;
            cancelledButton.Location = new System.Drawing.Point(259, 459);
            cancelledButton.Margin = new Padding(6, 10, 0, 0);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new System.Drawing.Size(85, 23);
            cancelledButton.TabIndex = 3;
            cancelledButton.Text = "Cancel";
            cancelledButton.Click += new EventHandler(cancelledButton_Click);
            // 
            // allGroupsGrid
            // 
            allGroupsGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridBand1.ColHeadersVisible = false;
            allGroupsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            allGroupsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            allGroupsGrid.DisplayLayout.GroupByBox.Hidden = true;
            allGroupsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            allGroupsGrid.DisplayLayout.MaxBandDepth = 1;
            allGroupsGrid.DisplayLayout.MaxRowScrollRegions = 1;
            allGroupsGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            allGroupsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            allGroupsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            allGroupsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            allGroupsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
            allGroupsGrid.DisplayLayout.Override.CellAppearance = appearance1;
            allGroupsGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            appearance2.TextVAlignAsString = "Middle";
            allGroupsGrid.DisplayLayout.Override.RowAppearance = appearance2;
            allGroupsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            allGroupsGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            allGroupsGrid.DisplayLayout.Override.TipStyleScroll = TipStyle.Show;
            allGroupsGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            allGroupsGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
            allGroupsGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            allGroupsGrid.Dock = DockStyle.Fill;
            allGroupsGrid.Location = new System.Drawing.Point(0, 160);
            allGroupsGrid.Margin = new Padding(0);
            allGroupsGrid.Name = "allGroupsGrid";
            allGroupsGrid.Size = new System.Drawing.Size(344, 289);
            allGroupsGrid.TabIndex = 1;
            allGroupsGrid.InitializeLayout += new InitializeLayoutEventHandler(allGroupsGrid_InitializeLayout);
            // 
            // titleLabel
            // 
            titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            titleLabel.Location = new System.Drawing.Point(0, 0);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(209, 21);
            titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Gruppen mehrfach zuweisen";
            // 
            // referencesOrKnowledgeItemsLabel
            // 
            referencesOrKnowledgeItemsLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            referencesOrKnowledgeItemsLabel.Location = new System.Drawing.Point(0, 31);
            referencesOrKnowledgeItemsLabel.Margin = new Padding(0);
            referencesOrKnowledgeItemsLabel.Name = "referencesOrKnowledgeItemsLabel";
            referencesOrKnowledgeItemsLabel.Size = new System.Drawing.Size(231, 15);
            referencesOrKnowledgeItemsLabel.TabIndex = 0;
            referencesOrKnowledgeItemsLabel.Text = "{0} Titel bzw. Wissenselemente ausgew�hlt";
            // 
            // _contentPanel_Toolbars_Dock_Area_Left
            // 
            _contentPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _contentPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            _contentPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            _contentPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            _contentPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 160);
            _contentPanel_Toolbars_Dock_Area_Left.Name = "_contentPanel_Toolbars_Dock_Area_Left";
            _contentPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 289);
            _contentPanel_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManager;
            // 
            // toolbarsManager
            // 
            toolbarsManager.DesignerFlags = 1;
            toolbarsManager.DockWithinContainer = contentPanel;
            toolbarsManager.DrawLineBelow = false;
            toolbarsManager.InheritColorScheme = false;
            optionSet1.AllowAllUp = false;
            toolbarsManager.OptionSets.Add(optionSet1);
            toolbarsManager.ShowFullMenusDelay = 500;
            toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            controlContainerTool1.CanSetWidth = true;
            controlContainerTool1.ControlName = "goToEditor";
            controlContainerTool1.InstanceProps.IsFirstInGroup = true;
            controlContainerTool1.InstanceProps.Width = 254;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool1, controlContainerTool1 });
            ultraToolbar1.Text = "Standard";
            toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] { ultraToolbar1 });
            appearance3.Image = Properties.Resources.GroupAdd;
            buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool2.SharedPropsInternal.Caption = "New";
            buttonTool2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            controlContainerTool2.CanSetWidth = true;
            controlContainerTool2.ControlName = "goToEditor";
            controlContainerTool2.SharedPropsInternal.Caption = "GoTo";
            controlContainerTool2.SharedPropsInternal.Shortcut = Shortcut.CtrlE;
            controlContainerTool2.SharedPropsInternal.Spring = true;
            controlContainerTool2.SharedPropsInternal.Width = 254;
            toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool2, controlContainerTool2 });
            // 
            // _contentPanel_Toolbars_Dock_Area_Right
            // 
            _contentPanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _contentPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            _contentPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            _contentPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            _contentPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(344, 160);
            _contentPanel_Toolbars_Dock_Area_Right.Name = "_contentPanel_Toolbars_Dock_Area_Right";
            _contentPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 289);
            _contentPanel_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
            // 
            // _contentPanel_Toolbars_Dock_Area_Bottom
            // 
            _contentPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _contentPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            _contentPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            _contentPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _contentPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 449);
            _contentPanel_Toolbars_Dock_Area_Bottom.Name = "_contentPanel_Toolbars_Dock_Area_Bottom";
            _contentPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(344, 0);
            _contentPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
            // 
            // _contentPanel_Toolbars_Dock_Area_Top
            // 
            _contentPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _contentPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            _contentPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            _contentPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            _contentPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 65);
            _contentPanel_Toolbars_Dock_Area_Top.Name = "_contentPanel_Toolbars_Dock_Area_Top";
            _contentPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(344, 95);
            _contentPanel_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
            // 
            // helpBox
            // 
            helpBox.Dock = DockStyle.Right;
            helpBox.Location = new System.Drawing.Point(384, 0);
            helpBox.Margin = new Padding(0);
            helpBox.Name = "helpBox";
            helpBox.Size = new System.Drawing.Size(200, 512);
            helpBox.TabIndex = 1;
            // 
            // BatchApplyOrRemoveGroupsDialog
            // 
            AcceptButton = okButton;
            CancelButton = cancelledButton;
            ClientSize = new System.Drawing.Size(584, 512);
            Controls.Add(redrawPanel);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(600, 400);
            Name = "BatchApplyOrRemoveGroupsDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "BatchApplyGroupsDialog";
            redrawPanel.ResumeLayout(false);
            paddingPanel.ResumeLayout(false);
            contentPanel.ResumeLayout(false);
            contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)allGroupsGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)toolbarsManager).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
