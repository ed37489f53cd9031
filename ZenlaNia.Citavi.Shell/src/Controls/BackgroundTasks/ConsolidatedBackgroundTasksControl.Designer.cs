namespace ZenlaNia.Citavi.Shell.Controls.BackgroundTasks
{
    partial class ConsolidatedBackgroundTasksControl
    {
        private global::System.ComponentModel.IContainer components = null;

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
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainPanel = new Infragistics.Win.Misc.UltraPanel();
            this.runningCountLabel = new ZenlaNia.Controls.Label();
            this.succeededCountLabel = new ZenlaNia.Controls.Label();
            this.suceededPictureBox = new global::System.Windows.Forms.PictureBox();
            this.faultedPictureBox = new global::System.Windows.Forms.PictureBox();
            this.progressIndicatorPanel = new Infragistics.Win.Misc.UltraPanel();
            this.taskNameLabel = new ZenlaNia.Controls.Label();
            this.mainPanel.ClientArea.SuspendLayout();
            this.mainPanel.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.suceededPictureBox)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.faultedPictureBox)).BeginInit();
            this.progressIndicatorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            // 
            // mainPanel.ClientArea
            // 
            this.mainPanel.ClientArea.Controls.Add(this.runningCountLabel);
            this.mainPanel.ClientArea.Controls.Add(this.succeededCountLabel);
            this.mainPanel.ClientArea.Controls.Add(this.suceededPictureBox);
            this.mainPanel.ClientArea.Controls.Add(this.faultedPictureBox);
            this.mainPanel.ClientArea.Controls.Add(this.progressIndicatorPanel);
            this.mainPanel.ClientArea.Controls.Add(this.taskNameLabel);
            this.mainPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new global::System.Drawing.Point(0, 0);
            this.mainPanel.Margin = new global::System.Windows.Forms.Padding(0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new global::System.Drawing.Size(525, 25);
            this.mainPanel.TabIndex = 0;
            // 
            // runningCountLabel
            // 
            this.runningCountLabel.AutoSize = false;
            this.runningCountLabel.Location = new global::System.Drawing.Point(367, 4);
            this.runningCountLabel.Margin = new global::System.Windows.Forms.Padding(0, 0, 4, 0);
            this.runningCountLabel.Name = "runningCountLabel";
            this.runningCountLabel.Size = new global::System.Drawing.Size(55, 13);
            this.runningCountLabel.TabIndex = 14;
            this.runningCountLabel.Text = "(100000)";
            // 
            // succeededCountLabel
            // 
            this.succeededCountLabel.AutoSize = false;
            this.succeededCountLabel.Location = new global::System.Drawing.Point(465, 4);
            this.succeededCountLabel.Margin = new global::System.Windows.Forms.Padding(0, 0, 4, 0);
            this.succeededCountLabel.Name = "succeededCountLabel";
            this.succeededCountLabel.Size = new global::System.Drawing.Size(55, 13);
            this.succeededCountLabel.TabIndex = 13;
            this.succeededCountLabel.Text = "(100000)";
            // 
            // suceededPictureBox
            // 
            this.suceededPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.StatusOK_16x;
            this.suceededPictureBox.Location = new global::System.Drawing.Point(445, 3);
            this.suceededPictureBox.Margin = new global::System.Windows.Forms.Padding(2);
            this.suceededPictureBox.Name = "suceededPictureBox";
            this.suceededPictureBox.Size = new global::System.Drawing.Size(18, 18);
            this.suceededPictureBox.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.suceededPictureBox.TabIndex = 12;
            this.suceededPictureBox.TabStop = false;
            // 
            // faultedPictureBox
            // 
            this.faultedPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.StatusFaulted_16x;
            this.faultedPictureBox.Location = new global::System.Drawing.Point(423, 3);
            this.faultedPictureBox.Margin = new global::System.Windows.Forms.Padding(2);
            this.faultedPictureBox.Name = "faultedPictureBox";
            this.faultedPictureBox.Size = new global::System.Drawing.Size(18, 18);
            this.faultedPictureBox.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.faultedPictureBox.TabIndex = 10;
            this.faultedPictureBox.TabStop = false;
            // 
            // progressIndicatorPanel
            // 
            this.progressIndicatorPanel.Location = new global::System.Drawing.Point(267, 3);
            this.progressIndicatorPanel.Margin = new global::System.Windows.Forms.Padding(0);
            this.progressIndicatorPanel.Name = "progressIndicatorPanel";
            this.progressIndicatorPanel.Size = new global::System.Drawing.Size(100, 18);
            this.progressIndicatorPanel.TabIndex = 9;
            // 
            // taskNameLabel
            // 
            this.taskNameLabel.AutoSize = false;
            this.taskNameLabel.Location = new global::System.Drawing.Point(0, 3);
            this.taskNameLabel.Margin = new global::System.Windows.Forms.Padding(0, 0, 4, 0);
            this.taskNameLabel.Name = "taskNameLabel";
            this.taskNameLabel.ShowFocusRectangle = false;
            this.taskNameLabel.Size = new global::System.Drawing.Size(263, 18);
            this.taskNameLabel.Style = global::ZenlaNia.Controls.LabelStyle.Link;
            this.taskNameLabel.TabIndex = 8;
            this.taskNameLabel.TabStop = true;
            this.taskNameLabel.Text = "Projekt speichern";
            this.taskNameLabel.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TaskNameLabelLinkClicked);
            // 
            // ConsolidatedBackgroundTasksControl
            // 
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = global::System.Drawing.Color.White;
            this.Controls.Add(this.mainPanel);
            this.Margin = new global::System.Windows.Forms.Padding(0);
            this.Name = "ConsolidatedBackgroundTasksControl";
            this.Size = new global::System.Drawing.Size(525, 25);
            this.mainPanel.ClientArea.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.suceededPictureBox)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.faultedPictureBox)).EndInit();
            this.progressIndicatorPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraPanel mainPanel;
        private Infragistics.Win.Misc.UltraPanel progressIndicatorPanel;
        private global::ZenlaNia.Controls.Label taskNameLabel;
        private global::ZenlaNia.Controls.Label succeededCountLabel;
        private global::System.Windows.Forms.PictureBox suceededPictureBox;
        private global::System.Windows.Forms.PictureBox faultedPictureBox;
        private global::ZenlaNia.Controls.Label runningCountLabel;
    }
}
