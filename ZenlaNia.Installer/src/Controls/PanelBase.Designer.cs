using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls
{
  partial class PanelBase
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    private Panel mainPanel;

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
      this.mainPanel = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // mainPanel
      // 
      this.mainPanel.BackColor = System.Drawing.Color.Transparent;
      this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainPanel.Location = new System.Drawing.Point(0, 0);
      this.mainPanel.Name = "mainPanel";
      this.mainPanel.Size = new System.Drawing.Size(325, 325);
      this.mainPanel.TabIndex = 0;
      // 
      // PanelBase
      // 
      this.ForeColor = System.Drawing.Color.Black;
      this.Name = "PanelBase";
      this.Size = new System.Drawing.Size(372, 235);
      this.ResumeLayout(false);

    }

    #endregion

  }
}
