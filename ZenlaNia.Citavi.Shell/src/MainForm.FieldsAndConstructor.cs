/*
 * Holds the main form's per-instance state and its constructor. The constructor runs the designer
 * setup and stops early when hosted in the designer. Otherwise it gives the abstract,
 * table-of-contents and evaluation rich-text editors the same settings, each inside a
 * BeginInit/EndInit pair, and wires their Modified, Enter and Validating handlers. It then opens
 * the form at a fixed far-off position. The explicit ISupportReferenceSelection members answer
 * from the reference filter set and the navigation grid, or forward to the class's own
 * GetFilteredReferences and GetSelectedReferences.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Desktop.Services.AI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Fields
		private List<Reference> semantic_References = new List<Reference>();
		private NotificationCollection<Reference> _references = new NotificationCollection<Reference>();
		private Dictionary<Reference, string> _aiReferenceOriginalUrls = new Dictionary<Reference, string>();
		/// <summary>
		/// Paging counters: results start at offset 0 with a limit of 10, and totalResults stays 0
		/// until it is assigned.
		/// </summary>
		int offset = 0;
		int limit = 10;
		int totalResults = 0;
		string findPapersTextEditorTemp = "";
		private RecommendationsPaperRequest recommendationsPaperRequest = null;
		private Citavi.HelperClasses.RecommendationsApiResponse recommendationsApiResponse = null;
		private bool recommendationEntry = false;
		private bool _isProcessingAiAssistantSelection = false;
		LookupReferenceIdentifierItemCollection _referenceIdentifierLookupItems = new LookupReferenceIdentifierItemCollection();
		/// <summary>
		/// Keeping each handler instance per Location is what allows a later -= with the very same
		/// delegate, since unsubscribing needs an equal delegate instance.
		/// </summary>
		private Dictionary<Location, PropertyChangedEventHandler> _locationPropertyChangedHandlers = new Dictionary<Location, PropertyChangedEventHandler>();
		private readonly List<ZenlaNia.Controls.CheckBox> _aiPaperSearchResultCheckBoxes = new List<ZenlaNia.Controls.CheckBox>();
		private AiPaperSearchPreviewMode _aiPaperSearchPreviewMode = AiPaperSearchPreviewMode.Abstract;
		private HashSet<Location> _smartRepeaterLocationSubscriptions = new HashSet<Location>();
		private readonly List<IDisposable> _ownedDisposables = new List<IDisposable>();
		private List<ReferencePropertyDescriptor> _additionalFieldsProperties = new List<ReferencePropertyDescriptor> { };
		private List<ReferencePropertyLabelEditorPair> _additionalFieldsLabelAndEditorPairs = new List<ReferencePropertyLabelEditorPair>();
		private List<ReferencePropertyLabelEditorPair> _coreFieldsLabelAndEditorPairs = new List<ReferencePropertyLabelEditorPair>();
		/// <summary>
		/// Every pending flag starts true, so each of these editors counts as needing a refresh
		/// before it is first shown.
		/// </summary>
		private bool _refreshPeriodicalEditorPending = true;
		private bool _refreshAuthorsEditorPending = true;
		private bool _refreshCollaboratorsEditorPending = true;
		private bool _refreshEditorsEditorPending = true;
		private bool _refreshOrganizationsEditorPending = true;
		private bool _refreshOthersInvolvedEditorPending = true;
		private bool _refreshTranslatorsEditorPending = true;
		private bool _refreshPublishersEditorPending = true;
		private bool _refreshSeriesTitleEditorPending = true;
		private List<Reference> _recentReferences = new List<Reference>();
		private int INDEX_OF_CHECKBOX = 0;
		private bool _refreshGroupsEditorPending = true;
		private bool _refreshKeywordsEditorPending = true;
		/// <summary>
		/// Plain objects used only as lock monitors; keeping them private and separate means lock
		/// statements on them cannot contend with locks taken on the form itself.
		/// </summary>
		private object _collectionChangedTimerLockObj = new object();
		/// <summary>
		/// Stays null until assigned; each tuple pairs a preview control with the Location it
		/// shows.
		/// </summary>
		internal List<(PreviewControl Control, Location Location)> _pdfExportPreviewTuples = null;
		private object _cleanupTimerLockObj = new object();
		/// <summary>
		/// DateTime.MinValue acts as the "not started" value until a real time is stored.
		/// </summary>
		private DateTime _disconnectionStartTime = DateTime.MinValue;
		bool shouldSetSize = false;
		/// <summary>
		/// Initial tab choices: Categories for the knowledge organizer and reference editor
		/// filters, Preview for the right pane, QuickFilter for the task planner.
		/// </summary>
		private KnowledgeOrganizerFilterTab _activeKnowledgeOrganizerFilterTab = KnowledgeOrganizerFilterTab.Categories;
		private ReferenceEditorFilterTab _activeReferenceEditorFilterTab = ReferenceEditorFilterTab.Categories;
		private RightPaneTab _activeRightPaneTab = RightPaneTab.Preview;
		private TaskPlannerFilterTab _activeTaskPlannerFilterTab = TaskPlannerFilterTab.QuickFilter;
		#endregion Fields
		#region Properties
		// ++ Main Editor
		#endregion Properties
		#region Constructors
		public MainForm() : base()
		{
			// Must run first: it creates abstractEditor, tableOfContentsEditor, evaluationEditor
			// and MainTBM, which every following line dereferences.
			InitializeComponent();
			// LicenseManager reports Designtime while the form is hosted in the Visual Studio
			// designer, so the runtime editor setup and event wiring below are skipped there.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
			#region abstractEditor
			((ISupportInitialize)(abstractEditor.Editor)).BeginInit();
			// ISupportInitialize lets the editor defer acting on these property changes until
			// EndInit, so they take effect as one batch rather than one by one.
			abstractEditor.Editor.AllowControlSpace = false;
			abstractEditor.Editor.BorderMargin = true;
			// The same "RtfEditorContextMenu" key is attached to all three editors, so they share
			// one context menu definition.
			MainTBM.SetContextMenuUltra(this.abstractEditor, "RtfEditorContextMenu");
			// With Dock set to Fill, the parent's layout decides the bounds, so the Location set
			// below only matters until docking layout runs.
			abstractEditor.Dock = DockStyle.Fill;
			abstractEditor.Editor.DoClassCleanup = false;
			abstractEditor.Editor.FittedView = true;
			abstractEditor.Editor.HorzScrollBar = false;
			abstractEditor.Editor.InServer = false;
			abstractEditor.Editor.InWebPage = false;
			abstractEditor.Editor.IsAutoSpellCheckEnabled = false;
			abstractEditor.Location = new System.Drawing.Point(0, 25);
			abstractEditor.Margin = new System.Windows.Forms.Padding(0);
			abstractEditor.Name = "abstractEditor";
			abstractEditor.Editor.PageMode = false;
			abstractEditor.Editor.PrintViewMode = false;
			abstractEditor.Editor.ReadOnlyMode = false;
			abstractEditor.Editor.RTFOutput = true;
			abstractEditor.Editor.ShowRuler = false;
			abstractEditor.Editor.ShowStatusBar = false;
			abstractEditor.Editor.ShowToolBar = false;
			abstractEditor.Editor.ShowVertRuler = false;
			abstractEditor.TabIndex = 2;
			abstractEditor.Editor.UseWindow = true;
			abstractEditor.Editor.VertScrollBar = true;
			abstractEditor.Editor.WordWrap = true;
			((ISupportInitialize)(abstractEditor.Editor)).EndInit();
			// Handlers are attached after EndInit; Modified uses the word processor's own delegate
			// type, while Enter and Validating are standard control events on the host control.
			abstractEditor.Editor.Modified += new WordProcessorControl.EventModified(abstractEditor_Modified);
			abstractEditor.Enter += new System.EventHandler(this.abstractEditor_Enter);
			// Validating receives a CancelEventArgs, so its handler can cancel to keep focus in
			// the editor.
			abstractEditor.Validating += new System.ComponentModel.CancelEventHandler(this.abstractEditor_Validating);
			#endregion
			#region tableOfContentsEditor
			((ISupportInitialize)(tableOfContentsEditor.Editor)).BeginInit();
			tableOfContentsEditor.Editor.AllowControlSpace = false;
			tableOfContentsEditor.Editor.BorderMargin = true;
			MainTBM.SetContextMenuUltra(this.tableOfContentsEditor, "RtfEditorContextMenu");
			tableOfContentsEditor.Dock = DockStyle.Fill;
			tableOfContentsEditor.Editor.DoClassCleanup = false;
			tableOfContentsEditor.Editor.FittedView = true;
			tableOfContentsEditor.Editor.HorzScrollBar = false;
			tableOfContentsEditor.Editor.InServer = false;
			tableOfContentsEditor.Editor.InWebPage = false;
			tableOfContentsEditor.Editor.IsAutoSpellCheckEnabled = false;
			tableOfContentsEditor.Location = new System.Drawing.Point(0, 25);
			tableOfContentsEditor.Margin = new System.Windows.Forms.Padding(0);
			tableOfContentsEditor.Name = "tableOfContentsEditor";
			tableOfContentsEditor.Editor.PageMode = false;
			tableOfContentsEditor.Editor.PrintViewMode = false;
			tableOfContentsEditor.Editor.ReadOnlyMode = false;
			tableOfContentsEditor.Editor.RTFOutput = true;
			tableOfContentsEditor.Editor.ShowRuler = false;
			tableOfContentsEditor.Editor.ShowStatusBar = false;
			tableOfContentsEditor.Editor.ShowToolBar = false;
			tableOfContentsEditor.Editor.ShowVertRuler = false;
			// A 372×9 size that Dock Fill replaces once the parent lays out its children.
			tableOfContentsEditor.Size = new System.Drawing.Size(372, 9);
			tableOfContentsEditor.TabIndex = 2;
			tableOfContentsEditor.Editor.UseWindow = true;
			tableOfContentsEditor.Editor.VertScrollBar = true;
			tableOfContentsEditor.Editor.WordWrap = true;
			((ISupportInitialize)(tableOfContentsEditor.Editor)).EndInit();
			// Each editor gets its own trio of handlers, so changes can be told apart per field.
			tableOfContentsEditor.Editor.Modified += new WordProcessorControl.EventModified(tableOfContentsEditor_Modified);
			tableOfContentsEditor.Enter += new System.EventHandler(this.tableOfContentsEditor_Enter);
			tableOfContentsEditor.Validating += new System.ComponentModel.CancelEventHandler(this.tableOfContentsEditor_Validating);
			#endregion
			#region evaluationEditor
			((ISupportInitialize)(evaluationEditor.Editor)).BeginInit();
			evaluationEditor.Editor.AllowControlSpace = false;
			evaluationEditor.Editor.BorderMargin = true;
			MainTBM.SetContextMenuUltra(this.evaluationEditor, "RtfEditorContextMenu");
			evaluationEditor.Dock = DockStyle.Fill;
			evaluationEditor.Editor.DoClassCleanup = false;
			evaluationEditor.Editor.FittedView = true;
			evaluationEditor.Editor.HorzScrollBar = false;
			evaluationEditor.Editor.InServer = false;
			evaluationEditor.Editor.InWebPage = false;
			evaluationEditor.Editor.IsAutoSpellCheckEnabled = false;
			// Same settings again, except that the starting offset is 20 rather than 25.
			evaluationEditor.Location = new System.Drawing.Point(0, 20);
			evaluationEditor.Margin = new System.Windows.Forms.Padding(0);
			evaluationEditor.Name = "evaluationEditor";
			evaluationEditor.Editor.PageMode = false;
			evaluationEditor.Editor.PrintViewMode = false;
			evaluationEditor.Editor.ReadOnlyMode = false;
			evaluationEditor.Editor.RTFOutput = true;
			evaluationEditor.Editor.ShowRuler = false;
			evaluationEditor.Editor.ShowStatusBar = false;
			evaluationEditor.Editor.ShowToolBar = false;
			evaluationEditor.Editor.ShowVertRuler = false;
			evaluationEditor.Size = new System.Drawing.Size(372, 279);
			evaluationEditor.TabIndex = 2;
			evaluationEditor.Editor.UseWindow = true;
			evaluationEditor.Editor.VertScrollBar = true;
			evaluationEditor.Editor.WordWrap = true;
			((ISupportInitialize)(evaluationEditor.Editor)).EndInit();
			// Same wiring pattern as the other two editors, with evaluation-specific handlers.
			evaluationEditor.Editor.Modified += new WordProcessorControl.EventModified(evaluationEditor_Modified);
			evaluationEditor.Enter += new System.EventHandler(this.evaluationEditor_Enter);
			evaluationEditor.Validating += new System.ComponentModel.CancelEventHandler(this.evaluationEditor_Validating);
			#endregion
			// Manual start position makes Windows Forms use the Location given instead of centring
			// or cascading the form, so the form opens at (10000, 10000), far beyond typical
			// screen areas.
			this.WindowState = System.Windows.Forms.FormWindowState.Normal;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Location = new System.Drawing.Point(10000, 10000);
		}
		#endregion Constructors
		#region ISupportReferenceSelection
		/// <summary>
		/// True as soon as the reference editor filter set holds any entry.
		/// </summary>
		bool ISupportReferenceSelection.HasFilter => !_referenceEditorFilterSet.IsEmpty;
		/// <summary>
		/// Compares selected rows against visible rows: 5 visible and 5 selected gives true, and 0
		/// visible with 0 selected also gives true.
		/// </summary>
		bool ISupportReferenceSelection.IsAllSelected => referenceEditorNavigationGrid.Selected.Rows.Count == referenceEditorNavigationGrid.Rows.VisibleRowCount;
		IList<Reference> ISupportReferenceSelection.GetFilteredReferences() => GetFilteredReferences();
		IList<Reference> ISupportReferenceSelection.GetSelectedReferences() => GetSelectedReferences();
		/// <summary>
		/// Static, so one filter is shared by every MainForm instance; it is null until assigned.
		/// </summary>
		public static IReferenceNavigationGridDisplayCollectionFilter NavigationGridCollectionFilter { get; set; }
		#endregion
	}
}
