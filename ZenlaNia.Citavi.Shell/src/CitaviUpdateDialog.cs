/*
 * Shows a fixed-size, screen-centred prompt that compares the running version with the one offered
 * by Program.CitaviUpdate and lets the user download or cancel. InitializeComponent builds the
 * layout. Localize then applies localized texts, fills the info text and restyles the download
 * button before the base localization runs. The download button closes the dialog with OK through
 * its DialogResult, while Cancel or Escape closes it with Cancel. Links in the info text call
 * ShowInfo rather than being opened by the label.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Infragistics.Win.FormattedLinkLabel;

namespace ZenlaNia.Citavi.Shell
{
	public class CitaviUpdateDialog : FormBase
	{
		#region Constructors
		public CitaviUpdateDialog(Form dialogOwner) : base(dialogOwner)
		{
			InitializeComponent();
		}
		#endregion

		#region Methods
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, downloadButton, cancelledButton, titleLabel, info2Label);

			// RefreshInfoLabel reads Program.CitaviUpdate, so the update must be set before
			// Localize runs. The formatted text replaces the designer's resource placeholder.
			RefreshInfoLabel();
			Icon = Properties.Resources.CitaviProgramIcon;

			downloadButton.BackColor = KnownColors.DarkDarkBlue;
			downloadButton.Font = ZenlaNia.Environment.CreateFont("Segoe UI", 11.25f);
			downloadButton.ForeColor = System.Drawing.Color.White;

			base.Localize();
		}
		private void RefreshInfoLabel()
		{
			var currentVersion = ZenlaNia.Environment.InformationalVersion.ToString();
			var newVersion   = Program.CitaviUpdate.DisplayVersion;

			infoLinkLabel.LinkAppearance.ForeColor      = KnownColors.LinkBlue;
			infoLinkLabel.HotTrackLinkAppearance.ForeColor = KnownColors.LinkBlue;
			infoLinkLabel.ActiveLinkAppearance.ForeColor  = KnownColors.LinkBlue;
			infoLinkLabel.VisitedLinkAppearance.ForeColor = KnownColors.LinkBlue;

			// Alpha builds format only the two version strings. Other build types also pass
			// InfoURL as the third argument, which supplies the link target.
			if (Program.CitaviUpdate.UpdateType == BuildType.Alpha)
				infoLinkLabel.Value = string.Format(ControlTexts.CitaviUpdateDialog_infoLabel_Alpha, currentVersion, newVersion);
			else
				infoLinkLabel.Value = string.Format(ControlTexts.CitaviUpdateDialog_infoLabel, currentVersion, newVersion, Program.CitaviUpdate.InfoURL);
		}
		#endregion

		#region Event Handling
		private void downloadLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			DialogResult = DialogResult.OK;
		}
		private void infoLinkLabel_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
		{
			Program.CitaviUpdate.ShowInfo();
			// Cancels the label's own navigation, so ShowInfo is the only action a link click
			// triggers.
			e.OpenLink = false;
		}
		#endregion

		#region Fields
		private Panel contentPanel;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button downloadButton;
		private ZenlaNia.Controls.Label info2Label;
		private UltraFormattedLinkLabel infoLinkLabel;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Component Designer Code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Diese Methode nicht mit dem Code-Editor ändern.
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CitaviUpdateDialog));
			contentPanel = new System.Windows.Forms.Panel();
			infoLinkLabel = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
			info2Label = new ZenlaNia.Controls.Label();
			downloadButton = new ZenlaNia.Controls.Button();
			cancelledButton = new ZenlaNia.Controls.Button();
			titleLabel = new ZenlaNia.Controls.Label();
			contentPanel.SuspendLayout();
			SuspendLayout();
			// 
			// contentPanel
			// 
			contentPanel.Controls.Add(infoLinkLabel);
			contentPanel.Controls.Add(info2Label);
			contentPanel.Controls.Add(downloadButton);
			contentPanel.Controls.Add(cancelledButton);
			contentPanel.Controls.Add(titleLabel);
			contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			contentPanel.Location = new System.Drawing.Point(20, 20);
			contentPanel.Name = "contentPanel";
			contentPanel.Size = new System.Drawing.Size(374, 251);
			contentPanel.TabIndex = 0;
			// 
			// infoLinkLabel
			// 
			infoLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			appearance1.FontData.BoldAsString = "False";
			appearance1.FontData.ItalicAsString = "False";
			appearance1.FontData.Name = "Segoe UI";
			appearance1.FontData.SizeInPoints = 10F;
			appearance1.FontData.StrikeoutAsString = "False";
			appearance1.FontData.UnderlineAsString = "False";
			infoLinkLabel.Appearance = appearance1;
			infoLinkLabel.Location = new System.Drawing.Point(3, 34);
			infoLinkLabel.Margin = new System.Windows.Forms.Padding(0);
			infoLinkLabel.Name = "infoLinkLabel";
			infoLinkLabel.Size = new System.Drawing.Size(366, 39);
			infoLinkLabel.TabIndex = 12;
			infoLinkLabel.TabStop = true;
			infoLinkLabel.UnderlineLinks = Infragistics.Win.FormattedLinkLabel.UnderlineLink.OnHotTrack;
			infoLinkLabel.Value = resources.GetString("infoLinkLabel.Value");
			infoLinkLabel.LinkClicked += infoLinkLabel_LinkClicked;
			// 
			// info2Label
			// 
			info2Label.AutoSize = false;
			info2Label.ForeColor = System.Drawing.Color.Black;
			info2Label.Location = new System.Drawing.Point(1, 143);
			info2Label.Name = "info2Label";
			info2Label.Size = new System.Drawing.Size(373, 85);
			info2Label.TabIndex = 11;
			info2Label.Text = "Sie können weiterarbeiten, während das Update lädt.\r\nBeim nächsten Neustart wird das Update installiert.\r\nAlle Projekte und Lizenzdaten bleiben unverändert.";
			// 
			// downloadButton
			// 
			downloadButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			downloadButton.AutoSize = true;
			downloadButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			downloadButton.FlatAppearance.BorderSize = 0;
			downloadButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			downloadButton.Font = new System.Drawing.Font("Segoe UI", 11F);
			downloadButton.Location = new System.Drawing.Point(4, 94);
			downloadButton.Margin = new System.Windows.Forms.Padding(0, 20, 0, 20);
			downloadButton.Name = "downloadButton";
			downloadButton.Size = new System.Drawing.Size(180, 30);
			downloadButton.TabIndex = 10;
			downloadButton.Text = "Update jetzt laden";
			// 
			// cancelledButton
			// 
			cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelledButton.Location = new System.Drawing.Point(289, 228);
			cancelledButton.Name = "cancelledButton";
			cancelledButton.Size = new System.Drawing.Size(85, 23);
			cancelledButton.TabIndex = 7;
			cancelledButton.Text = "Cancel";
			// 
			// titleLabel
			// 
			titleLabel.Location = new System.Drawing.Point(0, 0);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new System.Drawing.Size(103, 21);
			titleLabel.Style = ZenlaNia.Controls.LabelStyle.ControlTitle;
			titleLabel.TabIndex = 1;
			titleLabel.Text = "Citavi Update";
			// 
			// CitaviUpdateDialog
			// 
			CancelButton = cancelledButton;
			ClientSize = new System.Drawing.Size(414, 281);
			Controls.Add(contentPanel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "CitaviUpdateDialog";
			Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			contentPanel.ResumeLayout(false);
			contentPanel.PerformLayout();
			ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
