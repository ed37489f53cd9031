/*
 * A welcome panel for the USB install path shows a title and a clickable label. Clicking the label
 * builds a help address from the current UI language and opens it, tracing any failure.
 */
using System;
using ZenlaNia.Installer.Library;
using System.Diagnostics;
using System.Threading;

namespace ZenlaNia.Installer.Controls.USB
{
	public class USBWelcomePanel : PanelBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label infoLinkLabel;

		public USBWelcomePanel(Forms.FormBase parent) : base(parent)
		{
			InitializeComponent();
		}

		public USBWelcomePanel() : this(null) { }

		internal override void Localize()
		{
			// Resource strings replace the texts set in InitializeComponent.
			titleLabel.Text    = Properties.Resources.USBInstall_Welcome_Title;
			infoLinkLabel.Text = Properties.Resources.USBInstall_Welcome_Title_Link;

			base.Localize();
		}

		private void infoLinkLabel_Click(object sender, EventArgs e)
		{
			try
			{
				// The path segment is the UI culture's two-letter code, e.g. "de" for German.
				var url = $"http://www.software.example/C3prg/{Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName}/installation_usb_stick";
				ZenlaNia.Installer.Library.Environment.OpenUrl(url);

			}
			catch (Exception exception)
			{
				// Failures are traced, not rethrown, so the panel stays usable.
				Diagnostics.Trace(exception);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it can be null here.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(USBWelcomePanel));
			titleLabel    = new System.Windows.Forms.Label();
			infoLinkLabel = new System.Windows.Forms.Label();
			SuspendLayout();

			titleLabel.Anchor   = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			titleLabel.Location = new System.Drawing.Point(0, 20);
			titleLabel.Name     = "titleLabel";
			titleLabel.Size     = new System.Drawing.Size(372, 94);
			titleLabel.TabIndex = 0;
			titleLabel.Text     = resources.GetString("titleLabel.Text");

			infoLinkLabel.Anchor    = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			infoLinkLabel.Cursor    = System.Windows.Forms.Cursors.Hand;
			infoLinkLabel.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
			infoLinkLabel.Location  = new System.Drawing.Point(76, 124);
			infoLinkLabel.Margin    = new System.Windows.Forms.Padding(3, 10, 3, 0);
			infoLinkLabel.Name      = "infoLinkLabel";
			infoLinkLabel.Size      = new System.Drawing.Size(296, 46);
			infoLinkLabel.TabIndex  = 1;
			infoLinkLabel.Text      = "Weitere Informationen über Vor- und Nachteile einer Citavi-Installation auf einem USB-Stick finden Sie hier.";
			infoLinkLabel.Click    += new EventHandler(infoLinkLabel_Click);

			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			Controls.Add(infoLinkLabel);
			Controls.Add(titleLabel);
			Name = "USBWelcomePanel";
			ResumeLayout(false);
		}
	}
}
