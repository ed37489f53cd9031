using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Drawing;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using Label = ZenlaNia.Controls.Label;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using static System.String;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Represents a form used as editor for a <see cref="Keyword"/> instance.
    /// </summary>
    public class KeywordForm : ProjectShellForm, ICitaviEntityDataForm
    {
        #region Fields

        #region Boolean

        private bool _dirty;
        private bool _isNew;
        private bool _showAsDialog;

        #endregion

        #region Keyword

        private Keyword _originalKeyword;
        private Keyword _workingKeyword;
        private Keyword _addedKeyword;

        #endregion

        #endregion

        #region Constructors

        private KeywordForm(ProjectShell projectShell)
            : base(projectShell)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeywordForm"/> class.
        /// </summary>
        /// <param name="keyword">The <see cref="Keyword"/> instance to be displayed in the <see cref="KeywordForm"/>.</param>
        /// <param name="projectShell">The <see cref="ProjectShell"/> containing the <see cref="KeywordForm"/>.</param>
        public KeywordForm(Keyword keyword, ProjectShell projectShell)
            : this(projectShell)
        {
            _originalKeyword = keyword;
        }

        internal KeywordForm(ProjectShellForm dialogOwner, bool showAsDialog)
            : this(dialogOwner.ProjectShell)
        {
            if (showAsDialog)
            {
                _showAsDialog = true;
                _originalKeyword = new Keyword(Project);
                StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region Properties

        #region Internal

        internal Keyword AddedKeyword
        {
            get { return _addedKeyword; }
        }

        #endregion

        #region Public

        private int EditorLeft
        {
            get
            {
                return int.Parse(Properties.Resources.KeywordFormTextEditorDefaultLeft);
            }
        }

        /// <summary>
        /// Gets the value of the <see cref="OriginalKeyword"/> passed in the <see cref="KeywordForm(Keyword,ProjectShell)"/> constructor.
        /// </summary>
        public Keyword OriginalKeyword
        {
            get
            {
                return _originalKeyword;
            }
        }

        /// <summary>
        /// Gets whether required fields of this <see cref="KeywordForm"/> are empty.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if required fields are empty; otherwise, <c>false</c>.
        /// </value>
        /// <requirements>
        /// 	<condition>TextEditor.Text != null, TextEditor.Text.Length == 0</condition>
        /// 	<condition>TextEditor.Text != null, TextEditor.Text.Length &gt; 0, TextEditor.Text.Trim().Length == 0</condition>
        /// 	<condition>TextEditor != null</condition>
        /// </requirements>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RequiredFieldsEmpty
        {
            get
            {
                return nameEditor == null ? false : (nameEditor.Text == null || string.IsNullOrEmpty(nameEditor.Text.Trim()));
            }
        }

        /// <summary>
        /// Gets the value of the working <see cref="Keyword"/> instance.
        /// </summary>
        public Keyword WorkingKeyword
        {
            get
            {
                return _workingKeyword;
            }
        }

        #endregion

        #endregion

        #region Event Handling

        #region Overrides

        /// <summary>
        /// Handles the change of colors.
        /// </summary>
        /// <param name="colorScheme">The <see cref="ColorScheme"/> used for rendering.</param>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainGrid.ChangeColorScheme(colorScheme);
            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Raises the <see cref="Form.Closing"/> event.
        /// </summary>
        /// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            bool permission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (permission && _dirty && RequiredFieldsEmpty == false && SystemShutdown == false)
            {
                switch (MessageBox.Show(this, Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        if (Save() == false)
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

        /// <summary>
        /// Raises the <see cref="Form.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            ClonePool.Reset();
            _workingKeyword = _originalKeyword.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);

            // modifications to dialog mode
            if (_showAsDialog)
            {
                toolbarsManager.Visible = false;
                mainGrid.Visible = false;
                notesEditor.Height = (okButton.Top - notesEditor.Top) - 10.ScaleY();
                notesEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            }

            _isNew = Project.Keywords.Contains(_originalKeyword) == false;

            ObserveProjectKeywords(true);
            ObserveWorkingKeyword(true);
            Reset();
            base.OnLoad(e);

            foreach (CitaviAddOn addOn in AddOns)
                addOn.OnHostingFormLoaded(this);
        }
        #endregion

        #region Private

        #region Buttons

        private void cancelledButton_Click(object sender, EventArgs e)
        {
            _dirty = false;
            Close();
        }

        private void createdModifedInfoMenuButton_Click(object sender, EventArgs e)
        {
            ProjectShell.ShowCreatedByModifedByForm(this, OriginalKeyword);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (Save())
                Close();
        }

        #endregion

        #region Citavi

        private void ProjectKeywords_CollectionChanged(object sender, CollectionChangedEventArgs<Keyword> e)
        {
            bool close = false;

            switch (e.ChangeType)
            {
                case CollectionChangeType.Remove:
                    {
                        if (e.HasRecords && e.Records.Any(record => record.Item == _originalKeyword))
                        {
                            close = true;
                        }
                        break;
                    }
            }

            if (close)
            {
                _dirty = false;
                Close();
            }
        }

        #endregion

        #region TextEditors

        private void nameEditor_Validating(object sender, CancelEventArgs e)
        {
            if (_showAsDialog == false)
            {
                if (_workingKeyword.Name != nameEditor.Text)
                {
                    _workingKeyword.Name = nameEditor.Text;
                }
            }
        }

        private void notesEditor_Validating(object sender, CancelEventArgs e)
        {
            if (_showAsDialog == false)
            {
                if (_workingKeyword.Notes != notesEditor.Text)
                {
                    _workingKeyword.Notes = notesEditor.Text;
                }
            }
        }

        #endregion

        #region Working Entity

        private void workingKeyword_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Keyword keyword = sender as Keyword;
            if (keyword == null)
                return;

            CitaviPropertyChangedEventArgs citaviPropertyChanged = e as CitaviPropertyChangedEventArgs;
            KeywordPropertyDescriptor descriptor = citaviPropertyChanged?.PropertyDescriptor as KeywordPropertyDescriptor;
            if (descriptor == KeywordPropertyDescriptor.Protected)
                return;

            _dirty = true;
            LocalizeFormText();
            _workingKeyword.Protected = true;

            if (citaviPropertyChanged?.IsReset == true)
            {
                Reset();
            }
            else
            {
                if (descriptor == KeywordPropertyDescriptor.Name)
                {
                    if (mainGrid != null &&
                        mainGrid.Rows != null &&
                        mainGrid.Rows.Any())
                    {
                        mainGrid.Rows[0].Cells[@"WorkingKeyword"].Value = _workingKeyword.FullName;
                    }

                    if (nameEditor.Text.Equals(_workingKeyword.Name, StringComparison.Ordinal) == false)
                    {
                        nameEditor.Text = _workingKeyword.Name;
                    }
                }
                else if (descriptor == KeywordPropertyDescriptor.Notes)
                {
                    if (StringComparer.CurrentCulture.Compare(notesEditor.Text, _workingKeyword.Notes) != 0)
                    {
                        notesEditor.Text = _workingKeyword.Notes;
                    }
                }
            }
        }

        #endregion

        #region UltraGrid

        private void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (e.Row.Band.Key.Equals(@"KnowledgeItems", StringComparison.Ordinal))
            {
                try
                {
                    Cursor = Cursors.WaitCursor;

                    KnowledgeItem knowledgeItem = e.Row.GetSourceItem<KnowledgeItem, KeywordListKnowledgeItemDisplayItem>();
                    if (knowledgeItem == null)
                        return;

                    ProjectShell.ShowKnowledgeItemFormForExistingItem(this, knowledgeItem);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
            else if (e.Row.Band.Key.Equals(@"References", StringComparison.Ordinal))
            {
                try
                {
                    Cursor = Cursors.WaitCursor;

                    Reference reference = e.Row.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>();
                    if (reference == null)
                        return;

                    ProjectShell.PrimaryMainForm.ActiveReference = reference;
                    Program.ActivateForm(ProjectShell.PrimaryMainForm);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #region Methods

        #region Protected

        #region Overrides

        /// <summary>
        /// Releases the resources used by this <see cref="KeywordForm"/>.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> to release both a managed and unmanaged resources; <see langword="false"/> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ObserveProjectKeywords(false);
                ObserveWorkingKeyword(false);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Localizes the text of all controls.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this,
                cancelledButton,
                nameLabel,
                notesLabel,
                okButton);

            titleLabel.Text = Entities.Keyword;

            bool permission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (permission == false)
                cancelledButton.Text = ControlTexts.CloseButton;

            int editorWidth = EditorLeft - 2;
            int editorLeft = EditorLeft;
            int editorRight = this.contentPanel.ClientRectangle.Width - editorLeft.ScaleX();
            this.nameLabel.Width = editorWidth.ScaleX();
            this.nameEditor.Left = editorLeft.ScaleX();
            this.nameEditor.Width = editorRight;
            this.notesLabel.Width = editorWidth.ScaleX();
            this.notesEditor.Left = editorLeft.ScaleX();
            this.notesEditor.Width = editorRight;

            mainGrid.DisplayLayout.Bands[@"KnowledgeItems"].Header.Caption = Entities.Keyword_KnowledgeItems;
            mainGrid.DisplayLayout.Bands[@"References"].Header.Caption = Entities.Keyword_References;

            base.Localize();
        }

        /// <summary>
        /// Localizes the toolbars.
        /// </summary>
        protected override void LocalizeToolbars()
        {
            base.LocalizeToolbars();
            this.toolbarsManager.Toolbars[@"Standard"].Tools[@"Merge"].InstanceProps.Caption = Tools.Merge_ToolbarInstance;
        }

        /// <summary>
        /// Will be called when a command is performed.
        /// </summary>
        /// <param name="key">The <see cref="string"/> key of the command.</param>
        /// <param name="tool">A <see cref="ToolBase"/> instance, if the command was performed via a tool; otherwise <see langword="null"/>.</param>
        /// <param name="listToolItem">A <see cref="ListToolItem"/> instance, if the command was performed via a list tool item; otherwise <see langword="null"/>.</param>
        /// <param name="tag">An optional argument passed by a tool into the event.</param>
        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case @"DeleteKeyword":
                        {
                            if (_originalKeyword.References.Any() == false &&
                                 _originalKeyword.KnowledgeItems.Any() == false)
                            {
                                if (MessageBox.Show(this, string.Format(Strings.DeleteKeyword, _originalKeyword.Name), ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK)
                                    return;
                            }
                            else
                            {
                                if (MessageBox.Show(this, string.Format(Strings.DeleteKeywordInUse, _originalKeyword.Name), ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                                    return;
                            }

                            Project.Keywords.Remove(_originalKeyword);
                            break;
                        }
                    case @"New":
                        {
                            ProjectShell.ShowKeywordForm(null);
                            break;
                        }
                    case @"Merge":
                        {
                            Keyword source = null;
                            Keyword target = null;

                            using (MergeItemsDialog dialog = new MergeItemsDialog(this))
                            {
                                dialog.MergeKeywords(OriginalKeyword);

                                if (dialog.ShowDialog(this) == DialogResult.OK)
                                {
                                    source = dialog.Source as Keyword;
                                    target = dialog.Target as Keyword;
                                }
                            }

                            if (source != null &&
                                target != null)
                            {
                                try
                                {
                                    Cursor = Cursors.WaitCursor;
                                    target.Merge(source);
                                }
                                finally
                                {
                                    Cursor = Cursors.Default;
                                }
                            }

                            break;
                        }
                    default:
                        {
                            HandlePerformCommandException(null, key, tool, listToolItem);
                            break;
                        }
                }

                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception ex)
            {
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }
        }

        /// <summary>
        /// Updates the <see cref="Control.Enabled"/> and/or <see cref="ToolBase.SharedProps.Enabled"/> property of the form's controls and/or toolbar tools.
        /// </summary>
        protected override void UpdateGui()
        {
            try
            {
                this.okButton.Enabled = RequiredFieldsEmpty == false;
                this.createdModifedInfoMenuButton.Enabled = OriginalKeyword.IsBound;

                if (ActiveControl == this.notesEditor)
                {
                    AcceptButton = null;
                }
                else
                {
                    AcceptButton = this.okButton;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            base.UpdateGui();
        }

        /// <summary>
        /// Updates the <see cref="SharedProps.Enabled"/> property of the form's toolbar tools.
        /// </summary>
        protected override void UpdateToolbars()
        {
            this.toolbarsManager.Tools[@"DeleteKeyword"].SharedProps.Enabled = !_isNew;
            this.toolbarsManager.Tools[@"Merge"].SharedProps.Enabled = !_isNew;

            base.UpdateToolbars();
        }

        #endregion

        #endregion

        #region Public

        /// <summary>
        /// Gets the control used to edit the specified property.
        /// </summary>
        /// <param name="property">The <see cref="KeywordPropertyDescriptor"/> of the property.</param>
        /// <returns>The editing control, or <see langword="null"/> if there is none.</returns>
        public Control GetControlForProperty(KeywordPropertyDescriptor property)
        {
            if (property == null)
                return null;

            switch (property.PropertyId)
            {
                case KeywordPropertyId.Name:
                    return nameEditor;
                case KeywordPropertyId.Notes:
                    return notesEditor;
            }

            return null;
        }

        #endregion

        #region Private

        private void ObserveProjectKeywords(bool start)
        {
            if (Project == null || Project.Keywords == null)
                return;

            if (start)
                Project.Keywords.CollectionChanged += ProjectKeywords_CollectionChanged;
            else
                Project.Keywords.CollectionChanged -= ProjectKeywords_CollectionChanged;
        }

        private void ObserveWorkingKeyword(bool start)
        {
            if (_workingKeyword == null)
                return;

            if (start)
                _workingKeyword.PropertyChanged += workingKeyword_PropertyChanged;
            else
                _workingKeyword.PropertyChanged -= workingKeyword_PropertyChanged;
        }

        private void Reset()
        {
            // Handles the lock mode
            bool permission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (permission == false)
            {
                toolbarsManager.Visible = false;
                nameEditor.ReadOnly = true;
                notesEditor.ReadOnly = true;
                okButton.Visible = false;
            }

            nameEditor.Text = _workingKeyword.Name;
            notesEditor.Text = _workingKeyword.Notes;

            var conditionalIconAppearences = new ConditionValueAppearance();

            var directIconAppearance = new Infragistics.Win.Appearance();
            directIconAppearance.Image = Properties.Resources.QuotationText.ScaleBitmap();
            conditionalIconAppearences.Add(new KeywordListQuotationDirectIconCondition(), directIconAppearance);

            var indirectIconAppearance = new Infragistics.Win.Appearance();
            indirectIconAppearance.Image = Properties.Resources.QuotationIndirect.ScaleBitmap();
            conditionalIconAppearences.Add(new KeywordListQuotationIndirectIconCondition(), indirectIconAppearance);

            var summaryIconAppearance = new Infragistics.Win.Appearance();
            summaryIconAppearance.Image = Properties.Resources.QuotationSummary.ScaleBitmap();
            conditionalIconAppearences.Add(new KeywordListQuotationSummaryIconCondition(), summaryIconAppearance);

            var commentIconAppearance = new Infragistics.Win.Appearance();
            commentIconAppearance.Image = Properties.Resources.QuotationComment.ScaleBitmap();
            conditionalIconAppearences.Add(new KeywordListQuotationCommentIconCondition(), commentIconAppearance);

            var quotationFileIconAppearance = new Infragistics.Win.Appearance();
            quotationFileIconAppearance.Image = Properties.Resources.QuotationFile.ScaleBitmap();
            conditionalIconAppearences.Add(new KeywordListQuotationFileIconCondition(), quotationFileIconAppearance);

            var thoughtTextIconAppearance = new Infragistics.Win.Appearance();
            thoughtTextIconAppearance.Image = Properties.Resources.ThoughtTextOn.ScaleBitmap();
            conditionalIconAppearences.Add(new KeywordListThoughtTextIconCondition(), thoughtTextIconAppearance);

            var thoughtFileIconAppearance = new Infragistics.Win.Appearance();
            thoughtFileIconAppearance.Image = Properties.Resources.ThoughtFile.ScaleBitmap();
            conditionalIconAppearences.Add(new KeywordListThoughtFileIconCondition(), thoughtFileIconAppearance);

            var subHeadingIconAppearance = new Infragistics.Win.Appearance();
            subHeadingIconAppearance.Image = Properties.Resources.Subheading.ScaleBitmap();
            conditionalIconAppearences.Add(new KeywordListSubheadingIconCondition(), subHeadingIconAppearance);

            mainGrid.DisplayLayout.Bands["KnowledgeItems"].Columns["CoreStatement"].ValueBasedAppearance = conditionalIconAppearences;

            var mainGridCollection = new KeywordListDisplayCollection(mainGrid,
                                                                      new NotificationCollection<Keyword>(false, true, true, false) { _originalKeyword });

            mainGridBindingSource.DataSource = mainGridCollection;
            mainGrid.Rows.ExpandAll(true);

            mainGrid.Rows[0].Cells[@"WorkingKeyword"].Value = _workingKeyword.FullName;
        }

        /// <summary>
        /// Checks whether some values have changed and handles necessary actions before closing the form.
        /// </summary>
        /// <returns><see langword="true"/> if you want to continue saving; otherwise <see langword="false"/>.</returns>
        public bool Save()
        {
            // Handles the lock mode
            bool permission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (permission == false)
                return true;

            if (_showAsDialog)
            {
                if (RequiredFieldsEmpty)
                    return false;

                Keyword investigatedKeyword = Project.Keywords.FindKey(this.nameEditor.Text);

                if (investigatedKeyword == null)
                {
                    _addedKeyword = new Keyword(Project, this.nameEditor.Text);
                    _addedKeyword.Notes = notesEditor.Text;
                    Project.Keywords.Add(_addedKeyword);
                    return true;
                }
                else
                {
                    MessageBox.Show(this, Strings.DuplicateKeywordInfoCancel, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            if (_dirty == false) return true;
            if (RequiredFieldsEmpty) return false;

            Keyword keyword;

            if (_isNew)
            {//Adding New Keyword
                keyword = Project.Keywords.FindKey(_workingKeyword.FullName);
                if (keyword == null)
                {
                    ClonePool.Reset();
                    _originalKeyword = _workingKeyword.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
                    Project.Keywords.Add(_originalKeyword);
                    _isNew = false;
                    _dirty = false;
                    return true;
                }

                MessageBox.Show(this, Strings.DuplicateKeywordInfoCancel, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // Investigate for duplicates
            keyword = Project.Keywords.FindKey(_workingKeyword.Key);

            if (keyword == null || keyword == _originalKeyword)
            {
                _originalKeyword.ReplaceContentByEditItem(_workingKeyword, out bool revertToDuplicate);
                _dirty = false;
                return true;
            }
            else
            {
                int choice = 0;
                using (CitaviMessageBox dialog = new CitaviMessageBox(this))
                {
                    dialog.AddRadioButton(Strings.CorrectEntryOption, true);
                    dialog.AddRadioButton(string.Format(Strings.MergeKeywordOption, keyword.FullName));
                    dialog.Description = string.Format(Strings.DuplicateKeywordInfo, keyword.FullName);
                    dialog.Icon = MessageBoxIcon.Information;
                    dialog.ShowDialog(this);
                    Refresh();
                    choice = dialog.Result;
                }
                switch (choice)
                {
                    case 0:
                        return false;
                    case 1:
                        ProjectShell.ShowKeywordList(keyword);
                        keyword.Merge(_originalKeyword);
                        return false;
                    default:
                        return false;
                }
            }
        }

        #endregion

        #region ICitaviEntityDataForm

        /// <summary>
        /// Gets the <see cref="AddOnHostingForm"/> identifier.
        /// </summary>
        protected override AddOnHostingForm AddOnHostingForm
        {
            get { return AddOnHostingForm.KeywordForm; }
        }

        /// <summary>
        /// Gets the <see cref="KeywordFormCommandbar"/> identified by the specified <see cref="KeywordFormCommandbarId"/>.
        /// </summary>
        /// <param name="id">A <see cref="KeywordFormCommandbarId"/> value identifying the <see cref="KeywordFormCommandbar"/> to return.</param>
        /// <returns>The <see cref="KeywordFormCommandbar"/> identified by given <see cref="KeywordFormCommandbarId"/>.</returns>
        public KeywordFormCommandbar GetCommandbar(KeywordFormCommandbarId id)
        {
            switch (id)
            {
                case KeywordFormCommandbarId.Standard:
                    return new KeywordFormCommandbar(toolbarsManager.Toolbars[@"Standard"]);
            }

            return null;
        }

        /// <summary>
        /// Gets the <see cref="ToolbarsManager"/> of this <see cref="KeywordForm"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager MainToolbarsManager
        {
            get { return toolbarsManager; }
        }

        #endregion

        #region Explicit Interface

        ICitaviEntity ICitaviEntityDataForm.OriginalEntity
        {
            get { return OriginalKeyword; }
        }

        ICitaviEntity ICitaviEntityDataForm.WorkingEntity
        {
            get { return WorkingKeyword; }
        }

        ICitaviPropertyDescriptor ICitaviEntityDataForm.Property
        {
            get { return null; }
        }

        #endregion

        #endregion

        #region Windows Forms Designer generated code

        #region IContainer Member

        private System.ComponentModel.IContainer components;

        #endregion

        #region Controls

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordForm_Toolbars_Dock_Area_Bottom;
        private Panel contentPanel;
        private Panel paddingPanel;
        private Label titleLabel;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;
        private TextEditor notesEditor;
        private Label notesLabel;
        private TextEditor nameEditor;
        private Label nameLabel;
        private Controls.Help.CitaviHelpBox helpBox;
        private Panel redrawPanel;
        private Panel redrawPanel_Fill_Panel;
        private ToolbarsManager toolbarsManager;
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private BindingSource mainGridBindingSource;
        private MenuButton3 createdModifedInfoMenuButton;
        #endregion

        #region InitializeComponent

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Designer")]
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("KeywordListDisplayItem", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AdditionalInformation");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KnowledgeItems");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("References");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WorkingKeyword", 0);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("AdditionalInformation", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("KnowledgeItems", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CoreStatement");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("References", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Language");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteKeyword");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteKeyword");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.createdModifedInfoMenuButton = new ZenlaNia.Controls.MenuButton3();
            this.mainGrid = new ZenlaNia.Controls.UltraGrid();
            this.mainGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.nameLabel = new ZenlaNia.Controls.Label();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.okButton = new ZenlaNia.Controls.Button();
            this.notesEditor = new ZenlaNia.Controls.TextEditor();
            this.notesLabel = new ZenlaNia.Controls.Label();
            this.nameEditor = new ZenlaNia.Controls.TextEditor();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.redrawPanel = new System.Windows.Forms.Panel();
            this.redrawPanel_Fill_Panel = new System.Windows.Forms.Panel();
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._KeywordForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._KeywordForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._KeywordForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._KeywordForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).BeginInit();
            this.redrawPanel.SuspendLayout();
            this.redrawPanel_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(482, 404);
            this.paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.contentPanel.Controls.Add(this.createdModifedInfoMenuButton);
            this.contentPanel.Controls.Add(this.mainGrid);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.nameLabel);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.notesEditor);
            this.contentPanel.Controls.Add(this.notesLabel);
            this.contentPanel.Controls.Add(this.nameEditor);
            this.contentPanel.Location = new System.Drawing.Point(22, 23);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(437, 366);
            this.contentPanel.TabIndex = 0;
            // 
            // createdModifedInfoMenuButton
            // 
            this.createdModifedInfoMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.createdModifedInfoMenuButton.FlatAppearance.BorderSize = 0;
            this.createdModifedInfoMenuButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CreatedModifiedInfo;
            this.createdModifedInfoMenuButton.Location = new System.Drawing.Point(0, 342);
            this.createdModifedInfoMenuButton.Name = "createdModifedInfoMenuButton";
            this.createdModifedInfoMenuButton.Padding = new System.Windows.Forms.Padding(0, 0, 2, 1);
            this.createdModifedInfoMenuButton.Size = new System.Drawing.Size(24, 24);
            this.createdModifedInfoMenuButton.TabIndex = 8;
            this.createdModifedInfoMenuButton.UseVisualStyleBackColor = true;
            this.createdModifedInfoMenuButton.Click += new System.EventHandler(this.createdModifedInfoMenuButton_Click);
            // 
            // mainGrid
            // 
            this.mainGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.mainGrid.DataSource = this.mainGridBindingSource;
            appearance1.BackColor = System.Drawing.Color.White;
            this.mainGrid.DisplayLayout.Appearance = appearance1;
            this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.ColHeadersVisible = false;
            ultraGridColumn1.Header.VisiblePosition = 2;
            ultraGridColumn2.Header.VisiblePosition = 3;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn4.Header.VisiblePosition = 4;
            ultraGridColumn5.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5});
            ultraGridBand1.Indentation = 0;
            appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Keyword;
            ultraGridBand1.Override.RowAppearance = appearance2;
            appearance3.BackColor = System.Drawing.Color.White;
            ultraGridBand1.Override.SelectedRowAppearance = appearance3;
            ultraGridBand2.ColHeadersVisible = false;
            ultraGridColumn6.Header.VisiblePosition = 0;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn6});
            ultraGridBand2.Hidden = true;
            ultraGridBand2.Indentation = 22;
            ultraGridBand3.ColHeadersVisible = false;
            ultraGridColumn7.Header.VisiblePosition = 0;
            ultraGridColumn7.RowLayoutColumnInfo.CellInsets.Left = 22;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn7});
            appearance4.BackColor = System.Drawing.Color.White;
            appearance4.FontData.ItalicAsString = "True";
            ultraGridBand3.Header.Appearance = appearance4;
            ultraGridBand3.Header.Enabled = false;
            ultraGridBand3.HeaderVisible = true;
            ultraGridBand3.Indentation = 22;
            ultraGridBand3.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            ultraGridBand4.ColHeadersVisible = false;
            ultraGridColumn8.Header.VisiblePosition = 0;
            ultraGridColumn8.RowLayoutColumnInfo.CellInsets.Left = 22;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn8});
            appearance5.BackColor = System.Drawing.Color.White;
            appearance5.FontData.ItalicAsString = "True";
            ultraGridBand4.Header.Appearance = appearance5;
            ultraGridBand4.Header.Enabled = false;
            ultraGridBand4.HeaderVisible = true;
            ultraGridBand4.Indentation = 22;
            appearance6.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.References;
            ultraGridBand4.Override.RowAppearance = appearance6;
            ultraGridBand4.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            ultraGridBand4.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance7.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.mainGrid.DisplayLayout.GroupByBox.Appearance = appearance7;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance8;
            this.mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance9.BackColor2 = System.Drawing.SystemColors.Control;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mainGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance9;
            this.mainGrid.DisplayLayout.InterBandSpacing = 0;
            this.mainGrid.DisplayLayout.MaxBandDepth = 2;
            this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.mainGrid.DisplayLayout.Override.CellPadding = 0;
            this.mainGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Never;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.mainGrid.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.mainGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            this.mainGrid.DisplayLayout.Override.RowAppearance = appearance12;
            this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.mainGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.mainGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.mainGrid.Location = new System.Drawing.Point(0, 160);
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.Size = new System.Drawing.Size(437, 168);
            this.mainGrid.TabIndex = 5;
            this.mainGrid.Text = "ultraGrid1";
            this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
            // 
            // mainGridBindingSource
            // 
            this.mainGridBindingSource.AllowNew = false;
            this.mainGridBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.KeywordListDisplayCollection);
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(88, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.FormCaption;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Schlagwort";
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = false;
            this.nameLabel.Location = new System.Drawing.Point(0, 43);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(108, 15);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name:";
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(351, 343);
            this.cancelledButton.Margin = new System.Windows.Forms.Padding(10, 0, 20, 10);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 7;
            this.cancelledButton.Text = "Cancel";
            this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(250, 343);
            this.okButton.Margin = new System.Windows.Forms.Padding(0, 10, 6, 10);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // notesEditor
            // 
            this.notesEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBox.SetCitaviHelpProvider_HelpContext(this.notesEditor, ((HelpContext)(307)));
            this.notesEditor.DetectLinks = true;
            this.notesEditor.Location = new System.Drawing.Point(110, 80);
            this.notesEditor.Margin = new System.Windows.Forms.Padding(0, 0, 20, 20);
            this.notesEditor.Multiline = true;
            this.notesEditor.Name = "notesEditor";
            this.notesEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.notesEditor.Size = new System.Drawing.Size(326, 60);
            this.notesEditor.TabIndex = 4;
            this.notesEditor.Validating += new System.ComponentModel.CancelEventHandler(this.notesEditor_Validating);
            // 
            // notesLabel
            // 
            this.notesLabel.AutoSize = false;
            this.notesLabel.Location = new System.Drawing.Point(0, 83);
            this.notesLabel.Name = "notesLabel";
            this.notesLabel.Size = new System.Drawing.Size(108, 15);
            this.notesLabel.TabIndex = 3;
            this.notesLabel.Text = "Notiz:";
            // 
            // nameEditor
            // 
            this.nameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBox.SetCitaviHelpProvider_HelpContext(this.nameEditor, ((HelpContext)(306)));
            this.nameEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.nameEditor.Location = new System.Drawing.Point(110, 40);
            this.nameEditor.Margin = new System.Windows.Forms.Padding(0, 10, 20, 0);
            this.nameEditor.Multiline = true;
            this.nameEditor.Name = "nameEditor";
            this.nameEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.nameEditor.Size = new System.Drawing.Size(326, 41);
            this.nameEditor.TabIndex = 2;
            this.nameEditor.Validating += new System.ComponentModel.CancelEventHandler(this.nameEditor_Validating);
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(482, 0);
            this.helpBox.Margin = new System.Windows.Forms.Padding(0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 404);
            this.helpBox.TabIndex = 0;
            this.helpBox.Text = "citaviHelpBox1";
            // 
            // redrawPanel
            // 
            this.redrawPanel.Controls.Add(this.redrawPanel_Fill_Panel);
            this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redrawPanel.Location = new System.Drawing.Point(0, 27);
            this.redrawPanel.Name = "redrawPanel";
            this.redrawPanel.Size = new System.Drawing.Size(682, 404);
            this.redrawPanel.TabIndex = 0;
            // 
            // redrawPanel_Fill_Panel
            // 
            this.redrawPanel_Fill_Panel.Controls.Add(this.paddingPanel);
            this.redrawPanel_Fill_Panel.Controls.Add(this.helpBox);
            this.redrawPanel_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.redrawPanel_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redrawPanel_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.redrawPanel_Fill_Panel.Name = "redrawPanel_Fill_Panel";
            this.redrawPanel_Fill_Panel.Size = new System.Drawing.Size(682, 404);
            this.redrawPanel_Fill_Panel.TabIndex = 0;
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this;
            this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
            optionSet1.AllowAllUp = false;
            this.toolbarsManager.OptionSets.Add(optionSet1);
            this.toolbarsManager.ShowFullMenusDelay = 500;
            this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3});
            ultraToolbar1.Text = "Standard";
            this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance14.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.KeywordAdd;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool4.SharedPropsInternal.Caption = "New";
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool4.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            appearance15.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Merge;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool5.SharedPropsInternal.Caption = "Merge";
            buttonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance16.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool6.SharedPropsInternal.Caption = "DeleteKeyword";
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6});
            // 
            // _KeywordForm_Toolbars_Dock_Area_Left
            // 
            this._KeywordForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KeywordForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._KeywordForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._KeywordForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KeywordForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._KeywordForm_Toolbars_Dock_Area_Left.Name = "_KeywordForm_Toolbars_Dock_Area_Left";
            this._KeywordForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 404);
            this._KeywordForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // _KeywordForm_Toolbars_Dock_Area_Right
            // 
            this._KeywordForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KeywordForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._KeywordForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._KeywordForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KeywordForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(682, 27);
            this._KeywordForm_Toolbars_Dock_Area_Right.Name = "_KeywordForm_Toolbars_Dock_Area_Right";
            this._KeywordForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 404);
            this._KeywordForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _KeywordForm_Toolbars_Dock_Area_Top
            // 
            this._KeywordForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KeywordForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._KeywordForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._KeywordForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KeywordForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._KeywordForm_Toolbars_Dock_Area_Top.Name = "_KeywordForm_Toolbars_Dock_Area_Top";
            this._KeywordForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(682, 27);
            this._KeywordForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // _KeywordForm_Toolbars_Dock_Area_Bottom
            // 
            this._KeywordForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._KeywordForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._KeywordForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._KeywordForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._KeywordForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 431);
            this._KeywordForm_Toolbars_Dock_Area_Bottom.Name = "_KeywordForm_Toolbars_Dock_Area_Bottom";
            this._KeywordForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(682, 0);
            this._KeywordForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // KeywordForm
            // 
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(682, 431);
            this.Controls.Add(this.redrawPanel);
            this.Controls.Add(this._KeywordForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._KeywordForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._KeywordForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._KeywordForm_Toolbars_Dock_Area_Top);
            this.HasDynamicHelpContext = true;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(648, 400);
            this.Name = "KeywordForm";
            this.Text = "Schlagwort";
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).EndInit();
            this.redrawPanel.ResumeLayout(false);
            this.redrawPanel_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
