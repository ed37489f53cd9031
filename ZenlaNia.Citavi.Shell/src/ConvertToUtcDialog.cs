/*
 * Shows a fixed-size modal prompt whose answer comes back as the DialogResult: Yes from the
 * convert button, Cancel from the remind button. The constructor builds the controls before
 * toggling the manual-instructions text, and Localize then replaces the designer's placeholder
 * texts with localized ones.
 */
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using BorderStyle = ZenlaNia.Controls.BorderStyle;

namespace ZenlaNia.Citavi.Shell
{
	public class ConvertToUtcDialog : FormBase
	{
		#region Constructors

		internal ConvertToUtcDialog(Form dialogOwner, bool showManualInstructions)
				   : base(dialogOwner)
		{
			InitializeComponent();

			// Must follow InitializeComponent, which creates the editor this line reads.
			manualConvertionEditor.Visible = showManualInstructions;
		}

		#endregion

		#region Methods
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, remindButton, convertButton, titleLabel, moreInformationButton);
			// Both editors are filled through their Rtf property, so these resource strings must
			// be RTF markup rather than plain text.
			descriptionEditor.Rtf = Strings.ConvertToUtcMessageBox_Description;
			manualConvertionEditor.Rtf = Strings.ConvertToUtcMessageBox_ManualDescription;
			base.Localize();
		}
		#endregion

		#region UI Elements
		private Button remindButton;
		private Panel redrawPanel;
		private HelpProvider mainHelpProvider;
		private PictureBox iconPictureBox;
		private Label titleLabel;
		private TextEditor descriptionEditor;
		private Button convertButton;
		private TextEditor manualConvertionEditor;
		private Button moreInformationButton;

		private void MoreInformationButtonClick(object sender, EventArgs e)
		{
			Process2.Start(UrlBuilder.Combine("https://www.help-portal.example/", "timezones"), "");
		}

		private void InitializeComponent()
		{
			this.remindButton = new Button();
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.moreInformationButton = new ZenlaNia.Controls.Button();
			this.manualConvertionEditor = new ZenlaNia.Controls.TextEditor();
			this.convertButton = new Button();
			this.descriptionEditor = new ZenlaNia.Controls.TextEditor();
			this.titleLabel = new Label();
			this.iconPictureBox = new PictureBox();
			this.mainHelpProvider = new HelpProvider();
			this.redrawPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
			this.SuspendLayout();

			// remindButton
			this.remindButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			this.remindButton.DialogResult = DialogResult.Cancel;
			this.remindButton.Location = new Point(370, 445);
			this.remindButton.Name = "remindButton";
			this.remindButton.Size = new Size(222, 23);
			this.remindButton.TabIndex = 3;
			this.remindButton.Text = "In einer Woche erinnern";

			// redrawPanel
			this.redrawPanel.Controls.Add(this.moreInformationButton);
			this.redrawPanel.Controls.Add(this.manualConvertionEditor);
			this.redrawPanel.Controls.Add(this.convertButton);
			this.redrawPanel.Controls.Add(this.descriptionEditor);
			this.redrawPanel.Controls.Add(this.remindButton);
			this.redrawPanel.Controls.Add(this.titleLabel);
			this.redrawPanel.Controls.Add(this.iconPictureBox);
			this.redrawPanel.Cursor = Cursors.Default;
			this.redrawPanel.Dock = DockStyle.Fill;
			this.redrawPanel.Location = new Point(20, 20);
			this.redrawPanel.Name = "redrawPanel";
			this.mainHelpProvider.SetShowHelp(this.redrawPanel, true);
			this.redrawPanel.Size = new Size(592, 468);
			this.redrawPanel.TabIndex = 0;

			// moreInformationButton
			this.moreInformationButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.moreInformationButton.Location = new System.Drawing.Point(201, 445);
			this.moreInformationButton.Name = "moreInformationButton";
			this.moreInformationButton.Size = new System.Drawing.Size(163, 23);
			this.moreInformationButton.TabIndex = 12;
			this.moreInformationButton.Text = "Mehr Infos";
			this.moreInformationButton.Click += MoreInformationButtonClick;
			// manualConvertionEditor
			this.manualConvertionEditor.AutoHeight = true;
			this.manualConvertionEditor.BorderStyle = BorderStyle.NoBorder;
			this.manualConvertionEditor.Enabled = false;
			this.manualConvertionEditor.Location = new System.Drawing.Point(0, 350);
			this.manualConvertionEditor.Multiline = true;
			this.manualConvertionEditor.Name = "manualConvertionEditor";
			this.manualConvertionEditor.Size = new System.Drawing.Size(592, 21);
			this.manualConvertionEditor.TabIndex = 11;

			// convertButton
			this.convertButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			this.convertButton.DialogResult = DialogResult.Yes;
			this.convertButton.Location = new Point(0, 445);
			this.convertButton.Name = "convertButton";
			this.convertButton.Size = new Size(195, 23);
			this.convertButton.TabIndex = 10;
			this.convertButton.Text = "Zeitzonen korrigieren";

			// descriptionEditor
			this.descriptionEditor.AutoHeight = true;
			this.descriptionEditor.BorderStyle = BorderStyle.NoBorder;
			this.descriptionEditor.Enabled = false;
			this.descriptionEditor.Location = new System.Drawing.Point(0, 49);
			this.descriptionEditor.Multiline = true;
			this.descriptionEditor.Name = "descriptionEditor";
			this.descriptionEditor.Size = new System.Drawing.Size(592, 21);
			this.descriptionEditor.TabIndex = 9;

			// titleLabel
			this.titleLabel.Location = new System.Drawing.Point(45, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(150, 21);
			this.titleLabel.Style = LabelStyle.Heading;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Zeitzonen-Korrektur";

			// iconPictureBox
			this.iconPictureBox.Image = Properties.Resources.Exclamation32;
			this.iconPictureBox.Location = new Point(0, 0);
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.Size = new Size(32, 32);
			this.iconPictureBox.TabIndex = 8;
			this.iconPictureBox.TabStop = false;

			// mainHelpProvider
			this.mainHelpProvider.HelpNamespace = "../Help/Citavi.chm";

			// ConvertToUtcDialog
			this.AcceptButton = this.remindButton;
			this.ClientSize = new Size(632, 498);
			this.Controls.Add(this.redrawPanel);
			this.DoubleBuffered = true;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConvertToUtcDialog";
			this.Padding = new Padding(20, 20, 20, 10);
			this.mainHelpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Citavi";
			this.redrawPanel.ResumeLayout(false);
			this.redrawPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
