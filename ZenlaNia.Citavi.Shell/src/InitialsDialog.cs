/*
 * Modal dialog that asks for a user name and initials, suggests initials from the typed name, and
 * on OK stores both, trimmed, in the engine's general settings. The OK button is enabled only
 * while both fields hold non-blank text.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Represents the dialog, asking for the user name and initials
    /// </summary>
    public partial class InitialsDialog :  ProjectShellForm
    {
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        public InitialsDialog(ProjectShellForm dialogOwner) : base(dialogOwner)
        {
            InitializeComponent();
            if (!Environment.DesignTime)
            {
                infoEditor.Text = ZenlaNia.Resources.Strings.UserInformationInfoLabel;
            }
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, captionEditor, nameLabel, initialsLabel, okButton);
            base.Localize();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Program.Engine.Settings.General.Initials = initialsEditor.Text.Trim();
	        Program.Engine.Settings.General.UserName = userNameEditor.Text.Trim();
	        this.DialogResult = DialogResult.OK;
        }

        private void userNameEditor_TextChanged(object sender, EventArgs e)
        {
        	try
        	{
				initialsEditor.Text = String.Empty;
				// Initials are the first letters of the lower-cased, space-separated words; for
				// example "  Anna  Maria Berg" becomes "anna maria berg" after trimming and
				// collapsing double spaces, giving "amb". The collapse loop makes at most 51
				// passes.
				var userName = userNameEditor.Text.Trim().ToLower();
				if (userName.Length > 0)
				{
					int j = 0;
					while (userName.IndexOf("  ") != -1)
					{
						userName = userName.Replace("  ", " ");
						j++;
						if (j > 50) break;
					}
					var userNamePaths = userName.Split(' ');
					for (int i = 0; i < userNamePaths.Length; i++)
					{
						initialsEditor.Text += userNamePaths[i][0];
					}
				}
			}
        	catch ( Exception ex ) 
			{
				// Any failure is logged as a warning, and the OK button state is still
				// recalculated below.
				Gibraltar.Agent.Log.Warning(ex, null, ex.Message, null);
			}
            okButton.Enabled = (initialsEditor.Text.Trim().Length > 0 & userNameEditor.Text.Trim().Length > 0); 
        }

        private void initialsEditor_TextChanged(object sender, EventArgs e)
        {
            okButton.Enabled = (initialsEditor.Text.Trim().Length > 0 & userNameEditor.Text.Trim().Length > 0); 
        }
    }
}
