using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls.Custom
{
  partial class ErrorPanel
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;
    private Label titleLabel;
    private Button sendMailButton;
    private Panel exceptionPanel;
    private System.Windows.Forms.RichTextBox exceptionRichTextBox;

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
      this.titleLabel = new System.Windows.Forms.Label();
      this.sendMailButton = new System.Windows.Forms.Button();
      this.exceptionPanel = new System.Windows.Forms.Panel();
      this.exceptionRichTextBox = new System.Windows.Forms.RichTextBox();
      this.SuspendLayout();
      // 
      // titleLabel
      // 
      this.titleLabel.AutoSize = true;
      this.titleLabel.Location = new System.Drawing.Point(3, 0);
      this.titleLabel.Name = "titleLabel";
      this.titleLabel.Size = new System.Drawing.Size(184, 15);
      this.titleLabel.TabIndex = 0;
      this.titleLabel.Text = "Leider ist ein Fehler aufgetreten.";
      // 
      // sendMailButton
      // 
      this.sendMailButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.sendMailButton.Location = new System.Drawing.Point(287, 209);
      this.sendMailButton.Name = "sendMailButton";
      this.sendMailButton.Size = new System.Drawing.Size(85, 23);
      this.sendMailButton.TabIndex = 1;
      this.sendMailButton.Text = "Senden";
      this.sendMailButton.UseVisualStyleBackColor = true;
      this.sendMailButton.Click += new System.EventHandler(this.sendMailButton_Click);
      // 
      // exceptionPanel
      // 
      this.exceptionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.exceptionPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(136)))), ((int)(((byte)(16)))));
      this.exceptionPanel.Location = new System.Drawing.Point(1, 31);
      this.exceptionPanel.Name = "exceptionPanel";
      this.exceptionPanel.Size = new System.Drawing.Size(371, 172);
      this.exceptionPanel.TabIndex = 3;
      // 
      // exceptionRichTextBox
      // 
      this.exceptionRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.exceptionRichTextBox.BackColor = System.Drawing.Color.White;
      this.exceptionRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.exceptionRichTextBox.Location = new System.Drawing.Point(2, 32);
      this.exceptionRichTextBox.Margin = new System.Windows.Forms.Padding(1);
      this.exceptionRichTextBox.Name = "exceptionRichTextBox";
      this.exceptionRichTextBox.ReadOnly = true;
      this.exceptionRichTextBox.Size = new System.Drawing.Size(369, 170);
      this.exceptionRichTextBox.TabIndex = 0;
      this.exceptionRichTextBox.TabStop = false;
      this.exceptionRichTextBox.Text = "";
      // 
      // ErrorPanel
      // 
      this.Controls.Add(this.exceptionRichTextBox);
      this.Controls.Add(this.exceptionPanel);
      this.Controls.Add(this.sendMailButton);
      this.Controls.Add(this.titleLabel);
      this.Name = "ErrorPanel";
      this.Size = new System.Drawing.Size(372, 235);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
