using System;
using System.Windows.Forms;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer.Controls.Modify
{
	/// <summary>
	/// First page of RepairForm: what the repair does and what to do before it.
	/// </summary>
	internal class RepairWelcomePanel : PanelBase
	{
		private System.ComponentModel.IContainer components;
		private Label titleLabel;

		internal RepairWelcomePanel() : this(null) { }

		internal RepairWelcomePanel(Forms.FormBase parent) : base(parent)
		{
			InitializeComponent();
		}

		internal override void Localize()
		{
			// Panels load before RepairForm.OnLoad reads the registry, so the panel reads the registered installation itself.
			titleLabel.Text = InstallSettings.ApplyInstallSettingsFromRegistry()
				? string.Join("\r\n\r\n", Resources.RepairForm_Welcome_1, InstallSettings.InstallPath, Resources.RepairForm_Welcome_2)
				: string.Join("\r\n\r\n", Resources.RepairForm_Welcome_3, Resources.RepairForm_Welcome_4);
			base.Localize();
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
			titleLabel.Size     = new System.Drawing.Size(372, 215);
			titleLabel.TabIndex = 0;

			Controls.Add(titleLabel);
			Name = "RepairWelcomePanel";
			ResumeLayout(false);
		}
	}
}
