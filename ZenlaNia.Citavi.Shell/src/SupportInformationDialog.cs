/*
 * A dialog that fills a read-only text box with the program version, system, runtime, UI culture
 * and folders when it loads, and copies that text to the clipboard on request. OnLoad formats the
 * resource template with six values in a fixed order, so the template's placeholders {0} to {5}
 * must follow that order.
 */
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Shows the facts support asks for (program version, system, language and folders) in a
	/// read-only text that the user can copy to the clipboard.
	/// </summary>
	public class SupportInformationDialog : FormBase
	{
		private TextBox informationTextBox;
		private ZenlaNia.Controls.Button copyButton;
		private ZenlaNia.Controls.Button closeButton;

		public SupportInformationDialog()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			// Without an engine (for example before a project was opened for the first time) the
			// user data folder stays empty.
			var userDataFolder = Program.Engine?.DesktopEngineConfiguration?.GetFolderPath(CitaviFolder.UserData) ?? string.Empty;
			// The formatted text is split at '\n' into Lines, so each line of the template becomes
			// one line in the box.
			informationTextBox.Lines = string.Format(Strings.SupportInformationDialog_Text,
				Application.ProductVersion,
				System.Environment.OSVersion.VersionString + (System.Environment.Is64BitOperatingSystem ? " (64 bit)" : " (32 bit)"),
				System.Environment.Version,
				CultureInfo.CurrentUICulture.Name,
				Application.StartupPath,
				userDataFolder).Split('\n');
			base.OnLoad(e);
		}

		public override void Localize()
		{
			copyButton.Text = ControlTexts.SupportInformationDialog_copyButton;
			closeButton.Text = ControlTexts.CloseButton;
			base.Localize();
		}

		public override void LocalizeFormText()
		{
			Text = FormTexts.SupportInformationDialog + " - " + ProductName;
		}

		void copyButton_Click(object sender, EventArgs e)
		{
			// Copies the whole text, whatever part the user has selected.
			Clipboard.SetText(informationTextBox.Text);
		}

		void InitializeComponent()
		{
			informationTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
			copyButton = new ZenlaNia.Controls.Button { AutoSize = true };
			copyButton.Click += copyButton_Click;
			closeButton = new ZenlaNia.Controls.Button { AutoSize = true, DialogResult = DialogResult.OK };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(8) };
			buttons.Controls.Add(closeButton);
			buttons.Controls.Add(copyButton);

			SuspendLayout();
			Controls.Add(informationTextBox);
			Controls.Add(buttons);
			AcceptButton = closeButton;
			CancelButton = closeButton;
			ClientSize = new Size(560, 260);
			MinimizeBox = false;
			Name = nameof(SupportInformationDialog);
			ShowInTaskbar = false;
			ResumeLayout(false);
		}
	}
}
