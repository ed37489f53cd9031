#region #USINGDIRECTIVES

using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using System.Windows.Forms;

#endregion

namespace ZenlaNia.Citavi.Shell
{
    public class SplitKeywordsDialog : ProjectShellForm
    {
        #region #CONSTRUCTORS

        internal SplitKeywordsDialog(ProjectShell projectShell, string rawText) : base(projectShell)
        {
            InitializeComponent();

            _rawText = rawText;
            _generatedKeywords = new List<string>();
        }

        #endregion

        #region #PROPERTIES

        public IEnumerable<string> Result
        {
            get
            {
                if (previewEditor.TextLength is 0)
                {
                    return Enumerable.Empty<string>();
                }

                return previewEditor.Text.Split(new char[] { '\r', '\n' }).Select(item => new { original = item, keyword = item.Trim(' ', ';', '\r', '\n') }).Where(a => !string.IsNullOrWhiteSpace(a.keyword)).Select(a => a.keyword).Distinct(StringComparer.InvariantCultureIgnoreCase).ToList();
            }
        }

        #endregion

        #region #METHODS

        private char[] DefineSplitters()
        {
            var splitters = new List<char>();

            if (semiColonCheckBox.Checked)
            {
                splitters.Add(';');
            }

            if (commaCheckBox.Checked)
            {
                splitters.Add(',');
            }

            if (spaceCheckBox.Checked)
            {
                splitters.Add(' ');
            }

            if (otherCheckBox.Checked)
            {
                splitters.AddRange(ExtractSplitterFromInput());
            }

            return splitters.Distinct().ToArray();
        }

        private IEnumerable<char> ExtractSplitterFromInput()
        {
            var inputText = otherSplittersEditor.Text;

            return inputText.ToCharArray();
        }

        public override void Localize()
        {
            ZenlaNia.Controls.LocalizationSupport.LocalizeControls(this, titleLabel, previewLabel, okButton, cancelledButton, semiColonCheckBox, commaCheckBox, spaceCheckBox, otherCheckBox);
            base.Localize();
        }

        private void UpdatePreview()
        {
            var splitters = DefineSplitters();
            if (!splitters.Any())
            {
                _generatedKeywords = new List<string> { _rawText };
            }
            else
            {
                _generatedKeywords = _rawText.Split(splitters).Select(item => new { original = item, keyword = item.Trim().Clean() }).Where(a => !string.IsNullOrEmpty(a.keyword)).Select(a => a.keyword).ToList();
            }

            previewEditor.Text = string.Join("\n", _generatedKeywords);
        }

        #endregion

        #region #EVENTHANDLERS

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdatePreview();
        }

        private void cancelledButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void SplitCharactersChanged(object sender, EventArgs e)
        {
            otherSplittersEditor.Enabled = otherCheckBox.Checked;
            UpdatePreview();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        #endregion

        IEnumerable<string> _generatedKeywords;
        string _rawText;

        #region #WINFORMS

        private void previewEditor_Enter(object sender, EventArgs e)
        {
            AcceptButton = null;
        }

        private void previewEditor_Leave(object sender, EventArgs e)
        {
            AcceptButton = okButton;
        }

        #region Generated code

        #pragma warning disable 1591

        [GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.contentPanel = new System.Windows.Forms.Panel();
            this.otherCheckBox = new ZenlaNia.Controls.CheckBox();
            this.spaceCheckBox = new ZenlaNia.Controls.CheckBox();
            this.commaCheckBox = new ZenlaNia.Controls.CheckBox();
            this.semiColonCheckBox = new ZenlaNia.Controls.CheckBox();
            this.otherSplittersEditor = new ZenlaNia.Controls.TextEditor();
            this.previewEditor = new ZenlaNia.Controls.TextEditor();
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.previewLabel = new ZenlaNia.Controls.Label();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.otherCheckBox);
            this.contentPanel.Controls.Add(this.spaceCheckBox);
            this.contentPanel.Controls.Add(this.commaCheckBox);
            this.contentPanel.Controls.Add(this.semiColonCheckBox);
            this.contentPanel.Controls.Add(this.otherSplittersEditor);
            this.contentPanel.Controls.Add(this.previewEditor);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.previewLabel);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(518, 360);
            this.contentPanel.TabIndex = 0;
            // 
            // otherCheckBox
            // 
            this.otherCheckBox.AutoSize = true;
            this.otherCheckBox.Location = new System.Drawing.Point(0, 116);
            this.otherCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 1);
            this.otherCheckBox.Name = "otherCheckBox";
            this.otherCheckBox.Size = new System.Drawing.Size(66, 19);
            this.otherCheckBox.TabIndex = 4;
            this.otherCheckBox.Text = "Weitere";
            this.otherCheckBox.UseVisualStyleBackColor = true;
            this.otherCheckBox.CheckedChanged += new System.EventHandler(this.SplitCharactersChanged);
            // 
            // spaceCheckBox
            // 
            this.spaceCheckBox.AutoSize = true;
            this.spaceCheckBox.Location = new System.Drawing.Point(0, 91);
            this.spaceCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 1);
            this.spaceCheckBox.Name = "spaceCheckBox";
            this.spaceCheckBox.Size = new System.Drawing.Size(88, 19);
            this.spaceCheckBox.TabIndex = 3;
            this.spaceCheckBox.Text = "Leerzeichen";
            this.spaceCheckBox.UseVisualStyleBackColor = true;
            this.spaceCheckBox.CheckedChanged += new System.EventHandler(this.SplitCharactersChanged);
            // 
            // commaCheckBox
            // 
            this.commaCheckBox.AutoSize = true;
            this.commaCheckBox.Checked = true;
            this.commaCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.commaCheckBox.Location = new System.Drawing.Point(0, 66);
            this.commaCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 1);
            this.commaCheckBox.Name = "commaCheckBox";
            this.commaCheckBox.Size = new System.Drawing.Size(68, 19);
            this.commaCheckBox.TabIndex = 2;
            this.commaCheckBox.Text = "Komma";
            this.commaCheckBox.UseVisualStyleBackColor = true;
            this.commaCheckBox.CheckedChanged += new System.EventHandler(this.SplitCharactersChanged);
            // 
            // semiColonCheckBox
            // 
            this.semiColonCheckBox.AutoSize = true;
            this.semiColonCheckBox.Checked = true;
            this.semiColonCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.semiColonCheckBox.Location = new System.Drawing.Point(0, 41);
            this.semiColonCheckBox.Name = "semiColonCheckBox";
            this.semiColonCheckBox.Size = new System.Drawing.Size(82, 19);
            this.semiColonCheckBox.TabIndex = 1;
            this.semiColonCheckBox.Text = "Semikolon";
            this.semiColonCheckBox.UseVisualStyleBackColor = true;
            this.semiColonCheckBox.CheckedChanged += new System.EventHandler(this.SplitCharactersChanged);
            // 
            // otherSplittersEditor
            // 
            this.otherSplittersEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.otherSplittersEditor.Location = new System.Drawing.Point(20, 136);
            this.otherSplittersEditor.Multiline = true;
            this.otherSplittersEditor.Name = "otherSplittersEditor";
            this.otherSplittersEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.otherSplittersEditor.Size = new System.Drawing.Size(498, 21);
            this.otherSplittersEditor.TabIndex = 5;
            this.otherSplittersEditor.TextChanged += new System.EventHandler(this.SplitCharactersChanged);
            // 
            // previewEditor
            // 
            this.previewEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previewEditor.Location = new System.Drawing.Point(0, 206);
            this.previewEditor.Multiline = true;
            this.previewEditor.Name = "previewEditor";
            this.previewEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.previewEditor.Size = new System.Drawing.Size(518, 113);
            this.previewEditor.TabIndex = 7;
            this.previewEditor.Enter += new System.EventHandler(this.previewEditor_Enter);
            this.previewEditor.Leave += new System.EventHandler(this.previewEditor_Leave);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(343, 337);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(433, 337);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 9;
            this.cancelledButton.Text = "Cancel";
            this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
            // 
            // previewLabel
            // 
            this.previewLabel.Location = new System.Drawing.Point(0, 191);
            this.previewLabel.Name = "previewLabel";
            this.previewLabel.Size = new System.Drawing.Size(59, 15);
            this.previewLabel.TabIndex = 6;
            this.previewLabel.Text = "Vorschau:";
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(206, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Bold;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Schlagwörter aufteilen nach:";
            // 
            // SplitKeywordsDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(558, 390);
            this.Controls.Add(this.contentPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(472, 360);
            this.Name = "SplitKeywordsDialog";
            this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schlagwörter aufteilen";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Label titleLabel;
        private ZenlaNia.Controls.Label previewLabel;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.CheckBox semiColonCheckBox;
        private ZenlaNia.Controls.TextEditor otherSplittersEditor;
        private ZenlaNia.Controls.TextEditor previewEditor;
        private ZenlaNia.Controls.CheckBox otherCheckBox;
        private ZenlaNia.Controls.CheckBox spaceCheckBox;
        private ZenlaNia.Controls.CheckBox commaCheckBox;

        #pragma warning restore 1591

        #endregion

        #endregion
    }
}
