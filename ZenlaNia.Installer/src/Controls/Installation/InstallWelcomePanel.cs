/*
 * First wizard page: one label whose text Localize sets, with update wording when the install type
 * is the update type and setup wording otherwise.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer.Controls.Installation
{
	/// <summary>
	/// First page of InstallForm: greets a new setup or an update.
	/// </summary>
	internal class InstallWelcomePanel : PanelBase
	{
		private System.ComponentModel.IContainer components;
		private Label titleLabel;

		/// <summary>
		/// The parameterless constructor passes a null parent to the main one.
		/// </summary>
		internal InstallWelcomePanel() : this(null) { }

		internal InstallWelcomePanel(Forms.FormBase parent) : base(parent)
		{
			InitializeComponent();
		}

		internal override void Localize()
		{
			titleLabel.Text = InstallSettings.InstallType == InstallType.Citavi_Update ? Resources.InstallWelcomePanel_Update_Title_Text : Resources.InstallWelcomePanel_Setup_Title_Text;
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
			titleLabel.Size     = new System.Drawing.Size(372, 200);
			titleLabel.TabIndex = 0;

			Controls.Add(titleLabel);
			Name = "InstallWelcomePanel";
			ResumeLayout(false);
		}
	}
}
