/*
 * Asks for a new password twice, masks both entries unless the check box is ticked, and returns
 * the password through Password once the user confirms matching entries. While the first entry
 * changes, a colored label shows its strength rating. UpdateGui keeps OK disabled until that entry
 * is non-empty and both entries have the same length. The OK handler then checks that the texts
 * are identical before closing with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Security;
using ZenlaNia.Resources;
using CommonStrings = ZenlaNia.Resources.Strings;
using CommonControlTexts = ZenlaNia.Resources.ControlTexts;
using System.Drawing;

namespace ZenlaNia.Citavi.Shell
{
	public partial class ChangePasswordDialog : ProjectShellForm
	{
        #region Constructors

        internal ChangePasswordDialog(ProjectShell projectShell) : base(projectShell)
        {
            this.InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads the repeat entry, which after a successful OK equals the first entry character for
        /// character.
        /// </summary>
        public string Password
        {
            get { return this.repeatPasswordEditor.Text; }
        }

        #endregion

        #region Methods

        public override void Localize()
        {
			LocalizationSupport.LocalizeControls(this, this.okButton, this.cancelledButton);
			this.currentUserPasswordLabel.Text = CommonControlTexts.CreateProjectDialog_currentUserPasswordLabel;
			this.repeatPasswordLabel.Text = CommonControlTexts.CreateProjectDialog_repeatPasswordLabel;
			this.showPasswordCheckBox.Text = CommonControlTexts.CreateProjectDialog_showPasswordCheckBox;
			base.Localize();
		}

        protected override void UpdateGui()
        {
            // This is only a length check: 'abc' and 'abd' enable OK, and the exact comparison in
            // okButton_Click rejects them.
            this.okButton.Enabled = this.currentUserPasswordEditor.TextLength != 0 && (this.currentUserPasswordEditor.TextLength == this.repeatPasswordEditor.TextLength);
            base.UpdateGui();
        }

        #endregion

        #region Events

        private void currentUserPasswordEditor_TextChanged(object sender, EventArgs e)
        {
            var passwordStrength = SecurityUtility.EvaluatePasswordStrength(this.currentUserPasswordEditor.Text);
            // For None the label is hidden, and its text and color are left as they were.
            if ( passwordStrength == PasswordStrength.None )
            {
                this.passwordInfoLabel.Visible = false;
                return;
            }
            this.passwordInfoLabel.Text = ResourceHelper.GetEnumName(passwordStrength);
            // Any strength other than the three listed keeps the label's previous color.
            switch (passwordStrength)
            {
                case PasswordStrength.Poor:
                    this.passwordInfoLabel.ForeColor = Color.Red;
                    break;
                case PasswordStrength.Average:
                    this.passwordInfoLabel.ForeColor = Color.DarkOrange;
                    break;
                case PasswordStrength.Good:
                    this.passwordInfoLabel.ForeColor = Color.DarkGreen;
                    break;
            }
            this.passwordInfoLabel.Visible = true;
        }

        private void showPasswordCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // The null character turns masking off, and the repeat entry copies whatever the first
            // one now uses so both stay in step.
            this.currentUserPasswordEditor.PasswordChar = this.showPasswordCheckBox.Checked ? default(char) : '*';
            this.repeatPasswordEditor.PasswordChar = this.currentUserPasswordEditor.PasswordChar;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Ordinal comparison, so any difference in case or form counts as a mismatch, and on a
            // mismatch the dialog stays open.
            if (!this.currentUserPasswordEditor.Text.Equals(this.repeatPasswordEditor.Text, StringComparison.Ordinal))
            {
                MessageBox.Show(this, CommonStrings.PasswordsDontMatch, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        #endregion


    }
}
