using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.Net;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Represents a form which allows user to see some information about Garvetro.
	/// </summary>
	public class AboutDialog : FormBase
	{
		#region Private Members

		private ZenlaNia.Controls.Button okButton;
		private System.Windows.Forms.Label versionLabel;
		private PictureBox garvetroLogoPictureBox;
		private System.Windows.Forms.Label versionBuildValueLabel;
		private System.Windows.Forms.Label copyrightLabel;
		private ZenlaNia.Controls.Label vistitLabel;
		private ZenlaNia.Controls.Label licenceAgreementLabel;

		#endregion
		#region Overrides
		protected override void OnLoad(System.EventArgs e)
		{
			Environment.ResetVersionCache( );
			versionBuildValueLabel.Text = Environment.InformationalVersion.ToString( );

			garvetroLogoPictureBox.Image = Program.CitaviLogo;
			base.OnLoad( e );
		}
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == System.Windows.Forms.Keys.Escape )
			{
				e.Handled = true;
				Close( );
			}
			base.OnKeyDown( e );
		}

		#endregion

		#region Constructors
		public AboutDialog( )
		{
			InitializeComponent( );
		}
		#endregion

		#region Methods

		public override void Localize( )
		{
			LocalizationSupport.LocalizeControls( this, okButton, versionLabel, copyrightLabel, licenceAgreementLabel );
			base.Localize( );
			UpdateCopyrightYears();
		}

		public override void LocalizeFormText( )
		{
			Text = FormTexts.AboutDialog;
		}
		
		private void UpdateCopyrightYears()
		{
			var year = System.DateTime.Now.Year.ToString();

			copyrightLabel.Text = System.Text.RegularExpressions.Regex.Replace(copyrightLabel.Text, @"(\d{4})-\d{4}", "$1-" + year);
		}
		private void vistitLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OnlineLinks.ShowCitaviOnline(this);
		}
		private void licenceAgreementLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OnlineLinks.OpenURL(this, @"http://www.vendor.example/eula");
		}


		#endregion
		#region Dispose

		private IContainer components = null;
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Resharper

		[System.CodeDom.Compiler.GeneratedCode( "Windows Forms Designer", "2010" )]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this.okButton = new ZenlaNia.Controls.Button();
            this.versionLabel = new System.Windows.Forms.Label();
            this.garvetroLogoPictureBox = new System.Windows.Forms.PictureBox();
            this.versionBuildValueLabel = new System.Windows.Forms.Label();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.vistitLabel = new ZenlaNia.Controls.Label();
            this.licenceAgreementLabel = new ZenlaNia.Controls.Label();
            ((System.ComponentModel.ISupportInitialize)(this.garvetroLogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(590, 299);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(260, 30);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(66, 15);
            this.versionLabel.TabIndex = 1;
            this.versionLabel.Text = "Version:";
            // 
            // garvetroLogoPictureBox
            // 
            this.garvetroLogoPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CitaviLogo;
            this.garvetroLogoPictureBox.Location = new System.Drawing.Point(20, 20);
            this.garvetroLogoPictureBox.Name = "garvetroLogoPictureBox";
            this.garvetroLogoPictureBox.Size = new System.Drawing.Size(175, 58);
            this.garvetroLogoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.garvetroLogoPictureBox.TabIndex = 4;
            this.garvetroLogoPictureBox.TabStop = false;
            // 
            // versionBuildValueLabel
            // 
            this.versionBuildValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.versionBuildValueLabel.Location = new System.Drawing.Point(330, 30);
            this.versionBuildValueLabel.Name = "versionBuildValueLabel";
            this.versionBuildValueLabel.Size = new System.Drawing.Size(242, 15);
            this.versionBuildValueLabel.TabIndex = 7;
            this.versionBuildValueLabel.Text = "3.1243";
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.copyrightLabel.Location = new System.Drawing.Point(260, 110);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(415, 278);
            this.copyrightLabel.TabIndex = 9;
            this.copyrightLabel.Text = resources.GetString("copyrightLabel.Text");
            // 
            // vistitLabel
            // 
            this.vistitLabel.Location = new System.Drawing.Point(20, 110);
            this.vistitLabel.Name = "vistitLabel";
            this.vistitLabel.Size = new System.Drawing.Size(92, 15);
            this.vistitLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.vistitLabel.TabIndex = 10;
            this.vistitLabel.TabStop = true;
            this.vistitLabel.Text = "www.vendor.example";
            this.vistitLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.vistitLabel_LinkClicked);
            // 
            // licenceAgreementLabel
            // 
            this.licenceAgreementLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.licenceAgreementLabel.Location = new System.Drawing.Point(20, 303);
            this.licenceAgreementLabel.Name = "licenceAgreementLabel";
            this.licenceAgreementLabel.Size = new System.Drawing.Size(109, 15);
            this.licenceAgreementLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.licenceAgreementLabel.TabIndex = 11;
            this.licenceAgreementLabel.TabStop = true;
            this.licenceAgreementLabel.Text = "Lizenzvereinbarung";
            this.licenceAgreementLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.licenceAgreementLabel_LinkClicked);
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(684, 331);
            this.Controls.Add(this.licenceAgreementLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.vistitLabel);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.versionBuildValueLabel);
            this.Controls.Add(this.garvetroLogoPictureBox);
            this.Controls.Add(this.versionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::ZenlaNia.Citavi.Shell.Properties.Resources.QuoteBubble;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Garvetro";
            ((System.ComponentModel.ISupportInitialize)(this.garvetroLogoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
