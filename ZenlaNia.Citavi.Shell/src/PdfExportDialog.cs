/*
 * Shows a dialog for exporting PDF annotations from a set of PDF locations, either back into each
 * source file or into a chosen folder, with an option to write reference data into PDF metadata.
 * OnLoad builds the list of PDF sets the user can pick from: the preview PDF, the active
 * reference, the selection, the filter result and the whole project. It leaves out a set whose
 * sorted locations equal a set already offered. Clicking OK saves the choices as defaults, sets
 * DialogResult to OK and calls InitializeExportProcess. That method resolves the chosen set,
 * closes matching previews for the time being, settles file-name conflicts and starts a
 * PdfExportBackgroundTask.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Controls.Wpf;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class PdfExportDialog : ProjectShellForm
	{
		private Location _activeLocation;
		private Uri _activeUri;
		/// <summary>
		/// These four lists are filled in OnLoad and each is sorted by Address, so SequenceEqual
		/// can compare them element by element.
		/// </summary>
		private List<Location> _allReferencesPdfs;
		private List<Location> _activeReferencePdfs;
		private List<Location> _filteredReferencesPdfs;
		private List<Location> _selectedReferencesPdfs;
		private PdfViewControl _pdfViewer;
		/// <summary>
		/// Holds the most recently started export; if it is still running or pending when another
		/// export starts, it is cancelled first.
		/// </summary>
		private PdfExportBackgroundTask? _backgroundTask;

		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.CheckBox exportMetadataCheckBox;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button browseButton;
		private ZenlaNia.Controls.TextEditor folderPathEditor;
		private ZenlaNia.Controls.RadioButton exportToExistingFileRadioButton;
		private ZenlaNia.Controls.RadioButton chooseLocationRadioButton;
		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.TextEditor selectedPdfFilesEditor;
		private ZenlaNia.Controls.Label selectionLabel;

		#region Construction

		/// <summary>
		/// Cloud projects get no choice between modes; hiding both radio buttons and moving the
		/// path editor from X 18 to 0 lines it up with the left edge where the radio buttons were.
		/// </summary>
		internal PdfExportDialog(ProjectShellForm dialogOwner, Location activeLocation, Uri activeUri) : base(dialogOwner)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_activeLocation = activeLocation;
			_activeUri = activeUri;

			if (Project.ProjectType == ProjectType.DesktopCloud)
			{
				chooseLocationRadioButton.Visible = false;
				exportToExistingFileRadioButton.Visible = false;

				folderPathEditor.Location = new System.Drawing.Point(folderPathEditor.Location.X - 18, folderPathEditor.Location.Y);
				browseButton.Location = new System.Drawing.Point(browseButton.Location.X - 18, browseButton.Location.Y);
			}
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout; exportToExistingFileRadioButton starts checked, but OnLoad sets the
		/// real mode from the stored settings.
		/// </summary>
		private void InitializeComponent()
		{
			this.exportToExistingFileRadioButton = new ZenlaNia.Controls.RadioButton();
			this.chooseLocationRadioButton = new ZenlaNia.Controls.RadioButton();
			this.browseButton = new ZenlaNia.Controls.Button();
			this.folderPathEditor = new ZenlaNia.Controls.TextEditor();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.exportMetadataCheckBox = new ZenlaNia.Controls.CheckBox();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.selectedPdfFilesEditor = new ZenlaNia.Controls.TextEditor();
			this.selectionLabel = new ZenlaNia.Controls.Label();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.paddingPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// exportToExistingFileRadioButton
			// 
			this.exportToExistingFileRadioButton.AutoSize = true;
			this.exportToExistingFileRadioButton.Checked = true;
			this.exportToExistingFileRadioButton.Location = new System.Drawing.Point(0, 140);
			this.exportToExistingFileRadioButton.Name = "exportToExistingFileRadioButton";
			this.exportToExistingFileRadioButton.Size = new System.Drawing.Size(150, 19);
			this.exportToExistingFileRadioButton.TabIndex = 3;
			this.exportToExistingFileRadioButton.TabStop = true;
			this.exportToExistingFileRadioButton.Text = "In die vorhandene Datei";
			this.exportToExistingFileRadioButton.UseVisualStyleBackColor = true;
			this.exportToExistingFileRadioButton.CheckedChanged += new System.EventHandler(this.exportToExistingFileRadioButton_CheckedChanged);
			this.exportToExistingFileRadioButton.Enter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// chooseLocationRadioButton
			// 
			this.chooseLocationRadioButton.AutoSize = true;
			this.chooseLocationRadioButton.Location = new System.Drawing.Point(0, 164);
			this.chooseLocationRadioButton.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.chooseLocationRadioButton.Name = "chooseLocationRadioButton";
			this.chooseLocationRadioButton.Size = new System.Drawing.Size(126, 19);
			this.chooseLocationRadioButton.TabIndex = 4;
			this.chooseLocationRadioButton.Text = "Speicherort wählen";
			this.chooseLocationRadioButton.UseVisualStyleBackColor = true;
			this.chooseLocationRadioButton.Enter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// browseButton
			// 
			this.browseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.browseButton.Location = new System.Drawing.Point(359, 187);
			this.browseButton.Margin = new System.Windows.Forms.Padding(10, 5, 0, 0);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(100, 23);
			this.browseButton.TabIndex = 6;
			this.browseButton.Text = "Auswählen";
			this.browseButton.Click += new System.EventHandler(this.ExportPdfBrowseButton_Click);
			this.browseButton.Enter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// folderPathEditor
			// 
			this.folderPathEditor.AllowCut = false;
			this.folderPathEditor.AllowPaste = false;
			this.folderPathEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.folderPathEditor.Enabled = false;
			this.folderPathEditor.Location = new System.Drawing.Point(18, 188);
			this.folderPathEditor.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.folderPathEditor.Name = "folderPathEditor";
			this.folderPathEditor.ReadOnly = true;
			this.folderPathEditor.Size = new System.Drawing.Size(331, 21);
			this.folderPathEditor.TabIndex = 5;
			this.folderPathEditor.Enter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// titleLabel
			// 
			this.titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Margin = new System.Windows.Forms.Padding(0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(221, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "PDF-Annotationen exportieren";
			this.titleLabel.Enter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// exportMetadataCheckBox
			// 
			this.exportMetadataCheckBox.AutoSize = true;
			this.exportMetadataCheckBox.Location = new System.Drawing.Point(0, 250);
			this.exportMetadataCheckBox.Margin = new System.Windows.Forms.Padding(0, 5, 0, 1);
			this.exportMetadataCheckBox.Name = "exportMetadataCheckBox";
			this.exportMetadataCheckBox.Size = new System.Drawing.Size(267, 19);
			this.exportMetadataCheckBox.TabIndex = 7;
			this.exportMetadataCheckBox.Text = "Citavi-Titeldaten in PDF-Metadaten schreiben";
			this.exportMetadataCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
			this.exportMetadataCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(499, 0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 411);
			this.helpBox.TabIndex = 2;
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Controls.Add(this.okButton);
			this.paddingPanel.Controls.Add(this.cancelledButton);
			this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 50);
			this.paddingPanel.Size = new System.Drawing.Size(499, 411);
			this.paddingPanel.TabIndex = 0;
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.selectedPdfFilesEditor);
			this.contentPanel.Controls.Add(this.selectionLabel);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.exportToExistingFileRadioButton);
			this.contentPanel.Controls.Add(this.browseButton);
			this.contentPanel.Controls.Add(this.exportMetadataCheckBox);
			this.contentPanel.Controls.Add(this.chooseLocationRadioButton);
			this.contentPanel.Controls.Add(this.folderPathEditor);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(459, 341);
			this.contentPanel.TabIndex = 7;
			// 
			// selectedPdfFilesEditor
			// 
			this.selectedPdfFilesEditor.AllowCut = false;
			this.selectedPdfFilesEditor.AllowPaste = false;
			this.selectedPdfFilesEditor.AllowUndo = false;
			this.selectedPdfFilesEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.selectedPdfFilesEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.selectedPdfFilesEditor.DropDownAutoWidth = false;
			this.selectedPdfFilesEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.selectedPdfFilesEditor.Location = new System.Drawing.Point(0, 79);
			this.selectedPdfFilesEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.selectedPdfFilesEditor.Name = "selectedPdfFilesEditor";
			this.selectedPdfFilesEditor.ReadOnly = true;
			this.selectedPdfFilesEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
			this.selectedPdfFilesEditor.Size = new System.Drawing.Size(459, 21);
			this.selectedPdfFilesEditor.TabIndex = 2;
			this.selectedPdfFilesEditor.AutoCompleted += new System.EventHandler(this.selectedPdfFilesEditor_AutoCompleted);
			// 
			// selectionLabel
			// 
			this.selectionLabel.Location = new System.Drawing.Point(0, 50);
			this.selectionLabel.Name = "selectionLabel";
			this.selectionLabel.Size = new System.Drawing.Size(435, 19);
			this.selectionLabel.Style = ZenlaNia.Controls.LabelStyle.Subtitle;
			this.selectionLabel.TabIndex = 1;
			this.selectionLabel.Text = "Aus welchen PDF-Dateien möchten Sie die Annotationen exportieren?";
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.Location = new System.Drawing.Point(299, 371);
			this.okButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			this.okButton.Enter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(394, 371);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 4;
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Enter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// PdfExportDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(699, 411);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PdfExportDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PDF-Annotationen exportieren";
			this.paddingPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Methods

		protected override void OnLoad(EventArgs e)
		{
			exportMetadataCheckBox.Checked = Program.Engine.Settings.DataExchange.PdfExportUpdateMetadata;
			// Existing-file mode is restored only when no export folder is stored and the project
			// is not a cloud project; a cloud project goes to folder mode even when the stored
			// folder is null.
			if (Program.Engine.Settings.DataExchange.PdfExportFolder is null && Project.ProjectType != ProjectType.DesktopCloud)
			{
				exportToExistingFileRadioButton.Checked = true;
			}
			else
			{
				chooseLocationRadioButton.Checked = true;
				this.folderPathEditor.Text = Program.Engine.Settings.DataExchange.PdfExportFolder;
			}

			// The owner must implement ISupportReferenceSelection, otherwise this cast throws.
			var parent = (ISupportReferenceSelection)DialogOwner;

			var comboBoxHelperCollection = new ComboBoxHelperCollection();
			// The preview PDF entry is added unconditionally and is also the default selection
			// further down.
			comboBoxHelperCollection.Add(PdfExportSelection.PreviewPdf, Resources.Enums.PdfExportSelection_PreviewPdf);

			_activeReferencePdfs = ReferenceCollectionExtension.GetPdfFileLocations(new List<Reference> { _activeLocation.Reference }).OrderBy(location => location.Address).ToList();
			// The active-reference entry is offered only when that reference has two or more PDFs.
			if (_activeReferencePdfs.Count > 1)
				comboBoxHelperCollection.Add(PdfExportSelection.ActiveReference, StringUtility.FormatString(Resources.Enums.PdfExportSelection_ActiveReferencePdfs, _activeReferencePdfs.Count));

			_allReferencesPdfs = Project.References.GetPdfFileLocations().OrderBy(location => location.Address).ToList();

			_selectedReferencesPdfs = new List<Location>();
			// When everything is selected, the selection list stays empty, and the check below
			// then skips its entry.
			if (!parent.IsAllSelected) 
			{
				_selectedReferencesPdfs = parent.GetSelectedReferences().GetPdfFileLocations().OrderBy(location => location.Address).ToList();
			}
			// Example: if the selection resolves to exactly the same sorted locations as the whole
			// project, only the "all" entry appears.
			if (_selectedReferencesPdfs.Any() && !_selectedReferencesPdfs.SequenceEqual(_activeReferencePdfs) && !_selectedReferencesPdfs.SequenceEqual(_allReferencesPdfs))
			{
				comboBoxHelperCollection.Add(PdfExportSelection.SelectedReferences, StringUtility.FormatString(Resources.Enums.PdfExportSelection_SelectedReferencesPdfs, _selectedReferencesPdfs.Count));
			}

			_filteredReferencesPdfs = new List<Location>();
			if (parent.HasFilter)
			{
				_filteredReferencesPdfs = parent.GetFilteredReferences().GetPdfFileLocations().OrderBy(location => location.Address).ToList();
			}
			// The filter entry is also dropped when it equals the selection, so identical sets are
			// never listed twice.
			if (_filteredReferencesPdfs.Any() && !_filteredReferencesPdfs.SequenceEqual(_activeReferencePdfs) && !_filteredReferencesPdfs.SequenceEqual(_allReferencesPdfs) && !_filteredReferencesPdfs.SequenceEqual(_selectedReferencesPdfs))
			{
				comboBoxHelperCollection.Add(PdfExportSelection.FilteredReferences, StringUtility.FormatString(Resources.Enums.PdfExportSelection_FilteredReferencesPdfs, _filteredReferencesPdfs.Count));
			}

			if (!_allReferencesPdfs.SequenceEqual(_activeReferencePdfs))
			{
				comboBoxHelperCollection.Add(PdfExportSelection.All, StringUtility.FormatString(Resources.Enums.PdfExportSelection_AllReferencesPdfs, _allReferencesPdfs.Count));
			}

			selectedPdfFilesEditor.ListItems = comboBoxHelperCollection;
			selectedPdfFilesEditor.SelectedItem = PdfExportSelection.PreviewPdf;

			helpBox.ShowHelp(HelpContext.PdfExport);

			// Without an initialized WPF viewer, _pdfViewer stays null and every file entry built
			// in InitializeExportProcess gets a null value.
			if (DialogOwner is MainForm ownerMainForm && ownerMainForm.PreviewControl is not null && ownerMainForm.PreviewControl.IsPdfWpfViewerInitialized)
				_pdfViewer = ownerMainForm.PreviewControl.PdfViewControl;

			base.OnLoad(e);
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			this.folderPathEditor.BackColor = colorScheme.ReadOnly;
			base.ChangeColorScheme(colorScheme);
		}

		/// <summary>
		/// In existing-file mode nothing is written to the folder, so there is nothing to conflict
		/// with.
		/// </summary>
		private bool ExistNameConflicts(IEnumerable<Location> locations)
		{
			if (exportToExistingFileRadioButton.Checked) { return false; }

			return locations.Any(loc => File.Exists(GetNewFileName(loc, this.folderPathEditor.Text)));
		}

		/// <summary>
		/// Keeps only the file name, so two sources with the same name in different folders map to
		/// the same target path.
		/// </summary>
		private string GetNewFileName(Location location, string folderPath)
		{
			string pdfFileName = UriUtility.GetLocalPathSafe(location.Address.Resolve());
			return Path.Combine(folderPath, Path.GetFileName(pdfFileName));
		}

		/// <summary>
		/// Example: if "a.pdf" exists it tries "a (1).pdf"; if that exists too, the base name is
		/// now "a (1)", so the next try is "a (1) (2).pdf".
		/// </summary>
		private string GetUniqueFileName(string fileName)
		{
			int i = 1;
			while (true)
			{
				if (!File.Exists(fileName))
				{
					break;
				}
				var path = Path.GetDirectoryName(fileName);
				var filename = Path.GetFileNameWithoutExtension(fileName);
				var ext = Path.GetExtension(fileName);
				fileName = Path.Combine(path, string.Format("{0} ({1}){2}", filename, i, ext));
				i++;
			}
			return fileName;
		}

		private void InitializeExportProcess()
		{
			// Cancels a previous export that has not finished before starting a new one.
			if(_backgroundTask is not null && _backgroundTask.IsRunningOrPending) _backgroundTask.Cancel();

			// Any selection value not listed here throws NotImplementedException.
			List<Location> locations = (PdfExportSelection)this.selectedPdfFilesEditor.SelectedItem! switch
			{
				PdfExportSelection.ActiveReference => _activeReferencePdfs,
				PdfExportSelection.All => _allReferencesPdfs,
				PdfExportSelection.FilteredReferences => _filteredReferencesPdfs,
				PdfExportSelection.PreviewPdf => new List<Location> { _activeLocation },
				PdfExportSelection.SelectedReferences => _selectedReferencesPdfs,
				_ => throw new NotImplementedException(),
			};

			// An empty set returns here, before any preview is closed, while DialogResult is still
			// OK from okButton_Click.
			if (!locations.Any())
				return;

			if (Project.ProjectType != ProjectType.DesktopCloud)
			{
				// The closed previews are stored on the main form so they can be reopened on
				// cancel or error.
				ProjectShell.PrimaryMainForm._pdfExportPreviewTuples = Program.ClosePreviewTemporarily(locations);
			}

			try
			{
				var files = new Dictionary<Location, string>();
				// A duplicate location makes Dictionary.Add throw, and the catch below handles it.
				locations.ForEach(loc => files.Add(loc, _pdfViewer?.GetPdfDocumentFileToBeClosed(UriUtility.GetLocalPathSafe(loc.Address.Resolve()))));

				var exportInfo = new PdfExportInfo()
				{
					ExportFileAction = PdfExportFileAction.Rename,
					Files = files,
					TargetDirectory = this.folderPathEditor.Text,
					ExportToSameFile = exportToExistingFileRadioButton.Checked,
					ExportMetadata = exportMetadataCheckBox.Checked,
				};

				// The conflict prompt appears only in folder mode and only when a target file
				// already exists.
				if (ExistNameConflicts(locations))
				{
					using (var msgBox = new CitaviMessageBox(this))
					{
						msgBox.Description = Resources.Strings.PdfExport_NameConflictInfo;
						var renameOption = Resources.Strings.PdfExport_RenameOption;
						var overwriteOption = Resources.Strings.PdfExport_OverwriteOption;

						msgBox.AddRadioButton(renameOption);
						msgBox.AddRadioButton(overwriteOption, true);
						msgBox.CancelledButton.Visible = true;

						// Cancelling here aborts the export without starting the task; the preview
						// closed above is reopened and the dialog stays open.
						if (msgBox.ShowDialog(this) != DialogResult.OK)
						{
							if (Project.ProjectType != ProjectType.DesktopCloud && ProjectShell.PrimaryMainForm._pdfExportPreviewTuples is not null)
							{
								Program.ReopenPreview(ProjectShell.PrimaryMainForm._pdfExportPreviewTuples);
								ProjectShell.PrimaryMainForm._pdfExportPreviewTuples = null;
							}
							DialogResult = DialogResult.None;
							return;
						}

						// Result is the index of the chosen radio button in the order they were
						// added, so 0 means rename and 1 means overwrite; overwrite is
						// preselected.
						switch (msgBox.Result)
						{
							case 0:
								exportInfo.ExportFileAction = PdfExportFileAction.Rename;
								break;
							case 1:
								exportInfo.ExportFileAction = PdfExportFileAction.Overwrite;
								break;
							default:
								throw new NotImplementedException();
						}
					}
				}
				else if (Project.ProjectType == ProjectType.DesktopCloud)
					exportInfo.ExportFileAction = PdfExportFileAction.Rename;

				// With read-only permission and a same-file export, invisible annotations are
				// first removed from each location.
				if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.Read && exportInfo.ExportToSameFile)
					files.ForEach(pair => pair.Key.RemoveInvisibleAnnotations());

				_backgroundTask = new PdfExportBackgroundTask(exportInfo, new(), this.Project);
				_backgroundTask.Start();
			}
			catch (Exception exception)
			{
				// The stored previews are reopened, and the exception is logged as a warning
				// instead of being shown to the user.
				if (ProjectShell.PrimaryMainForm._pdfExportPreviewTuples is not null)
					Program.ReopenPreview(ProjectShell.PrimaryMainForm._pdfExportPreviewTuples);
				Telemetry.TrackException(exception, SeverityLevel.Warning, flow: ExceptionFlow.Warning);
			}

		}

		public override void Localize()
		{
			// exportToExistingFileRadioButton is left out here because
			// selectedPdfFilesEditor_AutoCompleted sets its text with a count.
			LocalizationSupport.LocalizeControls(this, titleLabel, selectionLabel, chooseLocationRadioButton, exportMetadataCheckBox, browseButton, okButton, cancelledButton);
			helpBox.Localize();
			base.Localize();
		}

		/// <summary>
		/// Every exception is logged as an error, but a message box is shown only when isExpected
		/// is true.
		/// </summary>
		private void LogAndShowException(Exception exception, string userMessage, bool isExpected = true)
		{
			Telemetry.TrackException(exception, SeverityLevel.Error, flow: ExceptionFlow.Warning);
			if (isExpected) MessageBox.Show(this, userMessage, ProductName);
		}

		private void OpenDocumentInPreviewControl()
		{
			// Does nothing unless the owner is a MainForm.
			if (this.DialogOwner is not MainForm mainForm) return;

			mainForm.PreviewControl.ShowLocationPreview(_activeLocation, PreviewBehaviour.NoHistory);
		}

		private void SetDefaultSettings()
		{
			Program.Engine.Settings.DataExchange.PdfExportUpdateMetadata = exportMetadataCheckBox.Checked;
			// Storing null in existing-file mode is what makes the next OnLoad pick that mode
			// again.
			Program.Engine.Settings.DataExchange.PdfExportFolder = exportToExistingFileRadioButton.Checked ? null : this.folderPathEditor.Text;
		}

		protected override void UpdateGui()
		{
			// && binds tighter than ||: OK is enabled in existing-file mode, or in folder mode
			// only when a path is set.
			okButton.Enabled = chooseLocationRadioButton.Checked && !string.IsNullOrEmpty(this.folderPathEditor.Text) || exportToExistingFileRadioButton.Checked;
			folderPathEditor.Enabled = chooseLocationRadioButton.Checked;
			base.UpdateGui();
		}

		#endregion

		#region Events

		private void ChangeHelpContext(object sender, EventArgs e)
		{
			// The metadata checkbox has its own help topic; every other control shows the general
			// export help.
			if (sender == exportMetadataCheckBox)
			{
				helpBox.ShowHelp(HelpContext.PdfExportMetadata);
			}
			else
			{
				helpBox.ShowHelp(HelpContext.PdfExport);
			}
		}

		/// <summary>
		/// Cancelling the picker changes nothing; choosing a folder switches to folder mode and
		/// remembers the folder for the next picker.
		/// </summary>
		private void ExportPdfBrowseButton_Click(object sender, EventArgs e)
		{
			using var folderDialog = new CommonOpenFileDialog();
			folderDialog.IsFolderPicker = true;
			folderDialog.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.ExportPdf, null);
			if (folderDialog.ShowDialog(this.Handle) != CommonFileDialogResult.Ok) return;
			chooseLocationRadioButton.Checked = true;
			this.folderPathEditor.Text = folderDialog.FileName;
			Program.Settings.InitialDirectories.SetInitialDirectoryContext(InitialDirectoryContext.ExportPdf, folderDialog.FileName);
		}

		private void exportToExistingFileRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (this.exportToExistingFileRadioButton.Checked)
			{
				// The path is cleared so that a folder chosen earlier is not shown or used in
				// existing-file mode.
				this.folderPathEditor.Text = string.Empty;
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// Settings and DialogResult are set before the export starts; InitializeExportProcess
			// resets DialogResult to None only if the user cancels the conflict prompt.
			this.SetDefaultSettings();
			DialogResult = DialogResult.OK;
			this.InitializeExportProcess();
		}

		private void selectedPdfFilesEditor_AutoCompleted(object sender, EventArgs e)
		{
			// 1 is the count for the preview PDF, the one selection the switch does not handle.
			var references = 1;
			switch ((PdfExportSelection)selectedPdfFilesEditor.SelectedItem)
			{
				case PdfExportSelection.ActiveReference:
					references = _activeReferencePdfs.Count;
					break;
				case PdfExportSelection.All:
					references = _allReferencesPdfs.Count;
					break;
				case PdfExportSelection.FilteredReferences:
					references = _filteredReferencesPdfs.Count;
					break;
				case PdfExportSelection.SelectedReferences:
					references = _selectedReferencesPdfs.Count;
					break;
			}
			exportToExistingFileRadioButton.Text = ControlTexts.PdfExportDialog_exportToExistingFileRadioButton.FormatSmart(references);
		}

		#endregion
	}
}
