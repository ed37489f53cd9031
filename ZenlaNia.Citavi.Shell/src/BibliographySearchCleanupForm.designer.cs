namespace ZenlaNia.Citavi.Shell
{
    partial class BibliographySearchCleanupForm
    {
        private global::System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.label1 = new ZenlaNia.Controls.Label();
            this.bibliographyTextEditor = new ZenlaNia.Controls.TextEditor();
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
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
            this.paddingPanel.Size = new System.Drawing.Size(426, 503);
            this.paddingPanel.TabIndex = 0;
            //
            // contentPanel
            //
            this.contentPanel.Controls.Add(this.label1);
            this.contentPanel.Controls.Add(this.bibliographyTextEditor);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(386, 473);
            this.contentPanel.TabIndex = 1;
            //
            // label1
            //
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(0, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(386, 35);
            this.label1.TabIndex = 4;
            this.label1.Text = "Bitte stellen Sie sicher, dass jeder Literaturverzeichnis-Eintrag in einem separaten Absatz steht.";
            //
            // bibliographyTextEditor
            //
            this.bibliographyTextEditor.Margin = new System.Windows.Forms.Padding(0, 20, 0, 10);
            this.bibliographyTextEditor.Multiline = true;
            this.bibliographyTextEditor.Name = "bibliographyTextEditor";
            this.bibliographyTextEditor.Size = new System.Drawing.Size(386, 259);
            this.bibliographyTextEditor.TabIndex = 1;
            this.bibliographyTextEditor.Location = new System.Drawing.Point(0, 152);
            //
            // okButton
            //
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(210, 451);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            //
            // cancelledButton
            //
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(301, 450);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 3;
            this.cancelledButton.Text = "Cancel";
            //
            // helpBox
            //
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(426, 0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 503);
            this.helpBox.TabIndex = 2;
            //
            // BibliographySearchCleanupForm
            //
            this.ClientSize = new System.Drawing.Size(626, 503);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.MinimumSize = new System.Drawing.Size(540, 450);
            this.Name = "BibliographySearchCleanupForm";
            this.Text = "Literaturverzeichnis nachrecherchieren";
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
