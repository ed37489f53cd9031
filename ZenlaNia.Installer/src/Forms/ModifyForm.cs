/*
 * Runs the modify flow. It reloads the saved settings from the registry, keeps only the browser
 * and PDF picker options, and shows a picker page, then progress and finish pages, with a welcome
 * page first for MSI installations. Page changes go through ShowPage, which sets CurrentPage,
 * updates titles and buttons through RefreshInternal, and then activates the panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenlaNia.Installer.Controls.Installation;
using ZenlaNia.Installer.Controls.Modify;
using ZenlaNia.Installer.Controls.Custom;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Properties;


namespace ZenlaNia.Installer.Forms
{
  internal class ModifyForm : FormBase
  {
    #region Form

    protected override void OnLoad(EventArgs e)
    {
      InstallSettings.ApplyInstallSettingsFromRegistry();
      var installOptions = InstallOptions.None;

      // All options except the three picker flags are dropped; each flag is kept only if the
      // registry values had it set.
      if ((InstallSettings.InstallOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker) { installOptions |= InstallOptions.InstallFirefoxPicker; }
      if ((InstallSettings.InstallOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker) { installOptions |= InstallOptions.InstallInternetExplorerPicker; }
      if ((InstallSettings.InstallOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker) { installOptions |= InstallOptions.InstallPdfPicker; }

      InstallSettings.InstallOptions = installOptions;

      // The panels must exist before RefreshInternal, which indexes PanelList[CurrentPage].
      PreparePanels();
      RefreshInternal();
      SetStatusIcon(Icons.Add);
      // For MSI installations the welcome page is index 0 and is not activated here; otherwise the
      // picker page is shown at once.
      if (!InstallSettings.IsMSIInstallation)
      {
        int i = 0;
        ShowPage(ref i);
      }
      // base.OnLoad calls the Localize override, so its title and button texts are set after the
      // page set-up above.
      base.OnLoad(e);
    }

    #endregion

    #region Constructor
    internal ModifyForm()
      : base()
    {
      InitializeComponent();
    }

    #endregion

    #region Internal Methods

    internal override void Localize()
    {
      this.Text = Resources.ModifyForm_Title;
      this.TitleLabel.Text = Resources.ModifyForm_Title;
      base.Localize();
    }

    internal override void RefreshInternal()
    {
      // Sets the title by panel type. The finally block makes the base button and layout update
      // run even if this part throws.
      try
      {
        if (PanelList[CurrentPage] is ProgressPanel)
        {
          TitleLabel.BringToFront();
          TitleLabel.Text = Resources.Progress_Modify_Title;
        }
        else if (PanelList[CurrentPage] is FinishPanel) { TitleLabel.Text = Resources.ModifyForm_Finish_Modify_Title_1; }
        else if (PanelList[CurrentPage] is ModifyWelcomePanel) { this.Localize(); }
        else if (PanelList[CurrentPage] is InstallPickerPanel) { TitleLabel.Text = Resources.InstallForm_Picker_Title_Modify; }
      }
      finally
      {
        base.RefreshInternal();
      }
    }

    #endregion

    #region Private Methods

    private void PreparePanels()
    {
      // With MSI the pages are welcome 0, picker 1, progress 2 and finish 3; without it they are
      // picker 0, progress 1 and finish 2.
      if (InstallSettings.IsMSIInstallation) { this.AddPanel(new ModifyWelcomePanel(this)); }
      this.AddPanel(new InstallPickerPanel(this));
      this.AddPanel(new ProgressPanel(this));
      this.AddPanel(new FinishPanel(this));

    }

    #endregion

    #region Internal Methods

    internal override void ShowPage(ref int currentPage)
    {
      // The refresh comes before Activate and BringToFront, so the title and buttons already match
      // the page brought to the top.
      this.CurrentPage = currentPage;
      this.RefreshInternal();
      this.PanelList[currentPage].Activate();
      this.PanelList[currentPage].BringToFront();
    }

    #endregion

    private void ModifyForm_KeyDown(object sender, KeyEventArgs e)
    {
      // Page Down and Page Up (Keys.Next and Keys.Prior) scroll the license text while that panel
      // is current.
      if (e.KeyCode == Keys.Next && PanelList[CurrentPage] is InstallLicensePanel)
        Native.ScrollPageDown(((InstallLicensePanel)PanelList[CurrentPage]).LicenseRichTextBox.Handle);

      if (e.KeyCode == Keys.Prior && PanelList[CurrentPage] is InstallLicensePanel)
        Native.ScrollPageUP(((InstallLicensePanel)PanelList[CurrentPage]).LicenseRichTextBox.Handle);
    }

    #region Windows Forms Designer Code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyForm));
      this.SuspendLayout();
      // 
      // ModifyForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(576, 384);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "ModifyForm";
      this.Text = "ModifyForm";
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModifyForm_KeyDown);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
