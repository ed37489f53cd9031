using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public class CreateCitationKeyDialog : FormBase
    {
        #region Variables

        private CreateKeyType _createKeyType = CreateKeyType.None;
        private System.ComponentModel.IContainer components = null;

        #endregion
        #region UI Components

        private Panel contentPanel;
        private ZenlaNia.Controls.Label titleLabel;
        private ZenlaNia.Controls.Label overwriteInstructionLabel;
        private ZenlaNia.Controls.Label overwriteLabel;
        private ZenlaNia.Controls.Label overwriteOnlyAutoInstructionLabel;
        private ZenlaNia.Controls.Label overwriteOnlyAutoLabel;
        private ZenlaNia.Controls.Label noneInstructionLabel;
        private ZenlaNia.Controls.Label completeInstructionLabel;
        private ZenlaNia.Controls.Label noneLabel;
        private ZenlaNia.Controls.Label completeLabel;
        #endregion
        #region Methods
        public CreateCitationKeyDialog(Form dialogOwner) : base(dialogOwner)
        {
            InitializeComponent();
        }
        #endregion
        #region Properties

        internal CreateKeyType CreateKeyType
        {
            get { return _createKeyType; }
        }
        #endregion
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, titleLabel, overwriteInstructionLabel, overwriteLabel,overwriteOnlyAutoInstructionLabel,overwriteOnlyAutoLabel,completeInstructionLabel, completeLabel, noneInstructionLabel, noneLabel);
            titleLabel.Text = DialogOwner is KeyConfigurationDialog ? ZenlaNia.Resources.ControlTexts.CreateCitationKeyDialog_titleLabel : ZenlaNia.Resources.ControlTexts.CreateCitationKeyDialog_titleLabel2;
            base.Localize();
        }

        #region EventHandlers

        private void overwriteLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _createKeyType = CreateKeyType.Overwrite;
            DialogResult = DialogResult.OK;
        }

        private void overwriteOnlyAutoLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _createKeyType = CreateKeyType.OverwriteOnlyAuto;
            Close();
            DialogResult = DialogResult.OK;
        }

        private void completeLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _createKeyType = CreateKeyType.Complete;
            DialogResult = DialogResult.OK;
        }

        private void noneLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _createKeyType = CreateKeyType.None;
            DialogResult = DialogResult.OK;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.contentPanel = new System.Windows.Forms.Panel();
            this.noneInstructionLabel = new ZenlaNia.Controls.Label();
            this.completeInstructionLabel = new ZenlaNia.Controls.Label();
            this.overwriteOnlyAutoInstructionLabel = new ZenlaNia.Controls.Label();
            this.overwriteInstructionLabel = new ZenlaNia.Controls.Label();
            this.noneLabel = new ZenlaNia.Controls.Label();
            this.completeLabel = new ZenlaNia.Controls.Label();
            this.overwriteOnlyAutoLabel = new ZenlaNia.Controls.Label();
            this.overwriteLabel = new ZenlaNia.Controls.Label();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.noneInstructionLabel);
            this.contentPanel.Controls.Add(this.completeInstructionLabel);
            this.contentPanel.Controls.Add(this.overwriteOnlyAutoInstructionLabel);
            this.contentPanel.Controls.Add(this.overwriteInstructionLabel);
            this.contentPanel.Controls.Add(this.noneLabel);
            this.contentPanel.Controls.Add(this.completeLabel);
            this.contentPanel.Controls.Add(this.overwriteOnlyAutoLabel);
            this.contentPanel.Controls.Add(this.overwriteLabel);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(554, 320);
            this.contentPanel.TabIndex = 0;
            // 
            // noneInstructionLabel
            // 
            this.noneInstructionLabel.Location = new System.Drawing.Point(1, 269);
            this.noneInstructionLabel.Name = "noneInstructionLabel";
            this.noneInstructionLabel.Size = new System.Drawing.Size(334, 15);
            this.noneInstructionLabel.TabIndex = 8;
            this.noneInstructionLabel.Text = "Die neue Vorlage auf keinen der vorhandenen Titel anwenden.";
            // 
            // completeInstructionLabel
            // 
            this.completeInstructionLabel.Location = new System.Drawing.Point(1, 209);
            this.completeInstructionLabel.Name = "completeInstructionLabel";
            this.completeInstructionLabel.Size = new System.Drawing.Size(472, 15);
            this.completeInstructionLabel.TabIndex = 6;
            this.completeInstructionLabel.Text = "Erstellt Kurzbelege mit der neuen Vorlage bei denjenigen Titeln, die bisher keine" +
    "n hatten.";
            // 
            // overwriteOnlyAutoInstructionLabel
            // 
            this.overwriteOnlyAutoInstructionLabel.AutoSize = false;
            this.overwriteOnlyAutoInstructionLabel.Location = new System.Drawing.Point(1, 134);
            this.overwriteOnlyAutoInstructionLabel.Name = "overwriteOnlyAutoInstructionLabel";
            this.overwriteOnlyAutoInstructionLabel.Size = new System.Drawing.Size(532, 36);
            this.overwriteOnlyAutoInstructionLabel.TabIndex = 4;
            this.overwriteOnlyAutoInstructionLabel.Text = "Überschreibt automatisch erstellte Kurzbelege aller Titel mit der neuen Vorlage. M" +
    "anuell angepasste Kurzbelege bleiben unverändert.";
            // 
            // overwriteInstructionLabel
            // 
            this.overwriteInstructionLabel.Location = new System.Drawing.Point(1, 74);
            this.overwriteInstructionLabel.Name = "overwriteInstructionLabel";
            this.overwriteInstructionLabel.Size = new System.Drawing.Size(328, 15);
            this.overwriteInstructionLabel.TabIndex = 2;
            this.overwriteInstructionLabel.Text = "Überschreibt die Kurzbelege aller Titel mit der neuen Vorlage.";
            // 
            // noneLabel
            // 
            this.noneLabel.Location = new System.Drawing.Point(0, 245);
            this.noneLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.noneLabel.Name = "noneLabel";
            this.noneLabel.Size = new System.Drawing.Size(138, 19);
            this.noneLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.noneLabel.TabIndex = 7;
            this.noneLabel.Text = "Jetzt nicht anwenden";
            this.noneLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.noneLabel_LinkClicked);
            // 
            // completeLabel
            // 
            this.completeLabel.Location = new System.Drawing.Point(0, 185);
            this.completeLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.completeLabel.Name = "completeLabel";
            this.completeLabel.Size = new System.Drawing.Size(195, 19);
            this.completeLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.completeLabel.TabIndex = 5;
            this.completeLabel.Text = "Fehlende Kurzbelege ergänzen";
            this.completeLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.completeLabel_LinkClicked);
            // 
            // overwriteOnlyAutoLabel
            // 
            this.overwriteOnlyAutoLabel.Location = new System.Drawing.Point(0, 110);
            this.overwriteOnlyAutoLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.overwriteOnlyAutoLabel.Name = "overwriteOnlyAutoLabel";
            this.overwriteOnlyAutoLabel.Size = new System.Drawing.Size(291, 19);
            this.overwriteOnlyAutoLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.overwriteOnlyAutoLabel.TabIndex = 3;
            this.overwriteOnlyAutoLabel.Text = "Automatisch erstellte Kurzbelege neu erstellen";
            this.overwriteOnlyAutoLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.overwriteOnlyAutoLabel_LinkClicked);
            // 
            // overwriteLabel
            // 
            this.overwriteLabel.Location = new System.Drawing.Point(0, 50);
            this.overwriteLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.overwriteLabel.Name = "overwriteLabel";
            this.overwriteLabel.Size = new System.Drawing.Size(184, 19);
            this.overwriteLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.overwriteLabel.TabIndex = 1;
            this.overwriteLabel.Text = "Alle Kurzbelege neu erstellen";
            this.overwriteLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.overwriteLabel_LinkClicked);
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(341, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Sie haben die Vorlage für Kurzbelege geändert...";
            // 
            // CreateCitationKeyDialog
            // 
            this.ClientSize = new System.Drawing.Size(594, 360);
            this.Controls.Add(this.contentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateCitationKeyDialog";
            this.Padding = new System.Windows.Forms.Padding(20);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion
    }
}
