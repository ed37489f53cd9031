using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls
{
  partial class InstallNoAdminRightsPanel
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;
    private Label infoLabel;

    #region Component Designer generated code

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

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.infoLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // infoLabel
      // 
      this.infoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.infoLabel.Location = new System.Drawing.Point(0, 0);
      this.infoLabel.Name = "infoLabel";
      this.infoLabel.Size = new System.Drawing.Size(372, 235);
      this.infoLabel.TabIndex = 0;
      this.infoLabel.Text = "...";
      // 
      // InstallNoAdminRightsPanel
      // 
      this.Controls.Add(this.infoLabel);
      this.Name = "InstallNoAdminRightsPanel";
      this.Size = new System.Drawing.Size(372, 235);
      this.ResumeLayout(false);
    }

    #endregion

  }
}
