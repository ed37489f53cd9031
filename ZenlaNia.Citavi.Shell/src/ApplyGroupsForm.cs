/*
 * Lets the user edit the set of groups assigned to one reference or knowledge item, using two
 * grids: the left one is bound to every group in the project, the right one to a working
 * collection seeded from the entity's groups. Adding, removing and project group events change
 * only that working collection and set a dirty flag. Save copies it back onto the entity with
 * ReplaceBy, and is reached from OK or from the prompt in OnClosing. OnLoad attaches handlers to
 * the project's group, reference and, for knowledge items, knowledge-item collections before Reset
 * binds the grids, and Dispose detaches them. Those handlers drop deleted groups, refresh the
 * labels when the title changes, and close the dialog without saving once the edited entity is
 * deleted.
 */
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
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ColumnStyle = System.Windows.Forms.ColumnStyle;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Edit dialog for the groups of a single IGroupable entity. It exposes that entity through
    /// ICitaviEntityDataForm so the shell can treat it like other entity forms.
    /// </summary>
    public class ApplyGroupsForm : ProjectShellForm, ICitaviEntityDataForm
    {

        #region Fields

        /// <summary>
        /// Binding wrapper over Project.Groups that feeds the left grid. Reset rebuilds it each
        /// time it runs.
        /// </summary>
        private BindingCollection<Group> _allGroups;
        /// <summary>
        /// Pending group assignment shown in the right grid. It is written to the entity only by
        /// Save.
        /// </summary>
        private BindingCollection<Group> _selectedGroups;
        /// <summary>
        /// Entity whose groups are edited, set by one of the two internal constructors. Reset and
        /// RefreshLabel dereference it, so it must be set before OnLoad runs.
        /// </summary>
        private IGroupable _originalEntity;
        /// <summary>
        /// Set when an add actually added something, after any remove, and when new project groups
        /// arrive. Cleared by Reset, by Save, by a forced Close and when the edited entity is
        /// deleted. OnClosing prompts only while it is true.
        /// </summary>
        private bool _dirty;
        /// <summary>
        /// Tracks the group subscription so that repeated calls to ObserveProjectGroups with the
        /// same value attach or detach nothing.
        /// </summary>
        private bool _observingProjectGroups;

        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.Label selectedGroupsLabel;
        private ZenlaNia.Controls.Label allGroupsLabel;
        private TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.Panel allGroupsPanel;
        private System.Windows.Forms.Panel selectedGroupsPanel;
        private System.Windows.Forms.Panel buttonsPanel;
        private ZenlaNia.Controls.UltraGrid allGroupsGrid;
        private ZenlaNia.Controls.UltraGrid selectedGroupsGrid;
        private ZenlaNia.Controls.Label shortTitleOrCoreStatementLabel;
        private System.Windows.Forms.Panel redrawPanel_Fill_Panel;
        private CitaviHelpBox helpBox;
        private IContainer components;
        private ZenlaNia.Controls.ImageButton removeButton;
        private ZenlaNia.Controls.ImageButton addButton;
        private UltraToolbarsDockArea _allGroupsPanel_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManagerAll;
        private UltraToolbarsDockArea _allGroupsPanel_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _allGroupsPanel_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _allGroupsPanel_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.TextEditor goToEditor;
        private UltraToolbarsDockArea _selectedGroupsPanel_Toolbars_Dock_Area_Left;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManagerSelected;
        private UltraToolbarsDockArea _selectedGroupsPanel_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _selectedGroupsPanel_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _selectedGroupsPanel_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.Label titleLabel;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Label referenceLabel;

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Shared by both internal constructors. It only builds the controls; data binding waits
        /// until OnLoad, once the entity field has been set.
        /// </summary>
        private ApplyGroupsForm(ProjectShell projectShell)
            : base(projectShell)
        {
            InitializeComponent();
        }

        #endregion

        #region Internal Methods

        protected override void OnActivated(EventArgs e)
        {
            // Calls Validate on every main form whose groups editor has focus, before this dialog
            // becomes active.
            foreach (MainForm mainForm in ProjectShell.MainForms)
            {
                if (mainForm.IsGroupsEditorFocused)
                    mainForm.Validate();
            }
            base.OnActivated(e);
        }

        /// <summary>
        /// Opens the dialog for a reference. Only ObserveProjectReferences is attached for this
        /// case.
        /// </summary>
        internal ApplyGroupsForm(Reference reference, ProjectShell projectShell)
            : this(projectShell)
        {
            _originalEntity = reference;
        }

        /// <summary>
        /// Opens the dialog for a quotation or thought. OnLoad additionally attaches
        /// ObserveAllKnowledgeItems for this case.
        /// </summary>
        internal ApplyGroupsForm(KnowledgeItem knowledgeItem, ProjectShell projectShell)
            : this(projectShell)
        {
            _originalEntity = knowledgeItem;
        }

        /// <summary>
        /// Adds the groups selected in the left grid to the working collection, then mirrors the
        /// selection in the right grid. Example: with A and B selected and B already assigned, only
        /// A is added and _dirty becomes true, yet the rows for both A and B end up selected on the
        /// right.
        /// </summary>
        private void AddGroups()
        {
            if (allGroupsGrid.Selected.Rows.Count == 0) return;

            var selectedRows = new List<UltraGridRow>(allGroupsGrid.Selected.Rows.Count);
            foreach (UltraGridRow selectedRow in allGroupsGrid.Selected.Rows)
            {
                selectedRows.Add(selectedRow);
            }

            if (!selectedRows.Any())
                return;

            // Rows whose ListObject is not a Group turn into null and are dropped, together with
            // groups already present in the working collection. The variable holds groups, not
            // indices.
            var indices = selectedRows.ConvertAll(row => row.ListObject as Group).FindAll(keyword => keyword != default(Group) && !_selectedGroups.Contains(keyword));

            // Uses OR so that a call which adds nothing keeps an earlier dirty state instead of
            // clearing it.
            _dirty |= indices.Any();
            _selectedGroups.AddRange(indices);

            // We must manually clear the selection.
            selectedGroupsGrid.Selected.Rows.Clear();

            // We must manually select the row in the other grid, too.

            // We can't add the rows to Selected.Rows right away, because that would doubly-add them, hence the list.
            var highlightedRowsSelected = new List<UltraGridRow>(selectedRows.Count);
            // Looks up the right-grid row for every originally selected row, including rows that
            // were already assigned. FirstOrDefault yields null when no row matches.
            selectedRows.ForEach(row => highlightedRowsSelected.Add(selectedGroupsGrid.Rows.FirstOrDefault(selectedRow => selectedRow.ListObject == row.ListObject)));

            // It's okay to add them now.
            selectedGroupsGrid.Selected.Rows.AddRange(highlightedRowsSelected.ToArray());

            // Scrolls to the row matching the last row selected on the left. The list is never
            // empty here, because selectedRows was checked above.
            selectedGroupsGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(highlightedRowsSelected[highlightedRowsSelected.Count - 1]);
        }
        /// <summary>
        /// Passes the scheme to both grids explicitly, then lets the base apply it to the rest of
        /// the form.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            allGroupsGrid.ChangeColorScheme(colorScheme);
            selectedGroupsGrid.ChangeColorScheme(colorScheme);

            base.ChangeColorScheme(colorScheme);
        }
        /// <summary>
        /// With force set, _dirty is cleared first, so OnClosing neither prompts nor saves and
        /// pending changes are discarded.
        /// </summary>
        internal new void Close(bool force)
        {
            if (force) _dirty = false;
            Close();
        }
        /// <summary>
        /// Detaches the three collection handlers attached in OnLoad, so the project's collections
        /// stop referring to this form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ObserveProjectGroups(false);
                ObserveAllKnowledgeItems(false);
                ObserveProjectReferences(false);

                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Always call base
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// OnLoad attaches this handler and Dispose detaches it. Unlike the group subscription it
        /// has no guard flag.
        /// </summary>
        private void ObserveProjectReferences(bool start)
        {
            if (start)
                this.Project.References.CollectionChanged += ProjectReferences_CollectionChanged;
            else
                this.Project.References.CollectionChanged -= ProjectReferences_CollectionChanged;
        }
        /// <summary>
        /// The early return makes the call idempotent per state. The flag is updated before the
        /// handler is attached or detached.
        /// </summary>
        private void ObserveProjectGroups(bool start)
        {
            if (start == _observingProjectGroups)
                return;

            if (start)
            {
                _observingProjectGroups = true;
                this.Project.Groups.CollectionChanged += ProjectGroups_CollectionChanged;
            }
            else
            {
                _observingProjectGroups = false;
                this.Project.Groups.CollectionChanged -= ProjectGroups_CollectionChanged;
            }
        }

        /// <summary>
        /// OnLoad attaches this only when the entity is a KnowledgeItem, because the handler casts
        /// _originalEntity to that type without checking.
        /// </summary>
        private void ObserveAllKnowledgeItems(bool start)
        {
            if (start)
                this.Project.AllKnowledgeItemsFiltered.CollectionChanged += AllKnowledgeItems_CollectionChanged;
            else
                this.Project.AllKnowledgeItemsFiltered.CollectionChanged -= AllKnowledgeItems_CollectionChanged;
        }

        /// <summary>
        /// The listed controls go through the shared localization helper. The Go To editor's
        /// placeholder text is set separately because it is a DefaultText and not control text.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, new Control[]
            {
                allGroupsLabel,
                selectedGroupsLabel,
                titleLabel,
                cancelledButton,
                okButton,
                addButton,
                removeButton
            });
            goToEditor.DefaultText = Strings.GoTo;
            base.Localize();
        }
        /// <summary>
        /// Rebinds everything from the current state. It sets the labels, switches the project
        /// group list to sorted order inside a Suspend/ResumeNotification pair, wraps the project
        /// groups for the left grid, and seeds a new collection from the entity's groups for the
        /// right grid. Both binding collections sort automatically, and the method ends by clearing
        /// _dirty, so nothing is pending straight after a reset.
        /// </summary>
        private new void Reset()
        {
            RefreshLabel();

            if (Modal)
            {
                shortTitleOrCoreStatementLabel.Style = LabelStyle.Default;
                referenceLabel.Style = LabelStyle.Default;
            }

            if (!Project.Groups.AutoSort)
            {
                Project.Groups.SuspendNotification();
                Project.Groups.AutoSort = true;
                Project.Groups.ResumeNotification(false, false);
            }
            _allGroups = new BindingCollection<Group>(Project.Groups);
            _allGroups.AutoSort = true;
            allGroupsGrid.DataSource = _allGroups;

            // A separate collection, seeded from the entity's groups, holds the edits. The entity
            // itself changes only when Save calls ReplaceBy.
            _selectedGroups = new BindingCollection<Group>(new NotificationCollection<Group>(false, false, true, false, _originalEntity.Groups));
            _selectedGroups.AutoSort = true;
            selectedGroupsGrid.DataSource = _selectedGroups;

            _dirty = false;
        }
        /// <summary>
        /// Removes every selected right-grid group from the working collection. _dirty is set
        /// whenever the selection was non-empty, even if no group was actually removed.
        /// </summary>
        private void RemoveGroups()
        {
            if (selectedGroupsGrid.Selected.Rows.Count == 0) return;
            foreach (var group in selectedGroupsGrid.Selected.Rows.GetSourceItems<Group>())
                _selectedGroups.Remove(group);
            _dirty = true;
        }
        /// <summary>
        /// Does nothing while clean. Otherwise it copies the working collection into a plain list,
        /// replaces the entity's groups with it, and marks the form clean so a later Close does not
        /// prompt.
        /// </summary>
        private void Save()
        {
            if (!_dirty) return;
            var selectedGroups = new List<Group>(_selectedGroups.Count);
            foreach (var group in _selectedGroups)
                selectedGroups.Add(group);
            _originalEntity.Groups.ReplaceBy(selectedGroups);
            _dirty = false;
        }
        /// <summary>
        /// Add is enabled only with a selection on the left, and Remove only with a selection on
        /// the right. Exceptions are reported to telemetry, and base.UpdateGui still runs
        /// afterwards.
        /// </summary>
        protected override void UpdateGui()
        {
            try
            {
                addButton.Enabled = allGroupsGrid.Selected.Rows.Count != 0;
                removeButton.Enabled = selectedGroupsGrid.Selected.Rows.Count != 0;
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            base.UpdateGui();
        }
        /// <summary>
        /// In a modal dialog the left toolbar's New and EditGroup tools are hidden and disabled.
        /// Otherwise EditGroup on the left, like EditGroup on the right in every case, is enabled
        /// only when exactly one row is selected.
        /// </summary>
        protected override void UpdateToolbars()
        {
            if (Modal)
            {
                toolbarsManagerAll.Tools["EditGroup"].SharedProps.Visible = false;
                toolbarsManagerAll.Tools["EditGroup"].SharedProps.Enabled = false;
                toolbarsManagerAll.Tools["New"].SharedProps.Visible = false;
                toolbarsManagerAll.Tools["New"].SharedProps.Enabled = false;
            }
            else
            {
                toolbarsManagerAll.Tools["EditGroup"].SharedProps.Enabled = allGroupsGrid.Selected.Rows.Count == 1;
            }
            toolbarsManagerSelected.Tools["EditGroup"].SharedProps.Enabled = selectedGroupsGrid.Selected.Rows.Count == 1;

            base.UpdateToolbars();
        }
        /// <summary>
        /// Dispatches toolbar and shortcut commands by key. Unknown keys go to
        /// HandlePerformCommandException with a null exception, and thrown exceptions go there as
        /// well. base.PerformCommand runs after every case except EditGroup with an empty
        /// selection, whose early return skips it.
        /// </summary>
        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "AddGroup":
                        AddGroups();
                        break;
                    case "EditGroup":
                        // The tool's owning toolbars manager decides which grid's first selected
                        // row gets edited.
                        if (tool.ToolbarsManager == toolbarsManagerAll)
                        {
                            if (allGroupsGrid.Selected.Rows.Count == 0)
                                return;

                            ProjectShell.ShowGroupForm(allGroupsGrid.Selected.Rows[0].GetSourceItem<Group>());
                        }
                        else
                        {
                            if (selectedGroupsGrid.Selected.Rows.Count == 0)
                                return;

                            ProjectShell.ShowGroupForm(selectedGroupsGrid.Selected.Rows[0].GetSourceItem<Group>());
                        }
                        break;
                    case "GoTo":
                        goToEditor.Focus();
                        break;
                    case "New":
                        ProjectShell.ShowGroupForm(null);
                        break;
                    case "RemoveGroup":
                        RemoveGroups();
                        break;
                    case "SelectAll":
                        // Ctrl+A selects every row of the left grid when the resolved active
                        // control is that grid, and of the right grid otherwise.
                        var control = this.GetActiveControlResolved();
                        if (control == allGroupsGrid)
                            allGroupsGrid.Selected.Rows.AddRange((UltraGridRow[])allGroupsGrid.Rows.All);
                        else
                            selectedGroupsGrid.Selected.Rows.AddRange((UltraGridRow[])selectedGroupsGrid.Rows.All);
                        break;
                    default:
                        HandlePerformCommandException(null, key, tool, listToolItem);
                        break;
                }
                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception ex)
            {
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }
        }
        /// <summary>
        /// Sets the heading text as "prefix: entity". A Reference gets the reference prefix, a
        /// KnowledgeItem with a reference gets the quotation prefix, and one without a reference
        /// gets the thought prefix. Any other entity falls back to plain ToString.
        /// </summary>
        private void RefreshLabel()
        {
            string entityAbbreviation = null;
            var reference = _originalEntity as Reference;
            KnowledgeItem knowledgeItem = null;
            if (reference == null)
            {
                knowledgeItem = _originalEntity as KnowledgeItem;
                if (knowledgeItem != null)
                {
                    if (knowledgeItem.Reference == null)
                        entityAbbreviation = Strings.EditFormLabelPrefix_Thought;
                    else
                        entityAbbreviation = Strings.EditFormLabelPrefix_Quotation;
                }
            }
            else
                entityAbbreviation = Strings.EditFormLabelPrefix_Reference;

            if (string.IsNullOrEmpty(entityAbbreviation))
            {
                shortTitleOrCoreStatementLabel.Text = _originalEntity.ToString();
            }
            else
            {
                shortTitleOrCoreStatementLabel.Text = string.Format("{0}: {1}", entityAbbreviation, _originalEntity);
            }


            // References and thoughts have no parent link, so the reference label is hidden and
            // the layout moves up. For example, the content padding's top goes from the designer's
            // 85 to 70, and the heading moves to a scaled y of 31. Only a quotation shows the link
            // to its reference.
            if (knowledgeItem == null || knowledgeItem.Reference == null)
            {
                referenceLabel.Visible = false;
                contentPanel.Padding = new Padding(contentPanel.Padding.Left, 70, contentPanel.Padding.Right, contentPanel.Padding.Bottom);
                titleLabel.Top = 0;
                shortTitleOrCoreStatementLabel.Top = 31.ScaleY();
            }
            else
                referenceLabel.Text = string.Format(ControlTexts.ApplyGroupsForm_referenceLabel, knowledgeItem.Reference);
        }

        #endregion

        #region Event Handlers

        private void addButton_Click(object sender, EventArgs e)
        {
            AddGroups();
        }

        /// <summary>
        /// The left grid shows only the Name column and hides every other bound column.
        /// </summary>
        private void allGroupsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            foreach (var column in e.Layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "Name": break;
                    default: column.Hidden = true; break;
                }
            }
        }

        /// <summary>
        /// Closing through Cancel still goes through OnClosing, which prompts if there are pending
        /// changes.
        /// </summary>
        private void cancelledButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// When the drop-down closes with OK and a group was picked, that group's row is activated
        /// and selected in the left grid under a wait cursor. In every case focus then returns to
        /// the left grid.
        /// </summary>
        private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
            {
                var customForm = e.DropDownCustomForm as GoToDropDownForm;
                if (customForm == null) return;

                var group = customForm.SelectedGroup;
                if (group == null) return;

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

        // Necessary since customer wants such a weird behavior ;),
        // even though it works: There is no field in this dialog that would
        // like the enter key to be pressed.
        private void goToEditor_Enter(object sender, EventArgs e)
        {
            AcceptButton = null;
            CancelButton = null;
        }

        /// <summary>
        /// Supplies the drop-down form used by the Go To editor, configured to search groups.
        /// </summary>
        private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            var dropDownForm = new GoToDropDownForm(this);
            dropDownForm.GoToType = GoToType.Group;
            e.DropDownCustomForm = dropDownForm;
        }

        /// <summary>
        /// Escape is handled here only while the editor is empty, and it moves focus back to the
        /// left grid. With text present the key is left to the editor.
        /// </summary>
        private void goToEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(goToEditor.Text)) return;
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    e.Handled = true;
                    allGroupsGrid.Select();
                    break;
            }
        }

        // Necessary since customer wants such a weird behavior ;),
        // even though it works: There is no field in this dialog that would
        // like the enter key to be pressed.
        private void goToEditor_Leave(object sender, EventArgs e)
        {
            AcceptButton = okButton;
            CancelButton = cancelledButton;
        }

        /// <summary>
        /// Typing opens the filter drop-down when the editor allows it, and emptying the text
        /// closes it again.
        /// </summary>
        private void goToEditor_UserInputChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(goToEditor.Text))
            {
                goToEditor.DroppedDown = false;
            }
            else if (goToEditor.ShouldDropDownAsFilterEditor)
            {
                goToEditor.DroppedDown = true;
            }
        }

        /// <summary>
        /// Shared by both grids. A double-click on a row adds or removes the whole current
        /// selection of that grid, not just the clicked row, and clicks outside any row are
        /// ignored.
        /// </summary>
        private void grid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var grid = sender as ZenlaNia.Controls.UltraGrid;
            var row = grid.GetRowFromPoint(e.Location);
            if (row != null)
            {
                if (grid == allGroupsGrid)
                {
                    AddGroups();
                }
                else if (grid == selectedGroupsGrid)
                {
                    RemoveGroups();
                }
            }
        }
        /// <summary>
        /// Save clears _dirty, so the Close that follows does not prompt.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            Save();
            Close();
        }

        /// <summary>
        /// Keeps the working collection in step with project group changes. Groups added to the
        /// project are also assigned and selected on the right. Groups deleted from the project are
        /// removed from the working collection without setting _dirty.
        /// </summary>
        void ProjectGroups_CollectionChanged(object sender, CollectionChangedEventArgs<Group> e)
        {
            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                    {
                        var addedGroups = e.Records.ConvertAll(record => record.Item);
                        _dirty = addedGroups.Count != 0;  // If a new group had been added, we are also dirty.

                        _selectedGroups.AddRange(addedGroups);

                        // We must also manually clear the selection, or else the group itself will be selected.  Weird.
                        selectedGroupsGrid.Selected.Rows.Clear();

                        // This is a deferred query that pairs each added group with its right-grid
                        // row. It is enumerated twice, once by ToArray and once by Last.
                        var selectedGroups =
                            from addedGroup in addedGroups
                            from selectedRow in selectedGroupsGrid.Rows
                            where selectedRow.ListObject == addedGroup
                            select selectedRow;

                        // Thankfully, once cleared, the grid's selection can stand on its own two legs...
                        selectedGroupsGrid.Selected.Rows.AddRange(selectedGroups.ToArray());

                        selectedGroupsGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(selectedGroups.Last());
                        break;
                    }
                case CollectionChangeType.Delete:
                    {
                        var deletedGroups = e.Records.ConvertAll(record => record.Item);

                        // Remove the deleted groups from the selected groups.
                        var selectedGroups = _selectedGroups.Where(group => deletedGroups.Contains(group)).ToList();
                        if (!selectedGroups.Any()) return;

                        _selectedGroups.RemoveRange(selectedGroups);

                        // The all-groups list is always tied to the whole library, so it'll get updated automatically if it is there.
                        break;
                    }
            }
        }

        /// <summary>
        /// The watched reference is the entity itself, or a knowledge item's parent reference,
        /// which is null for a thought. A short-title update refreshes the labels, and deleting the
        /// watched reference closes the dialog without saving.
        /// </summary>
        void ProjectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
        {
            var reference = _originalEntity as Reference;
            var ki = _originalEntity as KnowledgeItem;
            if (ki != null)
                reference = ki.Reference;
            switch (e.ChangeType)
            {
                case CollectionChangeType.Update:
                    {
                        if (!e.HasRecords) return;
                        // The result is null when the watched reference is not among the updated
                        // records, or when it is null itself.
                        CollectionChangeRecord<Reference> record = e.Records.FirstOrDefault(rec => rec.Item == reference);
                        if (record == null || record.Trigger == null) return;
                        if (record.Trigger.Property == ReferencePropertyDescriptor.ShortTitle)
                        {
                            RefreshLabel();
                            LocalizeFormText();
                        }
                        break;
                    }
                case CollectionChangeType.Delete:
                    {
                        if (!e.HasRecords) return;
                        if (e.Records.Any(record => record.Item == reference))
                        {
                            _dirty = false;
                            Close();
                        }
                        break;
                    }
                case CollectionChangeType.Cleared:
                    {
                        // After a clear, the dialog only stays open if the watched reference is
                        // still in the project. When the entity is a thought, reference is null
                        // and the dialog stays open.
                        if (reference != null && !Project.References.Contains(reference))
                        {
                            _dirty = false;
                            Close();
                        }
                        else
                        {
                            RefreshLabel();
                            LocalizeFormText();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Mirrors the reference handler for the edited knowledge item. A core-statement update
        /// refreshes the labels, and deletion closes the dialog without saving. After Cleared, the
        /// dialog closes if the item is gone, but the labels are refreshed either way.
        /// </summary>
        void AllKnowledgeItems_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItem> e)
        {
            var knowledgeItem = (KnowledgeItem)_originalEntity;
            switch (e.ChangeType)
            {
                case CollectionChangeType.Update:
                    {
                        if (!e.HasRecords) return;
                        CollectionChangeRecord<KnowledgeItem> record = e.Records.FirstOrDefault(item => item.Item == knowledgeItem);
                        if (record == null || record.Trigger == null) return;
                        if (record.Trigger.Property == KnowledgeItemPropertyDescriptor.CoreStatement)
                        {
                            RefreshLabel();
                            LocalizeFormText();
                        }
                        break;
                    }
                case CollectionChangeType.Delete:
                    {
                        if (!e.HasRecords) return;
                        if (e.Records.Any(record => record.Item == knowledgeItem))
                        {
                            _dirty = false;
                            Close();
                        }
                        break;
                    }
                case CollectionChangeType.Cleared:
                    {
                        if (!Project.AllKnowledgeItemsFiltered.Contains(knowledgeItem))
                        {
                            _dirty = false;
                            Close();
                        }
                        RefreshLabel();
                        LocalizeFormText();
                        break;
                    }
            }
        }

        /// <summary>
        /// Opens the quotation's parent reference. The early return sits inside the try block, so
        /// the finally block still restores the cursor.
        /// </summary>
        private void referenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                var ki = _originalEntity as KnowledgeItem;
                if (ki == null || ki.Reference == null)
                    return;
                ProjectShell.ShowCitaviEntity(ki.Reference, null);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The right grid shows only the FullName column.
        /// </summary>
        private void selectedGroupsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            foreach (var column in e.Layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "FullName": break;
                    default: column.Hidden = true; break;
                }
            }
        }

        /// <summary>
        /// Opens the edited entity itself in the shell.
        /// </summary>
        private void shortTitleOrCoreStatementLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ProjectShell.ShowCitaviEntity(_originalEntity, null);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            RemoveGroups();
        }

        #endregion
        /// <summary>
        /// Asks about changes only when the project resolves to read-write and _dirty is set.
        /// During a system shutdown it saves without asking. Yes saves, No discards, and Cancel
        /// keeps the form open. In a read-only project pending changes are dropped without asking.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite && _dirty)
            {
                if (SystemShutdown)
                {
                    Save();
                }
                else
                {
                    switch (MessageBox.Show(this, Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
                    {
                        case DialogResult.Yes:
                            Save();
                            break;
                        case DialogResult.No:
                            break;
                        case DialogResult.Cancel:
                            e.Cancel = true;

                            // When the whole shell is closing, the cancellation is also recorded
                            // on ProjectShell.ClosingCancelled.
                            if (ProjectShell.Closing)
                                ProjectShell.ClosingCancelled = true;

                            break;
                    }
                }
            }
            base.OnClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // set shortcut keys
            toolbarsManagerAll.Tools["AddGroup"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Right);
            toolbarsManagerSelected.Tools["RemoveGroup"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Left);

            // appearance
            allGroupsGrid.DisplayLayout.Appearance.BorderColor = KnownColors.DarkLineGray;
            allGroupsGrid.DisplayLayout.Appearance.Image = Shell.Properties.Resources.Group;
            selectedGroupsGrid.DisplayLayout.Appearance.BorderColor = KnownColors.DarkLineGray;
            selectedGroupsGrid.DisplayLayout.Appearance.Image = Shell.Properties.Resources.Group;

            // Subscriptions are made before Reset binds the grids, and Dispose removes them. The
            // knowledge-item handler is attached only for knowledge items because it casts the
            // entity.
            ObserveProjectGroups(true);
            ObserveProjectReferences(true);
            if (_originalEntity is KnowledgeItem)
                ObserveAllKnowledgeItems(true);

            Reset();

            base.OnLoad(e);

        }


        /// <summary>
        /// Both properties return the same object, because pending edits live in _selectedGroups
        /// and not in a separate entity copy.
        /// </summary>
        ICitaviEntity ICitaviEntityDataForm.OriginalEntity
        {
            get { return _originalEntity; }
        }

        ICitaviEntity ICitaviEntityDataForm.WorkingEntity
        {
            get { return _originalEntity; }
        }

        ICitaviPropertyDescriptor ICitaviEntityDataForm.Property
        {
            // Returns null when no entity is set.
            get { return _originalEntity == null ? null : _originalEntity.Property; }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: a three-column table of 50%, 120 px and 50% holds the group panels and
        /// the arrow buttons, and a 200 px help box is docked on the right. Tool keys must match
        /// the strings in PerformCommand. The AddGroup, SelectAll and RemoveGroup tools are
        /// registered but placed on no toolbar, so they are reached through shortcuts, two of which
        /// OnLoad assigns.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var allGroupsBand = new UltraGridBand("", -1);
            var allGroupsCellAppearance = new Infragistics.Win.Appearance();
            var allGroupsRowAppearance = new Infragistics.Win.Appearance();
            var allGroupsToolbar = new UltraToolbar("Standard");
            var newToolbarTool = new ButtonTool("New");
            var editGroupToolbarTool = new ButtonTool("EditGroup");
            var goToToolbarTool = new ControlContainerTool("GoTo");
            var newTool = new ButtonTool("New");
            var newToolAppearance = new Infragistics.Win.Appearance();
            var editGroupTool = new ButtonTool("EditGroup");
            var editGroupToolAppearance = new Infragistics.Win.Appearance();
            var goToTool = new ControlContainerTool("GoTo");
            var addGroupTool = new ButtonTool("AddGroup");
            var selectedGroupsBand = new UltraGridBand("", -1);
            var selectedGroupsCellAppearance = new Infragistics.Win.Appearance();
            var selectedGroupsRowAppearance = new Infragistics.Win.Appearance();
            var selectedGroupsToolbar = new UltraToolbar("Standard");
            var selectedEditGroupToolbarTool = new ButtonTool("EditGroup");
            var selectedEditGroupTool = new ButtonTool("EditGroup");
            var selectedEditGroupToolAppearance = new Infragistics.Win.Appearance();
            var selectAllTool = new ButtonTool("SelectAll");
            var removeGroupTool = new ButtonTool("RemoveGroup");
            var removeButtonAppearance = new Infragistics.Win.Appearance();
            var addButtonAppearance = new Infragistics.Win.Appearance();
            paddingPanel = new System.Windows.Forms.Panel();
            contentPanel = new System.Windows.Forms.Panel();
            titleLabel = new ZenlaNia.Controls.Label();
            mainTableLayoutPanel = new TableLayoutPanel();
            allGroupsPanel = new System.Windows.Forms.Panel();
            goToEditor = new ZenlaNia.Controls.TextEditor();
            allGroupsGrid = new ZenlaNia.Controls.UltraGrid();
            allGroupsLabel = new ZenlaNia.Controls.Label();
            _allGroupsPanel_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            toolbarsManagerAll = new ZenlaNia.Controls.ToolbarsManager(components);
            _allGroupsPanel_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            _allGroupsPanel_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            _allGroupsPanel_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            selectedGroupsPanel = new System.Windows.Forms.Panel();
            selectedGroupsGrid = new ZenlaNia.Controls.UltraGrid();
            selectedGroupsLabel = new ZenlaNia.Controls.Label();
            _selectedGroupsPanel_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            toolbarsManagerSelected = new ZenlaNia.Controls.ToolbarsManager(components);
            _selectedGroupsPanel_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            _selectedGroupsPanel_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            _selectedGroupsPanel_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            buttonsPanel = new System.Windows.Forms.Panel();
            removeButton = new ZenlaNia.Controls.ImageButton();
            addButton = new ZenlaNia.Controls.ImageButton();
            cancelledButton = new ZenlaNia.Controls.Button();
            okButton = new ZenlaNia.Controls.Button();
            referenceLabel = new ZenlaNia.Controls.Label();
            shortTitleOrCoreStatementLabel = new ZenlaNia.Controls.Label();
            redrawPanel_Fill_Panel = new System.Windows.Forms.Panel();
            helpBox = new CitaviHelpBox();
            paddingPanel.SuspendLayout();
            contentPanel.SuspendLayout();
            mainTableLayoutPanel.SuspendLayout();
            allGroupsPanel.SuspendLayout();
            ((ISupportInitialize)allGroupsGrid).BeginInit();
            ((ISupportInitialize)toolbarsManagerAll).BeginInit();
            selectedGroupsPanel.SuspendLayout();
            ((ISupportInitialize)selectedGroupsGrid).BeginInit();
            ((ISupportInitialize)toolbarsManagerSelected).BeginInit();
            buttonsPanel.SuspendLayout();
            redrawPanel_Fill_Panel.SuspendLayout();
            SuspendLayout();
            // 
            // paddingPanel
            // 
            paddingPanel.Controls.Add(contentPanel);
            paddingPanel.Dock = DockStyle.Fill;
            paddingPanel.Location = new Point(0, 0);
            paddingPanel.Margin = new Padding(0);
            paddingPanel.Name = "paddingPanel";
            paddingPanel.Padding = new Padding(20, 20, 20, 10);
            paddingPanel.Size = new Size(554, 464);
            paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            contentPanel.Controls.Add(titleLabel);
            contentPanel.Controls.Add(mainTableLayoutPanel);
            contentPanel.Controls.Add(cancelledButton);
            contentPanel.Controls.Add(okButton);
            contentPanel.Controls.Add(referenceLabel);
            contentPanel.Controls.Add(shortTitleOrCoreStatementLabel);
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Location = new Point(20, 20);
            contentPanel.Name = "contentPanel";
            contentPanel.Padding = new Padding(0, 85, 0, 33);
            contentPanel.Size = new Size(514, 434);
            contentPanel.TabIndex = 4;
            // 
            // titleLabel
            // 
            titleLabel.Location = new Point(0, 0);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new Size(139, 21);
            titleLabel.Style = LabelStyle.Title;
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Gruppen zuweisen";
            // 
            // mainTableLayoutPanel
            // 
            mainTableLayoutPanel.ColumnCount = 3;
            mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120f));
            mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            mainTableLayoutPanel.Controls.Add(allGroupsPanel, 0, 0);
            mainTableLayoutPanel.Controls.Add(selectedGroupsPanel, 2, 0);
            mainTableLayoutPanel.Controls.Add(buttonsPanel, 1, 0);
            mainTableLayoutPanel.Dock = DockStyle.Fill;
            mainTableLayoutPanel.Location = new Point(0, 85);
            mainTableLayoutPanel.Margin = new Padding(0, 0, 0, 10);
            mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            mainTableLayoutPanel.RowCount = 1;
            mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 425f));
            mainTableLayoutPanel.Size = new Size(514, 316);
            mainTableLayoutPanel.TabIndex = 1;
            // 
            // allGroupsPanel
            // 
            allGroupsPanel.Controls.Add(goToEditor);
            allGroupsPanel.Controls.Add(allGroupsGrid);
            allGroupsPanel.Controls.Add(allGroupsLabel);
            allGroupsPanel.Controls.Add(_allGroupsPanel_Toolbars_Dock_Area_Left);
            allGroupsPanel.Controls.Add(_allGroupsPanel_Toolbars_Dock_Area_Right);
            allGroupsPanel.Controls.Add(_allGroupsPanel_Toolbars_Dock_Area_Bottom);
            allGroupsPanel.Controls.Add(_allGroupsPanel_Toolbars_Dock_Area_Top);
            allGroupsPanel.Dock = DockStyle.Fill;
            allGroupsPanel.Location = new Point(0, 0);
            allGroupsPanel.Margin = new Padding(0);
            allGroupsPanel.Name = "allGroupsPanel";
            allGroupsPanel.Padding = new Padding(0, 30, 0, 0);
            allGroupsPanel.Size = new Size(197, 316);
            allGroupsPanel.TabIndex = 0;
            // 
            // goToEditor
            // 
            goToEditor.AllowUndo = false;
            goToEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomForm;
            goToEditor.Location = new Point(154, 31);
            goToEditor.Name = "goToEditor";
            goToEditor.ResetTextOnLeave = true;
            goToEditor.Size = new Size(33, 21);
            goToEditor.TabIndex = 9;
            goToEditor.TabStop = false;
            goToEditor.CloseDropDownCustomForm += goToEditor_CloseDropDownCustomForm;
            goToEditor.InitializeDropDownCustomForm += goToEditor_InitializeDropDownCustomForm;
            goToEditor.UserInputChanged += goToEditor_UserInputChanged;
            goToEditor.Enter += goToEditor_Enter;
            goToEditor.KeyDown += goToEditor_KeyDown;
            goToEditor.Leave += goToEditor_Leave;
            // 
            // allGroupsGrid
            // 
            allGroupsGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            allGroupsBand.ColHeadersVisible = false;
            allGroupsGrid.DisplayLayout.BandsSerializer.Add(allGroupsBand);
            allGroupsGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            allGroupsGrid.DisplayLayout.GroupByBox.Hidden = true;
            allGroupsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            allGroupsGrid.DisplayLayout.MaxBandDepth = 1;
            allGroupsGrid.DisplayLayout.MaxRowScrollRegions = 1;
            allGroupsGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            allGroupsGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            allGroupsGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            allGroupsGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            allGroupsGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
            allGroupsCellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
            allGroupsGrid.DisplayLayout.Override.CellAppearance = allGroupsCellAppearance;
            allGroupsGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            allGroupsGrid.DisplayLayout.Override.FixedHeaderIndicator = FixedHeaderIndicator.None;
            allGroupsRowAppearance.TextVAlignAsString = "Middle";
            allGroupsGrid.DisplayLayout.Override.RowAppearance = allGroupsRowAppearance;
            allGroupsGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            allGroupsGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            allGroupsGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            allGroupsGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            allGroupsGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
            allGroupsGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            allGroupsGrid.Dock = DockStyle.Fill;
            allGroupsGrid.Location = new Point(0, 57);
            allGroupsGrid.Margin = new Padding(0);
            allGroupsGrid.Name = "allGroupsGrid";
            allGroupsGrid.Size = new Size(197, 259);
            allGroupsGrid.TabIndex = 1;
            allGroupsGrid.InitializeLayout += allGroupsGrid_InitializeLayout;
            allGroupsGrid.MouseDoubleClick += grid_MouseDoubleClick;
            // 
            // allGroupsLabel
            // 
            allGroupsLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            allGroupsLabel.Location = new Point(0, 0);
            allGroupsLabel.Margin = new Padding(0);
            allGroupsLabel.Name = "allGroupsLabel";
            allGroupsLabel.Size = new Size(89, 19);
            allGroupsLabel.Style = LabelStyle.Heading;
            allGroupsLabel.TabIndex = 0;
            allGroupsLabel.Text = "Alle Gruppen";
            // 
            // _allGroupsPanel_Toolbars_Dock_Area_Left
            // 
            _allGroupsPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _allGroupsPanel_Toolbars_Dock_Area_Left.BackColor = Color.White;
            _allGroupsPanel_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            _allGroupsPanel_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _allGroupsPanel_Toolbars_Dock_Area_Left.Location = new Point(0, 57);
            _allGroupsPanel_Toolbars_Dock_Area_Left.Name = "_allGroupsPanel_Toolbars_Dock_Area_Left";
            _allGroupsPanel_Toolbars_Dock_Area_Left.Size = new Size(0, 259);
            _allGroupsPanel_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManagerAll;
            // 
            // toolbarsManagerAll
            // 
            toolbarsManagerAll.DesignerFlags = 1;
            toolbarsManagerAll.DockWithinContainer = allGroupsPanel;
            toolbarsManagerAll.DrawLineBelow = false;
            toolbarsManagerAll.InheritColorScheme = false;
            toolbarsManagerAll.ShowFullMenusDelay = 500;
            allGroupsToolbar.DockedColumn = 0;
            allGroupsToolbar.DockedRow = 0;
            newToolbarTool.InstanceProps.IsFirstInGroup = true;
            goToToolbarTool.CanSetWidth = true;
            goToToolbarTool.ControlName = "goToEditor";
            goToToolbarTool.InstanceProps.IsFirstInGroup = true;
            allGroupsToolbar.NonInheritedTools.AddRange(new ToolBase[] { newToolbarTool, editGroupToolbarTool, goToToolbarTool });
            allGroupsToolbar.Text = "Standard";
            toolbarsManagerAll.Toolbars.AddRange(new UltraToolbar[] { allGroupsToolbar });
            toolbarsManagerAll.ToolbarSettings.ToolDisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;
            newToolAppearance.Image = Shell.Properties.Resources.GroupAdd;
            newTool.SharedPropsInternal.AppearancesSmall.Appearance = newToolAppearance;
            newTool.SharedPropsInternal.Caption = "New";
            newTool.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            newTool.SharedPropsInternal.Shortcut = Shortcut.CtrlN;
            editGroupToolAppearance.Image = Shell.Properties.Resources.Edit;
            editGroupTool.SharedPropsInternal.AppearancesSmall.Appearance = editGroupToolAppearance;
            editGroupTool.SharedPropsInternal.Caption = "EditGroup";
            goToTool.CanSetWidth = true;
            goToTool.ControlName = "goToEditor";
            goToTool.SharedPropsInternal.Caption = "GoTo";
            goToTool.SharedPropsInternal.Shortcut = Shortcut.CtrlE;
            goToTool.SharedPropsInternal.Spring = true;
            addGroupTool.SharedPropsInternal.Caption = "AddGroup";
            toolbarsManagerAll.Tools.AddRange(new ToolBase[] { newTool, editGroupTool, goToTool, addGroupTool });
            // 
            // _allGroupsPanel_Toolbars_Dock_Area_Right
            // 
            _allGroupsPanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _allGroupsPanel_Toolbars_Dock_Area_Right.BackColor = Color.White;
            _allGroupsPanel_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _allGroupsPanel_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _allGroupsPanel_Toolbars_Dock_Area_Right.Location = new Point(197, 57);
            _allGroupsPanel_Toolbars_Dock_Area_Right.Name = "_allGroupsPanel_Toolbars_Dock_Area_Right";
            _allGroupsPanel_Toolbars_Dock_Area_Right.Size = new Size(0, 259);
            _allGroupsPanel_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManagerAll;
            // 
            // _allGroupsPanel_Toolbars_Dock_Area_Bottom
            // 
            _allGroupsPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _allGroupsPanel_Toolbars_Dock_Area_Bottom.BackColor = Color.White;
            _allGroupsPanel_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _allGroupsPanel_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _allGroupsPanel_Toolbars_Dock_Area_Bottom.Location = new Point(0, 316);
            _allGroupsPanel_Toolbars_Dock_Area_Bottom.Name = "_allGroupsPanel_Toolbars_Dock_Area_Bottom";
            _allGroupsPanel_Toolbars_Dock_Area_Bottom.Size = new Size(197, 0);
            _allGroupsPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManagerAll;
            // 
            // _allGroupsPanel_Toolbars_Dock_Area_Top
            // 
            _allGroupsPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _allGroupsPanel_Toolbars_Dock_Area_Top.BackColor = Color.White;
            _allGroupsPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _allGroupsPanel_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _allGroupsPanel_Toolbars_Dock_Area_Top.Location = new Point(0, 30);
            _allGroupsPanel_Toolbars_Dock_Area_Top.Name = "_allGroupsPanel_Toolbars_Dock_Area_Top";
            _allGroupsPanel_Toolbars_Dock_Area_Top.Size = new Size(197, 27);
            _allGroupsPanel_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManagerAll;
            // 
            // selectedGroupsPanel
            // 
            selectedGroupsPanel.Controls.Add(selectedGroupsGrid);
            selectedGroupsPanel.Controls.Add(selectedGroupsLabel);
            selectedGroupsPanel.Controls.Add(_selectedGroupsPanel_Toolbars_Dock_Area_Left);
            selectedGroupsPanel.Controls.Add(_selectedGroupsPanel_Toolbars_Dock_Area_Right);
            selectedGroupsPanel.Controls.Add(_selectedGroupsPanel_Toolbars_Dock_Area_Bottom);
            selectedGroupsPanel.Controls.Add(_selectedGroupsPanel_Toolbars_Dock_Area_Top);
            selectedGroupsPanel.Dock = DockStyle.Fill;
            selectedGroupsPanel.Location = new Point(317, 0);
            selectedGroupsPanel.Margin = new Padding(0);
            selectedGroupsPanel.Name = "selectedGroupsPanel";
            selectedGroupsPanel.Padding = new Padding(0, 30, 0, 0);
            selectedGroupsPanel.Size = new Size(197, 316);
            selectedGroupsPanel.TabIndex = 2;
            // 
            // selectedGroupsGrid
            // 
            selectedGroupsGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            selectedGroupsBand.ColHeadersVisible = false;
            selectedGroupsGrid.DisplayLayout.BandsSerializer.Add(selectedGroupsBand);
            selectedGroupsGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            selectedGroupsGrid.DisplayLayout.GroupByBox.Hidden = true;
            selectedGroupsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            selectedGroupsGrid.DisplayLayout.MaxBandDepth = 1;
            selectedGroupsGrid.DisplayLayout.MaxRowScrollRegions = 1;
            selectedGroupsGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            selectedGroupsGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            selectedGroupsGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            selectedGroupsGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            selectedGroupsGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
            selectedGroupsCellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
            selectedGroupsGrid.DisplayLayout.Override.CellAppearance = selectedGroupsCellAppearance;
            selectedGroupsGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            selectedGroupsGrid.DisplayLayout.Override.FixedHeaderIndicator = FixedHeaderIndicator.None;
            selectedGroupsRowAppearance.TextVAlignAsString = "Middle";
            selectedGroupsGrid.DisplayLayout.Override.RowAppearance = selectedGroupsRowAppearance;
            selectedGroupsGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            selectedGroupsGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            selectedGroupsGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            selectedGroupsGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            selectedGroupsGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
            selectedGroupsGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            selectedGroupsGrid.Dock = DockStyle.Fill;
            selectedGroupsGrid.Location = new Point(0, 57);
            selectedGroupsGrid.Margin = new Padding(0);
            selectedGroupsGrid.Name = "selectedGroupsGrid";
            selectedGroupsGrid.Size = new Size(197, 259);
            selectedGroupsGrid.TabIndex = 4;
            selectedGroupsGrid.InitializeLayout += selectedGroupsGrid_InitializeLayout;
            selectedGroupsGrid.MouseDoubleClick += grid_MouseDoubleClick;
            // 
            // selectedGroupsLabel
            // 
            selectedGroupsLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            selectedGroupsLabel.Location = new Point(0, 0);
            selectedGroupsLabel.Margin = new Padding(0);
            selectedGroupsLabel.Name = "selectedGroupsLabel";
            selectedGroupsLabel.Size = new Size(145, 19);
            selectedGroupsLabel.Style = LabelStyle.Heading;
            selectedGroupsLabel.TabIndex = 0;
            selectedGroupsLabel.Text = "Ausgewählte Gruppen";
            // 
            // _selectedGroupsPanel_Toolbars_Dock_Area_Left
            // 
            _selectedGroupsPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _selectedGroupsPanel_Toolbars_Dock_Area_Left.BackColor = Color.White;
            _selectedGroupsPanel_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            _selectedGroupsPanel_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _selectedGroupsPanel_Toolbars_Dock_Area_Left.Location = new Point(0, 57);
            _selectedGroupsPanel_Toolbars_Dock_Area_Left.Name = "_selectedGroupsPanel_Toolbars_Dock_Area_Left";
            _selectedGroupsPanel_Toolbars_Dock_Area_Left.Size = new Size(0, 259);
            _selectedGroupsPanel_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManagerSelected;
            // 
            // toolbarsManagerSelected
            // 
            toolbarsManagerSelected.DesignerFlags = 1;
            toolbarsManagerSelected.DockWithinContainer = selectedGroupsPanel;
            toolbarsManagerSelected.DrawLineBelow = false;
            toolbarsManagerSelected.InheritColorScheme = false;
            toolbarsManagerSelected.ShowFullMenusDelay = 500;
            selectedGroupsToolbar.DockedColumn = 0;
            selectedGroupsToolbar.DockedRow = 0;
            selectedEditGroupToolbarTool.InstanceProps.IsFirstInGroup = true;
            selectedGroupsToolbar.NonInheritedTools.AddRange(new ToolBase[] { selectedEditGroupToolbarTool });
            selectedGroupsToolbar.Text = "Standard";
            toolbarsManagerSelected.Toolbars.AddRange(new UltraToolbar[] { selectedGroupsToolbar });
            selectedEditGroupToolAppearance.Image = Shell.Properties.Resources.Edit;
            selectedEditGroupTool.SharedPropsInternal.AppearancesSmall.Appearance = selectedEditGroupToolAppearance;
            selectedEditGroupTool.SharedPropsInternal.Caption = "EditGroup";
            selectAllTool.SharedPropsInternal.Caption = "SelectAll";
            selectAllTool.SharedPropsInternal.Shortcut = Shortcut.CtrlA;
            removeGroupTool.SharedPropsInternal.Caption = "RemoveGroup";
            toolbarsManagerSelected.Tools.AddRange(new ToolBase[] { selectedEditGroupTool, selectAllTool, removeGroupTool });
            // 
            // _selectedGroupsPanel_Toolbars_Dock_Area_Right
            // 
            _selectedGroupsPanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _selectedGroupsPanel_Toolbars_Dock_Area_Right.BackColor = Color.White;
            _selectedGroupsPanel_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _selectedGroupsPanel_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _selectedGroupsPanel_Toolbars_Dock_Area_Right.Location = new Point(197, 57);
            _selectedGroupsPanel_Toolbars_Dock_Area_Right.Name = "_selectedGroupsPanel_Toolbars_Dock_Area_Right";
            _selectedGroupsPanel_Toolbars_Dock_Area_Right.Size = new Size(0, 259);
            _selectedGroupsPanel_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManagerSelected;
            // 
            // _selectedGroupsPanel_Toolbars_Dock_Area_Bottom
            // 
            _selectedGroupsPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _selectedGroupsPanel_Toolbars_Dock_Area_Bottom.BackColor = Color.White;
            _selectedGroupsPanel_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _selectedGroupsPanel_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _selectedGroupsPanel_Toolbars_Dock_Area_Bottom.Location = new Point(0, 316);
            _selectedGroupsPanel_Toolbars_Dock_Area_Bottom.Name = "_selectedGroupsPanel_Toolbars_Dock_Area_Bottom";
            _selectedGroupsPanel_Toolbars_Dock_Area_Bottom.Size = new Size(197, 0);
            _selectedGroupsPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManagerSelected;
            // 
            // _selectedGroupsPanel_Toolbars_Dock_Area_Top
            // 
            _selectedGroupsPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _selectedGroupsPanel_Toolbars_Dock_Area_Top.BackColor = Color.White;
            _selectedGroupsPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _selectedGroupsPanel_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _selectedGroupsPanel_Toolbars_Dock_Area_Top.Location = new Point(0, 30);
            _selectedGroupsPanel_Toolbars_Dock_Area_Top.Name = "_selectedGroupsPanel_Toolbars_Dock_Area_Top";
            _selectedGroupsPanel_Toolbars_Dock_Area_Top.Size = new Size(197, 27);
            _selectedGroupsPanel_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManagerSelected;
            // 
            // buttonsPanel
            // 
            buttonsPanel.Controls.Add(removeButton);
            buttonsPanel.Controls.Add(addButton);
            buttonsPanel.Dock = DockStyle.Fill;
            buttonsPanel.Location = new Point(197, 0);
            buttonsPanel.Margin = new Padding(0);
            buttonsPanel.Name = "buttonsPanel";
            buttonsPanel.Size = new Size(120, 316);
            buttonsPanel.TabIndex = 1;
            // 
            // removeButton
            // 
            removeButtonAppearance.Image = Shell.Properties.Resources.ArrowBlueLeft;
            removeButton.Appearance = removeButtonAppearance;
            removeButton.Location = new Point(10, 120);
            removeButton.Name = "removeButton";
            removeButton.Size = new Size(100, 23);
            removeButton.TabIndex = 3;
            removeButton.Text = "Remove";
            removeButton.Click += removeButton_Click;
            // 
            // addButton
            // 
            addButtonAppearance.Image = Shell.Properties.Resources.ArrowBlueRight;
            addButtonAppearance.ImageHAlign = HAlign.Right;
            addButton.Appearance = addButtonAppearance;
            addButton.Location = new Point(10, 90);
            addButton.Name = "addButton";
            addButton.Size = new Size(100, 23);
            addButton.TabIndex = 2;
            addButton.Text = "Hinzufügen";
            addButton.Click += addButton_Click;
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelledButton.DialogResult = DialogResult.Cancel;
            cancelledButton.Location = new Point(429, 411);
            cancelledButton.Margin = new Padding(0);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new Size(85, 23);
            cancelledButton.TabIndex = 6;
            cancelledButton.Text = "Cancel";
            cancelledButton.Click += cancelledButton_Click;
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(334, 411);
            okButton.Margin = new Padding(0, 0, 10, 0);
            okButton.Name = "okButton";
            okButton.Size = new Size(85, 23);
            okButton.TabIndex = 5;
            okButton.Text = "OK";
            okButton.Click += okButton_Click;
            // 
            // referenceLabel
            // 
            referenceLabel.Location = new Point(0, 51);
            referenceLabel.Margin = new Padding(0, 0, 0, 10);
            referenceLabel.Name = "referenceLabel";
            referenceLabel.Size = new Size(33, 15);
            referenceLabel.Style = LabelStyle.Link;
            referenceLabel.TabIndex = 8;
            referenceLabel.TabStop = true;
            referenceLabel.Text = "Titel:";
            referenceLabel.LinkClicked += referenceLabel_LinkClicked;
            // 
            // shortTitleOrCoreStatementLabel
            // 
            shortTitleOrCoreStatementLabel.Location = new Point(0, 31);
            shortTitleOrCoreStatementLabel.Margin = new Padding(0);
            shortTitleOrCoreStatementLabel.Name = "shortTitleOrCoreStatementLabel";
            shortTitleOrCoreStatementLabel.Size = new Size(34, 15);
            shortTitleOrCoreStatementLabel.Style = LabelStyle.Link;
            shortTitleOrCoreStatementLabel.TabIndex = 7;
            shortTitleOrCoreStatementLabel.TabStop = true;
            shortTitleOrCoreStatementLabel.Text = "Zitat:";
            shortTitleOrCoreStatementLabel.LinkClicked += shortTitleOrCoreStatementLabel_LinkClicked;
            // 
            // redrawPanel_Fill_Panel
            // 
            redrawPanel_Fill_Panel.Controls.Add(paddingPanel);
            redrawPanel_Fill_Panel.Controls.Add(helpBox);
            redrawPanel_Fill_Panel.Dock = DockStyle.Fill;
            redrawPanel_Fill_Panel.Location = new Point(0, 0);
            redrawPanel_Fill_Panel.Name = "redrawPanel_Fill_Panel";
            redrawPanel_Fill_Panel.Size = new Size(754, 464);
            redrawPanel_Fill_Panel.TabIndex = 0;
            // 
            // helpBox
            // 
            helpBox.SetCitaviHelpProvider_HelpContext(helpBox, HelpContext.ApplyGroups);
            helpBox.Dock = DockStyle.Right;
            helpBox.Location = new Point(554, 0);
            helpBox.Margin = new Padding(0);
            helpBox.Name = "helpBox";
            helpBox.Size = new Size(200, 464);
            helpBox.TabIndex = 0;
            // 
            // ApplyGroupsForm
            // 
            AcceptButton = okButton;
            CancelButton = cancelledButton;
            ClientSize = new Size(754, 464);
            Controls.Add(redrawPanel_Fill_Panel);
            MinimumSize = new Size(770, 500);
            Name = "ApplyGroupsForm";
            StaticHelpContext = HelpContext.ApplyGroups;
            Text = "Apply Groups";
            paddingPanel.ResumeLayout(false);
            contentPanel.ResumeLayout(false);
            contentPanel.PerformLayout();
            mainTableLayoutPanel.ResumeLayout(false);
            allGroupsPanel.ResumeLayout(false);
            allGroupsPanel.PerformLayout();
            ((ISupportInitialize)allGroupsGrid).EndInit();
            ((ISupportInitialize)toolbarsManagerAll).EndInit();
            selectedGroupsPanel.ResumeLayout(false);
            selectedGroupsPanel.PerformLayout();
            ((ISupportInitialize)selectedGroupsGrid).EndInit();
            ((ISupportInitialize)toolbarsManagerSelected).EndInit();
            buttonsPanel.ResumeLayout(false);
            redrawPanel_Fill_Panel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

    }
}
