/*
 * Builds the wizard form for installing onto a removable device. Five panels are added in order:
 * welcome, license, folder browser, progress and finish. RefreshInternal picks the title by that
 * same page index. The panels are created in OnLoad rather than in the constructor. When the
 * wizard moves to page 1, ShowPage fills in the install path and install options that the later
 * pages use.
 */
using ZenlaNia.Installer.Controls.Custom;
using ZenlaNia.Installer.Controls.Installation;
using ZenlaNia.Installer.Controls.USB;
using ZenlaNia.Installer.Definitions;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Forms
{
	public class USBInstallationForm : FormBase
	{
		#region ProtectedMethods
		protected override void OnLoad(EventArgs e)
		{
			PreparePanels();
			RefreshInternal();
			SetStatusIcon(Properties.Icons.USBStick32);
			base.OnLoad(e);
		}
		#endregion

		#region .ctors
		public USBInstallationForm()
		{
			InitializeComponent();
		}
		#endregion

		#region Methods

		internal override void Localize()
		{
			TitleLabel.Text = Properties.Resources.USBInstall_Title;
			base.Localize();
		}

		internal override void RefreshInternal()
		{
			// Case numbers must match the panel order in PreparePanels. A page outside 0 to 4
			// keeps its current title.
			switch (CurrentPage)
			{
				case 0:
					TitleLabel.Text = Properties.Resources.USBInstall_Title;
					break;

				case 1:
					TitleLabel.Text = Properties.Resources.InstallForm_License_Title_1;
					break;

				case 2:
					TitleLabel.Text = Properties.Resources.InstallForm_FolderBrowser_Title_1;
					break;

				case 3:
					TitleLabel.Text = String.Format(Properties.Resources.InstallForm_InstallProgress_Title_1, "Citavi");
					break;

				case 4:
					TitleLabel.Text = String.Format(Properties.Resources.InstallForm_Finish_Title_1);
					break;
			}
			base.RefreshInternal();
		}

		private void PreparePanels()
		{
			AddPanel(new USBWelcomePanel(this));
			AddPanel(new InstallLicensePanel(this));
			AddPanel(new InstallFolderBrowserPanel(this));
			AddPanel(new ProgressPanel(this));
			AddPanel(new FinishPanel(this));

			// The welcome panel is activated directly because no ShowPage call happens for page 0.
			PanelList[0].Activate();
		}

		internal override void ShowPage(ref int currentPage)
		{
			if (currentPage == 1)
			{
				// With no default removable device, the path is set to empty so the folder browser
				// page starts blank rather than keeping an older value.
				if (Environment.DeviceInfos.DefaultRemovableDevice != null)
					InstallSettings.InstallPath = Environment.DeviceInfos.DefaultRemovableDevice.DefaultInstallPath;
				else
					InstallSettings.InstallPath = String.Empty;

				InstallSettings.InstallOptions = InstallOptions.InstallCitaviUSB;
			}
			// CurrentPage is set before RefreshInternal, which reads it to choose the title for
			// the new page.
			CurrentPage = currentPage;
			PanelList[currentPage].Activate();
			PanelList[currentPage].BringToFront();
			RefreshInternal();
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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Text = "USBInstallationForm";
		}

		private IContainer components;
	}
}
