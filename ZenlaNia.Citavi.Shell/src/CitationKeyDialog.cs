using System;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public class CitationKeyDialog : FormBase
    {
        #region Constructors

        internal CitationKeyDialog(Form dialogOwner, Reference reference, Project project) : base(dialogOwner)
        {
            Project = project;
            _reference = reference;
            InitializeComponent();
        }

        #endregion CitationKeyDialog

        #region Fields

        bool _showCustomizeDialog = false;
        Reference _reference;

        ZenlaNia.Controls.Button okButton;
        ZenlaNia.Controls.Button cancelledButton;
        ZenlaNia.Controls.RadioButton autoRadioButton;
        ZenlaNia.Controls.RadioButton manualRadioButton;
        ZenlaNia.Controls.TextEditor autoEditor;
        ZenlaNia.Controls.TextEditor manualEditor;
        System.Windows.Forms.Panel contentPanel;
        ZenlaNia.Controls.Label titleLabel;
        ZenlaNia.Controls.Button updateAllButton;
        ZenlaNia.Controls.Button customizeButton;

        #endregion Fields

        #region Properties

        public string ManualShortTitle
        {
            get
            {
                return manualEditor.Text;
            }
        }

        Project Project { get; set; }

        internal new bool ShowCustomizeDialog
        {
            get { return _showCustomizeDialog; }
        }

        #endregion Properties

        #region Designer

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        void InitializeComponent()
        {
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.autoEditor = new ZenlaNia.Controls.TextEditor();
            this.manualRadioButton = new ZenlaNia.Controls.RadioButton();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.autoRadioButton = new ZenlaNia.Controls.RadioButton();
            this.manualEditor = new ZenlaNia.Controls.TextEditor();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.updateAllButton = new ZenlaNia.Controls.Button();
            this.customizeButton = new ZenlaNia.Controls.Button();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(298, 189);
            this.okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(389, 189);
            this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 4;
            this.cancelledButton.Text = "Cancel";
            // 
            // autoEditor
            // 
            this.autoEditor.AllowCut = false;
            this.autoEditor.AllowPaste = false;
            this.autoEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.autoEditor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.autoEditor.Location = new System.Drawing.Point(20, 56);
            this.autoEditor.Multiline = true;
            this.autoEditor.Name = "autoEditor";
            this.autoEditor.ReadOnly = true;
            this.autoEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.autoEditor.Size = new System.Drawing.Size(453, 41);
            this.autoEditor.TabIndex = 2;
            this.autoEditor.Enter += new System.EventHandler(this.autoEditor_Enter);
            // 
            // manualRadioButton
            // 
            this.manualRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.manualRadioButton.Location = new System.Drawing.Point(0, 111);
            this.manualRadioButton.Name = "manualRadioButton";
            this.manualRadioButton.Size = new System.Drawing.Size(472, 20);
            this.manualRadioButton.TabIndex = 3;
            this.manualRadioButton.Text = "einen selbst definierten Kurzbeleg:";
            this.manualRadioButton.Click += new System.EventHandler(this.manualRadioButton_Click);
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(367, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Welchen Kurzbeleg soll dieser Titeleintrag erhalten?";
            // 
            // autoRadioButton
            // 
            this.autoRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.autoRadioButton.Location = new System.Drawing.Point(0, 31);
            this.autoRadioButton.Name = "autoRadioButton";
            this.autoRadioButton.Size = new System.Drawing.Size(472, 20);
            this.autoRadioButton.TabIndex = 1;
            this.autoRadioButton.Text = "den von Citavi automatisch erzeugten Kurzbeleg:";
            this.autoRadioButton.Click += new System.EventHandler(this.autoRadioButton_Click);
            // 
            // manualEditor
            // 
            this.manualEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.manualEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.manualEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.PressAcceptButton;
            this.manualEditor.Location = new System.Drawing.Point(20, 136);
            this.manualEditor.Multiline = true;
            this.manualEditor.Name = "manualEditor";
            this.manualEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.manualEditor.Size = new System.Drawing.Size(453, 41);
            this.manualEditor.TabIndex = 4;
            this.manualEditor.Enter += new System.EventHandler(this.manualEditor_Enter);
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.autoEditor);
            this.contentPanel.Controls.Add(this.manualRadioButton);
            this.contentPanel.Controls.Add(this.updateAllButton);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.autoRadioButton);
            this.contentPanel.Controls.Add(this.customizeButton);
            this.contentPanel.Controls.Add(this.manualEditor);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new System.Windows.Forms.Padding(10);
            this.contentPanel.Size = new System.Drawing.Size(474, 212);
            this.contentPanel.TabIndex = 0;
            // 
            // updateAllButton
            // 
            this.updateAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.updateAllButton.Location = new System.Drawing.Point(132, 189);
            this.updateAllButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.updateAllButton.Name = "updateAllButton";
            this.updateAllButton.Size = new System.Drawing.Size(162, 23);
            this.updateAllButton.TabIndex = 2;
            this.updateAllButton.Text = "Kurzbelege neu erstellen...";
            this.updateAllButton.Click += new System.EventHandler(this.updateAllButton_Click);
            // 
            // customizeButton
            // 
            this.customizeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.customizeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.customizeButton.Location = new System.Drawing.Point(2, 189);
            this.customizeButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.customizeButton.Name = "customizeButton";
            this.customizeButton.Size = new System.Drawing.Size(126, 23);
            this.customizeButton.TabIndex = 1;
            this.customizeButton.Text = "Vorlage anpassen...";
            this.customizeButton.Click += new System.EventHandler(this.customizeButton_Click);
            // 
            // CitationKeyDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(514, 242);
            this.Controls.Add(this.contentPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CitationKeyDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kurzbeleg";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Designer

        #region Functions

        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            autoEditor.BackColor = colorScheme.ReadOnly;
            base.ChangeColorScheme(colorScheme);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override void Localize()
        {
            ZenlaNia.Controls.LocalizationSupport.LocalizeControls(this, titleLabel, autoRadioButton, manualRadioButton, customizeButton, updateAllButton, okButton, cancelledButton);
            base.Localize();
        }

        protected override void UpdateGui()
        {
            try
            {
                if (manualRadioButton.Checked && string.IsNullOrEmpty(manualEditor.Text.Trim()))
                    okButton.Enabled = false;
                else
                    okButton.Enabled = true;
            }
            catch (Exception ex)
            {
                ex.TrackException();
            }
            base.UpdateGui();
        }

        #endregion Functions

        #region Event Handlers

        void autoEditor_Enter(object sender, EventArgs e)
        {
            autoRadioButton.Checked = true;
        }

        void autoRadioButton_Click(object sender, EventArgs e)
        {
            autoEditor.Select();
        }

        void customizeButton_Click(object sender, EventArgs e)
        {
            _showCustomizeDialog = true;
        }

        void manualEditor_Enter(object sender, EventArgs e)
        {
            manualRadioButton.Checked = true;
        }

        void manualRadioButton_Click(object sender, EventArgs e)
        {
            manualEditor.Select();
        }

        void okButton_Click(object sender, EventArgs e)
        {
            if (manualRadioButton.Checked)
            {
                _reference.CitationKeyUpdateType = UpdateType.Manual;
                _reference.CitationKey = manualEditor.Text;
            }
            else
            {
                _reference.CitationKeyUpdateType = UpdateType.Automatic;
                _reference.CitationKey = autoEditor.Text;
            }
        }

        void updateAllButton_Click(object sender, EventArgs e)
        {
            var updateAll = false;
            var createKeyType = CreateKeyType.None;

            using (var dialog = new CreateCitationKeyDialog(this)) {
                dialog.ColorScheme = ColorScheme;
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    createKeyType = dialog.CreateKeyType;
                }
            }

            if (createKeyType != CreateKeyType.None) {
                Project.CitationKeyAssistant.GenerateAll(createKeyType);
                MainForm.RefreshReferenceNavigationGridForProject(Project);
                updateAll = true;
            }

            if (updateAll) {
                Close();
            }
        }

        #endregion Event Handlers

        #region OnLoad

        protected override void OnActivated(EventArgs e)
        {
            // manuelEditor muss nicht focusiert sein, da OnActivated auch beim Öffnen eines
            // zweiten Dialoges aufgerufen wird
            if (manualRadioButton.Checked)
            {
                manualEditor.Select();
                manualEditor.Select(manualEditor.TextLength, 0);
            }
            base.OnActivated(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            autoEditor.Text = Project.CitationKeyAssistant.GenerateKey(_reference);
            manualEditor.Text = _reference.CitationKey;

            if (_reference.CitationKeyUpdateType == UpdateType.Automatic)
            {
                autoRadioButton.Checked = true;
            }
            else
            {
                manualRadioButton.Checked = true;
            }

            ChangeColorScheme(ColorScheme);

            base.OnLoad(e);
            MaximumSize = new System.Drawing.Size(1500.ScaleX(), this.Height);
            MinimumSize = new System.Drawing.Size(530.ScaleX(), this.Height);
        }

        #endregion OnLoad
    }
}
