/*
 * Keeps the main window's saved UI state: splitter positions and modes for each workspace, active
 * tabs, named layouts, row setups for previews and the quotation repeater, and task planner grid
 * settings. Simple values go straight through the base class's GetValue and SetValue. Several
 * setters raise Program.OnSettingsChanged only when SetValue returns true. Object-valued settings
 * are cached in private fields and built on first read: the getter tries GetValue, and if that
 * yields null it creates a default, stores it with SetValue and keeps it. LoadXml walks an XML
 * settings fragment one element at a time and assigns each recognised element through these same
 * properties, so the caching and notification rules also apply while loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;

namespace ZenlaNia.Citavi.Settings
{
    /// <summary>
    /// Settings bound to the CitaviSettingsProvider handed to the base class. The constructor does
    /// nothing else, so every cache field below starts null and is filled later, either by its
    /// getter or by LoadXml.
    /// </summary>
    public class MainFormSettings : CitaviSettingsBase
    {
        #region Variables

        /// <summary>
        /// Cache for the knowledge organizer preview composition. While it is null, the next read
        /// asks GetValue and may build and store a default.
        /// </summary>
        private KnowledgeItemComposition _knowledgeOrganizerPreviewComposition;
        /// <summary>
        /// The splitter layout caches come in groups of four per workspace (knowledge, references,
        /// AI assistant, AI paper search), one per splitter mode. Each field fills itself
        /// independently on its first read.
        /// </summary>
        private MainFormSplitterLayoutInfo _knowledgeSplitterLayoutHideLeftPane;
        private MainFormSplitterLayoutInfo _knowledgeSplitterLayoutHideRightPane;
        private MainFormSplitterLayoutInfo _knowledgeSplitterLayoutShowAllPanes;
        private MainFormSplitterLayoutInfo _knowledgeSplitterLayoutHideCenterPane;
        /// <summary>
        /// Named layouts keyed by the "key" attribute read in LoadXml. Once the getter has filled
        /// this field, every read returns the same dictionary instance, so callers change it in
        /// place.
        /// </summary>
        private Dictionary<string, MainFormLayout> _layouts;
        private BibliographyComposition _overviewBibliographyComposition;
        private KnowledgeItemComposition _quotationSmartRepeaterComposition;
        private KnowledgeItemComposition _referenceEditorQuotationPreviewComposition;
        /// <summary>
        /// Held as IEnumerable&lt;string&gt;. When nothing is stored, the getter supplies an empty
        /// List&lt;string&gt; exposed through AsEnumerable.
        /// </summary>
        private IEnumerable<string> _referenceEditorQuotationsTBMQuickTools;
        private MainFormSplitterLayoutInfo _referencesSplitterLayoutHideLeftPane;
        private MainFormSplitterLayoutInfo _referencesSplitterLayoutHideRightPane;
        private MainFormSplitterLayoutInfo _referencesSplitterLayoutShowAllPanes;
        private MainFormSplitterLayoutInfo _referencesSplitterLayoutHideCenterPane;
        private MainFormSplitterLayoutInfo _aiAssistantSplitterLayoutHideLeftPane;
        private MainFormSplitterLayoutInfo _aiAssistantSplitterLayoutHideCenterPane;
        private MainFormSplitterLayoutInfo _aiAssistantSplitterLayoutHideRightPane;
        private MainFormSplitterLayoutInfo _aiAssistantSplitterLayoutShowAllPanes;
        /// <summary>
        /// Cached filter collection. Only the getter switches AutoSort on, when it fetches or
        /// creates the collection itself; the private setter does not.
        /// </summary>
        private TaskPlannerTaskItemFilterCollection _taskPlannerTaskItemFilters;
        private MainFormSplitterLayoutInfo _aiPaperSearchSplitterLayoutHideLeftPane;
        private MainFormSplitterLayoutInfo _aiPaperSearchSplitterLayoutHideCenterPane;
        private MainFormSplitterLayoutInfo _aiPaperSearchSplitterLayoutHideRightPane;
        private MainFormSplitterLayoutInfo _aiPaperSearchSplitterLayoutShowAllPanes;
        #endregion Variables

        #region Constructors

        /// <summary>
        /// Only forwards the provider. No cached field is set up here, so nothing is read from the
        /// store until a property is first accessed.
        /// </summary>
        public MainFormSettings(CitaviSettingsProvider provider) : base(provider)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>The relative distance of the main content splitter / 1.0f = max top... 0.0f = max bottom</summary>
        [DataMember]
        public float ContentSplitterRelativeDistance
        {
            // The float splitter distances read and write the base store directly. They have no
            // cache and raise no change notification, unlike the splitter mode properties further
            // down.
            get => GetValue<float>();
            set => SetValue(value);
        }

        /// <summary>The relative distance of the main context splitter / 1.0f = max left... 0.0f = max right</summary>
        [DataMember]
        public float ContextSplitterRelativeDistance
        {
            get => GetValue<float>();
            set => SetValue(value);
        }

        /// <summary>The relative distance of the EntityLinksTextLinksSplitter / 1.0f = max left... 0.0f = max right</summary>
        [DataMember]
        public float EntityLinksTextLinksSplitterRelativeDistance
        {
            get => GetValue<float>();
            set => SetValue(value);
        }

        /// <summary>
        /// The attribute declares -1 as the default. The setter does no range check, so any
        /// integer, including one parsed from XML, is stored as given.
        /// </summary>
        [DataMember]
        [DefaultValue(-1)]
        public int ExplorerBarNavigationMaxGroupHeaders
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>The relative distance of the KeywordSplitter / 1.0f = max left... 0.0f = max right</summary>
        [DataMember]
        public float KeywordsCategoriesSplitterRelativeDistance
        {
            get => GetValue<float>();
            set => SetValue(value);
        }

        /// <summary>
        /// Active splitter mode of the knowledge workspace. Listeners are told only after SetValue
        /// returns true, and the key is the literal "MainFormKnowledgeActiveSplitterLayout", not
        /// the property name, so subscribers must match that exact string. When SetValue returns
        /// false, no event is raised.
        /// </summary>
        [DataMember]
        [DefaultValue(MainFormSplitterLayout.ShowAllPanes)]
        public MainFormSplitterLayout KnowledgeActiveSplitterLayout
        {
            get => GetValue<MainFormSplitterLayout>();
            set
            {
                //No need to set as DefaultValue
                if (!SetValue(value)) return;
                Program.OnSettingsChanged(this, "MainFormKnowledgeActiveSplitterLayout");
            }
        }

        /// <summary>
        /// Tab selections are stored without raising Program.OnSettingsChanged, and SetValue's
        /// result is ignored, unlike the splitter mode setters.
        /// </summary>
        [DataMember]
        [DefaultValue(RightPaneTab.Preview)]
        public RightPaneTab KnowledgeOrganizerActiveRightPaneTab
        {
            get => GetValue<RightPaneTab>();
            set
            {
                //No need to set as DefaultValue
                SetValue(value);
            }
        }

        [DataMember]
        [DefaultValue(KnowledgeOrganizerFilterTab.Categories)]
        public KnowledgeOrganizerFilterTab KnowledgeOrganizerActiveFilterTab
        {
            get => GetValue<KnowledgeOrganizerFilterTab>();
            set
            {
                //No need to set as DefaultValue
                SetValue(value);
            }
        }

        /// <summary>Gets or sets the knowledge organizer preview composition.</summary>
        /// <value>The knowledge organizer preview composition.</value>
        [DataMember]
        public KnowledgeItemComposition KnowledgeOrganizerPreviewComposition
        {
            // On first read, GetValue is asked for a stored composition. If none exists, a default
            // is built: the Reference row is shown; Categories, Groups, Keywords, CreatedBy and
            // ModifiedBy are hidden; page numbers are appended to the reference. That default is
            // then stored. A stored composition whose Rows.Count is not 12 goes through
            // CheckCompleteness before it is cached. Later reads return the cache with no further
            // check.
            get
            {
                if (this._knowledgeOrganizerPreviewComposition == null)
                {
                    this._knowledgeOrganizerPreviewComposition = GetValue<KnowledgeItemComposition>();
                    if (this._knowledgeOrganizerPreviewComposition == null)
                    {
                        this._knowledgeOrganizerPreviewComposition = new KnowledgeItemComposition();
                        this._knowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Reference].Visible = true;
                        this._knowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Categories].Visible = false;
                        this._knowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Groups].Visible = false;
                        this._knowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.Keywords].Visible = false;
                        this._knowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.CreatedBy].Visible = false;
                        this._knowledgeOrganizerPreviewComposition.Rows[KnowledgeItemPropertyDescriptor.ModifiedBy].Visible = false;
                        this._knowledgeOrganizerPreviewComposition.AppendPageNumbersToReference = true;
                        SetValue(this._knowledgeOrganizerPreviewComposition);
                    }
                    else if (this._knowledgeOrganizerPreviewComposition.Rows.Count != 12)
                    {
                        this._knowledgeOrganizerPreviewComposition.CheckCompleteness();
                    }
                }
                return this._knowledgeOrganizerPreviewComposition;
            }
            // Used by LoadXml. It caches the value, runs CheckCompleteness on a non-null
            // composition whose row count is not 12, then stores it. Assigning null empties the
            // cache, so the next read falls back to GetValue and, failing that, to the default.
            private set
            {
                this._knowledgeOrganizerPreviewComposition = value;
                if (this._knowledgeOrganizerPreviewComposition != null && this._knowledgeOrganizerPreviewComposition.Rows.Count != 12)
                {
                    this._knowledgeOrganizerPreviewComposition.CheckCompleteness();
                }
                SetValue(value);
            }
        }

        /// <summary>
        /// Every workspace uses the same four default pairs for its splitter modes: hide left 0f
        /// and 0.4f, hide right 0.25f and 0.75f, show all 0.25f and 0.35f, hide center 0.25f and
        /// 0f. These defaults apply only when GetValue returns null. Values loaded from XML start
        /// at 0f and 0f instead.
        /// </summary>
        [DataMember]
        public MainFormSplitterLayoutInfo KnowledgeSplitterLayoutHideLeftPane
        {
            // Three steps: return the cache if set; else take the stored value; else create the
            // default and store it with SetValue before caching. Once cached, the getter never
            // consults GetValue again.
            get
            {
                if (this._knowledgeSplitterLayoutHideLeftPane == null)
                {
                    this._knowledgeSplitterLayoutHideLeftPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._knowledgeSplitterLayoutHideLeftPane == null)
                    {
                        this._knowledgeSplitterLayoutHideLeftPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideLeftPane, 0f, 0.4f);
                        SetValue(this._knowledgeSplitterLayoutHideLeftPane);
                    }
                }
                return this._knowledgeSplitterLayoutHideLeftPane;
            }
            // Updates the cache and the store together so that the getter and the base store
            // agree. LoadXml calls this with an empty instance and then fills that instance
            // through the getter.
            private set
            {
                this._knowledgeSplitterLayoutHideLeftPane = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// Although internal, this property still takes part in data contract serialization,
        /// because the DataContractSerializer honours DataMember on non-public members.
        /// </summary>
        [DataMember]
        internal MainFormSplitterLayoutInfo KnowledgeSplitterLayoutHideRightPane
        {
            get
            {
                if (this._knowledgeSplitterLayoutHideRightPane == null)
                {
                    this._knowledgeSplitterLayoutHideRightPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._knowledgeSplitterLayoutHideRightPane == null)
                    {
                        this._knowledgeSplitterLayoutHideRightPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideRightPane, 0.25f, 0.75f);
                        SetValue(this._knowledgeSplitterLayoutHideRightPane);
                    }
                }
                return this._knowledgeSplitterLayoutHideRightPane;
            }
            private set
            {
                this._knowledgeSplitterLayoutHideRightPane = value;
                SetValue(value);
            }
        }

        [DataMember]
        public MainFormSplitterLayoutInfo KnowledgeSplitterLayoutShowAllPanes
        {
            get
            {
                if (this._knowledgeSplitterLayoutShowAllPanes == null)
                {
                    this._knowledgeSplitterLayoutShowAllPanes = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._knowledgeSplitterLayoutShowAllPanes == null)
                    {
                        this._knowledgeSplitterLayoutShowAllPanes = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.ShowAllPanes, 0.25f, 0.35f);
                        SetValue(this._knowledgeSplitterLayoutShowAllPanes);
                    }
                }
                return this._knowledgeSplitterLayoutShowAllPanes;
            }
            private set
            {
                this._knowledgeSplitterLayoutShowAllPanes = value;
                SetValue(value);
            }
        }

        [DataMember]
        public MainFormSplitterLayoutInfo KnowledgeSplitterLayoutHideCenterPane
        {
            get
            {
                if (this._knowledgeSplitterLayoutHideCenterPane == null)
                {
                    this._knowledgeSplitterLayoutHideCenterPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._knowledgeSplitterLayoutHideCenterPane == null)
                    {
                        this._knowledgeSplitterLayoutHideCenterPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideCenterPane, 0.25f, 0f);
                        SetValue(this._knowledgeSplitterLayoutHideCenterPane);
                    }
                }
                return this._knowledgeSplitterLayoutHideCenterPane;
            }
            private set
            {
                this._knowledgeSplitterLayoutHideCenterPane = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// When nothing is stored, an empty dictionary is created and stored, so callers never
        /// receive null and can add entries at once.
        /// </summary>
        [DataMember]
        public Dictionary<string, MainFormLayout> Layouts
        {
            get
            {
                if (this._layouts == null)
                {
                    this._layouts = GetValue<Dictionary<string, MainFormLayout>>();
                    if (this._layouts == null)
                    {
                        this._layouts = new Dictionary<string, MainFormLayout>();
                        SetValue(this._layouts);
                    }
                }
                return this._layouts;
            }
            private set
            {
                this._layouts = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// Overview bibliography composition. Its completeness check expects 52 rows, where the
        /// knowledge compositions expect 12.
        /// </summary>
        [DataMember]
        public BibliographyComposition OverviewBibliographyComposition
        {
            // A default created here is first stored and then handed to
            // MainForm.ResetOverviewBibliographyComposition, which works on the cached instance.
            // After either branch, the null-Property test and the UseLargeTitlePreview assignment
            // run on every read.
            get
            {
                if (this._overviewBibliographyComposition == null)
                {
                    this._overviewBibliographyComposition = GetValue<BibliographyComposition>();
                    if (this._overviewBibliographyComposition == null)
                    {
                        this._overviewBibliographyComposition = new BibliographyComposition();
                        SetValue(this._overviewBibliographyComposition);
                        MainForm.ResetOverviewBibliographyComposition(this._overviewBibliographyComposition);
                    }
                }
                else if (this._overviewBibliographyComposition.Rows.Count != 52)
                {
                    this._overviewBibliographyComposition.CheckCompleteness();
                }
                // If any row has a null Property, the whole composition is reset rather than
                // repaired, and the reset state is stored again. Any() stops at the first such
                // row.
                if (this._overviewBibliographyComposition.Rows.Where(row => row.Property == null).Any())
                {
                    this._overviewBibliographyComposition.Reset();
                    SetValue(this._overviewBibliographyComposition);
                }
                // Runs on every read, so any stored or assigned value for this flag is overridden
                // before the caller sees it.
                this._overviewBibliographyComposition.UseLargeTitlePreview = true; // Citavi 3.0.0.0
                return this._overviewBibliographyComposition;
            }
            // Internal setter. It checks a non-null composition against 52 rows before storing it.
            // A null value empties the cache, and the next read rebuilds the composition through
            // GetValue or the default path.
            internal set
            {
                this._overviewBibliographyComposition = value;
                if (this._overviewBibliographyComposition != null && this._overviewBibliographyComposition.Rows.Count != 52)
                    this._overviewBibliographyComposition.CheckCompleteness();
                SetValue(value);
            }
        }

        [DataMember]
        public KnowledgeItemComposition QuotationSmartRepeaterComposition
        {
            // The default here is a plain KnowledgeItemComposition with no row visibility changed,
            // unlike the knowledge organizer preview default. A stored composition is checked
            // against 12 rows only on the first read.
            get
            {
                if (this._quotationSmartRepeaterComposition == null)
                {
                    this._quotationSmartRepeaterComposition = GetValue<KnowledgeItemComposition>();
                    if (this._quotationSmartRepeaterComposition == null)
                    {
                        this._quotationSmartRepeaterComposition = new KnowledgeItemComposition();
                        SetValue(this._quotationSmartRepeaterComposition);
                    }
                    else if (this._quotationSmartRepeaterComposition.Rows.Count != 12)
                    {
                        this._quotationSmartRepeaterComposition.CheckCompleteness();
                    }
                }
                return this._quotationSmartRepeaterComposition;
            }
            // Same rule as the preview composition's setter: a null value empties the cache, and
            // any other row count than 12 triggers CheckCompleteness before the value is stored.
            private set
            {
                this._quotationSmartRepeaterComposition = value;
                if (this._quotationSmartRepeaterComposition != null && this._quotationSmartRepeaterComposition.Rows.Count != 12)
                {
                    this._quotationSmartRepeaterComposition.CheckCompleteness();
                }
                SetValue(value);
            }
        }

        /// <summary>
        /// The notification key comes from nameof, so it equals the property name; renaming the
        /// property changes the key that listeners see.
        /// </summary>
        [DataMember]
        public bool QuotationSmartRepeaterShowCoreStatementOnly
        {
            get => GetValue<bool>();
            set
            {
                //No need to set as DefaultValue
                if (!SetValue(value)) return;
                Program.OnSettingsChanged(this, nameof(QuotationSmartRepeaterShowCoreStatementOnly));
            }
        }

        /// <summary>
        /// The declared default is QuickHelp, while the knowledge organizer's right pane defaults
        /// to Preview.
        /// </summary>
        [DataMember]
        [DefaultValue(RightPaneTab.QuickHelp)]
        internal RightPaneTab ReferencesActiveRightPaneTab
        {
            get => GetValue<RightPaneTab>();
            set
            {
                //No need to set as DefaultValue
                SetValue(value);
            }
        }

        /// <summary>
        /// Active splitter mode of the references workspace, announced under
        /// "MainFormReferencesActiveSplitterLayout" only when SetValue returns true.
        /// </summary>
        [DataMember]
        [DefaultValue(MainFormSplitterLayout.ShowAllPanes)]
        public MainFormSplitterLayout ReferencesActiveSplitterLayout
        {
            get => GetValue<MainFormSplitterLayout>();
            set
            {
                //No need to set as DefaultValue
                if (!SetValue(value)) return;
                Program.OnSettingsChanged(this, "MainFormReferencesActiveSplitterLayout");
            }
        }

        [DataMember]
        [DefaultValue(ReferenceEditorFilterTab.Categories)]
        internal ReferenceEditorFilterTab ReferenceEditorActiveFilterTab
        {
            get => GetValue<ReferenceEditorFilterTab>();
            set
            {
                //No need to set as DefaultValue
                SetValue(value);
            }
        }

        [DataMember]
        [DefaultValue(ReferenceEditorPreviewContentType.Location)]
        internal ReferenceEditorPreviewContentType ReferenceEditorActivePreviewContentType
        {
            get => GetValue<ReferenceEditorPreviewContentType>();
            set
            {
                //No need to set as DefaultValue
                SetValue(value);
            }
        }

        [DataMember]
        public bool ReferenceEditorFilterTabsVisible
        {
            get => GetValue<bool>();
            set
            {
                //No need to set as DefaultValue
                if (!SetValue(value)) return;
                Program.OnSettingsChanged(this, nameof(ReferenceEditorFilterTabsVisible));
            }
        }

        /// <summary>
        /// Stored without notification, and SetValue's result is ignored.
        /// </summary>
        [DataMember]

        public float ReferenceEditorNavigationSplitterRelativeDistance
        {
            get => GetValue<float>();
            set
            {
                //No need to set as DefaultValue
                SetValue(value);
            }
        }

        /// <summary>
        /// Not a DataMember and never goes through GetValue or SetValue, so it is neither loaded
        /// nor saved and lasts only as long as this object. LazyInitializer.EnsureInitialized
        /// builds it on first read. If first reads race, the factory may run more than once, but
        /// only one result is kept and returned to every caller.
        /// </summary>
        public KnowledgeItemComposition ReferenceEditorQuotationPreviewComposition => LazyInitializer.EnsureInitialized(ref this._referenceEditorQuotationPreviewComposition, () =>
        {
            var defaultComposition = new KnowledgeItemComposition();
            defaultComposition = new KnowledgeItemComposition();

            // Turns on Categories, Groups, Keywords, ImageDescription, CreatedBy and ModifiedBy,
            // several of which the knowledge organizer preview default hides. All other rows keep
            // whatever KnowledgeItemComposition sets on construction.
            defaultComposition.Rows[KnowledgeItemPropertyDescriptor.Categories].Visible = true;
            defaultComposition.Rows[KnowledgeItemPropertyDescriptor.Groups].Visible = true;
            defaultComposition.Rows[KnowledgeItemPropertyDescriptor.Keywords].Visible = true;
            defaultComposition.Rows[KnowledgeItemPropertyDescriptor.ImageDescription].Visible = true;
            defaultComposition.Rows[KnowledgeItemPropertyDescriptor.CreatedBy].Visible = true;
            defaultComposition.Rows[KnowledgeItemPropertyDescriptor.ModifiedBy].Visible = true;

            return defaultComposition;
        });

        [DataMember]
        public IEnumerable<string> ReferenceEditorQuotationsTBMQuickTools
        {
            // Same lazy pattern as the object settings above. If nothing is stored, an empty
            // sequence is created and stored, so readers can enumerate it without a null check.
            get
            {
                if (this._referenceEditorQuotationsTBMQuickTools == null)
                {
                    this._referenceEditorQuotationsTBMQuickTools = GetValue<IEnumerable<string>>();
                    if (this._referenceEditorQuotationsTBMQuickTools == null)
                    {
                        this._referenceEditorQuotationsTBMQuickTools = new List<string>().AsEnumerable();
                        SetValue(this._referenceEditorQuotationsTBMQuickTools);
                    }
                }

                return this._referenceEditorQuotationsTBMQuickTools;
            }
            // The cache is updated before SetValue, so the getter returns the new sequence even
            // when SetValue returns false; only the notification depends on that result. Assigning
            // null empties the cache, and the next read goes back to GetValue.
            set
            {
                this._referenceEditorQuotationsTBMQuickTools = value;
                if (!SetValue(value)) return;
                Program.OnSettingsChanged(this, nameof(ReferenceEditorQuotationsTBMQuickTools));
            }
        }

        [DataMember]
        public MainFormSplitterLayoutInfo ReferencesSplitterLayoutHideLeftPane
        {
            get
            {
                if (this._referencesSplitterLayoutHideLeftPane == null)
                {
                    this._referencesSplitterLayoutHideLeftPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._referencesSplitterLayoutHideLeftPane == null)
                    {
                        this._referencesSplitterLayoutHideLeftPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideLeftPane, 0f, 0.4f);
                        SetValue(this._referencesSplitterLayoutHideLeftPane);
                    }
                }
                return this._referencesSplitterLayoutHideLeftPane;
            }
            // Public setter, whereas the matching knowledge workspace property has a private one.
            // Outside code can therefore replace this layout directly, with no notification.
            set
            {
                this._referencesSplitterLayoutHideLeftPane = value;
                SetValue(value);
            }
        }

        [DataMember]
        internal MainFormSplitterLayoutInfo ReferencesSplitterLayoutHideRightPane
        {
            get
            {
                if (this._referencesSplitterLayoutHideRightPane == null)
                {
                    this._referencesSplitterLayoutHideRightPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._referencesSplitterLayoutHideRightPane == null)
                    {
                        this._referencesSplitterLayoutHideRightPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideRightPane, 0.25f, 0.75f);
                        SetValue(this._referencesSplitterLayoutHideRightPane);
                    }
                }
                return this._referencesSplitterLayoutHideRightPane;
            }
            private set
            {
                this._referencesSplitterLayoutHideRightPane = value;
                SetValue(value);
            }
        }

        [DataMember]
        public MainFormSplitterLayoutInfo ReferencesSplitterLayoutShowAllPanes
        {
            get
            {
                if (this._referencesSplitterLayoutShowAllPanes == null)
                {
                    this._referencesSplitterLayoutShowAllPanes = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._referencesSplitterLayoutShowAllPanes == null)
                    {
                        this._referencesSplitterLayoutShowAllPanes = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.ShowAllPanes, 0.25f, 0.35f);
                        SetValue(this._referencesSplitterLayoutShowAllPanes);
                    }
                }
                return this._referencesSplitterLayoutShowAllPanes;
            }
            private set
            {
                this._referencesSplitterLayoutShowAllPanes = value;
                SetValue(value);
            }
        }

        [DataMember]
        internal MainFormSplitterLayoutInfo ReferencesSplitterLayoutHideCenterPane
        {
            get
            {
                if (this._referencesSplitterLayoutHideCenterPane == null)
                {
                    this._referencesSplitterLayoutHideCenterPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._referencesSplitterLayoutHideCenterPane == null)
                    {
                        this._referencesSplitterLayoutHideCenterPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideCenterPane, 0.25f, 0f);
                        SetValue(this._referencesSplitterLayoutHideCenterPane);
                    }
                }
                return this._referencesSplitterLayoutHideCenterPane;
            }
            private set
            {
                this._referencesSplitterLayoutHideCenterPane = value;
                SetValue(value);
            }
        }

        /// <summary>Gets or sets a value indicating whether [show active reference in citation style].</summary>
        /// <value>
        ///   <c>true</c> if [show active reference in citation style]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool ShowActiveReferenceInCitationStyle
        {
            get => GetValue<bool>();
            set
            {
                //No need to set as DefaultValue
                if (!SetValue(value)) return;
                Program.OnSettingsChanged(this, nameof(ShowActiveReferenceInCitationStyle));
            }
        }

        /// <summary>
        /// The attribute declares true as the default. The value is read and written without a
        /// cache or notification.
        /// </summary>
        [DataMember]
        [DefaultValue(true)]
        public bool ScriptErrorsSuppressed
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        [DataMember]
        public float TableOfContentsEvaluationSplitterRelativeDistance
        {
            get => GetValue<float>();
            set => SetValue(value);
        }

        [DataMember]
        public float TasksAndLocationsSplitterRelativeDistance
        {
            get => GetValue<float>();
            set => SetValue(value);
        }

        /// <summary>
        /// Active splitter mode of the task planner, announced under
        /// "MainFormTaskPlannerActiveSplitterLayout" only when SetValue returns true.
        /// </summary>
        [DataMember]
        [DefaultValue(MainFormSplitterLayout.ShowAllPanes)]
        public MainFormSplitterLayout TaskPlannerActiveSplitterLayout
        {
            get => GetValue<MainFormSplitterLayout>();
            set
            {
                //No need to set as DefaultValue
                if (!SetValue(value)) return;
                Program.OnSettingsChanged(this, "MainFormTaskPlannerActiveSplitterLayout");
            }
        }

        [DataMember]
        public ColumnDescriptorCollection TaskPlannerGridColumnDescriptors
        {
            // There is no cache field: each read calls GetValueOrCreateInstance, so the column
            // descriptors are always taken from the base store rather than from a field on this
            // object.
            get => GetValueOrCreateInstance<ColumnDescriptorCollection>();
            private set => SetValue(value);
        }
        
        /// <summary>Gets or sets the task planner filters.</summary>
        /// <value>The task planner filters.</value>
        [DataMember]
        public TaskPlannerTaskItemFilterCollection TaskPlannerTaskItemFilters
        {
            get
            {
                if (this._taskPlannerTaskItemFilters == null)
                {
                    // The collection gets AutoSort set to true before it is cached. A collection
                    // assigned through the private setter, as LoadXml does, keeps whatever
                    // AutoSort value it already has, because the getter then returns the cache
                    // without passing here.
                    this._taskPlannerTaskItemFilters = GetValueOrCreateInstance<TaskPlannerTaskItemFilterCollection>();
                    this._taskPlannerTaskItemFilters.AutoSort = true;
                }
                return this._taskPlannerTaskItemFilters;
            }
            private set
            {
                this._taskPlannerTaskItemFilters = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// AI assistant workspace layouts use the same default pairs as the knowledge and
        /// references workspaces. LoadXml has no case for any AI workspace setting, so these are
        /// filled only from the store or the defaults.
        /// </summary>
        [DataMember]
        public MainFormSplitterLayoutInfo AiAssistantSplitterLayoutShowAllPanes
        {
            get
            {
                if (this._aiAssistantSplitterLayoutShowAllPanes == null)
                {
                    this._aiAssistantSplitterLayoutShowAllPanes = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._aiAssistantSplitterLayoutShowAllPanes == null)
                    {
                        this._aiAssistantSplitterLayoutShowAllPanes = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.ShowAllPanes, 0.25f, 0.35f);
                        SetValue(this._aiAssistantSplitterLayoutShowAllPanes);
                    }
                }
                return _aiAssistantSplitterLayoutShowAllPanes;
            }
            private set
            {
                this._aiAssistantSplitterLayoutShowAllPanes = value;
                SetValue(value);
            }
        }

        /// <summary>Gets or sets the splitter layout for hiding the left pane.</summary>
        /// <value>
        /// The splitter layout for hiding the left pane.
        /// </value>
        [DataMember]
        public MainFormSplitterLayoutInfo AiAssistantSplitterLayoutHideLeftPane
        {
            get
            {
                if (this._aiAssistantSplitterLayoutHideLeftPane == null)
                {
                    this._aiAssistantSplitterLayoutHideLeftPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._aiAssistantSplitterLayoutHideLeftPane == null)
                    {
                        this._aiAssistantSplitterLayoutHideLeftPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideLeftPane, 0f, 0.4f);
                        SetValue(this._aiAssistantSplitterLayoutHideLeftPane);
                    }
                }
                return this._aiAssistantSplitterLayoutHideLeftPane;
            }
            // Public setter, unlike the private setters of the other AI assistant layouts, so
            // outside code can replace this one. No notification is raised.
            set
            {
                this._aiAssistantSplitterLayoutHideLeftPane = value;
                SetValue(value);
            }
        }

        [DataMember]
        internal MainFormSplitterLayoutInfo AiAssistantSplitterLayoutHideCenterPane
        {
            get
            {
                if (this._aiAssistantSplitterLayoutHideCenterPane == null)
                {
                    this._aiAssistantSplitterLayoutHideCenterPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._aiAssistantSplitterLayoutHideCenterPane == null)
                    {
                        this._aiAssistantSplitterLayoutHideCenterPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideCenterPane, 0.25f, 0f);
                        SetValue(this._aiAssistantSplitterLayoutHideCenterPane);
                    }
                }
                return this._aiAssistantSplitterLayoutHideCenterPane;
            }
            private set
            {
                this._aiAssistantSplitterLayoutHideCenterPane = value;
                SetValue(value);
            }
        }

        [DataMember]
        internal MainFormSplitterLayoutInfo AiAssistantSplitterLayoutHideRightPane
        {
            get
            {
                if (this._aiAssistantSplitterLayoutHideRightPane == null)
                {
                    this._aiAssistantSplitterLayoutHideRightPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._aiAssistantSplitterLayoutHideRightPane == null)
                    {
                        this._aiAssistantSplitterLayoutHideRightPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideRightPane, 0.25f, 0.75f);
                        SetValue(this._aiAssistantSplitterLayoutHideRightPane);
                    }
                }
                return this._aiAssistantSplitterLayoutHideRightPane;
            }
            private set
            {
                this._aiAssistantSplitterLayoutHideRightPane = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// Active splitter mode of the AI assistant, announced under
        /// "MainFormAiAssistantActiveSplitterLayout" only when SetValue returns true.
        /// </summary>
        [DataMember]
        [DefaultValue(MainFormSplitterLayout.ShowAllPanes)]
        public MainFormSplitterLayout AiAssistantActiveSplitterLayout
        {
            get => GetValue<MainFormSplitterLayout>();
            set
            {
                //No need to set as DefaultValue
                if (!SetValue(value)) return;
                Program.OnSettingsChanged(this, "MainFormAiAssistantActiveSplitterLayout");
            }
        }
        /// <summary>
        /// AI paper search layouts repeat the same lazy pattern and default pairs. Each of the four
        /// modes has its own cache field.
        /// </summary>
        [DataMember]
        public MainFormSplitterLayoutInfo AiPaperSearchSplitterLayoutShowAllPanes
        {
            get
            {
                if (this._aiPaperSearchSplitterLayoutShowAllPanes == null)
                {
                    this._aiPaperSearchSplitterLayoutShowAllPanes = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._aiPaperSearchSplitterLayoutShowAllPanes == null)
                    {
                        this._aiPaperSearchSplitterLayoutShowAllPanes = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.ShowAllPanes, 0.25f, 0.35f);
                        SetValue(this._aiPaperSearchSplitterLayoutShowAllPanes);
                    }
                }
                return _aiPaperSearchSplitterLayoutShowAllPanes;
            }
            private set
            {
                this._aiPaperSearchSplitterLayoutShowAllPanes = value;
                SetValue(value);
            }
        }

        [DataMember]
        public MainFormSplitterLayoutInfo AiPaperSearchSplitterLayoutHideLeftPane
        {
            get
            {
                if (this._aiPaperSearchSplitterLayoutHideLeftPane == null)
                {
                    this._aiPaperSearchSplitterLayoutHideLeftPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._aiPaperSearchSplitterLayoutHideLeftPane == null)
                    {
                        this._aiPaperSearchSplitterLayoutHideLeftPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideLeftPane, 0f, 0.4f);
                        SetValue(this._aiPaperSearchSplitterLayoutHideLeftPane);
                    }
                }
                return this._aiPaperSearchSplitterLayoutHideLeftPane;
            }
            private set
            {
                this._aiPaperSearchSplitterLayoutHideLeftPane = value;
                SetValue(value);
            }
        }

        [DataMember]
        internal MainFormSplitterLayoutInfo AiPaperSearchSplitterLayoutHideCenterPane
        {
            get
            {
                if (this._aiPaperSearchSplitterLayoutHideCenterPane == null)
                {
                    this._aiPaperSearchSplitterLayoutHideCenterPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._aiPaperSearchSplitterLayoutHideCenterPane == null)
                    {
                        this._aiPaperSearchSplitterLayoutHideCenterPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideCenterPane, 0.25f, 0f);
                        SetValue(this._aiPaperSearchSplitterLayoutHideCenterPane);
                    }
                }
                return this._aiPaperSearchSplitterLayoutHideCenterPane;
            }
            private set
            {
                this._aiPaperSearchSplitterLayoutHideCenterPane = value;
                SetValue(value);
            }
        }

        [DataMember]
        internal MainFormSplitterLayoutInfo AiPaperSearchSplitterLayoutHideRightPane
        {
            get
            {
                if (this._aiPaperSearchSplitterLayoutHideRightPane == null)
                {
                    this._aiPaperSearchSplitterLayoutHideRightPane = GetValue<MainFormSplitterLayoutInfo>();
                    if (this._aiPaperSearchSplitterLayoutHideRightPane == null)
                    {
                        this._aiPaperSearchSplitterLayoutHideRightPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideRightPane, 0.25f, 0.75f);
                        SetValue(this._aiPaperSearchSplitterLayoutHideRightPane);
                    }
                }
                return this._aiPaperSearchSplitterLayoutHideRightPane;
            }
            private set
            {
                this._aiPaperSearchSplitterLayoutHideRightPane = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// Active splitter mode of AI paper search, announced under
        /// "MainFormAiPaperSearchActiveSplitterLayout" only when SetValue returns true.
        /// </summary>
        [DataMember]
        [DefaultValue(MainFormSplitterLayout.ShowAllPanes)]
        public MainFormSplitterLayout AiPaperSearchActiveSplitterLayout
        {
            get => GetValue<MainFormSplitterLayout>();
            set
            {
                //No need to set as DefaultValue
                if (!SetValue(value)) return;
                Program.OnSettingsChanged(this, "MainFormAiPaperSearchActiveSplitterLayout");
            }
        }
        #endregion Properties

        /// <summary>
        /// Reads child elements until XmlReaderUtility.ReadToElement returns false, and picks a
        /// case by element name. Each element is handled in its own try block, so one bad value is
        /// reported and loading moves on; settings already applied stay applied. Complex values are
        /// read through ReadSubtree, which keeps the nested LoadXml inside that element. Disposing
        /// the subtree reader leaves the outer reader on the element's end tag. The version is
        /// passed to the composition, layout and splitter loaders, but not to the two task planner
        /// collections.
        /// </summary>
        internal void LoadXml(XmlReader r, Version version)
        {
            while(XmlReaderUtility.ReadToElement(r))
            {
                try
                {
                    // There is no default branch, so an element with an unknown name matches no
                    // case and nothing is assigned for it.
                    switch (r.Name)
                    {
                        case "ContentSplitterRelativeDistance":
                            // ReadElementContentAsFloat parses with XML number rules, independent
                            // of the current culture. Text such as "0,5" throws a FormatException,
                            // which the catch at the end reports.
                            ContentSplitterRelativeDistance = r.ReadElementContentAsFloat();
                            break;
                        case "ContextSplitterRelativeDistance":
                            ContextSplitterRelativeDistance = r.ReadElementContentAsFloat();
                            break;
                        case "EntityLinksTextLinksSplitterRelativeDistance":
                            EntityLinksTextLinksSplitterRelativeDistance = r.ReadElementContentAsFloat();
                            break;
                        case "ExplorerBarNavigationMaxGroupHeaders":
                            ExplorerBarNavigationMaxGroupHeaders = r.ReadElementContentAsInt();
                            break;
                        case "KeywordsCategoriesSplitterRelativeDistance":
                            KeywordsCategoriesSplitterRelativeDistance = r.ReadElementContentAsFloat();
                            break;
                        case "KnowledgeActiveSplitterLayout":
                            // Setting these enum properties during load goes through their normal
                            // setters, so a value that SetValue accepts also raises
                            // Program.OnSettingsChanged while loading.
                            KnowledgeActiveSplitterLayout = XmlReaderUtility.ReadEnum<MainFormSplitterLayout>(r);
                            break;
                        case "KnowledgeOrganizerActiveFilterTab":
                            KnowledgeOrganizerActiveFilterTab =XmlReaderUtility.ReadEnum<KnowledgeOrganizerFilterTab>(r);
                            break;
                        case "KnowledgeOrganizerActiveRightPaneTab":
                            KnowledgeOrganizerActiveRightPaneTab = XmlReaderUtility.ReadEnum<RightPaneTab>(r);
                            break;
                        case "KnowledgeOrganizerPreviewComposition":
                            // Steps in order: assign a fresh composition through the private
                            // setter, whose row check sees the empty instance; read its content;
                            // recheck the row count now that rows have been loaded; then force
                            // page numbers on the reference, whatever the XML said.
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                KnowledgeOrganizerPreviewComposition = new KnowledgeItemComposition();
                                KnowledgeOrganizerPreviewComposition.LoadXml(subtreeReader, version);
                                if (KnowledgeOrganizerPreviewComposition.Rows.Count != 12)
                                {
                                    KnowledgeOrganizerPreviewComposition.CheckCompleteness();
                                }
                                KnowledgeOrganizerPreviewComposition.AppendPageNumbersToReference = true;
                            }
                            break;
                        case "KnowledgeSplitterLayoutHideLeftPane":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                // The placeholder starts at 0f and 0f. The getter on the next line
                                // returns this same cached instance, because the field is no
                                // longer null, so LoadXml fills the object just assigned. Any
                                // values absent from the XML stay at zero rather than taking the
                                // getter defaults.
                                KnowledgeSplitterLayoutHideLeftPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideLeftPane, 0.0f, 0.0f);
                                KnowledgeSplitterLayoutHideLeftPane.LoadXml(subtreeReader, version);
                            }
                            break;
                        case "KnowledgeSplitterLayoutHideRightPane":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                KnowledgeSplitterLayoutHideRightPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideRightPane, 0.0f, 0.0f);
                                KnowledgeSplitterLayoutHideRightPane.LoadXml(subtreeReader, version);
                            }
                            break;
                        case "KnowledgeSplitterLayoutShowAllPanes":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                KnowledgeSplitterLayoutShowAllPanes = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.ShowAllPanes, 0.0f, 0.0f);
                                KnowledgeSplitterLayoutShowAllPanes.LoadXml(subtreeReader, version);
                            }
                            break;
                        case "KnowledgeSplitterLayoutHideCenterPane":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                KnowledgeSplitterLayoutHideCenterPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideCenterPane, 0.0f, 0.0f);
                                KnowledgeSplitterLayoutHideCenterPane.LoadXml(subtreeReader, version);
                            }
                            break;
                        case "Layouts":
                            // A new dictionary replaces all earlier layouts before any entry is
                            // read. An empty Layouts element therefore leaves no layouts, and a
                            // failure partway leaves only those read so far.
                            Layouts = new Dictionary<string, MainFormLayout>();
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                // ReadToFollowing searches forward in document order within the
                                // subtree, so it finds Layout elements at any depth, not only
                                // direct children.
                                while (subtreeReader.ReadToFollowing("Layout"))
                                {
                                    // GetAttribute returns null when "key" is missing. Layouts.Add
                                    // then throws ArgumentNullException, and a repeated key throws
                                    // ArgumentException. Either one ends the Layouts case through
                                    // the outer catch and keeps the entries added before it.
                                    var name = subtreeReader.GetAttribute("key");
                                    // Puts the reader back on the Layout element node, which is
                                    // where ReadSubtree must be called.
                                    subtreeReader.MoveToElement();
                                    using (var layoutSubtreeReader = subtreeReader.ReadSubtree())
                                    {
                                        var mainFormLayout = new MainFormLayout();
                                        mainFormLayout.LoadXml(layoutSubtreeReader, version);
                                        Layouts.Add(name, mainFormLayout);
                                    }
                                }
                            }
                            break;
                        case "OverviewBibliographyComposition":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                // Loaded through the internal setter, whose 52-row check runs on
                                // the empty instance first. After reading, the ShortTitle row is
                                // hidden and the large title preview is switched on, whatever the
                                // XML contained.
                                OverviewBibliographyComposition = new BibliographyComposition();
                                OverviewBibliographyComposition.LoadXml(subtreeReader, version);
                                if (OverviewBibliographyComposition.Rows.Count != 12)
                                {
                                    OverviewBibliographyComposition.CheckCompleteness();
                                }
                                OverviewBibliographyComposition.Rows[ReferencePropertyDescriptor.ShortTitle].Visible = false; //Citavi 3
                                OverviewBibliographyComposition.UseLargeTitlePreview = true; // Citavi 3.0.0.0
                            }
                            break;
                        case "QuotationSmartRepeaterComposition":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                // After reading, AppendPageNumbersToReference is forced to false,
                                // the opposite of the knowledge organizer preview at its matching
                                // step.
                                QuotationSmartRepeaterComposition = new KnowledgeItemComposition();
                                QuotationSmartRepeaterComposition.LoadXml(subtreeReader, version);
                                if (QuotationSmartRepeaterComposition.Rows.Count != 12)
                                {
                                    QuotationSmartRepeaterComposition.CheckCompleteness();
                                }
                                QuotationSmartRepeaterComposition.AppendPageNumbersToReference = false;
                            }
                            break;
                        case "QuotationSmartRepeaterShowCoreStatementOnly":
                            // ReadElementContentAsBoolean accepts "true", "false", "1" and "0";
                            // any other text throws and is reported by the catch below.
                            QuotationSmartRepeaterShowCoreStatementOnly = r.ReadElementContentAsBoolean();
                            break;
                        case "ReferenceEditorActivePreviewContentType":
                            ReferenceEditorActivePreviewContentType = XmlReaderUtility.ReadEnum<ReferenceEditorPreviewContentType>(r);
                            break;
                        case "ReferenceEditorFilterTabsVisible":
                            ReferenceEditorFilterTabsVisible = r.ReadElementContentAsBoolean();
                            break;
                        case "ReferencesActiveRightPaneTab":
                            ReferencesActiveRightPaneTab = XmlReaderUtility.ReadEnum<RightPaneTab>(r);
                            break;
                        case "ReferencesPreviewActiveContent":
                            // Removed, not used anymore
                            break;
                        case "ReferencesActiveSplitterLayout":
                            ReferencesActiveSplitterLayout = XmlReaderUtility.ReadEnum<MainFormSplitterLayout>(r);
                            break;
                        case "ReferenceEditorNavigationSplitterRelativeDistance":
                            ReferenceEditorNavigationSplitterRelativeDistance = r.ReadElementContentAsFloat();
                            break;
                        case "ReferencesSplitterLayoutHideLeftPane":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                // The references workspace layouts load the same way as the
                                // knowledge ones: an empty placeholder is assigned, then filled
                                // through the getter, which returns that same cached instance.
                                ReferencesSplitterLayoutHideLeftPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideLeftPane, 0.0f, 0.0f);
                                ReferencesSplitterLayoutHideLeftPane.LoadXml(subtreeReader, version);
                            }
                            break;
                        case "ReferencesSplitterLayoutHideRightPane":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                ReferencesSplitterLayoutHideRightPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideRightPane, 0.0f, 0.0f);
                                ReferencesSplitterLayoutHideRightPane.LoadXml(subtreeReader, version);
                            }
                            break;
                        case "ReferencesSplitterLayoutShowAllPanes":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                ReferencesSplitterLayoutShowAllPanes = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.ShowAllPanes, 0.0f, 0.0f);
                                ReferencesSplitterLayoutShowAllPanes.LoadXml(subtreeReader, version);
                            }
                            break;
                        case "ReferencesSplitterLayoutHideCenterPane":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                ReferencesSplitterLayoutHideCenterPane = new MainFormSplitterLayoutInfo(MainFormSplitterLayout.HideCenterPane, 0.0f, 0.0f);
                                ReferencesSplitterLayoutHideCenterPane.LoadXml(subtreeReader, version);
                            }
                            break;
                        case "ScriptErrorsSuppressed":
                            ScriptErrorsSuppressed = r.ReadElementContentAsBoolean();
                            break;
                        case "ShowActiveReferenceInCitationStyle":
                            ShowActiveReferenceInCitationStyle = r.ReadElementContentAsBoolean();
                            break;
                        case "TableOfContentsEvaluationSplitterRelativeDistance":
                            TableOfContentsEvaluationSplitterRelativeDistance = r.ReadElementContentAsFloat();
                            break;
                        case "TasksAndLocationsSplitterRelativeDistance":
                            TasksAndLocationsSplitterRelativeDistance = r.ReadElementContentAsFloat();
                            break;
                        case "TaskPlannerActiveSplitterLayout":
                            TaskPlannerActiveSplitterLayout = XmlReaderUtility.ReadEnum<MainFormSplitterLayout>(r);
                            break;
                        case "TaskPlannerGridColumnDescriptors":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                // Assigned through the private setter, then filled through the
                                // getter's GetValueOrCreateInstance result. No version is passed
                                // to this loader.
                                TaskPlannerGridColumnDescriptors = new ColumnDescriptorCollection();
                                TaskPlannerGridColumnDescriptors.LoadXml(subtreeReader);
                            }
                            break;
                        case "TaskPlannerTaskItemFilters":
                            using (var subtreeReader = r.ReadSubtree())
                            {
                                // The collection is assigned through the setter, so the getter
                                // never runs its AutoSort step for it and the new instance keeps
                                // its constructor's AutoSort value.
                                TaskPlannerTaskItemFilters = new TaskPlannerTaskItemFilterCollection();
                                TaskPlannerTaskItemFilters.LoadXml(subtreeReader);
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged as handled, at Error severity, with a description
                    // pair. The while loop then continues with the next ReadToElement call, so
                    // later elements are still read.
                    Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled, ("Description", "Error while reading MainFormSettings"));
                }
            }
        }
    }
}
