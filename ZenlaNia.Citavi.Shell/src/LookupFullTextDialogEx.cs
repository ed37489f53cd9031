using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Collections;
using ZenlaNia.Constants;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class LookupFullTextDialogEx : ProjectShellForm, IUIElementDrawFilter
	{
		#region Fields

		private Boolean _canAccept;
		private LookupFullTextDisplayCollection _collection;
		private Boolean _initialized;
		private Boolean _isBusy;
		private Boolean _isClosing;
		private OpenUrlInfo _openUrlInfo;
		private NotificationCollection<Reference> _references = new NotificationCollection<Reference>();
		private ReferenceSelection _selection = ReferenceSelection.Selected;
		private List<ReferenceTypeId> _supportedReferenceTypes;
		private System.Threading.CancellationTokenSource _tokenSource = new System.Threading.CancellationTokenSource();

		#endregion

		#region Constructors

		internal LookupFullTextDialogEx(ProjectShellForm projectShell) : base(projectShell)
		{
			InitializeComponent();
		}

		#endregion

		#region Events

		#endregion

		#region Delegates

		#endregion

		#region Inherited Methods

		#endregion

		#region Inherited Properties

		protected override Boolean IsLoadedAsynchronously { get => true; }

		#endregion

		#region Properties

		private Project WorkingProject { get; set; }

		#endregion

		#region Event Handlers

		protected override void OnClosing(CancelEventArgs e)
		{
			if (_isBusy)
			{
				_isClosing = true;
				Cancel();
			}
			// Base
			base.OnClosing(e);
		}

		protected override async void OnLoad(EventArgs e)
		{
			// Base
			base.OnLoad(e);
			Initialize();
			InitializeReferenceSelection();
			await ChangeReferenceSelectionAsync();
			_initialized = true;
			var timer = new Timer();
			timer.Tick += Timer_Tick;
			timer.Interval = 500;
			timer.Start();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			((Timer)sender).Stop();
			if (_showEZProxyLoginMsg && !string.IsNullOrEmpty(_openUrlInfo?.EzProxyUrl) && !string.IsNullOrEmpty(_openUrlInfo?.Name))
			{
				_showEZProxyLoginMsg = false;
				using (CitaviMessageBox cmsgb = new CitaviMessageBox(this))
				{
					cmsgb.Icon = MessageBoxIcon.Asterisk;
					cmsgb.Description = string.Format(ZenlaNia.Resources.ControlTexts.LookupFullTextDialogEx_ezProxyLoginMsgBox, _openUrlInfo.Name);
					if (cmsgb.ShowDialog(this) == DialogResult.OK)
					{
						ezProxyLabel_LinkClicked(null, null);
					}
				}
			}
		}

      #endregion

      #region Private Methods

      private async Task AcceptAsync()
		{
			if (WorkingProject == null)
				return;
			var sourceAttachmentFolder = new DirectoryInfo(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Attachments, Project));
			var workingAttachmentFolder = new DirectoryInfo(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Attachments, WorkingProject));
			foreach (var workingReference in _references)
			{
				var reference = Project.References.FindId(workingReference.Id);
				//Löschen von nicht übernommenen Pdfs
				if (reference == null)
				{
					foreach (var newLocation in workingReference.Locations)
					{
						if (newLocation.Address.LinkedResourceType == LinkedResourceType.AttachmentFile)
						{
							var pdfLocalPath = newLocation.Address.Resolve();
							if (pdfLocalPath == null)
							{
								continue;
							}
							File.Delete(pdfLocalPath.LocalPath);
						}
					}
				}
			}
			if (Project.ProjectType != ProjectType.DesktopCloud)
			if (workingAttachmentFolder.Exists && sourceAttachmentFolder.Exists)
			{
				await GenericProgressDialog.RunAction(this, () => Path2.CopyTo(workingAttachmentFolder, sourceAttachmentFolder));
			}

			var referencesWithAttachments = new List<Reference>();
			var referencesWithUrls = new List<Reference>();
			var attachingTasks = new List<BackgroundTask>();
			foreach (var workingReference in _references)
			{
				var existingReference = Project.References.FindId(workingReference.Id);
				if (existingReference == null)
					continue;
				var newLocations = workingReference.Locations.Where(location => existingReference.Locations.FindId(location.Id) == null).ToList();
				if (!newLocations.Any())
					continue;
				var existingAttachmentsWithSameFileName =
					newLocations.SelectMany(newLocation => existingReference.Locations, (newLocation, existingLocation) => new { newLocation, existingLocation })
					.Where(a => a.existingLocation.Address != null && a.newLocation.Address != null && a.existingLocation.Address.LinkedResourceType == LinkedResourceType.AttachmentFile && !string.IsNullOrEmpty(a.existingLocation.Address) && !string.IsNullOrEmpty(a.newLocation.Address.ToString()) && string.Compare(Path2.GetValidFileName(a.existingLocation.Address), Path2.GetValidFileName(a.newLocation.Address.ToString()), StringComparison.InvariantCulture) == 0)
					.Select(a => a.newLocation).ToList();
				if (!existingAttachmentsWithSameFileName.Any())
				{
					switch (Project.ProjectType)
					{
						case ProjectType.DesktopCloud:
							var added = existingReference.Locations.AddRange(newLocations.CloneCollection(existingReference, CitaviEntityCloneOptions.Default));
							attachingTasks.AddRange(added.Select(i => i.Address.GetAttachingTask()));
							break;
						default:
							var added2 = existingReference.Locations.AddRange(newLocations.CloneCollection(existingReference, CitaviEntityCloneOptions.RetainOriginalId));
							break;
					}

					//Cover aus PDF extrahieren und ggf. setzen
					var firstPdf = newLocations.FirstOrDefault(i => i.Address != null && i.Address.LinkedResourceType == LinkedResourceType.AttachmentFile && i.Address.OriginalString.ToLowerInvariant().EndsWith("pdf"));
					if (firstPdf != null && string.IsNullOrEmpty(existingReference.CoverPath))
					{
						try
						{
							using (var document = new ZenlaNia.Pdf.Document(firstPdf.Address.Resolve().GetLocalPathSafe()))
							{
								if (document.Enable() == true)
								{
									using (var bitmap = document.GetImage(1))
									{
										existingReference.SetCoverFromBitmap(bitmap);
										attachingTasks.Add(existingReference.CoverPath.GetAttachingTask());
									}
								}
							}
						}
						catch (Exception ignored)
						{
							Telemetry.TrackException(ignored);
						}

					}
				}

				var hasAttachment = newLocations.Any(item => item.Address != null && item.Address.LinkedResourceType == LinkedResourceType.AttachmentFile);
				if (hasAttachment)
				{
					referencesWithAttachments.Add(existingReference);
				}
				else
				{
					referencesWithUrls.Add(existingReference);
				}
			}

			var dateString = DateTime.Now.ToString("yyyy-MM-dd HH-mm");

			if (referencesWithAttachments.Count > 1)
			{
				var importGroup = new ImportGroup(Project, ImportGroupType.LookupFullTextWithAttachment);
				importGroup.References.AddRange(referencesWithAttachments);
				Project.ImportGroups.Add(importGroup);
			}
			if (referencesWithUrls.Count > 1)
			{
				var importGroup = new ImportGroup(Project, ImportGroupType.LookupFullTextWithUrl);
				importGroup.References.AddRange(referencesWithUrls);
				Project.ImportGroups.Add(importGroup);
			}
			new DisposeVolatileProjectBackgroundTask(WorkingProject, new BackgroundTaskSettings(attachingTasks.Where(i => i != null), false)).Start();
			Close();
		}

		private void Cancel()
		{
			if (!_isBusy)
			{
				CleanUp();
				DialogResult = DialogResult.Cancel;
				Close();
			}
			else
			{
				if (!_tokenSource.IsCancellationRequested)
				{
					_tokenSource.Cancel();
					cancelledButton.Enabled = false;
				}
			}
		}

		private void CleanUp()
		{
			if (WorkingProject == null)
				return;
			try
			{
				WorkingProject.Dispose();
				WorkingProject = null;
			}
			catch (Exception ignored)
			{
				Telemetry.TrackException(ignored);
			}
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			mainGrid.ChangeColorScheme(colorScheme);
			helpBox.ChangeColorScheme(colorScheme);
			mainProgressBar.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		private async Task ChangeReferenceSelectionAsync()
		{
			try
			{
				acceptButton.Enabled = false;
				mainGrid.SuspendLayout();
				if (WorkingProject != null)
				{
					WorkingProject.References.ResumeNotification(false, false);
					WorkingProject.Dispose();
					_references.Clear();
				}

				var referenceSelectionSupporter = DialogOwner as ISupportReferenceSelection;
				if (selectionTextEditor.SelectedItem == null)
				{
					_selection = ReferenceSelection.All;
				}
				else
				{
					_selection = (ReferenceSelection)selectionTextEditor.SelectedItem;
				}
				IEnumerable<Reference> selectedReferences;
				switch (_selection)
				{
					case ReferenceSelection.Filter:
						selectedReferences = referenceSelectionSupporter?.HasFilter != true ? null : referenceSelectionSupporter.GetFilteredReferences().Where(reference => _supportedReferenceTypes.Contains(reference.ReferenceType.ReferenceTypeId) || !string.IsNullOrEmpty(reference.ArxivId) || !string.IsNullOrEmpty(reference.Doi));
						break;
					case ReferenceSelection.Selected:
						selectedReferences = referenceSelectionSupporter?.IsAllSelected != false ? null : referenceSelectionSupporter.GetSelectedReferences().Where(reference => _supportedReferenceTypes.Contains(reference.ReferenceType.ReferenceTypeId) || !string.IsNullOrEmpty(reference.ArxivId) || !string.IsNullOrEmpty(reference.Doi));
						break;
					default:
						selectedReferences = Project.References.Where(reference => _supportedReferenceTypes.Contains(reference.ReferenceType.ReferenceTypeId) || !string.IsNullOrEmpty(reference.ArxivId) || !string.IsNullOrEmpty(reference.Doi));
						break;
				}

				if (!_referencesWithAttachments && selectedReferences != null)
					selectedReferences = selectedReferences.Where(item => !item.HasAttachment()).ToList();
				
				if (selectedReferences == null || !selectedReferences.Any())
				{
					_references.Clear();
					ShowNoReferenceInfoLabel(true);
					return;
				}
				ShowNoReferenceInfoLabel(false);
				var clones = await GenericProgressDialog.RunTask(this, CloneReferencesAsync, selectedReferences);
				_canAccept = false;
				_references.Clear();
				_references.AddRange(clones.Where(reference => _supportedReferenceTypes.Contains(reference.ReferenceType.ReferenceTypeId) || !string.IsNullOrEmpty(reference.ArxivId) || !string.IsNullOrEmpty(reference.Doi)).ToList());
			}
			finally
			{
				mainGrid.ResumeLayout();
			}
		}

		private async Task<IEnumerable<Reference>> CloneReferencesAsync(IEnumerable<Reference> selectedReferences)
		{
			WorkingProject = new Project();
			WorkingProject.References.SuspendNotification();
			var clones = selectedReferences.CloneCollection(WorkingProject, CitaviEntityCloneOptions.RetainOriginalId);
			if (selectedReferences.Count() > 1000)
			{
				foreach (var clone in clones.ToList())
				{
					clone.Abstract.Text = string.Empty;
					clone.TableOfContents.Text = string.Empty;
					clone.Evaluation.Text = string.Empty;
					clone.Categories.Clear();
					clone.Keywords.Clear();
					clone.Groups.Clear();
					clone.Quotations.Clear();
					while (clone.Authors.Count() > 50)
						clone.Authors.RemoveAt(49);
					while (clone.Editors.Count() > 50)
						clone.Editors.RemoveAt(49);
					while (clone.Collaborators.Count() > 50)
						clone.Collaborators.RemoveAt(49);
					while (clone.OthersInvolved.Count() > 50)
						clone.OthersInvolved.RemoveAt(49);
				}
			}
			await WorkingProject.Engine.Settings.LoadAsync();
			return clones;
		}

		private async Task ExecuteAsync()
		{
			try
			{
				_isBusy = true;
				_canAccept = false;
				mainProgressBar.Visible = true;
				mainProgressBar.Maximum = 100 * _collection.Count;
				mainProgressBar.Value = 0;
				SetEnableState(false);
				Reset();
				_tokenSource = new System.Threading.CancellationTokenSource();
				var progress = new Progress<PercentageAndTextProgressInfo>();
				progress.ProgressChanged += LookupFullText_ProgressChanged;
				var openUrlManager = new OpenUrlManager(Program.Engine.Settings.DataExchange.OpenUrl.Url, Program.Engine.Settings.DataExchange.EZProxyUrl);
				var sourceAttachmentFolder = new DirectoryInfo(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Attachments, Project));
				var workingAttachmentFolder = new DirectoryInfo(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Attachments, WorkingProject));
				try
				{
					var alreadyCheckedReferences = _collection.Where(item => item.State == LookupFullTextState.AlreadyHasFile).Select(item => item.Reference).ToList();
					var downloadFullText = Program.Engine.Settings.DataExchange.DownloadFullText;
					var uiCulture = Program.Engine.Settings.General.UICulture;
					var transformerManager = Program.Engine.TransformerManager;
					var execute = Task.Run(async () =>
					{
						System.Threading.Thread.CurrentThread.CurrentUICulture = uiCulture;
						await openUrlManager.FindFullTextAsync(_references.Except(alreadyCheckedReferences).ToList(), sourceAttachmentFolder.FullName, downloadFullText ? workingAttachmentFolder.FullName : null, Project.DesktopProjectConfiguration.ConnectionIdentifier, transformerManager, _tokenSource.Token, progress);
					}, _tokenSource.Token);
					await execute;
				}
				catch (OperationCanceledException) { }
				catch (Exception ignored)
				{
					Telemetry.TrackException(ignored, SeverityLevel.Warning);
				}
			}
			finally
			{
				_isBusy = false;
				SetEnableState(true);
				mainProgressBar.Visible = false;
				cancelledButton.Enabled = true;
			}
		}

		private void Initialize()
		{
			OpenUrlManager.Initialize();
			_supportedReferenceTypes = new List<ReferenceTypeId>();
			foreach (var item in OpenUrlManager.LookupFullTextInfo.SupportedReferenceTypes)
			{
				if (Enum.TryParse(item, out ReferenceTypeId result))
				{
					_supportedReferenceTypes.Add(result);
				}
			}
			UpdateEzProxyLabel();
			downloadFullTextRadioButton.Checked = Program.Engine.Settings.DataExchange.DownloadFullText;

			referencesWithAttachmentCheckBox.Checked = _referencesWithAttachments;
			mainGrid.DrawFilter = this;
			_collection = new LookupFullTextDisplayCollection(mainGrid, _references);
			mainGrid.DataSource = _collection;
			selectionTextEditor.AutoCompleted += selectionTextEditor_AutoCompleted;
		}

		private void InitializeReferenceSelection()
		{
			if (_isBusy)
				return;
			var referenceSelectionSupporter = DialogOwner as ISupportReferenceSelection;
			var selectedReferences = referenceSelectionSupporter != null && !referenceSelectionSupporter.IsAllSelected ? referenceSelectionSupporter.GetSelectedReferences().Where(reference => _supportedReferenceTypes.Contains(reference.ReferenceType.ReferenceTypeId) || !string.IsNullOrEmpty(reference.ArxivId) || !string.IsNullOrEmpty(reference.Doi)).ToList() : new List<Reference>() as IEnumerable<Reference>;
			var filteredReferences = referenceSelectionSupporter != null && referenceSelectionSupporter.HasFilter ? referenceSelectionSupporter.GetFilteredReferences().Where(reference => _supportedReferenceTypes.Contains(reference.ReferenceType.ReferenceTypeId) || !string.IsNullOrEmpty(reference.ArxivId) || !string.IsNullOrEmpty(reference.Doi)).ToList() : new List<Reference>() as IEnumerable<Reference>;
			var allReferences = Project.References.Where(reference => _supportedReferenceTypes.Contains(reference.ReferenceType.ReferenceTypeId) || !string.IsNullOrEmpty(reference.ArxivId) || !string.IsNullOrEmpty(reference.Doi));
			var comboBoxItems = new ComboBoxHelperCollection();

			if (selectedReferences.Any())
			{
				comboBoxItems.Add(ReferenceSelection.Selected, Strings.LookupFullText_ReferenceSelectionSelected_Smart);
			}
			if (filteredReferences.Any() && filteredReferences.Count() != allReferences.Count())
			{
				comboBoxItems.Add(ReferenceSelection.Filter, Strings.LookupFullText_ReferenceSelectionFiltered_Smart);
			}
			if (allReferences.Any())
			{
				comboBoxItems.Add(ReferenceSelection.All, Strings.LookupFullText_ReferenceSelectionAll_Smart);
			}
			if (!comboBoxItems.Any())
			{
				ShowNoReferenceInfoLabel(true);
			}
			else
			{
				selectionTextEditor.ListItems = comboBoxItems;
				var itemToSelect = comboBoxItems.FirstOrDefault(item => (ReferenceSelection)item.Value == _selection);
				if (itemToSelect == null)
				{
					_selection = ReferenceSelection.All;
					itemToSelect = comboBoxItems.FirstOrDefault(item => (ReferenceSelection)item.Value == _selection);
				}
				if (itemToSelect == null)
				{
					ShowNoReferenceInfoLabel(true);
					return;
				}
				selectionTextEditor.SelectedItem = itemToSelect.Value;
			}
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, new
			Control[] {
				acceptButton,
				addURLRadioButton,
				downloadFullTextRadioButton,
				searchButton,
				titleLabel,
				referencesWithAttachmentCheckBox,
				noReferencesInfoLabel,
				cancelledButton
			});
			helpBox.ShowHelp(HelpContext.LookupFullText);
			toolbarsManager.Tools["FilterBySelectedReferences"].SharedProps.Caption = Tools.FilterBySelectedReferences;
			toolbarsManager.Tools["OpenLinkResolver"].SharedProps.Caption = Tools.MainForm_OpenUrlLink;
			base.Localize();
		}

		private void SetEnableState(Boolean enable)
		{
			if (IsDisposed || Disposing)
			{
				return;
			}
			searchButton.Enabled = enable;
			addURLRadioButton.Enabled = enable;
			downloadFullTextRadioButton.Enabled = enable;
			NativeMethods.EnableWindow(helpBox.Handle, enable);
			selectionTextEditor.Enabled = enable;
			searchButton.Enabled = enable;
			acceptButton.Enabled = enable && _canAccept;
			referencesWithAttachmentCheckBox.Enabled = enable;
			if (!enable)
			{
				mainGrid.AfterCellActivate += mainGrid_AfterCellActivate;
				mainGrid.AfterRowActivate += mainGrid_AfterRowActivate;
			}
			else
			{
				mainGrid.AfterCellActivate -= mainGrid_AfterCellActivate;
				mainGrid.AfterRowActivate -= mainGrid_AfterRowActivate;
			}
			mainGrid.ActiveCell = null;
			mainGrid.ActiveRow = null;
			mainGrid.Selected.Rows.Clear();
		}

		private void ShowNoReferenceInfoLabel(bool visible)
		{
			if (visible)
			{
				noReferencesInfoLabel.Visible = true;
				noReferencesInfoLabel.BringToFront();
				searchButton.Enabled = false;
			}
			else
			{
				noReferencesInfoLabel.Visible = false;
				searchButton.Enabled = !(CitaviEngine.IsOfflineModeActive);
			}
		}

		private void Reset()
		{
			foreach (var group in _collection)
			{
				if (group.State == LookupFullTextState.AlreadyHasFile)
				{
					continue;
				}
				group.State = LookupFullTextState.None;
				group.ProgressInt = 0;
				group.ProgressText = string.Empty;
			}
		}

		private void UpdateProgress(PercentageAndTextProgressInfo e)
		{
			try
			{
				var reference = (Reference)e.Tag;
				var displayItem = _collection.Where(item => item.Reference == reference).First();
				displayItem.ProgressInt = e.Percentage;
				displayItem.ProgressText = e.Text;
				displayItem.State = e.Status == null ? LookupFullTextState.None : (LookupFullTextState)e.Status;
				mainGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort(false);
				var value = _collection.Select(item => item.ProgressInt).Sum();
				mainProgressBar.Value = value;
				if (displayItem.State == LookupFullTextState.AlreadyHasFile || displayItem.State == LookupFullTextState.URLFound)
				{
					_canAccept = true;
					if (!_isBusy)
					{
						SetEnableState(true);
					}
				}
				Application.DoEvents();
			}
			catch (Exception ignored)
			{
				Telemetry.TrackException(ignored, SeverityLevel.Warning);
			}
		}

		private void UpdateEzProxyLabel()
		{
			try
			{
				if (Program.Engine.Settings.DataExchange.OpenUrl.Id != Guid.Empty)
				{
					_openUrlInfo = new ServiceManager(ControllerType.OpenUrl).GetById<OpenUrlInfo>(Program.Engine.Settings.DataExchange.OpenUrl.Id.ToString());
				}
				if (_openUrlInfo != null)
				{
					Program.Engine.Settings.DataExchange.EZProxyUrl = _openUrlInfo.EzProxyUrl;
				}
				if (string.IsNullOrEmpty(Program.Engine.Settings.DataExchange.EZProxyUrl) || !Uri.TryCreate(Program.Engine.Settings.DataExchange.EZProxyUrl, UriKind.RelativeOrAbsolute, out Uri ezProxyUri))
				{
					ezProxyLabel.Visible = false;
					return;
				}
				var displayName = ezProxyUri.GetLeftPart(UriPartial.Authority);
				if (_openUrlInfo != null && !string.IsNullOrEmpty(_openUrlInfo.Name))
				{
					displayName = _openUrlInfo.Name;
				}
				if ((OpenUrlManager.AuthenticationCookies != null && OpenUrlManager.AuthenticationCookies.Count > 0) || OpenUrlManager.RigthsFindLoggedIn)
				{
					ezProxyLabel.Text = string.Format(ZenlaNia.Resources.ControlTexts.LookupFullTextDialogEx_ezProxyLabel_Logout, displayName);
				}
				else
				{
					ezProxyLabel.Text = string.Format(ZenlaNia.Resources.ControlTexts.LookupFullTextDialogEx_ezProxyLabel_Login, displayName);
				}
			}
			catch (Exception ignored)
			{
				Telemetry.TrackException(ignored, SeverityLevel.Warning);
				ezProxyLabel.Visible = false;
			}
		}

		private static Boolean _referencesWithAttachments = false;

		private async void acceptButton_Click(Object sender, EventArgs e)
		{
			await AcceptAsync();
		}

		private void cancelledButton_Click(Object sender, EventArgs e)
		{
			Cancel();
		}

		private void radioButton_CheckedChanged(Object sender, EventArgs e)
		{
			Program.Engine.Settings.DataExchange.DownloadFullText = downloadFullTextRadioButton.Checked;
		}

		private void ezProxyLabel_Enter(object sender, EventArgs e)
		{
			if (HelpBox != null)
				HelpBox.ShowHelp(HelpContext.LookupFullTextEZproxy);
		}

		private void ezProxyLabel_Leave(object sender, EventArgs e)
		{
			if (HelpBox != null)
				HelpBox.ShowHelp(HelpContext.LookupFullText);
		}

		private void ezProxyLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if ((OpenUrlManager.AuthenticationCookies != null && OpenUrlManager.AuthenticationCookies.Count > 0) || OpenUrlManager.RigthsFindLoggedIn)
			{
				OpenUrlManager.RigthsFindLoggedIn = false;
				OpenUrlManager.AuthenticationCookies = null;
				NativeMethods.DeleteBrowserCookies();
			}
			else
			{
				using (EZProxyDialog dialog = new EZProxyDialog())
				{
					dialog.ShowDialog(this);
				}
			}
			UpdateEzProxyLabel();
		}

		private void LookupFullText_ProgressChanged(Object sender, PercentageAndTextProgressInfo e)
		{
			if (_isClosing || Disposing || IsDisposed)
			{
				return;
			}
			UpdateProgress(e);
		}

		private void mainGrid_AfterCellActivate(object sender, System.EventArgs e)
		{
			mainGrid.ActiveCell = null;
		}

		private void mainGrid_AfterRowActivate(object sender, System.EventArgs e)
		{
			mainGrid.ActiveRow = null;
			mainGrid.Selected.Rows.Clear();
		}

		private void MainGrid_InitializeLayout(Object sender, InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Groups["ReferenceGroup"].Header.Caption = Strings.MassReferenceIdentifier_Title;
			e.Layout.Bands[0].Groups["ProgressGroup"].Header.Caption = Strings.FullText;
			e.Layout.Bands[0].SortedColumns.Add(e.Layout.Bands[0].Columns["ProgressInt"], true);
			var progressBar = new UltraProgressBar();
			progressBar.FillAppearance.ForeColor = Color.Black;
			progressBar.FillAppearance.ForeColorDisabled = Color.White;
			e.Layout.Bands[0].Columns["ProgressInt"].EditorComponent = progressBar;
			e.Layout.Bands[0].Columns["ProgressInt"].SortComparer = Comparer<UltraGridCell>.Create((a, b) =>
			{
				LookupFullTextDisplayItem ia = a.Row.GetSourceItem<LookupFullTextDisplayItem>();
				LookupFullTextDisplayItem ib = b.Row.GetSourceItem<LookupFullTextDisplayItem>();
				if (ia.State == LookupFullTextState.NotFound && ib.State != LookupFullTextState.NotFound) //ganz unten
					return -1;
				if (ib.State == LookupFullTextState.NotFound && ia.State != LookupFullTextState.NotFound) //ganz unten
					return 1;
				if (ia.ProgressInt == 0 && ib.ProgressInt == 0) //Anzeige nach Titel aufsteigend
					return ib.Title.CompareTo(ia.Title);
				if (ia.ProgressInt == 0) //noch nicht angefangene Fortschritte unten
					return -1;
				if (ib.ProgressInt == 0) //noch nicht angefangene Fortschritte unten
					return 1;
				if (ia.ProgressInt < 100 && ib.ProgressInt < 100)
					return ia.ProgressInt.CompareTo(ib.ProgressInt); //In Arbeit ist kleiner als fertig
				if (ia.State == ib.State)
				{
					if (ia.ProgressText == ib.ProgressText)
						return ib.Title.CompareTo(ia.Title);
					return ia.ProgressText.CompareTo(ib.ProgressText);
				}
				else
					return ia.State.CompareTo(ib.State);
			});
			e.Layout.Appearance.BorderColor = KnownColors.LineGray;
			e.Layout.Override.RowAlternateAppearance.BackColor = ColorScheme.Light;
			e.Layout.Override.SelectedRowAppearance.BackColor = ColorScheme.DarkDark;
			e.Layout.Override.ActiveRowAppearance.BackColor = ColorScheme.DarkDark;
			e.Layout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
		}

		private async void referencesWithAttachmentCheckBox_Click(object sender, EventArgs e)
		{
			if (!_initialized)
				return;
			try
			{
				selectionTextEditor.AutoCompleted -= selectionTextEditor_AutoCompleted;
				_referencesWithAttachments = referencesWithAttachmentCheckBox.Checked;
				InitializeReferenceSelection();
				await ChangeReferenceSelectionAsync();
			}
			finally
			{
				selectionTextEditor.AutoCompleted += selectionTextEditor_AutoCompleted;
			}
		}

		private async void selectionTextEditor_AutoCompleted(object sender, EventArgs e)
		{
			if (!_initialized)
				return;
			try
			{
				selectionTextEditor.AutoCompleted -= selectionTextEditor_AutoCompleted;
				await ChangeReferenceSelectionAsync();
			}
			finally
			{
				selectionTextEditor.AutoCompleted += selectionTextEditor_AutoCompleted;
			}
		}

		private async void searchButton_Click(Object sender, EventArgs e)
		{
			if (CitaviEngine.IsOfflineModeActive)
			{
				MessageBox.Show(this, ZenlaNia.Resources.Strings.FunctionNotAvailableInOfflineMode, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			await ExecuteAsync();
		}

		private void toolbarsManager_BeforeToolDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
		{
			var anyReferenceSelected = mainGrid.Rows.Any(item => item.Selected);
			toolbarsManager.Tools["FilterBySelectedReferences"].SharedProps.Enabled = anyReferenceSelected;
			toolbarsManager.Tools["OpenLinkResolver"].SharedProps.Enabled = anyReferenceSelected;
		}

		private void toolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			try
			{
				switch (e.Tool.Key)
				{
					case "FilterBySelectedReferences":
						var selectedReferences = mainGrid.Rows.Where(row => row.Selected).Select(row => Project.References.FindId(row.GetSourceItem<LookupFullTextDisplayItem>().Reference.Id)).Where(item => item != null).ToList();
						var referenceFilter = new ReferenceFilter(selectedReferences, ReferenceFilterTypeInternal.SelectedReferences);
						Program.ActiveProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { referenceFilter });
						break;
					case "OpenLinkResolver":
						var references = mainGrid.Rows.Where(row => row.Selected).Select(row => row.GetSourceItem<LookupFullTextDisplayItem>().Reference).ToList();
						ReferenceCollectionUtility.OpenUrlLink(references, this);
						break;

				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		#endregion

		#region IUIElementDrawFilter

		public Boolean DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			try
			{
				if (drawParams.Element is ProgressBarUIElement)
				{
					var elements = drawParams.Element as ProgressBarUIElement;
					var row = elements.SelectableItem as UltraGridRow;
					var item = row.ListObject as LookupFullTextDisplayItem;
					((TextUIElement)elements.ChildElements[0]).Text = item.ProgressText;
					row.Cells["ProgressInt"].ToolTipText = item.ProgressText;
					if (item.ProgressInt == 0)
					{
						if (row.Selected || row.IsActiveRow)
						{
							drawParams.Graphics.FillRectangle(KnownBrushes.GetBrush(ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.DarkDark)), elements.Rect);
							return true;
						}
						else
						{
							if (row.Index % 2 == 0) drawParams.Graphics.FillRectangle(KnownBrushes.GetBrush(KnownColorIdentifier.White), elements.Rect);
							else drawParams.Graphics.FillRectangle(KnownBrushes.GetBrush(ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.Light)), elements.Rect);
							return true;
						}       
					}
					elements.Enabled = !row.Selected && !row.IsActiveRow;
				}
				if (drawParams.Element is ProgressBarFillUIElement)
				{
					var element = drawParams.Element as ProgressBarFillUIElement;
					var progressBarUIElement = element.Parent as ProgressBarUIElement;
					var textElement = element.ChildElements[0] as ProgressFillTextUIElement;
					var row = element.SelectableItem as UltraGridRow;
					var item = row.ListObject as LookupFullTextDisplayItem;
					Brush rowBackBrush = null;
					Brush barBackBrush = null;
					switch (item.State)
					{
						case LookupFullTextState.None:
							barBackBrush = KnownBrushes.GetBrush(KnownColorIdentifier.ZenlaNiaLighterGreen);
							rowBackBrush = KnownBrushes.GetBrush(KnownColorIdentifier.ZenlaNiaLighterGreen);
							break;
						case LookupFullTextState.NotFound:
							return false;
						case LookupFullTextState.AlreadyHasFile:
							barBackBrush = KnownBrushes.GetBrush(KnownColorIdentifier.ZenlaNiaLighterGreen);
							if (row.Index % 2 == 0) rowBackBrush = KnownBrushes.GetBrush(KnownColorIdentifier.White);
							else rowBackBrush = KnownBrushes.GetBrush(ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.Light));
							break;
						case LookupFullTextState.Failure:
							barBackBrush = Red;
							rowBackBrush = Red;
							break;
						case LookupFullTextState.PDFFound:
							barBackBrush = Green;
							rowBackBrush = Green;
							break;
						case LookupFullTextState.URLFound:
							barBackBrush = Yellow;
							rowBackBrush = Yellow;
							break;
					}
					if (row.Selected)
					{
						barBackBrush = KnownBrushes.GetBrush(ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.DarkDark));
						rowBackBrush = KnownBrushes.GetBrush(ColorScheme.GetKnownColorIdentifier(ColorSchemeMember.DarkDark));
					}
					var proportionalWidth = (Int32)((element.Parent.Rect.Width / (100 / (Single)progressBarUIElement.Percent)));
					element.Rect = new Rectangle(element.Parent.Rect.X, element.Parent.Rect.Y, proportionalWidth, element.Parent.Rect.Height);
					var backgroundRectangle = new Rectangle(progressBarUIElement.Rect.X, progressBarUIElement.Rect.Y, progressBarUIElement.Rect.Width, progressBarUIElement.Rect.Height);
					drawParams.Graphics.FillRectangle(rowBackBrush, backgroundRectangle);//Der Hintergrund für die gesamte row
					drawParams.Graphics.FillRectangle(barBackBrush, element.Rect);//Die bar, deren breite je nach den Bildschrittten variiert
					element.Parent.ChildElements[0].DrawElement(ref drawParams);
					return true;
				}
				return false;
			}
			catch (InvalidOperationException ex)
			{
				Telemetry.TrackException(ex);
				return false;
			}
		}

		public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			return DrawPhase.BeforeDrawElement;
		}

		private static Brush Red = new SolidBrush(Color.FromArgb(241, 204, 209));
		private static Brush Green = new SolidBrush(Color.FromArgb(204, 224, 208));
		private static Brush Yellow = new SolidBrush(Color.FromArgb(249, 220, 184));
		private static Boolean _showEZProxyLoginMsg = true;


		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.Panel paddingPanel;
		private System.Windows.Forms.Panel mainPanel;
		private ZenlaNia.Controls.Button searchButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.TextEditor selectionTextEditor;
		private ZenlaNia.Controls.UltraGrid mainGrid;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MassIsbnDownloadDialog_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MassIsbnDownloadDialog_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MassIsbnDownloadDialog_Toolbars_Dock_Area_Top;
		private ZenlaNia.Controls.Button acceptButton;
		private ZenlaNia.Controls.CheckBox referencesWithAttachmentCheckBox;
		private ZenlaNia.Controls.ProgressBar mainProgressBar;
		private ZenlaNia.Controls.RadioButton addURLRadioButton;
		private ZenlaNia.Controls.RadioButton downloadFullTextRadioButton;
		private System.Windows.Forms.Label noReferencesInfoLabel;
		private ZenlaNia.Controls.Label ezProxyLabel;

		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("LookupFullTextDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Authors");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Title");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProgressInt", -1, null, 1, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProgressText");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("State", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("YearAndReferenceType", 0);
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridGroup ultraGridGroup1 = new Infragistics.Win.UltraWinGrid.UltraGridGroup("ReferenceGroup", 437360282);
			Infragistics.Win.UltraWinGrid.UltraGridGroup ultraGridGroup2 = new Infragistics.Win.UltraWinGrid.UltraGridGroup("ProgressGroup", 437360297);
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilterBySelectedReferences");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenLinkResolver");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FilterBySelectedReferences");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OpenLinkResolver");
			this.searchButton = new ZenlaNia.Controls.Button();
			this.mainGrid = new ZenlaNia.Controls.UltraGrid();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this._paddingPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._paddingPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._paddingPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._paddingPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.ezProxyLabel = new ZenlaNia.Controls.Label();
			this.addURLRadioButton = new ZenlaNia.Controls.RadioButton();
			this.downloadFullTextRadioButton = new ZenlaNia.Controls.RadioButton();
			this.mainProgressBar = new ZenlaNia.Controls.ProgressBar();
			this.referencesWithAttachmentCheckBox = new ZenlaNia.Controls.CheckBox();
			this.acceptButton = new ZenlaNia.Controls.Button();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.selectionTextEditor = new ZenlaNia.Controls.TextEditor();
			this.noReferencesInfoLabel = new System.Windows.Forms.Label();
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.paddingPanel.SuspendLayout();
			this.mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// searchButton
			// 
			this.searchButton.Enabled = false;
			this.searchButton.Location = new System.Drawing.Point(20, 122);
			this.searchButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
			this.searchButton.Name = "searchButton";
			this.searchButton.Size = new System.Drawing.Size(115, 23);
			this.searchButton.TabIndex = 3;
			this.searchButton.Tag = "";
			this.searchButton.Text = "Volltexte suchen";
			this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
			// 
			// mainGrid
			// 
			this.mainGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.toolbarsManager.SetContextMenuUltra(this.mainGrid, "ContextMenu");
			appearance1.BackColor = System.Drawing.Color.White;
			appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.mainGrid.DisplayLayout.Appearance = appearance1;
			this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridColumn1.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			appearance2.TextVAlignAsString = "Middle";
			ultraGridColumn1.CellAppearance = appearance2;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.RowLayoutColumnInfo.AllowCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			ultraGridColumn1.RowLayoutColumnInfo.OriginX = 0;
			ultraGridColumn1.RowLayoutColumnInfo.OriginY = 1;
			ultraGridColumn1.RowLayoutColumnInfo.ParentGroupIndex = 0;
			ultraGridColumn1.RowLayoutColumnInfo.ParentGroupKey = "ReferenceGroup";
			ultraGridColumn1.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(502, 23);
			ultraGridColumn1.RowLayoutColumnInfo.SpanX = 2;
			ultraGridColumn1.RowLayoutColumnInfo.SpanY = 1;
			ultraGridColumn2.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			appearance3.FontData.BoldAsString = "True";
			appearance3.TextVAlignAsString = "Middle";
			ultraGridColumn2.CellAppearance = appearance3;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.RowLayoutColumnInfo.AllowCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			ultraGridColumn2.RowLayoutColumnInfo.OriginX = 0;
			ultraGridColumn2.RowLayoutColumnInfo.OriginY = 2;
			ultraGridColumn2.RowLayoutColumnInfo.ParentGroupIndex = 0;
			ultraGridColumn2.RowLayoutColumnInfo.ParentGroupKey = "ReferenceGroup";
			ultraGridColumn2.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(502, 15);
			ultraGridColumn2.RowLayoutColumnInfo.SpanX = 2;
			ultraGridColumn2.RowLayoutColumnInfo.SpanY = 1;
			ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			appearance4.ForeColor = System.Drawing.Color.Black;
			appearance4.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			appearance4.TextVAlignAsString = "Middle";
			ultraGridColumn3.CellAppearance = appearance4;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn3.LockedWidth = true;
			ultraGridColumn3.RowLayoutColumnInfo.AllowCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			ultraGridColumn3.RowLayoutColumnInfo.OriginX = 0;
			ultraGridColumn3.RowLayoutColumnInfo.OriginY = 0;
			ultraGridColumn3.RowLayoutColumnInfo.ParentGroupIndex = 1;
			ultraGridColumn3.RowLayoutColumnInfo.ParentGroupKey = "ProgressGroup";
			ultraGridColumn3.RowLayoutColumnInfo.SpanX = 2;
			ultraGridColumn3.RowLayoutColumnInfo.SpanY = 4;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn4.Hidden = true;
			ultraGridColumn5.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn5.Header.VisiblePosition = 4;
			ultraGridColumn5.Hidden = true;
			ultraGridColumn5.LockedWidth = true;
			ultraGridColumn5.RowLayoutColumnInfo.OriginX = 2;
			ultraGridColumn5.RowLayoutColumnInfo.OriginY = 0;
			ultraGridColumn5.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(0, 36);
			ultraGridColumn5.RowLayoutColumnInfo.SpanX = 2;
			ultraGridColumn5.RowLayoutColumnInfo.SpanY = 4;
			ultraGridColumn6.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			ultraGridColumn6.CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			appearance5.TextVAlignAsString = "Middle";
			ultraGridColumn6.CellAppearance = appearance5;
			ultraGridColumn6.Header.VisiblePosition = 5;
			ultraGridColumn6.RowLayoutColumnInfo.AllowCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			ultraGridColumn6.RowLayoutColumnInfo.OriginX = 0;
			ultraGridColumn6.RowLayoutColumnInfo.OriginY = 3;
			ultraGridColumn6.RowLayoutColumnInfo.ParentGroupIndex = 0;
			ultraGridColumn6.RowLayoutColumnInfo.ParentGroupKey = "ReferenceGroup";
			ultraGridColumn6.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(502, 23);
			ultraGridColumn6.RowLayoutColumnInfo.SpanX = 2;
			ultraGridColumn6.RowLayoutColumnInfo.SpanY = 1;
			ultraGridBand1.Columns.AddRange(new object[] {
			ultraGridColumn1,
			ultraGridColumn2,
			ultraGridColumn3,
			ultraGridColumn4,
			ultraGridColumn5,
			ultraGridColumn6});
			ultraGridGroup1.Header.Caption = "";
			ultraGridGroup1.Key = "ReferenceGroup";
			ultraGridGroup1.RowLayoutGroupInfo.LabelSpan = 1;
			ultraGridGroup1.RowLayoutGroupInfo.OriginX = 0;
			ultraGridGroup1.RowLayoutGroupInfo.OriginY = 0;
			ultraGridGroup1.RowLayoutGroupInfo.SpanX = 2;
			ultraGridGroup1.RowLayoutGroupInfo.SpanY = 5;
			ultraGridGroup2.Header.Caption = "";
			ultraGridGroup2.Header.Fixed = true;
			ultraGridGroup2.Key = "ProgressGroup";
			ultraGridGroup2.RowLayoutGroupInfo.LabelSpan = 1;
			ultraGridGroup2.RowLayoutGroupInfo.OriginX = 2;
			ultraGridGroup2.RowLayoutGroupInfo.OriginY = 0;
			ultraGridGroup2.RowLayoutGroupInfo.SpanX = 2;
			ultraGridGroup2.RowLayoutGroupInfo.SpanY = 5;
			ultraGridBand1.Groups.AddRange(new Infragistics.Win.UltraWinGrid.UltraGridGroup[] {
			ultraGridGroup1,
			ultraGridGroup2});
			appearance6.ForeColor = System.Drawing.Color.White;
			ultraGridBand1.Override.ActiveRowAppearance = appearance6;
			ultraGridBand1.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			ultraGridBand1.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			ultraGridBand1.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			ultraGridBand1.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance7.ForeColor = System.Drawing.Color.White;
			ultraGridBand1.Override.SelectedRowAppearance = appearance7;
			ultraGridBand1.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.GroupLayout;
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
			appearance8.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance8.BorderColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.GroupByBox.Appearance = appearance8;
			appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
			this.mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance9;
			this.mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance10.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance10.BackColor2 = System.Drawing.SystemColors.Control;
			appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance10.ForeColor = System.Drawing.SystemColors.GrayText;
			this.mainGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance10;
			this.mainGrid.DisplayLayout.InterBandSpacing = 10;
			this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
			appearance11.ForeColor = System.Drawing.SystemColors.ControlText;
			this.mainGrid.DisplayLayout.Override.ActiveCellAppearance = appearance11;
			appearance12.ForeColor = System.Drawing.Color.Black;
			this.mainGrid.DisplayLayout.Override.ActiveRowAppearance = appearance12;
			this.mainGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.mainGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance13.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.mainGrid.DisplayLayout.Override.CellAppearance = appearance13;
			this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.mainGrid.DisplayLayout.Override.CellPadding = 0;
			appearance14.TextHAlignAsString = "Left";
			appearance14.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
			this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance14;
			this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.mainGrid.Location = new System.Drawing.Point(0, 165);
			this.mainGrid.Margin = new System.Windows.Forms.Padding(3, 20, 10, 10);
			this.mainGrid.Name = "mainGrid";
			this.mainGrid.Size = new System.Drawing.Size(694, 304);
			this.mainGrid.TabIndex = 6;
			this.mainGrid.Text = "mainGrid";
			this.mainGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.MainGrid_InitializeLayout);
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(734, 0);
			this.helpBox.Margin = new System.Windows.Forms.Padding(0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 532);
			this.helpBox.TabIndex = 14;
			// 
			// _paddingPanel_Toolbars_Dock_Area_Left
			// 
			this._paddingPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._paddingPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._paddingPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._paddingPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._paddingPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
			this._paddingPanel_Toolbars_Dock_Area_Left.Name = "_paddingPanel_Toolbars_Dock_Area_Left";
			this._paddingPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 532);
			this._paddingPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ProjectShellForm);
			appearance15.BackColor = System.Drawing.Color.White;
			this.toolbarsManager.MenuSettings.Appearance = appearance15;
			this.toolbarsManager.ShowFullMenusDelay = 500;
			popupMenuTool1.SharedPropsInternal.Caption = "ContextMenu";
			popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool1,
			buttonTool2});
			buttonTool3.SharedPropsInternal.Caption = "FilterBySelectedReferences";
			buttonTool4.SharedPropsInternal.Caption = "OpenLinkResolver";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			popupMenuTool1,
			buttonTool3,
			buttonTool4});
			this.toolbarsManager.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.toolbarsManager_BeforeToolDropdown);
			this.toolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolbarsManager_ToolClick);
			// 
			// _paddingPanel_Toolbars_Dock_Area_Right
			// 
			this._paddingPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._paddingPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._paddingPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._paddingPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._paddingPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(934, 0);
			this._paddingPanel_Toolbars_Dock_Area_Right.Name = "_paddingPanel_Toolbars_Dock_Area_Right";
			this._paddingPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 532);
			this._paddingPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _paddingPanel_Toolbars_Dock_Area_Top
			// 
			this._paddingPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._paddingPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._paddingPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._paddingPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._paddingPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._paddingPanel_Toolbars_Dock_Area_Top.Name = "_paddingPanel_Toolbars_Dock_Area_Top";
			this._paddingPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(934, 0);
			this._paddingPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _paddingPanel_Toolbars_Dock_Area_Bottom
			// 
			this._paddingPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._paddingPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._paddingPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._paddingPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._paddingPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 532);
			this._paddingPanel_Toolbars_Dock_Area_Bottom.Name = "_paddingPanel_Toolbars_Dock_Area_Bottom";
			this._paddingPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(934, 0);
			this._paddingPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// paddingPanel
			// 
			this.paddingPanel.AutoScroll = true;
			this.paddingPanel.Controls.Add(this.mainPanel);
			this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(734, 532);
			this.paddingPanel.TabIndex = 19;
			// 
			// mainPanel
			// 
			this.mainPanel.AutoScroll = true;
			this.mainPanel.Controls.Add(this.ezProxyLabel);
			this.mainPanel.Controls.Add(this.addURLRadioButton);
			this.mainPanel.Controls.Add(this.downloadFullTextRadioButton);
			this.mainPanel.Controls.Add(this.mainProgressBar);
			this.mainPanel.Controls.Add(this.referencesWithAttachmentCheckBox);
			this.mainPanel.Controls.Add(this.acceptButton);
			this.mainPanel.Controls.Add(this.titleLabel);
			this.mainPanel.Controls.Add(this.searchButton);
			this.mainPanel.Controls.Add(this.cancelledButton);
			this.mainPanel.Controls.Add(this.selectionTextEditor);
			this.mainPanel.Controls.Add(this.mainGrid);
			this.mainPanel.Controls.Add(this.noReferencesInfoLabel);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(20, 20);
			this.mainPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(694, 502);
			this.mainPanel.TabIndex = 1;
			// 
			// ezProxyLabel
			// 
			this.ezProxyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ezProxyLabel.Location = new System.Drawing.Point(244, 126);
			this.ezProxyLabel.Name = "ezProxyLabel";
			this.ezProxyLabel.Size = new System.Drawing.Size(95, 15);
			this.ezProxyLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.ezProxyLabel.TabIndex = 17;
			this.ezProxyLabel.TabStop = true;
			this.ezProxyLabel.Text = "Anmelden an {0}";
			this.ezProxyLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ezProxyLabel_LinkClicked);
			this.ezProxyLabel.Enter += new System.EventHandler(this.ezProxyLabel_Enter);
			this.ezProxyLabel.Leave += new System.EventHandler(this.ezProxyLabel_Leave);
			this.ezProxyLabel.MouseEnter += new System.EventHandler(this.ezProxyLabel_Enter);
			this.ezProxyLabel.MouseLeave += new System.EventHandler(this.ezProxyLabel_Leave);
			// 
			// addURLRadioButton
			// 
			this.addURLRadioButton.AutoSize = true;
			this.addURLRadioButton.Checked = true;
			this.addURLRadioButton.Location = new System.Drawing.Point(20, 93);
			this.addURLRadioButton.Name = "addURLRadioButton";
			this.addURLRadioButton.Size = new System.Drawing.Size(199, 19);
			this.addURLRadioButton.TabIndex = 15;
			this.addURLRadioButton.TabStop = true;
			this.addURLRadioButton.Text = "Nur Links zu Volltexten speichern";
			this.addURLRadioButton.UseVisualStyleBackColor = true;
			this.addURLRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// downloadFullTextRadioButton
			// 
			this.downloadFullTextRadioButton.AutoSize = true;
			this.downloadFullTextRadioButton.Location = new System.Drawing.Point(20, 69);
			this.downloadFullTextRadioButton.Name = "downloadFullTextRadioButton";
			this.downloadFullTextRadioButton.Size = new System.Drawing.Size(147, 19);
			this.downloadFullTextRadioButton.TabIndex = 14;
			this.downloadFullTextRadioButton.Text = "Volltexte herunterladen";
			this.downloadFullTextRadioButton.UseVisualStyleBackColor = true;
			this.downloadFullTextRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// mainProgressBar
			// 
			this.mainProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.mainProgressBar.Location = new System.Drawing.Point(0, 479);
			this.mainProgressBar.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.mainProgressBar.Name = "mainProgressBar";
			this.mainProgressBar.Size = new System.Drawing.Size(438, 23);
			this.mainProgressBar.TabIndex = 13;
			this.mainProgressBar.Text = "[Formatted]";
			this.mainProgressBar.Visible = false;
			// 
			// referencesWithAttachmentCheckBox
			// 
			this.referencesWithAttachmentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.referencesWithAttachmentCheckBox.AutoEllipsis = true;
			this.referencesWithAttachmentCheckBox.Checked = true;
			this.referencesWithAttachmentCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.referencesWithAttachmentCheckBox.Location = new System.Drawing.Point(247, 40);
			this.referencesWithAttachmentCheckBox.Margin = new System.Windows.Forms.Padding(10, 0, 0, 1);
			this.referencesWithAttachmentCheckBox.Name = "referencesWithAttachmentCheckBox";
			this.referencesWithAttachmentCheckBox.Size = new System.Drawing.Size(444, 19);
			this.referencesWithAttachmentCheckBox.TabIndex = 2;
			this.referencesWithAttachmentCheckBox.Text = "Auch zu Titeln mit vorhandenem Datei-Anhang";
			this.referencesWithAttachmentCheckBox.UseVisualStyleBackColor = true;
			this.referencesWithAttachmentCheckBox.Click += new System.EventHandler(this.referencesWithAttachmentCheckBox_Click);
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.acceptButton.Location = new System.Drawing.Point(451, 479);
			this.acceptButton.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(115, 23);
			this.acceptButton.TabIndex = 5;
			this.acceptButton.Tag = "";
			this.acceptButton.Text = "Übernehmen";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(123, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.titleLabel.TabIndex = 12;
			this.titleLabel.Text = "Volltexte suchen";
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(579, 479);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(115, 23);
			this.cancelledButton.TabIndex = 4;
			this.cancelledButton.Tag = "";
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
			// 
			// selectionTextEditor
			// 
			this.selectionTextEditor.AllowCut = false;
			this.selectionTextEditor.AllowPaste = false;
			this.selectionTextEditor.AllowUndo = false;
			this.selectionTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.selectionTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.selectionTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.selectionTextEditor.Location = new System.Drawing.Point(20, 38);
			this.selectionTextEditor.Name = "selectionTextEditor";
			this.selectionTextEditor.ReadOnly = true;
			this.selectionTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
			this.selectionTextEditor.Size = new System.Drawing.Size(215, 21);
			this.selectionTextEditor.TabIndex = 0;
			// 
			// noReferencesInfoLabel
			// 
			this.noReferencesInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.noReferencesInfoLabel.AutoEllipsis = true;
			this.noReferencesInfoLabel.Location = new System.Drawing.Point(4, 195);
			this.noReferencesInfoLabel.Name = "noReferencesInfoLabel";
			this.noReferencesInfoLabel.Padding = new System.Windows.Forms.Padding(65, 0, 65, 0);
			this.noReferencesInfoLabel.Size = new System.Drawing.Size(687, 265);
			this.noReferencesInfoLabel.TabIndex = 16;
			this.noReferencesInfoLabel.Text = "Es wurde kein Titel im Projekt für die Suche nach Volltexten gefunden.\r\nBitte beachten Sie den Hilftext.";
			this.noReferencesInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.noReferencesInfoLabel.Visible = false;
			// 
			// _MassIsbnDownloadDialog_Toolbars_Dock_Area_Top
			// 
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.Name = "_MassIsbnDownloadDialog_Toolbars_Dock_Area_Top";
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(934, 0);
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom
			// 
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 532);
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.Name = "_MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom";
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(934, 0);
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// _MassIsbnDownloadDialog_Toolbars_Dock_Area_Left
			// 
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.Name = "_MassIsbnDownloadDialog_Toolbars_Dock_Area_Left";
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 532);
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// _MassIsbnDownloadDialog_Toolbars_Dock_Area_Right
			// 
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(934, 0);
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.Name = "_MassIsbnDownloadDialog_Toolbars_Dock_Area_Right";
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 532);
			this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// LookupFullTextDialogEx
			// 
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(934, 532);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.Controls.Add(this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._MassIsbnDownloadDialog_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._paddingPanel_Toolbars_Dock_Area_Top);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(950, 570);
			this.Name = "LookupFullTextDialogEx";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Citavi";
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.paddingPanel.ResumeLayout(false);
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
