/*
 * Shows a single progress page with no navigation buttons and closes with OK as soon as a page
 * change is requested. FormBase.OnClosing skips its question for this form, and because the
 * progress page sits at index 0 it is not held open there.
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
  public class ReducedInstallForm : FormBase
  {
    #region Form

    protected override void OnLoad(EventArgs e)
    {
      this.CancelButton.Visible = false;
      this.NextButton.Visible = false;
      this.BackButton.Visible = false;

      this.Text = Resources.InstallForm_Text_Citavi_Setup;
      this.TitleLabel.Text = String.Format(Resources.InstallForm_InstallProgress_Title_1, ResourceHelper.GetProductDisplayName(InstallSettings.InstallType));

      this.SetStatusIcon(Icons.CitaviInstallation);

      // The only page. It is activated directly because no ShowPage call is made on load.
      this.AddPanel(new ProgressPanel(this));

      this.PanelList[0].Activate();
      base.OnLoad(e);
    }

    #endregion

    #region Constructor

    public ReducedInstallForm()
      : base()
    {
      InitializeComponent();
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Any page change ends the form with OK instead of showing another page.
    /// </summary>
    internal override void ShowPage(ref int currentPage)
    {
      //form can be closed as page 1 has been finished
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    #endregion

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
      this.SuspendLayout();
      // 
      // ReducedInstallForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(576, 384);
      this.Name = "ReducedInstallForm";
      this.ResumeLayout(false);
    }
    #endregion
  }
}
