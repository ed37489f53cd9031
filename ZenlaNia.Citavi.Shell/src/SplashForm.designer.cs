namespace ZenlaNia.Citavi.Shell
{
    partial class SplashForm
    {
        private System.ComponentModel.IContainer components = null;

        private ZenlaNia.Controls.DotNetProgressBarWithColor mainProgressBar;
        private System.Windows.Forms.Timer loadTimer;
        private System.Windows.Forms.Label startLabel;
        private System.Windows.Forms.PictureBox iconPictureBox;
        private System.Windows.Forms.Panel BorderPanel;

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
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
            this.components = new System.ComponentModel.Container();
            this.mainProgressBar = new ZenlaNia.Controls.DotNetProgressBarWithColor();
            this.loadTimer = new System.Windows.Forms.Timer(this.components);
            this.startLabel = new System.Windows.Forms.Label();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this.BorderPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
            this.BorderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainProgressBar
            // 
            this.mainProgressBar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mainProgressBar.Location = new System.Drawing.Point(10, 75);
            this.mainProgressBar.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.mainProgressBar.Name = "mainProgressBar";
            this.mainProgressBar.Size = new System.Drawing.Size(390, 10);
            this.mainProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.mainProgressBar.TabIndex = 0;
            // 
            // loadTimer
            // 
            this.loadTimer.Enabled = true;
            this.loadTimer.Tick += new System.EventHandler(this.loadTimer_Tick);
            // 
            // startLabel
            // 
            this.startLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.startLabel.Location = new System.Drawing.Point(77, 95);
            this.startLabel.Name = "startLabel";
            this.startLabel.Size = new System.Drawing.Size(253, 16);
            this.startLabel.TabIndex = 1;
            this.startLabel.Text = "Citavi wird gestartet";
            this.startLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.iconPictureBox.BackgroundImage = Citavi.Shell.Properties.Resources.CitaviLogo;
            this.iconPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.iconPictureBox.Location = new System.Drawing.Point(121, 10);
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.Size = new System.Drawing.Size(181, 55);
            this.iconPictureBox.TabIndex = 2;
            this.iconPictureBox.TabStop = false;
            // 
            // BorderPanel
            // 
            this.BorderPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BorderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BorderPanel.Controls.Add(this.iconPictureBox);
            this.BorderPanel.Controls.Add(this.mainProgressBar);
            this.BorderPanel.Controls.Add(this.startLabel);
            this.BorderPanel.Location = new System.Drawing.Point(5, 5);
            this.BorderPanel.Name = "BorderPanel";
            this.BorderPanel.Size = new System.Drawing.Size(412, 121);
            this.BorderPanel.TabIndex = 3;
            // 
            // SplashForm
            // 
            this.ClientSize = new System.Drawing.Size(422, 131);
            this.Controls.Add(this.BorderPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "SplashForm";
            this.Padding = new System.Windows.Forms.Padding(20);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Splash";
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
            this.BorderPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
