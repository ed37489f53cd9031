/*
 * A wizard page with one label that Localize fills from the resources; the constructor builds the
 * label, and Dispose also releases the components container when one exists.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer.Controls.Uninstallation
{
	/// <summary>
	/// First page of UninstallForm: asks whether to remove Citavi and its components.
	/// </summary>
	internal class UninstallWelcomePanel : PanelBase
	{
		private System.ComponentModel.IContainer components;
		private Label titleLabel;

		internal UninstallWelcomePanel() : this(null) { }

		internal UninstallWelcomePanel(Forms.FormBase parent) : base(parent)
		{
			InitializeComponent();
		}

		internal override void Localize()
		{
			titleLabel.Text = Resources.UninstallForm_Info_InfoLabel;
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

		/// <summary>
		/// Layout is suspended while the label is placed 20 pixels down at 372 by 200, anchored so
		/// it widens with the panel, then resumed without forcing a layout pass.
		/// </summary>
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
			Name = "UninstallWelcomePanel";
			ResumeLayout(false);
		}
	}
}
