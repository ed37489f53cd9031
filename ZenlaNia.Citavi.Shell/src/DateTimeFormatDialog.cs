/*
 * Shows a dialog for editing a custom date/time format string, with a live preview of the current
 * time and a help panel beside it. The constructor only stores the initial string; OnLoad applies
 * the color scheme, puts the string into the editor and shows the matching help. Each edit re-runs
 * the preview and turns the OK button on or off to match it. After the dialog closes,
 * DateTimeFormat returns the editor text.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;

using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class DateTimeFormatDialog : FormBase
	{
		private string _initialFormatString;

		private Panel paddingPanel;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private TextEditor formatStringEditor;
		private ZenlaNia.Controls.Label formatStringLabel;
		private CitaviHelpBox helpBox;
		private ZenlaNia.Controls.Label previewCaptionLabel;
		private Panel contentPanel;
		private ZenlaNia.Controls.Label previewLabel;

		#region Constructors

		public DateTimeFormatDialog(Form dialogOwner, string formatString) : base(dialogOwner)
		{
			InitializeComponent();
			// Not written to the editor here; OnLoad does that once the form is loading.
			_initialFormatString = formatString;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Reads the editor directly, so it returns whatever was typed, whichever button closed the
		/// dialog.
		/// </summary>
		public string DateTimeFormat => formatStringEditor.Text;

		#endregion

		#region Methods

		protected override void OnLoad(EventArgs e)
		{
			ChangeColorScheme(ColorScheme);
			formatStringEditor.Text = _initialFormatString;

			helpBox.ShowHelp(HelpContext.CustomDateTimeFormat);

			base.OnLoad(e);
		}

		protected override void ChangeColorScheme(Drawing.ColorScheme colorScheme)
		{
			helpBox.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this,
				formatStringLabel,
				previewCaptionLabel,
				okButton,
				cancelledButton
			);

			helpBox.Localize();

			base.Localize();
		}

		#endregion

		#region Events

		private void formatStringEditor_TextChanged(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(formatStringEditor.Text))
				previewLabel.Text = string.Empty;
			else
			{
				try
				{
					// Formats the local time now. A single character such as "d" counts as a
					// standard format, while an unknown one such as "q" throws.
					previewLabel.Text = DateTime.Now.ToString(formatStringEditor.Text);
				}
				catch(Exception ex)
				{
					Telemetry.TrackException(ex);
					previewLabel.Text = string.Empty;
				}
			}

			// A pattern that yields only whitespace, or an empty or failed preview, disables OK.
			okButton.Enabled = !(previewLabel.Text.Trim().Length == 0);
		}

		#endregion

		#region Designer

		private void InitializeComponent()
		{
			paddingPanel = new Panel();
			contentPanel = new Panel();
			previewLabel = new ZenlaNia.Controls.Label();
			cancelledButton = new ZenlaNia.Controls.Button();
			okButton = new ZenlaNia.Controls.Button();
			previewCaptionLabel = new ZenlaNia.Controls.Label();
			formatStringEditor = new TextEditor();
			formatStringLabel = new ZenlaNia.Controls.Label();
			helpBox = new CitaviHelpBox();
			paddingPanel.SuspendLayout();
			contentPanel.SuspendLayout();
			SuspendLayout();

			paddingPanel.Controls.Add(contentPanel);
			paddingPanel.Cursor = Cursors.Default;
			paddingPanel.Dock = DockStyle.Fill;
			paddingPanel.Location = new Point(0, 0);
			paddingPanel.Name = "paddingPanel";
			paddingPanel.Padding = new Padding(20, 20, 20, 10);
			paddingPanel.Size = new Size(394, 374);
			paddingPanel.TabIndex = 0;

			contentPanel.Controls.Add(previewLabel);
			contentPanel.Controls.Add(cancelledButton);
			contentPanel.Controls.Add(okButton);
			contentPanel.Controls.Add(previewCaptionLabel);
			contentPanel.Controls.Add(formatStringEditor);
			contentPanel.Controls.Add(formatStringLabel);
			contentPanel.Dock = DockStyle.Fill;
			contentPanel.Location = new Point(20, 20);
			contentPanel.Name = "contentPanel";
			contentPanel.Size = new Size(354, 344);
			contentPanel.TabIndex = 0;

			previewLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			previewLabel.ForeColor = Color.Black;
			previewLabel.Location = new Point(0, 111);
			previewLabel.Name = "previewLabel";
			previewLabel.Size = new Size(0, 15);
			previewLabel.TabIndex = 2;
			previewLabel.TabStop = true;

			cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelledButton.DialogResult = DialogResult.Cancel;
			cancelledButton.Location = new Point(268, 321);
			cancelledButton.Name = "cancelledButton";
			cancelledButton.Size = new Size(85, 23);
			cancelledButton.TabIndex = 2;
			cancelledButton.Text = "Cancel";

			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(177, 321);
			okButton.Name = "okButton";
			okButton.Size = new Size(85, 23);
			okButton.TabIndex = 1;
			okButton.Text = "OK";

			previewCaptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			previewCaptionLabel.Location = new Point(0, 80);
			previewCaptionLabel.Name = "previewCaptionLabel";
			previewCaptionLabel.Size = new Size(75, 21);
			previewCaptionLabel.Style = LabelStyle.Title;
			previewCaptionLabel.TabIndex = 2;
			previewCaptionLabel.TabStop = true;
			previewCaptionLabel.Text = "Vorschau";

			formatStringEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			formatStringEditor.Location = new Point(0, 34);
			formatStringEditor.MaxLength = 100;
			formatStringEditor.Name = "formatStringEditor";
			formatStringEditor.Size = new Size(354, 20);
			formatStringEditor.TabIndex = 1;
			formatStringEditor.TextChanged += new EventHandler(formatStringEditor_TextChanged);

			formatStringLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			formatStringLabel.Location = new Point(0, 0);
			formatStringLabel.Name = "formatStringLabel";
			formatStringLabel.Size = new Size(187, 21);
			formatStringLabel.Style = LabelStyle.Title;
			formatStringLabel.TabIndex = 0;
			formatStringLabel.Text = "Formatierungsanweisung";

			helpBox.Dock = DockStyle.Right;
			helpBox.Location = new Point(394, 0);
			helpBox.Name = "helpBox";
			helpBox.Size = new Size(200, 374);
			helpBox.TabIndex = 3;

			AcceptButton = okButton;
			CancelButton = cancelledButton;
			ClientSize = new Size(594, 374);
			Controls.Add(paddingPanel);
			Controls.Add(helpBox);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DateTimeFormatDialog";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Benutzerdefinierte Datumsformatierung";
			paddingPanel.ResumeLayout(false);
			contentPanel.ResumeLayout(false);
			contentPanel.PerformLayout();
			ResumeLayout(false);
		}

		#endregion
	}
}
