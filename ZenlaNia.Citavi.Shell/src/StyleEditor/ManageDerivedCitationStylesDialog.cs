/*
 * Lists the derived citation styles attached to one master citation style, lets the user stage
 * additions, edits and deletions in an UltraGrid, and then sends those changes to the cloud
 * through the desktop citation style manager. On load the dialog checks the master: it must be
 * saved, have a file name and not be derived itself, and its online copy must have the same
 * content version. Only then does it bind the grid and fetch the derived infos. Each model item
 * carries a CloudState string that records its pending operation, and the save handler works
 * through deletions, then updates, then additions, writing each result state back. A shared _busy
 * flag blocks re-entry and disables controls while awaited work runs, and UpdateGui and
 * UpdateToolbars recompute enabled states after each step. Clipboard row copy and paste and XML
 * import and export all use one XML shape: a CitationStyleDerivedInfos root with mastername and
 * masterid attributes, holding the items.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	public class ManageDerivedCitationStylesDialog : FormBase
	{
		/// <summary>
		/// True while the initial load, a refresh or a save is awaiting. Close, import, save and
		/// row selection do nothing while it is set, and UpdateGui and UpdateToolbars treat the
		/// grid as unavailable. The two awaited helpers restore the previous value instead of
		/// clearing it, so while they run inside OnLoad the flag stays true until OnLoad's finally
		/// resets it.
		/// </summary>
		private bool _busy;
		/// <summary>
		/// Master style passed to the constructor. OnLoad, Localize, export and CopyRows read its
		/// members without a null check; Add and Import return early when it is null.
		/// </summary>
		private CitationStyle _citationStyle;
		/// <summary>
		/// Backing field of the model list. Every filter, the save passes and the display
		/// collection work on this one instance, which the property creates on first access.
		/// </summary>
		private NotificationCollection<CitationStyleDerivedInfo> _citationStyleDerivedInfoCollection;
		/// <summary>
		/// Backing field of the wrapper the grid is bound to. It is created lazily over mainGrid
		/// and the model collection.
		/// </summary>
		private CitationStyleDerivedInfoDisplayCollection _displayCollection;
		private IContainer components = null;
		private Panel paddingPanel;
		private Panel contentPanel;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.Button closeButton;
		private ZenlaNia.Controls.Button saveButton;
		private ZenlaNia.Controls.Label descriptionLabel;
		private ZenlaNia.Controls.UltraGrid mainGrid;
		/// <summary>
		/// Cached starting folder for the save and open dialogs. It stays null until
		/// InitialDirectory is first read.
		/// </summary>
		private DirectoryInfo _initialDirectory = null;

		private UltraToolbarsDockArea _ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom;
		private UltraToolbarsDockArea _ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top;

		private Panel gridPanel;
		private UltraToolbarsDockArea _gridPanel_Toolbars_Dock_Area_Left;
		private ToolbarsManager toolbarsManagerGrid;
		private UltraToolbarsDockArea _gridPanel_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _gridPanel_Toolbars_Dock_Area_Bottom;
		private UltraToolbarsDockArea _gridPanel_Toolbars_Dock_Area_Top;

		private System.Windows.Forms.Label waitStatusLabel;
		private PictureBox waitPictureBox;

		/// <summary>
		/// Used as NullText for the editable text columns in mainGrid_InitializeLayout.
		/// </summary>
		private const string emptyMessage = "";

		/// <summary>
		/// Initializes a new instance of the <see cref="ManageDerivedCitationStylesDialog"/> class.
		/// </summary>
		public ManageDerivedCitationStylesDialog(Form dialogOwner, CitationStyle citationStyle) : base(dialogOwner)
		{
			// Builds the controls and wires the grid, button and FormClosing handlers. The master
			// style is stored only after this call returns.
			InitializeComponent();

			_citationStyle = citationStyle;
		}

		private CitationStyle CitationStyle => _citationStyle;

		/// <summary>
		/// Created on first read, so the display collection, the pending-state filters and the
		/// close and refresh checks all see the same list.
		/// </summary>
		private NotificationCollection<CitationStyleDerivedInfo> CitationStyleDerivedInfoCollection
		{
			get
			{
				if (_citationStyleDerivedInfoCollection != null) return _citationStyleDerivedInfoCollection;

				_citationStyleDerivedInfoCollection = new NotificationCollection<CitationStyleDerivedInfo>(false, true, false, false);
				return _citationStyleDerivedInfoCollection;
			}
		}

		/// <summary>
		/// Manager used to fetch the derived infos for a master id, to delete one, and to add or
		/// update one.
		/// </summary>
		private DesktopCitationStyleManager CitationStyleManager => Program.Engine.CitationStyleManager;

		/// <summary>
		/// True when the clipboard holds the custom format written by CopyRows. UpdateToolbars uses
		/// it so that Paste stays enabled for row pasting even when no cell is being edited.
		/// </summary>
		private bool ClipboardHasMetadata
		{
			get
			{
				IDataObject data = Clipboard.GetDataObject();
				if (data == null) return false;

				const string format = "XmlDerivedCitationStyleInfo";
				return data.GetDataPresent(format);
			}
		}

		/// <summary>
		/// Looks for the data format literally named "string". UpdateToolbars enables Paste on it
		/// only when the active cell is being edited.
		/// </summary>
		private bool ClipboardHasText
		{
			get
			{
				IDataObject data = Clipboard.GetDataObject();
				if (data == null) return false;

				const string format = "string";
				return data.GetDataPresent(format);
			}
		}

		/// <summary>
		/// First access needs mainGrid, so it must come after InitializeComponent. InitializeGrid,
		/// the import path, DeleteRows and the display-item lookups all share this one instance.
		/// </summary>
		private CitationStyleDerivedInfoDisplayCollection DisplayCollection
		{
			get
			{
				if (_displayCollection != null) return _displayCollection;

				_displayCollection = new CitationStyleDerivedInfoDisplayCollection(mainGrid, CitationStyleDerivedInfoCollection);
				return _displayCollection;
			}
		}

		/// <summary>
		/// Prefers the folder of the master's file. Without a master it first makes sure the custom
		/// styles folder exists, then takes Path.GetDirectoryName of the citation styles folder
		/// path, which drops that path's last segment. The result is cached for later dialogs.
		/// </summary>
		private DirectoryInfo InitialDirectory
		{
			get
			{
				if (_initialDirectory != null) return _initialDirectory;
				if (CitationStyle != null)
				{
					_initialDirectory = new DirectoryInfo(Path.GetDirectoryName(CitationStyle.FileName));
				}
				else
				{
					Program.Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CustomCitationStyles);
					_initialDirectory = new DirectoryInfo(Path.GetDirectoryName(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles)));
				}
				return _initialDirectory;
			}
			set
			{
				// Assigning the same reference leaves the cache unchanged.
				if (value == _initialDirectory) return;

				_initialDirectory = value;
			}
		}

		/// <summary>
		/// Yields "de" only when the configured UI culture's two-letter language is German, and
		/// "en" otherwise, at design time, or when no engine exists. For example, a "de-AT" setting
		/// gives "de" and "fr-FR" gives "en".
		/// </summary>
		private CultureInfo UICulture
		{
			get
			{
				if (!Environment.DesignTime)
				{ // Normal RUntime
					if (Program.Engine == null) return CultureInfo.GetCultureInfo("en");
					if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
					{
						return CultureInfo.GetCultureInfo("de");
					}
					return CultureInfo.GetCultureInfo("en");
				}
				// IDE Designtime 
				return CultureInfo.GetCultureInfo("en");
			}
		}

		/// <summary>
		/// For Delete, Copy, Cut and Paste, cancels the toolbar shortcut while the active cell is
		/// in edit mode in any column other than ConcentrationAreas, ConcentrationAreasPicker or
		/// HelpContext. Ctrl+C while typing in Name therefore does not run the row Copy command and
		/// leaves the key to the cell editor. In the three listed columns the command runs, and
		/// PerformCommand sends it to the cell-level handlers.
		/// </summary>
		protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
			switch (e.Tool.Key)
			{
				// The Add shortcut is never cancelled here.
				case "Add":
					break;
				case "Delete":
					var cell = mainGrid.ActiveCell;
					if (cell?.IsInEditMode == true && cell.Column is { } column)
					{
						if (column.Key != "ConcentrationAreas" && column.Key != "ConcentrationAreasPicker" && column.Key != "HelpContext")
						{
							e.Cancel = true;
						}
					}
					break;
				case "Copy":
					var cell2 = mainGrid.ActiveCell;
					if (cell2?.IsInEditMode == true && cell2.Column is { } column2)
					{
						if (column2.Key != "ConcentrationAreas" && column2.Key != "ConcentrationAreasPicker" && column2.Key != "HelpContext")
						{
							e.Cancel = true;
						}
					}
					break;
				case "Cut":
					var cell3 = mainGrid.ActiveCell;
					if (cell3?.IsInEditMode == true && cell3.Column is { } column3)
					{
						if (column3.Key != "ConcentrationAreas" && column3.Key != "ConcentrationAreasPicker" && column3.Key != "HelpContext")
						{
							e.Cancel = true;
						}
					}
					break;
				case "Paste":
					var cell4 = mainGrid.ActiveCell;
					if (cell4?.IsInEditMode == true && cell4.Column is { } column4)
					{
						if (column4.Key != "ConcentrationAreas" && column4.Key != "ConcentrationAreasPicker" && column4.Key != "HelpContext")
						{
							e.Cancel = true;
						}
					}
					break;
				default:
					break;
			}
			base.OnBeforeShortcutKeyProcessed(e);
		}

		/// <summary>
		/// async void, so its awaited steps run after the form has been shown. Each guard closes
		/// the dialog before the try block, which means _busy is never set on those paths. Any
		/// exception from the online check, grid binding or fetch is tracked, shown and followed by
		/// Close. The finally block resets _busy and refreshes the button and toolbar states in
		/// every case.
		/// </summary>
		protected override async void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			Icon = Properties.Resources.CitaviProgramIcon;

			// Security Considerations require at least one of these.
			if(!CommandLineArgs.GarretraInternal) { Close(); return; }
			// The dialog closes unless CommandLineArgs.GarretraInternal is set, and also when the
			// master has no file name. InitialDirectory later relies on that file name.
			if(string.IsNullOrEmpty(CitationStyle.FileName)) { Close(); return; }

			// Validation: Dirty Check
			if (CitationStyle.Dirty) { Close(); return; }

			// Validation: Only Master Styles
			if (CitationStyle.MasterId.HasValue) { Close(); return; }

			// From here on, the master is known to be saved and to be a master, because it has no
			// MasterId.
			try
			{
				_busy = true;

				// Validation: online master has to be present and in sync
				bool updated = await IsOnlineMasterCitationStyleUpToDateAsync(CancellationToken.None);
				if (!updated)
				{
					MessageBox.Show(
					this,
					string.Format(Resources.StyleEditor.ManageDerivedCitationStylesDialog_messageOnlineMasterNotPresentOrUpdated, CitationStyle.Name),
					ProductName
					);
					Close();
					return;
				}

				// The grid is bound only after every check has passed, and the derived infos are
				// fetched after binding.
				InitializeGrid();
				await RefreshMainGridAsync(CancellationToken.None);
			}
			catch (Exception ex)
			{
				ex.TrackException(SeverityLevel.Error);
				MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Close();
			}
			finally
			{
				// Cleared unconditionally, even though the awaited helpers restore their own saved
				// value.
				_busy = false;
				UpdateGui();
				UpdateToolbars();
			}
		}

		/// <summary>
		/// Centers the wait image using the grid panel's size and puts the label 30 pixels below
		/// it. Both controls are children of the form, so the positions are in form coordinates.
		/// With a 411-pixel-high panel and a 16-pixel image, Top is 205 − 8 = 197 and the label's
		/// Top is 197 + 16 + 30 = 243.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			waitPictureBox.Top = gridPanel.Height / 2 - waitPictureBox.Height / 2;
			waitPictureBox.Left = gridPanel.Width / 2 - waitPictureBox.Width / 2;

			waitStatusLabel.Top = waitPictureBox.Top + waitPictureBox.Height + 30;
			waitStatusLabel.Left = gridPanel.Width / 2 - waitStatusLabel.Width / 2;
		}

		/// <summary>
		/// Disposes the designer container, which owns toolbarsManagerGrid, before the base form
		/// disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Methods

		/// <summary>
		/// Appends each info to the shared model collection in enumeration order.
		/// </summary>
		private void DisplayCitationStyleDerivedInfos(IEnumerable<CitationStyleDerivedInfo> infos)
		{
			foreach (CitationStyleDerivedInfo info in infos)
			{
				CitationStyleDerivedInfoCollection.Add(info);
			}
		}

		/// <summary>
		/// Items waiting to be created online, including those whose earlier add failed, so the
		/// next save retries them. UpdateGui and the save handler both use this filter.
		/// </summary>
		private List<CitationStyleDerivedInfo> GetCitationStyleDerivedInfosToBeAdded(bool includeItemsWithError = true)
		{
			return CitationStyleDerivedInfoCollection.Where(item => item.CloudState == CloudState.NewToBeAdded.ToString() || item.CloudState == CloudState.NewErrorAdding.ToString()).ToList();
		}

		/// <summary>
		/// Items marked for online deletion, including failed deletions, so a later save tries them
		/// again.
		/// </summary>
		private List<CitationStyleDerivedInfo> GetCitationStyleDerivedInfosToBeDeleted(bool includeItemsWithError = true)
		{
			return CitationStyleDerivedInfoCollection.Where(item => item.CloudState == CloudState.ExistingToBeDeleted.ToString() || item.CloudState == CloudState.ExistingErrorDeleting.ToString()).ToList();
		}

		/// <summary>
		/// Items with edits to push, including failed updates, so a later save retries them.
		/// </summary>
		private List<CitationStyleDerivedInfo> GetCitationStyleDerivedInfosToBeUpdated(bool includeItemsWithError = true)
		{
			return CitationStyleDerivedInfoCollection.Where(item => item.CloudState == CloudState.ExistingToBeUpdated.ToString() || item.CloudState == CloudState.ExistingErrorUpdating.ToString()).ToList();
		}

		/// <summary>
		/// Reloads the rows from the cloud for the master's id. If any row's CloudState is anything
		/// but ExistingUnchanged, including error and busy states, the user must confirm discarding
		/// it; Cancel is the default button. The collection is cleared before the awaited fetch, so
		/// a failed fetch leaves the grid empty. The exception then reaches the caller: OnLoad's
		/// catch, or PerformCommand's outer catch for the Refresh tool.
		/// </summary>
		private async Task RefreshMainGridAsync(CancellationToken cancellationToken)
		{
			_ = CitationStyle.Id;
			var masterId = CitationStyle.Id.ToString();
			if (String.IsNullOrEmpty(masterId)) return;

			// Check For Changes
			var changesDetected = false;
			foreach (CitationStyleDerivedInfo infoCollectionItem in CitationStyleDerivedInfoCollection)
			{
				if (infoCollectionItem.CloudState != CloudState.ExistingUnchanged.ToString())
				{
					changesDetected = true;
					break;
				}
			}
			if (changesDetected)
			{
				if (MessageBox.Show(
					this,
					Resources.StyleEditor.ManageDerivedCitationStylesDialog_messageRefreshDespiteUnsavedChanges,
						ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None,
					 MessageBoxDefaultButton.Button2) != DialogResult.OK)
				{
					return;
				}
			}

			// Saving and restoring the previous _busy value keeps the flag true when this runs
			// inside OnLoad.
			var busyBefore = _busy;
			try
			{
				ShowWaitState(true, Resources.StyleEditor.ManageDerivedCitationStylesDialog_waitStatusLabel);
				_busy = true;
				CitationStyleDerivedInfoCollection.Clear();

				var infos = await CitationStyleManager.GetCitationStyleDerivedInfosForMasterIdAsync(masterId, cancellationToken);
				// A null or empty result leaves the collection cleared.
				if (infos != null && infos.Any())
				{
					CitationStyleDerivedInfoCollection.AddRange(infos);
				}
			}
			finally
			{
				_busy = busyBefore;
				ShowWaitState(false);
				UpdateGui();
				UpdateToolbars();
			}
		}

		/// <summary>
		/// Wraps the display collection in a BindingSource and makes it the grid's data source.
		/// Binding is what makes the grid build its layout and rows.
		/// </summary>
		private void InitializeGrid()
		{
			BindingSource binding = new BindingSource();

			// Bind Display Collection
			binding.DataSource = DisplayCollection;
			mainGrid.DataSource = binding;
		}

		/// <summary>
		/// Loads the master by Id with CitationStyle.LoadAsync. The result is true only when an
		/// online copy exists and its ContentVersion equals the local one; for example, a local 5
		/// against an online 6 gives false. Exceptions pass to the caller after the finally block
		/// has restored _busy, hidden the wait state and refreshed the controls.
		/// </summary>
		private async Task<bool> IsOnlineMasterCitationStyleUpToDateAsync(CancellationToken cancellationToken)
		{
			var busyBefore = _busy;
			try
			{
				ShowWaitState(true, "Checking master citation style online…");
				_busy = true;
				var citationStyleOnline = await CitationStyle.LoadAsync(CitationStyle.Id, cancellationToken);
				return citationStyleOnline != null && (citationStyleOnline.ContentVersion == CitationStyle.ContentVersion);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				_busy = busyBefore;
				ShowWaitState(false);
				UpdateGui();
				UpdateToolbars();
			}
		}

		/// <summary>
		/// Entering the wait state hides the grid behind the spinner and label. The label text is
		/// replaced only by a non-empty message. Leaving the wait state clears the label text, so
		/// the next caller has to pass a message if the label should show text.
		/// </summary>
		private void ShowWaitState(bool wait, string message = "")
		{
			if (wait)
			{
				mainGrid.Visible = false;
				waitPictureBox.Visible = true;
				waitStatusLabel.Visible = true;
				if (!string.IsNullOrEmpty(message)) waitStatusLabel.Text = message;
			}
			else
			{
				waitPictureBox.Visible = false;
				waitStatusLabel.Visible = false;
				waitStatusLabel.Text = string.Empty;
				mainGrid.Visible = true;
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Skipped once disposal has begun. The description is formatted with the master's name.
		/// Header captions are set only for columns that exist in band 0, because the picker column
		/// is added later by InitializeLayout. Both concentration-area columns get the same
		/// caption.
		/// </summary>
		public override void Localize()
		{
			if (Disposing || IsDisposed) return;

			titleLabel.Text = Resources.StyleEditor.ManageDerivedCitationStylesDialog_titleLabel;
			descriptionLabel.Text = string.Format(Resources.StyleEditor.ManageDerivedCitationStylesDialog_descriptionLabel, CitationStyle.Name);
			waitStatusLabel.Text = Resources.StyleEditor.ManageDerivedCitationStylesDialog_waitStatusLabel;
			saveButton.Text = Resources.StyleEditor.ManageDerivedCitationStylesDialog_saveButton;
			closeButton.Text = Resources.StyleEditor.ManageDerivedCitationStylesDialog_closeButton;
			UltraGridBand bandMainGrid = mainGrid.DisplayLayout.Bands[0];
			if (bandMainGrid != null)
			{
				if (bandMainGrid.Columns.Exists("Name")) bandMainGrid.Columns["Name"].Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnName;
				if (bandMainGrid.Columns.Exists("Id")) bandMainGrid.Columns["Id"].Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnId;
				if (bandMainGrid.Columns.Exists("Version")) bandMainGrid.Columns["Version"].Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnVersion;
				if (bandMainGrid.Columns.Exists("FileName")) bandMainGrid.Columns["FileName"].Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnFileName;
				if (bandMainGrid.Columns.Exists("Abbreviations")) bandMainGrid.Columns["Abbreviations"].Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnAbbreviations;
				if (bandMainGrid.Columns.Exists("BasedOnStyleName")) bandMainGrid.Columns["BasedOnStyleName"].Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnBasedOnStyleName;
				if (bandMainGrid.Columns.Exists("ConcentrationAreas")) bandMainGrid.Columns["ConcentrationAreas"].Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnConcentrationAreas;
				if (bandMainGrid.Columns.Exists("ConcentrationAreasPicker")) bandMainGrid.Columns["ConcentrationAreasPicker"].Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnConcentrationAreas;
				if (bandMainGrid.Columns.Exists("HelpContext")) bandMainGrid.Columns["HelpContext"].Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnHelpContext;
				if (bandMainGrid.Columns.Exists("Keywords")) bandMainGrid.Columns["Keywords"].Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnKeywords;
				if (bandMainGrid.Columns.Exists("MasterId")) bandMainGrid.Columns["MasterId"].Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnMasterId;
			}

			base.Localize();
		}

		/// <summary>
		/// Batches the caption changes between BeginUpdate and EndUpdate, with EndUpdate in
		/// finally. The tool keys must match those created in InitializeComponent. SelectAll keeps
		/// its designer caption.
		/// </summary>
		protected override void LocalizeToolbars()
		{
			if (Disposing || IsDisposed) return;

			try
			{
				toolbarsManagerGrid.BeginUpdate();

				base.LocalizeToolbars();

				toolbarsManagerGrid.Tools["Add"].SharedProps.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_toolAdd;
				toolbarsManagerGrid.Tools["Delete"].SharedProps.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_toolDelete;
				toolbarsManagerGrid.Tools["Cut"].SharedProps.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_toolCut;
				toolbarsManagerGrid.Tools["Copy"].SharedProps.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_toolCopy;
				toolbarsManagerGrid.Tools["Paste"].SharedProps.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_toolPaste;
				toolbarsManagerGrid.Tools["Import"].SharedProps.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_toolImport;
				toolbarsManagerGrid.Tools["Export"].SharedProps.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_toolExport;
				toolbarsManagerGrid.Tools["Refresh"].SharedProps.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_toolRefresh;
			}
			finally
			{
				toolbarsManagerGrid.EndUpdate();
			}
		}

		/// <summary>
		/// Dispatches toolbar commands by key. A handled key then calls base.PerformCommand; an
		/// unknown key first goes to HandlePerformCommandException with no exception. Because the
		/// method is async void, any exception, including one rethrown from the awaited refresh, is
		/// caught here and passed to HandlePerformCommandException instead of escaping.
		/// </summary>
		protected override async void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, Object tag)
		{
			try
			{
				switch (key)
				{
					case "Add":
						{
							CreateAndDisplayNewCitationStyleDerivedInfo();
							break;
						}
					case "Copy":
						{
							// Text copy applies only while a cell is being edited; otherwise the
							// selected rows are copied.
							if (mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
							{
								CopyCellContents();
							}
							else
							{
								CopyRows();
							}
							break;
						}
					// The Cut key has no handling of its own here and goes straight to the base
					// command.
					case "Cut":
						{
							break;
						}
					case "Delete":
						{
							// Any active cell, edited or not, sends Delete to the cell handler.
							// Rows are marked for deletion only when no cell is active.
							if (mainGrid.ActiveCell != null)
							{
								DeleteCellContents();
							}
							else
							{
								DeleteRows();
							}
							break;
						}
					case "Export":
						{
							// Exports the selected rows, or every grid row when nothing is
							// selected.
							var items = GetSelectedCitationStyleDerivedInfos();
							if (items == null || !items.Any()) items = GetAllCitationStyleDerivedInfos();
							ExportCitationStyleDerivedInfos(items);
							break;
						}
					case "Import":
						{
							ImportCitationStyleDerivedInfos();
							break;
						}
					case "Refresh":
						{
							try
							{
								await RefreshMainGridAsync(CancellationToken.None);
							}
							catch (Exception ex)
							{
								throw ex;
							}
							break;
						}
					case "SelectAll":
						{
							// In an edited cell, SelectAll selects the editor text. Otherwise
							// every non-hidden row is selected.
							if (mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
							{
								mainGrid.ActiveCell.SelectAll();
							}
							else
							{
								var isUpdating = mainGrid.IsUpdating;
								var eventsEnabled = mainGrid.EventManager.AllEventsEnabled;
								try
								{
									// BeginUpdate and EndUpdate are paired only when the grid was
									// not already updating, so an outer update batch is left
									// alone.
									if (!isUpdating) mainGrid.BeginUpdate();
									mainGrid.EventManager.AllEventsEnabled = false;
									var rows = mainGrid.Rows.Where(row => !row.Hidden);
									mainGrid.Selected.Rows.Clear();
									// Events are suppressed only while the old selection is
									// cleared. They are restored before AddRange, so the grid
									// raises its selection events for the new rows.
									mainGrid.EventManager.AllEventsEnabled = eventsEnabled;
									mainGrid.Selected.Rows.AddRange(rows.ToArray());

								}
								finally
								{
									mainGrid.EventManager.AllEventsEnabled = eventsEnabled;
									if (!isUpdating) mainGrid.EndUpdate();
								}
							}
							break;
						}

					case "Paste":
						{
							// An edited cell routes to PasteCellContents. Otherwise the
							// clipboard's custom XML is imported as rows.
							if (mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
							{
								PasteCellContents();
							}
							else
							{
								PasteRows();
							}
							break;
						}
					default:
						{
							HandlePerformCommandException(null, key, tool, listToolItem);
							break;
						}
				}
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}

		/// <summary>
		/// Save is enabled when there is at least one pending add while the grid is available and
		/// has rows, or any pending delete, or any pending update. The last two count even while
		/// busy. For example, one row marked for deletion keeps Save enabled during a refresh.
		/// Close is disabled only while busy.
		/// </summary>
		protected override void UpdateGui()
		{
			bool mainGridAvailable = mainGrid != null && !_busy;

			bool mainGridAvailableAndHasItems = mainGridAvailable && mainGrid.Rows != null && mainGrid.Rows.Any();

			bool changesToBeSaved = !((!mainGridAvailableAndHasItems || !GetCitationStyleDerivedInfosToBeAdded().Any()) &&
				!GetCitationStyleDerivedInfosToBeDeleted().Any()) ||
				GetCitationStyleDerivedInfosToBeUpdated().Any();

			saveButton.Enabled = changesToBeSaved;
			closeButton.Enabled = !_busy;

			base.UpdateGui();
		}

		/// <summary>
		/// Recomputes every tool's enabled state from the grid state. Delete needs a row selection
		/// whose first row is in band 0. Copy needs such a selection or selected editor text. Cut
		/// needs selected text in an editable cell. Paste needs either clipboard text with an
		/// editable cell or the custom XML format. Export needs rows. Any exception goes to
		/// telemetry, and the base update still runs.
		/// </summary>
		protected override void UpdateToolbars()
		{
			try
			{
				bool mainGridAvailable = mainGrid != null && !_busy;
				bool mainGridAvailableAndHasItems = mainGridAvailable && mainGrid.Rows != null && mainGrid.Rows.Any();
				bool masterItemsAreSelected = mainGridAvailableAndHasItems && mainGrid.Selected != null && mainGrid.Selected.Rows != null && mainGrid.Selected.Rows.Count > 0 && mainGrid.Selected.Rows[0].Band.Index == 0;
				bool isDeleteToolEnabled = masterItemsAreSelected;
				bool cellContentsEditable = mainGridAvailable && mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode && mainGrid.ActiveCell.EditorResolved != null && mainGrid.ActiveCell.EditorResolved.SupportsSelectableText;
				bool hasSelection = cellContentsEditable && !String.IsNullOrEmpty(mainGrid.ActiveCell.EditorResolved.SelectedText);
				toolbarsManagerGrid.Tools["Add"].SharedProps.Enabled = mainGridAvailable;
				toolbarsManagerGrid.Tools["Delete"].SharedProps.Enabled = isDeleteToolEnabled;
				toolbarsManagerGrid.Tools["Copy"].SharedProps.Enabled = (mainGridAvailable && masterItemsAreSelected) || hasSelection;
				toolbarsManagerGrid.Tools["Cut"].SharedProps.Enabled = cellContentsEditable && hasSelection;
				toolbarsManagerGrid.Tools["Paste"].SharedProps.Enabled = mainGridAvailable && ((ClipboardHasText && cellContentsEditable) || ClipboardHasMetadata);
				toolbarsManagerGrid.Tools["Import"].SharedProps.Enabled = mainGridAvailable;
				toolbarsManagerGrid.Tools["Export"].SharedProps.Enabled = mainGridAvailableAndHasItems;
				toolbarsManagerGrid.Tools["Refresh"].SharedProps.Enabled = mainGridAvailable;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			base.UpdateToolbars();
		}

		#endregion

		#region Events

		#region Actions

		#region Grid Commands

		/// <summary>
		/// Creates and displays a new derived citation style info.
		/// </summary>
		private void CreateAndDisplayNewCitationStyleDerivedInfo()
		{
			// Runs only for a master style, meaning one whose MasterId is null. The default name
			// counts existing rows: with 3 rows the new item is "Name 4", and its FileName is also
			// "Name 4", with no extension until the FileName or Name cell is edited. The item gets
			// a new Guid id and the master's Id and name, is marked NewToBeAdded, and its row is
			// activated and selected.
			if (CitationStyle == null) return;
			if (CitationStyle.MasterId != null) return;

			string masterGuid = CitationStyle.Id.ToString();
			if (String.IsNullOrEmpty(CitationStyle.Id.ToString())) return;

			int newItemCount = CitationStyleDerivedInfoCollection.Count() + 1;
			CitationStyleDerivedInfo newInfo = new CitationStyleDerivedInfo()
			{
				Id = Guid.NewGuid().ToString(),
				MasterId = masterGuid,
				Name = "Name " + newItemCount.ToString(),
				FileName = "Name " + newItemCount.ToString(),
				BasedOnStyleName = CitationStyle.Name,
				CloudState = CloudState.NewToBeAdded.ToString()
			};
			CitationStyleDerivedInfoCollection.Add(newInfo);
			UltraGridUtility.ActivateAndSelectRowWithListObject<CitationStyleDerivedInfo, CitationStyleDerivedInfoDisplayItem>(mainGrid, newInfo);
		}

		/// <summary>
		/// Builds the checked-list editor for ConcentrationAreasPicker from every ConcentrationArea
		/// value except GlobalPatent and None, sorted by display name. The DataTable holds each
		/// name and the value cast to int. An unbound bool "Choose" column stores the check state.
		/// Because EditorValueSource is CheckedItems, the cell value becomes the list of checked
		/// Value entries, which mainGrid_AfterCellUpdate and CopyCellContents combine with bitwise
		/// OR. The combo is read-only, so values change only through the checkboxes.
		/// </summary>
		private UltraCombo CreateConcentrationAreasPickerCombo()
		{
			var valueList = new List<Tuple<ConcentrationArea, string>>();
			ConcentrationArea[] omitValues = { ConcentrationArea.GlobalPatent, ConcentrationArea.None };
			foreach (ConcentrationArea value in Enum.GetValues(typeof(ConcentrationArea)))
			{
				if (omitValues != null && omitValues.Any(omitValue => omitValue.Equals(value))) continue;
				valueList.Add(new Tuple<ConcentrationArea, string>(value, value.GetEnumName()));
			}

			var sortedList = valueList.OrderBy(c => c.Item2);
			DataTable dt = new DataTable();
			dt.Columns.Add("Name", typeof(string));
			dt.Columns.Add("Value", typeof(int));
			foreach (var tuple in sortedList)
			{
				dt.Rows.Add(new object[] { tuple.Item2, (int)tuple.Item1 });
			}

			UltraCombo combo = new UltraCombo()
			{
				DisplayMember = "Name",
				ValueMember = "Value",
				DataSource = dt,
			};

			var checkColumn = combo.DisplayLayout.Bands[0].Columns.Add("Choose");
			checkColumn.DataType = typeof(bool);
			checkColumn.Header.VisiblePosition = 0;
			combo.CheckedListSettings.CheckStateMember = checkColumn.Key;
			combo.CheckedListSettings.EditorValueSource = EditorWithComboValueSource.CheckedItems;
			combo.CheckedListSettings.ItemCheckArea = ItemCheckArea.Item;

			combo.ReadOnly = true;
			combo.Font = mainGrid.Font;

			combo.DisplayLayout.Bands[0].ColHeadersVisible = false;
			combo.DisplayLayout.Bands[0].Columns["Value"].Hidden = true;
			combo.DisplayLayout.Bands[0].Override.BorderStyleCell = UIElementBorderStyle.None;
			combo.DisplayLayout.Bands[0].Override.BorderStyleRow = UIElementBorderStyle.None;
			combo.BorderStyle = UIElementBorderStyle.None;
			combo.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
			combo.DisplayLayout.Override.HotTrackRowAppearance.BackColor = Color.FromArgb(0xC1, 0xDF, 0xFE);
			combo.DisplayLayout.Override.HotTrackRowAppearance.BorderColor = Color.FromArgb(0x33, 0x99, 0xFF);
			combo.DisplayLayout.PerformAutoResizeColumns(false, PerformAutoSizeType.VisibleRows);
			combo.MinDropDownItems = 5;
			// The drop-down shows at most 20 rows: 12 values give 12, and 30 values give 20.
			combo.MaxDropDownItems = Math.Min(valueList.Count, 20);

			return combo;
		}

		/// <summary>
		/// Puts the selected rows on the clipboard in two formats: a UTF-8 CSV stream under
		/// CommaSeparatedValue, and an XML fragment under the custom format that PasteRows reads.
		/// The XML root writes mastername before masterid, and the import reads these attributes by
		/// position, so that order must be kept. Passing true to SetDataObject keeps the data after
		/// the application exits. A clipboard ExternalException is tracked and shown as a warning.
		/// </summary>
		private void CopyRows()
		{
			List<CitationStyleDerivedInfo> items = GetSelectedCitationStyleDerivedInfos().ToList();
			if (!items.Any())
				return;
			StringBuilder metadataString = new StringBuilder();
			using (var sw = new StringWriter(metadataString))
			{
				using (XmlWriterSafe xw = XmlWriterSafe.Create(sw, XmlWriterExtensions.FragmentSettings))
				{
					xw.WriteStartDocument(true);
					xw.WriteStartElement("CitationStyleDerivedInfos");
					xw.WriteAttributeString("mastername", CitationStyle.Name);
					xw.WriteAttributeString("masterid", CitationStyle.Id.ToString());
					foreach (var item in items)
					{
						item.Save(xw);
					}
					xw.WriteEndElement();
				}
			}
			string metadata = metadataString.ToString();

			CsvExport ce = new CsvExport();

			foreach (var item in items)
			{
				ce.AddRow();
				ce["Id"] = item.Id;
				ce["Name"] = item.Name;
				ce["FileName"] = item.FileName;
				ce["Abbreviations"] = item.Abbreviations;
				ce["Keywords"] = item.Keywords;
				ce["BasedOnStyle"] = item.BasedOnStyleName;
				// The CSV holds the concentration areas as their integer value, not as names.
				ce["ConcentrationAreas"] = item.ConcentrationAreasInt.ToString();
				ce["HelpContext"] = item.HelpContext;
				ce["MasterId"] = item.MasterId;
				ce["MasterName"] = CitationStyle.Name;
			}

			ce.Separator = ",";
			string csv = ce.Export();
			try
			{
				IDataObject obj = new DataObject();

				var csvAsBytes = Encoding.UTF8.GetBytes(csv);
				var csvStream = new MemoryStream(csvAsBytes);
				obj.SetData(DataFormats.CommaSeparatedValue, csvStream);

				obj.SetData("XmlDerivedCitationStyleInfo", false, metadata);
				Clipboard.SetDataObject(obj, true);
			}
			catch (ExternalException ex)
			{
				ex.TrackException();
				MessageBox.Show(this, Strings.ExternalClipboardError, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Copies from the edited cell by column. In the picker column, a partial text selection
		/// copies nothing; otherwise the checked values are ORed into one ConcentrationArea and
		/// stored under the enum's own type as the format, so two checked areas A and B become A |
		/// B. HelpContext copies either the selected text or the whole value, both as plain text
		/// via RtfToPlainText and as RTF. Other columns copy only selected text. The clipboard is
		/// cleared first in every branch.
		/// </summary>
		private void CopyCellContents()
		{
			UltraGridCell cell = mainGrid.ActiveCell;
			if (cell == null) return;

			var column = cell.Column;
			var row = cell.Row;
			if (column == null || row == null) return;

			EmbeddableEditorBase editor = cell.EditorResolved;
			if (editor == null) return;

			// Column ConcentrationAreasPicker
			if (column.Key == "ConcentrationAreasPicker")
			{
				// A selection equal to the whole cell text counts as no selection, so selecting
				// all of the text still copies the full value.
				bool editorHasSelection = editor.SupportsSelectableText && !String.IsNullOrEmpty(editor.SelectedText) && editor.SelectedText != cell.Text;
				if (editorHasSelection) return;
				var text = cell.Value as List<object>;
				if (text != null)
				{
					ConcentrationArea value = ConcentrationArea.None;
					foreach (var v in text) { value |= (ConcentrationArea)v; }
					try
					{
						Clipboard.Clear();
						var data = new DataObject();
						data.SetData(value);
						Clipboard.SetDataObject(data, true);
					}
					catch (ExternalException ex)
					{
						ex.TrackException();
						MessageBox.Show(this, Strings.ExternalClipboardError, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			// Column HelpContext
			else if (column.Key == "HelpContext")
			{
				bool editorHasSelection = editor.SupportsSelectableText && !String.IsNullOrEmpty(editor.SelectedText) && editor.SelectedText != cell.Text;
				try
				{
					Clipboard.Clear();
					var data = new DataObject();
					if (editorHasSelection)
					{
						var text = editor.SelectedText;
						data.SetData(DataFormats.Text, text);
					}
					else
					{
						var value = (string)cell.Value;
						data.SetData(DataFormats.Text, value.RtfToPlainText());
						data.SetData(DataFormats.Rtf, value);
					}

					Clipboard.SetDataObject(data, true);
				}
				catch (ExternalException ex)
				{
					ex.TrackException();
					MessageBox.Show(this, Strings.ExternalClipboardError, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				// Without selected text, the clipboard is cleared but nothing new is set.
				bool editorHasSelection = editor.SupportsSelectableText && !String.IsNullOrEmpty(editor.SelectedText);
				try
				{
					Clipboard.Clear();
					var data = new DataObject();
					if (editorHasSelection)
					{
						var text = editor.SelectedText;
						data.SetData(DataFormats.Text, text);
						Clipboard.SetDataObject(data, true);
					}
				}
				catch (ExternalException ex)
				{
					ex.TrackException(SeverityLevel.Error);
					MessageBox.Show(this, Strings.ExternalClipboardError, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// Clears a single cell. HelpContext is set to null. The picker column is emptied only when
		/// its whole text is selected, meaning the cell has not already been cleared: the drop-down
		/// is closed first, then the value goes to null and then to the list built for
		/// ConcentrationArea.None. Other columns are left unchanged.
		/// </summary>
		private void DeleteCellContents()
		{
			// Validation
			UltraGridCell cell = mainGrid.ActiveCell;
			if (cell == null) return;

			var column = cell.Column;
			var row = cell.Row;
			if (column == null || row == null) return;

			var rowItem = row.ListObject as CitationStyleDerivedInfoDisplayItem;
			if (rowItem == null) return;

			EmbeddableEditorBase editor = cell.EditorResolved;
			if (editor == null) return;

			if (column.Key == "HelpContext")
			{
				cell.Value = null;
				return;
			}
			else if (column.Key == "ConcentrationAreasPicker")
			{
				// Perform delete only while no selection is given and the combo contains text (i.e. no cell clear has been performed before)
				if (cell.Text == editor.SelectedText)
				{
					// Close Dropdown
					if (editor.SupportsDropDown && editor.IsDroppedDown) editor.CloseUp();
					var emptyBitEnumList = new List<object>(ConcentrationAreaFlagsToObjectArray(ConcentrationArea.None, ",", typeof(int)));
					cell.Value = null;
					cell.Value = emptyBitEnumList;
				}
			}
		}

		/// <summary>
		/// Rows in the NewToBeAdded or NewErrorAdding state go into the list named online and are
		/// removed from the collection at once. All other rows go into the list named offline and
		/// are marked by setting their display item's Checked flag. With 2 existing rows and 1 new
		/// row, the prompt shows the cloud text for 2, a blank line, then the local text for 1.
		/// Cancel is the default button.
		/// </summary>
		private void DeleteRows()
		{
			var toBeDeleted = GetSelectedCitationStyleDerivedInfos();
			if (!toBeDeleted.Any()) return;

			var online = toBeDeleted.Where(item => item.CloudState == CloudState.NewToBeAdded.ToString() || item.CloudState == CloudState.NewErrorAdding.ToString()).ToList();
			var offline = toBeDeleted.Where(item => item.CloudState != CloudState.NewToBeAdded.ToString() && item.CloudState != CloudState.NewErrorAdding.ToString()).ToList();

			string message = string.Empty;
			if (offline != null && offline.Count > 0)
			{
				message = Strings.CitationStyleDerivedInfoCloudDeletionPrompt_Smart.FormatSmart(offline.Count);
			}
			if (online != null && online.Count > 0)
			{
				var conditional = (string.IsNullOrEmpty(message)) ? string.Empty : "\r\n\r\n";
				message += conditional + Strings.CitationStyleDerivedInfoLocalDeletionPrompt_Smart.FormatSmart(online.Count);
			}

			if (MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) != DialogResult.OK)
				return;

			// Grid updates are batched only when no outer batch is running, and the cursor is
			// restored in finally.
			var isUpdating = mainGrid.IsUpdating;
			try
			{
				Cursor = Cursors.WaitCursor;
				if (!isUpdating) mainGrid.BeginUpdate();

				CitationStyleDerivedInfoCollection.RemoveRange(online);

				foreach (CitationStyleDerivedInfo item in offline)
				{
					// Existing rows are located in the display collection by Id, and a missing
					// match is skipped.
					var index = DisplayCollection.FindFirstIndex(displayItem => displayItem.Id == item.Id);
					if (index > -1)
					{
						DisplayCollection.ElementAt(index).Checked = true;
					}
				}
			}
			finally
			{
				if (!isUpdating) mainGrid.EndUpdate();
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Suggests "&lt;master name&gt; - Derived Styles.xml", made unique inside
		/// InitialDirectory, and returns with no message if the user cancels. It writes an indented
		/// document that the file import can read back and counts each item written for the finish
		/// message. Any exception is tracked and shown with the stop icon.
		/// </summary>
		internal void ExportCitationStyleDerivedInfos(IList<CitationStyleDerivedInfo> citationStyleDerivedInfos)
		{
			try
			{
				var count = 0;

				// Location and Name
				string fileName = String.Empty;
				var initialPath = Path2.GetUniqueFilePath(InitialDirectory, "{0} - Derived Styles.xml".FormatString(CitationStyle.Name));

				// Path (with Filename and extension)
				using (SaveFileDialog dlg = new SaveFileDialog()
				{
					InitialDirectory = InitialDirectory.FullName,
					FileName = Path.GetFileName(initialPath),
					Filter = FileDialogFilters.Xml,
					DefaultExt = ".xml"
				})
				{
					if (dlg.ShowDialog(this) != DialogResult.OK)
						return;
					fileName = dlg.FileName;
				}


				// Write Xml
				var path = fileName;
				var xmlWriterSettings = new XmlWriterSettings();
				xmlWriterSettings.Indent = true;
				xmlWriterSettings.CloseOutput = true;

				using (XmlWriterSafe xw = XmlWriterSafe.Create(path, xmlWriterSettings))
				{
					xw.WriteStartDocument(true);
					xw.WriteStartElement("CitationStyleDerivedInfos");
					xw.WriteAttributeString("mastername", CitationStyle.Name);
					xw.WriteAttributeString("masterid", CitationStyle.Id.ToString());
					foreach (var item in citationStyleDerivedInfos)
					{
						item.Save(xw);
						count++;
					}
					xw.WriteEndElement();
					xw.Flush();
				}

				MessageBox.Show(
					this,
					string.Format(Resources.StyleEditor.ManageDerivedCitationStylesDialog_messageExportFinished, count),
					ProductName
				);
			}
			catch (Exception ex)
			{
				ex.TrackException(SeverityLevel.Error);
				MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Returns silently without a master or while busy, or when the user cancels the file
		/// picker. Otherwise the chosen file is opened and parsed by the reader overload, and the
		/// reader is disposed afterwards.
		/// </summary>
		internal void ImportCitationStyleDerivedInfos()
		{
			// Validation
			if (CitationStyle == null) return;
			if (_busy) return;

			string path = string.Empty;
			using (OpenFileDialog dlg = new OpenFileDialog()
			{
				InitialDirectory = InitialDirectory.FullName,
				Filter = FileDialogFilters.Xml,
				DefaultExt = ".xml"
			})
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				path = dlg.FileName;
			}


			if (string.IsNullOrEmpty(path)) return;

			using (XmlReader r = XmlReader.Create(path))
			{
				ImportCitationStyleDerivedInfos(r);
			}
		}

		/// <summary>
		/// Reads the root's first attribute as the master name and the second as the master id, by
		/// position and not by name. A different id asks the user whether to continue; on OK, new
		/// items are re-attached to this master. Each CitationStyleDerivedInfo element is read
		/// through its own subtree. Items whose Id already exists in the collection, in whatever
		/// state, go through the overwrite prompt; all others are added as NewToBeAdded. Changed
		/// rows are then selected and the counts reported.
		/// </summary>
		private void ImportCitationStyleDerivedInfos(XmlReader r)
		{
			// Validation
			if (r == null) return;
			if (CitationStyle == null) return;
			if (_busy) return;

			List<CitationStyleDerivedInfo> infos = new List<CitationStyleDerivedInfo>();
			var importedCount = 0;
			var skippedCount = 0;
			r.MoveToContent();

			// StylesnameAttribute
			r.MoveToFirstAttribute();
			string stylesname = r.ReadContentAsString();
			// MasteridAttribute
			r.MoveToNextAttribute();
			string masterid = r.ReadContentAsString();

			if (masterid != CitationStyle.Id.ToString())
			{
				var prompt = string.Format(Resources.StyleEditor.ManageDerivedCitationStylesDialog_messageDifferentMasterForAllStylesContinue, stylesname, CitationStyle.Name);
				if (MessageBox.Show(this, prompt, ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
				{
					return;
				}
			}

			// Moves back from the attributes to the root element so that Read continues into its
			// children.
			r.MoveToElement();

			while (r.Read())
			{
				if (r.NodeType != XmlNodeType.Element)
					continue;

				switch (r.Name)
				{
					case "CitationStyleDerivedInfo":
						using (XmlReader subReader = r.ReadSubtree())
						{
							var info = new CitationStyleDerivedInfo(subReader);
							if (info != null) infos.Add(info);
						}
						break;
					default:
						break;
				}
			}

			var isUpdating = mainGrid.IsUpdating;
			var itemsWithChanges = new List<CitationStyleDerivedInfoDisplayItem>();
			try
			{
				Cursor = Cursors.WaitCursor;
				if (!isUpdating) mainGrid.BeginUpdate();

				// Once "don't show again" is ticked, the last answer (Yes or No) applies to every
				// later duplicate without asking.
				var onceAlwaysApply = false;
				var dialogReplaceResult = DialogResult.None;
				foreach (var info in infos)
				{
					var tmpInfo = CitationStyleDerivedInfoCollection.FirstOrDefault(item => item.Id == info.Id);
					var displayItem = GetCitationStyleDerivedInfoDisplayItem(tmpInfo);
					if (tmpInfo != null)
					{
						if (!onceAlwaysApply)
						{
							using (var promptDlg = new CitaviYesNoCancelMessageBox(this))
							{
								promptDlg.Caption = ProductName;
								promptDlg.Description = string.Format(Resources.StyleEditor.ManageDerivedCitationStylesDialog_messageCitationStyleDerivedInfoExistsOverwrite, tmpInfo.Name);
								promptDlg.DontShowAgainCheckBox.Visible = true;
								promptDlg.DontShowAgainCheckBox.Text = Resources.StyleEditor.ManageDerivedCitationStylesDialog_messageAlwaysApplyThisOption;
								// Enter closes the prompt with the cancel answer.
								promptDlg.AcceptButton = promptDlg.CancelledButton;
								promptDlg.StartPosition = FormStartPosition.CenterParent;
								dialogReplaceResult = promptDlg.ShowDialog(TopLevelControl);
								onceAlwaysApply = promptDlg.DontShowAgainCheckBox.Checked;
							}
						}

						// Yes overwrites the editable fields, clears the row's Checked mark, sets
						// ExistingToBeUpdated and counts toward skippedCount. No leaves the row as
						// it is. Cancel leaves the whole import at once; items handled before it
						// stay changed, the finally block ends the grid batch, and no selection or
						// summary follows. For example, a file with 3 items, one of which matches
						// and is answered Yes, reports 2 imported and 1 skipped.
						switch (dialogReplaceResult)
						{
							case DialogResult.Yes:
								// Update update-able properties
								tmpInfo.Abbreviations = info.Abbreviations;
								tmpInfo.BasedOnStyleName = info.BasedOnStyleName;
								tmpInfo.ConcentrationAreasInt = info.ConcentrationAreasInt;
								tmpInfo.FileName = info.FileName;
								tmpInfo.HelpContext = info.HelpContext;
								tmpInfo.Keywords = info.Keywords;
								tmpInfo.Name = info.Name;

								if (displayItem != null && displayItem.Checked) displayItem.Checked = false;
								tmpInfo.CloudState = CloudState.ExistingToBeUpdated.ToString();
								if (displayItem != null) itemsWithChanges.Add(displayItem);

								skippedCount++;
								break;
							case DialogResult.No:
								continue;
							case DialogResult.Cancel:
							default:
								return;
						}
					}
					else
					{
						// Add new items
						info.MasterId = CitationStyle.Id.ToString();
						info.CloudState = CloudState.NewToBeAdded.ToString();
						CitationStyleDerivedInfoCollection.Add(info);

						var displayItemNew = GetCitationStyleDerivedInfoDisplayItem(info);
						if (displayItemNew != null) itemsWithChanges.Add(displayItemNew);
						importedCount++;
					}
				}
			}
			finally
			{
				if (!isUpdating) mainGrid.EndUpdate();
				Cursor = Cursors.Default;
			}

			// SelectDisplayItems does nothing while busy or while the grid is hidden.
			if (itemsWithChanges.Any())
			{
				SelectDisplayItems(itemsWithChanges);
			}

			MessageBox.Show(
				this,
				string.Format(Resources.StyleEditor.ManageDerivedCitationStylesDialog_messageImportFinished, importedCount, skippedCount),
				ProductName
			);
		}

		/// <summary>
		/// Maps the grid's rows back to their model objects. An empty or missing grid gives an
		/// empty list, never null.
		/// </summary>
		internal List<CitationStyleDerivedInfo> GetAllCitationStyleDerivedInfos()
		{
			if (mainGrid == null || mainGrid.Rows == null || mainGrid.Rows.Count == 0) return new List<CitationStyleDerivedInfo>();
			return UltraGridUtility.GetSourceItems<CitationStyleDerivedInfo, CitationStyleDerivedInfoDisplayItem>(mainGrid.Rows);
		}

		/// <summary>
		/// Returns the model objects whose display item has Checked set, or null when no display
		/// collection exists.
		/// </summary>
		internal List<CitationStyleDerivedInfo> GetCheckedCitationStyleDerivedInfos()
		{
			if (DisplayCollection == null) return null;
			return DisplayCollection.Where(item => item.Checked).Select(item => item.CitationStyleDerivedInfo).ToList();
		}

		/// <summary>
		/// Maps the selected grid rows to model objects, or returns an empty list when nothing is
		/// selected.
		/// </summary>
		internal List<CitationStyleDerivedInfo> GetSelectedCitationStyleDerivedInfos()
		{
			if (mainGrid == null || mainGrid.Selected == null || mainGrid.Selected.Rows.Count == 0) return new List<CitationStyleDerivedInfo>();
			return UltraGridUtility.GetSourceItems<CitationStyleDerivedInfo, CitationStyleDerivedInfoDisplayItem>(mainGrid.Selected.Rows);
		}

		private CitationStyleDerivedInfoDisplayItem GetCitationStyleDerivedInfoDisplayItem(string id)
		{
			return DisplayCollection.FirstOrDefault(item => item.Id == id);
		}

		/// <summary>
		/// Returns null for a null info; otherwise finds the display item by matching Id.
		/// </summary>
		private CitationStyleDerivedInfoDisplayItem GetCitationStyleDerivedInfoDisplayItem(CitationStyleDerivedInfo info)
		{
			if (info == null) return null;
			return DisplayCollection.FirstOrDefault(item => item.Id == info.Id);
		}

		/// <summary>
		/// Only the custom XML format is pasted. Pasting goes through the import reader, so
		/// duplicate prompts, the master-id check and the summary message all apply, just as with a
		/// file.
		/// </summary>
		private void PasteRows()
		{
			IDataObject data = Clipboard.GetDataObject();
			if (data == null)
				return;

			const string format = "XmlDerivedCitationStyleInfo";
			if (data.GetDataPresent(format))
			{
				var metadata = data.GetData(format) as string;
				using (var sr = new StringReader(metadata))
				{
					using (XmlReader r = XmlReader.Create(sr, XmlReaderExtensions.FragmentSettings))
					{
						ImportCitationStyleDerivedInfos(r);
					}
				}
			}
		}

		private void PasteCellContents()
		{
			UltraGridCell cell = mainGrid.ActiveCell;
			if (cell == null) return;

			EmbeddableEditorBase editor = cell.EditorResolved;
			if (editor == null) return;
		}

		#endregion

		/// <summary>
		/// Pushes pending changes in three passes: deletions, then updates, then additions, one
		/// awaited call at a time. Before each call the row is activated, set to a busy state and
		/// repainted so its icon changes. A successful delete removes the item; an update or add
		/// takes the CloudState the manager returns. A false or null result, or an exception, sets
		/// the matching error state, and an exception's message is stored as LastError for the
		/// tooltip. The pending lists are materialized with ToList, so removing items inside the
		/// loop does not disturb enumeration.
		/// </summary>
		private async void saveButton_Click(object sender, EventArgs e)
		{
			// Validation
			if (_busy) return;

			try
			{
				_busy = true;

				// TO-BE-DELETED
				var toBeDeleted = GetCitationStyleDerivedInfosToBeDeleted();
				if (toBeDeleted.Any())
				{
					foreach (CitationStyleDerivedInfo info in toBeDeleted)
					{
						UltraGridUtility.ActivateAndSelectRowWithListObject<CitationStyleDerivedInfo, CitationStyleDerivedInfoDisplayItem>(mainGrid, info);
						info.CloudState = CloudState.ExistingBusyDeleting.ToString();
						mainGrid.Refresh();

						try
						{
							var success = await CitationStyleManager.DeleteDerivedCitationStyleAsync(info, CancellationToken.None);
							if (success)
							{
								CitationStyleDerivedInfoCollection.Remove(info);
							}
							else
							{
								info.CloudState = CloudState.ExistingErrorDeleting.ToString();
								mainGrid.Refresh();
							}
						}
						catch (Exception ex)
						{
							info.CloudState = CloudState.ExistingErrorDeleting.ToString();
							var tmp = GetCitationStyleDerivedInfoDisplayItem(info);
							if (tmp != null) tmp.LastError = ex.Message;
							mainGrid.Refresh();
							ex.TrackException(severityLevel: SeverityLevel.Error);
						}
					}
				}

				// TO-BE-UPDATED
				var toBeUpdated = GetCitationStyleDerivedInfosToBeUpdated();
				if (toBeUpdated.Any())
				{
					foreach (CitationStyleDerivedInfo info in toBeUpdated)
					{
						UltraGridUtility.ActivateAndSelectRowWithListObject<CitationStyleDerivedInfo, CitationStyleDerivedInfoDisplayItem>(mainGrid, info);

						info.CloudState = CloudState.ExistingBusyUpdating.ToString();
						mainGrid.Refresh();

						try
						{
							var result = await CitationStyleManager.AddOrUpdateDerivedCitationStyle(info, CancellationToken.None);
							if (result != null)
							{
								info.CloudState = result.CloudState;
								mainGrid.Refresh();
							}
							else
							{
								info.CloudState = CloudState.ExistingErrorUpdating.ToString();
							}
						}
						catch (Exception ex)
						{
							info.CloudState = CloudState.ExistingErrorUpdating.ToString();
							var tmp = GetCitationStyleDerivedInfoDisplayItem(info);
							if (tmp != null) tmp.LastError = ex.Message;
							mainGrid.Refresh();
							ex.TrackException(severityLevel: SeverityLevel.Error);
						}
					}
				}

				// TO-BE-ADDED
				var toBeAdded = GetCitationStyleDerivedInfosToBeAdded();
				if (toBeAdded.Any())
				{
					foreach (CitationStyleDerivedInfo info in toBeAdded)
					{
						UltraGridUtility.ActivateAndSelectRowWithListObject<CitationStyleDerivedInfo, CitationStyleDerivedInfoDisplayItem>(mainGrid, info);

						info.CloudState = CloudState.NewBusyAdding.ToString();
						mainGrid.Refresh();

						try
						{
							var result = await CitationStyleManager.AddOrUpdateDerivedCitationStyle(info, CancellationToken.None);
							if (result != null)
							{
								info.CloudState = result.CloudState;
								mainGrid.Refresh();
							}
							else
							{
								info.CloudState = CloudState.NewErrorAdding.ToString();
								mainGrid.Refresh();
							}
						}
						catch (Exception ex)
						{
							info.CloudState = CloudState.NewErrorAdding.ToString();
							var tmp = GetCitationStyleDerivedInfoDisplayItem(info);
							if (tmp != null) tmp.LastError = ex.Message;
							mainGrid.Refresh();
							ex.TrackException(severityLevel: SeverityLevel.Error);
						}
					}
				}
			}
			finally
			{
				// Clears _busy and refreshes the controls after every pass, whether or not some
				// items failed.
				_busy = false;
				UpdateGui();
				UpdateToolbars();
			}
		}

		/// <summary>
		/// Ignored while busy. Closing still goes through the unsaved-changes check in FormClosing.
		/// </summary>
		private void closeButton_Click(object sender, EventArgs e)
		{
			// Validation
			if (_busy) return;

			Close();
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			if (_busy) return;
		}

		/// <summary>
		/// Handles the FormClosing event of the dialog.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
		private void ManageDerivedCitationStylesDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Blocks any close while busy, including the title-bar button. Otherwise, if any item
			// is not ExistingUnchanged, the user must confirm losing the changes; Cancel is the
			// default and keeps the dialog open.
			if (_busy)
			{
				e.Cancel = true;
				return;
			}

			// Check For Changes
			var changesDetected = false;
			foreach (CitationStyleDerivedInfo infoCollectionItem in CitationStyleDerivedInfoCollection)
			{
				if (infoCollectionItem.CloudState != CloudState.ExistingUnchanged.ToString())
				{
					changesDetected = true;
					break;
				}
			}
			if (changesDetected)
			{
				if (MessageBox.Show(
					this,
					Resources.StyleEditor.ManageDerivedCitationStylesDialog_messageCloseDespiteUnsavedChanges,
						ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None,
					 MessageBoxDefaultButton.Button2) != DialogResult.OK)
				{
					e.Cancel = true;
				}
			}
		}

		private void mainGrid_AfterCellListCloseUp(object sender, CellEventArgs e)
		{
			if (e.Cell.Column.Key == "ConcentrationAreas")
			{

			}
		}

		/// <summary>
		/// Keeps the hidden ConcentrationAreas column and the picker column in sync. A picker
		/// change ORs the checked values and writes the result to ConcentrationAreas only when it
		/// differs. A ConcentrationAreas change rebuilds the picker list only when the value ORed
		/// from the picker differs. When one write raises this handler for the other column, the
		/// equality check returns at once, so the two columns do not keep updating each other.
		/// FileName and Name edits derive the stored file name as described below.
		/// </summary>
		private void mainGrid_AfterCellUpdate(object sender, CellEventArgs e)
		{
			UltraGridCell cell = e.Cell;
			if (cell == null) return;

			UltraGridColumn column = cell.Column;
			if (column == null) return;

			UltraGridRow row = cell.Row;
			if (row == null) return;

			CitationStyleDerivedInfoDisplayItem item = row.ListObject as CitationStyleDerivedInfoDisplayItem;
			if (item == null) return;

			// The picker's value is the checked-items list from the combo editor.
			if (column.Key == "ConcentrationAreasPicker")
			{
				// My ConcentrationAreas 
				var values = cell.Value as List<object>;
				if (values != null)
				{
					ConcentrationArea conc = ConcentrationArea.None;
					foreach (var v in values) { conc |= (ConcentrationArea)v; }

					var pickerCell = row.Cells["ConcentrationAreas"];
					if (pickerCell != null)
					{
						// Item Prop - Update Synched property
						if ((ConcentrationArea)pickerCell.Value != conc)
						{
							pickerCell.Value = conc;
						}
					}
				}
			}
			else if (column.Key == "ConcentrationAreas")
			{
				// Bit-Encoded ConcentrationAreas
				var flags = cell.Value;
				if (flags == null) return;

				// The bound value is cast directly to the enum.
				var concval = (ConcentrationArea)flags;

				var pickerCell = row.Cells["ConcentrationAreasPicker"];
				if (pickerCell == null) return;

				var toolValues = pickerCell.Value as List<object>;

				ConcentrationArea toolConcVal = ConcentrationArea.None;
				if (toolValues != null)
				{
					foreach (var v in toolValues) { toolConcVal |= (ConcentrationArea)v; }
				}

				if (concval == toolConcVal) return;

				var emptyBitEnumList = new List<object>(ConcentrationAreaFlagsToObjectArray(concval, ",", typeof(int)));
				pickerCell.Value = emptyBitEnumList;
			}
			else if (column.Key == "FileName")
			{
				// File name and display name are kept as matching pairs

				string typedFileName = item.FileName;
				// An empty FileName switches the row to Automatic, and the name is then derived
				// from Name. Any typed text switches it to Manual and is only cleaned. In both
				// cases the result of GetValidFileName gets ".ccs" appended when it has no
				// extension, or has its extension replaced otherwise. For example, "My Style"
				// becomes "My Style.ccs", "notes.txt" becomes "notes.ccs", "X.CCS" is kept, and
				// "Harvard v2.1" counts as having the extension ".1", so it becomes "Harvard
				// v2.ccs".
				if (string.IsNullOrEmpty(typedFileName))
				{
					item.FileNameUpdateType = UpdateType.Automatic;
					// Automatically convert title into a valid file name
					var autoFileName = item.Name;
					autoFileName = autoFileName.GetValidFileName();
					// If Empty, Fall Back to Empty
					if (string.IsNullOrEmpty(autoFileName))
					{
						item.FileName = string.Empty;
						return;
					}

					// If Has NO Extension, Append it
					if (!Path.HasExtension(autoFileName))
					{
						autoFileName += ".ccs";
					}
					// If Has Wrong Extension, Change it
					else
					{
						if (!Path.GetExtension(autoFileName).Equals(".ccs", StringComparison.OrdinalIgnoreCase)) autoFileName = Path.ChangeExtension(autoFileName, ".ccs");
					}

					item.FileName = autoFileName;
				}
				else
				{
					item.FileNameUpdateType = UpdateType.Manual;
					// Automatically convert the typed file name into a valid file name
					var diskCorrectedFileName = typedFileName.GetValidFileName();

					// If Empty, Fall Back to Empty
					if (string.IsNullOrEmpty(diskCorrectedFileName))
					{
						item.FileName = string.Empty;
						return;
					}

					// If Has NO Extension, Append it
					if (!Path.HasExtension(diskCorrectedFileName))
					{
						diskCorrectedFileName += ".ccs";
					}
					// If Has Wrong Extension, Change it
					else
					{
						if (!Path.GetExtension(diskCorrectedFileName).Equals(".ccs", StringComparison.OrdinalIgnoreCase)) diskCorrectedFileName = Path.ChangeExtension(diskCorrectedFileName, ".ccs");
					}

					item.FileName = diskCorrectedFileName;
				}
			}
			else if (column.Key == "Name")
			{
				// Auto Update FileName when Empty
				if(item.FileNameUpdateType == UpdateType.Automatic)
				{
					// Automatically convert title into a valid file name
					var autoFileName = item.Name;
					autoFileName = autoFileName.GetValidFileName();
					// If Empty, Fall Back to Empty
					if (string.IsNullOrEmpty(autoFileName))
					{
						item.FileName = string.Empty;
						return;
					}

					// If Has NO Extension, Append it
					if (!Path.HasExtension(autoFileName))
					{
						autoFileName += ".ccs";
					}
					// If Has Wrong Extension, Change it
					else
					{
						if (!Path.GetExtension(autoFileName).Equals(".ccs", StringComparison.OrdinalIgnoreCase)) autoFileName = Path.ChangeExtension(autoFileName, ".ccs");
					}

					item.FileName = autoFileName;
				}
			}
		}

		/// <summary>
		/// Splits on any character of the separator, drops empty parts and converts each part with
		/// Convert.ChangeType. For example, "1,,4" with "," and int gives the two values 1 and 4.
		/// </summary>
		private object[] SplitStringToObjectArray(string input, string separator, Type type)
		{
			string[] items = input.Split(separator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			object[] result = new object[items.Length];

			for (int i = 0; i < items.Length; i++)
			{
				result[i] = Convert.ChangeType(items[i], type);
			}

			return result;
		}

		/// <summary>
		/// Returns every defined ConcentrationArea member for which input.HasFlag is true,
		/// converted to the requested type. Composite members whose bits are all set are included
		/// as well as single flags. With no match it returns an empty array. The separator argument
		/// is not read.
		/// </summary>
		private object[] ConcentrationAreaFlagsToObjectArray(ConcentrationArea input, string separator, Type type)
		{
			var values = Enum.GetValues(typeof(ConcentrationArea)).Cast<ConcentrationArea>().Where(value => (input).HasFlag(value)).ToArray();

			if (values == null || values.Count() == 0) return new object[] { };

			object[] result = new object[values.Count()];

			for (int i = 0; i < values.Count(); i++)
			{
				result[i] = Convert.ChangeType(values[i], type);
			}
			return result;
		}

		/// <summary>
		/// Commits the header checkbox change to the bound items right away, so the Checked flags
		/// are current without leaving the row.
		/// </summary>
		private void mainGrid_AfterHeaderCheckStateChanged(object sender, AfterHeaderCheckStateChangedEventArgs e)
		{
			if (e == null || e.Column == null || string.IsNullOrEmpty(e.Column.Key)) return;
			if (e.Column.Key == "Checked")
			{
				mainGrid.UpdateData();
			}
		}

		/// <summary>
		/// The designer layout allows multi-cell cut, copy, paste, undo, redo and value setting,
		/// but this handler cancels every such operation, so those keys are handled only through
		/// the toolbar commands.
		/// </summary>
		private void mainGrid_BeforeMultiCellOperation(object sender, BeforeMultiCellOperationEventArgs e)
		{
			// Note: Multi-cell operations are not supported in this control
			e.Cancel = true;
		}

		private void mainGrid_BeforeCellListDropDown(object sender, CancelableCellEventArgs e)
		{
		}

		private void mainGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
		{
		}

		/// <summary>
		/// When the user leaves a HelpContext cell, the RTF temp file written for the WordPad edit
		/// is read back into the row's item.
		/// </summary>
		private void mainGrid_BeforeCellDeactivate(object sender, CancelEventArgs e)
		{
			var grid = sender as ZenlaNia.Controls.UltraGrid;
			if (grid == null) return;

			var cell = grid.ActiveCell; 
			var col = cell.Column;
			var row = cell.Row;

			if (cell == null || col == null || row == null) return;

			if(col.Key == "HelpContext")
			{
				var rowitem = row.ListObject as CitationStyleDerivedInfoDisplayItem;
				ReadHelpContextTempFile(rowitem);
			}
		}

		/// <summary>
		/// Commits a Checked cell edit immediately, so the delete mark is stored on the item
		/// without waiting for the row update.
		/// </summary>
		private void mainGrid_CellChange(object sender, CellEventArgs e)
		{
			var cell = e.Cell;
			if (cell == null) return;
			var row = cell.Row;
			if (row == null) return;

			var col = cell.Column;
			if (col == null) return;

			if (string.IsNullOrEmpty(col.Key))
				return;

			if (col.Key == "Checked")
			{
				mainGrid.UpdateData();
				if (!string.IsNullOrEmpty(e.Cell.Text))
				{
					var test = bool.Parse(e.Cell.Text);
				}
			}
		}

		/// <summary>
		/// The HelpContext edit button writes the current text, or a template when it is blank, to
		/// a temp RTF file and opens it in wordpad.exe without waiting. The path is quoted so that
		/// spaces survive. The edited text is read back when the cell is deactivated.
		/// </summary>
		private void mainGrid_ClickCellButton(object sender, CellEventArgs e)
		{
			ZenlaNia.Controls.UltraGrid grid = sender as ZenlaNia.Controls.UltraGrid;
			if (grid == null) return;

			Infragistics.Win.UIElement elem = e.Cell.GetUIElement();
			Point cellPos;
			if (elem != null)
			{
				cellPos = new Point(elem.Rect.Right, elem.Rect.Top);
				cellPos = grid.PointToScreen(cellPos);
			}

			UltraGridCell cell = e.Cell;
			UltraGridColumn column = e.Cell.Column;
			UltraGridRow row = e.Cell.Row;

			if (cell != null && column != null && row != null)
			{
				if (column.Key == "HelpContext")
				{
					var rowitem = row.ListObject as CitationStyleDerivedInfoDisplayItem;
					string htmlPath = PrepareHelpContextTempFile(rowitem);
					if (!String.IsNullOrEmpty(htmlPath)) Process.Start("wordpad.exe", "\"" + htmlPath + "\"");
				}
			}
		}

		/// <summary>
		/// Styling in the first block applies only to the display layout. The Checked column
		/// becomes a 25-pixel fixed column on the right with a header checkbox and a delete image.
		/// The CloudState column becomes a 20-pixel fixed, disabled column on the left that shows
		/// one image per state through a Picture value list. The unbound picker column is added
		/// here, which is why Localize tests for its existence. The model keeps CloudState as an
		/// enum-name string, whereas the value list is keyed by the enum values.
		/// </summary>
		private void mainGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			UltraGridBand band = e.Layout.Bands[0];

			if (e.Layout.IsDisplayLayout)
			{
				e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
				e.Layout.Override.RowSelectorHeaderStyle = RowSelectorHeaderStyle.ColumnChooserButton;
				e.Layout.UseFixedHeaders = true;
				e.Layout.Override.FixedHeaderIndicator = FixedHeaderIndicator.Button;
				e.Layout.Override.FixedCellAppearance.BackColor = Color.LightYellow;
				e.Layout.Override.FixedCellSeparatorColor = Color.Red;
			}

			#region Delete Column
			// Design Imitates a Checked Listbox with a Delete Icon Abled Column Header

			var columnDeleteColumn = band.Columns["Checked"];
			// - Column Occupies Far Right Also Fixed
			columnDeleteColumn.Header.FixOnRight = DefaultableBoolean.True;
			columnDeleteColumn.Header.Fixed = true;

			// - Column Header Checkbox Check State Enabled
			columnDeleteColumn.Header.CheckBoxVisibility = HeaderCheckBoxVisibility.Always;

			columnDeleteColumn.Header.Caption = string.Empty;
			columnDeleteColumn.Header.Appearance.Image = Properties.Resources.Delete;
			columnDeleteColumn.Header.Appearance.ImageHAlign = HAlign.Center;
			columnDeleteColumn.Width = 25;
			columnDeleteColumn.MinWidth = 25;
			columnDeleteColumn.MaxWidth = 25;
			columnDeleteColumn.LockedWidth = true;
			columnDeleteColumn.LockedWidth = true;
			#endregion

			#region CloudState Column

			var columnOnlineState = band.Columns["CloudState"];
			// - Column Occupies Far Left Also Fixed
			columnOnlineState.Header.FixOnRight = DefaultableBoolean.False;
			columnOnlineState.Header.Fixed = true;

			columnOnlineState.Header.Caption = string.Empty;
			columnOnlineState.Header.Appearance.Image = Properties.Resources.CloudStateExisting;
			columnOnlineState.Header.Appearance.ImageHAlign = HAlign.Center;
			columnOnlineState.Width = 20;
			columnOnlineState.MinWidth = 20;
			columnOnlineState.MaxWidth = 20;
			columnOnlineState.LockedWidth = true;
			columnOnlineState.CellActivation = Activation.Disabled;

			var columnOnlineStateValueList = e.Layout.ValueLists.Add("CloudStateValueList");

			var valueListItem = columnOnlineStateValueList.ValueListItems.Add(CloudState.None);
			valueListItem.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.Empty);
			valueListItem = columnOnlineStateValueList.ValueListItems.Add(CloudState.ExistingUnchanged);
			valueListItem.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.CloudStateExisting);
			valueListItem = columnOnlineStateValueList.ValueListItems.Add(CloudState.ExistingToBeUpdated);
			valueListItem.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.CloudStateEditing);
			valueListItem = columnOnlineStateValueList.ValueListItems.Add(CloudState.ExistingBusyUpdating);
			valueListItem.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.CloudStateWaiting);
			valueListItem = columnOnlineStateValueList.ValueListItems.Add(CloudState.ExistingErrorUpdating);
			valueListItem.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.CloudStateError);
			valueListItem = columnOnlineStateValueList.ValueListItems.Add(CloudState.ExistingToBeDeleted);
			valueListItem.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.CloudStateDeleting);
			valueListItem = columnOnlineStateValueList.ValueListItems.Add(CloudState.ExistingBusyDeleting);
			valueListItem.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.CloudStateWaiting);
			valueListItem = columnOnlineStateValueList.ValueListItems.Add(CloudState.ExistingErrorDeleting);
			valueListItem.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.CloudStateError);
			// Not Yet Synced Remotely
			valueListItem = columnOnlineStateValueList.ValueListItems.Add(CloudState.NewToBeAdded);
			valueListItem.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.CloudStateNew);
			valueListItem = columnOnlineStateValueList.ValueListItems.Add(CloudState.NewBusyAdding);
			valueListItem.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.CloudStateWaiting);
			valueListItem = columnOnlineStateValueList.ValueListItems.Add(CloudState.NewErrorAdding);
			valueListItem.Appearance.Image = Control2.ScaleBitmap(Properties.Resources.CloudStateError);
			columnOnlineStateValueList.DisplayStyle = ValueListDisplayStyle.Picture;

			columnOnlineState.ValueList = columnOnlineStateValueList;

			#endregion

			#region ConcentrationAreasPicker Column
			// The picker column is unbound and typed object because it holds the combo's list of
			// checked values. It is filled per row in mainGrid_InitializeRow.
			UltraGridColumn columnAutoFlagsPicker = band.Columns.Add("ConcentrationAreasPicker");
			columnAutoFlagsPicker.DataType = typeof(object);

			columnAutoFlagsPicker.EditorComponent = CreateConcentrationAreasPickerCombo();
			columnAutoFlagsPicker.Header.Caption = Resources.StyleEditor.ManageDerivedCitationStylesDialog_mainGridColumnConcentrationAreas;
			#endregion

			#region Style Properties
			band.Columns["Name"].Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
			band.Columns["Name"].NullText = emptyMessage;

			band.Columns["FileName"].Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
			band.Columns["FileName"].NullText = emptyMessage;

			band.Columns["Abbreviations"].Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
			band.Columns["Abbreviations"].NullText = emptyMessage;

			band.Columns["Keywords"].Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
			band.Columns["Keywords"].NullText = emptyMessage;

			band.Columns["BasedOnStyleName"].Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
			band.Columns["BasedOnStyleName"].NullText = emptyMessage;

			band.Columns["ConcentrationAreas"].Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
			band.Columns["ConcentrationAreas"].NullText = emptyMessage;
			// The integer column is read-only, so concentration areas change only through the
			// picker, and mainGrid_AfterCellUpdate copies the value over.
			band.Columns["ConcentrationAreas"].CellActivation = Activation.NoEdit;


			band.Columns["HelpContext"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.EditButton;
			band.Columns["HelpContext"].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
			band.Columns["HelpContext"].Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
			band.Columns["HelpContext"].NullText = "(none)";
			// NoEdit plus an always-visible edit button means HelpContext text changes only
			// through the WordPad round trip.
			band.Columns["HelpContext"].CellActivation = Activation.NoEdit;
			#endregion

			#region Column Visibility/Order
			// Positions count up from 0: CloudState is 0 and ConcentrationAreas is 12. The last
			// four columns are then hidden.
			var index = 0;
			band.Columns["CloudState"].Header.VisiblePosition = index++;
			band.Columns["Name"].Header.VisiblePosition = index++;
			band.Columns["FileName"].Header.VisiblePosition = index++;
			band.Columns["Abbreviations"].Header.VisiblePosition = index++;
			band.Columns["Keywords"].Header.VisiblePosition = index++;
			band.Columns["BasedOnStyleName"].Header.VisiblePosition = index++;
			band.Columns["ConcentrationAreasPicker"].Header.VisiblePosition = index++;
			band.Columns["HelpContext"].Header.VisiblePosition = index++;
			band.Columns["Checked"].Header.VisiblePosition = index++;
			band.Columns["Id"].Header.VisiblePosition = index++;
			band.Columns["MasterId"].Header.VisiblePosition = index++;
			band.Columns["Version"].Header.VisiblePosition = index++;
			band.Columns["ConcentrationAreas"].Header.VisiblePosition = index++;

			band.Columns["Id"].Hidden = true;
			band.Columns["MasterId"].Hidden = true;
			band.Columns["Version"].Hidden = true;
			band.Columns["ConcentrationAreas"].Hidden = true;
			#endregion
		}

		/// <summary>
		/// The unbound picker column has no value source, so each row's checked list is rebuilt
		/// from the ConcentrationAreas flags when the row is initialized.
		/// </summary>
		private void mainGrid_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
		{
			UltraGridRow row = e.Row;
			if (row == null) return;

			if (row.Cells["ConcentrationAreas"].Value != null)
			{
				// set for the picker
				ConcentrationArea flags = (ConcentrationArea)row.Cells["ConcentrationAreas"].Value;
				var emptyBitEnumList = new List<object>(ConcentrationAreaFlagsToObjectArray(flags, ",", typeof(int)));
				row.Cells["ConcentrationAreasPicker"].Value = emptyBitEnumList;
			}
		}

		/// <summary>
		/// Sets the tooltip on whichever cell the mouse enters from the row's display-item
		/// CloudState. The three error states share one text, followed by a blank line and
		/// LastError when that is not blank, and the three busy states share the waiting text.
		/// </summary>
		private void mainGrid_MouseEnterElement(object sender, UIElementEventArgs e)
		{
			Infragistics.Win.UltraWinGrid.UltraGrid grid = sender as Infragistics.Win.UltraWinGrid.UltraGrid;
			if (grid == null) return;

			CellUIElement cellElement = e.Element as CellUIElement;
			if (cellElement == null) return;

			UltraGridCell cell = cellElement.Cell;
			if (cell == null) return;

			UltraGridRow row = cell.Row;
			if (row == null) return;

			CitationStyleDerivedInfoDisplayItem item = row.ListObject as CitationStyleDerivedInfoDisplayItem;
			if (item == null) return;

			switch (item.CloudState)
			{
				case CloudState.ExistingToBeDeleted:
					cell.ToolTipText = Resources.Tools.ManageDerivedCitationStyles_CloudState_Deleting_ToolTipText;
					break;
				case CloudState.ExistingUnchanged:
					cell.ToolTipText = Resources.Tools.ManageDerivedCitationStyles_CloudState_Existing_ToolTipText;
					break;
				case CloudState.NewToBeAdded:
					cell.ToolTipText = Resources.Tools.ManageDerivedCitationStyles_CloudState_New_ToolTipText;
					break;
				case CloudState.ExistingToBeUpdated:
					cell.ToolTipText = Resources.Tools.ManageDerivedCitationStyles_CloudState_Editing_ToolTipText;
					break;
				case CloudState.ExistingErrorUpdating:
				case CloudState.ExistingErrorDeleting:
				case CloudState.NewErrorAdding:
					cell.ToolTipText = Resources.Tools.ManageDerivedCitationStyles_CloudState_Error_ToolTipText;
					if (!String.IsNullOrWhiteSpace(item.LastError))
					{
						cell.ToolTipText += "\r\n\r\n"+ item.LastError;
					}
					break;
				case CloudState.ExistingBusyUpdating:
				case CloudState.ExistingBusyDeleting:
				case CloudState.NewBusyAdding:
					cell.ToolTipText = Resources.Tools.ManageDerivedCitationStyles_CloudState_Waiting_ToolTipText;
					break;
				default:
					cell.ToolTipText = string.Empty;
					break;
			}
		}

		/// <summary>
		/// Hit-tests the point where a mouse button was released. Right clicks on the group-by box
		/// or on the row-column region intersection return early.
		/// </summary>
		private void mainGrid_MouseUp(object sender, MouseEventArgs e)
		{
			Infragistics.Win.UIElement elem = mainGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
			if (elem == null) return;
			if (elem is EmptyRowCellUIElement) { }

			if (e.Button == MouseButtons.Right)
			{
				// Group-by box: show nothing
				if (elem is GroupByBoxUIElement || elem.GetAncestor(typeof(GroupByBoxUIElement)) is GroupByBoxUIElement)
				{
					return;
				}
				// Row-column region intersection: keep the standard behavior
				else if (elem is RowColRegionIntersectionUIElement)
				{
					return;

				}
				else if (elem.GetContext(typeof(Infragistics.Win.UltraWinGrid.ColumnHeader)) is Infragistics.Win.UltraWinGrid.ColumnHeader columnHeader)
				{
				}
			}
		}

		#endregion

		#endregion


		#region Help Context

		/// <summary>
		/// The file path is the system temp path plus the item Id plus ".rtf", so each row has one
		/// fixed file that is overwritten on every open. An item with the Id "abc" uses "abc.rtf"
		/// in the temp folder. A blank HelpContext writes the template instead. Without an item or
		/// an Id the method returns an empty string, and the caller then skips starting WordPad.
		/// </summary>
		private string PrepareHelpContextTempFile(CitationStyleDerivedInfoDisplayItem item)
		{
			if (item == null || String.IsNullOrEmpty(item.Id)) return string.Empty; 

			string tempFile = string.Empty;
			tempFile = Path.GetTempPath() + item.Id + ".rtf";

			using (StreamWriter sw = new StreamWriter(tempFile))
			{
				if (string.IsNullOrWhiteSpace(item.HelpContext))
				{
					sw.Write(CodeResources.CitationStyleHelpContextTemplate);
				}
				else
				{
					sw.Write(item.HelpContext);
				}
			}
			return tempFile;
		}

		/// <summary>
		/// Uses the same path as PrepareHelpContextTempFile and does nothing when no such file
		/// exists, for example when the cell was left without opening WordPad. The text is cleaned
		/// and its hyperlinks flattened. It is stored only when non-empty, so an emptied file keeps
		/// the previous HelpContext. The file is deleted afterwards, so the next edit starts from
		/// the stored text.
		/// </summary>
		private void ReadHelpContextTempFile(CitationStyleDerivedInfoDisplayItem item)
		{
			if (item == null || String.IsNullOrEmpty(item.Id)) return;

			string tempFile = string.Empty;
			tempFile = Path.GetTempPath() + item.Id + ".rtf";
			if (!File.Exists(tempFile)) return;

			string fileContents;
			using (StreamReader sr = new StreamReader(tempFile))
			{
				fileContents = sr.ReadToEnd();
			}

			// Basic Clean
			fileContents = fileContents.Clean();
			// Hyperlink Flatten
			fileContents = fileContents.FlattenHyperlinks();

			if(!string.IsNullOrEmpty(fileContents)) item.HelpContext = fileContents;
			File.Delete(tempFile);
		}

		/// <summary>
		/// Selects the rows behind the given display items, activates the first one and scrolls it
		/// to the top of the active scroll region. Grid events are off while this runs and are
		/// restored in finally. The method is skipped while busy or while the grid is hidden, which
		/// is the case during the wait state, and display items with no matching row are ignored.
		/// </summary>
		private void SelectDisplayItems(IEnumerable<CitationStyleDerivedInfoDisplayItem> items)
		{
			if (_busy) return;

			// Validation
			if (items == null || !items.Any()) return;
			if (mainGrid == null || !mainGrid.Visible) return;
			if (mainGrid.Selected == null || mainGrid.Selected.Rows == null) return;
			if (mainGrid.Selected.Rows.Count > 0) mainGrid.Selected.Rows.Clear();

			List<UltraGridRow> rows = new List<UltraGridRow>();
			foreach (var item in items)
			{
				UltraGridRow row = UltraGridUtility.GetRowWithListObject(mainGrid.Rows, item);
				if (row != null) rows.Add(row);
			}
			if (!rows.Any()) return;

			var eventsEnabled = mainGrid.EventManager.AllEventsEnabled;
			try
			{
				mainGrid.BeginUpdate();
				mainGrid.EventManager.AllEventsEnabled = false;

				mainGrid.Selected.Rows.Clear();
				rows.ForEach(row => row.Selected = true);
				rows.First().Activate();
				mainGrid.ActiveRowScrollRegion.FirstRow = rows.First();
			}
			finally
			{
				mainGrid.EventManager.AllEventsEnabled = eventsEnabled;
				mainGrid.EndUpdate();
			}
		}

		#endregion

		/// <summary>
		/// Designer-built layout. It creates a band with twelve bound columns, the "Standard"
		/// toolbar with seven tool instances, and nine shared tools. Cut and SelectAll are not on
		/// the toolbar and are reached through their Ctrl+X and Ctrl+A shortcuts. Localize
		/// overwrites the designer texts and captions. The grid, buttons and FormClosing handlers
		/// are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			UltraGridBand ultraGridBand1 = new UltraGridBand("CitationStyleDerivedDisplayItem", -1);
			UltraGridColumn ultraGridColumn1 = new UltraGridColumn("Name");
			UltraGridColumn ultraGridColumn2 = new UltraGridColumn("Id");
			UltraGridColumn ultraGridColumn3 = new UltraGridColumn("Version");
			UltraGridColumn ultraGridColumn4 = new UltraGridColumn("FileName");
			UltraGridColumn ultraGridColumn5 = new UltraGridColumn("Abbreviations");
			UltraGridColumn ultraGridColumn6 = new UltraGridColumn("BasedOnStyleName");
			UltraGridColumn ultraGridColumn7 = new UltraGridColumn("ConcentrationAreas");
			UltraGridColumn ultraGridColumn8 = new UltraGridColumn("HelpContext", -1, null, 0, SortIndicator.Ascending, false);
			UltraGridColumn ultraGridColumn9 = new UltraGridColumn("Keywords");
			UltraGridColumn ultraGridColumn10 = new UltraGridColumn("MasterId");
			UltraGridColumn ultraGridColumn11 = new UltraGridColumn("Checked");
			UltraGridColumn ultraGridColumn12 = new UltraGridColumn("CloudState");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			UltraToolbar ultraToolbar1 = new UltraToolbar("Standard");
			ButtonTool buttonTool1 = new ButtonTool("Add");
			ButtonTool buttonTool2 = new ButtonTool("Delete");
			ButtonTool buttonTool3 = new ButtonTool("Copy");
			ButtonTool buttonTool4 = new ButtonTool("Paste");
			ButtonTool buttonTool5 = new ButtonTool("Export");
			ButtonTool buttonTool6 = new ButtonTool("Import");
			ButtonTool buttonTool7 = new ButtonTool("Refresh");
			ButtonTool buttonTool8 = new ButtonTool("Add");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			ButtonTool buttonTool9 = new ButtonTool("Delete");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			ButtonTool buttonTool10 = new ButtonTool("Copy");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			ButtonTool buttonTool11 = new ButtonTool("Paste");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			ButtonTool buttonTool12 = new ButtonTool("Cut");
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			ButtonTool buttonTool13 = new ButtonTool("Import");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			ButtonTool buttonTool14 = new ButtonTool("Export");
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			ButtonTool buttonTool15 = new ButtonTool("Refresh");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			ButtonTool buttonTool16 = new ButtonTool("SelectAll");
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageDerivedCitationStylesDialog));
			paddingPanel = new Panel();
			contentPanel = new Panel();
			gridPanel = new Panel();
			mainGrid = new ZenlaNia.Controls.UltraGrid();
			_gridPanel_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			toolbarsManagerGrid = new ToolbarsManager(components);
			_gridPanel_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			_gridPanel_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			_gridPanel_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			descriptionLabel = new ZenlaNia.Controls.Label();
			saveButton = new ZenlaNia.Controls.Button();
			closeButton = new ZenlaNia.Controls.Button();
			titleLabel = new ZenlaNia.Controls.Label();
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			waitStatusLabel = new System.Windows.Forms.Label();
			waitPictureBox = new PictureBox();
			paddingPanel.SuspendLayout();
			contentPanel.SuspendLayout();
			gridPanel.SuspendLayout();
			((ISupportInitialize)(mainGrid)).BeginInit();
			((ISupportInitialize)(toolbarsManagerGrid)).BeginInit();
			((ISupportInitialize)(waitPictureBox)).BeginInit();
			SuspendLayout();
			// 
			// paddingPanel
			// 
			paddingPanel.Controls.Add(contentPanel);
			paddingPanel.Dock = DockStyle.Fill;
			paddingPanel.Location = new Point(0, 0);
			paddingPanel.Margin = new Padding(0);
			paddingPanel.Name = "paddingPanel";
			paddingPanel.Padding = new Padding(20, 20, 20, 10);
			paddingPanel.Size = new Size(1032, 540);
			paddingPanel.TabIndex = 1;
			// 
			// contentPanel
			// 
			contentPanel.Controls.Add(gridPanel);
			contentPanel.Controls.Add(descriptionLabel);
			contentPanel.Controls.Add(saveButton);
			contentPanel.Controls.Add(closeButton);
			contentPanel.Controls.Add(titleLabel);
			contentPanel.Dock = DockStyle.Fill;
			contentPanel.Location = new Point(20, 20);
			contentPanel.Name = "contentPanel";
			contentPanel.Size = new Size(992, 510);
			contentPanel.TabIndex = 1;
			// 
			// gridPanel
			// 
			gridPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
			| AnchorStyles.Left) 
			| AnchorStyles.Right)));
			gridPanel.Controls.Add(mainGrid);
			gridPanel.Controls.Add(_gridPanel_Toolbars_Dock_Area_Left);
			gridPanel.Controls.Add(_gridPanel_Toolbars_Dock_Area_Right);
			gridPanel.Controls.Add(_gridPanel_Toolbars_Dock_Area_Bottom);
			gridPanel.Controls.Add(_gridPanel_Toolbars_Dock_Area_Top);
			gridPanel.Location = new Point(0, 62);
			gridPanel.Name = "gridPanel";
			gridPanel.Size = new Size(992, 411);
			gridPanel.TabIndex = 12;
			// 
			// mainGrid
			// 
			// 
			// mainGrid.DisplayLayout
			// 
			mainGrid.AllowCellActivation = true;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn5.Header.VisiblePosition = 4;
			ultraGridColumn6.Header.VisiblePosition = 5;
			ultraGridColumn7.Header.VisiblePosition = 6;
			ultraGridColumn8.Header.VisiblePosition = 7;
			ultraGridColumn9.Header.VisiblePosition = 8;
			ultraGridColumn10.Header.VisiblePosition = 9;
			ultraGridColumn11.Header.Caption = "";
			ultraGridColumn11.Header.VisiblePosition = 10;
			ultraGridColumn12.Header.Caption = "";
			ultraGridColumn12.Header.VisiblePosition = 11;
			ultraGridColumn12.TipStyleCell = TipStyle.Show;
			ultraGridBand1.Columns.AddRange(new object[] {
			ultraGridColumn1,
			ultraGridColumn2,
			ultraGridColumn3,
			ultraGridColumn4,
			ultraGridColumn5,
			ultraGridColumn6,
			ultraGridColumn7,
			ultraGridColumn8,
			ultraGridColumn9,
			ultraGridColumn10,
			ultraGridColumn11,
			ultraGridColumn12});
			mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			mainGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
			mainGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
			mainGrid.DisplayLayout.EmptyRowSettings.ShowEmptyRows = true;
			appearance1.BackColor = SystemColors.ActiveBorder;
			appearance1.BackColor2 = SystemColors.ControlDark;
			appearance1.BackGradientStyle = GradientStyle.Vertical;
			appearance1.BorderColor = SystemColors.Window;
			mainGrid.DisplayLayout.GroupByBox.Appearance = appearance1;
			appearance2.ForeColor = SystemColors.GrayText;
			mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
			mainGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
			mainGrid.DisplayLayout.GroupByBox.Hidden = true;
			appearance3.BackColor = SystemColors.ControlLightLight;
			appearance3.BackColor2 = SystemColors.Control;
			appearance3.BackGradientStyle = GradientStyle.VerticalBump;
			appearance3.ForeColor = SystemColors.GrayText;
			mainGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
			mainGrid.DisplayLayout.MaxColScrollRegions = 2;
			mainGrid.DisplayLayout.MaxRowScrollRegions = 2;
			appearance4.BackColor = SystemColors.Window;
			appearance4.ForeColor = SystemColors.ControlText;
			mainGrid.DisplayLayout.Override.ActiveCellAppearance = appearance4;
			appearance5.BackColor = SystemColors.Highlight;
			appearance5.ForeColor = SystemColors.HighlightText;
			mainGrid.DisplayLayout.Override.ActiveRowAppearance = appearance5;
			mainGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.Yes;
			mainGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
			mainGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
			mainGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.True;
			mainGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.False;
			mainGrid.DisplayLayout.Override.AllowMultiCellOperations = ((AllowMultiCellOperation)((((((AllowMultiCellOperation.Cut | AllowMultiCellOperation.Copy) 
			| AllowMultiCellOperation.Paste) 
			| AllowMultiCellOperation.Undo) 
			| AllowMultiCellOperation.Redo) 
			| AllowMultiCellOperation.SetCellValue)));
			mainGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.Both;
			mainGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
			mainGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowRearrange;
			mainGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.Both;
			mainGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Both;
			mainGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
			mainGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Solid;
			mainGrid.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.Solid;
			mainGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Solid;
			appearance6.BackColor = SystemColors.Window;
			mainGrid.DisplayLayout.Override.CardAreaAppearance = appearance6;
			appearance7.BorderColor = Color.Silver;
			appearance7.TextTrimming = TextTrimming.EllipsisCharacter;
			mainGrid.DisplayLayout.Override.CellAppearance = appearance7;
			mainGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
			mainGrid.DisplayLayout.Override.CellPadding = 0;
			mainGrid.DisplayLayout.Override.ColumnAutoSizeMode = ColumnAutoSizeMode.VisibleRows;
			appearance8.BackColor = SystemColors.Control;
			appearance8.BackColor2 = SystemColors.ControlDark;
			appearance8.BackGradientAlignment = GradientAlignment.Element;
			appearance8.BackGradientStyle = GradientStyle.VerticalBump;
			appearance8.BorderColor = SystemColors.Window;
			mainGrid.DisplayLayout.Override.GroupByRowAppearance = appearance8;
			appearance9.BackGradientStyle = GradientStyle.Vertical;
			appearance9.TextHAlignAsString = "Left";
			mainGrid.DisplayLayout.Override.HeaderAppearance = appearance9;
			mainGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
			mainGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
			mainGrid.DisplayLayout.Override.InvalidValueBehavior = InvalidValueBehavior.RetainValueAndFocus;
			appearance10.BackColor = Color.FromArgb(0xF2, 0xF2, 0xF2);
			mainGrid.DisplayLayout.Override.RowAlternateAppearance = appearance10;
			appearance11.BackColor = SystemColors.Window;
			appearance11.BorderColor = Color.Silver;
			mainGrid.DisplayLayout.Override.RowAppearance = appearance11;
			mainGrid.DisplayLayout.Override.RowSelectorHeaderStyle = RowSelectorHeaderStyle.ColumnChooserButton;
			mainGrid.DisplayLayout.Override.RowSelectorNumberStyle = RowSelectorNumberStyle.RowIndex;
			mainGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
			mainGrid.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
			mainGrid.DisplayLayout.Override.RowSizingAutoMaxLines = 1;
			appearance12.BackColor = SystemColors.ControlLight;
			mainGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
			mainGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
			mainGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
			mainGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
			mainGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
			mainGrid.Dock = DockStyle.Fill;
			mainGrid.EnableTypeAhead = false;
			mainGrid.Location = new Point(0, 27);
			mainGrid.Name = "mainGrid";
			mainGrid.ShowAlternateRowBackColors = true;
			mainGrid.Size = new Size(992, 384);
			mainGrid.TabIndex = 11;
			mainGrid.Text = "ultraGrid1";
			mainGrid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;
			mainGrid.AfterCellUpdate += mainGrid_AfterCellUpdate;
			mainGrid.InitializeLayout += mainGrid_InitializeLayout;
			mainGrid.InitializeRow += mainGrid_InitializeRow;
			mainGrid.CellChange += mainGrid_CellChange;
			mainGrid.ClickCellButton += mainGrid_ClickCellButton;
			mainGrid.AfterCellListCloseUp += mainGrid_AfterCellListCloseUp;
			mainGrid.BeforeCellListDropDown += mainGrid_BeforeCellListDropDown;
			mainGrid.BeforeCellDeactivate += mainGrid_BeforeCellDeactivate;
			mainGrid.BeforeRowsDeleted += mainGrid_BeforeRowsDeleted;
			mainGrid.BeforeMultiCellOperation += mainGrid_BeforeMultiCellOperation;
			mainGrid.AfterHeaderCheckStateChanged += mainGrid_AfterHeaderCheckStateChanged;
			mainGrid.MouseEnterElement += mainGrid_MouseEnterElement;
			mainGrid.MouseUp += mainGrid_MouseUp;
			// 
			// _gridPanel_Toolbars_Dock_Area_Left
			// 
			_gridPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
			_gridPanel_Toolbars_Dock_Area_Left.BackColor = Color.White;
			_gridPanel_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
			_gridPanel_Toolbars_Dock_Area_Left.ForeColor = Color.FromArgb(0, 102, 204);
			_gridPanel_Toolbars_Dock_Area_Left.Location = new Point(0, 27);
			_gridPanel_Toolbars_Dock_Area_Left.Name = "_gridPanel_Toolbars_Dock_Area_Left";
			_gridPanel_Toolbars_Dock_Area_Left.Size = new Size(0, 384);
			_gridPanel_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManagerGrid;
			// 
			// toolbarsManagerGrid
			// 
			appearance13.BackColor = Color.White;
			appearance13.BackGradientStyle = GradientStyle.None;
			appearance13.ForeColor = Color.FromArgb(0, 102, 204);
			toolbarsManagerGrid.Appearance = appearance13;
			toolbarsManagerGrid.DesignerFlags = 1;
			toolbarsManagerGrid.DockWithinContainer = gridPanel;
			toolbarsManagerGrid.DrawLineBelow = false;
			toolbarsManagerGrid.ImageSizeLarge = new Size(16, 16);
			toolbarsManagerGrid.InheritColorScheme = false;
			appearance14.ForeColor = Color.Black;
			toolbarsManagerGrid.MenuSettings.Appearance = appearance14;
			toolbarsManagerGrid.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			buttonTool3.InstanceProps.IsFirstInGroup = true;
			buttonTool5.InstanceProps.IsFirstInGroup = true;
			buttonTool7.InstanceProps.IsFirstInGroup = true;
			ultraToolbar1.NonInheritedTools.AddRange(new ToolBase[] {
			buttonTool1,
			buttonTool2,
			buttonTool3,
			buttonTool4,
			buttonTool5,
			buttonTool6,
			buttonTool7});
			ultraToolbar1.Text = "Standard";
			toolbarsManagerGrid.Toolbars.AddRange(new UltraToolbar[] {
			ultraToolbar1});
			appearance15.Image = (object)Properties.Resources.Add;
			buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
			buttonTool8.SharedPropsInternal.Caption = "Add";
			buttonTool8.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
			buttonTool8.SharedPropsInternal.Shortcut = Shortcut.CtrlN;
			appearance16.Image = (object)Properties.Resources.Delete;
			buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
			buttonTool9.SharedPropsInternal.Caption = "Delete";
			buttonTool9.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
			buttonTool9.SharedPropsInternal.Shortcut = Shortcut.Del;
			appearance17.Image = (object)Properties.Resources.Copy;
			buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
			buttonTool10.SharedPropsInternal.Caption = "Copy";
			buttonTool10.SharedPropsInternal.Shortcut = Shortcut.CtrlC;
			appearance18.Image = (object)Properties.Resources.Paste;
			buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
			buttonTool11.SharedPropsInternal.Caption = "Paste";
			buttonTool11.SharedPropsInternal.Shortcut = Shortcut.CtrlV;
			appearance19.Image = (object)Properties.Resources.Cut;
			buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
			buttonTool12.SharedPropsInternal.Caption = "Cut";
			buttonTool12.SharedPropsInternal.Shortcut = Shortcut.CtrlX;
			appearance20.Image = (object)Properties.Resources.Import2;
			buttonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
			buttonTool13.SharedPropsInternal.Caption = "Import";
			buttonTool13.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
			appearance21.Image = (object)Properties.Resources.Export2;
			buttonTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
			buttonTool14.SharedPropsInternal.Caption = "Export";
			buttonTool14.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
			appearance22.Image = (object)Properties.Resources.Refresh;
			buttonTool15.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
			buttonTool15.SharedPropsInternal.Caption = "Refresh";
			buttonTool15.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
			buttonTool16.SharedPropsInternal.Caption = "SelectAll";
			buttonTool16.SharedPropsInternal.Shortcut = Shortcut.CtrlA;
			toolbarsManagerGrid.Tools.AddRange(new ToolBase[] {
			buttonTool8,
			buttonTool9,
			buttonTool10,
			buttonTool11,
			buttonTool12,
			buttonTool13,
			buttonTool14,
			buttonTool15,
			buttonTool16});
			toolbarsManagerGrid.UseLargeImagesOnToolbar = true;
			// 
			// _gridPanel_Toolbars_Dock_Area_Right
			// 
			_gridPanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
			_gridPanel_Toolbars_Dock_Area_Right.BackColor = Color.White;
			_gridPanel_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
			_gridPanel_Toolbars_Dock_Area_Right.ForeColor = Color.FromArgb(0, 102, 204);
			_gridPanel_Toolbars_Dock_Area_Right.Location = new Point(992, 27);
			_gridPanel_Toolbars_Dock_Area_Right.Name = "_gridPanel_Toolbars_Dock_Area_Right";
			_gridPanel_Toolbars_Dock_Area_Right.Size = new Size(0, 384);
			_gridPanel_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManagerGrid;
			// 
			// _gridPanel_Toolbars_Dock_Area_Bottom
			// 
			_gridPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
			_gridPanel_Toolbars_Dock_Area_Bottom.BackColor = Color.White;
			_gridPanel_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
			_gridPanel_Toolbars_Dock_Area_Bottom.ForeColor = Color.FromArgb(0, 102, 204);
			_gridPanel_Toolbars_Dock_Area_Bottom.Location = new Point(0, 411);
			_gridPanel_Toolbars_Dock_Area_Bottom.Name = "_gridPanel_Toolbars_Dock_Area_Bottom";
			_gridPanel_Toolbars_Dock_Area_Bottom.Size = new Size(992, 0);
			_gridPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManagerGrid;
			// 
			// _gridPanel_Toolbars_Dock_Area_Top
			// 
			_gridPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
			_gridPanel_Toolbars_Dock_Area_Top.BackColor = Color.White;
			_gridPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			_gridPanel_Toolbars_Dock_Area_Top.ForeColor = Color.FromArgb(0, 102, 204);
			_gridPanel_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
			_gridPanel_Toolbars_Dock_Area_Top.Name = "_gridPanel_Toolbars_Dock_Area_Top";
			_gridPanel_Toolbars_Dock_Area_Top.Size = new Size(992, 27);
			_gridPanel_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManagerGrid;
			// 
			// descriptionLabel
			// 
			descriptionLabel.Location = new Point(1, 31);
			descriptionLabel.Name = "descriptionLabel";
			descriptionLabel.Size = new Size(280, 15);
			descriptionLabel.TabIndex = 10;
			descriptionLabel.Text = "Die folgenden Stile basieren auf dem Master-Stil: {0}";
			// 
			// saveButton
			// 
			saveButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			saveButton.Location = new Point(0, 488);
			saveButton.Name = "saveButton";
			saveButton.Size = new Size(235, 23);
			saveButton.TabIndex = 9;
			saveButton.Text = "Änderungen in der Cloud speichern…";
			saveButton.Click += saveButton_Click;
			// 
			// closeButton
			// 
			closeButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			closeButton.Location = new Point(907, 487);
			closeButton.Name = "closeButton";
			closeButton.Size = new Size(85, 23);
			closeButton.TabIndex = 8;
			closeButton.Text = "Schließen";
			closeButton.Click += closeButton_Click;
			// 
			// titleLabel
			// 
			titleLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			titleLabel.Location = new Point(0, 0);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new Size(193, 21);
			titleLabel.Style = LabelStyle.LabelTitle1;
			titleLabel.TabIndex = 6;
			titleLabel.Text = "Abgeleitete Stile verwalten";
			// 
			// _ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right
			// 
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right.BackColor = Color.White;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right.Location = new Point(1032, 0);
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right.Name = "_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right";
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right.Size = new Size(0, 540);
			// 
			// _ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left
			// 
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left.BackColor = Color.White;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left.Location = new Point(0, 0);
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left.Name = "_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left";
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left.Size = new Size(0, 540);
			// 
			// _ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom
			// 
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom.BackColor = Color.White;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom.Location = new Point(0, 540);
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom.Name = "_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom";
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom.Size = new Size(1032, 0);
			// 
			// _ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top
			// 
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top.BackColor = SystemColors.Control;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top.Name = "_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top";
			_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top.Size = new Size(1032, 0);
			// 
			// waitStatusLabel
			// 
			waitStatusLabel.BackColor = Color.Transparent;
			waitStatusLabel.Location = new Point(270, 267);
			waitStatusLabel.Name = "waitStatusLabel";
			waitStatusLabel.Size = new Size(491, 28);
			waitStatusLabel.TabIndex = 72;
			waitStatusLabel.Text = "Please wait…";
			waitStatusLabel.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// waitPictureBox
			// 
			waitPictureBox.Image = (Image)Properties.Resources.waitPictureBox;
			waitPictureBox.Location = new Point(505, 245);
			waitPictureBox.Name = "waitPictureBox";
			waitPictureBox.Size = new Size(16, 16);
			waitPictureBox.TabIndex = 71;
			waitPictureBox.TabStop = false;
			// 
			// ManageDerivedCitationStylesDialog
			// 
			ClientSize = new Size(1032, 540);
			Controls.Add(waitStatusLabel);
			Controls.Add(waitPictureBox);
			Controls.Add(paddingPanel);
			Controls.Add(_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Left);
			Controls.Add(_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Right);
			Controls.Add(_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Bottom);
			Controls.Add(_ManageDerivedCitationStylesDialog_Toolbars_Dock_Area_Top);
			DoubleBuffered = true;
			Icon = Properties.Resources.QuoteBubble2;
			KeyPreview = true;
			MinimumSize = new Size(700, 500);
			Name = "ManageDerivedCitationStylesDialog";
			StartPosition = FormStartPosition.Manual;
			Text = "ManageDerivedCitationStylesDialog";
			FormClosing += ManageDerivedCitationStylesDialog_FormClosing;
			paddingPanel.ResumeLayout(false);
			contentPanel.ResumeLayout(false);
			contentPanel.PerformLayout();
			gridPanel.ResumeLayout(false);
			((ISupportInitialize)(mainGrid)).EndInit();
			((ISupportInitialize)(toolbarsManagerGrid)).EndInit();
			((ISupportInitialize)(waitPictureBox)).EndInit();
			ResumeLayout(false);
		}
	}
}
