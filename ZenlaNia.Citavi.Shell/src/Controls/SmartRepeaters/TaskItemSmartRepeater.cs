/*
 * Shows task items in a repeater whose rows build their controls lazily, each in the property
 * getter that first touches it. Refresh lays a row out from top to bottom and carries a running
 * height down the row: a header with the importance icon, full name, state editor, alarm clock and
 * chain button; a created-by and modified-by block for desktop-cloud projects; then the notes.
 * Text is reloaded only for ReloadData refreshes, and other actions only move and resize controls.
 * Interactive parts depend on the project permission resolving to ReadWrite. Click and timer
 * subscriptions made along the way are removed in Dispose.
 */
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Label = ZenlaNia.Controls.Label;
using SelectionMode = ZenlaNia.Controls.SelectionMode;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    /// <summary>
    /// Adds nothing beyond supplying TaskItemSmartRepeaterRow as the row type.
    /// </summary>
    public class TaskItemSmartRepeater : SmartRepeater<TaskItem>
    {
        #region Construtors

        public TaskItemSmartRepeater() : base()
        { }

        #endregion
        #region Methods

        /// <summary>
        /// Passes this repeater into the row, which lets the row's typed SmartRepeater cast
        /// succeed.
        /// </summary>
        internal override SmartRepeaterRow<TaskItem> CreateRow()
        {
            return new TaskItemSmartRepeaterRow(this);
        }

        #endregion
    }

    /// <summary>
    /// Controls exist only once their getter runs, so a row creates only what Refresh or Localize
    /// asks for. For example, dummy rows never create the importance icon or the alarm clock.
    /// </summary>
    internal class TaskItemSmartRepeaterRow : SmartRepeaterRowWithControls<TaskItem>
    {
        #region Fields

        private PictureBox _alarmClockIconBox;
        private MenuButton3 _chainMenuButton;
        private TextEditor _createdByEditor;
        private Label _createdByLabel;
        private Panel _createdByPanel;
        private TextEditor _fullNameEditor;
        private Panel _fullNamePanel;
        private PictureBox _importanceIconBox;
        private TextEditor _modifiedByEditor;
        private Label _modifiedByLabel;
        private Panel _modifiedByPanel;
        private TextEditor _notesEditor;
        private Panel _notesPanel;
        private TaskStateEditor _stateEditor;
        /// <summary>
        /// Created in the constructor and used only for the chain button's tooltip.
        /// </summary>
        private ToolTip _toolTip;

        #endregion

        #region Properties

        Bitmap Clock = Properties.Resources.Clock;

        /// <summary>
        /// Created the first time Refresh finds the task due or overdue. The icon sits in the
        /// header panel, and its image comes either from Refresh (due) or from the blinking timer
        /// handler (overdue).
        /// </summary>
        public PictureBox AlarmClockIconBox
        {
            get
            {
                if (_alarmClockIconBox == null)
                {
                    _alarmClockIconBox = new PictureBox();
                    _alarmClockIconBox.Cursor = Drawing.KnownCursors.Hand;
                    _alarmClockIconBox.Location = new Point(3, 0);
                    _alarmClockIconBox.Size = new Size(16, 16);
                    _alarmClockIconBox.Scale(Control2.AutoScaleSize);
                    _alarmClockIconBox.SizeMode = PictureBoxSizeMode.Zoom;
                    // Reading FullNamePanel here also creates the header panel if it does not
                    // exist yet.
                    FullNamePanel.Controls.Add(_alarmClockIconBox);
                }
                return _alarmClockIconBox;
            }
        }

        /// <summary>
        /// Unlike the other header icons, this button goes straight into ContentPanel, and Refresh
        /// pins it to the right edge. Its click handler is attached once, here, and detached in
        /// Dispose.
        /// </summary>
        public MenuButton3 ChainMenuButton
        {
            get
            {
                if (_chainMenuButton == null)
                {
                    _chainMenuButton = new MenuButton3();
                    _chainMenuButton.Size = Control2.GetSize(24);
                    _chainMenuButton.Image = Properties.Resources.Chain;
                    _chainMenuButton.Cursor = Drawing.KnownCursors.Hand;
                    ContentPanel.Controls.Add(_chainMenuButton);

                    this.ObserveChainMenuButton(true);
                }
                return _chainMenuButton;
            }
        }

        /// <summary>
        /// The created-by and modified-by editors turn on link detection, which the full-name
        /// editor leaves off.
        /// </summary>
        public TextEditor CreatedByEditor
        {
            get
            {
                if (_createdByEditor == null)
                {
                    _createdByEditor = CreateTextEditor(this.CreatedByPanel);
                    _createdByEditor.DetectLinks = true;
                }
                return _createdByEditor;
            }
        }

        public Label CreatedByLabel
        {
            get
            {
                if (_createdByLabel == null)
                    _createdByLabel = CreateLabel(this.CreatedByPanel, TaskItemPropertyDescriptor.CreatedBy);
                return _createdByLabel;
            }
        }

        public Panel CreatedByPanel
        {
            get
            {
                // CreatePanel already adds the panel to ContentPanel at (0,0), and Refresh moves
                // it later.
                if (_createdByPanel == null)
                    _createdByPanel = CreatePanel();
                return _createdByPanel;
            }
        }

        public TextEditor FullNameEditor
        {
            get
            {
                if (_fullNameEditor == null)
                {
                    _fullNameEditor = this.CreateTextEditor(this.FullNamePanel);
                }
                return _fullNameEditor;
            }
        }

        public Panel FullNamePanel
        {
            get
            {
                if (_fullNamePanel == null)
                    _fullNamePanel = CreatePanel();
                return _fullNamePanel;
            }
        }

        /// <summary>
        /// The hand cursor and the click handler are added only when the permission resolves to
        /// ReadWrite at creation time. Otherwise the icon only displays importance. The check is
        /// not repeated for an icon that already exists.
        /// </summary>
        public PictureBox ImportanceIconBox
        {
            get
            {
                if (_importanceIconBox == null)
                {
                    _importanceIconBox = new PictureBox();
                    _importanceIconBox.Location = new Point(3, 0);
                    _importanceIconBox.Size = new Size(16, 16);
                    _importanceIconBox.Scale(Control2.AutoScaleSize);
                    _importanceIconBox.SizeMode = PictureBoxSizeMode.Zoom;
                    FullNamePanel.Controls.Add(_importanceIconBox);

                    var activeProject = ListItem.Project;
                    if (activeProject.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
                    {
                        _importanceIconBox.Cursor = Drawing.KnownCursors.Hand;
                        this.ObserveImportanceIconBox(true);
                    }
                }
                return _importanceIconBox;
            }
        }

        public TextEditor ModifiedByEditor
        {
            get
            {
                if (_modifiedByEditor == null)
                {
                    _modifiedByEditor = CreateTextEditor(this.ModifiedByPanel);
                    _modifiedByEditor.DetectLinks = true;
                }
                return _modifiedByEditor;
            }
        }

        public Label ModifiedByLabel
        {
            get
            {
                if (_modifiedByLabel == null)
                    _modifiedByLabel = CreateLabel(this.ModifiedByPanel, TaskItemPropertyDescriptor.ModifiedBy);
                return _modifiedByLabel;
            }
        }

        public Panel ModifiedByPanel
        {
            get
            {
                if (_modifiedByPanel == null)
                    _modifiedByPanel = CreatePanel();
                return _modifiedByPanel;
            }
        }

        public TextEditor NotesEditor
        {
            get
            {
                if (_notesEditor == null)
                {
                    _notesEditor = CreateTextEditor(this.NotesPanel);
                    _notesEditor.DetectLinks = true;
                }
                return _notesEditor;
            }
        }

        public Panel NotesPanel
        {
            get
            {
                if (_notesPanel == null)
                    _notesPanel = CreatePanel();
                return _notesPanel;
            }
        }

        /// <summary>
        /// Hides the base property with a typed view. The constructor accepts only a
        /// TaskItemSmartRepeater, so the cast holds for rows built through it.
        /// </summary>
        public new TaskItemSmartRepeater SmartRepeater
        {
            get { return (TaskItemSmartRepeater)base.SmartRepeater; }
        }

        /// <summary>
        /// The editor has a fixed 210x21 base size, scaled for DPI, and its inner label is shifted
        /// 10 scaled pixels right and left-aligned. It is disabled unless the project is ReadWrite.
        /// </summary>
        public TaskStateEditor StateEditor
        {
            get
            {
                if (_stateEditor == null)
                {
                    _stateEditor = new TaskStateEditor();
                    _stateEditor.Size = new Size(210, 21);
                    _stateEditor.Scale(Control2.AutoScaleSize);
                    FullNamePanel.Controls.Add(_stateEditor);
                    _stateEditor.stateLabel.Left += Control2.ScaleX(10);
                    _stateEditor.stateLabel.TextAlign = ContentAlignment.MiddleLeft;
                    _stateEditor.TabStop = false;

                    var activeProject = ListItem.Project;
                    if (activeProject.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
                        _stateEditor.Enabled = false;
                }
                return _stateEditor;
            }
        }

        #endregion

        #region Construtors
        /// <summary>
        /// Only the tooltip is made up front, and every other control waits for its getter.
        /// </summary>
        internal TaskItemSmartRepeaterRow(TaskItemSmartRepeater smartRepeater) : base(smartRepeater)
        {
            _toolTip = new ToolTip();
        }

        #endregion

        #region Methods

        private Label CreateLabel(Panel parentPanel, TaskItemPropertyDescriptor property)
        {
            return CreateLabel(parentPanel, property, true);
        }

        /// <summary>
        /// A null parentPanel places the label directly in ContentPanel, and the label has a fixed
        /// size of 90x17 scaled pixels.
        /// </summary>
        private Label CreateLabel(Panel parentPanel, TaskItemPropertyDescriptor property, bool localize)
        {
            var label = new Label();
            label.AutoSize = false;
            label.Location = new Point(0, 0);
            label.Size = new Size(Control2.ScaleX(90), Control2.ScaleY(17));
            if (localize)
                this.LocalizeLabel(label, property);
            if (parentPanel == null)
                this.ContentPanel.Controls.Add(label);
            else
                parentPanel.Controls.Add(label);
            this.ObserveControl(label, true);
            return label;
        }

        /// <summary>
        /// Every panel starts at (0,0) in ContentPanel, and Refresh positions each one.
        /// </summary>
        private Panel CreatePanel()
        {
            var panel = new Panel();
            panel.Location = new Point(0, 0);
            this.ContentPanel.Controls.Add(panel);
            this.ObserveControl(panel, true);
            return panel;
        }

        private PictureBox CreatePictureBox(Panel parentPanel)
        {
            var pictureBox = new PictureBox();
            pictureBox.Location = new Point(3, 0);
            pictureBox.Size = new Size(16, 16);
            pictureBox.Scale(Control2.AutoScaleSize);
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;

            if (parentPanel == null)
                this.ContentPanel.Controls.Add(pictureBox);
            else
                parentPanel.Controls.Add(pictureBox);

            var activeProject = ListItem.Project;
            if (activeProject.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
                this.ObserveControl(pictureBox, true);

            return pictureBox;
        }

        /// <summary>
        /// Builds a display-only editor: read-only, no cut, paste or context menu, no border,
        /// multiline with automatic height, selection limited to links, and out of the tab order.
        /// The initial 130-pixel X offset is always replaced by Refresh.
        /// </summary>
        private TextEditor CreateTextEditor(Panel parentPanel)
        {
            var textEditor = new TextEditor();
            textEditor.AllowContextMenu = false;
            textEditor.AllowCut = false;
            textEditor.AllowPaste = false;
            textEditor.AmbientBackColor = true;
            textEditor.AutoHeight = true;
            textEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            textEditor.Location = new Point(Control2.ScaleX(130), 0);
            textEditor.Multiline = true;
            textEditor.ReadOnly = true;
            textEditor.SelectionMode = SelectionMode.SelectedHrefOnly;
            textEditor.TabStop = false;
            this.ObserveControl(textEditor, true);
            if (parentPanel == null)
                this.ContentPanel.Controls.Add(textEditor);
            else
                parentPanel.Controls.Add(textEditor);
            return textEditor;
        }

        /// <summary>
        /// Refresh always detaches before it may attach, so a row never holds the timer handler
        /// twice.
        /// </summary>
        private void ObserveStatusBarTimerTick(bool start)
        {
            if (start)
                Program.StatusBarTimerTick += Program_StatusBarTimerTick;
            else
                Program.StatusBarTimerTick -= Program_StatusBarTimerTick;
        }

        private void ObserveChainMenuButton(bool start)
        {
            if (start)
                _chainMenuButton.Click += chainMenuButton_Click;
            else
                _chainMenuButton.Click -= chainMenuButton_Click;
        }

        private void ObserveImportanceIconBox(bool start)
        {
            if (start)
                _importanceIconBox.Click += importanceIconBox_Click;
            else
                _importanceIconBox.Click -= importanceIconBox_Click;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Detaches the click handlers only when their controls exist, because the helpers
        /// dereference those fields. Removing a timer handler that was never added leaves the event
        /// unchanged.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_chainMenuButton != null)
                this.ObserveChainMenuButton(false);
            if (_importanceIconBox != null)
                this.ObserveImportanceIconBox(false);
            this.ObserveStatusBarTimerTick(false);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Compares against the fields instead of the getters, so no control is created just to
        /// answer this call, and an unset field never matches a real control. The name editor and
        /// its panel both report FullName. The importance icon has no property, while Notes and
        /// State map to their descriptors. Any other control goes to the base implementation.
        /// </summary>
        public override ISmartRepeaterRowControlContext<TaskItem> GetControlContext(Control control)
        {
            if (control == null)
                return null;

            if (control == _fullNameEditor || control == _fullNamePanel)
            {
                return new SmartRepeaterRowControlContext<TaskItem>(control, TaskItemPropertyDescriptor.FullName);
            }
            else if (control == _importanceIconBox)
            {
                return new SmartRepeaterRowControlContext<TaskItem>(control, null, false, true);
            }
            else if (control == _notesEditor)
            {
                return new SmartRepeaterRowControlContext<TaskItem>(control, TaskItemPropertyDescriptor.Notes);
            }
            else if (control == _stateEditor)
            {
                return new SmartRepeaterRowControlContext<TaskItem>(control, TaskItemPropertyDescriptor.State);
            }

            return base.GetControlContext(control);
        }

        internal override void Localize()
        {
            // Replaces the name text with the localized form of the task's uniform name.
            if (_fullNameEditor != null)
                this._fullNameEditor.Text = TaskItem.GetNameLocalizedFromUniformTaskName(this.ListItem.GetUniformName());
            if (_stateEditor != null)
                _stateEditor.Localize();

            // Reading ChainMenuButton here creates the button if it is missing, but only when the
            // task has a PdfTaskItem link.
            if (this.ListItem.Project.EntityLinks.Where(entityLink => entityLink.Source == this.ListItem && entityLink.Indication.Equals("PdfTaskItem", StringComparison.Ordinal)).Any())
            {
                _toolTip.SetToolTip(ChainMenuButton, ZenlaNia.Resources.ControlTexts.TaskITemSmartRepeater_ChainButton_ToolTipText);
            }
            

        }

        /// <summary>
        /// Stacks the row's sections from top to bottom and sets ContentPanel.Height from the
        /// running height. StartLayout and EndLayout bracket all moves.
        /// </summary>
        internal override void Refresh(SmartRepeaterRefresh action)
        {
            // With no task there is nothing to lay out or load.
            if (this.ListItem == null)
                return;

            this.StartLayout();

            var indentLeft = Control2.ScaleX(28);

            var height = 0;
            // We need some extra space for the first entry
            if (this.ListItem == this.SmartRepeater.DataSource[0])
                height = Control2.ScaleY(2);

            // Dummy rows get no importance icon, state position, alarm or chain button, but they
            // still lay out the name, cloud block and notes.
            if (!IsDummy)
                ImportanceIconBox.Location = new Point(Control2.ScaleX(2), height);

            if (!IsDummy)
            {
                // Low and High have their own icons. Every other value shows the project-task icon
                // when the task has no reference, and the scaled middle icon otherwise.
                switch ((int)this.ListItem.Importance)
                {
                    case ((int)TaskImportance.Low):
                        this.ImportanceIconBox.Image = Properties.Resources.ReferenceTaskImportanceLow;
                        break;
                    case ((int)TaskImportance.High):
                        this.ImportanceIconBox.Image = Properties.Resources.ReferenceTaskImportanceHigh;
                        break;
                    default:
                        if (this.ListItem.Reference == null)
                            this.ImportanceIconBox.Image = Properties.Resources.ProjectTask;
                        else
                            this.ImportanceIconBox.Image = Control2.ScaleBitmap(Properties.Resources.ReferenceTaskImportanceMiddle);
                        break;
                }
            }
            

            FullNamePanel.Location = new Point(0, Control2.ScaleY(0));
            // The header leaves 24 scaled pixels free at the right edge of the content panel.
            FullNamePanel.Width = this.ContentPanel.Width - Control2.ScaleX(24);

            this.FullNameEditor.Location = new Point(indentLeft, height + Control2.ScaleY(1));
            // At 100% scaling with a 400-pixel content panel, the header is 376 wide, so the name
            // editor is 376 - 28 - 210 - 56 = 82 wide. Reading StateEditor here creates it even
            // for dummy rows.
            this.FullNameEditor.Width = this.FullNamePanel.Width - this.FullNameEditor.Left - this.StateEditor.Width - Control2.ScaleX(56);
            // This is an exact match, so only an action equal to ReloadData reloads the name,
            // while the later sections test the ReloadData bit instead.
            if (action == SmartRepeaterRefresh.ReloadData)
                this.FullNameEditor.Text = this.ListItem.FullName;

            if (!IsDummy)
            {
                // In the 400-pixel example, the state editor lands at x = 376 - 210 - 35 = 131,
                // aligned with the first-row offset.
                StateEditor.Location = new Point(FullNamePanel.Width - StateEditor.Width - Control2.ScaleX(35),
                        height);
                if (action == SmartRepeaterRefresh.ReloadData)
                    StateEditor.TaskItem = this.ListItem;

                if (action == SmartRepeaterRefresh.ReloadData)
                {
                    this.ObserveStatusBarTimerTick(false);

                    // For an overdue task, the image is not set here. The timer handler supplies
                    // it and switches it on and off on each tick, which makes it blink.
                    if (this.ListItem.IsOverdue())
                    {
                        AlarmClockIconBox.Location = new Point(FullNamePanel.Width - _alarmClockIconBox.Width,
                            height);
                        this.ObserveStatusBarTimerTick(true);
                    }
                    else if (this.ListItem.IsDue())
                    {
                        AlarmClockIconBox.Location = new Point(FullNamePanel.Width - _alarmClockIconBox.Width,
                            height);
                        AlarmClockIconBox.Image = Properties.Resources.Clock;
                    }
                    else
                    {
                        // When the task is neither due nor overdue, an existing icon keeps its
                        // place but loses its image, and no icon is created.
                        if (_alarmClockIconBox != null)
                            _alarmClockIconBox.Image = null;
                    }
                }
                else if (_alarmClockIconBox != null)
                    AlarmClockIconBox.Location = new Point(FullNamePanel.Width - _alarmClockIconBox.Width,
                            height);

                ChainMenuButton.Location = new Point(this.ContentPanel.Width - ChainMenuButton.Width, height);
                if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
                {
                    
                    // The button shows only if some entity link from this task has the ordinal
                    // indication "PdfTaskItem", and visibility is recomputed only on reload.
                    var hasAttachments = this.ListItem.Project.EntityLinks.Where( entityLink => entityLink.Source == this.ListItem && entityLink.Indication.Equals("PdfTaskItem",StringComparison.Ordinal)).Any();
                    ChainMenuButton.Visible = hasAttachments;
                    if (hasAttachments)
                    {
                        _toolTip.SetToolTip(ChainMenuButton, ZenlaNia.Resources.ControlTexts.TaskITemSmartRepeater_ChainButton_ToolTipText);
                    }
                }
            }
            

            // The name editor sizes its own height, so a long, wrapping name makes the header
            // taller.
            FullNamePanel.Height = this.FullNameEditor.Bottom;

            height = FullNamePanel.Bottom;
            // Only desktop-cloud projects get the created-by and modified-by block, placed 5
            // scaled pixels below the header.
            if (((CitaviEntity)this.ListItem).Project.ProjectType == ProjectType.DesktopCloud)
            {
                this.CreatedByPanel.Visible = true;
                this.CreatedByPanel.Location = new Point(0, height + Control2.ScaleY(5));
                this.CreatedByPanel.Width = this.ContentPanel.Width;

                // Each label starts 2 pixels left of the indent, and its editor starts 5 pixels to
                // the right of the label and fills the rest of the panel.
                this.CreatedByLabel.Location = new Point(indentLeft - Control2.ScaleX(2), 0);

                this.CreatedByEditor.Location = new Point(this.CreatedByLabel.Right + Control2.ScaleX(5), 0);
                this.CreatedByEditor.Width = this.CreatedByPanel.Width - this.CreatedByEditor.Left;

                if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
                {
                    this.CreatedByEditor.Text = this.ListItem.GetCreationText();
                }

                this.CreatedByPanel.Height = this.CreatedByEditor.Bottom;

                height = this.CreatedByPanel.Bottom;

                this.ModifiedByPanel.Location = new Point(0, height);
                this.ModifiedByPanel.Width = this.ContentPanel.Width;

                this.ModifiedByLabel.Location = new Point(indentLeft - Control2.ScaleX(2), 0);

                this.ModifiedByEditor.Location = new Point(this.ModifiedByLabel.Right + Control2.ScaleX(5), 0);
                this.ModifiedByEditor.Width = this.ModifiedByPanel.Width - this.ModifiedByEditor.Left;

                if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
                {
                    this.ModifiedByEditor.Text = this.ListItem.GetModificationText();
                }

                this.ModifiedByPanel.Height = this.ModifiedByEditor.Bottom;

                // The block ends with a 5-pixel gap before the notes.
                height = this.ModifiedByPanel.Bottom + Control2.ScaleY(5);
            }
            else
            {
                this.CreatedByPanel.Visible = false;
            }

            // Empty or null notes hide the panel and leave the running height unchanged.
            if (String.IsNullOrEmpty(this.ListItem.Notes))
            {
                this.NotesPanel.Visible = false;
            }
            else
            {
                this.NotesPanel.Visible = true;
                this.NotesPanel.Location = new Point(0, height);
                this.NotesPanel.Width = this.ContentPanel.Width;

                this.NotesEditor.Location = new Point(indentLeft, 0);
                this.NotesEditor.Width = this.NotesPanel.Width - this.NotesEditor.Left;

                if ((action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
                {
                    this.NotesEditor.Text = this.ListItem.Notes;
                }

                this.NotesPanel.Height = this.NotesEditor.Bottom;
                height = this.NotesPanel.Bottom;
            }
            
            // A visible chain button keeps the row at least the button's height plus 2 pixels. For
            // example, a running height of 20 with a 24-pixel button gives 26.
            this.ContentPanel.Height = (_chainMenuButton != null && _chainMenuButton.Visible) ? Math.Max(height, ChainMenuButton.Height + Control2.ScaleY(2)) : height;

            this.EndLayout();
        }

        #endregion

        #region Observes

        /// <summary>
        /// Returns at once when the row is not hosted in a MainForm. The row selects and activates
        /// its task before awaiting the PDF link, and the finally block restores the cursor even if
        /// the await throws.
        /// </summary>
        private async void chainMenuButton_Click(object sender, EventArgs e)
        {
            var mainForm = this.TopLevelControl as MainForm;
            if (mainForm == null) return;
            var oldCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.SmartRepeater.SelectAndActivate(this.ListItem);
                await mainForm.CreateOrShowPdfLinkAsync(this.ListItem, "PdfTaskItem", false);
            }
            finally
            {
                this.Cursor = oldCursor;
            }
            
        }

        private void importanceIconBox_Click(object sender, EventArgs e)
        {
            // Cycles the importance from Low to Middle to High and back to Low, and leaves any
            // other value unchanged. Only the model changes here, since the icon image is set by
            // Refresh.
            switch ((int)this.ListItem.Importance)
            {
                case ((int)TaskImportance.Middle):
                    this.ListItem.Importance = TaskImportance.High;
                    break;
                case ((int)TaskImportance.Low):
                    this.ListItem.Importance = TaskImportance.Middle;
                    break;
                case ((int)TaskImportance.High):
                    this.ListItem.Importance = TaskImportance.Low;
                    break;
                default:
                    break;
            }
        }

        private void Program_StatusBarTimerTick(object sender, EventArgs e)
        {
            // Does nothing once the row or icon is disposing or disposed, or once the task is no
            // longer overdue. In that last case the image stays as it was until the next reload.
            if (!this.Disposing && !this.IsDisposed && _alarmClockIconBox != null && !_alarmClockIconBox.Disposing && !_alarmClockIconBox.IsDisposed &&
                this.ListItem.IsOverdue())
            {
                // Each tick switches between a fresh clock bitmap and no image, disposing the
                // bitmap it removes.
                if (_alarmClockIconBox.Image == null)
                {
                    _alarmClockIconBox.Image = Properties.Resources.Clock;
                }
                else
                {
                    _alarmClockIconBox.Image.Dispose();
                    _alarmClockIconBox.Image = null;
                }
            }
        }
        #endregion
    }
}
