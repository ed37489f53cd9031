/*
 * Creates and lays out the child controls of a 450 by 72 panel that shows one background task's
 * icon and name, up to two action links and a go-to link. Each link is wired to its click handler
 * here.
 */
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.BackgroundTasks
{
  /// <summary>
  /// Class for displaying messages regarding the latest background tasks.
  /// </summary>
  partial class BackgroundTaskGridControl
  {
    #region Components

    private System.ComponentModel.IContainer components = null;
    private PictureBox imagePictureBox;
    private ZenlaNia.Controls.Label taskFaultedLabel;
    private ZenlaNia.Controls.Label action2Label;
    private ZenlaNia.Controls.Label action1Label;
    private ZenlaNia.Controls.Label goToLabel;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Only the components container is disposed here; base.Dispose then disposes the child
      // controls held in Controls.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.imagePictureBox = new System.Windows.Forms.PictureBox();
      this.taskFaultedLabel = new ZenlaNia.Controls.Label();
      this.action2Label = new ZenlaNia.Controls.Label();
      this.action1Label = new ZenlaNia.Controls.Label();
      this.goToLabel = new ZenlaNia.Controls.Label();
      ((System.ComponentModel.ISupportInitialize)(this.imagePictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // imagePictureBox
      // 
      this.imagePictureBox.Location = new System.Drawing.Point(3, 5);
      this.imagePictureBox.Name = "imagePictureBox";
      this.imagePictureBox.Size = new System.Drawing.Size(23, 23);
      this.imagePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.imagePictureBox.TabIndex = 0;
      this.imagePictureBox.TabStop = false;
      // 
      // taskFaultedLabel
      // 
      this.taskFaultedLabel.AutoSize = false;
      this.taskFaultedLabel.Location = new System.Drawing.Point(43, 8);
      this.taskFaultedLabel.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
      this.taskFaultedLabel.MaximumSize = new System.Drawing.Size(308, 20);
      this.taskFaultedLabel.Name = "taskFaultedLabel";
      this.taskFaultedLabel.Size = new System.Drawing.Size(308, 20);
      this.taskFaultedLabel.TabIndex = 1;
      this.taskFaultedLabel.Text = "Text.";
      // 
      // action2Label
      // 
      this.action2Label.Location = new System.Drawing.Point(43, 52);
      this.action2Label.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
      this.action2Label.Name = "action2Label";
      this.action2Label.ShowFocusRectangle = false;
      this.action2Label.Size = new System.Drawing.Size(51, 15);
      this.action2Label.Style = ZenlaNia.Controls.LabelStyle.Link;
      this.action2Label.TabIndex = 3;
      this.action2Label.TabStop = true;
      this.action2Label.Text = "Action 2";
      this.action2Label.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Action2LinkClicked);
      // 
      // action1Label
      // 
      this.action1Label.Location = new System.Drawing.Point(43, 32);
      this.action1Label.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
      this.action1Label.Name = "action1Label";
      this.action1Label.ShowFocusRectangle = false;
      this.action1Label.Size = new System.Drawing.Size(51, 15);
      this.action1Label.Style = ZenlaNia.Controls.LabelStyle.Link;
      this.action1Label.TabIndex = 2;
      this.action1Label.TabStop = true;
      this.action1Label.Text = "Action 1";
      this.action1Label.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Action1LinkClicked);
      // 
      // goToLabel
      // 
      this.goToLabel.Location = new System.Drawing.Point(357, 8);
      this.goToLabel.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
      this.goToLabel.Name = "goToLabel";
      this.goToLabel.ShowFocusRectangle = false;
      this.goToLabel.Size = new System.Drawing.Size(75, 15);
      this.goToLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
      this.goToLabel.TabIndex = 4;
      this.goToLabel.TabStop = true;
      this.goToLabel.Text = "Gehe zu Titel";
      this.goToLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.goToLabel_LinkClicked);
      // 
      // BackgroundTaskGridControl
      // 
      this.Controls.Add(this.goToLabel);
      this.Controls.Add(this.action2Label);
      this.Controls.Add(this.action1Label);
      this.Controls.Add(this.taskFaultedLabel);
      this.Controls.Add(this.imagePictureBox);
      this.Name = "BackgroundTaskGridControl";
      this.Size = new System.Drawing.Size(450, 72);
      ((System.ComponentModel.ISupportInitialize)(this.imagePictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    #endregion
  }
}
