/*
 * A fixed-size dialog for creating BibTeX keys, offering four links: key for the current
 * reference, keys for all references without one, keys for all references overwriting existing
 * ones, and a request to customize the key template. Each link handler does its work and then
 * closes the dialog. The customize link does nothing itself; it only sets a flag that the caller
 * reads through ShowCustomizeDialog once the dialog has closed. Localize and the bulk links depend
 * on Project, which the constructor sets before InitializeComponent runs.
 */
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Windows.Forms;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;

namespace ZenlaNia.Citavi.Shell
{
	public class BibTeXKeyDialog : FormBase
	{

		private Panel contentPanel;
		private Button cancelledButton;
		private Label customizeLabel;
		private Label titleLabel;
		private Label createAllLabel;
		private Label createAllOverwriteLabel;
		private Label createCurrentLabel;
		private Label createCurrentDescriptionLabel;
		private Label customizeDescriptionLabel;
		private Label createAllOverwriteDescriptionLabel;
		private Label createAllDescriptionLabel;

		#region Private fields

		private Reference _reference;
		private bool _showCustomizeDialog;

		#endregion

		#region Constructors

		internal BibTeXKeyDialog(Form projectShell, Reference reference, Project project) : base(projectShell)
		{
			// The reference is required because Localize and the current-reference link both use
			// it.
			if(reference == null) throw new ArgumentNullException("reference");

			_reference = reference;
			Project = project;

			InitializeComponent();
		}
		#endregion

		#region Internal properties
		/// <summary>
		/// True, if the user wants to see the dialog to enter/change a BibTeX key prefix.
		/// </summary>
		internal bool ShowCustomizeDialog
		{
			get { return _showCustomizeDialog; }
		}
		#endregion

		#region Private properties
		private Project Project { get; set; }
		#endregion

		#region Public methods
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, titleLabel, createCurrentLabel, createAllLabel,
				createAllDescriptionLabel, createAllOverwriteLabel, createAllOverwriteDescriptionLabel, customizeLabel,
				customizeDescriptionLabel, cancelledButton);

			// The label text is a format string whose {0} receives the key that the project's
			// assistant would generate for this reference, so the user sees the proposed key
			// before choosing.
			createCurrentDescriptionLabel.Text = string.Format(
				ControlTexts.BibTeXKeyDialog_createCurrentDescriptionLabel, Project.BibTeXKeyAssistant.GenerateKey(_reference, false));

			// we call base to localize all children too
			base.Localize();
		}
		#endregion

		#region UI events
		private void createAllLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The try/finally restores the cursor and closes the dialog even if generation or the
			// grid refresh throws; the exception still propagates to the caller.
			try
			{
				Cursor = Cursors.WaitCursor;
				Project.BibTeXKeyAssistant.GenerateAll(CreateKeyType.Complete, false);
				// The reference grid is refreshed after bulk generation so the new keys become
				// visible.
				MainForm.RefreshReferenceNavigationGridForProject(Project);
			}
			finally
			{
				Cursor = Cursors.Default;
				Close();
			}
		}
		private void createAllOverwriteLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// Same flow as the create-all link, except that CreateKeyType.Overwrite is passed
				// instead of Complete.
				Project.BibTeXKeyAssistant.GenerateAll(CreateKeyType.Overwrite, false);
				MainForm.RefreshReferenceNavigationGridForProject(Project);
			}
			finally
			{
				Cursor = Cursors.Default;
				Close();
			}
		}
		private void createCurrentLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Only this one reference gets a key; unlike the bulk links, no grid refresh or wait
			// cursor is used here.
			_reference.GenerateBibTeXKey(false);
			Close();
		}
		private void customizeLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The flag stays true after closing, so the caller can open the customize dialog
			// itself.
			_showCustomizeDialog = true;
			Close();
		}
		#endregion


		#region UI Design
		/// <summary>
		/// Besides layout, this wires the four LinkClicked handlers. cancelledButton is both the
		/// form's CancelButton and DialogResult.Cancel, so Escape or a click closes the dialog
		/// without running any action.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		private void InitializeComponent()
		{
			contentPanel = new Panel();
			titleLabel = new Label();
			createAllOverwriteLabel = new Label();
			customizeDescriptionLabel = new Label();
			createAllOverwriteDescriptionLabel = new Label();
			createAllDescriptionLabel = new Label();
			createCurrentDescriptionLabel = new Label();
			createCurrentLabel = new Label();
			createAllLabel = new Label();
			customizeLabel = new Label();
			cancelledButton = new Button();
			contentPanel.SuspendLayout();
			SuspendLayout();
			// 
			// contentPanel
			// 
			contentPanel.Controls.Add(titleLabel);
			contentPanel.Controls.Add(createAllOverwriteLabel);
			contentPanel.Controls.Add(customizeDescriptionLabel);
			contentPanel.Controls.Add(createAllOverwriteDescriptionLabel);
			contentPanel.Controls.Add(createAllDescriptionLabel);
			contentPanel.Controls.Add(createCurrentDescriptionLabel);
			contentPanel.Controls.Add(createCurrentLabel);
			contentPanel.Controls.Add(createAllLabel);
			contentPanel.Controls.Add(customizeLabel);
			contentPanel.Controls.Add(cancelledButton);
			contentPanel.Dock = DockStyle.Fill;
			contentPanel.Location = new System.Drawing.Point(20, 20);
			contentPanel.Name = "contentPanel";
			contentPanel.Padding = new Padding(10);
			contentPanel.Size = new System.Drawing.Size(574, 312);
			contentPanel.TabIndex = 0;
			// 
			// titleLabel
			// 
			titleLabel.Location = new System.Drawing.Point(0, 0);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new System.Drawing.Size(96, 21);
			titleLabel.Style = LabelStyle.Heading;
			titleLabel.TabIndex = 0;
			titleLabel.Text = "BibTeX-Key";
			// 
			// createAllOverwriteLabel
			// 
			createAllOverwriteLabel.Location = new System.Drawing.Point(0, 170);
			createAllOverwriteLabel.Margin = new Padding(0, 0, 0, 5);
			createAllOverwriteLabel.Name = "createAllOverwriteLabel";
			createAllOverwriteLabel.Size = new System.Drawing.Size(474, 19);
			createAllOverwriteLabel.Style = LabelStyle.Link;
			createAllOverwriteLabel.TabIndex = 5;
			createAllOverwriteLabel.Text = "BibTeX-Keys für alle Titel neu erstellen (bestehende Keys überschreiben)";
            createAllOverwriteLabel.LinkClicked += createAllOverwriteLabel_LinkClicked;
            // 
            // customizeDescriptionLabel
            // 
            customizeDescriptionLabel.AutoSize = false;
			customizeDescriptionLabel.Location = new System.Drawing.Point(0, 254);
			customizeDescriptionLabel.Name = "customizeDescriptionLabel";
			customizeDescriptionLabel.Size = new System.Drawing.Size(569, 35);
			customizeDescriptionLabel.TabIndex = 8;
			customizeDescriptionLabel.Text = "Öffnet den Dialog \"BibTeX Vorlage\", wo Sie die Regeln zur Erstellung von BibTeX-Keys anpassen können.";
			// 
			// createAllOverwriteDescriptionLabel
			// 
			createAllOverwriteDescriptionLabel.AutoSize = false;
			createAllOverwriteDescriptionLabel.Location = new System.Drawing.Point(0, 194);
			createAllOverwriteDescriptionLabel.Name = "createAllOverwriteDescriptionLabel";
			createAllOverwriteDescriptionLabel.Size = new System.Drawing.Size(569, 36);
			createAllOverwriteDescriptionLabel.TabIndex = 6;
			createAllOverwriteDescriptionLabel.Text = "Erstellt einen BibTeX-Key für sämtliche Titel des Projekts und überschreibt dabei vorhandene Daten.";
			// 
			// createAllDescriptionLabel
			// 
			createAllDescriptionLabel.AutoSize = false;
			createAllDescriptionLabel.Location = new System.Drawing.Point(0, 134);
			createAllDescriptionLabel.Name = "createAllDescriptionLabel";
			createAllDescriptionLabel.Size = new System.Drawing.Size(569, 36);
			createAllDescriptionLabel.TabIndex = 4;
			createAllDescriptionLabel.Text = "Erstellt einen BibTeX-Key für alle Titel des Projekts, deren Feld \"BibTeX-Key\" zurzeit leer ist.";
			// 
			// createCurrentDescriptionLabel
			// 
			createCurrentDescriptionLabel.AutoSize = false;
			createCurrentDescriptionLabel.Location = new System.Drawing.Point(0, 74);
			createCurrentDescriptionLabel.Name = "createCurrentDescriptionLabel";
			createCurrentDescriptionLabel.Size = new System.Drawing.Size(569, 36);
			createCurrentDescriptionLabel.TabIndex = 2;
			createCurrentDescriptionLabel.Text = "Erstellt den BibTeX-Key {0} für den aktuellen Titel.";
			// 
			// createCurrentLabel
			// 
			createCurrentLabel.Location = new System.Drawing.Point(0, 50);
			createCurrentLabel.Margin = new Padding(0, 0, 0, 5);
			createCurrentLabel.Name = "createCurrentLabel";
			createCurrentLabel.Size = new System.Drawing.Size(283, 19);
			createCurrentLabel.Style = LabelStyle.Link;
			createCurrentLabel.TabIndex = 1;
			createCurrentLabel.Text = "BibTeX-Key für den aktuellen Titel erstellen";
            createCurrentLabel.LinkClicked += createCurrentLabel_LinkClicked;
            // 
            // createAllLabel
            // 
            createAllLabel.Location = new System.Drawing.Point(0, 110);
			createAllLabel.Margin = new Padding(0, 0, 0, 5);
			createAllLabel.Name = "createAllLabel";
			createAllLabel.Size = new System.Drawing.Size(407, 19);
			createAllLabel.Style = LabelStyle.Link;
			createAllLabel.TabIndex = 3;
			createAllLabel.Text = "BibTeX-Keys für alle Titel erstellen, die noch keinen Key haben";
            createAllLabel.LinkClicked += createAllLabel_LinkClicked;
            // 
            // customizeLabel
            // 
            customizeLabel.Location = new System.Drawing.Point(0, 230);
			customizeLabel.Margin = new Padding(0, 0, 0, 5);
			customizeLabel.Name = "customizeLabel";
			customizeLabel.Size = new System.Drawing.Size(320, 19);
			customizeLabel.Style = LabelStyle.Link;
			customizeLabel.TabIndex = 7;
			customizeLabel.Text = "Vorlage für automatischen BibTeX-Key anpassen";
            customizeLabel.LinkClicked += customizeLabel_LinkClicked;
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelledButton.DialogResult = DialogResult.Cancel;
			cancelledButton.Location = new System.Drawing.Point(489, 289);
			cancelledButton.Margin = new Padding(6, 10, 0, 0);
			cancelledButton.Name = "cancelledButton";
			cancelledButton.Size = new System.Drawing.Size(85, 23);
			cancelledButton.TabIndex = 9;
			cancelledButton.Text = "Cancel";
			// 
			// BibTeXKeyDialog
			// 
			CancelButton = cancelledButton;
			ClientSize = new System.Drawing.Size(614, 342);
			Controls.Add(contentPanel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "BibTeXKeyDialog";
			Padding = new Padding(20, 20, 20, 10);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "BibTeX Key";
			contentPanel.ResumeLayout(false);
			contentPanel.PerformLayout();
			ResumeLayout(false);
		}
		#endregion

	}
}
