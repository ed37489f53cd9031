/*
 * Extends a custom file dialog with options for attaching a chosen file to a project: move, copy
 * or link, plus a rename flag and notes. OnLoad resolves the project's files, covers and
 * recycle-bin folders, fills the options from saved settings, then runs the folder rules once for
 * the initial directory. On each folder change the options are enabled, disabled or forced
 * according to where the browsed folder lies relative to those project folders. The chosen options
 * are exposed through AttachmentAction, Rename and Notes. Notes are edited in a separate dialog
 * opened from the more-options link.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.CustomFileDialog;

namespace ZenlaNia.Citavi.Shell.Controls.FileDialogs
{
	public class LocalFileDialog : FileDialogControlBase
	{
		#region Variables

		/// <summary>
		/// Set in OnLoad from the owner's project. OnFolderNameChanged dereferences these folders,
		/// so it depends on OnLoad having assigned them.
		/// </summary>
		DirectoryInfo _citaviFilesFolder;
		DirectoryInfo _citaviCoversFolder;
		DirectoryInfo _recycleBinFolder;

		IContainer components;
		ZenlaNia.Controls.RadioButton moveRadioButton;
		ZenlaNia.Controls.RadioButton copyRadioButton;
		ZenlaNia.Controls.RadioButton linkRadioButton;
		ZenlaNia.Controls.Label recommendationLabel;
		ZenlaNia.Controls.CheckBox renameCheckBox;
		ZenlaNia.Controls.Label moreOptionsLabel;
		ZenlaNia.Controls.Label titleLabel;

		#endregion

		#region Properties

		public AttachmentAction AttachmentAction
		{
			get
			{
				// Move takes precedence over link, and copy is the fallback whenever neither is
				// checked.
				if (moveRadioButton.Checked)
					return AttachmentAction.Move;
				else if (linkRadioButton.Checked)
					return AttachmentAction.Link;
				else return AttachmentAction.Copy;
			}
		}
		public ProjectShellForm DialogOwner { get; private set; }
		public string Notes { get; set; }

		public bool Rename
		{
			get { return this.renameCheckBox.Checked; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// The checks run in order: recycle bin, then the project files folder, then any path that
		/// merely contains the folder names, then everything else. The first match decides which
		/// options stay enabled.
		/// </summary>
		protected override void OnFolderNameChanged(IWin32Window sender, PathChangedEventArgs e)
		{
			// Putting a file name inside the folder lets IsBelowFolder test the folder itself. The
			// FileInfo only supplies a path; no file is created.
			var dummyFile = new FileInfo(Path.Combine(e.Path, "temp.tmp"));

			// A file already in the recycle bin can only be moved back, so move is forced and
			// every other option is locked.
			if (dummyFile.IsBelowFolder(_recycleBinFolder.FullName))
			{
				moveRadioButton.Enabled = true;
				moveRadioButton.Checked = true;

				copyRadioButton.Enabled = false;

				renameCheckBox.Enabled = false;
				linkRadioButton.Enabled = false;
				moreOptionsLabel.Enabled = false;
			}
			else if (dummyFile.IsBelowFolder(_citaviFilesFolder.FullName))
			{
				// A file already in the project files folder can only be linked.
				moveRadioButton.Enabled = false;
				copyRadioButton.Enabled = false;

				renameCheckBox.Enabled = false;

				linkRadioButton.Checked = true;
				linkRadioButton.Enabled = true;
				moreOptionsLabel.Enabled = false;
			}
			else if (dummyFile.Directory.FullName.IndexOf("CitaviFiles", StringComparison.OrdinalIgnoreCase) != -1 ||
					 dummyFile.Directory.FullName.IndexOf("CitaviCovers", StringComparison.OrdinalIgnoreCase) != -1)
			{
				// This is a name-based fallback for paths that contain the folder names without
				// lying below this project's folders. If the path also contains the recycle-bin
				// name, move is forced; otherwise copy is forced.
				if (dummyFile.Directory.FullName.IndexOf("RecycleBin", StringComparison.OrdinalIgnoreCase) != -1)
				{
					copyRadioButton.Enabled = false;

					moveRadioButton.Enabled = true;
					moveRadioButton.Checked = true;
				}
				else
				{
					copyRadioButton.Enabled = true;
					copyRadioButton.Checked = true;

					moveRadioButton.Enabled = false;
				}

				linkRadioButton.Enabled = false;
				moreOptionsLabel.Enabled = false;
			}
			else
			{
				// A disabled more-options link shows that the previous folder was a restricted
				// one. Only then are the options re-enabled and reset from settings, so choices
				// made in one ordinary folder survive switching to another.
				if (!moreOptionsLabel.Enabled)
				{
					moveRadioButton.Enabled = true;
					copyRadioButton.Enabled = true;
					renameCheckBox.Enabled = true;
					var savedAction = Program.Settings.ElectronicLocations.AttachmentAction;
					moveRadioButton.Checked = savedAction == AttachmentAction.Move;
					linkRadioButton.Checked = savedAction == AttachmentAction.Link;
					// Example: saved Link gives move false, link true and copy false. Saved Copy
					// leaves move and link false, so copy becomes true.
					copyRadioButton.Checked = !moveRadioButton.Checked && !linkRadioButton.Checked;
					linkRadioButton.Enabled = true;
					moreOptionsLabel.Enabled = true;
				}
			}

			base.OnFolderNameChanged(sender, e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// These assignments must come before the OnFolderNameChanged call below, which reads
			// these folders.
			this._citaviFilesFolder = new DirectoryInfo(this.DialogOwner.Project.GetFolderPath(CitaviFolder.CitaviFiles));
			this._citaviCoversFolder = new DirectoryInfo(this.DialogOwner.Project.GetFolderPath(CitaviFolder.CitaviCovers));
			this._recycleBinFolder = new DirectoryInfo(this.DialogOwner.Project.GetFolderPath(CitaviFolder.RecycleBin));
			this.Localize();

			switch (Program.Settings.ElectronicLocations.AttachmentAction)
			{
				case AttachmentAction.Copy:
					this.copyRadioButton.Checked = true;
					break;
				case AttachmentAction.Move:
					this.moveRadioButton.Checked = true;
					break;
				case AttachmentAction.Link:
					this.linkRadioButton.Checked = true;
					break;
			}

			this.renameCheckBox.Checked = Program.Settings.ElectronicLocations.RenameWithCitaviShortTitle;

			// Applies the folder rules to the starting folder, and this can override the saved
			// action just set.
			if (!string.IsNullOrEmpty(this.InitialDirectory))
				this.OnFolderNameChanged(this, new PathChangedEventArgs(this.InitialDirectory));

			base.OnLoad(e);
		}

		#endregion

		#region Constructors

		public LocalFileDialog(ProjectShellForm dialogOwner)
		{
			// Checked before InitializeComponent, so a null owner fails before any controls are
			// created.
			if (dialogOwner == null) throw new ArgumentNullException(nameof(dialogOwner));

			this.InitializeComponent();
			this.DialogOwner = dialogOwner;
		}

		#endregion

		#region Private Methods

		void Localize()
		{
			this.titleLabel.Text = Resources.ControlTexts.FileDialog_titleLabel;
			this.copyRadioButton.Text = Resources.ControlTexts.FileDialog_copyRadioButton_Files;
			this.moveRadioButton.Text = Resources.ControlTexts.FileDialog_moveRadioButton_Files;
			this.renameCheckBox.Text = Resources.ControlTexts.FileDialog_renameCheckBox;
			this.linkRadioButton.Text = Resources.ControlTexts.FileDialog_linkRadioButton;
			this.recommendationLabel.Text = Resources.ControlTexts.FileDialog_linkRecommendationLabel;
			this.moreOptionsLabel.Text = Resources.ControlTexts.FileDialog_moreOptionsLabel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Events handlers

		private void moreOptionsLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			using (var dialog = new LocalFileMoreOptionsDialog(this.DialogOwner))
			{
				// Notes change only when the sub-dialog returns OK; cancelling keeps the previous
				// text.
				dialog.notesEditor.Text = this.Notes.Clean();

				if (dialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
					return;

				this.Notes = dialog.notesEditor.Text.Clean();
			}
		}

		private void recommendationLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start("http://www.reference-manager.example/linkfiles");
			}
			catch (Exception exception)
			{
				// A failure to open the link is logged as a warning and is not shown to the user.
				Gibraltar.Agent.Log.Warning(exception, string.Empty, exception.Message, null);
			}
		}

		private void InitializeComponent()
		{
			this.moveRadioButton = new ZenlaNia.Controls.RadioButton();
			this.copyRadioButton = new ZenlaNia.Controls.RadioButton();
			this.linkRadioButton = new ZenlaNia.Controls.RadioButton();
			this.recommendationLabel = new ZenlaNia.Controls.Label();
			this.renameCheckBox = new ZenlaNia.Controls.CheckBox();
			this.moreOptionsLabel = new ZenlaNia.Controls.Label();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.SuspendLayout();
			// 
			// moveRadioButton
			// 
			this.moveRadioButton.AutoSize = true;
			this.moveRadioButton.Location = new System.Drawing.Point(10, 88);
			this.moveRadioButton.Name = "moveRadioButton";
			this.moveRadioButton.Size = new System.Drawing.Size(180, 17);
			this.moveRadioButton.TabIndex = 2;
			this.moveRadioButton.Text = "Verschieben in das Citavi-Projekt";
			this.moveRadioButton.UseVisualStyleBackColor = true;
			// 
			// copyRadioButton
			// 
			this.copyRadioButton.AutoSize = true;
			this.copyRadioButton.Checked = true;
			this.copyRadioButton.Location = new System.Drawing.Point(10, 70);
			this.copyRadioButton.Name = "copyRadioButton";
			this.copyRadioButton.Size = new System.Drawing.Size(163, 17);
			this.copyRadioButton.TabIndex = 1;
			this.copyRadioButton.TabStop = true;
			this.copyRadioButton.Text = "Kopieren in das Citavi-Projekt";
			this.copyRadioButton.UseVisualStyleBackColor = true;
			// 
			// linkRadioButton
			// 
			this.linkRadioButton.AutoSize = true;
			this.linkRadioButton.Location = new System.Drawing.Point(10, 145);
			this.linkRadioButton.Name = "linkRadioButton";
			this.linkRadioButton.Size = new System.Drawing.Size(258, 17);
			this.linkRadioButton.TabIndex = 3;
			this.linkRadioButton.Text = "Nur Verknüpfen, ohne den Speicherort zu ändern";
			this.linkRadioButton.UseVisualStyleBackColor = true;
			// 
			// recommendationLabel
			// 
			this.recommendationLabel.Location = new System.Drawing.Point(29, 163);
			this.recommendationLabel.Name = "recommendationLabel";
			this.recommendationLabel.Size = new System.Drawing.Size(280, 13);
			this.recommendationLabel.Style = ZenlaNia.Controls.LabelStyle.Gray;
			this.recommendationLabel.TabIndex = 4;
			this.recommendationLabel.Text = "Wir empfehlen, die Datei zu kopieren oder zu verschieben";
			this.recommendationLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.recommendationLabel_LinkClicked);
			// 
			// renameCheckBox
			// 
			this.renameCheckBox.AutoSize = true;
			this.renameCheckBox.Location = new System.Drawing.Point(10, 109);
			this.renameCheckBox.Name = "renameCheckBox";
			this.renameCheckBox.Size = new System.Drawing.Size(257, 17);
			this.renameCheckBox.TabIndex = 5;
			this.renameCheckBox.Text = "Citavi-Kurztitel als neuen Dateinamen verwenden";
			this.renameCheckBox.UseVisualStyleBackColor = true;
			// 
			// moreOptionsLabel
			// 
			this.moreOptionsLabel.Location = new System.Drawing.Point(210, 204);
			this.moreOptionsLabel.Name = "moreOptionsLabel";
			this.moreOptionsLabel.Size = new System.Drawing.Size(99, 13);
			this.moreOptionsLabel.Style = ZenlaNia.Controls.LabelStyle.Gray;
			this.moreOptionsLabel.TabIndex = 6;
			this.moreOptionsLabel.Text = "Weitere Optionen...";
			this.moreOptionsLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.moreOptionsLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.moreOptionsLabel_LinkClicked);
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(10, 30);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(175, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading2;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Dateioptionen für Citavi";
			// 
			// LocalFileDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.copyRadioButton);
			this.Controls.Add(this.moveRadioButton);
			this.Controls.Add(this.linkRadioButton);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.renameCheckBox);
			this.Controls.Add(this.moreOptionsLabel);
			this.Controls.Add(this.recommendationLabel);
			this.Name = "LocalFileDialog";
			this.Padding = new System.Windows.Forms.Padding(10, 54, 10, 250);
			this.Size = new System.Drawing.Size(330, 450);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
