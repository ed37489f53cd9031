/*
 * Runs the uninstall wizard with three pages: welcome, progress and finish. The constructor loads
 * the uninstall settings from the registry before building the panels, so the panels are created
 * with those settings in place. Moving to the progress page is refused while the product is
 * running.
 */
using ZenlaNia.Installer.Controls;
using ZenlaNia.Installer.Controls.Custom;
using ZenlaNia.Installer.Controls.Uninstallation;
using ZenlaNia.Installer.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Icons = ZenlaNia.Installer.Properties.Icons;

namespace ZenlaNia.Installer.Forms
{
  internal class UninstallForm : FormBase
  {

    #region Overwritten Methods

    #region OnLoad

    protected override void OnLoad(System.EventArgs e)
    {
      SetStatusIcon(Icons.Remove);
      base.OnLoad(e);
    }

    #endregion

    #endregion

    #region Constructor

    /// <summary>
    /// The registry read and panel setup are skipped when DesignMode reports true.
    /// </summary>
    internal UninstallForm()
    {
      InitializeComponent();

      if(!this.DesignMode)
      {
        InstallSettings.ApplyInstallSettingsFromRegistryForUninstall();
        PreparePanels();
      }
    }

    #endregion

    #region Methods

    #region PreparePanels

    /// <summary>
    /// Indices 0, 1 and 2; ShowPage relies on index 1 being the progress page.
    /// </summary>
    private void PreparePanels()
    {
      AddPanel(new UninstallWelcomePanel(this));
      AddPanel(new ProgressPanel(this));
      AddPanel(new FinishPanel(this));
    }
    #endregion

    #region RefreshInternal

    internal override void RefreshInternal()
    {
      try
      {
        if (PanelList[CurrentPage] is ProgressPanel)
        {
          TitleLabel.BringToFront();
          TitleLabel.Text = Resources.UninstallForm_Progress_Title;
        }
        else if (PanelList[CurrentPage] is FinishPanel)
        {
          // On the last page the next button is relabelled as the finish button.
          NextButton.Text = Resources.Button_Finish_Text;
        }
      }
      finally
      {
        base.RefreshInternal();
      }
    }

    internal override void Localize()
    {
      Text = Resources.UninstallForm_Text_Citavi;
      TitleLabel.Text = Resources.UninstallForm_Title;
      base.Localize();
    }

    /// <summary>
    /// Entering index 1 starts the progress page. If the product is running, the index is reset to
    /// 0 and nothing changes. Unlike the install form, this method refreshes before activating the
    /// panel.
    /// </summary>
    internal override void ShowPage(ref int currentPage)
    {
      if (currentPage == 1)
      {
        if (Environment.IsCitaviRunning(this))
        {
          currentPage = 0;
          return;
        }
      }

      CurrentPage = currentPage;
      RefreshInternal();
      PanelList[currentPage].Activate();
      PanelList[currentPage].BringToFront();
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
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(UninstallForm));
            this.SuspendLayout();
            // 
            // UninstallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 384);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UninstallForm";
            this.Text = "UninstallForm";
            this.ResumeLayout(false);
    }
    #endregion
    #endregion
  }
}
