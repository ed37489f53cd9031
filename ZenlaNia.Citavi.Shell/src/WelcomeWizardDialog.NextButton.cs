/*
 * Handles the wizard's Next button by saving the engine settings behind a progress dialog, then
 * closing the wizard.
 */
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class WelcomeWizardDialog : FormBase
    {
        private async void BtnNext_Click(object sender, EventArgs e)
        {
            await GenericProgressDialog.RunTask(this, Program.Engine.Settings.SaveAsync);
            // Runs only once the awaited RunTask call has completed.
            Close();
        }
    }
}
