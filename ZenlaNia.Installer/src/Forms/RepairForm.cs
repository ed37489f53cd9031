/*
 * Builds the repair wizard form. It adds four panels in a fixed order: welcome at 0, a
 * running-application check at 1, progress at 2 and finish at 3. ShowPage relies on those
 * positions. On load, install settings are applied from the registry before the form refreshes.
 * ShowPage sets the title for the target panel, shows the Back button except on the first and last
 * panels, then activates the panel and brings it to the front.
 */
using ZenlaNia.Controls;
using ZenlaNia.Installer.Controls.Custom;
using ZenlaNia.Installer.Controls.Installation;
using ZenlaNia.Installer.Controls.Modify;
using ZenlaNia.Installer.Definitions;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Forms
{
	internal class RepairForm : FormBase
	{
		#region Propertys
		/// <summary>
		/// Holds the result of applying install settings from the registry in OnLoad.
		/// </summary>
		private bool _applyInstallSettingsSuccess;
		#endregion

		#region ProtectedMethods

		protected override void OnLoad(EventArgs e)
		{
			// Runs before RefreshInternal so the refreshed form reflects the settings read from
			// the registry.
			_applyInstallSettingsSuccess = InstallSettings.ApplyInstallSettingsFromRegistry();
			RefreshInternal();
			base.OnLoad(e);
		}
		#endregion

		#region .ctors
		public RepairForm()
		{
			InitializeComponent();
			// Panels are only built at run time, so the designer never creates them.
			if (!this.DesignMode)
			{
				PreparePanels();
				RefreshInternal();
			}
		}
		#endregion

		#region Methods

		internal override void Localize()
		{
			this.Text = Properties.Resources.RepairForm_Title;
			TitleLabel.Text = Properties.Resources.RepairForm_Title;
			SetStatusIcon(Properties.Icons.Wizard);
			base.Localize();
		}

		private void PreparePanels()
		{
			AddPanel(new RepairWelcomePanel(this));
			AddPanel(new CitaviIsRunningPanel(this));
			AddPanel(new ProgressPanel(this));
			AddPanel(new FinishPanel(this));
		}

		internal override void ShowPage(ref int currentPage)
		{
			// When the panel at index 1 validates, page 1 is skipped and the progress page at 2 is
			// shown. In every other case the title is first set to the running-check text and may
			// be replaced just below.
			if (currentPage == 1 && PanelList[1].Validate())
				currentPage = 2;
			else
				TitleLabel.Text = Properties.Resources.RepairForm_Title_CitaviIsRunning;

			if (PanelList[currentPage] is ProgressPanel)
				TitleLabel.Text = Properties.Resources.RepairForm_Title_Repair;
			else if (PanelList[currentPage] is FinishPanel)
				TitleLabel.Text = Properties.Resources.RepairForm_Title_Finish;
			else if (PanelList[currentPage] is CitaviIsRunningPanel)
				TitleLabel.Text = Properties.Resources.RepairForm_Title_CitaviIsRunning;

			CurrentPage = currentPage;
			// Back is hidden on the welcome and finish panels. For example, page 2 (progress)
			// shows it and page 3 (finish) hides it.
			BackButton.Visible = !(PanelList[CurrentPage] is RepairWelcomePanel) && !(PanelList[CurrentPage] is FinishPanel);
			RefreshInternal();
			PanelList[currentPage].Activate();
			PanelList[currentPage].BringToFront();
		}
		#endregion
		#region EventHandlers

		private void RepairForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Page Down (Keys.Next) and Page Up (Keys.Prior) scroll the license text box through
			// its native handle, but only while the current panel is an InstallLicensePanel.
			if (e.KeyCode == Keys.Next && PanelList[CurrentPage] is InstallLicensePanel)
				Native.ScrollPageDown((PanelList[CurrentPage] as InstallLicensePanel).LicenseRichTextBox.Handle);

			if (e.KeyCode == Keys.Prior && PanelList[CurrentPage] is InstallLicensePanel)
				Native.ScrollPageUP((PanelList[CurrentPage] as InstallLicensePanel).LicenseRichTextBox.Handle);
		}
		#endregion

		protected override void Dispose(Boolean disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(576, 384);
			Name = "RepairForm";
			Text = "RepairForm";
			KeyDown += new KeyEventHandler(RepairForm_KeyDown);
			ResumeLayout(false);

		}

		private IContainer components;
	}
}
