using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.ComponentModel;
using ProgressBarStyle = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle;
using Environment = ZenlaNia.Environment;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using OptionSet = Infragistics.Win.UltraWinToolbars.OptionSet;
using Appearance = Infragistics.Win.Appearance;

namespace ZenlaNia.Citavi.Shell
{
	public class ImportForm : ProjectShellForm, IUIElementDrawFilter, IUIElementCreationFilter, IFormatProvider, ICustomFormatter
	{
		#region Properties

		private ImportSessionCollection _importSessions = new ImportSessionCollection();
		private List<ImportSession> _pendingImportSessions = new List<ImportSession>();
		private int _maxRunningImportSessionsCount = 10;
		private int _runningImportSessionsCount = 0;
		private object _startNextPendingImportSession = new object();
		private ReferenceImportDisplayCollection _displayCollection;
		private Appearance _importDuplicateAppearance;
		private Appearance _projectDuplicateAppearance;
		private NotificationCollection<Reference> _importedReferences;

		private System.ComponentModel.IContainer components = null;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _paddingPanel_Toolbars_Dock_Area_Bottom;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button acceptedButton;
		private ZenlaNia.Controls.UltraGrid importSessionUltraGrid;
		private System.Windows.Forms.SplitContainer mainSplitContainer;
		private System.Windows.Forms.Panel paddingPanel;
		private CitaviHelpBox helpBox;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.Button newImportButton;
		private System.Windows.Forms.BindingSource gridBindingSource;
		private ZenlaNia.Controls.UltraGrid mainReferenceGrid;
		private ZenlaNia.Controls.CheckBox removeProjectDuplicatesCheckBox;

		internal BackOffice.TransformerType LastDataExchangeType { get; set; }

		/// <summary>
		/// Singeltons for performance reasons (this is the only place we need them)
		/// </summary>
		internal static ReferenceDuplicateComparer ImportReferencesDuplicateComparer { get; private set; }

		/// <summary>
		/// Singeltons for performance reasons (this is the only place we need them)
		/// </summary>
		internal static ReferenceDuplicateComparer ProjectReferencesDuplicateComparer { get; private set; }

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		private bool Working
		{
			get
			{
				foreach ( var importSession in _importSessions )
					if ( importSession.IsWorking )
						return true;

				return false;
			}
		}

		#endregion //Properties

		#region Constructors

		public ImportForm( ProjectShell projectShell ) : base( projectShell )
		{
			InitializeComponent();
		}

		#endregion //Constructors

		#region Methods

		protected override void OnLoad( EventArgs e )
		{
			if ( Environment.DesignTime )
			{
				base.OnLoad( e );
				return;
			}

			mainSplitContainer.Cursor = KnownCursors.HSplit;
			mainSplitContainer.Panel1.Cursor = Cursors.Default;
			mainSplitContainer.Panel2.Cursor = Cursors.Default;

			paddingPanel.BeginUpdate();
			helpBox.ShowHelp( HelpContext.ImportForm );
			mainReferenceGrid.CreationFilter = new TreeViewCreationFilter();
			_importedReferences = new NotificationCollection<Reference>( false, true, false, false );
			_displayCollection = new ReferenceImportDisplayCollection( mainReferenceGrid, _importedReferences );
			gridBindingSource.DataSource = _displayCollection;

			titleLabel.Location = new Point( Control2.ScaleX( 36 ), titleLabel.Location.Y );
			InitializeImportSessionGrid();

			paddingPanel.EndUpdate();

			_importDuplicateAppearance = new Appearance
			{
				BackColor = KnownColors.MarkupDuplicates
			};

			_projectDuplicateAppearance = new Appearance
			{
				BackColor = KnownColors.DarkRed
			};

			ProjectReferencesDuplicateComparer = new ReferenceDuplicateComparer( Project.References );
			ImportReferencesDuplicateComparer = new ReferenceDuplicateComparer();
			removeProjectDuplicatesCheckBox.Checked = Program.Engine.Settings.DataExchange.RemoveProjectDuplictes;

			mainSplitContainer.Panel1MinSize = Control2.ScaleY(mainSplitContainer.Panel1MinSize);
			base.OnLoad( e );
		}

		/// <summary>
		/// Starts the import process: Adds all references to import session collection and starts the import for each selected import session.		
		/// </summary>
		private async Task Accept()
		{
			Program.Engine.Settings.DataExchange.RemoveProjectDuplictes = removeProjectDuplicatesCheckBox.Checked;
			var checkedReferences = GetCheckedReferences();

			// ask if we should keep the keywords
			var hasKeywords = _importedReferences.Any( reference => reference.Keywords.Any() );
			var hasLocations = _importedReferences.Any( reference => reference.Locations.Any( location => location.LocationType == LocationType.ElectronicAddress ) );

			var removeKeywords = false;
			var removeLocations = false;

			IList<Reference> acceptedReferences;

			// hide the form when all references are project duplicates
			if ( removeProjectDuplicatesCheckBox.Visible && removeProjectDuplicatesCheckBox.Checked )
			{
				var duplicates = mainReferenceGrid.Rows.GetSourceItems<ReferenceImportDisplayItem>()
					.FindAll( item => item.ProjectDuplicates.Any() );

				if ( duplicates.Count == mainReferenceGrid.Rows.Count )
				{
					Hide();
					DialogResult = DialogResult.OK;

					return;
				}
			}

			// when keywords or locations are found OR when selected references are not empty and not all references are selected: display the accept dialog
			if ( hasKeywords || hasLocations || ( checkedReferences.Any() && checkedReferences.Count != _displayCollection.Count ) )
				using ( var acceptImportDialog = new AcceptImportDialog( this, hasKeywords, hasLocations ) )
				{
					if ( acceptImportDialog.ShowDialog( this ) != DialogResult.OK )
						return;

					acceptedReferences = acceptImportDialog.References;
					removeKeywords = acceptImportDialog.RemoveKeywords;
					removeLocations = acceptImportDialog.RemoveLocations;

					if ( removeKeywords )
					{
						foreach ( var reference in acceptedReferences )
							reference.Keywords.Clear();
					}

					if ( removeLocations )
					{
						foreach ( var reference in acceptedReferences )
							reference.Locations.RemoveAll( location => location.LocationType == LocationType.ElectronicAddress );
					}
				}
			else
				acceptedReferences = _importedReferences;

			if ( removeProjectDuplicatesCheckBox.Visible && removeProjectDuplicatesCheckBox.Checked )
			{
				var duplicates = mainReferenceGrid.Rows.GetSourceItems<ReferenceImportDisplayItem>()
					.FindAll( item => item.ProjectDuplicates.Any() );

				foreach ( var duplicate in duplicates )
					acceptedReferences.Remove( duplicate.Reference );
			}

			// hide the form when there is no reference left
			if ( acceptedReferences.Any() == false )
			{
				Hide();
				DialogResult = DialogResult.OK;

				return;
			}

			// add categories, keywords, thoughts and groups of the affected sessions to the project
			var sessions = _importSessions.Where( importSession => importSession.References.Any( reference => acceptedReferences.Contains( reference ) ) ).Distinct();

			foreach ( var session in sessions )
			{

				if ( session.ProjectCategories.Any() )
					Project.Categories.AddRange( session.ProjectCategories );

				if ( removeKeywords == false && session.ProjectKeywords.Any() )
					Project.Keywords.AddRange( session.ProjectKeywords );

				if ( session.ProjectThoughts.Any() )
					Project.Thoughts.AddRange( session.ProjectThoughts );

				if ( session.ProjectGroups.Any() )
					Project.Groups.AddRange( session.ProjectGroups );
			}

			IEnumerable<Reference> resultingReferences;
			try
			{
				Cursor = Cursors.WaitCursor;
				try
				{
					// suppress background task updates
					CitaviEngine.BackgroundTasks.SuspendNotification = true;
					Project.References.SuspendNotification();

					// clone the entities in background
					Func<IEnumerable<Reference>> cloneFunc = () => acceptedReferences.CloneCollection( Project );
					resultingReferences = await GenericProgressDialog.RunFunc( this, cloneFunc );

					Project.References.AddRange( resultingReferences );
				}
				finally
				{
					// enable background task updates again
					CitaviEngine.BackgroundTasks.SuspendNotification = false;
					ProjectShell.PrimaryMainForm.UpdateBackgroundTasksStatusIcons();
					Project.References.ResumeNotification();
				}

				// apply import group
				if ( resultingReferences.Any() )
				{
					var importGroup = CreateImportGroup( resultingReferences );
					if ( importGroup != null )
						Project.ImportGroups.Add( importGroup );
				}

				try
				{
					Project.References.SuspendNotification();

					// Apply BibTeXKey if configured
					if ( Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled )
					{
						var bibTeXKeyReferences = Project.Engine.Settings.BibTeXCitationKey.OverrideImportedBibTeXKeys
							? resultingReferences
							: resultingReferences.Where( reference => string.IsNullOrEmpty( reference.BibTeXKey ) );

						foreach ( var reference in bibTeXKeyReferences )
							reference.GenerateBibTeXKey( false );
					}

					//  Apply CitationKey if configured
					if ( Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled )
					{
						var citationKeyReferences = Project.Engine.Settings.BibTeXCitationKey.OverrideImportedCitationKeys
							? resultingReferences
							: resultingReferences.Where( reference => string.IsNullOrEmpty( reference.CitationKey ) );

						foreach ( var reference in citationKeyReferences )
							reference.GenerateCitationKey( false );
					}
				}
				finally
				{
					Project.References.ResumeNotification( false );
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}

			// prepare Form and go
			Hide();

			// select reference or show filtered list in reference editor
			if ( resultingReferences.Count() == 1 )
				ProjectShell.PrimaryMainForm.ActiveReference = resultingReferences.First();
			else
			{
				var filter = new ReferenceFilter( resultingReferences, ReferenceFilterTypeInternal.LastImport );
				ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy( new List<ReferenceFilter> { filter } );
			}

			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Adds a filter base (file or online) to the dialog
		/// </summary>
		private void AddImportSession( ImportSession importSession )
		{
			// Display query
			importSession.DisplayQuery = importSession.DataExchangeProperty.ToString();

			// Add worker
			Observe( importSession, true );
			_importSessions.Add( importSession );

			if ( _importSessions.Count < 6 )
				mainSplitContainer.IsSplitterFixed = true;
			else
				mainSplitContainer.IsSplitterFixed = false;

			// Start worker
			if ( _runningImportSessionsCount < _maxRunningImportSessionsCount )
			{
				_runningImportSessionsCount++;
				importSession.Worker.RunWorkerAsync();
			}
			else
				_pendingImportSessions.Add( importSession );

			// Items
			if ( importSession.DataExchangeProperty is OnlineImportDataExchangeProperty )
			{
				newImportButton.Text = ControlTexts.ImportForm_newImportButton_Online;
				LastDataExchangeType = BackOffice.TransformerType.OnlineImport;
			}
			else
			{
				newImportButton.Text = ControlTexts.ImportForm_newImportButton_File;
				LastDataExchangeType = BackOffice.TransformerType.FileImport;
			}

			if ( _importSessions.Any( item => item.DataExchangeProperty is OnlineImportDataExchangeProperty && ( (OnlineImportDataExchangeProperty)item.DataExchangeProperty ).BibliographyEntry != null ) )
				newImportButton.Visible = false;
			else
				newImportButton.Visible = true;
		}

		/// <summary>
		/// Adds the imported references to main grid
		/// </summary>
		private void AddReferences( IList<Reference> references )
		{
			_importedReferences.AddRange( references );

			if ( removeProjectDuplicatesCheckBox.Visible )
				return;

			removeProjectDuplicatesCheckBox.Visible = mainReferenceGrid.Rows.GetSourceItems<ReferenceImportDisplayItem>()
				.Exists( item => item.ProjectDuplicates.Count > 0 );
		}

		/// <summary>
		/// Changes the color scheme.
		/// </summary>
		protected override void ChangeColorScheme( ColorScheme colorScheme )
		{
			mainReferenceGrid.ChangeColorScheme( colorScheme );
			mainReferenceGrid.DisplayLayout.Override.HeaderAppearance.BackColor = colorScheme.Dark;
			mainReferenceGrid.DisplayLayout.DefaultSelectedBackColor = colorScheme.Middle;

			base.ChangeColorScheme( colorScheme );
		}

		private ImportGroup CreateImportGroup( IEnumerable<Reference> references )
		{
			ImportGroup importGroup = null;

			var importSession = _importSessions.LastOrDefault();
			if ( importSession == null )
				return importGroup;

			// Acrobat
			if ( importSession is AdobeAcrobatFileImport )
			{
				var dataExchangeProperty = importSession.DataExchangeProperty as FileImportDataExchangeProperty;
				if ( dataExchangeProperty != null )
					importGroup = new ImportGroup( Project, ImportGroupType.AdobeAcrobatFileImport );
			}
			else
			{
				// OnlineSearch
				var onlineImport = importSession.DataExchangeProperty as OnlineImportDataExchangeProperty;
				if ( onlineImport != null )
				{
					importGroup = new ImportGroup( Project, ImportGroupType.OnlineSearch )
					{
						Notes = Newtonsoft.Json.JsonConvert.SerializeObject( onlineImport, ShellJsonConfig.Entities )
					};
				}
				else
				{
					var fileImport = importSession.DataExchangeProperty as FileImportDataExchangeProperty;
					if ( fileImport != null )
					{
						importGroup = new ImportGroup( Project, ImportGroupType.FileImport )
						{
							Notes = fileImport.FileName
						};
					}
				}
			}

			if ( importGroup != null && references != null && references.Any() )
				importGroup.References.AddRange( references );

			return importGroup;
		}

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				try
				{
					if ( Working )
					{
						// make sure to abort all pending imports
						foreach ( var importSession in _importSessions )
						{
							Observe( importSession, false );

							if ( importSession.IsWorking )
								importSession.Abort();

							importSession.Dispose();
						}
					}
					else
					{
						foreach ( var importSession in _importSessions )
							importSession.Dispose();
					}
				}
				catch ( Exception ex )
				{
					Telemetry.TrackException( ex );
				}

				if ( components != null )
					components.Dispose();

				ProjectReferencesDuplicateComparer = null;
				ImportReferencesDuplicateComparer = null;
			}

			base.Dispose( disposing );
		}

		internal List<Reference> GetCheckedReferences()
		{
			return _displayCollection
				.Where( item => item.Checked )
				.Select( item => item.Reference ).ToList();
		}

		internal List<Reference> GetImportedReferences()
		{
			return _importedReferences.ToList();
		}

		private void InitializeImportSessionGrid()
		{
			importSessionUltraGrid.DataSource = _importSessions;
			importSessionUltraGrid.DrawFilter = this;
			importSessionUltraGrid.CreationFilter = this;

			mainSplitContainer.Panel1.MouseMove += Panel1_MouseMove;
		}

		/// <exclude />
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls( this,
							titleLabel,
							acceptedButton,
							removeProjectDuplicatesCheckBox );
			newImportButton.Text = ControlTexts.ImportForm_newImportButton_Online;

			// localize toolbars
			toolbarsManager.Tools["SaveOnlineDataExchangeProperty"].SharedProps.Caption = Resources.Tools.OnlineSearchDialogEx_SaveSearchTerm;

			cancelledButton.Text = ControlTexts.ImportForm_cancelledButton;

			// localize grid
			foreach ( var column in mainReferenceGrid.DisplayLayout.Bands[0].Columns )
				switch ( column.Key )
				{
					case "AuthorsOrEditors":
						column.Header.Caption = Entities.Reference_AuthorsOrEditors;
						break;
					case "Checked":
						column.Header.Caption = string.Empty;
						break;
					case "DuplicateInfo":
						column.Header.Caption = Resources.Strings.DuplicateInfo;
						break;
					case "Title":
						column.Header.Caption = Entities.Reference_Title;
						break;
					case "Year":
						column.Header.Caption = Entities.Reference_Year;
						break;
				}

			base.Localize();
		}

		/// <exclude />
		protected override void LocalizeToolbars()
		{
			base.LocalizeToolbars();
		}

		private void Observe( ImportSession importSession, bool start )
		{
			try
			{
				if ( importSession == null )
					return;

				if ( start == false )
				{
					if ( importSession.References != null )
						importSession.References.CollectionChanged -= filterBaseReferences_CollectionChanged;

					if ( importSession.Worker == null )
						return;

					importSession.Worker.ProgressChanged -= FilterBase_ProgressChanged;
					importSession.Worker = null;
				}
				else
				{
					importSession.References.CollectionChanged += filterBaseReferences_CollectionChanged;
					importSession.Worker = new BackgroundWorker();
					importSession.Worker.WorkerSupportsCancellation = true;
					importSession.Worker.WorkerReportsProgress = true;
					importSession.Worker.ProgressChanged += FilterBase_ProgressChanged;
				}
			}
			catch ( Exception ex )
			{
				Telemetry.TrackException( ex, SeverityLevel.Error );
			}
		}

		private void Reset()
		{
			_importSessions.Clear();
			_importedReferences.Clear();
			removeProjectDuplicatesCheckBox.Visible = false;
			ImportReferencesDuplicateComparer = new ReferenceDuplicateComparer();
		}

		private void RemoveReferences( IList<Reference> references )
		{
			_importedReferences.RemoveRange( references );
		}

		/// <summary>
		/// Starts the import process.
		/// </summary>
		internal void StartImport( DataExchangeProperty dataExchangeProperty )
		{
			// start loading 
			Refresh();

			// Create worker for Import
			using ( var importWorker = new BackgroundWorker() )
			{
				importWorker.WorkerReportsProgress = true;
				importWorker.DoWork += importSessionGUIWorker_DoWork;
				importWorker.ProgressChanged += importSessionGUIWorker_ProgressChanged;

				importWorker.RunWorkerAsync( dataExchangeProperty );
			}

			if ( _importSessions.Count > 0 )
			{
				foreach ( var row in importSessionUltraGrid.Rows )
				{
					row.CollapseAll();
				}
			}
		}

		/// <summary>
		/// Starts the import process.
		/// </summary>
		internal void StartImport( List<DataExchangeProperty> dataExchangeProperties )
		{
			// start loading 
			Refresh();

			dataExchangeProperties.Sort();

			foreach ( var dataExchangeProperty in dataExchangeProperties )
			{

				// Create worker for Import
				using ( var importWorker = new BackgroundWorker() )
				{
					importWorker.WorkerReportsProgress = true;
					importWorker.DoWork += importSessionGUIWorker_DoWork;
					importWorker.ProgressChanged += importSessionGUIWorker_ProgressChanged;

					importWorker.RunWorkerAsync( dataExchangeProperty );
				}
			}

			if ( _importSessions.Count > 0 )
			{
				foreach ( var row in importSessionUltraGrid.Rows )
				{
					row.CollapseAll();
				}
			}
		}

		private void StartNextPendingImportSession()
		{
			lock ( _startNextPendingImportSession )
			{
				if ( _pendingImportSessions.Count > 0 )
				{
					var importSession = _pendingImportSessions[0];
					_pendingImportSessions.RemoveAt( 0 );
					importSession.Worker.RunWorkerAsync();
					_runningImportSessionsCount++;
				}
			}
		}

		/// <summary>
		/// Updates the reference list and buttons
		/// </summary>
		private void UpdateImportState()
		{
			if ( Working == false )
			{
				acceptedButton.Enabled = _importedReferences.Any();

				mainReferenceGrid.Focus();
				mainReferenceGrid.Enabled = true;
			}
			else
			{
				acceptedButton.Enabled = false;
				mainReferenceGrid.Enabled = false;
			}
		}

		/// <summary>
		/// Updates the onlinequery list.
		/// </summary>
		private void UpdateOnlineQueryList()
		{
			var tool = toolbarsManager.Tools["SavedOnlineSearchTermList"] as ListTool;
			tool.ListToolItems.Clear();

			if ( Program.Engine.Settings.DataExchange.SavedDataExchangeProperties.Any( item => item is OnlineImportDataExchangeProperty ) == false )
			{
				var noItem = tool.ListToolItems.Add( "empty", Resources.Tools.NoSavedOnlineSearchTerms.ToToolbarString() );
				noItem.Enabled = false;
			}
			else
			{
				foreach ( var savedProperty in Program.Engine.Settings.DataExchange.SavedDataExchangeProperties.FindAll( item => item is OnlineImportDataExchangeProperty ) )
				{
					var listToolItem = tool.ListToolItems.Add( savedProperty.Id.ToString(), savedProperty.Name.ToToolbarString() );
					listToolItem.Tag = savedProperty;
					listToolItem.Enabled = true;
				}
			}
		}

		/// <exclude />
		protected override void UpdateGui()
		{
			try
			{
				helpBox.Enabled = ( !Working );
				newImportButton.Enabled = ( !Working );
				acceptedButton.Enabled = ( !Working && _importedReferences.Count > 0 );
				removeProjectDuplicatesCheckBox.Enabled = acceptedButton.Enabled;

				if ( Working )
					cancelledButton.Text = ControlTexts.ImportForm_cancelledButton;
				else
					cancelledButton.Text = ControlTexts.CloseButton;
			}
			catch ( Exception e )
			{
				Telemetry.TrackException( e, SeverityLevel.Error );
			}

			base.UpdateGui();
		}

		/// <exclude />
		protected override void UpdateToolbars()
		{
			toolbarsManager.Tools["Delete"].SharedProps.Enabled = !Working && mainReferenceGrid.Selected.Rows.Count > 0 && mainReferenceGrid.Selected.Rows[0].Band.Key.Equals( "ReferenceImportDisplayItem", StringComparison.Ordinal );
			toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = !Working;
			toolbarsManager.Tools["CollapseAll"].SharedProps.Enabled = !Working && _importedReferences.Any();
			toolbarsManager.Tools["ExpandAll"].SharedProps.Enabled = !Working && _importedReferences.Any();

			toolbarsManager.Tools["CollapseAllImportSessions"].SharedProps.Enabled = _importSessions.Count > 0;
			toolbarsManager.Tools["ExpandAllImportSessions"].SharedProps.Enabled = _importSessions.Count > 0;
			toolbarsManager.Tools["SaveOnlineDataExchangeProperty"].SharedProps.Enabled = !Working && _importSessions.Count > 0 && _importSessions.All( i => i.DataExchangeProperty is OnlineImportDataExchangeProperty );

			base.UpdateToolbars();
		}

		#endregion //Methods

		#region Event Handling

		/// <exclude />
		protected override void PerformCommand( string key, ToolBase tool, ListToolItem listToolItem, object tag )
		{
			try
			{
				switch ( key )
				{
					case "CollapseAll":
						mainReferenceGrid.Rows.CollapseAll( true );
						break;

					case "CollapseAllImportSessions":
						foreach ( var row in importSessionUltraGrid.Rows )
							row.CollapseAll();
						break;

					case "Delete":
						if ( mainReferenceGrid.Selected.Rows.Count == 0 || mainReferenceGrid.Selected.Rows[0].Band.Key.Equals( "ReferenceImportDisplayItem", StringComparison.Ordinal ) == false )
							return;

						var referencesToBeRemoved = mainReferenceGrid.Selected.Rows.GetSourceItems<Reference, ReferenceImportDisplayItem>();
						_importedReferences.RemoveRange( referencesToBeRemoved );
						UpdateImportState();
						break;

					case "ExpandAll":
						mainReferenceGrid.Rows.ExpandAll( true );
						break;

					case "ExpandAllImportSessions":
						foreach ( var row in importSessionUltraGrid.Rows )
							row.ExpandAll();
						break;

					case "SelectAll":
						mainReferenceGrid.Selected.Rows.AddRange( mainReferenceGrid.Rows.All );
						break;

					case "SaveOnlineDataExchangeProperty":
						OnlineImportDataExchangeProperty dataExchangeProperty = null;

						ImportSession importSession = null;
						if ( _importSessions.Count > 0 )
						{
							try
							{
								importSession = _importSessions.LastOrDefault( i => i.DataExchangeProperty is OnlineImportDataExchangeProperty );
								if ( importSession == null )
									return;

								dataExchangeProperty = importSession.DataExchangeProperty as OnlineImportDataExchangeProperty;
								if ( dataExchangeProperty == null )
								{
									return;
								}
							}
							catch ( Exception ex )
							{
								Telemetry.TrackException( ex, SeverityLevel.Error );
								return;
							}
						}

						if ( _importSessions.Count > 1 )
						{
							// multiple imports found; WARN!
							if ( MessageBox.Show( this, string.Format( Resources.Strings.ImportForm_SaveOnlineDataExchangePropertyQuestion, dataExchangeProperty.ToString( false ) ), ProductName, MessageBoxButtons.YesNo ) != DialogResult.Yes )
							{
								return;
							}
						}

						// save input
						DialogResult dresult;
						using ( var inputBox = new InputBox( this ) )
						{
							inputBox.Title = Resources.Strings.SaveOnlineQuery;

							// override existing?
							var overrideQueryItem = Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.FirstOrDefault( item => item.Id == dataExchangeProperty.Id );
							if ( overrideQueryItem != null )
							{
								inputBox.Input = overrideQueryItem.Name;
							}

							dresult = inputBox.ShowDialog( this, inputText =>
							{
								if ( Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.Any( item => item.Id != dataExchangeProperty.Id && item.Name.Equals( inputText, StringComparison.OrdinalIgnoreCase ) ) )
								{
									// EXISTING NAME
									var message = string.Format( Resources.Strings.DataExchangeProperty_Overwrite_OnlineImport, inputText );
									if ( MessageBox.Show( this, message, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2 ) != DialogResult.Yes )
									{
										return false;
									}

									Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.RemoveAll( item => item.Name.Equals( inputText, StringComparison.OrdinalIgnoreCase ) );
								}

								dataExchangeProperty.Name = inputText;
								if ( dataExchangeProperty.Id == Guid.Empty )
									dataExchangeProperty.Id = Guid.NewGuid();

								return true;
							}
							);
						}

						if ( dresult == DialogResult.OK )
						{
							dataExchangeProperty.ProjectName = Project.Name;
							Program.Engine.Settings.DataExchange.SavedDataExchangeProperties.Add( dataExchangeProperty );
						}
						break;

					default:
						HandlePerformCommandException( null, key, tool, listToolItem );
						break;
				}

				base.PerformCommand( key, tool, listToolItem, tag );
			}
			catch ( Exception ex )
			{
				HandlePerformCommandException( ex, key, tool, listToolItem );
			}
		}

		private async void acceptedButton_Click( object sender, EventArgs e )
		{
			await Accept();
			if ( DialogResult == DialogResult.OK )
				Close();
		}

		private void cancelledButton_Click( object sender, EventArgs e )
		{
			try
			{
				if ( _importSessions != null && _importSessions.Any( item => item.IsWorking ) )
				{
					foreach ( var importSession in _importSessions )
						importSession.Abort();

					return;
				}

				Close();
			}
			catch ( Exception ex )
			{
				Telemetry.TrackException( ex );
			}
		}

		private void FilterBase_ProgressChanged( object sender, ProgressChangedEventArgs e )
		{
			try
			{
				if ( IsDisposed || Disposing )
					return;

				var progressEventArgs = (ProgressEventArgs)e.UserState;
				var changedSession = progressEventArgs.Sender as ImportSession;

				// Get row
				UltraGridRow row = null;
				foreach ( var topRow in importSessionUltraGrid.Rows )
				{
					foreach ( UltraGridChildBand childBand in topRow.ChildBands )
					{
						foreach ( var childRow in childBand.Rows )
						{
							if ( childRow.ListObject == changedSession )
							{
								row = childRow;
								break;
							}
						}

						if ( row != null )
							break;
					}

					if ( row != null )
						break;
				}

				if ( row == null )
					return;

				if ( progressEventArgs.Status == ProgressStatus.CollectingData )
				{
					if ( progressEventArgs.Details.Maximum == -1 )
					{
						( (UltraProgressBar)row.Cells[1].EditorComponent ).Text = "[Value]";
						( (UltraProgressBar)row.Cells[1].EditorComponent ).Style = ProgressBarStyle.Continuous;
					}
					else
					{
						( (UltraProgressBar)row.Cells[1].EditorComponent ).Text = "[Value] / [Maximum]";
						( (UltraProgressBar)row.Cells[1].EditorComponent ).Maximum = progressEventArgs.Details.Maximum;
					}

					UpdateImportState();
				}
				else if ( progressEventArgs.Status == ProgressStatus.End ||
						 progressEventArgs.Status == ProgressStatus.Cancel ||
						 progressEventArgs.Status == ProgressStatus.NoReferencesFound )
				{
					if ( progressEventArgs.Details != null && progressEventArgs.Details.Caption != null )
					{
						if ( ( (UltraProgressBar)row.Cells[1].EditorComponent ).Text != "[Value] / [Maximum]" )
							( (UltraProgressBar)row.Cells[1].EditorComponent ).Text = "[Value] / [Maximum]";
						( (UltraProgressBar)row.Cells[1].EditorComponent ).Maximum = changedSession.ProgressCount;
						( (UltraProgressBar)row.Cells[1].EditorComponent ).Text = progressEventArgs.Details.Caption;
					}
					else
					{
						if ( ( (UltraProgressBar)row.Cells[1].EditorComponent ).Text != "[Value] / [Maximum]" )
							( (UltraProgressBar)row.Cells[1].EditorComponent ).Text = "[Value] / [Maximum]";
						( (UltraProgressBar)row.Cells[1].EditorComponent ).Maximum = changedSession.References.Count;
						changedSession.ProgressCount = changedSession.References.Count;
						row.ParentCollection.Refresh( RefreshRow.FireInitializeRow );
						row.Refresh();
					}

					row.Cells[3].Activation = Activation.NoEdit;
					_runningImportSessionsCount--;
					changedSession.IsWorking = false;
					UpdateImportState();
					Observe( changedSession, false );
					StartNextPendingImportSession();

					ReportFileImportFailure( changedSession );
				}

				row.Cells[1].Refresh();
			}
			catch ( Exception ex )
			{
				Telemetry.TrackException( ex );
			}
		}

		private void ReportFileImportFailure( ImportSession importSession )
		{
			if ( importSession == null || importSession.Exception == null )
				return;

			if ( importSession.References.Any() )
				return;

			if ( importSession.DataExchangeProperty == null || importSession.DataExchangeProperty.TransformerType != BackOffice.TransformerType.FileImport )
				return;

			MessageBox.Show( this, Strings.ImportSourceStatusCaption_NotSuccess + System.Environment.NewLine + System.Environment.NewLine + importSession.Exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		private void filterBaseReferences_CollectionChanged( object sender, CollectionChangedEventArgs<Reference> e )
		{
			if ( Disposing || IsDisposed )
				return;

			if ( e.HasRecords == false )
				return;

			try
			{
				// Check if source is modified, if true set back
				switch ( e.ChangeType )
				{
					case CollectionChangeType.Add:
						if ( e.HasRecords == false )
							return;

						// Modifying a grid design inside the dataevent is cause of several issues in .Net 4.0. Invoke the action.
						var addedReferences = e.Records.Select( record => record.Item ).ToList();
						Invoke( new Action<IList<Reference>>( AddReferences ), addedReferences );
						break;

					case CollectionChangeType.Remove:
						if ( e.HasRecords == false )
							return;

						// Modifying a grid design inside the dataevent is cause of several issues in .Net 4.0. Invoke the action.
						var removedReferences = e.Records.Select( record => record.Item ).ToList();
						Invoke( new Action<IList<Reference>>( RemoveReferences ), removedReferences );
						break;

				}
			}
			catch ( Exception ex )
			{
				Telemetry.TrackException( ex );
			}
		}

		private void importSessionGUIWorker_ProgressChanged( object sender, ProgressChangedEventArgs e )
		{
			AddImportSession( e.UserState as ImportSession );
		}

		private void importSessionGUIWorker_DoWork( object sender, DoWorkEventArgs e )
		{
			var dataExchangeProperty = e.Argument as DataExchangeProperty;

			// Legacy values check
			if ( dataExchangeProperty.BibliographyEntry == null && dataExchangeProperty.TransformerIdList.Count == 0 && dataExchangeProperty.Transformer != null )
				dataExchangeProperty.TransformerIdList.Add( dataExchangeProperty.Transformer.Id );

			if ( dataExchangeProperty.BibliographyEntry == null && dataExchangeProperty.TransformerIdList.Count == 0 && dataExchangeProperty.TransformerId != Guid.Empty )
				dataExchangeProperty.TransformerIdList.Add( dataExchangeProperty.TransformerId );


			foreach ( var transformerId in dataExchangeProperty.TransformerIdList )
			{
				Transformer transformer = null;
				ImportSession importSession = null;

				if ( transformerId == AdobeAcrobatFileImport.Id )
				{
					importSession = new AdobeAcrobatFileImport( (FileImportDataExchangeProperty)dataExchangeProperty, Program.Engine.TransformerManager, Project );
				}
				else if ( transformerId == EndNoteImport.Id || transformerId == Transformer.EndNoteXmlTransformerId || transformerId == Transformer.Bookends )
				{
					importSession = new EndNoteImport( dataExchangeProperty );
				}
				else if ( transformerId == ZoteroImport.Id )
				{
					importSession = new ZoteroImport( dataExchangeProperty );
				}
				else if ( transformerId == MendeleyImport.Id )
				{
					importSession = new MendeleyImport( dataExchangeProperty );
				}
				else
				{
					// Create Importer
					if ( dataExchangeProperty.Transformer != null && dataExchangeProperty.TransformerIdList.Count == 1 )
					{
						transformer = dataExchangeProperty.Transformer;
					}
					else
					{
						transformer = Program.Engine.TransformerManager.GetById( transformerId );
					}

					if ( transformer != null )
					{
						var fetcher = new FetcherFactory().Create( transformer, dataExchangeProperty.Clone(), Program.Engine );
						importSession = new Importer( fetcher, Project );
					}
				}

				if ( importSession != null )
					( (BackgroundWorker)sender ).ReportProgressSafe( 0, importSession );
			}

			if ( dataExchangeProperty.TransformerIdList.Any() == false || dataExchangeProperty.BibliographyEntry != null )
			{
				var importSession = new Importer( dataExchangeProperty.Clone(), Program.Engine.TransformerManager, Program.Engine );
				( (BackgroundWorker)sender ).ReportProgressSafe( 0, importSession );
			}
		}

		private void importSessionUltraGrid_ClickCellButton( object sender, CellEventArgs e )
		{
			var importSession = e.Cell.Row.ListObject as ImportSession;
			importSession.Abort();
			e.Cell.Activation = Activation.NoEdit;
		}

		private void importSessionUltraGrid_MouseClick( object sender, MouseEventArgs e )
		{
			if ( mainReferenceGrid.Enabled == false )
				return;

			if ( e.Button == MouseButtons.Right )
			{
				mainReferenceGrid.Selected.Rows.Clear();
			}
			else
			{
				try
				{
					var element = importSessionUltraGrid.DisplayLayout.UIElement.ElementFromPoint( e.Location );

					if ( Cursor != KnownCursors.Hand )
						return;

					// exclude group by row expander button
					if ( element is GroupByRowExpansionIndicatorUIElement )
						return;

					var cell = element.GetContext( typeof( UltraGridCell ) ) as UltraGridCell;
					var row = element.GetContext( typeof( UltraGridRow ) ) as UltraGridRow; // Row is null when clicking on the "-1"-part 

					if ( ( cell != null && cell.Column.Index == 0 ) || row != null )
					{
						// get the import session row
						UltraGridRow importSessionRow = cell == null ? row : cell.Row;
						// get the import session

						var referencesToBeSelected = new List<Reference>();
						if ( importSessionRow.IsGroupByRow )
						{
							foreach ( UltraGridRow referenceRow in ( (UltraGridGroupByRow)importSessionRow ).Rows )
							{
								var importSessionRow2 = referenceRow.GetSourceItem<ImportSession>();
								if ( importSessionRow2 != null )
									referencesToBeSelected.AddRange( importSessionRow2.References );
							}
						}
						else
						{
							var importSessionRow2 = importSessionRow.GetSourceItem<ImportSession>();
							if ( importSessionRow2 != null )
								referencesToBeSelected.AddRange( importSessionRow2.References );
						}

						var isUpdating = mainReferenceGrid.IsUpdating;
						try
						{
							if ( !isUpdating )
								mainReferenceGrid.BeginUpdate();

							// select the references
							mainReferenceGrid.Selected.Rows.Clear();

							var mainReferenceRows = new List<UltraGridRow>();
							foreach ( var reference in referencesToBeSelected )
							{
								var rowForSelection = mainReferenceGrid.Rows.GetRowWithListObject<Reference, ReferenceImportDisplayItem>( reference );
								if ( rowForSelection != null )
									mainReferenceRows.Add( rowForSelection );
							}

							mainReferenceGrid.Selected.Rows.AddRange( mainReferenceRows.ToArray() );
						}
						finally
						{
							if ( !isUpdating )
								mainReferenceGrid.EndUpdate();
						}
					}
				}
				catch ( Exception ex )
				{
					Telemetry.TrackException( ex );
				}
			}
		}

		void Panel1_MouseMove( object sender, MouseEventArgs e )
		{
			Cursor = Cursors.Default;
		}

		private void importSessionUltraGrid_MouseMove( object sender, MouseEventArgs e )
		{
			if ( mainReferenceGrid.Enabled == false )
			{
				Cursor = Cursors.Default;
				return;
			}

			var element = importSessionUltraGrid.DisplayLayout.UIElement.ElementFromPoint( e.Location );
			if ( element == null )
			{
				Cursor = Cursors.Default;
				return;
			}

			// cell element
			var cell = element.GetContext( typeof( UltraGridCell ) ) as UltraGridCell;
			if ( cell != null && cell.Column.Index == 0 )
			{
				if ( cell.Text.Length > 0 )
					Cursor = KnownCursors.Hand;
				else
					Cursor = Cursors.Default;
			}
			// exclude gourp by row expanding number
			else if ( element is TextUIElement &&
					  element.Parent is GroupByRowUIElement )
			{
				if ( element.Parent.ChildElements[2] == element )
					Cursor = KnownCursors.Hand;
				else
					Cursor = Cursors.Default;
			}
			else
			{
				// some other element
				Cursor = Cursors.Default;
			}
		}

		private void importSessionUltraGrid_Leave( object sender, EventArgs e )
		{
			// set default when leaving the gird
			Cursor = Cursors.Default;
		}

		private void importSessionUltraGrid_InitializeGroupByRow( object sender, InitializeGroupByRowEventArgs e )
		{
			e.Row.ToolTipText = ( (ImportSession)e.Row.Rows[0].ListObject ).DisplayQuery;
		}

		#endregion //Event Handling

		#region ImportSession Grid

		private void ImportSessionUltraGrid_InitializeLayout( object sender, InitializeLayoutEventArgs e )
		{
			e.Layout.Bands[0].Override.CellPadding = 0;
			e.Layout.Bands[0].Override.CellSpacing = 0;
			e.Layout.Bands[0].Override.RowSpacingAfter = 1;
			e.Layout.Bands[0].Columns.Insert( 3, "CancelButton" );
			e.Layout.Bands[0].Override.GroupByRowExpansionStyle = GroupByRowExpansionStyle.OnClientArea;
			e.Layout.Bands[0].Override.MinRowHeight = 25;
			e.Layout.Bands[0].Override.RowSpacingBefore = 0;
			e.Layout.Bands[0].Override.DefaultRowHeight = 25;

			// Summary for each group: Progress bar in one group is shown as summary
			var progressSummary = e.Layout.Bands[0].Summaries.Add( "ProgressSummary", SummaryType.Custom, new ProgressSummaryCalculator(), e.Layout.Bands[0].Columns[1], SummaryPosition.UseSummaryPositionColumn, null );
			progressSummary.SourceColumn.Header.Caption = string.Empty;
			progressSummary.DisplayFormat = "{0}";
			progressSummary.DisplayFormatProvider = this;

			// Settings
			e.Layout.Override.SummaryDisplayArea = SummaryDisplayAreas.InGroupByRows;

			e.Layout.Bands[0].Override.GroupByRowDescriptionMask = "[value]";
			e.Layout.Bands[0].Override.GroupByRowAppearance.BackColor = Color.Transparent;
			e.Layout.Bands[0].Override.SelectedRowAppearance.ForeColor = Color.Black;

			e.Layout.Bands[0].SortedColumns.Add( e.Layout.Bands[0].Columns[2], false, true );
			e.Layout.Bands[0].SortedColumns[0].CellActivation = Activation.NoEdit;
			e.Layout.Bands[0].Columns[2].GroupByComparer = new ImportSessionSortComparer();

			// Query result column
			e.Layout.Bands[0].Columns[5].Hidden = true;
			e.Layout.Bands[0].Columns[5].CellActivation = Activation.NoEdit;

			importSessionUltraGrid.InitializeRow += importBaseUltraGrid_InitializeRow;

			e.Layout.Override.SelectedRowAppearance.BackColor = Color.Transparent;
			e.Layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
			e.Layout.GroupByBox.Hidden = true;

			e.Layout.Bands[0].ColHeadersVisible = false;
			e.Layout.Bands[0].Override.ColumnAutoSizeMode = ColumnAutoSizeMode.None;

			// Prozentzahl
			e.Layout.Bands[0].Columns[1].Width = 100;
			e.Layout.Bands[0].Columns[1].MinWidth = 100;
			e.Layout.Bands[0].Columns[1].MaxWidth = 100;

			// Abbrechen Button width
			e.Layout.Bands[0].Columns[4].Width = 240;
			e.Layout.Bands[0].Columns[4].MinWidth = 240;
			e.Layout.Bands[0].Columns[4].MaxWidth = 240;
			e.Layout.Bands[0].Columns[4].CellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
			e.Layout.Bands[0].Columns[4].CellAppearance.TextVAlign = VAlign.Middle;

			e.Layout.Bands[0].Columns[3].Width = 20;
			e.Layout.Bands[0].Columns[3].MinWidth = 20;
			e.Layout.Bands[0].Columns[3].MaxWidth = 20;

			// Grouping column
			e.Layout.Bands[0].Columns[2].Hidden = true;
			e.Layout.Bands[0].Columns[2].CellActivation = Activation.NoEdit;

			e.Layout.Bands[0].Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

			e.Layout.Bands[0].Columns[0].CellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
			e.Layout.Bands[0].Columns[0].CellAppearance.TextVAlign = VAlign.Middle;

			e.Layout.Bands[0].Columns[1].CellAppearance.TextHAlign = HAlign.Center;
			e.Layout.Bands[0].Columns[1].CellAppearance.TextVAlign = VAlign.Middle;

			// Set transparent border information for summary
			e.Layout.Bands[0].Columns[0].CellAppearance.BorderColor = Color.White;
			e.Layout.Bands[0].Columns[1].CellAppearance.BorderColor = Color.White;
			e.Layout.Bands[0].Columns[2].CellAppearance.BorderColor = Color.White;
			e.Layout.Bands[0].Columns[3].CellAppearance.BorderColor = Color.White;
			e.Layout.Bands[0].Columns[4].CellAppearance.BorderColor = Color.White;
			e.Layout.Bands[0].Columns[4].CellAppearance.TextHAlign = HAlign.Left;
			e.Layout.Bands[0].Columns[4].CellAppearance.TextVAlign = VAlign.Middle;

			e.Layout.Bands[0].Columns[0].CellActivation = Activation.ActivateOnly;
			e.Layout.Bands[0].Columns[3].CellActivation = Activation.ActivateOnly;
			e.Layout.Bands[0].Columns[4].CellActivation = Activation.ActivateOnly;
			e.Layout.Bands[0].Columns[3].Style = ColumnStyle.Button;
			e.Layout.Bands[0].Override.ButtonStyle = UIElementButtonStyle.WindowsVistaButton;
			e.Layout.Bands[0].Columns[3].ButtonDisplayStyle = ButtonDisplayStyle.Always;
			importSessionUltraGrid.ClickCellButton += importSessionUltraGrid_ClickCellButton;
			e.Layout.Bands[0].Columns[1].CellAppearance.ForeColor = Color.Black;
			importSessionUltraGrid.MouseClick += importSessionUltraGrid_MouseClick;
			importSessionUltraGrid.MouseMove += importSessionUltraGrid_MouseMove;
			importSessionUltraGrid.InitializeGroupByRow += importSessionUltraGrid_InitializeGroupByRow;

			importSessionUltraGrid.Leave += importSessionUltraGrid_Leave;
			e.Layout.Bands[0].Override.GroupByRowConnectorAppearance.Image = Properties.Resources.TriangleClosedHover;
		}

		private void importBaseUltraGrid_InitializeRow( object sender, InitializeRowEventArgs e )
		{
			// Child row only
			if ( e.Row.ParentRow == null )
				return;

			// Expand child rows
			e.Row.ParentRow.ExpandAll();

			// Header
			e.Row.Cells[0].Appearance.BackColor = Color.Transparent;
			e.Row.Cells[0].Appearance.ForeColor = Color.FromArgb( 31, 73, 125 );
			e.Row.Cells[0].SelectedAppearance.BackColor = Color.Transparent;
			e.Row.Cells[0].SelectedAppearance.ForeColor = Color.FromArgb( 31, 73, 125 );

			// Progress bar
			var progressBar = new UltraProgressBar();
			var percentSettings = new PercentSetting();
			percentSettings.Appearance.ForeColor = Color.FromArgb( 31, 73, 125 );
			percentSettings.FillAppearance.ForeColor = Color.FromArgb( 31, 73, 125 );

			progressBar.FillAppearance.ForeColor = Color.FromArgb( 31, 73, 125 );
			progressBar.Appearance.ForeColor = Color.FromArgb( 31, 73, 125 );
			progressBar.PercentSettings.Add( percentSettings );

			e.Row.Cells[1].Appearance.ForeColor = Color.FromArgb( 31, 73, 125 );
			e.Row.Cells[1].EditorComponent = progressBar;

			// Cancel button
			e.Row.Cells[3].ToolTipText = ControlTexts.CancelButton;
			e.Row.Cells[3].ButtonAppearance.BackColor = Color.White;

			// Set tag on single summary value
			e.Row.ParentCollection.SummaryValues[0].ParentRows[0].Tag = e.Row.ListObject;
		}

		#endregion //ImportSession Grid

		#region Main Grid

		private void mainReferenceGrid_InitializeLayout( object sender, InitializeLayoutEventArgs e )
		{
			e.Layout.Bands[0].Columns["DuplicateInfo"].SortComparer = ReferenceImportDuplicateComparer.Default;
			e.Layout.Bands["ProjectDuplicates"].Override.RowAppearance.BackColor = KnownColors.MarkupDuplicates;
		}

		private void mainReferenceGrid_InitializeRow( object sender, InitializeRowEventArgs e )
		{
			switch ( e.Row.Band.Key )
			{
				case "ReferenceImportDisplayItem":
					var displayItem = e.Row.GetSourceItem<ReferenceImportDisplayItem>();

					if ( displayItem.ProjectDuplicates.Any() )
						e.Row.Appearance = _projectDuplicateAppearance;
					else if ( displayItem.ImportDuplicates.Any() )
						e.Row.Appearance = _importDuplicateAppearance;
					else
						e.Row.Appearance = null;
					break;

				case "AdditionalInformation":
					var additionalInformation = e.Row.GetSourceItem<ReferenceImportAdditionalInformationDisplayItem>();
					if ( additionalInformation.Info.Property == ReferencePropertyDescriptor.FormattedReference )
					{
						var parentItem = e.Row.ParentRow.GetSourceItem<ReferenceImportDisplayItem>();
						if ( parentItem.ProjectDuplicates.Any() )
							e.Row.Appearance.BackColor = KnownColors.MarkupDuplicates;
					}
					break;

				case "Locations":
					if ( e.Row.Index == 0 )
						e.Row.Cells["Label"].Value = Entities.Reference_Locations;
					break;

				case "ProjectDuplicates":
					if ( e.Row.Index == 0 )
						e.Row.Cells["Label"].Value = Resources.Strings.ProjectDuplicates;
					break;
			}
		}

		private void mainReferenceGrid_KeyDown( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode != Keys.Space || e.Modifiers != Keys.None )
				return;

			e.Handled = true;

			if ( mainReferenceGrid.Selected.Rows.Count == 0 || mainReferenceGrid.Selected.Rows[0].Band.Key.Equals( "ReferenceImportDisplayItem", StringComparison.Ordinal ) == false )
				return;

			// check all when at least one selected row is unchecked
			var check = false;
			foreach ( UltraGridRow row in mainReferenceGrid.Selected.Rows )
			{
				if ( (bool)row.Cells["Checked"].Value == false )
				{
					check = true;
					break;
				}
			}

			foreach ( UltraGridRow row in mainReferenceGrid.Selected.Rows )
				row.Cells["Checked"].Value = check;
		}

		private void newImportButton_Click( object sender, EventArgs e )
		{
			var reset = false;

			if ( _importedReferences.Count > 0 )
			{
				using ( var newImportDialog = new NewImportDialog( this ) )
				{
					if ( newImportDialog.ShowDialog() != DialogResult.OK )
						return;

					if ( newImportDialog.Result == NewImportDialogResult.Clear )
						reset = true;
				}
			}
			else
				reset = true;

			if ( LastDataExchangeType == BackOffice.TransformerType.OnlineImport )
			{
				if ( _importSessions.Count > 0 )
				{
					try
					{
						var importSession = _importSessions.LastOrDefault( i => i.DataExchangeProperty is OnlineImportDataExchangeProperty );
						if ( importSession != null )
						{
							var dataExchangeProperty = importSession.DataExchangeProperty as OnlineImportDataExchangeProperty;
							if ( dataExchangeProperty != null )
							{
								var newDataExchangeProperty = dataExchangeProperty.Clone() as OnlineImportDataExchangeProperty;
								newDataExchangeProperty.Id = Guid.Empty;

								if ( reset )
									Reset();

								ProjectShell.ShowOnlineSearchForm( newDataExchangeProperty );
								return;
							}
						}
					}
					catch ( Exception ex )
					{
						Telemetry.TrackException( ex, SeverityLevel.Error );
					}
				}

				if ( reset )
					Reset();

				ProjectShell.ShowOnlineSearchForm( null );
			}
			else
			{
				if ( reset )
					Reset();

				ProjectShell.ShowImportWizard( this, null );
			}
		}

		#endregion //Main Grid

		#region IUIElementDrawFilter

		bool IUIElementDrawFilter.DrawElement( DrawPhase drawPhase, ref UIElementDrawParams drawParams )
		{
			try
			{
				// Stop-Button
				if ( drawParams.Element is CellButtonUIElement )
				{
					var stopButtonElement = drawParams.Element as CellButtonUIElement;
					var parent = stopButtonElement.Parent;
					var progressBarRectangle = parent.Rect;

					var importSession = ( stopButtonElement.SelectableItem as UltraGridCell ).Row.ListObject as ImportSession;

					// Draw Stop-Button
					if ( importSession == null || importSession.IsWorking )
					{
						// Correction to show stop button correctly
						drawParams.Graphics.DrawImage( Properties.Resources.StopLoading.ScaleBitmap(), stopButtonElement.Rect.X + Control2.ScaleX( 3 ), stopButtonElement.Rect.Y + Control2.ScaleY( 3 ) );
					}
					else
					{
						stopButtonElement.Rect = new Rectangle( 0, 0, 0, 0 );
						stopButtonElement.Parent.ToolTipItem = null;

						return true;
					}

					return true;
				}

				if ( drawParams.Element is CellUIElement )
				{
					var cell = drawParams.Element as CellUIElement;
					if ( cell.Column.Index == 0 )
					{
						cell.ChildElements[0].Rect = new Rectangle( Control2.ScaleX( 32 ), cell.Rect.Y, cell.Column.Width - Control2.ScaleX( 34 ), cell.Rect.Height );
						cell.Rect = new Rectangle( Control2.ScaleX( 32 ), cell.Rect.Y, cell.Column.Width - Control2.ScaleX( 34 ), cell.Rect.Height );

					}
				}
				else if ( drawParams.Element is GroupByRowUIElement )
				{
					if ( drawParams.Element.IsFullyVisible == false )
						return true;

					var selectableElement = drawParams.Element as GroupByRowUIElement;
					var groupByRowUIElement = selectableElement;

					var descriptionGroupByRowElement = selectableElement.ChildElements[1] as GroupByRowDescriptionUIElement;

					// image
					var firstTextUIElement = selectableElement.ChildElements[1].ChildElements[0] as DependentTextUIElement;
					firstTextUIElement.Rect = new Rectangle( 0, 0, 0, 0 );

					// caption
					var textUIElement = selectableElement.ChildElements[2] as TextUIElement;
					textUIElement.Rect = new Rectangle( Control2.ScaleX( 34 ),
						textUIElement.Rect.Y, selectableElement.ChildElements[3].Rect.X - Control2.ScaleX( 25 ), drawParams.Font.Height );

					var text = ( (UltraGridGroupByRow)descriptionGroupByRowElement.SelectableItem ).Description;

					// draw caption in textUIElement because of :
					// 1. appearance
					// 2. trimming
					// 3. if progress bar was set to -1 import session is canceled => we have to remove the text
					using ( var sFormat = new StringFormat() )
					{
						sFormat.Trimming = StringTrimming.EllipsisWord;
						drawParams.Graphics.DrawString( text, drawParams.Font, drawParams.TextBrush, textUIElement.Rect, sFormat );
					}

					textUIElement = selectableElement.ChildElements[3] as TextUIElement;
					var row = selectableElement.SelectableItem as UltraGridRow;
					var isInside = ( (UltraGridGroupByRow)row ).DescriptionWithSummaries;

					if ( isInside.IndexOf( "-1" ) != -1 )
					{
						textUIElement.Text = string.Empty;
					}
					else
					{
						textUIElement.Text = ( (UltraGridGroupByRow)descriptionGroupByRowElement.SelectableItem ).DescriptionWithSummaries.Remove( 0, ( (UltraGridGroupByRow)descriptionGroupByRowElement.SelectableItem ).Description.Length );
					}
				}
				else if ( drawParams.Element is GroupByRowExpansionIndicatorUIElement )
				{
					// Caption has to be centered based on the caption's height
					var element = drawParams.Element as GroupByRowExpansionIndicatorUIElement;

					var rect = drawParams.Element.Rect;
					rect.Y = element.Parent.ChildElements[2].Rect.Y + Control2.ScaleY( 1 );
					rect.X = Control2.ScaleX( 6 );
					drawParams.Element.Rect = rect;

					if ( element.IsOpen )
					{
						if ( element.IsMouseOver )
							drawParams.DrawImage( Properties.Resources.TriangleOpenHover, rect, false, null );
						else
							drawParams.DrawImage( Properties.Resources.TriangleOpen, rect, false, null );
					}
					else
					{
						if ( element.IsMouseOver )
							drawParams.DrawImage( Properties.Resources.TriangleClosedHover, rect, false, null );
						else
							drawParams.DrawImage( Properties.Resources.TriangleClosed, rect, false, null );
					}

					return true;
				}

				// Progress bar
				else if ( drawParams.Element is ProgressBarEmbeddableUIElement )
				{
					var progressBar = drawParams.Element as ProgressBarEmbeddableUIElement;
					progressBar.Rect = new Rectangle( progressBar.Parent.Rect.X, progressBar.Parent.Rect.Y + Control2.ScaleY( 4 ),
														Control2.ScaleX( 100 ), Control2.ScaleY( 18 ) );
				}
				else if ( drawParams.Element is ProgressBarUIElement )
				{
					var progressBar = drawParams.Element as ProgressBarUIElement;
					progressBar.Rect = new Rectangle( progressBar.Parent.Rect.X + Control2.ScaleX( 1 ), progressBar.Parent.Rect.Y,
														Control2.ScaleX( 99 ), Control2.ScaleY( 18 ) );
					progressBar.ChildElements[0].Rect = new Rectangle( progressBar.Parent.Rect.X + Control2.ScaleY( 1 ), progressBar.Parent.Rect.Y,
														Control2.ScaleX( 99 ), Control2.ScaleY( 18 ) );

					if ( progressBar.Percent == -1 )
					{
						// Empty text to hide user
						( (TextUIElement)progressBar.ChildElements[0] ).Text = string.Empty;
					}

					else if ( ( (TextUIElement)progressBar.ChildElements[0] ).Text.IndexOf( "-1" ) != -1 )
					{
						// If Text is something like 5/-1, ChangeToValue, replace -1 with 0
						( (TextUIElement)progressBar.ChildElements[0] ).Text = ( (TextUIElement)progressBar.ChildElements[0] ).Text.Replace( "-1", "0" );
					}
				}
				else if ( drawParams.Element is ProgressBarFillUIElement )
				{
					var progressBar = drawParams.Element as ProgressBarFillUIElement;
					var progressBarUIElement = progressBar.Parent as ProgressBarUIElement;
					var text = progressBar.ChildElements[0] as ProgressFillTextUIElement;

					if ( progressBarUIElement.Percent == 0 )
						return true;

					float width = ( progressBar.Parent.Rect.Width - Control2.ScaleX( 2 ) ) / ( 100f / progressBarUIElement.Percent );
					if ( width > progressBar.Parent.Rect.Width - Control2.ScaleX( 2 ) )
						width = progressBar.Parent.Rect.Width - Control2.ScaleX( 2 );

					progressBar.Rect = new Rectangle( progressBar.Parent.Rect.X + Control2.ScaleX( 1 ), progressBar.Parent.Rect.Y + Control2.ScaleX( 2 ),
														(int)width, Control2.ScaleY( 15 ) );

					// Paint only progress bar
					drawParams.Graphics.FillRectangle( KnownBrushes.LightBlue, progressBar.Rect );

					// Paint percent text
					progressBar.Parent.ChildElements[0].DrawElement( ref drawParams );

					return true;
				}
				else if ( drawParams.Element is ProgressFillTextUIElement )
				{
					//Hides percent text
					return true;
				}
				if ( drawPhase == DrawPhase.BeforeDrawBorders )
					return true;

				return false;
			}
			catch ( Exception ex )
			{
				Telemetry.TrackException( ex );
			}

			return true;
		}

		const DrawPhase Filter = DrawPhase.BeforeDrawElement | DrawPhase.BeforeDrawBorders;

		DrawPhase IUIElementDrawFilter.GetPhasesToFilter( ref UIElementDrawParams drawParams )
		{
			return Filter;
		}

		// Adds the text elements of the group by rows
		void IUIElementCreationFilter.AfterCreateChildElements( UIElement parent )
		{
			if ( parent is GroupByRowUIElement )
			{
				// Draw text element which disappears in .Net 2.0 what should not happen
				var textUIElement = new TextUIElement( parent, string.Empty );
				var rect = parent.Rect;
				var grid = parent.Control as ZenlaNia.Controls.UltraGrid;

				textUIElement.Rect = new Rectangle( parent.Rect.X + Control2.ScaleX( 18 ), parent.Rect.Y + Control2.ScaleY( 4 ),
													grid.DisplayLayout.Bands[0].Columns[0].Width, Control2.ScaleY( 25 ) );
				textUIElement.WrapText = true;
				parent.ChildElements.Add( textUIElement );

				textUIElement = new TextUIElement( parent, string.Empty );
				rect = new Rectangle(
				grid.DisplayLayout.Bands[0].Columns[0].Width + Control2.ScaleX( 5 ),
				parent.Rect.Y + Control2.ScaleY( 4 ),
				Control2.ScaleX( 250 ),
				parent.Rect.Height );

				textUIElement.Rect = rect;
				parent.ChildElements.Add( textUIElement );
			}
		}

		bool IUIElementCreationFilter.BeforeCreateChildElements( UIElement parent )
		{
			// we are not create custom elements
			return false;
		}

		#endregion // IUIElementDrawFilter

		#region ICustomFormatter

		object IFormatProvider.GetFormat( Type formatType )
		{
			return this;
		}

		/// <summary>
		/// Defines a RecordCount toString
		/// </summary>
		string ICustomFormatter.Format( string format, object arg, IFormatProvider formatProvider )
		{
			// yes thats correct: "1 of -1 recors" does not look that good:
			if ( (int)arg == -1 )
				return "-1";

			var value = StringUtility.FormatSmart( Strings.ImportSourceStatusCaption_Summary, arg );

			return value;
		}
		#endregion

		#region Designer

		[System.CodeDom.Compiler.GeneratedCode( "Windows Forms Designer", "2010" )]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Appearance appearance1 = new Appearance();
			UltraGridBand ultraGridBand1 = new UltraGridBand( "", -1 );
			Appearance appearance2 = new Appearance();
			Appearance appearance3 = new Appearance();
			Appearance appearance4 = new Appearance();
			UltraGridBand ultraGridBand2 = new UltraGridBand( "ReferenceImportDisplayItem", -1 );
			UltraGridColumn ultraGridColumn1 = new UltraGridColumn( "AdditionalInformation" );
			UltraGridColumn ultraGridColumn2 = new UltraGridColumn( "AuthorsOrEditors" );
			UltraGridColumn ultraGridColumn3 = new UltraGridColumn( "Checked" );
			UltraGridColumn ultraGridColumn4 = new UltraGridColumn( "DuplicateInfo" );
			UltraGridColumn ultraGridColumn5 = new UltraGridColumn( "Locations" );
			UltraGridColumn ultraGridColumn6 = new UltraGridColumn( "ProjectDuplicates" );
			UltraGridColumn ultraGridColumn7 = new UltraGridColumn( "Title" );
			UltraGridColumn ultraGridColumn8 = new UltraGridColumn( "Year" );
			UltraGridBand ultraGridBand3 = new UltraGridBand( "AdditionalInformation", 0 );
			UltraGridColumn ultraGridColumn9 = new UltraGridColumn( "PropertyName" );
			Appearance appearance5 = new Appearance();
			UltraGridColumn ultraGridColumn10 = new UltraGridColumn( "Text" );
			UltraGridBand ultraGridBand4 = new UltraGridBand( "Locations", 0 );
			UltraGridColumn ultraGridColumn11 = new UltraGridColumn( "LocationInfo" );
			UltraGridColumn ultraGridColumn12 = new UltraGridColumn( "Label", 0 );
			Appearance appearance6 = new Appearance();
			Appearance appearance7 = new Appearance();
			Appearance appearance8 = new Appearance();
			UltraGridBand ultraGridBand5 = new UltraGridBand( "ProjectDuplicates", 0 );
			UltraGridColumn ultraGridColumn13 = new UltraGridColumn( "Text" );
			UltraGridColumn ultraGridColumn14 = new UltraGridColumn( "Label", 0 );
			Appearance appearance9 = new Appearance();
			Appearance appearance10 = new Appearance();
			Appearance appearance11 = new Appearance();
			Appearance appearance12 = new Appearance();
			Appearance appearance13 = new Appearance();
			Appearance appearance14 = new Appearance();
			Appearance appearance15 = new Appearance();
			Appearance appearance16 = new Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			OptionSet optionSet1 = new OptionSet( "ListOrTableView" );
			UltraToolbar ultraToolbar1 = new UltraToolbar( "MainMenu" );
			UltraToolbar ultraToolbar2 = new UltraToolbar( "Standard" );
			ButtonTool buttonTool1 = new ButtonTool( "SaveOnlineDataExchangeProperty" );
			ButtonTool buttonTool2 = new ButtonTool( "Delete" );
			ButtonTool buttonTool3 = new ButtonTool( "ExpandAll" );
			ButtonTool buttonTool4 = new ButtonTool( "CollapseAll" );
			UltraToolbar ultraToolbar3 = new UltraToolbar( "ContextMenu" );
			PopupMenuTool popupMenuTool1 = new PopupMenuTool( "GridContextMenu" );
			ButtonTool buttonTool5 = new ButtonTool( "Unfilter" );
			ButtonTool buttonTool6 = new ButtonTool( "SelectAll" );
			PopupMenuTool popupMenuTool2 = new PopupMenuTool( "GridContextMenu" );
			ButtonTool buttonTool7 = new ButtonTool( "ExpandAll" );
			ButtonTool buttonTool8 = new ButtonTool( "CollapseAll" );
			ButtonTool buttonTool9 = new ButtonTool( "Delete" );
			ButtonTool buttonTool10 = new ButtonTool( "Delete" );
			Appearance appearance17 = new Appearance();
			ButtonTool buttonTool11 = new ButtonTool( "ExpandAllImportSessions" );
			Appearance appearance18 = new Appearance();
			ButtonTool buttonTool12 = new ButtonTool( "CollapseAllImportSessions" );
			Appearance appearance19 = new Appearance();
			PopupMenuTool popupMenuTool3 = new PopupMenuTool( "Tools" );
			Appearance appearance20 = new Appearance();
			Appearance appearance21 = new Appearance();
			ButtonTool buttonTool13 = new ButtonTool( "ExpandAllImportSessions" );
			ButtonTool buttonTool14 = new ButtonTool( "CollapseAllImportSessions" );
			ButtonTool buttonTool15 = new ButtonTool( "CollapseAll" );
			Appearance appearance22 = new Appearance();
			ButtonTool buttonTool16 = new ButtonTool( "ExpandAll" );
			Appearance appearance23 = new Appearance();
			PopupMenuTool popupMenuTool4 = new PopupMenuTool( "ImportSessionGridContextMenu" );
			ButtonTool buttonTool17 = new ButtonTool( "ExpandAllImportSessions" );
			ButtonTool buttonTool18 = new ButtonTool( "CollapseAllImportSessions" );
			ButtonTool buttonTool19 = new ButtonTool( "SaveOnlineDataExchangeProperty" );
			Appearance appearance24 = new Appearance();
			paddingPanel = new System.Windows.Forms.Panel();
			mainSplitContainer = new System.Windows.Forms.SplitContainer();
			titleLabel = new ZenlaNia.Controls.Label();
			importSessionUltraGrid = new ZenlaNia.Controls.UltraGrid();
			removeProjectDuplicatesCheckBox = new ZenlaNia.Controls.CheckBox();
			mainReferenceGrid = new ZenlaNia.Controls.UltraGrid();
			gridBindingSource = new System.Windows.Forms.BindingSource( components );
			newImportButton = new ZenlaNia.Controls.Button();
			acceptedButton = new ZenlaNia.Controls.Button();
			cancelledButton = new ZenlaNia.Controls.Button();
			_paddingPanel_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			toolbarsManager = new ZenlaNia.Controls.ToolbarsManager( components );
			_paddingPanel_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			_paddingPanel_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			_paddingPanel_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			helpBox = new CitaviHelpBox();
			paddingPanel.SuspendLayout();
			( (ISupportInitialize)mainSplitContainer ).BeginInit();
			mainSplitContainer.Panel1.SuspendLayout();
			mainSplitContainer.Panel2.SuspendLayout();
			mainSplitContainer.SuspendLayout();
			( (ISupportInitialize)importSessionUltraGrid ).BeginInit();
			( (ISupportInitialize)mainReferenceGrid ).BeginInit();
			( (ISupportInitialize)gridBindingSource ).BeginInit();
			( (ISupportInitialize)toolbarsManager ).BeginInit();
			SuspendLayout();
			// 
			// paddingPanel
			// 
			paddingPanel.Controls.Add( mainSplitContainer );
			paddingPanel.Dock = DockStyle.Fill;
			paddingPanel.Location = new Point( 0, 27 );
			paddingPanel.Name = "paddingPanel";
			paddingPanel.Padding = new Padding( 20, 20, 20, 10 );
			paddingPanel.Size = new Size( 742, 509 );
			paddingPanel.TabIndex = 0;
			// 
			// mainSplitContainer
			// 
			mainSplitContainer.BackColor = Color.White;
			mainSplitContainer.Dock = DockStyle.Fill;
			mainSplitContainer.FixedPanel = FixedPanel.Panel1;
			mainSplitContainer.Location = new Point( 20, 20 );
			mainSplitContainer.Name = "mainSplitContainer";
			mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			mainSplitContainer.Panel1.AutoScroll = true;
			mainSplitContainer.Panel1.AutoScrollMinSize = new Size( 0, 170 );
			mainSplitContainer.Panel1.Controls.Add( titleLabel );
			mainSplitContainer.Panel1.Controls.Add( importSessionUltraGrid );
			mainSplitContainer.Panel1.Padding = new Padding( 0, 31, 0, 0 );
			mainSplitContainer.Panel1MinSize = 175;
			mainSplitContainer.Panel2.Controls.Add( removeProjectDuplicatesCheckBox );
			mainSplitContainer.Panel2.Controls.Add( mainReferenceGrid );
			mainSplitContainer.Panel2.Controls.Add( newImportButton );
			mainSplitContainer.Panel2.Controls.Add( acceptedButton );
			mainSplitContainer.Panel2.Controls.Add( cancelledButton );
			mainSplitContainer.Panel2.Padding = new Padding( 0, 10, 0, 50 );
			mainSplitContainer.Size = new Size( 702, 479 );
			mainSplitContainer.SplitterDistance = 175;
			mainSplitContainer.TabIndex = 0;
			mainSplitContainer.TabStop = false;
			// 
			// titleLabel
			// 
			titleLabel.Location = new Point( 0, 0 );
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new Size( 57, 21 );
			titleLabel.Style = LabelStyle.Title;
			titleLabel.TabIndex = 0;
			titleLabel.Text = "Import";
			// 
			// importSessionUltraGrid
			// 
			toolbarsManager.SetContextMenuUltra( importSessionUltraGrid, "ImportSessionGridContextMenu" );
			appearance1.BackColor = Color.White;
			importSessionUltraGrid.DisplayLayout.Appearance = appearance1;
			ultraGridBand1.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
			ultraGridBand1.Override.MaxSelectedCells = 1;
			ultraGridBand1.Override.MaxSelectedRows = 1;
			importSessionUltraGrid.DisplayLayout.BandsSerializer.Add( ultraGridBand1 );
			importSessionUltraGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
			importSessionUltraGrid.DisplayLayout.BorderStyleCaption = UIElementBorderStyle.None;
			importSessionUltraGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
			importSessionUltraGrid.DisplayLayout.ColumnChooserEnabled = DefaultableBoolean.False;
			importSessionUltraGrid.DisplayLayout.MaxColScrollRegions = 1;
			importSessionUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
			importSessionUltraGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
			importSessionUltraGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
			importSessionUltraGrid.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
			importSessionUltraGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
			appearance2.BackColor = Color.White;
			appearance2.TextTrimming = TextTrimming.EllipsisCharacter;
			importSessionUltraGrid.DisplayLayout.Override.CellAppearance = appearance2;
			importSessionUltraGrid.DisplayLayout.Override.CellSpacing = 5;
			appearance3.BackColor = Color.White;
			importSessionUltraGrid.DisplayLayout.Override.RowAppearance = appearance3;
			importSessionUltraGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
			importSessionUltraGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
			importSessionUltraGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
			importSessionUltraGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
			importSessionUltraGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
			importSessionUltraGrid.Dock = DockStyle.Fill;
			importSessionUltraGrid.Location = new Point( 0, 31 );
			importSessionUltraGrid.Name = "importSessionUltraGrid";
			importSessionUltraGrid.Size = new Size( 702, 144 );
			importSessionUltraGrid.TabIndex = 1;
			importSessionUltraGrid.TabStop = false;
			importSessionUltraGrid.InitializeLayout += ImportSessionUltraGrid_InitializeLayout;
			// 
			// removeProjectDuplicatesCheckBox
			// 
			removeProjectDuplicatesCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			removeProjectDuplicatesCheckBox.AutoSize = true;
			removeProjectDuplicatesCheckBox.Location = new Point( 4, 280 );
			removeProjectDuplicatesCheckBox.Name = "removeProjectDuplicatesCheckBox";
			removeProjectDuplicatesCheckBox.Size = new Size( 215, 19 );
			removeProjectDuplicatesCheckBox.TabIndex = 5;
			removeProjectDuplicatesCheckBox.Text = "Projekt-Dubletten nicht importieren";
			removeProjectDuplicatesCheckBox.UseVisualStyleBackColor = true;
			removeProjectDuplicatesCheckBox.Visible = false;
			// 
			// mainReferenceGrid
			// 
			mainReferenceGrid.AllowCellActivation = true;
			toolbarsManager.SetContextMenuUltra( mainReferenceGrid, "GridContextMenu" );
			mainReferenceGrid.DataSource = gridBindingSource;
			appearance4.BackColor = Color.White;
			mainReferenceGrid.DisplayLayout.Appearance = appearance4;
			mainReferenceGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			ultraGridColumn1.Header.VisiblePosition = 5;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Width = 168;
			ultraGridColumn3.CellClickAction = CellClickAction.Edit;
			ultraGridColumn3.CellDisplayStyle = CellDisplayStyle.FullEditorDisplay;
			ultraGridColumn3.Header.Caption = "";
			ultraGridColumn3.Header.CheckBoxVisibility = HeaderCheckBoxVisibility.Always;
			ultraGridColumn3.Header.VisiblePosition = 0;
			ultraGridColumn3.MaxWidth = 25;
			ultraGridColumn3.MinWidth = 25;
			ultraGridColumn3.Width = 25;
			ultraGridColumn4.Header.VisiblePosition = 4;
			ultraGridColumn4.MinWidth = 30;
			ultraGridColumn4.Width = 100;
			ultraGridColumn5.Header.VisiblePosition = 7;
			ultraGridColumn6.Header.VisiblePosition = 6;
			ultraGridColumn7.Header.VisiblePosition = 3;
			ultraGridColumn7.Width = 318;
			ultraGridColumn8.Header.VisiblePosition = 2;
			ultraGridColumn8.MinWidth = 50;
			ultraGridColumn8.Width = 100;
			ultraGridBand2.Columns.AddRange( new object[] {
				ultraGridColumn1,
				ultraGridColumn2,
				ultraGridColumn3,
				ultraGridColumn4,
				ultraGridColumn5,
				ultraGridColumn6,
				ultraGridColumn7,
				ultraGridColumn8} );
			ultraGridBand2.Override.AllowUpdate = DefaultableBoolean.True;
			ultraGridBand2.Override.HeaderPlacement = HeaderPlacement.FixedOnTop;
			ultraGridBand2.Override.RowSpacingAfter = 3;
			ultraGridBand2.Override.RowSpacingBefore = 3;
			ultraGridBand3.ColHeadersVisible = false;
			appearance5.FontData.ItalicAsString = "True";
			appearance5.ForeColor = Color.FromArgb( 100, 100, 100 );
			ultraGridColumn9.CellAppearance = appearance5;
			ultraGridColumn9.Header.VisiblePosition = 0;
			ultraGridColumn9.MaxWidth = 150;
			ultraGridColumn9.MinWidth = 150;
			ultraGridColumn9.Width = 150;
			ultraGridColumn10.CellMultiLine = DefaultableBoolean.True;
			ultraGridColumn10.Header.VisiblePosition = 1;
			ultraGridColumn10.Width = 508;
			ultraGridBand3.Columns.AddRange( new object[] {
				ultraGridColumn9,
				ultraGridColumn10} );
			ultraGridBand3.Indentation = 25;
			ultraGridBand3.Override.RowSizing = RowSizing.AutoFixed;
			ultraGridBand3.RowLayoutLabelPosition = LabelPosition.None;
			ultraGridBand4.CardSettings.Style = CardStyle.Compressed;
			ultraGridBand4.ColHeadersVisible = false;
			ultraGridColumn11.Header.VisiblePosition = 1;
			ultraGridColumn11.RowLayoutColumnInfo.MinimumLabelSize = new Size( 100, 0 );
			ultraGridColumn11.RowLayoutColumnInfo.OriginX = 2;
			ultraGridColumn11.RowLayoutColumnInfo.OriginY = 0;
			ultraGridColumn11.RowLayoutColumnInfo.PreferredCellSize = new Size( 552, 0 );
			ultraGridColumn11.RowLayoutColumnInfo.SpanX = 1;
			ultraGridColumn11.RowLayoutColumnInfo.SpanY = 2;
			ultraGridColumn11.Width = 508;
			appearance6.FontData.ItalicAsString = "True";
			appearance6.ForeColor = Color.FromArgb( 100, 100, 100 );
			ultraGridColumn12.CellAppearance = appearance6;
			ultraGridColumn12.Header.VisiblePosition = 0;
			ultraGridColumn12.MaxWidth = 150;
			ultraGridColumn12.MinWidth = 150;
			ultraGridColumn12.Width = 150;
			ultraGridBand4.Columns.AddRange( new object[] {
				ultraGridColumn11,
				ultraGridColumn12} );
			appearance7.BackColor = Color.White;
			appearance7.FontData.ItalicAsString = "True";
			ultraGridBand4.Header.Appearance = appearance7;
			ultraGridBand4.Header.Enabled = false;
			ultraGridBand4.Indentation = 25;
			appearance8.BackColor = Color.White;
			ultraGridBand4.Override.RowAppearance = appearance8;
			ultraGridBand4.RowLayoutLabelPosition = LabelPosition.None;
			ultraGridBand5.ColHeadersVisible = false;
			ultraGridColumn13.CellMultiLine = DefaultableBoolean.True;
			ultraGridColumn13.Header.VisiblePosition = 1;
			ultraGridColumn13.RowLayoutColumnInfo.MinimumLabelSize = new Size( 100, 0 );
			ultraGridColumn13.Width = 508;
			appearance9.FontData.ItalicAsString = "True";
			appearance9.ForeColor = Color.FromArgb( 100, 100, 100 );
			ultraGridColumn14.CellAppearance = appearance9;
			ultraGridColumn14.Header.VisiblePosition = 0;
			ultraGridColumn14.MaxWidth = 150;
			ultraGridColumn14.MinWidth = 150;
			ultraGridColumn14.Width = 150;
			ultraGridBand5.Columns.AddRange( new object[] {
				ultraGridColumn13,
				ultraGridColumn14} );
			appearance10.BackColor = Color.White;
			appearance10.FontData.ItalicAsString = "True";
			ultraGridBand5.Header.Appearance = appearance10;
			ultraGridBand5.Header.Enabled = false;
			ultraGridBand5.Indentation = 25;
			appearance11.BackColor = Color.White;
			appearance11.FontData.ItalicAsString = "True";
			appearance11.ForeColor = Color.FromArgb( 100, 100, 100 );
			ultraGridBand5.Override.HeaderAppearance = appearance11;
			appearance12.BackColor = Color.White;
			ultraGridBand5.Override.RowAppearance = appearance12;
			ultraGridBand5.Override.RowSizing = RowSizing.AutoFixed;
			ultraGridBand5.RowLayoutLabelPosition = LabelPosition.None;
			mainReferenceGrid.DisplayLayout.BandsSerializer.Add( ultraGridBand2 );
			mainReferenceGrid.DisplayLayout.BandsSerializer.Add( ultraGridBand3 );
			mainReferenceGrid.DisplayLayout.BandsSerializer.Add( ultraGridBand4 );
			mainReferenceGrid.DisplayLayout.BandsSerializer.Add( ultraGridBand5 );
			mainReferenceGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
			mainReferenceGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
			appearance13.BackColor = SystemColors.ActiveBorder;
			appearance13.BackColor2 = SystemColors.ControlDark;
			appearance13.BackGradientStyle = GradientStyle.Vertical;
			appearance13.BorderColor = SystemColors.Window;
			mainReferenceGrid.DisplayLayout.GroupByBox.Appearance = appearance13;
			appearance14.ForeColor = SystemColors.GrayText;
			mainReferenceGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance14;
			mainReferenceGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
			appearance15.BackColor = SystemColors.ControlLightLight;
			appearance15.BackColor2 = SystemColors.Control;
			appearance15.BackGradientStyle = GradientStyle.Horizontal;
			appearance15.ForeColor = SystemColors.GrayText;
			mainReferenceGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance15;
			mainReferenceGrid.DisplayLayout.InterBandSpacing = 0;
			mainReferenceGrid.DisplayLayout.MaxBandDepth = 2;
			mainReferenceGrid.DisplayLayout.MaxColScrollRegions = 1;
			mainReferenceGrid.DisplayLayout.MaxRowScrollRegions = 3;
			mainReferenceGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
			mainReferenceGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			mainReferenceGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
			mainReferenceGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
			mainReferenceGrid.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.None;
			mainReferenceGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
			mainReferenceGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
			mainReferenceGrid.DisplayLayout.Override.CellDisplayStyle = CellDisplayStyle.PlainText;
			mainReferenceGrid.DisplayLayout.Override.ColumnAutoSizeMode = ColumnAutoSizeMode.None;
			mainReferenceGrid.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
			appearance16.TextHAlignAsString = "Left";
			mainReferenceGrid.DisplayLayout.Override.HeaderAppearance = appearance16;
			mainReferenceGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
			mainReferenceGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.Standard;
			mainReferenceGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
			mainReferenceGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
			mainReferenceGrid.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
			scrollBarLook1.ShowMinMaxButtons = DefaultableBoolean.True;
			mainReferenceGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
			mainReferenceGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
			mainReferenceGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
			mainReferenceGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
			mainReferenceGrid.Dock = DockStyle.Fill;
			mainReferenceGrid.EnableTypeAhead = false;
			mainReferenceGrid.Location = new Point( 0, 10 );
			mainReferenceGrid.Name = "mainReferenceGrid";
			mainReferenceGrid.Size = new Size( 702, 240 );
			mainReferenceGrid.TabIndex = 4;
			mainReferenceGrid.Text = "ultraGrid1";
			mainReferenceGrid.InitializeLayout += mainReferenceGrid_InitializeLayout;
			mainReferenceGrid.InitializeRow += mainReferenceGrid_InitializeRow;
			mainReferenceGrid.KeyDown += mainReferenceGrid_KeyDown;
			// 
			// gridBindingSource
			// 
			gridBindingSource.AllowNew = false;
			gridBindingSource.DataSource = typeof( ReferenceImportDisplayCollection );
			// 
			// newImportButton
			// 
			newImportButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			newImportButton.Enabled = false;
			newImportButton.Location = new Point( 310, 277 );
			newImportButton.Name = "newImportButton";
			newImportButton.Size = new Size( 140, 23 );
			newImportButton.TabIndex = 1;
			newImportButton.Text = "Neu recherchieren";
			newImportButton.Click += newImportButton_Click;
			// 
			// acceptedButton
			// 
			acceptedButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			acceptedButton.DialogResult = DialogResult.Cancel;
			acceptedButton.Enabled = false;
			acceptedButton.Location = new Point( 456, 277 );
			acceptedButton.Name = "acceptedButton";
			acceptedButton.Size = new Size( 120, 23 );
			acceptedButton.TabIndex = 2;
			acceptedButton.Text = "Titel übernehmen";
			acceptedButton.Click += acceptedButton_Click;
			// 
			// cancelledButton
			// 
			cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelledButton.DialogResult = DialogResult.Cancel;
			cancelledButton.Location = new Point( 582, 277 );
			cancelledButton.Name = "cancelledButton";
			cancelledButton.Size = new Size( 120, 23 );
			cancelledButton.TabIndex = 3;
			cancelledButton.Text = "Alles abbrechen";
			cancelledButton.Click += cancelledButton_Click;
			// 
			// _paddingPanel_Toolbars_Dock_Area_Left
			// 
			_paddingPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
			_paddingPanel_Toolbars_Dock_Area_Left.BackColor = SystemColors.Control;
			_paddingPanel_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
			_paddingPanel_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
			_paddingPanel_Toolbars_Dock_Area_Left.Location = new Point( 0, 27 );
			_paddingPanel_Toolbars_Dock_Area_Left.Name = "_paddingPanel_Toolbars_Dock_Area_Left";
			_paddingPanel_Toolbars_Dock_Area_Left.Size = new Size( 0, 509 );
			_paddingPanel_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManager;
			// 
			// toolbarsManager
			// 
			toolbarsManager.DesignerFlags = 1;
			toolbarsManager.DockWithinContainer = paddingPanel;
			optionSet1.AllowAllUp = false;
			toolbarsManager.OptionSets.Add( optionSet1 );
			toolbarsManager.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.Text = "Menu";
			ultraToolbar1.Visible = false;
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 0;
			ultraToolbar2.IsMainMenuBar = true;
			buttonTool1.InstanceProps.IsFirstInGroup = true;
			buttonTool2.InstanceProps.IsFirstInGroup = true;
			buttonTool3.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.NonInheritedTools.AddRange( new ToolBase[] {
				buttonTool1,
				buttonTool2,
				buttonTool3,
				buttonTool4} );
			ultraToolbar2.Settings.FillEntireRow = DefaultableBoolean.True;
			ultraToolbar2.Settings.PaddingLeft = 2;
			ultraToolbar2.Text = "Standard";
			ultraToolbar3.DockedColumn = 0;
			ultraToolbar3.DockedRow = 2;
			ultraToolbar3.NonInheritedTools.AddRange( new ToolBase[] {
				popupMenuTool1} );
			ultraToolbar3.Text = "Kontextmenü";
			ultraToolbar3.Visible = false;
			toolbarsManager.Toolbars.AddRange( new UltraToolbar[] {
				ultraToolbar1,
				ultraToolbar2,
				ultraToolbar3} );
			buttonTool5.SharedPropsInternal.Caption = "Unfilter";
			buttonTool5.SharedPropsInternal.Shortcut = Shortcut.CtrlShiftE;
			buttonTool6.SharedPropsInternal.Caption = "SelectAll";
			buttonTool6.SharedPropsInternal.Shortcut = Shortcut.CtrlA;
			popupMenuTool2.SharedPropsInternal.Caption = "GridContextMenu";
			buttonTool9.InstanceProps.IsFirstInGroup = true;
			popupMenuTool2.Tools.AddRange( new ToolBase[] {
				buttonTool7,
				buttonTool8,
				buttonTool9} );
			appearance17.Image = Properties.Resources.Delete;
			buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
			buttonTool10.SharedPropsInternal.Caption = "Delete";
			buttonTool10.SharedPropsInternal.Shortcut = Shortcut.Del;
			appearance18.Image = Properties.Resources.ExpandAll;
			buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
			buttonTool11.SharedPropsInternal.Caption = "ExpandAllImportSessions";
			appearance19.Image = Properties.Resources.CollapseAll;
			buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
			buttonTool12.SharedPropsInternal.Caption = "CollapseAllImportSessions";
			appearance20.Image = Properties.Resources.Gear;
			popupMenuTool3.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
			appearance21.Image = Properties.Resources.Gear;
			popupMenuTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
			popupMenuTool3.SharedPropsInternal.Caption = "Tools";
			popupMenuTool3.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;
			popupMenuTool3.Tools.AddRange( new ToolBase[] {
				buttonTool13,
				buttonTool14} );
			appearance22.Image = Properties.Resources.CollapseAll;
			buttonTool15.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
			buttonTool15.SharedPropsInternal.Caption = "CollapseAll";
			appearance23.Image = Properties.Resources.ExpandAll;
			buttonTool16.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
			buttonTool16.SharedPropsInternal.Caption = "ExpandAll";
			popupMenuTool4.SharedPropsInternal.Caption = "ImportSessionGridContextMenu";
			popupMenuTool4.Tools.AddRange( new ToolBase[] {
				buttonTool17,
				buttonTool18} );
			appearance24.Image = Properties.Resources.Save;
			buttonTool19.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
			buttonTool19.SharedPropsInternal.Caption = "SaveOnlineDataExchangeProperty";
			buttonTool19.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
			toolbarsManager.Tools.AddRange( new ToolBase[] {
				buttonTool5,
				buttonTool6,
				popupMenuTool2,
				buttonTool10,
				buttonTool11,
				buttonTool12,
				popupMenuTool3,
				buttonTool15,
				buttonTool16,
				popupMenuTool4,
				buttonTool19} );
			// 
			// _paddingPanel_Toolbars_Dock_Area_Right
			// 
			_paddingPanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
			_paddingPanel_Toolbars_Dock_Area_Right.BackColor = SystemColors.Control;
			_paddingPanel_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
			_paddingPanel_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
			_paddingPanel_Toolbars_Dock_Area_Right.Location = new Point( 942, 27 );
			_paddingPanel_Toolbars_Dock_Area_Right.Name = "_paddingPanel_Toolbars_Dock_Area_Right";
			_paddingPanel_Toolbars_Dock_Area_Right.Size = new Size( 0, 509 );
			_paddingPanel_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
			// 
			// _paddingPanel_Toolbars_Dock_Area_Top
			// 
			_paddingPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
			_paddingPanel_Toolbars_Dock_Area_Top.BackColor = Color.White;
			_paddingPanel_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			_paddingPanel_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
			_paddingPanel_Toolbars_Dock_Area_Top.Location = new Point( 0, 0 );
			_paddingPanel_Toolbars_Dock_Area_Top.Name = "_paddingPanel_Toolbars_Dock_Area_Top";
			_paddingPanel_Toolbars_Dock_Area_Top.Size = new Size( 942, 27 );
			_paddingPanel_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
			// 
			// _paddingPanel_Toolbars_Dock_Area_Bottom
			// 
			_paddingPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
			_paddingPanel_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.Control;
			_paddingPanel_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
			_paddingPanel_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
			_paddingPanel_Toolbars_Dock_Area_Bottom.Location = new Point( 0, 536 );
			_paddingPanel_Toolbars_Dock_Area_Bottom.Name = "_paddingPanel_Toolbars_Dock_Area_Bottom";
			_paddingPanel_Toolbars_Dock_Area_Bottom.Size = new Size( 942, 0 );
			_paddingPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
			// 
			// helpBox
			// 
			helpBox.Dock = DockStyle.Right;
			helpBox.Enabled = false;
			helpBox.Location = new Point( 742, 27 );
			helpBox.Margin = new Padding( 0 );
			helpBox.Name = "helpBox";
			helpBox.Size = new Size( 200, 509 );
			helpBox.TabIndex = 1;
			// 
			// ImportForm
			// 
			AcceptButton = acceptedButton;
			CancelButton = cancelledButton;
			ClientSize = new Size( 942, 536 );
			Controls.Add( paddingPanel );
			Controls.Add( helpBox );
			Controls.Add( _paddingPanel_Toolbars_Dock_Area_Left );
			Controls.Add( _paddingPanel_Toolbars_Dock_Area_Right );
			Controls.Add( _paddingPanel_Toolbars_Dock_Area_Top );
			Controls.Add( _paddingPanel_Toolbars_Dock_Area_Bottom );
			MinimumSize = new Size( 950, 570 );
			Name = "ImportForm";
			SizeGripStyle = SizeGripStyle.Show;
			Text = "Import";
			paddingPanel.ResumeLayout( false );
			mainSplitContainer.Panel1.ResumeLayout( false );
			mainSplitContainer.Panel1.PerformLayout();
			mainSplitContainer.Panel2.ResumeLayout( false );
			mainSplitContainer.Panel2.PerformLayout();
			( (ISupportInitialize)mainSplitContainer ).EndInit();
			mainSplitContainer.ResumeLayout( false );
			( (ISupportInitialize)importSessionUltraGrid ).EndInit();
			( (ISupportInitialize)mainReferenceGrid ).EndInit();
			( (ISupportInitialize)gridBindingSource ).EndInit();
			( (ISupportInitialize)toolbarsManager ).EndInit();
			ResumeLayout( false );
		}

		#endregion //Designer
	}
}
