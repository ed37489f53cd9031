using System;
using System.Windows.Forms;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer.Controls.Modify
{
	/// <summary>
	/// Second page of RepairForm, shown only while Citavi runs. RepairForm checks Validate before the page shows and skips it when Citavi is closed; once the page is shown, going on closes Citavi, as its text warns.
	/// </summary>
	internal class CitaviIsRunningPanel : PanelBase
	{
		private System.ComponentModel.IContainer components;
		private Label titleLabel;

		internal CitaviIsRunningPanel() : this(null) { }

		internal CitaviIsRunningPanel(Forms.FormBase parent) : base(parent)
		{
			InitializeComponent();
		}

		internal override void Localize()
		{
			titleLabel.Text = Resources.RepairForm_CitaviIsRunning;
			base.Localize();
		}

		internal override bool Validate()
		{
			if (Activated)
			{
				foreach (var process in System.Diagnostics.Process.GetProcessesByName("Citavi"))
				{
					process.Kill();
					process.WaitForExit();
				}
			}
			return !Library.Environment.IsProcessRunning("Citavi");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			titleLabel = new Label();

			SuspendLayout();

			titleLabel.Anchor   = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			titleLabel.Location = new System.Drawing.Point(0, 20);
			titleLabel.Name     = "titleLabel";
			titleLabel.Size     = new System.Drawing.Size(372, 200);
			titleLabel.TabIndex = 0;

			Controls.Add(titleLabel);
			Name = "CitaviIsRunningPanel";
			ResumeLayout(false);
		}
	}
}
