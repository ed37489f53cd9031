/*
 * Offers a choice between adding to the previous import sessions or clearing them, for a dialog
 * owned by an ImportForm. Each link records its choice in Result and sets DialogResult to OK,
 * while the cancel button returns Cancel and leaves Result unset, so callers should check for OK
 * before reading Result. Localize picks online-search or file wording from the owner's last data
 * exchange type.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public class NewImportDialog : ProjectShellForm
	{
		#region Constructors

		public NewImportDialog(ImportForm dialogOwner) : base(dialogOwner)
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		internal NewImportDialogResult Result { get; set; }

		#endregion

		#region Methods

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(
				this,
				cancelledButton
				);

			// DialogOwner is the ImportForm passed to the constructor, so this cast holds; every
			// transformer type other than OnlineSearch gets the file wording.
			if (((ImportForm)(object)DialogOwner).LastDataExchangeType == TransformerType.OnlineSearch)
			{
				titleLabel.Text = ControlTexts.NewImportDialog_titleLabel_Online;
				addImportSessionLabel.Text = ControlTexts.NewImportDialog_addImportSessionButton_Online;
				clearImportSessionsLabel.Text = ControlTexts.NewImportDialog_clearImportSessionButton_Online;
			}
			else
			{
				titleLabel.Text = ControlTexts.NewImportDialog_titleLabel_File;
				addImportSessionLabel.Text = ControlTexts.NewImportDialog_addImportSessionButton_File;
				clearImportSessionsLabel.Text = ControlTexts.NewImportDialog_clearImportSessionButton_File;
			}

			// For Spanish or Italian UI cultures the form grows by 100 units, passed through
			// ScaleY, before base.Localize runs.
			if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "es" || System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "it")
			{
				Width += ZenlaNia.Controls.Control2.ScaleY(100);
			}
			base.Localize();
		}

		private void addImportSessionLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Result = NewImportDialogResult.Add;
			// Setting DialogResult closes the form when it was opened with ShowDialog.
			DialogResult = DialogResult.OK;
		}

		private void clearImportSessionsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Result = NewImportDialogResult.Clear;
			DialogResult = DialogResult.OK;
		}
		#endregion

		#region Fields

		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.Label addImportSessionLabel;
		private ZenlaNia.Controls.Label clearImportSessionsLabel;
		private ZenlaNia.Controls.Button cancelledButton;
		private IContainer components = null;

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// The three label texts set here are replaced by Localize.
		/// </summary>
		private void InitializeComponent()
		{
			titleLabel = new ZenlaNia.Controls.Label();
			addImportSessionLabel = new ZenlaNia.Controls.Label();
			clearImportSessionsLabel = new ZenlaNia.Controls.Label();
			cancelledButton = new ZenlaNia.Controls.Button();
			SuspendLayout();
			//
			// titleLabel
			//
			titleLabel.AutoSize = false;
			titleLabel.Location = new Point(20, 20);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new Size(385, 25);
			titleLabel.Style = LabelStyle.Bold;
			titleLabel.TabIndex = 0;
			titleLabel.Text = "Neu recherchieren";
			//
			// addImportSessionLabel
			//
			addImportSessionLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			addImportSessionLabel.AutoSize = false;
			addImportSessionLabel.Location = new Point(50, 55);
			addImportSessionLabel.Name = "addImportSessionLabel";
			addImportSessionLabel.Size = new Size(285, 21);
			addImportSessionLabel.Style = LabelStyle.LinkLabel;
			addImportSessionLabel.TabIndex = 1;
			addImportSessionLabel.TabStop = true;
			addImportSessionLabel.Text = "Bisherige Suchergebisse ergänzen";
			addImportSessionLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(addImportSessionLabel_LinkClicked);
			//
			// clearImportSessionsLabel
			//
			clearImportSessionsLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			clearImportSessionsLabel.AutoSize = false;
			clearImportSessionsLabel.Location = new Point(50, 86);
			clearImportSessionsLabel.Name = "clearImportSessionsLabel";
			clearImportSessionsLabel.Size = new Size(285, 21);
			clearImportSessionsLabel.Style = LabelStyle.LinkLabel;
			clearImportSessionsLabel.TabIndex = 2;
			clearImportSessionsLabel.TabStop = true;
			clearImportSessionsLabel.Text = "Bisherige Suchergebnisse löschen";
			clearImportSessionsLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(clearImportSessionsLabel_LinkClicked);
			//
			// cancelledButton
			//
			cancelledButton.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Right))));
			cancelledButton.DialogResult = DialogResult.Cancel;
			cancelledButton.Location = new Point(250, 140);
			cancelledButton.Name = "cancelledButton";
			cancelledButton.Size = new Size(85, 23);
			cancelledButton.TabIndex = 3;
			cancelledButton.Text = "Cancel";
			//
			// NewImportDialog
			//
			CancelButton = cancelledButton;
			ClientSize = new Size(344, 172);
			Controls.Add(cancelledButton);
			Controls.Add(clearImportSessionsLabel);
			Controls.Add(addImportSessionLabel);
			Controls.Add(titleLabel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "NewImportDialog";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Citavi";
			ResumeLayout(false);
		}
		#endregion
	}
}
