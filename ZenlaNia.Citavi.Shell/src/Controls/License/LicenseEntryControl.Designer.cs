namespace ZenlaNia.Citavi.Shell.Controls.License
{
    partial class LicenseEntryControl
    {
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

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            this.licenseNameLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.contentFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.formattedLinkLabel1 = new ZenlaNia.Controls.FormattedLinkLabel();
            this.formattedLinkLabel2 = new ZenlaNia.Controls.FormattedLinkLabel();
            this.contentFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // licenseNameLabel
            // 
            appearance1.FontData.UnderlineAsString = "True";
            this.licenseNameLabel.ActiveLinkAppearance = appearance1;
            appearance2.FontData.BoldAsString = "True";
            this.licenseNameLabel.Appearance = appearance2;
            this.licenseNameLabel.AutoSize = true;
            appearance3.FontData.UnderlineAsString = "True";
            this.licenseNameLabel.HotTrackLinkAppearance = appearance3;
            appearance4.FontData.UnderlineAsString = "False";
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.licenseNameLabel.LinkAppearance = appearance4;
            this.licenseNameLabel.Location = new System.Drawing.Point(5, 5);
            this.licenseNameLabel.Name = "licenseNameLabel";
            this.licenseNameLabel.Size = new System.Drawing.Size(165, 17);
            this.licenseNameLabel.TabIndex = 0;
            this.licenseNameLabel.TabStop = true;
            this.licenseNameLabel.Value = "Citavi 7 for Windows - Home";
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.licenseNameLabel.VisitedLinkAppearance = appearance5;
            this.licenseNameLabel.WrapText = false;
            // 
            // contentFlowLayoutPanel
            // 
            this.contentFlowLayoutPanel.AutoSize = true;
            this.contentFlowLayoutPanel.Controls.Add(this.formattedLinkLabel1);
            this.contentFlowLayoutPanel.Controls.Add(this.formattedLinkLabel2);
            this.contentFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.contentFlowLayoutPanel.Location = new System.Drawing.Point(5, 25);
            this.contentFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentFlowLayoutPanel.MaximumSize = new System.Drawing.Size(602, 0);
            this.contentFlowLayoutPanel.Name = "contentFlowLayoutPanel";
            this.contentFlowLayoutPanel.Size = new System.Drawing.Size(602, 62);
            this.contentFlowLayoutPanel.TabIndex = 1;
            this.contentFlowLayoutPanel.WrapContents = false;
            // 
            // formattedLinkLabel1
            // 
            appearance6.FontData.UnderlineAsString = "True";
            this.formattedLinkLabel1.ActiveLinkAppearance = appearance6;
            appearance7.FontData.BoldAsString = "False";
            appearance7.FontData.ItalicAsString = "False";
            appearance7.FontData.Name = "Segoe UI";
            appearance7.FontData.SizeInPoints = 9F;
            appearance7.FontData.StrikeoutAsString = "False";
            appearance7.FontData.UnderlineAsString = "False";
            this.formattedLinkLabel1.Appearance = appearance7;
            this.formattedLinkLabel1.AutoSize = true;
            appearance8.FontData.UnderlineAsString = "True";
            this.formattedLinkLabel1.HotTrackLinkAppearance = appearance8;
            appearance9.FontData.UnderlineAsString = "False";
            appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.formattedLinkLabel1.LinkAppearance = appearance9;
            this.formattedLinkLabel1.Location = new System.Drawing.Point(3, 3);
            this.formattedLinkLabel1.MaximumSize = new System.Drawing.Size(607, 0);
            this.formattedLinkLabel1.Name = "formattedLinkLabel1";
            this.formattedLinkLabel1.Size = new System.Drawing.Size(584, 33);
            this.formattedLinkLabel1.TabIndex = 3;
            this.formattedLinkLabel1.TabStop = true;
            this.formattedLinkLabel1.Value = "Ihre Hochschule hat den Campusvertrag verlängert. Sie müssen Ihre Mitgliedschaft " +
    "bestätigen, um diese Lizenz zu aktivieren.";
            appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.formattedLinkLabel1.VisitedLinkAppearance = appearance10;
            // 
            // formattedLinkLabel2
            // 
            appearance11.FontData.UnderlineAsString = "True";
            this.formattedLinkLabel2.ActiveLinkAppearance = appearance11;
            this.formattedLinkLabel2.AutoSize = true;
            appearance12.FontData.UnderlineAsString = "True";
            this.formattedLinkLabel2.HotTrackLinkAppearance = appearance12;
            appearance13.FontData.UnderlineAsString = "False";
            appearance13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.formattedLinkLabel2.LinkAppearance = appearance13;
            this.formattedLinkLabel2.Location = new System.Drawing.Point(3, 42);
            this.formattedLinkLabel2.Name = "formattedLinkLabel2";
            this.formattedLinkLabel2.Size = new System.Drawing.Size(82, 17);
            this.formattedLinkLabel2.TabIndex = 4;
            this.formattedLinkLabel2.TabStop = true;
            this.formattedLinkLabel2.Value = "<a href=\"dummy\">Jetzt anmelden</a>";
            appearance14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.formattedLinkLabel2.VisitedLinkAppearance = appearance14;
            // 
            // LicenseEntryControl
            // 
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(240)))), ((int)(((byte)(246)))));
            this.Controls.Add(this.contentFlowLayoutPanel);
            this.Controls.Add(this.licenseNameLabel);
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.MaximumSize = new System.Drawing.Size(617, 0);
            this.MinimumSize = new System.Drawing.Size(617, 0);
            this.Name = "LicenseEntryControl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(617, 92);
            this.contentFlowLayoutPanel.ResumeLayout(false);
            this.contentFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZenlaNia.Controls.FormattedLinkLabel licenseNameLabel;
        private System.Windows.Forms.FlowLayoutPanel contentFlowLayoutPanel;
        private ZenlaNia.Controls.FormattedLinkLabel formattedLinkLabel1;
        private ZenlaNia.Controls.FormattedLinkLabel formattedLinkLabel2;
    }
}
