using ZenlaNia.Controls;


namespace ZenlaNia.Citavi.Shell
{
    partial class FullTextForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.resultEditor = new ZenlaNia.Controls.TextEditor();
            this.fullTextLabel = new ZenlaNia.Controls.Label();
            this.resultLabel = new ZenlaNia.Controls.Label();
            this.copyErrorLabel = new ZenlaNia.Controls.Label();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.extractButton = new ZenlaNia.Controls.Button();
            this.saveButton = new ZenlaNia.Controls.Button();
            this.fullTextEditor = new ZenlaNia.Controls.TextEditor();
            this.redrawPanel = new System.Windows.Forms.Panel();
            this.redrawPanel_Fill_Panel = new System.Windows.Forms.Panel();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.redrawPanel.SuspendLayout();
            this.redrawPanel_Fill_Panel.SuspendLayout();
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
            this.paddingPanel.Size = new System.Drawing.Size(734, 531);
            this.paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.resultEditor);
            this.contentPanel.Controls.Add(this.fullTextLabel);
            this.contentPanel.Controls.Add(this.resultLabel);
            this.contentPanel.Controls.Add(this.copyErrorLabel);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.extractButton);
            this.contentPanel.Controls.Add(this.saveButton);
            this.contentPanel.Controls.Add(this.fullTextEditor);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new System.Windows.Forms.Padding(0, 200, 0, 50);
            this.contentPanel.Size = new System.Drawing.Size(694, 501);
            this.contentPanel.TabIndex = 0;
            // 
            // resultEditor
            // 
            this.resultEditor.AllowCut = false;
            this.resultEditor.AllowPaste = false;
            this.resultEditor.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.resultEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.resultEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.NewLine;
            this.resultEditor.Location = new System.Drawing.Point(0, 63);
            this.resultEditor.Multiline = true;
            this.resultEditor.Name = "resultEditor";
            this.resultEditor.ReadOnly = true;
            this.resultEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.resultEditor.Size = new System.Drawing.Size(694, 36);
            this.resultEditor.TabIndex = 1;
            // 
            // fullTextLabel
            // 
            this.fullTextLabel.Location = new System.Drawing.Point(0, 175);
            this.fullTextLabel.Name = "fullTextLabel";
            this.fullTextLabel.Size = new System.Drawing.Size(93, 15);
            this.fullTextLabel.TabIndex = 3;
            this.fullTextLabel.Text = "Extrahierter Text:";
            // 
            // resultLabel
            // 
            this.resultLabel.Location = new System.Drawing.Point(0, 38);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Size = new System.Drawing.Size(168, 15);
            this.resultLabel.TabIndex = 0;
            this.resultLabel.Text = "Ergebnis der letzten Extraktion:";
            // 
            // copyErrorLabel
            // 
            this.copyErrorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.copyErrorLabel.AutoSize = false;
            this.copyErrorLabel.Location = new System.Drawing.Point(518, 109);
            this.copyErrorLabel.Name = "copyErrorLabel";
            this.copyErrorLabel.Size = new System.Drawing.Size(176, 21);
            this.copyErrorLabel.Style = ZenlaNia.Controls.LabelStyle.NormalTextTransparent;
            this.copyErrorLabel.TabIndex = 7;
            this.copyErrorLabel.TabStop = true;
            this.copyErrorLabel.Text = "Fehlerinformation kopieren";
            this.copyErrorLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.copyErrorLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.copyErrorLabel_LinkClicked);
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(61, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Header;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Volltext";
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(609, 478);
            this.cancelledButton.Margin = new System.Windows.Forms.Padding(10, 0, 20, 10);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 6;
            this.cancelledButton.Text = "Cancel";
            // 
            // extractButton
            // 
            this.extractButton.Location = new System.Drawing.Point(0, 109);
            this.extractButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.extractButton.Name = "extractButton";
            this.extractButton.Size = new System.Drawing.Size(125, 23);
            this.extractButton.TabIndex = 2;
            this.extractButton.Text = "Neu extrahieren";
            this.extractButton.Click += new System.EventHandler(this.extractButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(508, 478);
            this.saveButton.Margin = new System.Windows.Forms.Padding(0, 10, 6, 10);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(85, 23);
            this.saveButton.TabIndex = 5;
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // fullTextEditor
            // 
            this.fullTextEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fullTextEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fullTextEditor.Location = new System.Drawing.Point(0, 200);
            this.fullTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 20, 0);
            this.fullTextEditor.Multiline = true;
            this.fullTextEditor.Name = "fullTextEditor";
            this.fullTextEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.fullTextEditor.Size = new System.Drawing.Size(694, 251);
            this.fullTextEditor.TabIndex = 4;
            this.fullTextEditor.UserInputChanged += new System.EventHandler(this.fullTextEditor_UserInputChanged);
            // 
            // redrawPanel
            // 
            this.redrawPanel.Controls.Add(this.redrawPanel_Fill_Panel);
            this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redrawPanel.Location = new System.Drawing.Point(0, 0);
            this.redrawPanel.Name = "redrawPanel";
            this.redrawPanel.Size = new System.Drawing.Size(934, 531);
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
            this.redrawPanel_Fill_Panel.Size = new System.Drawing.Size(934, 531);
            this.redrawPanel_Fill_Panel.TabIndex = 0;
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(734, 0);
            this.helpBox.Margin = new System.Windows.Forms.Padding(0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 531);
            this.helpBox.TabIndex = 1;
            // 
            // FullTextForm
            // 
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(934, 531);
            this.Controls.Add(this.redrawPanel);
            this.HasDynamicHelpContext = true;
            this.MinimumSize = new System.Drawing.Size(648, 520);
            this.Name = "FullTextForm";
            this.StaticHelpContext = HelpContext.FullTextForm;
            this.Text = "Citavi";
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.redrawPanel.ResumeLayout(false);
            this.redrawPanel_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.Panel paddingPanel;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button saveButton;
        private TextEditor fullTextEditor;
        private Label titleLabel;
        private System.Windows.Forms.Panel redrawPanel;
        private System.Windows.Forms.Panel redrawPanel_Fill_Panel;
        private Label resultLabel;
        private TextEditor resultEditor;
        private Label fullTextLabel;
        private Button extractButton;
        private Label copyErrorLabel;
        private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
}
    #endregion
}
