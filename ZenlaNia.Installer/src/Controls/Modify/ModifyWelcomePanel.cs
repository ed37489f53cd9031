/*
 * Wizard page with one label, filled with the modify text from resources when Localize runs,
 * before the base class localizes.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer.Controls.Modify
{
	/// <summary>
	/// First page of ModifyForm when a Windows Installer package started the wizard.
	/// </summary>
	internal class ModifyWelcomePanel : PanelBase
	{
		private System.ComponentModel.IContainer components;
		private Label titleLabel;

		/// <summary>
		/// The parameterless constructor chains to the main one with a null parent.
		/// </summary>
		internal ModifyWelcomePanel() : this(null) { }

		internal ModifyWelcomePanel(Forms.FormBase parent) : base(parent)
		{
			InitializeComponent();
		}

		internal override void Localize()
		{
			titleLabel.Text = Resources.ModifyWelcomePanel_Modify_Label_Text;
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
		/// The label is anchored top, left and right, so it widens with the panel.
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
			Name = "ModifyWelcomePanel";
			ResumeLayout(false);
		}
	}
}
