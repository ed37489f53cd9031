/*
 * Drives the install wizard: one form whose page list is built from InstallSettings.InstallType.
 * The list always starts with welcome and license and ends with progress and finish, with
 * type-specific pages in between. OnLoad builds the list before the first RefreshInternal, because
 * RefreshInternal indexes PanelList by CurrentPage. ShowPage moves between pages. It may skip the
 * trusted-mode page, and it gates entry to the license page on a process check. It then calls
 * RefreshInternal, which sets the title, icon and "step n of 7" text for whichever panel is
 * current.
 */
using ZenlaNia.Installer.Controls;
using ZenlaNia.Installer.Controls.Custom;
using ZenlaNia.Installer.Controls.Installation;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Icons = ZenlaNia.Installer.Properties.Icons;

namespace ZenlaNia.Installer.Forms
{
  internal class InstallForm : FormBase
  {
    #region Overwritten Methods

    #region OnLoad

    /// <summary>
    /// Panels must exist before RefreshInternal reads PanelList[CurrentPage]. The step text is 1 of
    /// 7 only for a fresh setup; every other type passes -1 for both values.
    /// </summary>
    protected override void OnLoad(System.EventArgs e)
    {
      PreparePanels();
      SetStatusIcon(Icons.CitaviInstallation);
      if (InstallSettings.InstallType == InstallType.Citavi_Setup)
      {
          SetStepText(1, 7);
      }
      else
      {
          SetStepText(-1, -1);
      }
      
      RefreshInternal();
      base.OnLoad(e);
    }
    #endregion

    #region KeyDown
    /// <summary>
    /// Page Down (Keys.Next) and Page Up (Keys.Prior) scroll the license text box through its
    /// window handle. They do this only while the license page is current, so the user can page
    /// through the license without focusing the box. InitializeComponent wires this handler.
    /// </summary>
    private void InstallForm_KeyDown(object sender, KeyEventArgs e)
    {
      if(e.KeyCode == Keys.Next && PanelList[CurrentPage] is InstallLicensePanel)
      {
        Native.ScrollPageDown(((InstallLicensePanel)PanelList[CurrentPage]).LicenseRichTextBox.Handle);
      }

      if(e.KeyCode == Keys.Prior && PanelList[CurrentPage] is InstallLicensePanel)
      {
        Native.ScrollPageUP(((InstallLicensePanel)PanelList[CurrentPage]).LicenseRichTextBox.Handle);
      }
    }
    #endregion

    #endregion

    #region Constructor

    internal InstallForm()
    {
      InitializeComponent();
    }

    #endregion

    #region Methods

    #region Localize

    /// <summary>
    /// Sets the window caption and title label for each install type. Only the fresh-setup title is
    /// formatted with the product version. Any other type falls to the default case and keeps its
    /// current texts. RefreshInternal calls this again whenever the welcome page is shown.
    /// </summary>
    internal override void Localize()
    {
      switch (InstallSettings.InstallType)
      {
        case InstallType.Citavi_Setup:
          Text = Resources.InstallForm_Text_Citavi_Setup;
          TitleLabel.Text = string.Format(Resources.InstallForm_Title_Citavi_Setup, InstallSettings.ProductVersionString);
          break;
        case InstallType.Citavi_Update:
          Text = Resources.InstallForm_Text_Citavi_Update;
          TitleLabel.Text = Resources.InstallForm_Title_Citavi_Update;
          break;
        case InstallType.Internet_Explorer_Picker_Setup:
          Text = Resources.InstallForm_Text_Internet_Explorer_Picker;
          TitleLabel.Text = Resources.InstallForm_Title_Internet_Explorer_Picker;
          break;
        case InstallType.Pdf_Picker_Setup:
          Text = Resources.InstallForm_Text_Pdf_Picker;
          TitleLabel.Text = Resources.InstallForm_Title_Pdf_Picker;
          break;
        default:
          break;
      }
      base.Localize();
    }
    #endregion

    #region PreparPanels

    /// <summary>
    /// For a fresh setup the order is welcome, license, folder, components, picker, trusted mode,
    /// progress and finish, so indices 0 to 7. In an update, the folder, picker and trusted-mode
    /// pages are added only when the registry settings fail to apply or give no existing install
    /// path. Otherwise the update runs with four pages. The first panel is activated once the list
    /// is complete.
    /// </summary>
    private void PreparePanels()
    {
      #region Shared
      AddPanel(new InstallWelcomePanel(this));
      AddPanel(new InstallLicensePanel(this));
      #endregion
      
      #region Specifics
      switch (InstallSettings.InstallType)
      {
        case InstallType.Citavi_Setup:
          AddPanel(new InstallFolderBrowserPanel(this));
          AddPanel(new InstallComponentsPanel(this));
          AddPanel(new InstallPickerPanel(this));
          AddPanel(new InstallPdfPickerTrustedModePanel(this));
          break;
        case InstallType.Citavi_Update:
          // A true result still needs a usable path, which the next check tests; a false result
          // always adds the pages.
          var success = InstallSettings.ApplyInstallSettingsFromRegistry();
          if (success == true)
          {
              if (string.IsNullOrEmpty(InstallSettings.InstallPath) || !System.IO.Directory.Exists(InstallSettings.InstallPath))
              {
                  AddPanel(new InstallFolderBrowserPanel(this));
                  AddPanel(new InstallPickerPanel(this));
                  AddPanel(new InstallPdfPickerTrustedModePanel(this));
              }
          }
          else
          {
              AddPanel(new InstallFolderBrowserPanel(this));
              AddPanel(new InstallPickerPanel(this));
              AddPanel(new InstallPdfPickerTrustedModePanel(this));
          }
          
          break;
        default:
          break;
      }
      #endregion
      
      #region Shared
      AddPanel(new ProgressPanel(this));
      AddPanel(new FinishPanel(this));
      #endregion
      PanelList[0].Activate();
    }
    #endregion

    #region RefreshInternal

    /// <summary>
    /// Only the first panel type test that matches takes effect. The trusted-mode page has no
    /// branch, so it keeps the step text left by the page before it. The finally block runs the
    /// base refresh even if a branch throws.
    /// </summary>
    internal override void RefreshInternal()
    {
      try
      {
        if (PanelList[CurrentPage] is InstallFolderBrowserPanel)
        {
          TitleLabel.Text = Resources.InstallForm_FolderBrowser_Title_1;
          SetStatusIcon(Icons.CitaviInstallation);
          if (InstallSettings.InstallType == InstallType.Citavi_Setup)
          {
              SetStepText(3, 7);
          }

        }
        else if (PanelList[CurrentPage] is InstallComponentsPanel)
        {
          TitleLabel.Text = Resources.InstallForm_Components_Title_1;
          SetStatusIcon(Icons.CitaviInstallation);
          if (InstallSettings.InstallType == InstallType.Citavi_Setup)
          {
              SetStepText(4, 7);
          }

        }
        else if (PanelList[CurrentPage] is InstallNoAdminRightsPanel)
        {
          TitleLabel.Text = Resources.InstallForm_NoAdminRights_Title_1;
        }
        else if (PanelList[CurrentPage] is InstallPickerPanel)
        {
          TitleLabel.Text = Resources.InstallForm_Picker_Title_1;
          if (InstallSettings.InstallType == InstallType.Citavi_Setup)
          {
              SetStepText(5, 7);
          }
        }
        else if (PanelList[CurrentPage] is ProgressPanel)
        {
          // Brought to front, presumably so the progress panel does not hide the title.
          TitleLabel.BringToFront();
          if (InstallSettings.InstallType == InstallType.Citavi_Update)
          {
            TitleLabel.Text = Resources.InstallForm_InstallProgress_CitaviUpdate;
          }
          else
          {
            TitleLabel.Text = string.Format(Resources.InstallForm_InstallProgress_Title_1, ResourceHelper.GetProductDisplayName(InstallSettings.InstallType));
          }
          if (InstallSettings.InstallType == InstallType.Citavi_Setup)
          {
              SetStepText(6, 7);
          }
        }
        else if (PanelList[CurrentPage] is FinishPanel)
        {
          TitleLabel.Text = Resources.InstallForm_Finish_Title_1;
          SetStatusIcon(Icons.Programmicon);
          if (InstallSettings.InstallType == InstallType.Citavi_Setup)
          {
              SetStepText(7, 7);
          }
        }
        else if (PanelList[CurrentPage] is InstallWelcomePanel)
        {
          // Coming back to the welcome page restores the type-specific title that later pages
          // overwrote.
          Localize();
          if (InstallSettings.InstallType == InstallType.Citavi_Setup)
          {
              SetStepText(1, 7);
          }
          else
          {
              SetStepText(-1, -1);
          }

        }
        else if (PanelList[CurrentPage] is InstallLicensePanel)
        {
          TitleLabel.Text = Resources.InstallForm_License_Title_1;
          if (InstallSettings.InstallType == InstallType.Citavi_Setup)
          {
              SetStepText(2, 7);
          }
        }
      }
      finally
      {
        base.RefreshInternal();
      }
    }
    #endregion

    #region ShowPage

    /// <summary>
    /// currentPage is passed by ref, so the caller sees any change made here. For example, in a
    /// fresh setup without the PDF picker option, moving to index 5 (trusted mode) becomes 6, the
    /// progress page. The skip also happens when the page's UseTrustMode is false.
    /// </summary>
    internal override void ShowPage(ref int currentPage)
    {
      if (PanelList[currentPage] is InstallPdfPickerTrustedModePanel)
      {
        if (!((InstallPdfPickerTrustedModePanel)PanelList[currentPage]).UseTrustMode || ((InstallSettings.InstallOptions & InstallOptions.InstallPdfPicker) != InstallOptions.InstallPdfPicker))
          currentPage = currentPage + 1;
      }

      // Index 1 is always the license page. If the process check fails, the index is reset to 0
      // and the method returns without changing CurrentPage or activating a panel.
      if (currentPage == 1)
      {
        // Prerequisites are satisfied if no Citavi or picker process is running
        if (!Environment.ValidateCitaviAndPickerProcesses(this))
        {
          currentPage = 0;
          return;
        }
        Environment.CloseRunningBackups();
      }

      // CurrentPage is set before RefreshInternal because that method reads it.
      CurrentPage = currentPage;
      PanelList[currentPage].Activate();
      PanelList[currentPage].BringToFront();
      RefreshInternal();
    }
    #endregion

    #endregion

    #region Components Designer generated code
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // components stays null unless designer code creates it, so the check avoids disposing
      // nothing.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Sets the form size and icon and connects the KeyDown handler used for license scrolling.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(InstallForm));
            this.SuspendLayout();
            // 
            // InstallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 384);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InstallForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InstallForm_KeyDown);
            this.ResumeLayout(false);
    }
    #endregion
    #endregion
  }
}
