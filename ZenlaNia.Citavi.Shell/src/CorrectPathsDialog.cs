/*
 * Dialog that rewrites text in the file paths of a project's linked resources that belong to
 * locations and knowledge items. UpdateGui enables OK only while the find text has non-whitespace
 * content. On OK, a confirmation worded for an empty, blank-only or ordinary replacement is shown.
 * Then the file-URI resources are edited, by plain text or, with an "RX_" prefix, by regular
 * expression, and the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public class CorrectPathsDialog : ProjectShellForm
    {
        #region Controls

        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel paddingPanel;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.TextEditor findEditor;
        private ZenlaNia.Controls.TextEditor replaceEditor;
        private ZenlaNia.Controls.Label replaceLabel;
        private ZenlaNia.Controls.Label searchLabel;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CorrectPathsDialog"/> class.
        /// </summary>
        public CorrectPathsDialog(ProjectShellForm dialogOwner)
            : base(dialogOwner)
        {
            InitializeComponent();
            //Fix height:
            okButton.Top -= 1;
            cancelledButton.Top -= 1;
        }
        #endregion

        #region Methods
        public override void Localize()
        {
            // Localizes the form and these four controls, then the help box, before the base class
            // runs its own localization.
            LocalizationSupport.LocalizeControls(this, cancelledButton, okButton, replaceLabel, searchLabel);
            helpBox.Localize();

            base.Localize();
        }

        protected override void UpdateGui()
        {
            // Whitespace-only find text counts as empty, so "   " keeps OK disabled.
            okButton.Enabled = !string.IsNullOrEmpty(findEditor.Text.Trim());

            base.UpdateGui();
        }

        #endregion

        #region UI Events    

        private void okButton_Click(object sender, EventArgs e)
        {
            var FindString = findEditor.Text;
            var ReplaceString = replaceEditor.Text;

            // An empty find text changes nothing; UpdateGui is rerun so the button state matches
            // the text.
            if (string.IsNullOrEmpty(FindString)) { UpdateGui(); return; }

            string QuestionText;

            // An empty replacement gets the deletion question. A replacement of only spaces or
            // non-breaking spaces gets a question that passes their count, so three spaces passes
            // 3. Any other replacement gets a question showing both texts.
            if (string.IsNullOrEmpty(ReplaceString))
                QuestionText = string.Format(Strings.FindReplace_EmptyReplacementQuestion, FindString);
            else if (string.IsNullOrEmpty(ReplaceString.Trim(' ', '\xA0')))
                QuestionText = System.StringUtility.FormatSmart(Strings.FindReplace_SpaceQuestion_Smart, ReplaceString.Length, FindString);
            else
                QuestionText = string.Format(Strings.FindReplace_Question, FindString, ReplaceString);

            // Cancelling the confirmation leaves the dialog open and every path unchanged.
            if (MessageBox.Show(this, QuestionText, ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                return;

            // A find text starting with "RX_" is a regular expression; the prefix is stripped, so
            // "RX_^C:\\" matches "^C:\\". An invalid pattern is reported to the user and nothing
            // is changed.
            if (FindString.StartsWith("RX_", StringComparison.Ordinal))
            {
                Regex Regex;
                // Only the text after the three-character prefix is compiled; a malformed
                // pattern's ArgumentException is shown and the method returns before any path
                // changes.
                try { Regex = new Regex(FindString.Substring(3)); }
                catch (ArgumentException ex) { MessageBox.Show(this, ex.Message, ProductName); return; }

                // Only linked resources of type absolute or relative file URI are edited; all
                // others are skipped.
                foreach (var LinkedResource in Project.GetLinkedResources(typeof (Location), typeof (KnowledgeItem)).Where(linkedResource => linkedResource.LinkedResourceType == LinkedResourceType.AbsoluteFileUri || linkedResource.LinkedResourceType == LinkedResourceType.RelativeFileUri))
                    LinkedResource.ReplaceTextInPaths(Regex, ReplaceString);
            }
            else
                foreach (var LinkedResource in Project.GetLinkedResources(typeof(Location), typeof(KnowledgeItem)).Where(linkedResource => linkedResource.LinkedResourceType == LinkedResourceType.AbsoluteFileUri || linkedResource.LinkedResourceType == LinkedResourceType.RelativeFileUri))
                    LinkedResource.ReplaceTextInPaths(FindString, ReplaceString);



            // Setting DialogResult closes the modal dialog and reports to the caller that the
            // replacement ran.
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region Designer

        /// <summary>
        /// The help box docks right at 200 pixels and the padded panel fills the rest. OK is the
        /// AcceptButton, so Enter raises okButton_Click. Cancel closes through its preset
        /// DialogResult and is the CancelButton, so it needs no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.helpBox = new CitaviHelpBox();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.replaceEditor = new ZenlaNia.Controls.TextEditor();
            this.findEditor = new ZenlaNia.Controls.TextEditor();
            this.replaceLabel = new ZenlaNia.Controls.Label();
            this.searchLabel = new ZenlaNia.Controls.Label();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.Location = new System.Drawing.Point(78, 171);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(169, 171);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 4;
            this.cancelledButton.Text = "Cancel";
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(294, 0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 224);
            this.helpBox.TabIndex = 3;
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(294, 224);
            this.paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.replaceEditor);
            this.contentPanel.Controls.Add(this.findEditor);
            this.contentPanel.Controls.Add(this.replaceLabel);
            this.contentPanel.Controls.Add(this.searchLabel);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(254, 194);
            this.contentPanel.TabIndex = 0;
            // 
            // replaceEditor
            // 
            this.replaceEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.replaceEditor.Location = new System.Drawing.Point(0, 80);
            this.replaceEditor.Name = "replaceEditor";
            this.replaceEditor.Size = new System.Drawing.Size(254, 21);
            this.replaceEditor.TabIndex = 2;
            // 
            // findEditor
            // 
            this.findEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.findEditor.Location = new System.Drawing.Point(0, 20);
            this.findEditor.Name = "findEditor";
            this.findEditor.Size = new System.Drawing.Size(254, 21);
            this.findEditor.TabIndex = 1;
            // 
            // replaceLabel
            // 
            this.replaceLabel.Location = new System.Drawing.Point(0, 60);
            this.replaceLabel.Name = "replaceLabel";
            this.replaceLabel.Size = new System.Drawing.Size(112, 15);
            this.replaceLabel.TabIndex = 2;
            this.replaceLabel.Text = "Ersetzen durch Text:";
            // 
            // searchLabel
            // 
            this.searchLabel.Location = new System.Drawing.Point(0, 0);
            this.searchLabel.Name = "searchLabel";
            this.searchLabel.Size = new System.Drawing.Size(103, 15);
            this.searchLabel.TabIndex = 0;
            this.searchLabel.Text = "Suchen nach Text:";
            // 
            // CorrectPathsDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(494, 224);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CorrectPathsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.StaticHelpContext = HelpContext.CorrectPaths;
            this.Text = "Pfade korrigieren";
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
