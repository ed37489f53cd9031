/*
 * Edits a single task in a dialog. The task is either a project task, a task on one reference, or
 * a template that is applied to several references at once. OnLoad clones the original task into a
 * working copy. The editors, radio buttons and commands write into that copy, and its
 * PropertyChanged handler marks the form dirty and syncs the editors back. Save adds a clone of
 * the copy to the project or reference, merges it into matching tasks of each batch reference, or
 * copies its content into the stored task. Collection observers close the form without prompting
 * when its task or reference disappears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ShellResources = ZenlaNia.Citavi.Shell.Properties.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public class TaskItemForm : ProjectShellForm, ICitaviEntityDataForm
	{
		#region -- Fields --

		/// <summary>
		/// Annotation that Save links to a newly added reference task; if it is not bound yet, Save
		/// first adds it to its location's annotations.
		/// </summary>
		private Annotation _annotation;
		/// <summary>
		/// Annotations that Save hides and links to _annotation; Save iterates this whenever
		/// _annotation is set, so the two are passed together.
		/// </summary>
		private IEnumerable<Annotation> _sourceAnnotations;
		/// <summary>
		/// Set in the constructor; while true, cancelledButton_Click clears the main form's preview
		/// selection.
		/// </summary>
		private bool _isAnySelected;
		/// <summary>
		/// Set by every working-copy property change. OnClosing reads it to decide whether to ask
		/// about saving, and it is cleared after a save or before the form closes itself.
		/// </summary>
		private bool _dirty;
        /// <summary>
        /// Blocks the importance handlers while radio buttons are set from code, so that loading a
        /// value does not write it back into the working copy.
        /// </summary>
        private bool _eventsSuspended;
        /// <summary>
        /// True while the task is not stored in the project or its reference. Save then adds
        /// instead of replacing content, and it runs even when nothing was edited.
        /// </summary>
        private bool _isNew;
        /// <summary>
        /// Task as stored. A save of a new non-batch task replaces it with a clone of the working
        /// copy.
        /// </summary>
        private TaskItem _originalTaskItem;
        /// <summary>
        /// Copy that the editors read and write; the project only sees its values once Save copies
        /// or adds them.
        /// </summary>
        private TaskItem _workingTaskItem;

        /// <summary>
        /// Non-null only in batch mode; each listed reference receives or merges the working task
        /// on save.
        /// </summary>
        private IList<Reference> _references;

        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;
        private TextEditor nameEditor;
        private System.Windows.Forms.Panel contentPanel;
        private TextEditor notesEditor;
        private ZenlaNia.Controls.Label nameLabel;
        private ZenlaNia.Controls.Label notesLabel;
        private ZenlaNia.Controls.Label dueDateLabel;
        private ZenlaNia.Controls.Label importanceLabel;
        private ZenlaNia.Controls.Label stateLabel;
        private CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.Label referenceLabel;
        private DateTimeEditor dueDateEditor;
        private ZenlaNia.Controls.Label titleLabel;
        private System.Windows.Forms.PictureBox importanceLowPictureBox;
        private System.Windows.Forms.PictureBox importanceMiddlePictureBox;
        private System.Windows.Forms.PictureBox importanceHighPictureBox;
        private ZenlaNia.Controls.RadioButton importanceLowRadioButton;
        private ZenlaNia.Controls.RadioButton importanceMiddleRadioButton;
        private ZenlaNia.Controls.RadioButton importanceHighRadioButton;
        private ZenlaNia.Controls.Label assignedToLabel;
        private ZenlaNia.Controls.Label createdLabel;
        private TextEditor assignedToEditor;
        private TextEditor createdEditor;
        private ZenlaNia.Controls.Label importanceLowLabel;
        private ZenlaNia.Controls.Label importanceMiddleLabel;
        private ZenlaNia.Controls.Label importanceHighLabel;
        private TaskStateEditor stateEditor;
        private System.Windows.Forms.Panel importanceOptionsPanel;
        /// <summary>
        /// Visible only for a stored reference task that is the source of a PdfTaskItem entity
        /// link; clicking it opens or creates that link.
        /// </summary>
        private MenuButton3 chainButton;
        private MenuButton3 createdModifedInfoMenuButton;

        #endregion

        #region Events

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only a writable project with unsaved edits prompts. During a system shutdown no
            // prompt appears and Save is not called.
            var readWrite = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (readWrite && _dirty && !FormBase.SystemShutdown)
            {
                // Yes saves and keeps the form open if Save returns false, for example on an empty
                // name or a rejected past date. No closes without saving, and Cancel keeps the
                // form open.
                switch (MessageBox.Show(this, Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        if (!Save())
                        {
                            e.Cancel = true;
                            // Tells the shell that its own close sequence must stop, because this
                            // form refused to close.
                            if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
                        }
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
                        break;
                }
            }

            base.OnClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // ClonePool is reset before the working copy is cloned. Save resets it again before
            // each batch clone.
            ClonePool.Reset();

            // A project task is cloned in the project's context and a reference task in its
            // reference's context; the editors change this copy until Save.
            _workingTaskItem =  _originalTaskItem.Reference == null ? _originalTaskItem.Clone(Project, CitaviEntityCloneOptions.CreateWorkingCopy) :
                                _originalTaskItem.Clone(_originalTaskItem.Reference, CitaviEntityCloneOptions.CreateWorkingCopy);

            ApplyScaling();
            dueDateEditor.DefaultText = Strings.NullDate;

            // A reference list means batch mode. Otherwise the original's reference chooses the
            // project-task or reference-task layout.
            if (_references == null)
            {
                if (_originalTaskItem.Reference == null) InitializeForProjectTask();
                else InitializeForReferenceTask();
            }
            else
            {
                // This also ran in the constructor. It only sets a flag, visibility, texts and
                // images, so running it twice gives the same state.
                InitializeForBatchAssignment();
            }
            // Reset fills the editors before the working-task observer is attached, so loading
            // values cannot set _dirty.
            Reset();

            ObserveOriginalTask(true);
            ObserveWorkingTask(true);

            base.OnLoad(e);

            // Add-ons are notified after the base load, once layout and editors are filled.
            foreach (var addOn in AddOns)
                addOn.OnHostingFormLoaded(this);
        }

        #endregion

        #region -- Constructors --

        /// <summary>
        /// Single-task entry point with no annotations to link.
        /// </summary>
        public TaskItemForm(TaskItem taskItem, ProjectShell projectShell) : this(taskItem, projectShell, null, null) { }

        /// <summary>
        /// Only stores the inputs; the working copy is created in OnLoad. The name and due-date
        /// editors are then made one pixel narrower than the designer layout.
        /// </summary>
        internal TaskItemForm(TaskItem taskItem, ProjectShell projectShell, Annotation annotation, IEnumerable<Annotation> sourceAnnotations) : base(projectShell)
        {
            _originalTaskItem = taskItem;
            _annotation = annotation;
            _sourceAnnotations = sourceAnnotations;
            _isAnySelected = true;

            InitializeComponent();
            nameEditor.Width -= 1;
            dueDateEditor.Width -= 1;
        }

        /// <summary>
        /// Batch constructor. The template task is built for the first reference, so the list must
        /// hold at least one item; an empty list fails at references[0].
        /// </summary>
        public TaskItemForm(ProjectShellForm dialogOwner, IList<Reference> references) : this(new TaskItem(references[0]), dialogOwner.ProjectShell)
        {
            _references = references;
            InitializeForBatchAssignment();
        }
		#endregion

		#region Properties

		/// <summary>
		/// Unscaled left edge of the editors, parsed from a resource string; Localize scales it and
		/// derives the label widths and editor widths from it.
		/// </summary>
		int EditorLeft => int.Parse(ShellResources.TaskItemFormTextEditorDefaultLeft);

        public TaskItem OriginalTaskItem
        {
            get { return _originalTaskItem; }
        }

        public TaskItem WorkingTaskItem
        {
            get { return _workingTaskItem; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The two read-only info fields take the scheme's read-only background before the base
        /// applies the rest of the scheme.
        /// </summary>
        protected override void ChangeColorScheme(ZenlaNia.Drawing.ColorScheme colorScheme)
        {
            assignedToEditor.BackColor = colorScheme.ReadOnly;
            createdEditor.BackColor = colorScheme.ReadOnly;
            base.ChangeColorScheme(colorScheme);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the handlers attached in OnLoad and the Initialize methods. It chooses
                // the collection by the same Reference test that OnLoad used.
                ObserveOriginalTask(false);
                ObserveWorkingTask(false);

                if (_originalTaskItem.Reference == null)
                {
                    ObserveProjectTasks(false);
                }
                else
                {
                    ObserveProjectReferences(false);
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps a task property to the control that displays it. Assignment properties share
        /// assignedToEditor and creation properties share createdEditor. A null property,
        /// EntityLinks and unlisted properties give null.
        /// </summary>
        public System.Windows.Forms.Control GetControlForProperty(TaskItemPropertyDescriptor property)
        {
            if (property == null) return null;

            switch (property.PropertyId)
            {
                case TaskItemPropertyId.AssignedTo:
                case TaskItemPropertyId.AssignedOn:
                    return assignedToEditor;
                case TaskItemPropertyId.Name:
                    return nameEditor;

                case TaskItemPropertyId.CreatedBy:
                case TaskItemPropertyId.CreatedOn:
                    return createdEditor;

                case TaskItemPropertyId.DueDate:
                    return dueDateEditor;

                case TaskItemPropertyId.EntityLinks:
                    return null;

                case TaskItemPropertyId.ModifiedBy:
                case TaskItemPropertyId.ModifiedOn:
                    return assignedToEditor;
                case TaskItemPropertyId.Notes:
                    return notesEditor;

                case TaskItemPropertyId.State:
                    return stateEditor;
                default:
                    return null;
            }
        }

        private void InitializeForBatchAssignment()
        {
            // Batch mode is always new and has no single stored task to link. The reference label
            // turns into plain text built from the format and the reference count; for example, 3
            // references pass 3 into the format.
            _isNew = true;
            chainButton.Hide();
            referenceLabel.Text = string.Format(ControlTexts.TaskItemForm_BatchAssignLabelText, _references.Count);
            referenceLabel.Style = LabelStyle.Normal;
            importanceHighPictureBox.Image = ShellResources.ReferenceTaskImportanceHigh;
            importanceMiddlePictureBox.Image = ShellResources.ReferenceTaskImportanceMiddle;
            importanceLowPictureBox.Image = ShellResources.ReferenceTaskImportanceLow;
        }

        private void InitializeForProjectTask()
        {
            // A project task counts as new until it is bound to the project.
            _isNew = !_originalTaskItem.IsBound;
            chainButton.Hide();
            referenceLabel.Hide();
            // Project tasks get no name suggestion list; Localize only fills one for reference
            // tasks.
            nameEditor.DropDownStyle = DropDownStyle.Normal;
            // The reference label is hidden, so every control below it moves up by the same scaled
            // amount. The notes editor grows by that amount, so its bottom edge stays where it
            // was.
            var y = Control2.ScaleY(20);
            nameLabel.Top -= y;
            nameEditor.Top -= y;
            assignedToLabel.Top -= y;
            assignedToEditor.Top -= y;
            dueDateLabel.Top -= y;
            dueDateEditor.Top -= y;
            importanceLabel.Top -= y;
            importanceOptionsPanel.Top -= y;
            notesLabel.Top -= y;
            notesEditor.Top -= y;
            notesEditor.Height += y;

            helpBox.SetCitaviHelpProvider_HelpContext(nameEditor, HelpContext.TaskProjectTask);

            // Only project tasks watch Project.Tasks, so that the form closes when this task is
            // removed from it.
            ObserveProjectTasks(true);

            importanceHighPictureBox.Image = ShellResources.ProjectTaskImportanceHigh;
            importanceMiddlePictureBox.Image = ShellResources.ProjectTaskImportanceMiddle;
            importanceLowPictureBox.Image = ShellResources.ProjectTaskImportanceLow;

            helpBox.ShowHelp(HelpContext.TaskProjectTask);

        }

        private void InitializeForReferenceTask()
        {
            // A reference task is new while its reference's task list does not contain it.
            _isNew = !_originalTaskItem.Reference.Tasks.Contains(_originalTaskItem);

            if (_isNew)
            {
                chainButton.Visible = false;
            }
            else
            {
                // The chain button shows only when the stored task is the source of an entity link
                // with the PdfTaskItem indication. originalTaskItem_PropertyChanged repeats this
                // test when links change.
                var result = Project.EntityLinks.Where(item => item.Source == _originalTaskItem && item.Indication.Equals("PdfTaskItem")).Any();
                chainButton.Visible = result;
            }

            referenceLabel.Text = _originalTaskItem.Reference.ToString();
            // Lets the label follow short-title changes and closes the form when the reference or
            // this task is removed.
            ObserveProjectReferences(true);

            helpBox.SetCitaviHelpProvider_HelpContext(nameEditor, HelpContext.TaskName);

            importanceHighPictureBox.Image = ShellResources.ReferenceTaskImportanceHigh;
            importanceMiddlePictureBox.Image = ShellResources.ReferenceTaskImportanceMiddle;
            importanceLowPictureBox.Image = ShellResources.ReferenceTaskImportanceLow;

            helpBox.ShowHelp(HelpContext.TaskName);
        } 

        public override void Localize()
        {
            // Without write rights, the cancel button reads Close and no name suggestions are
            // loaded.
            var readWrite = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            LocalizationSupport.LocalizeControls(this, assignedToLabel,
                                                       notesLabel, createdLabel, stateLabel, cancelledButton, okButton);
            if (!readWrite)
                cancelledButton.Text = ControlTexts.CloseButton;

            if (_workingTaskItem.Reference == null)
            {
                titleLabel.Text = ControlTexts.TaskItemForm_titleLabel_ProjectTask;
            }
            else
            {
                titleLabel.Text = ControlTexts.TaskItemForm_titleLabel_ReferenceTask;

                if (readWrite)
                {
                    //Adding the standard entries from the Resources to the allTasks list, if they are not already in the list
                    var allTasks = Project.AllTaskItems.Where(task => task.Reference != null).Select(task => task.Name);
                    // Each KnownTaskName value contributes its enum name as a standard suggestion.
                    var standardTasks = Enum.GetValues(typeof(KnownTaskName)).Cast<KnownTaskName>().Select(knownTaskName => knownTaskName.GetEnumName());
                    // The names of all reference tasks are merged with the standard names.
                    // Duplicates are removed by default string equality and the result is sorted,
                    // so a name that appears in both lists shows once.
                    var comboEntries = allTasks.Concat(standardTasks).Distinct().OrderBy(name => name);
                    this.nameEditor.ListItems = comboEntries.ToList();
                }
            }

            nameEditor.Text = _workingTaskItem.Name;
            dueDateEditor.DefaultText = Strings.NullDate;
            stateEditor.Localize();

            // editorsLeft, two units left of the editor edge, becomes each label's width, so
            // labels end just before the editors. editorsWidth fills the rest of the content
            // panel. Example: if scaling leaves values unchanged, EditorLeft 130 and client width
            // 414 give labels 128 wide and editors at 130 that are 284 wide.
            var editorsLeft = Control2.ScaleX(EditorLeft - 2);
            var editorLeft = Control2.ScaleX(EditorLeft);
            var editorsWidth = contentPanel.ClientRectangle.Width - editorLeft;

            nameLabel.Width = editorsLeft;
            nameEditor.Left = editorLeft;
            nameEditor.Width = editorsWidth;

            nameLabel.Text = ControlTexts.TaskItemForm_nameLabel;
            dueDateLabel.Width = editorsLeft;

            dueDateLabel.Text = ControlTexts.TaskItemForm_dueDateLabel;
            dueDateEditor.Left = editorLeft;
            dueDateEditor.Width = editorsWidth;

            importanceLabel.Width = editorsLeft;
            importanceOptionsPanel.Left = editorLeft;
            importanceOptionsPanel.Width = editorsWidth;
            importanceLabel.Text = ControlTexts.TaskItemForm_importanceLabel;
            importanceHighLabel.Text = ControlTexts.TaskItemForm_importanceHighLabel;
            importanceMiddleLabel.Text = ControlTexts.TaskItemForm_importanceMiddleLabel;
            importanceLowLabel.Text = ControlTexts.TaskItemForm_importanceLowLabel;

            notesLabel.Width = editorsLeft;
            notesEditor.Left = editorLeft;
            notesEditor.Width = editorsWidth;

            createdLabel.Width = editorsLeft;
            createdEditor.Left = editorLeft;
            createdEditor.Width = editorsWidth;
            createdLabel.Text = ControlTexts.TaskItemForm_createdLabel;

            assignedToLabel.Width = editorsLeft;
            assignedToEditor.Left = editorLeft;
            assignedToEditor.Width = editorsWidth;
            assignedToLabel.Text = ControlTexts.TaskItemForm_assignedToLabel;

            stateLabel.Width = editorsLeft;
            stateEditor.Left = editorLeft;
            stateEditor.Width = editorsWidth;
            stateLabel.Text = ControlTexts.TaskItemForm_stateLabel;

            // Runs after this form's own texts and layout are set.
            base.Localize();
        }

        private void ObserveProjectReferences(bool start)
        {
            // Does nothing without a project or reference collection, so start and stop can be
            // called without checks.
            if (Project == null || Project.References == null) return;
            if (start)
                Project.References.CollectionChanged += projectReferences_CollectionChanged;
            else
                Project.References.CollectionChanged -= projectReferences_CollectionChanged;
        }

        private void ObserveProjectTasks(bool start)
        {
            // Same guard as ObserveProjectReferences, but for the project's task collection.
            if (Project == null || Project.Tasks == null) return;
            if (start)
                Project.Tasks.CollectionChanged += projectTasks_CollectionChanged;
            else
                Project.Tasks.CollectionChanged -= projectTasks_CollectionChanged;
        }

        private void ObserveOriginalTask(bool start)
        {
            // Attaches or detaches the state and entity-link watcher on the stored task.
            if (_originalTaskItem == null) return;
            if (start)
                _originalTaskItem.PropertyChanged += originalTaskItem_PropertyChanged;
            else
                _originalTaskItem.PropertyChanged -= originalTaskItem_PropertyChanged;
        }

        private void ObserveWorkingTask(bool start)
        {
            // Attaches or detaches the handler that sets _dirty and syncs the editors.
            if (_workingTaskItem == null) return;
            if (start)
                _workingTaskItem.PropertyChanged += workingTask_PropertyChanged;
            else
                _workingTaskItem.PropertyChanged -= workingTask_PropertyChanged;
        }

        private void Reset()
        {
            try
            {
                // The finally block lifts the suspension even if one of the steps throws.
                _eventsSuspended = true;

                var readWrite = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

                // Read-only projects lock every editor, disable importance and state, and hide OK,
                // so closing is the only action left.
                if (!readWrite)
                {
                    assignedToEditor.DropDownStyle = DropDownStyle.Normal;
                    assignedToEditor.ReadOnly = true;
                    assignedToLabel.Style = LabelStyle.Normal;

                    nameEditor.DropDownStyle = DropDownStyle.Normal;
                    nameEditor.ReadOnly = true;
                    dueDateEditor.DropDownStyle = DropDownStyle.Normal;
                    dueDateEditor.ReadOnly = true;

                    importanceHighRadioButton.Enabled = false;
                    importanceMiddleRadioButton.Enabled = false;
                    importanceLowRadioButton.Enabled = false;

                    notesEditor.ReadOnly = true;
                    stateEditor.Enabled = false;
                    okButton.Visible = false;
                }
                else
                {
                    // Only writable projects get the date-picker icon.
                    dueDateEditor.DropDownIcon = ShellResources.InsertDate.ScaleBitmap();
                }

                // In batch mode the label keeps the count text from InitializeForBatchAssignment.
                if (_references == null && _workingTaskItem.Reference != null)
                {
                    referenceLabel.Text = _workingTaskItem.Reference.ToString();
                }
                nameEditor.Text = _workingTaskItem.Name;
                dueDateEditor.SelectedDateTime = _workingTaskItem.DueDate;

                // Low and High check their own buttons; any other value, including Middle, checks
                // Middle.
                switch (_workingTaskItem.Importance)
                {
                    case TaskImportance.Low:
                        importanceLowRadioButton.Checked = true;
                        break;
                    case TaskImportance.High:
                        importanceHighRadioButton.Checked = true;
                        break;
                    default:
                        importanceMiddleRadioButton.Checked = true;
                        break;
                }

                notesEditor.Text = _workingTaskItem.Notes;

                createdEditor.Text = _workingTaskItem.GetCreationText();
                assignedToEditor.Text = _workingTaskItem.GetAssignedText();

                stateEditor.TaskItem = _workingTaskItem;
            }
            finally
            {
                _eventsSuspended = false;
            }
        }

        public bool Save()
        {
            // An unchanged stored task counts as saved. A new task is saved even if untouched, so
            // the name check below still applies to it.
            if (!_dirty && !_isNew) return true;

            var readWrite = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            // Read-only projects report success without writing, so closing can go on.
            if (!readWrite) return true;

            if (String.IsNullOrEmpty(_workingTaskItem.Name))
            {
                MessageBox.Show(this, Strings.EnterTaskName, ProductName, MessageBoxButtons.OK);
                // Returning false keeps the form open in both OnClosing and okButton_Click.
                return false;
            }

            // Only a due date that is set and differs from the stored one is checked. A date
            // before today needs confirmation, and Cancel aborts the save. An unchanged past date
            // passes silently.
            if (_workingTaskItem.DueDate != null && _workingTaskItem.DueDate != _originalTaskItem.DueDate)
            {
                if (_workingTaskItem.DueDate < DateTime.Today &&
                    MessageBox.Show(
                        this, Strings.DateIsPast, ProductName, MessageBoxButtons.OKCancel
                    ) == DialogResult.Cancel
                ) return false;
            }

            if (_isNew)
            {
                if (_references == null )
                {
                    // _isNew is cleared and the original replaced by a clone before it is added. A
                    // later Save from this form therefore replaces content instead of adding the
                    // task again.
                    _isNew = false;
                    _originalTaskItem = _workingTaskItem.Clone();
                    if (_workingTaskItem.Reference == null) Project.Tasks.Add(_originalTaskItem);
                    else
                    {
                        _originalTaskItem.Reference.Tasks.Add(_originalTaskItem);
                        if (_annotation != null)
                        {
                            // An unbound annotation is first added to its location, so that the
                            // links below point at a stored annotation.
                            if (!_annotation.IsBound) _annotation.Location.Annotations.Add(_annotation);
                            var link = new EntityLink(Project) { Source = _originalTaskItem, Target = _annotation, Indication = "PdfTaskItem" };

                            // Each source annotation is hidden and linked to the new annotation
                            // with the SourceAnnotLink indication.
                            foreach (var annot in _sourceAnnotations)
                            {
                                annot.Visible = false;
                                Project.EntityLinks.Add(annot, _annotation, "SourceAnnotLink");
                            }

                            // The PdfTaskItem link from the task to the annotation is added after
                            // the source links. The PDF view then moves to it when a shell exists.
                            Project.EntityLinks.Add(link);

                            if(ProjectShell != null)
                            {
                                ProjectShell.PrimaryMainForm.PreviewControl.PdfViewControl.GoToLink(link);
                            }
                        }
                    }
                }
                else
                {
                    // Per reference, a task whose name matches is updated; otherwise a fresh clone
                    // bound to that reference is added.
                    foreach (var reference in _references)
                    {
                        // Each reference's clone is made right after a ClonePool reset.
                        ClonePool.Reset();
                        // Both names pass through GetUniformTaskNameFromNameLocalized before an
                        // ordinal Equals. If several tasks match, only the first one is updated.
                        var foundTask = reference.Tasks.Where(task => TaskItem.GetUniformTaskNameFromNameLocalized(task.Name).Equals(TaskItem.GetUniformTaskNameFromNameLocalized(_workingTaskItem.Name))).FirstOrDefault();
                        if (foundTask == null)
                        {
                            reference.Tasks.Add(_workingTaskItem.Clone(reference));
                        }
                        else
                        {

                            //Transfer values from _workingTaskItem to foundTask
                            foundTask.DueDate = _workingTaskItem.DueDate;
                            foundTask.Importance = _workingTaskItem.Importance;
                            foundTask.AssignedTo = _workingTaskItem.AssignedTo;
                            foundTask.AssignedOn = _workingTaskItem.AssignedOn;

                            //Notes should be combined from two tasks seperated by two empty lines
                            if (!string.IsNullOrWhiteSpace(_workingTaskItem.Notes))
                            {
                                // Example: old notes "A" and new notes "B" become "A", CRLF, CRLF,
                                // "B". Whitespace-only old notes are simply replaced.
                                if (string.IsNullOrWhiteSpace(foundTask.Notes))
                                {
                                    foundTask.Notes = _workingTaskItem.Notes;
                                }
                                else
                                {
                                    foundTask.Notes = foundTask.Notes + "\r\n\r\n" + _workingTaskItem.Notes;
                                }
                            }
                            
                            // The found task keeps its name and creation data; only due date,
                            // importance, assignment, notes and state change.
                            foundTask.State = _workingTaskItem.State;
                        }
                    }
                }
            }
            else
            {
                // A stored task takes over the working copy's content; the out value is discarded.
                _originalTaskItem.ReplaceContentByEditItem(_workingTaskItem, out var _);
            }

            _dirty = false;
            return true;
        }

        protected override void UpdateGui()
        {
            try
            {
                // The created/modified info needs a stored task. While the notes editor has focus,
                // AcceptButton is cleared so Enter stays in the notes and does not press OK.
                createdModifedInfoMenuButton.Enabled = OriginalTaskItem.IsBound;
                AcceptButton = ActiveControl == notesEditor ? null : okButton;
            }
            catch (Exception ex)
            {
                // Failures in these two steps go to telemetry instead of being thrown.
                Telemetry.TrackException(ex);
            }

            base.UpdateGui();
        }

        #endregion

        #region Event Handling

        #region -- ProjectShellForm Overrides --

        /// <summary>
        /// The importance keys set the working copy, whose handler then updates the radio buttons.
        /// Any other key is passed to HandlePerformCommandException with no exception. The base
        /// command handling runs in both cases.
        /// </summary>
        protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "High":
                        _workingTaskItem.Importance = TaskImportance.High;
                        break;
                    case "Low":
                        _workingTaskItem.Importance = TaskImportance.Low;
                        break;
                    case "Middle":
                        _workingTaskItem.Importance = TaskImportance.Middle;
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

        #endregion

        #region -- Control Events --

        private void assignedToLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog gets the working copy; after OK the assignment text is read from it
            // again.
            using (var dialog = new AssignTaskDialog(this, _workingTaskItem))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                assignedToEditor.Text = _workingTaskItem.GetAssignedText();
            }
        }

        private void cancelledButton_Click(object sender, EventArgs e)
        {
            if (_isAnySelected)
            {
                var mainForm = ProjectShell.PrimaryMainForm;
                mainForm?.PreviewControl.ClearSelection();
            }

            // Clearing _dirty before Close skips the save prompt in OnClosing, so working-copy
            // edits are dropped.
            _dirty = false;
            Close();
        }

        /// <summary>
        /// Works on the stored task, because the link belongs to it. The previous cursor comes back
        /// in finally even if the link call throws.
        /// </summary>
        private async void chainButton_Click(object sender, EventArgs e)
        {
            var cursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                var mainForm = ProjectShell.PrimaryMainForm;
                await mainForm.CreateOrShowPdfLinkAsync(_originalTaskItem, "PdfTaskItem", false);
            }
            finally
            {
                Cursor = cursor;
            }
        }

        /// <summary>
        /// Shows context help for the control that got focus; controls not listed keep the current
        /// help text.
        /// </summary>
        private void Control_Enter(object sender, EventArgs e)
        {
            if (HelpBox == null) return;

            if (sender == dueDateEditor) 
                HelpBox.ShowHelp(HelpContext.TaskDueDate);
            else if (sender == nameEditor) 
                HelpBox.ShowHelp(HelpContext.TaskName);
			else if (sender == importanceHighRadioButton || sender == importanceMiddleRadioButton || sender == importanceLowRadioButton)
				HelpBox.ShowHelp(HelpContext.TaskImportance);
			else if (sender == notesEditor)
				HelpBox.ShowHelp(HelpContext.TaskNotes);
			else if (sender == stateEditor)
				HelpBox.ShowHelp(HelpContext.TaskState);
		}

		private void createdModifedInfoMenuButton_Click(object sender, EventArgs e)
        {
            ProjectShell.ShowCreatedByModifedByForm(this, OriginalTaskItem);
        }

		/// <summary>
		/// Writes only for the button that became checked and only when not suspended. The event of
		/// the button being unchecked returns early.
		/// </summary>
		private void importanceRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended) return;
			var button = sender as ZenlaNia.Controls.RadioButton;
			if (!button.Checked) return;
			if (sender == importanceHighRadioButton)
			{
				_workingTaskItem.Importance = TaskImportance.High;
			}
			else if (sender == importanceLowRadioButton)
			{
				_workingTaskItem.Importance = TaskImportance.Low;
			}
			else if (sender == importanceMiddleRadioButton)
			{
				_workingTaskItem.Importance = TaskImportance.Middle;
			}
		}

		/// <summary>
		/// The picture and the label act like the radio button, but only in writable projects. The
		/// working-task handler then checks the matching radio button.
		/// </summary>
		private void importanceHighPictureBoxOrLabel_Clicked(object sender, EventArgs e)
		{
			if (_eventsSuspended || Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;
			_workingTaskItem.Importance = TaskImportance.High;
		}

		private void importanceMiddlePictureBoxOrLabel_Clicked(object sender, EventArgs e)
		{
			if (_eventsSuspended || Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;
			_workingTaskItem.Importance = TaskImportance.Middle;
		}

		private void importanceLowPictureBoxOrLabel_Clicked(object sender, EventArgs e)
		{
			if (_eventsSuspended || Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;
			_workingTaskItem.Importance = TaskImportance.Low;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// The form stays open when Save returns false.
			if (Save()) Close();
		}

        #endregion

        #region -- Event Handling for Citavi Entities --

        private void originalTaskItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var task = sender as TaskItem;
            if (task == null) return;
            var propertyChangedEventArgs = e as CitaviPropertyChangedEventArgs;
            var property = propertyChangedEventArgs?.PropertyDescriptor as TaskItemPropertyDescriptor;

            // A reset or a state change of the stored task is copied into the working copy. That
            // copy's handler then sets _dirty.
            if (propertyChangedEventArgs?.IsReset == true || property == TaskItemPropertyDescriptor.State)
            {
                _workingTaskItem.State = _originalTaskItem.State;
            }
            else if (propertyChangedEventArgs?.IsReset == true || property == TaskItemPropertyDescriptor.EntityLinks)
            {
                var isReadWriteRights = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

                if (isReadWriteRights && !_isNew && _originalTaskItem.Reference != null)
                {
                    var result = Project.EntityLinks.Where(item => item.Source == _originalTaskItem && item.Indication.Equals("PdfTaskItem")).Any();

                    chainButton.Visible = result;
                }
                else
                {
                    chainButton.Visible = false;
                }
            }
        }

        /// <summary>
        /// Closes the form without prompting when the reference is removed or no longer holds this
        /// task, and refreshes the label on short-title changes; any exception goes to telemetry.
        /// </summary>
        private void projectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
        {
            try
            {
                if (_originalTaskItem == null) return;
                var reference = _originalTaskItem.Reference;

                switch (e.ChangeType)
                {
                    // After a clear, the form stays open only if the reference is still in the
                    // project and still holds the task.
                    case CollectionChangeType.Clear:
                        referenceLabel.Text = reference.ToString();

                        if (!Project.References.Contains(reference) || !reference.Tasks.Contains(_originalTaskItem))
                        {
                            _dirty = false;
                            Close();
                        }

                        break;

                    case CollectionChangeType.Changed:
                        if (!e.HasRecords) return;
                        // Only records for this task's reference matter, and records without a
                        // trigger property are skipped.
                        var records = e.Records.Where(rec => rec.Item == reference);
                        foreach (var record in records)
                        {
                            if (record.Trigger == null || record.Trigger.Property == null) continue;

                            if (record.Trigger.Property == ReferencePropertyDescriptor.ShortTitle)
                            {
                                referenceLabel.Text = reference.ToString();
                            }
                            else if (record.Trigger.Property == ReferencePropertyDescriptor.Tasks)
                            {
                                // A new task is not in the list yet, so its absence does not close
                                // the form.
                                if (!_isNew && !reference.Tasks.Contains(_originalTaskItem))
                                {
                                    _dirty = false;
                                    Close();
                                }
                            }
                        }
                        break;

                    case CollectionChangeType.Remove:
                        if (!e.HasRecords) return;
                        if (e.Records.Any(record => record.Item == reference))
                        {
                            _dirty = false;
                            Close();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// Only a recorded removal of this very task closes the form; other change types are
        /// ignored.
        /// </summary>
        private void projectTasks_CollectionChanged(object sender, CollectionChangedEventArgs<TaskItem> e)
        {
            switch (e.ChangeType)
            {
                case CollectionChangeType.Remove:
                    if (e.HasRecords && e.Records.Any(record => record.Item == _originalTaskItem))
                    {
                        _dirty = false;
                        Close();
                    }
                    break;
            }
        }

        private void referenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Makes the main form show this task's reference in the reference editor and brings it
            // to the front. titleLabel's link click uses this handler too.
            if (_originalTaskItem.Reference == null) return;

            try
            {
                Cursor = Cursors.WaitCursor;
                ProjectShell.PrimaryMainForm.ActiveReference = _originalTaskItem.Reference;
                ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
                Program.ActivateForm(ProjectShell.PrimaryMainForm);
            }
            finally
            {
                // Resets to the default cursor, not to the one in place before the click.
                Cursor = Cursors.Default;
            }
        }

        #endregion

        #region -- Editor Events --

        private void dueDateEditor_AutoCompleted(object sender, EventArgs e)
        {
            // A picked or autocompleted date goes straight into the working copy without waiting
            // for validation.
            _workingTaskItem.DueDate = dueDateEditor.SelectedDateTime;
        }

        private void dueDateEditor_Validating(object sender, CancelEventArgs e)
        {
            // A SelectedDateTime of DateTime.MinValue is treated as unparsable text. The message
            // shows the typed text, and cancelling validation keeps focus in the editor.
            // cancelledButton does not cause validation, so cancelling still works.
            if (dueDateEditor.SelectedDateTime == DateTime.MinValue)
            {              
                MessageBox.Show(this, string.Format(Strings.InvalidDate, dueDateEditor.Text), ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
            else
            {
                _workingTaskItem.DueDate = dueDateEditor.SelectedDateTime;
            }
        }

        private void nameEditor_Validating(object sender, CancelEventArgs e)
        {
            // Only a real change, by ordinal comparison, is written, so just leaving the field
            // does not set _dirty.
            if (string.CompareOrdinal(_workingTaskItem.Name, nameEditor.Text) != 0)
            {
                _workingTaskItem.Name = nameEditor.Text;
            }
        }

        private void notesEditor_Validating(object sender, CancelEventArgs e)
        {
            // Same rule for notes: unchanged text is not written, so _dirty stays unset.
            if (_workingTaskItem.Notes != notesEditor.Text)
                _workingTaskItem.Notes = notesEditor.Text;
        }

        private void workingTask_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var task = sender as TaskItem;
            if (task == null) return;

            var propertyChangedEventArgs = e as CitaviPropertyChangedEventArgs;
            var property = propertyChangedEventArgs?.PropertyDescriptor as TaskItemPropertyDescriptor;
            // Every change sets _dirty, even one that only echoes text the user typed.
            _dirty = true;

            // A reset reloads every editor and the caption, then stops.
            if ((propertyChangedEventArgs?.IsReset == true))
            {
                Reset();
                LocalizeFormText();
                return;
            }

            if (property == null) return;

            if (property == TaskItemPropertyDescriptor.Name)
            {
                // The text is replaced only when it differs, so a change that came from the editor
                // itself is not written back.
                if (string.CompareOrdinal(nameEditor.Text, _workingTaskItem.Name) != 0)
                {
                    nameEditor.Text = _workingTaskItem.Name;
                    LocalizeFormText();
                }
            }
            else if (property == TaskItemPropertyDescriptor.DueDate)
            {
                dueDateEditor.SelectedDateTime = _workingTaskItem.DueDate;
            }
            else if (property == TaskItemPropertyDescriptor.Importance)
            {
                try
                {
                    // Suspension stops the radio handler from writing the same importance back.
                    // Here any value other than High or Middle checks Low.
                    _eventsSuspended = true;

                    switch (_workingTaskItem.Importance)
                    {
                        case TaskImportance.High:
                            importanceHighRadioButton.Checked = true;
                            break;
                        case TaskImportance.Middle:
                            importanceMiddleRadioButton.Checked = true;
                            break;
                        default:
                            importanceLowRadioButton.Checked = true;
                            break;
                    }
                }
                finally
                {
                    _eventsSuspended = false;
                }
            }
            else if (property == TaskItemPropertyDescriptor.Notes)
            {
                // Compares with the current culture before replacing the notes text.
                if (StringComparer.CurrentCulture.Compare(notesEditor.Text, _workingTaskItem.Notes) != 0)
                {
                    notesEditor.Text = _workingTaskItem.Notes;
                }
            }
            else if (property == TaskItemPropertyDescriptor.CreatedBy || property == TaskItemPropertyDescriptor.CreatedOn)
            {
                createdEditor.Text = _workingTaskItem.GetCreationText();
            }

            // For every non-reset change, the assignment text and the caption are refreshed.
            assignedToEditor.Text = _workingTaskItem.GetAssignedText();
            LocalizeFormText();
        }
        #endregion
        #endregion

        /// <summary>
        /// Tells add-ons which hosting form they are attached to.
        /// </summary>
        protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.TaskItemForm;

        /// <summary>
        /// The data-form interface exposes both task copies and no single focused property.
        /// </summary>
        ICitaviEntity ICitaviEntityDataForm.OriginalEntity
        {
			get { return _originalTaskItem; } }
        ICitaviEntity ICitaviEntityDataForm.WorkingEntity {
			get { return _workingTaskItem; } }
        ICitaviPropertyDescriptor ICitaviEntityDataForm.Property {
			get { return null; } }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls and wires their events. Label and button texts set here are replaced
        /// at run time by Localize, and the picture-box images are set by the Initialize methods.
        /// </summary>
        private void InitializeComponent()
        {
            this.contentPanel = new System.Windows.Forms.Panel();
            this.createdModifedInfoMenuButton = new MenuButton3();
            this.chainButton = new MenuButton3();
            this.importanceOptionsPanel = new System.Windows.Forms.Panel();
            this.importanceHighLabel = new ZenlaNia.Controls.Label();
            this.importanceMiddleLabel = new ZenlaNia.Controls.Label();
            this.importanceLowPictureBox = new System.Windows.Forms.PictureBox();
            this.importanceLowLabel = new ZenlaNia.Controls.Label();
            this.importanceMiddlePictureBox = new System.Windows.Forms.PictureBox();
            this.importanceHighRadioButton = new ZenlaNia.Controls.RadioButton();
            this.importanceHighPictureBox = new System.Windows.Forms.PictureBox();
            this.importanceMiddleRadioButton = new ZenlaNia.Controls.RadioButton();
            this.importanceLowRadioButton = new ZenlaNia.Controls.RadioButton();
            this.stateEditor = new TaskStateEditor();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.okButton = new ZenlaNia.Controls.Button();
            this.stateLabel = new ZenlaNia.Controls.Label();
            this.assignedToLabel = new ZenlaNia.Controls.Label();
            this.createdLabel = new ZenlaNia.Controls.Label();
            this.nameLabel = new ZenlaNia.Controls.Label();
            this.dueDateEditor = new DateTimeEditor();
            this.assignedToEditor = new TextEditor();
            this.createdEditor = new TextEditor();
            this.nameEditor = new TextEditor();
            this.notesLabel = new ZenlaNia.Controls.Label();
            this.notesEditor = new TextEditor();
            this.dueDateLabel = new ZenlaNia.Controls.Label();
            this.importanceLabel = new ZenlaNia.Controls.Label();
            this.referenceLabel = new ZenlaNia.Controls.Label();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.helpBox = new CitaviHelpBox();
            this.contentPanel.SuspendLayout();
            this.importanceOptionsPanel.SuspendLayout();
            ((ISupportInitialize)(this.importanceLowPictureBox)).BeginInit();
            ((ISupportInitialize)(this.importanceMiddlePictureBox)).BeginInit();
            ((ISupportInitialize)(this.importanceHighPictureBox)).BeginInit();
            this.paddingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.createdModifedInfoMenuButton);
            this.contentPanel.Controls.Add(this.chainButton);
            this.contentPanel.Controls.Add(this.importanceOptionsPanel);
            this.contentPanel.Controls.Add(this.stateEditor);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.stateLabel);
            this.contentPanel.Controls.Add(this.assignedToLabel);
            this.contentPanel.Controls.Add(this.createdLabel);
            this.contentPanel.Controls.Add(this.nameLabel);
            this.contentPanel.Controls.Add(this.dueDateEditor);
            this.contentPanel.Controls.Add(this.assignedToEditor);
            this.contentPanel.Controls.Add(this.createdEditor);
            this.contentPanel.Controls.Add(this.nameEditor);
            this.contentPanel.Controls.Add(this.notesLabel);
            this.contentPanel.Controls.Add(this.notesEditor);
            this.contentPanel.Controls.Add(this.dueDateLabel);
            this.contentPanel.Controls.Add(this.importanceLabel);
            this.contentPanel.Controls.Add(this.referenceLabel);
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new Padding(20, 20, 20, 10);
            this.contentPanel.Size = new System.Drawing.Size(414, 384);
            this.contentPanel.TabIndex = 0;
            // 
            // createdModifedInfoMenuButton
            // 
            this.createdModifedInfoMenuButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.createdModifedInfoMenuButton.FlatAppearance.BorderSize = 0;
            this.createdModifedInfoMenuButton.Image = ShellResources.CreatedModifiedInfo;
            this.createdModifedInfoMenuButton.Location = new System.Drawing.Point(0, 360);
            this.createdModifedInfoMenuButton.Name = "createdModifedInfoMenuButton";
            this.createdModifedInfoMenuButton.Padding = new Padding(0, 0, 2, 1);
            this.createdModifedInfoMenuButton.Size = new System.Drawing.Size(24, 24);
            this.createdModifedInfoMenuButton.TabIndex = 21;
            this.createdModifedInfoMenuButton.UseVisualStyleBackColor = true;
            this.createdModifedInfoMenuButton.Click += new EventHandler(this.createdModifedInfoMenuButton_Click);
            // 
            // chainButton
            // 
            this.chainButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chainButton.CausesValidation = false;
            this.chainButton.Image = ShellResources.Chain;
            this.chainButton.Location = new System.Drawing.Point(390, 23);
            this.chainButton.Name = "chainButton";
            this.chainButton.Size = new System.Drawing.Size(24, 24);
            this.chainButton.TabIndex = 24;
            this.chainButton.Visible = false;
            this.chainButton.Click += new EventHandler(this.chainButton_Click);
            // 
            // importanceOptionsPanel
            // 
            this.importanceOptionsPanel.Controls.Add(this.importanceHighLabel);
            this.importanceOptionsPanel.Controls.Add(this.importanceMiddleLabel);
            this.importanceOptionsPanel.Controls.Add(this.importanceLowPictureBox);
            this.importanceOptionsPanel.Controls.Add(this.importanceLowLabel);
            this.importanceOptionsPanel.Controls.Add(this.importanceMiddlePictureBox);
            this.importanceOptionsPanel.Controls.Add(this.importanceHighRadioButton);
            this.importanceOptionsPanel.Controls.Add(this.importanceHighPictureBox);
            this.importanceOptionsPanel.Controls.Add(this.importanceMiddleRadioButton);
            this.importanceOptionsPanel.Controls.Add(this.importanceLowRadioButton);
            this.importanceOptionsPanel.Location = new System.Drawing.Point(130, 140);
            this.importanceOptionsPanel.Name = "importanceOptionsPanel";
            this.importanceOptionsPanel.Size = new System.Drawing.Size(284, 74);
            this.importanceOptionsPanel.TabIndex = 23;
            // 
            // importanceHighLabel
            // 
            this.importanceHighLabel.ForeColor = System.Drawing.Color.Black;
            this.importanceHighLabel.Location = new System.Drawing.Point(40, 0);
            this.importanceHighLabel.Margin = new Padding(0);
            this.importanceHighLabel.Name = "importanceHighLabel";
            this.importanceHighLabel.Size = new System.Drawing.Size(36, 15);
            this.importanceHighLabel.TabIndex = 6;
            this.importanceHighLabel.Text = "Hoch";
            this.importanceHighLabel.Click += new EventHandler(this.importanceHighPictureBoxOrLabel_Clicked);
            // 
            // importanceMiddleLabel
            // 
            this.importanceMiddleLabel.ForeColor = System.Drawing.Color.Black;
            this.importanceMiddleLabel.Location = new System.Drawing.Point(40, 22);
            this.importanceMiddleLabel.Margin = new Padding(0);
            this.importanceMiddleLabel.Name = "importanceMiddleLabel";
            this.importanceMiddleLabel.Size = new System.Drawing.Size(38, 15);
            this.importanceMiddleLabel.TabIndex = 8;
            this.importanceMiddleLabel.Text = "Mittel";
            this.importanceMiddleLabel.Click += new EventHandler(this.importanceMiddlePictureBoxOrLabel_Clicked);
            // 
            // importanceLowPictureBox
            // 
            this.importanceLowPictureBox.Location = new System.Drawing.Point(17, 43);
            this.importanceLowPictureBox.Name = "importanceLowPictureBox";
            this.importanceLowPictureBox.Size = new System.Drawing.Size(16, 16);
            this.importanceLowPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.importanceLowPictureBox.TabIndex = 14;
            this.importanceLowPictureBox.TabStop = false;
            this.importanceLowPictureBox.Click += new EventHandler(this.importanceLowPictureBoxOrLabel_Clicked);
            // 
            // importanceLowLabel
            // 
            this.importanceLowLabel.ForeColor = System.Drawing.Color.Black;
            this.importanceLowLabel.Location = new System.Drawing.Point(40, 44);
            this.importanceLowLabel.Margin = new Padding(0);
            this.importanceLowLabel.Name = "importanceLowLabel";
            this.importanceLowLabel.Size = new System.Drawing.Size(42, 15);
            this.importanceLowLabel.TabIndex = 10;
            this.importanceLowLabel.Text = "Gering";
            this.importanceLowLabel.Click += new EventHandler(this.importanceLowPictureBoxOrLabel_Clicked);
            // 
            // importanceMiddlePictureBox
            // 
            this.importanceMiddlePictureBox.Location = new System.Drawing.Point(17, 21);
            this.importanceMiddlePictureBox.Name = "importanceMiddlePictureBox";
            this.importanceMiddlePictureBox.Size = new System.Drawing.Size(16, 16);
            this.importanceMiddlePictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.importanceMiddlePictureBox.TabIndex = 14;
            this.importanceMiddlePictureBox.TabStop = false;
            this.importanceMiddlePictureBox.Click += new EventHandler(this.importanceMiddlePictureBoxOrLabel_Clicked);
            // 
            // importanceHighRadioButton
            // 
            this.importanceHighRadioButton.AutoSize = true;
            this.importanceHighRadioButton.Location = new System.Drawing.Point(0, 0);
            this.importanceHighRadioButton.Name = "importanceHighRadioButton";
            this.importanceHighRadioButton.Size = new System.Drawing.Size(14, 13);
            this.importanceHighRadioButton.TabIndex = 5;
            this.importanceHighRadioButton.TabStop = true;
            this.importanceHighRadioButton.UseVisualStyleBackColor = true;
            this.importanceHighRadioButton.CheckedChanged += new EventHandler(this.importanceRadioButton_CheckedChanged);
            this.importanceHighRadioButton.Enter += new EventHandler(this.Control_Enter);
            // 
            // importanceHighPictureBox
            // 
            this.importanceHighPictureBox.Location = new System.Drawing.Point(17, -1);
            this.importanceHighPictureBox.Name = "importanceHighPictureBox";
            this.importanceHighPictureBox.Size = new System.Drawing.Size(16, 16);
            this.importanceHighPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.importanceHighPictureBox.TabIndex = 14;
            this.importanceHighPictureBox.TabStop = false;
            this.importanceHighPictureBox.Click += new EventHandler(this.importanceHighPictureBoxOrLabel_Clicked);
            // 
            // importanceMiddleRadioButton
            // 
            this.importanceMiddleRadioButton.AutoSize = true;
            this.importanceMiddleRadioButton.Location = new System.Drawing.Point(0, 22);
            this.importanceMiddleRadioButton.Name = "importanceMiddleRadioButton";
            this.importanceMiddleRadioButton.Size = new System.Drawing.Size(14, 13);
            this.importanceMiddleRadioButton.TabIndex = 7;
            this.importanceMiddleRadioButton.TabStop = true;
            this.importanceMiddleRadioButton.UseVisualStyleBackColor = true;
            this.importanceMiddleRadioButton.CheckedChanged += new EventHandler(this.importanceRadioButton_CheckedChanged);
            this.importanceMiddleRadioButton.Enter += new EventHandler(this.Control_Enter);
            // 
            // importanceLowRadioButton
            // 
            this.importanceLowRadioButton.AutoSize = true;
            this.importanceLowRadioButton.Location = new System.Drawing.Point(0, 44);
            this.importanceLowRadioButton.Name = "importanceLowRadioButton";
            this.importanceLowRadioButton.Size = new System.Drawing.Size(14, 13);
            this.importanceLowRadioButton.TabIndex = 9;
            this.importanceLowRadioButton.TabStop = true;
            this.importanceLowRadioButton.UseVisualStyleBackColor = true;
            this.importanceLowRadioButton.CheckedChanged += new EventHandler(this.importanceRadioButton_CheckedChanged);
            this.importanceLowRadioButton.Enter += new EventHandler(this.Control_Enter);
            // 
            // stateEditor
            // 
            this.stateEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.stateEditor.Location = new System.Drawing.Point(131, 306);
            this.stateEditor.Name = "stateEditor";
            this.stateEditor.Size = new System.Drawing.Size(283, 21);
            this.stateEditor.TabIndex = 18;
            this.stateEditor.Enter += new EventHandler(this.Control_Enter);
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Margin = new Padding(0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(95, 21);
            this.titleLabel.Style = LabelStyle.Title;
            this.titleLabel.TabIndex = 21;
            this.titleLabel.Text = "Titelaufgabe";
            this.titleLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.referenceLabel_LinkClicked);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelledButton.CausesValidation = false;
            this.cancelledButton.DialogResult = DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(329, 361);
            this.cancelledButton.Margin = new Padding(0);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 20;
            this.cancelledButton.Text = "Cancel";
            this.cancelledButton.Click += new EventHandler(this.cancelledButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.Location = new System.Drawing.Point(238, 361);
            this.okButton.Margin = new Padding(0, 0, 6, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 19;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // stateLabel
            // 
            this.stateLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.stateLabel.AutoSize = false;
            this.stateLabel.Location = new System.Drawing.Point(1, 309);
            this.stateLabel.Margin = new Padding(0);
            this.stateLabel.Name = "stateLabel";
            this.stateLabel.Size = new System.Drawing.Size(105, 15);
            this.stateLabel.TabIndex = 17;
            this.stateLabel.Text = "Arbeitsstand:";
            // 
            // assignedToLabel
            // 
            this.assignedToLabel.AutoSize = false;
            this.assignedToLabel.Location = new System.Drawing.Point(1, 102);
            this.assignedToLabel.Margin = new Padding(0);
            this.assignedToLabel.Name = "assignedToLabel";
            this.assignedToLabel.Size = new System.Drawing.Size(126, 15);
            this.assignedToLabel.Style = LabelStyle.Link;
            this.assignedToLabel.TabIndex = 15;
            this.assignedToLabel.TabStop = true;
            this.assignedToLabel.Text = "Zugewiesen an/am:";
            this.assignedToLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.assignedToLabel_LinkClicked);
            // 
            // createdLabel
            // 
            this.createdLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.createdLabel.AutoSize = false;
            this.createdLabel.Location = new System.Drawing.Point(0, 275);
            this.createdLabel.Margin = new Padding(0);
            this.createdLabel.Name = "createdLabel";
            this.createdLabel.Size = new System.Drawing.Size(130, 15);
            this.createdLabel.TabIndex = 13;
            this.createdLabel.Text = "Erfasst von/am:";
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = false;
            this.nameLabel.Location = new System.Drawing.Point(0, 63);
            this.nameLabel.Margin = new Padding(0);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(130, 15);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name:";
            // 
            // dueDateEditor
            // 
            this.dueDateEditor.AllowUndo = false;
            this.dueDateEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dueDateEditor.DropDownStyle = DropDownStyle.DropDown;
            this.dueDateEditor.EnterBehavior = TextEditorEnterBehavior.SelectNextControl;
            this.dueDateEditor.ForeColor = System.Drawing.Color.Black;
            this.dueDateEditor.Location = new System.Drawing.Point(130, 80);
            this.dueDateEditor.Name = "dueDateEditor";
            this.dueDateEditor.Size = new System.Drawing.Size(284, 21);
            this.dueDateEditor.TabIndex = 3;
            this.dueDateEditor.AutoCompleted += new EventHandler(this.dueDateEditor_AutoCompleted);
            this.dueDateEditor.Enter += new EventHandler(this.Control_Enter);
            this.dueDateEditor.Validating += new CancelEventHandler(this.dueDateEditor_Validating);
            // 
            // assignedToEditor
            // 
            this.assignedToEditor.AllowCut = false;
            this.assignedToEditor.AllowPaste = false;
            this.assignedToEditor.AllowUndo = false;
            this.assignedToEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.assignedToEditor.Cursor = Cursors.Arrow;
            this.assignedToEditor.EnterBehavior = TextEditorEnterBehavior.SelectNextControl;
            this.assignedToEditor.Location = new System.Drawing.Point(130, 100);
            this.assignedToEditor.Name = "assignedToEditor";
            this.assignedToEditor.ReadOnly = true;
            this.assignedToEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Disabled;
            this.assignedToEditor.Size = new System.Drawing.Size(284, 21);
            this.assignedToEditor.TabIndex = 16;
            this.assignedToEditor.Enter += new EventHandler(this.Control_Enter);
            this.assignedToEditor.Validating += new CancelEventHandler(this.nameEditor_Validating);
            // 
            // createdEditor
            // 
            this.createdEditor.AllowCut = false;
            this.createdEditor.AllowPaste = false;
            this.createdEditor.AllowUndo = false;
            this.createdEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.createdEditor.EnterBehavior = TextEditorEnterBehavior.SelectNextControl;
            this.createdEditor.Location = new System.Drawing.Point(130, 272);
            this.createdEditor.Name = "createdEditor";
            this.createdEditor.ReadOnly = true;
            this.createdEditor.Size = new System.Drawing.Size(284, 21);
            this.createdEditor.TabIndex = 14;
            this.createdEditor.Enter += new EventHandler(this.Control_Enter);
            this.createdEditor.Validating += new CancelEventHandler(this.nameEditor_Validating);
            // 
            // nameEditor
            // 
            this.nameEditor.AllowUndo = false;
            this.nameEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.nameEditor.DropDownStyle = DropDownStyle.AutoCompleteDropDown;
            this.nameEditor.EnterBehavior = TextEditorEnterBehavior.SelectNextControl;
            this.nameEditor.Location = new System.Drawing.Point(130, 60);
            this.nameEditor.MaxDropDownItems = 16;
            this.nameEditor.Name = "nameEditor";
            this.nameEditor.Size = new System.Drawing.Size(284, 21);
            this.nameEditor.TabIndex = 1;
            this.nameEditor.Enter += new EventHandler(this.Control_Enter);
            this.nameEditor.Validating += new CancelEventHandler(this.nameEditor_Validating);
            // 
            // notesLabel
            // 
            this.notesLabel.AutoSize = false;
            this.notesLabel.Location = new System.Drawing.Point(0, 219);
            this.notesLabel.Margin = new Padding(0);
            this.notesLabel.Name = "notesLabel";
            this.notesLabel.Size = new System.Drawing.Size(127, 15);
            this.notesLabel.TabIndex = 11;
            this.notesLabel.Text = "Notiz:";
            // 
            // notesEditor
            // 
            this.notesEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.notesEditor.Cursor = Cursors.IBeam;
            this.notesEditor.Location = new System.Drawing.Point(130, 217);
            this.notesEditor.Multiline = true;
            this.notesEditor.Name = "notesEditor";
            this.notesEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.notesEditor.Size = new System.Drawing.Size(284, 56);
            this.notesEditor.TabIndex = 12;
            this.notesEditor.Enter += new EventHandler(this.Control_Enter);
            this.notesEditor.Validating += new CancelEventHandler(this.notesEditor_Validating);
            // 
            // dueDateLabel
            // 
            this.dueDateLabel.AutoSize = false;
            this.dueDateLabel.Location = new System.Drawing.Point(0, 83);
            this.dueDateLabel.Margin = new Padding(0);
            this.dueDateLabel.Name = "dueDateLabel";
            this.dueDateLabel.Size = new System.Drawing.Size(130, 15);
            this.dueDateLabel.TabIndex = 2;
            this.dueDateLabel.Text = "Erledigen bis:";
            // 
            // importanceLabel
            // 
            this.importanceLabel.AutoSize = false;
            this.importanceLabel.Location = new System.Drawing.Point(0, 140);
            this.importanceLabel.Margin = new Padding(0);
            this.importanceLabel.Name = "importanceLabel";
            this.importanceLabel.Size = new System.Drawing.Size(127, 15);
            this.importanceLabel.TabIndex = 4;
            this.importanceLabel.Text = "Wichtigkeit:";
            // 
            // referenceLabel
            // 
            this.referenceLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.referenceLabel.Location = new System.Drawing.Point(1, 30);
            this.referenceLabel.Margin = new Padding(0);
            this.referenceLabel.Name = "referenceLabel";
            this.referenceLabel.Size = new System.Drawing.Size(50, 15);
            this.referenceLabel.Style = LabelStyle.Link;
            this.referenceLabel.TabIndex = 22;
            this.referenceLabel.TabStop = true;
            this.referenceLabel.Text = "Kurztitel";
            this.referenceLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.referenceLabel_LinkClicked);
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Cursor = Cursors.Default;
            this.paddingPanel.Dock = DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(454, 414);
            this.paddingPanel.TabIndex = 0;
            // 
            // helpBox
            // 
            this.helpBox.Dock = DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(454, 0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 414);
            this.helpBox.TabIndex = 1;
            // 
            // TaskItemForm
            // 
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(654, 414);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.HasDynamicHelpContext = true;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(670, 450);
            this.Name = "TaskItemForm";
            this.Text = "Aufgabe";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.importanceOptionsPanel.ResumeLayout(false);
            this.importanceOptionsPanel.PerformLayout();
            ((ISupportInitialize)(this.importanceLowPictureBox)).EndInit();
            ((ISupportInitialize)(this.importanceMiddlePictureBox)).EndInit();
            ((ISupportInitialize)(this.importanceHighPictureBox)).EndInit();
            this.paddingPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
