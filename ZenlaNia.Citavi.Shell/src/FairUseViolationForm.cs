/*
 * Shows a fixed-size window with an image and a formatted text that reports a size passed in by
 * the caller, converted from megabytes to gigabytes. The size is stored in the constructor and
 * inserted into the text during Localize, and the OK button closes the window.
 */
using System;
using System.ComponentModel;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    internal class FairUseViolationForm : FormBase
    {
        /// <summary>
        /// This is the size in megabytes given by the caller. It is kept until Localize formats it.
        /// </summary>
        double _sizeInMb;
        private System.Windows.Forms.PictureBox fairUsePictureBox;
        private FormattedLinkLabel textLabel;
        private System.Windows.Forms.Panel panel1;
        private Button okButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructor

        internal FairUseViolationForm(System.Windows.Forms.Form parent, double sizeInMb) : base(parent)
        {
            // The parent is set as the owner explicitly, in addition to being passed to the base
            // constructor.
            Owner = parent;
            _sizeInMb = sizeInMb;
            InitializeComponent();
        }
        #endregion

        protected override void OnLoad(System.EventArgs e)
        {
            // Scaling is applied before base.OnLoad runs, so the layout is already adjusted when
            // the load handlers see it.
            base.ApplyScaling();
            base.OnLoad(e);
        }
        public override void Localize()
        {
            base.Localize();
            okButton.Text = Resources.ControlTexts.okButton;
            // The "F" format writes the converted gigabyte value with the culture's default number
            // of decimal places.
            textLabel.Value = Strings.FairUseVialotationText.FormatString(LongUtility.MegabytesToGigabytes(_sizeInMb).ToString("F"));
        }
        private void okButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FairUseViolationForm));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            fairUsePictureBox = new System.Windows.Forms.PictureBox();
            textLabel = new FormattedLinkLabel();
            panel1 = new System.Windows.Forms.Panel();
            okButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(fairUsePictureBox)).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // fairUsePictureBox
            // 
            fairUsePictureBox.Dock = System.Windows.Forms.DockStyle.Left;
            fairUsePictureBox.Image = Citavi.Shell.Properties.Resources.FairUseTooMuch;
            fairUsePictureBox.Location = new System.Drawing.Point(0, 0);
            fairUsePictureBox.Name = "fairUsePictureBox";
            fairUsePictureBox.Size = new System.Drawing.Size(320, 328);
            fairUsePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            fairUsePictureBox.TabIndex = 0;
            fairUsePictureBox.TabStop = false;
            // 
            // textLabel
            // 
            appearance3.FontData.UnderlineAsString = "True";
            textLabel.ActiveLinkAppearance = appearance3;
            appearance1.FontData.BoldAsString = "False";
            appearance1.FontData.ItalicAsString = "False";
            appearance1.FontData.Name = "Segoe UI";
            appearance1.FontData.SizeInPoints = 9F;
            appearance1.FontData.StrikeoutAsString = "False";
            appearance1.FontData.UnderlineAsString = "False";
            appearance1.TextVAlignAsString = "Middle";
            textLabel.Appearance = appearance1;
            textLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance2.FontData.UnderlineAsString = "True";
            textLabel.HotTrackLinkAppearance = appearance2;
            appearance4.FontData.UnderlineAsString = "False";
            appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            textLabel.LinkAppearance = appearance4;
            textLabel.Location = new System.Drawing.Point(320, 0);
            textLabel.Name = "textLabel";
            textLabel.Padding = new System.Drawing.Size(10, 0);
            textLabel.Size = new System.Drawing.Size(371, 269);
            textLabel.TabIndex = 1;
            textLabel.TabStop = true;
            textLabel.Value = resources.GetString("textLabel.Value");
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            textLabel.VisitedLinkAppearance = appearance5;
            // 
            // panel1
            // 
            panel1.Controls.Add(okButton);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(320, 269);
            panel1.Name = "panel1";
            panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            panel1.Size = new System.Drawing.Size(371, 59);
            panel1.TabIndex = 3;
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            okButton.Location = new System.Drawing.Point(274, 16);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(88, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // FairUseViolationForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(691, 328);
            Controls.Add(textLabel);
            Controls.Add(panel1);
            Controls.Add(fairUsePictureBox);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FairUseViolationForm";
            Text = "FairUseViolationForm";
            ((System.ComponentModel.ISupportInitialize)(fairUsePictureBox)).EndInit();
            panel1.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion
    }
}
