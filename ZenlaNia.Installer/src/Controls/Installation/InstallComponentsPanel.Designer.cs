using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls.Installation
{
  partial class InstallComponentsPanel
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    private CheckBox quicklaunchCheckBox;
    private CheckBox desktopCheckBox;
    private Label titleLabel;
    private CheckBox directImportBibTeXCheckBox;
    private CheckBox directImportEndNoteCheckBox;
    private CheckBox directImportRISCheckBox;
    private CheckBox directImportOvidCheckBox;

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
      this.quicklaunchCheckBox = new System.Windows.Forms.CheckBox();
      this.desktopCheckBox = new System.Windows.Forms.CheckBox();
      this.titleLabel = new System.Windows.Forms.Label();
      this.directImportEndNoteCheckBox = new System.Windows.Forms.CheckBox();
      this.directImportRISCheckBox = new System.Windows.Forms.CheckBox();
      this.directImportBibTeXCheckBox = new System.Windows.Forms.CheckBox();
      this.directImportOvidCheckBox = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // quicklaunchCheckBox
      // 
      this.quicklaunchCheckBox.Checked = true;
      this.quicklaunchCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.quicklaunchCheckBox.Location = new System.Drawing.Point(3, 70);
      this.quicklaunchCheckBox.Name = "quicklaunchCheckBox";
      this.quicklaunchCheckBox.Size = new System.Drawing.Size(367, 24);
      this.quicklaunchCheckBox.TabIndex = 5;
      this.quicklaunchCheckBox.Text = "Schnellstart";
      this.quicklaunchCheckBox.UseVisualStyleBackColor = true;
      // 
      // desktopCheckBox
      // 
      this.desktopCheckBox.Checked = true;
      this.desktopCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.desktopCheckBox.Location = new System.Drawing.Point(3, 45);
      this.desktopCheckBox.Name = "desktopCheckBox";
      this.desktopCheckBox.Size = new System.Drawing.Size(367, 24);
      this.desktopCheckBox.TabIndex = 4;
      this.desktopCheckBox.Text = "Desktop";
      this.desktopCheckBox.UseVisualStyleBackColor = true;
      // 
      // titleLabel
      // 
      this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.titleLabel.Location = new System.Drawing.Point(0, 20);
      this.titleLabel.Name = "titleLabel";
      this.titleLabel.Size = new System.Drawing.Size(267, 18);
      this.titleLabel.TabIndex = 3;
      this.titleLabel.Text = "Unsere Empfehlungen:";
      // 
      // directImportEndNoteCheckBox
      // 
      this.directImportEndNoteCheckBox.AutoSize = true;
      this.directImportEndNoteCheckBox.Checked = true;
      this.directImportEndNoteCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.directImportEndNoteCheckBox.Location = new System.Drawing.Point(3, 122);
      this.directImportEndNoteCheckBox.Name = "directImportEndNoteCheckBox";
      this.directImportEndNoteCheckBox.Size = new System.Drawing.Size(258, 19);
      this.directImportEndNoteCheckBox.TabIndex = 0;
      this.directImportEndNoteCheckBox.Text = "EndNote Tagged -Dateien (.enw, .endnote)";
      this.directImportEndNoteCheckBox.UseVisualStyleBackColor = true;
      // 
      // directImportRISCheckBox
      // 
      this.directImportRISCheckBox.AutoSize = true;
      this.directImportRISCheckBox.Checked = true;
      this.directImportRISCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.directImportRISCheckBox.Location = new System.Drawing.Point(3, 172);
      this.directImportRISCheckBox.Name = "directImportRISCheckBox";
      this.directImportRISCheckBox.Size = new System.Drawing.Size(121, 19);
      this.directImportRISCheckBox.TabIndex = 0;
      this.directImportRISCheckBox.Text = "RIS-Dateien (.ris)";
      this.directImportRISCheckBox.UseVisualStyleBackColor = true;
      // 
      // directImportBibTeXCheckBox
      // 
      this.directImportBibTeXCheckBox.AutoSize = true;
      this.directImportBibTeXCheckBox.Checked = true;
      this.directImportBibTeXCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.directImportBibTeXCheckBox.Location = new System.Drawing.Point(3, 97);
      this.directImportBibTeXCheckBox.Name = "directImportBibTeXCheckBox";
      this.directImportBibTeXCheckBox.Size = new System.Drawing.Size(142, 19);
      this.directImportBibTeXCheckBox.TabIndex = 0;
      this.directImportBibTeXCheckBox.Text = "BibTeX-Dateien (.bib)";
      this.directImportBibTeXCheckBox.UseVisualStyleBackColor = true;
      // 
      // directImportOvidCheckBox
      // 
      this.directImportOvidCheckBox.AutoSize = true;
      this.directImportOvidCheckBox.Checked = true;
      this.directImportOvidCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.directImportOvidCheckBox.Location = new System.Drawing.Point(3, 147);
      this.directImportOvidCheckBox.Name = "directImportOvidCheckBox";
      this.directImportOvidCheckBox.Size = new System.Drawing.Size(130, 19);
      this.directImportOvidCheckBox.TabIndex = 8;
      this.directImportOvidCheckBox.Text = "Ovid-Dateien (.ovd)";
      this.directImportOvidCheckBox.UseVisualStyleBackColor = true;
      // 
      // InstallComponentsPanel
      // 
      this.Controls.Add(this.directImportOvidCheckBox);
      this.Controls.Add(this.directImportEndNoteCheckBox);
      this.Controls.Add(this.directImportRISCheckBox);
      this.Controls.Add(this.directImportBibTeXCheckBox);
      this.Controls.Add(this.quicklaunchCheckBox);
      this.Controls.Add(this.desktopCheckBox);
      this.Controls.Add(this.titleLabel);
      this.Name = "InstallComponentsPanel";
      this.Size = new System.Drawing.Size(372, 235);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }

}
