using System;
using System.Windows.Forms;
using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer.Controls.Installation
{
	/// <summary>
	/// Asks whether the PDF picker may switch off the trusted mode of Adobe Reader and Acrobat. InstallForm skips the page when no such product is installed or the PDF picker is not chosen.
	/// </summary>
	internal class InstallPdfPickerTrustedModePanel : PanelBase
	{
		private System.ComponentModel.IContainer components;
		private Label titleLabel;
		private CheckBox trustedModeCheckBox;

		internal InstallPdfPickerTrustedModePanel() : this(null) { }

		internal InstallPdfPickerTrustedModePanel(Forms.FormBase parent) : base(parent)
		{
			InitializeComponent();
		}

		internal override void Localize()
		{
			titleLabel.Text = Resources.InstallPdfPickerTrustedModePanel_Title;
			trustedModeCheckBox.Text = Resources.InstallPdfPickerTrustedModePanel_Checkbox_Text;
			base.Localize();
		}

		/// <summary>
		/// True when Adobe Reader or Acrobat with a trusted mode is installed.
		/// </summary>
		internal bool UseTrustMode
		{
			get { return MainInstallerWrapper.ValidatePicker(PickerType.Pdf); }
		}

		internal override bool Validate()
		{
			if (trustedModeCheckBox.Checked)
				InstallSettings.InstallOptions |= InstallOptions.PdfPickerDisableTrustMode;
			else
				InstallSettings.InstallOptions &= ~InstallOptions.PdfPickerDisableTrustMode;
			return true;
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
			trustedModeCheckBox = new CheckBox();
			SuspendLayout();

			titleLabel.Anchor   = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			titleLabel.Location = new System.Drawing.Point(0, 20);
			titleLabel.Name     = "titleLabel";
			titleLabel.Size     = new System.Drawing.Size(372, 40);
			titleLabel.TabIndex = 0;

			trustedModeCheckBox.AutoSize = true;
			trustedModeCheckBox.Checked  = true;
			trustedModeCheckBox.Location = new System.Drawing.Point(3, 80);
			trustedModeCheckBox.Name     = "trustedModeCheckBox";
			trustedModeCheckBox.TabIndex = 1;
			trustedModeCheckBox.UseVisualStyleBackColor = true;
			Controls.Add(trustedModeCheckBox);
			Controls.Add(titleLabel);
			Name = "InstallPdfPickerTrustedModePanel";
			ResumeLayout(false);
		}
	}
}
