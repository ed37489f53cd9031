/*
 * Declares the main form state that the other parts of the form read and write: the preview flags
 * and references, the knowledge organizer grid and top controls, and the active workspace, tab and
 * reference.
 */
using ZenlaNia.Citavi.PdfCrop;
using ZenlaNia.Citavi.Shell.Ribbons;
using ZenlaNia.Citavi.Shell.Settings;
using System.Collections.Generic;
namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        private Reference _aiPaperSearchActiveReference;
        /// <summary>
        /// Set for a single preview refresh. RefreshPreview clears it afterwards, and while it is
        /// non-null _tempPreviewBehaviour decides how a location is shown.
        /// </summary>
        private Location _tempDefaultLocation;
        private PreviewBehaviour _tempPreviewBehaviour;
        /// <summary>
        /// Set when a refresh is asked for while another right pane tab is active; cleared when the
        /// preview is rendered.
        /// </summary>
        private bool _refreshPreviewPending;

        internal ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.QuotationSmartRepeater quotationSmartRepeater;
        private ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.LocationSmartRepeater uriLocationsSmartRepeater;
        #region Knowledge Organizer Properties
        private ZenlaNia.Controls.UltraGrid knowledgeOrganizerGrid;
        #endregion

        #region Knowledge Organizer Upper Section Properties
        private ZenlaNia.Controls.Tree knowledgeOrganizerCategoriesTopTree;
        private ZenlaNia.Controls.UltraGrid knowledgeOrganizerKeywordsTopGrid;
        private ZenlaNia.Controls.UltraGrid knowledgeOrganizerGroupsTopGrid;
        #endregion

        /// <summary>
        /// Until this is true, the collection-change handlers leave the knowledge organizer
        /// captions untouched.
        /// </summary>
        private bool _knowledgeOrganizerInitialized;
        private Reference _activeReference;
        private Reference _activeAIReference;
        /// <summary>
        /// Maps an AI reference to the URL written back into its first location when the reference
        /// is not bound.
        /// </summary>
        private Dictionary<Reference, string> _aiReferenceOriginalUrls;
        private AiPaperSearchPreviewMode _aiPaperSearchPreviewMode;

        public KnowledgeOrganizerFilterTab ActiveKnowledgeOrganizerFilterTab { get; set; }
        public Reference ActiveReference { get; set; }
        public MainFormReferencesTabPage ActiveReferenceEditorTabPage { get; set; }
        public RightPaneTab ActiveRightPaneTab { get; set; }
        public MainFormWorkspace ActiveWorkspace { get; set; }

        public ZenlaNia.Citavi.Shell.Controls.Preview.PreviewControl PreviewControl { get; }
        public bool IsCenterPaneCollapsed { get; set; }
        public bool IsRightPaneCollapsed { get; set; }
    }
}
