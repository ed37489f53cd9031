using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using Label = ZenlaNia.Controls.Label;
using Button = ZenlaNia.Controls.Button;
using CheckBox = ZenlaNia.Controls.CheckBox;
using Panel = System.Windows.Forms.Panel;

namespace ZenlaNia.Citavi.Shell
{
    public class CustomizeReferenceQuotationsTBMDialog : ProjectShellForm
    {
        #region Fields

        private bool _eventsSuspended;
        private Panel paddingPanel;
        private Panel contentPanel;
        private CheckBox commentCheckBox;
        private CheckBox summaryCheckBox;
        private CheckBox indirectQuotationCheckBox;
        private CheckBox directQuotationCheckBox;
        private Label titleLabel;
        private Button cancelledButton;
        private Button okButton;
        private CheckBox commentOnQuotationCheckBox;
        private CheckBox fileCheckBox;

        #endregion Fields

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            var mainForm = (MainForm) DialogOwner;
            var standardToolbar =  ((UltraToolbarsManager)mainForm.ReferenceEditorQuotationsToolbarsManager).Toolbars["Standard"];
            
            try
            {
                _eventsSuspended = true;
            
                foreach (var t in standardToolbar.Tools)
                    switch (t.Key)
                    {
                        case "NewQuotationComment":
                            commentCheckBox.Checked = true;
                            break;
                        case "NewCommentOnQuotation":
                            commentOnQuotationCheckBox.Checked = true;
                            break;
                        case "NewQuotationDirect":
                            directQuotationCheckBox.Checked = true;
                            break;
                        case "NewQuotationFile":
                            fileCheckBox.Checked = true;
                            break;
                        case "NewQuotationIndirect":
                            indirectQuotationCheckBox.Checked = true;
                            break;
                        case "NewQuotationSummary":
                            summaryCheckBox.Checked = true;
                            break;
                    }
            }
            finally
            {
                _eventsSuspended = false;
            }

            base.OnLoad(e);
        }

        #endregion Event Handlers

        #region Constructors

        public CustomizeReferenceQuotationsTBMDialog(ProjectShellForm dialogOwner) : base(dialogOwner)
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        public override void Localize()
        {
            this.LocalizeControls(cancelledButton, okButton);

            titleLabel.Text = FormTexts.CustomizeReferenceQuotationsTBMDialog;
            commentCheckBox.Text = Tools.NewQuotationComment;
            commentOnQuotationCheckBox.Text = Tools.MainForm_NewCommentOnQuotation;
            directQuotationCheckBox.Text = Tools.NewQuotationDirect;
            fileCheckBox.Text = Tools.NewQuotationFile;
            indirectQuotationCheckBox.Text = Tools.NewQuotationIndirect;
            summaryCheckBox.Text = Tools.NewQuotationSummary;

            base.Localize();
        }

        private void HandleCheckBoxChange(CheckBox checkBox, string toolKey)
        {
            if (_eventsSuspended) return;
            
            var mainForm = (MainForm) DialogOwner;
            var standardToolbar = ((UltraToolbarsManager)mainForm.ReferenceEditorQuotationsToolbarsManager).Toolbars["Standard"];
            var tool = ((UltraToolbarsManager) mainForm.ReferenceEditorQuotationsToolbarsManager).Tools[toolKey];

            if (checkBox.Checked)
            {
                if (standardToolbar.Tools.Exists(tool.Key)) return;

                var index = 1;

                using (var toolEnumerator =
                    ((PopupMenuTool) standardToolbar.Tools["NewQuotationMenu"]).Tools.GetEnumerator())
                {
                    while (toolEnumerator.MoveNext())
                    {
                        var currentTool = toolEnumerator.Current;

                        if (currentTool.Key.Equals(tool.Key)) break;

                        if (standardToolbar.Tools.Exists(currentTool.Key)) index++;
                    }
                }

                standardToolbar.Tools.InsertTool(index, tool.Key);
            }
            else
            {
                standardToolbar.Tools.Remove(tool);
            }
        }

        #endregion Methods

        #region Event Handlers

        private void cancelledButton_Click(object sender, EventArgs e)
        {
            ((MainForm)DialogOwner).RefreshReferenceEditorQuotationsTBMQuickTools();

            DialogResult = DialogResult.Cancel;
        }

        private void commentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            HandleCheckBoxChange((CheckBox) sender, "NewQuotationComment");
        }

        private void commentOnQuotationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            HandleCheckBoxChange((CheckBox) sender, "NewCommentOnQuotation");
        }

        private void directQuotationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            HandleCheckBoxChange((CheckBox) sender, "NewQuotationDirect");
        }

        private void fileKnowledgeItemCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            HandleCheckBoxChange((CheckBox) sender, "NewQuotationFile");
        }

        private void indirectQuotationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            HandleCheckBoxChange((CheckBox) sender, "NewQuotationIndirect");
        }

        private void summaryCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            HandleCheckBoxChange((CheckBox) sender, "NewQuotationSummary");
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            var mainForm = (MainForm) DialogOwner;
            var standardToolbar = ((UltraToolbarsManager)mainForm.ReferenceEditorQuotationsToolbarsManager).Toolbars["Standard"];
            var addedTools = new List<string>();

            using (var toolEnumerator = ((PopupMenuTool) standardToolbar.Tools["NewQuotationMenu"]).Tools.GetEnumerator())
            {
                while (toolEnumerator.MoveNext())
                {
                    var tool = toolEnumerator.Current;

                    if (standardToolbar.Tools.Exists(tool.Key)) addedTools.Add(tool.Key);
                }
            }

            Program.Settings.MainForm.ReferenceEditorQuotationsTBMQuickTools = addedTools.AsEnumerable();
            
            DialogResult = DialogResult.OK;
        }

        #endregion Event Handlers

        #region Windows Form Designer generated code

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            paddingPanel = new System.Windows.Forms.Panel();
            contentPanel = new System.Windows.Forms.Panel();
            commentOnQuotationCheckBox = new ZenlaNia.Controls.CheckBox();
            commentCheckBox = new ZenlaNia.Controls.CheckBox();
            fileCheckBox = new ZenlaNia.Controls.CheckBox();
            summaryCheckBox = new ZenlaNia.Controls.CheckBox();
            indirectQuotationCheckBox = new ZenlaNia.Controls.CheckBox();
            directQuotationCheckBox = new ZenlaNia.Controls.CheckBox();
            titleLabel = new ZenlaNia.Controls.Label();
            cancelledButton = new ZenlaNia.Controls.Button();
            okButton = new ZenlaNia.Controls.Button();
            paddingPanel.SuspendLayout();
            contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(521, 226);
            this.paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.commentOnQuotationCheckBox);
            this.contentPanel.Controls.Add(this.commentCheckBox);
            this.contentPanel.Controls.Add(this.fileCheckBox);
            this.contentPanel.Controls.Add(this.summaryCheckBox);
            this.contentPanel.Controls.Add(this.indirectQuotationCheckBox);
            this.contentPanel.Controls.Add(this.directQuotationCheckBox);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new System.Windows.Forms.Padding(0, 155, 0, 50);
            this.contentPanel.Size = new System.Drawing.Size(481, 196);
            this.contentPanel.TabIndex = 0;
            // 
            // commentOnQuotationCheckBox
            // 
            this.commentOnQuotationCheckBox.AutoSize = true;
            this.commentOnQuotationCheckBox.Location = new System.Drawing.Point(0, 131);
            this.commentOnQuotationCheckBox.Name = "commentOnQuotationCheckBox";
            this.commentOnQuotationCheckBox.Size = new System.Drawing.Size(203, 19);
            this.commentOnQuotationCheckBox.TabIndex = 8;
            this.commentOnQuotationCheckBox.Text = "Kommentar zum Wissenselement";
            this.commentOnQuotationCheckBox.UseVisualStyleBackColor = true;
            this.commentOnQuotationCheckBox.CheckedChanged += new System.EventHandler(this.commentOnQuotationCheckBox_CheckedChanged);
            // 
            // commentCheckBox
            // 
            this.commentCheckBox.AutoSize = true;
            this.commentCheckBox.Location = new System.Drawing.Point(0, 111);
            this.commentCheckBox.Name = "commentCheckBox";
            this.commentCheckBox.Size = new System.Drawing.Size(89, 19);
            this.commentCheckBox.TabIndex = 8;
            this.commentCheckBox.Text = "Kommentar";
            this.commentCheckBox.UseVisualStyleBackColor = true;
            this.commentCheckBox.CheckedChanged += new System.EventHandler(this.commentCheckBox_CheckedChanged);
            // 
            // fileCheckBox
            // 
            this.fileCheckBox.AutoSize = true;
            this.fileCheckBox.Location = new System.Drawing.Point(0, 91);
            this.fileCheckBox.Name = "fileCheckBox";
            this.fileCheckBox.Size = new System.Drawing.Size(53, 19);
            this.fileCheckBox.TabIndex = 8;
            this.fileCheckBox.Text = "Datei";
            this.fileCheckBox.UseVisualStyleBackColor = true;
            this.fileCheckBox.CheckedChanged += new System.EventHandler(this.fileKnowledgeItemCheckBox_CheckedChanged);
            // 
            // summaryCheckBox
            // 
            this.summaryCheckBox.AutoSize = true;
            this.summaryCheckBox.Location = new System.Drawing.Point(0, 71);
            this.summaryCheckBox.Name = "summaryCheckBox";
            this.summaryCheckBox.Size = new System.Drawing.Size(127, 19);
            this.summaryCheckBox.TabIndex = 8;
            this.summaryCheckBox.Text = "Zusammenfassung";
            this.summaryCheckBox.UseVisualStyleBackColor = true;
            this.summaryCheckBox.CheckedChanged += new System.EventHandler(this.summaryCheckBox_CheckedChanged);
            // 
            // indirectQuotationCheckBox
            // 
            this.indirectQuotationCheckBox.AutoSize = true;
            this.indirectQuotationCheckBox.Location = new System.Drawing.Point(0, 51);
            this.indirectQuotationCheckBox.Name = "indirectQuotationCheckBox";
            this.indirectQuotationCheckBox.Size = new System.Drawing.Size(104, 19);
            this.indirectQuotationCheckBox.TabIndex = 8;
            this.indirectQuotationCheckBox.Text = "Indirektes Zitat";
            this.indirectQuotationCheckBox.UseVisualStyleBackColor = true;
            this.indirectQuotationCheckBox.CheckedChanged += new System.EventHandler(this.indirectQuotationCheckBox_CheckedChanged);
            // 
            // directQuotationCheckBox
            // 
            this.directQuotationCheckBox.AutoSize = true;
            this.directQuotationCheckBox.Location = new System.Drawing.Point(0, 31);
            this.directQuotationCheckBox.Name = "directQuotationCheckBox";
            this.directQuotationCheckBox.Size = new System.Drawing.Size(109, 19);
            this.directQuotationCheckBox.TabIndex = 8;
            this.directQuotationCheckBox.Text = "Wörtliches Zitat";
            this.directQuotationCheckBox.UseVisualStyleBackColor = true;
            this.directQuotationCheckBox.CheckedChanged += new System.EventHandler(this.directQuotationCheckBox_CheckedChanged);
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(77, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading3;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Anpassen";
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(396, 173);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 7;
            this.cancelledButton.Text = "Cancel";
            this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(305, 173);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // CustomizeReferenceQuotationsTBMDialog
            // 
            this.AcceptButton = okButton;
            this.CancelButton = cancelledButton;
            this.ClientSize = new System.Drawing.Size(521, 226);
            this.Controls.Add(this.paddingPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomizeReferenceQuotationsTBMDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Anpassen";
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
