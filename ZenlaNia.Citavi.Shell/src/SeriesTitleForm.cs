/*
 * Edits a series title through a working copy. OnLoad clones the original, subscribes to project
 * and working copy events, and fills the controls through Reset. Edits flow from the editors into
 * the working copy, and Save either copies them back into the original or adds a clone to the
 * project when the title is new. OnClosing offers to save unsaved changes. A project without
 * read-write permission gets a hidden toolbar and read-only editors. UpdateGui and UpdateToolbars
 * enable the commands from the required fields and the new/existing state.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class SeriesTitleForm : ProjectShellForm, ICitaviEntityDataForm
    {
        #region Variables

        /// <summary>
        /// Set by any tracked change of the working copy. Cleared by a successful Save, by Cancel
        /// and when the original is removed from the project.
        /// </summary>
        private bool _dirty;
        /// <summary>
        /// True while the original is not in the project's series titles. It disables Delete and
        /// Merge and makes Save add rather than update.
        /// </summary>
        private bool _isNew;
        private SeriesTitle _originalSeriesTitle;
        private SeriesTitle _workingSeriesTitle;
        /// <summary>
        /// Starts true so that the first entry into the editors box loads the person list.
        /// </summary>
        private bool _refreshEditorsEditorPending = true;

        #endregion

        #region Constructors

        public SeriesTitleForm(SeriesTitle seriesTitle, ProjectShell projectShell) : base(projectShell)
        {
            InitializeComponent();
            _originalSeriesTitle = seriesTitle;
        }

        #endregion

        #region Properties

        private int EditorLeft
        {
            // Parsed on each access from a resource string, in unscaled units. Localize scales it
            // for the screen.
            get { return int.Parse(Properties.Resources.SeriesTitleFormTextEditorDefaultLeft); }
        }

        public SeriesTitle OriginalSeriesTitle
        {
            get { return _originalSeriesTitle; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RequiredFieldsEmpty
        {
            get
            {
                // True only when both the name and the first user abbreviation are blank after
                // trimming. For example, a name of "  " with an abbreviation of "X" gives false,
                // so either field alone is enough.
                return string.IsNullOrEmpty(nameEditor.Text.Trim()) && string.IsNullOrEmpty(userAbbreviation1Editor.Text.Trim());
            }
        }

        public SeriesTitle WorkingSeriesTitle
        {
            get { return _workingSeriesTitle; }
        }

        #endregion

        protected override void OnClosing(CancelEventArgs e)
        {
            var hasWriteAccess = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            // The save prompt appears only with write access, unsaved changes, at least one
            // required field filled, and no system shutdown. In every other case the form closes
            // without saving.
            if (hasWriteAccess && _dirty && !RequiredFieldsEmpty && !FormBase.SystemShutdown)
            {
                switch (MessageBox.Show(this, Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        // A failed Save keeps the form open and flags the shell's own closing as
                        // cancelled, so the shell does not finish closing around an unsaved form.
                        if (!Save())
                        {
                            e.Cancel = true;
                            if (ProjectShell.Closing)
                                ProjectShell.ClosingCancelled = true;
                        }
                        break;
                    case DialogResult.No:
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        if (ProjectShell.Closing)
                            ProjectShell.ClosingCancelled = true;
                        break;
                }
            }

            base.OnClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            ClonePool.Reset();
            // The working copy must exist before the subscriptions below, because
            // ObserveWorkingSeriesTitle does nothing while it is null.
            _workingSeriesTitle = _originalSeriesTitle.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);

            base.OnLoad(e);

            _isNew = !Project.SeriesTitles.Contains(_originalSeriesTitle);

            ObserveProjectSeriesTitles(true);
            ObserveWorkingSeriesTitle(true);

            // The controls are filled before add-ons are told that the form has loaded.
            Reset();

            foreach (var addOn in AddOns)
                addOn.OnHostingFormLoaded(this);
        }

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainGrid.ChangeColorScheme(colorScheme);
            base.ChangeColorScheme(colorScheme);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing from the project's collection removes its reference to this form,
                // so the collection no longer calls handlers on a disposed form.
                ObserveProjectSeriesTitles(false);
                ObserveWorkingSeriesTitle(false);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the editor that edits the given property. Null comes back for a null descriptor
        /// or for a property with no editor.
        /// </summary>
        public Control GetControlForProperty(SeriesTitlePropertyDescriptor property)
        {
            if (property == null)
                return null;

            switch (property.PropertyId)
            {
                case SeriesTitlePropertyId.Editors:
                    return editorsEditor;
                case SeriesTitlePropertyId.Name:
                    return nameEditor;
                case SeriesTitlePropertyId.Notes:
                    return notesEditor;
                case SeriesTitlePropertyId.StandardAbbreviation:
                    return standardAbbreviationEditor;
                case SeriesTitlePropertyId.UserAbbreviation1:
                    return userAbbreviation1Editor;
                case SeriesTitlePropertyId.UserAbbreviation2:
                    return userAbbreviation2Editor;
            }

            return null;
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, cancelledButton, editorsLabel, nameLabel, notesLabel, okButton, standardAbbreviationLabel, userAbbreviation1Label, userAbbreviation2Label);

            titleLabel.Text = Resources.Entities.SeriesTitle;

            var hasWriteAccess = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            // In a read-only project the Cancel button is relabelled as Close.
            if (!hasWriteAccess)
                cancelledButton.Text = Resources.ControlTexts.CloseButton;

            // Labels get two units less than the editor left edge, and editors fill the rest of
            // the content panel. With no scaling and a left edge of 110, labels are 108 wide, and
            // the editors start at 110 with a width of 400 - 110 = 290.
            var lineControlWidth = this.EditorLeft - 2;
            var labelControlWidth = Control2.ScaleX(lineControlWidth);
            var left = Control2.ScaleX(this.EditorLeft);
            var width = this.contentPanel.ClientRectangle.Width - left;

            nameLabel.Width = labelControlWidth;
            nameEditor.Left = left;
            nameEditor.Width = width;

            editorsLabel.Width = labelControlWidth;
            editorsEditor.Left = left;
            editorsEditor.Width = width;

            standardAbbreviationLabel.Width = labelControlWidth;
            standardAbbreviationEditor.Left = left;
            standardAbbreviationEditor.Width = width;

            userAbbreviation1Label.Width = labelControlWidth;
            userAbbreviation1Editor.Left = left;
            userAbbreviation1Editor.Width = width;

            userAbbreviation2Label.Width = labelControlWidth;
            userAbbreviation2Editor.Left = left;
            userAbbreviation2Editor.Width = width;

            notesLabel.Width = labelControlWidth;
            notesEditor.Left = left;
            notesEditor.Width = width;

            mainGrid.DisplayLayout.Bands["References"].Header.Caption = Resources.Entities.SeriesTitle_References;
            mainGrid.DisplayLayout.Bands["Editors"].Header.Caption = Resources.Entities.SeriesTitle_Editors;

            base.Localize();
        }

        protected override void LocalizeToolbars()
        {
            base.LocalizeToolbars();

            // The Merge tool's caption on the toolbar instance is set separately from the shared
            // tool properties.
            toolbarsManager.Toolbars["Standard"].Tools["Merge"].InstanceProps.Caption = Resources.Tools.Merge_ToolbarInstance;
        }

        private void ObserveProjectSeriesTitles(bool start)
        {
            // Without a project or its series title collection there is nothing to observe.
            if (Project == null || Project.SeriesTitles == null)
                return;

            if (start)
                Project.SeriesTitles.CollectionChanged += ProjectSeriesTitles_CollectionChanged;
            else
                Project.SeriesTitles.CollectionChanged -= ProjectSeriesTitles_CollectionChanged;
        }

        private void ObserveWorkingSeriesTitle(bool start)
        {
            if (_workingSeriesTitle == null)
                return;

            if (start)
                _workingSeriesTitle.PropertyChanged += workingSeriesTitle_PropertyChanged;
            else
                _workingSeriesTitle.PropertyChanged -= workingSeriesTitle_PropertyChanged;
        }

        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                string message;

                switch (key)
                {
                    case "DeleteSeriesTitle":
                        // Deletion is refused while any reference uses the original.
                        if (_originalSeriesTitle.References.Any())
                        {
                            message = Strings.CannotDeleteSeriesTitlesInUse_Smart.FormatSmart(1, Name);
                            MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }

                        if (MessageBox.Show(this, Strings.DeleteSeriesTitleFromForm, ProductName, MessageBoxButtons.OKCancel) == DialogResult.OK)
                            this.Project.SeriesTitles.Remove(_originalSeriesTitle);
                        break;
                    case "New":
                        ProjectShell.ShowSeriesTitleForm(null);
                        break;
                    case "Merge":
                        SeriesTitle source = null;
                        SeriesTitle target = null;
                        using (var mergeDialog = new MergeItemsDialog(this))
                        {
                            // The dialog is preset with the original. The merge runs only when the
                            // dialog returns OK with both a source and a target.
                            mergeDialog.MergeSeriesTitles(_originalSeriesTitle, null);

                            if (mergeDialog.ShowDialog(this) == DialogResult.OK)
                            {
                                source = (SeriesTitle)mergeDialog.Source;
                                target = (SeriesTitle)mergeDialog.Target;
                            }
                        }

                        if (source != null && target != null)
                        {
                            try
                            {
                                this.Cursor = Cursors.WaitCursor;
                                target.Merge(source);
                            }
                            finally
                            {
                                this.Cursor = Cursors.Default;
                            }
                        }
                        break;
                    case "LinkLabelShortcut":
                        // F9 opens the persons dialog only while the editors box has focus. The
                        // return skips base.PerformCommand in that case.
                        if (editorsEditor.Focused)
                        {
                            ShowEditorsEditor();
                            return;
                        }
                        break;
                    default:
                        // Unknown keys go to the exception handler with no exception, and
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

        private void RefreshEditorsEditor()
        {
            if (_refreshEditorsEditorPending == false)
                return;

            _refreshEditorsEditorPending = false;

            // Auto-sort is switched on between suspending and resuming notification, so the
            // persons are sorted before they are copied into the drop-down.
            if (Project.Persons.AutoSort == false)
            {
                Project.Persons.SuspendNotification();
                Project.Persons.AutoSort = true;
                Project.Persons.ResumeNotification(false, false);
            }

            // ToList takes a snapshot once per form. Persons added to the project later are not
            // offered in the drop-down.
            editorsEditor.ListItems = this.Project.Persons.ToList();
        }

        private void Reset()
        {
            var hasWriteAccess = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            // Without read-write permission the toolbar and the OK button are hidden, every editor
            // becomes read-only, and the editors link label turns into a plain label.
            if (!hasWriteAccess)
            {
                toolbarsManager.Visible = false;
                toolbarsManager.Enabled = false;
                nameEditor.ReadOnly = true;
                editorsEditor.ReadOnly = true;
                editorsLabel.Style = LabelStyle.Normal;
                notesEditor.ReadOnly = true;
                standardAbbreviationEditor.ReadOnly = true;
                userAbbreviation1Editor.ReadOnly = true;
                userAbbreviation2Editor.ReadOnly = true;
                okButton.Visible = false;
            }

            nameEditor.Text = _workingSeriesTitle.Name;
            editorsEditor.Text = _workingSeriesTitle.Editors.ToString();
            notesEditor.Text = _workingSeriesTitle.Notes;
            standardAbbreviationEditor.Text = _workingSeriesTitle.StandardAbbreviation;
            userAbbreviation1Editor.Text = _workingSeriesTitle.UserAbbreviation1;
            userAbbreviation2Editor.Text = _workingSeriesTitle.UserAbbreviation2;
            // The grid is bound to a one-item collection holding the original. The first row's
            // title cell is then overwritten with the working copy's full name, so the grid shows
            // the edited name.
            var displayCollection = new SeriesTitleListDisplayCollection(mainGrid, new NotificationCollection<SeriesTitle>(false, true, true, false) { _originalSeriesTitle });
            mainGridBindingSource.DataSource = displayCollection;
            mainGrid.Rows.ExpandAll(true);
            mainGrid.Rows[0].Cells["WorkingSeriesTitle"].Value = _workingSeriesTitle.FullName;
        }

        public bool Save()
        {
            // With nothing changed there is nothing to write, so the call reports success and the
            // caller can close the form.
            if (!_dirty)
                return true;

            var hasWriteAccess = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            // In a read-only project Save reports success without writing, so OK and closing are
            // not blocked.
            if (!hasWriteAccess)
                return true;

            if (this.RequiredFieldsEmpty)
                return false;

            if (_isNew)
            {
                // A new title is added only when no existing title has the same key. A duplicate
                // key shows a message and keeps the form open.
                var existingProjectEntry = Project.SeriesTitles.FindKey(_workingSeriesTitle.Key);
                if (existingProjectEntry == null)
                {
                    ClonePool.Reset();
                    // The project receives a clone, so the object added differs from the working
                    // copy that this form keeps observing.
                    _originalSeriesTitle = _workingSeriesTitle.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
                    Project.SeriesTitles.Add(_originalSeriesTitle);

                    _isNew = false;
                    _dirty = false;

                    return true;
                }

                MessageBox.Show(this, Strings.DuplicateSeriesTitleInfoCancel, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            var other = Project.SeriesTitles.FindKey(_workingSeriesTitle.Key);
            // When the key is unused, or belongs to this same title, the working copy's content is
            // copied back into the original.
            if (other == null || other == _originalSeriesTitle)
            {
                _originalSeriesTitle.ReplaceContentByEditItem(_workingSeriesTitle, out bool dirty);
                _dirty = false;
                return true;
            }

            // When the key clashes with another title, a dialog offers two choices. Result 0 keeps
            // the form open for correction. Result 1 opens the list at the other title and merges
            // the original into it. Save returns false for both.
            int result = 0;
            var option1 = Strings.CorrectEntryOption;
            var option2 = string.Format(Strings.MergeSeriesTitleOption, other.FullName);
            using (var messageBox = new CitaviMessageBox(this))
            {
                messageBox.AddRadioButton(option1, true);
                messageBox.AddRadioButton(option2);
                messageBox.Description = string.Format(Strings.DuplicateSeriesTitleInfo, other.FullName);
                messageBox.Icon = MessageBoxIcon.Information;
                messageBox.ShowDialog(this);
                this.Refresh();
                result = messageBox.Result;
            }

            switch (result)
            {
                case 0:
                    return false;
                case 1:
                    ProjectShell.ShowSeriesTitleList(other);
                    other.Merge(_originalSeriesTitle);
                    return false;
                default:
                    return false;
            }
        }

        private void ShowEditorsEditor()
        {
            // When the editors box has focus, Validate commits the typed text before the persons
            // dialog opens. Otherwise the box is only selected.
            if (editorsEditor.Focused)
                editorsEditor.Validate();
            else
                editorsEditor.Select();

            ProjectShell.ShowPersonsDialog(this, _workingSeriesTitle);
        }

        protected override void UpdateGui()
        {
            try
            {
                okButton.Enabled = !RequiredFieldsEmpty;
                createdModifedInfoMenuButton.Enabled = OriginalSeriesTitle.IsBound;

                // Enter must insert a new line in the multiline notes box instead of pressing OK,
                // so the accept button is removed while that box is active.
                if (ActiveControl == notesEditor)
                    AcceptButton = null;
                else
                    AcceptButton = okButton;
            }
            catch (Exception exception)
            {
                // Any exception is tracked and swallowed, so the base update still runs.
                exception.Track();
            }

            base.UpdateGui();
        }

        protected override void UpdateToolbars()
        {
            // Delete and Merge stay disabled until the title is part of the project.
            toolbarsManager.Tools["DeleteSeriesTitle"].SharedProps.Enabled = !_isNew;
            toolbarsManager.Tools["Merge"].SharedProps.Enabled = !_isNew;

            base.UpdateToolbars();
        }
    }
}
