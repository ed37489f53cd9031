/*
 * Provides a dialog for finding citation styles and choosing one, on two tabs: a simple search
 * (free text, citation system, area, culture) and an advanced search (many formatting criteria).
 * Each tab has a criteria area, a result tree whose checked node carries a KnownCitationStyle in
 * its Tag, and a preview pane with a centred wait picture box. The getters below turn editor
 * selections into query values, falling back to Indifferent, the type default or an empty string
 * when an editor or its selection is missing. Loading hides the form, runs Initialize, shows it,
 * then awaits two online setup tasks together. The _searching and _searchPending flags coordinate
 * overlapping queries.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Citation;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Pdf;
using Infragistics.Win.UltraWinTree;
using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using TabControl = ZenlaNia.Controls.TabControl;
using Panel = System.Windows.Forms.Panel;
using SplitContainer = System.Windows.Forms.SplitContainer;
using PictureBox = System.Windows.Forms.PictureBox;
using system = System;

namespace ZenlaNia.Citavi.Shell
{
	public partial class CitationStyleFavoriteDialog : ProjectShellForm
	{
		#region Fields

		/// <summary>
		/// When set as a query finishes, the finished results are not shown; the advanced search
		/// clears it and reruns itself, while the simple search leaves it as it is.
		/// </summary>
		private bool _searchPending;
		/// <summary>
		/// True only while a query is being awaited; each search method resets it in a finally
		/// block, so a failed query does not leave it stuck.
		/// </summary>
		private bool _searching;
		/// <summary>
		/// True from the start of OnLoad until both awaited online setup tasks have ended,
		/// including on failure; OnClosing refuses to close while it is set.
		/// </summary>
		private bool _isLoading;
		/// <summary>
		/// Also makes OnClosing cancel a close request; it is only read in the code below.
		/// </summary>
		private bool _isDownloading;
		/// <summary>
		/// Backing field for KnownCitationStyleCache, which creates the list on first access.
		/// </summary>
		private List<KnownCitationStyle> _knownCitationStyleCache;
		private System.ComponentModel.IContainer components = null;

		#endregion Fields

		#region Controls

		private Button addCitationStyleButton;
		private Button closeButton;
		private Label simpleSearchMessageLabel;
		private TextEditor simpleCitationSystemEditor;
		private Label citationSystemLabel;
		private Label countLabel;
		/// <summary>
		/// Selection is expressed by a node's checked state, not by the tree's selected node; see
		/// SimpleSearchSelectedKnownCitationStyle.
		/// </summary>
		private Tree simpleSearchResultingCitationStylesTree;
		private TextEditor simpleConcentrationAreaEditor;
		private Label concentrationAreaLabel;
		private Label titleLabel;
		private Label simpleSearchResultsTitleLabel;
		private TextEditor simpleCriteriaEditor;
		private Label criteriaLabel;
		private TextEditor simpleCultureEditor;
		private Label cultureLabel;
		private Panel contentPanel;
		private Panel paddingPanel;
		private CitaviHelpBox helpBox;
		private CitationStylePreviewControl simpleSearchCitationStylePreviewControl;
		private Label simpleSearchPreviewTitleLineLabel;
		private SplitContainer simpleSearchVerticalSplitContainer;
		private ToolbarsManager toolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleFavoriteDialog_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleFavoriteDialog_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleFavoriteDialog_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleFavoriteDialog_Toolbars_Dock_Area_Top;
		private TabControl mainTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl simpleTabPageControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl advancedTabPageControl;
		private SplitContainer advancedSearchVerticalSplitContainer;
		private SplitContainerEx simpleSearchHorizontalSplitContainer;
		private Label simpleSearchCriteriaTitleLabel;
		private SplitContainerEx advancedSearchHorizontalSplitContainer;
		private Label advancedSearchCriteriaTitleLabel;
		private Label advancedSearchResultsTitleLabel;
		private CitationStylePreviewControl advancedSearchCitationStylePreviewControl;
		private Label advancedSearchFullReferenceJournalArticleJournalNameFormatLabel;
		private TextEditor advancedSearchLanguageEditor;
		private Label advancedSearchLanguageLabel;
		private TextEditor advancedSearchFullReferenceJournalArticleJournalNameFormatEditor;
		private Label advancedSearchOrderOfReferenceNumbersLabel;
		private Label advancedSearchFullReferenceJournalArticleTitleFormatLabel;
		private TextEditor advancedSearchFullReferenceJournalArticleTitleFormatEditor;
		private TextEditor advancedSearchPlaceOfReferencesEditor;
		private Label advancedSearchPlaceOfReferencesLabel;
		private Label advancedSearchFullReferenceBookUsesEditionLabel;
		private TextEditor advancedSearchFullReferenceBookUsesEditionEditor;
		private TextEditor advancedSearchShortReferenceTypeEditor;
		private Label advancedSearchShortReferenceTypeLabel;
		private Label advancedSearchFullReferenceBookUsesPublisherLabel;
		private TextEditor advancedSearchFullReferenceBookUsesPublisherEditor;
		private TextEditor advancedSearchOrderOfReferenceNumbersEditor;
		private Label advancedSearchFullReferenceBookTitleFormatLabel;
		private Label advancedSearchFullReferenceAuthorsNameOrderLabel;
		private TextEditor advancedSearchFullReferenceBookTitleFormatEditor;
		private TextEditor advancedSearchFullReferenceAuthorsNameOrderEditor;
		private TextEditor advancedSearchFullReferenceAuthorsNameSeparatorEditor;
		private Label advancedSearchFullReferenceAuthorsNameSeparatorLabel;
		private TextEditor advancedSearchFullReferenceAuthorsLastNameFontStyleEditor;
		private Label advancedSearchFullReferenceAuthorsLastNameFontStyleLabel;
		private TextEditor advancedSearchFullReferenceAuthorsFirstNameFormatEditor;
		private Label advancedSearchFullReferenceAuthorsFirstNameFormatLabel;
		private Panel advancedSearchCriteriaPanel;
		private Label advancedSearchPreviewTitleLabel;
		private Label simpleSearchPreviewTitleLabel;
		/// <summary>
		/// The wait picture boxes are shown over areas that are still busy; the two preview ones
		/// are kept centred by CenterPreviewWaitStateGif.
		/// </summary>
		private PictureBox countOnlineCitationStylesWaitPictureBox;
		private Label simpleSearchCriteriaLineLabel;
		private Label simpleSearchResultsLineLabel;
		private Label advancedSearchCriteriaLineLabel;
		private Label advancedSearchResultsLineLabel;
		private Label advancedSearchPreviewTitleLineLabel;
		private Tree advancedSearchResultingCitationStylesTree;
		private Label advancedSearchMessageLabel;
		private PictureBox advancedSearchCitationStylePreviewWaitPictureBox;
		private PictureBox simpleSearchCitationStylePreviewWaitPictureBox;
		private PictureBox addCitationStyleWaitPictureBox;

		#endregion Controls

		#region Constructors

		/// <summary>
		/// Leaves Engine unset; only the owner overload assigns it.
		/// </summary>
		public CitationStyleFavoriteDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// dialogOwner is dereferenced before InitializeComponent, so a null owner or project
		/// throws here and the dialog is never built.
		/// </summary>
		public CitationStyleFavoriteDialog(ProjectShellForm dialogOwner) : base(dialogOwner)
		{
			Engine = dialogOwner.Project.Engine;
			InitializeComponent();
		}

		#endregion Constructors

		#region Methods

		private CitaviEngine Engine { get; set; }

		/// <summary>
		/// Null when the tab control is not built yet or has no active tab, so the mode properties
		/// can compare against it without guarding themselves.
		/// </summary>
		private Infragistics.Win.UltraWinTabControl.UltraTab ActiveTab
		{
			get
			{
				if (mainTabControl == null)
					return null;

				if (mainTabControl.ActiveTab == null)
					return null;

				return mainTabControl.ActiveTab;
			}
		}

		private IEnumerable<KnownCitationStyle> AdvancedSearchResults
		{
			get;
			set;
		}

		/// <summary>
		/// Relies on tab order: index 1 is the advanced tab and index 0 the simple tab, and both
		/// getters return null unless at least two tabs exist.
		/// </summary>
		private Infragistics.Win.UltraWinTabControl.UltraTab AdvancedSearchTab
		{
			get
			{
				if (mainTabControl == null)
					return null;

				if (mainTabControl.Tabs == null || mainTabControl.Tabs.Count < 2)
					return null;

				return mainTabControl.Tabs[1];
			}
		}

		/// <summary>
		/// Scans every node (Nodes.All), not just top-level ones, and takes the first checked one;
		/// if several are checked, the earliest in that order wins. Returns null when none is
		/// checked or the checked node's Tag is not a KnownCitationStyle.
		/// </summary>
		private KnownCitationStyle AdvancedSearchSelectedKnownCitationStyle
		{
			get
			{
				var node = (advancedSearchResultingCitationStylesTree.Nodes.All.FirstOrDefault(item =>
					((UltraTreeNode)item).CheckedState == System.Windows.Forms.CheckState.Checked)
				as UltraTreeNode);

				if (node == null)
					return null;

				if (node.Tag is not KnownCitationStyle knownCitationStyle)
					return null;

				return knownCitationStyle;
			}
		}

		/// <summary>
		/// Yields only the two-letter ISO language code of the chosen culture, e.g. a German
		/// culture gives "de"; an empty string stands for no language filter.
		/// </summary>
		private string AdvancedSearchSelectedCulture
		{
			get
			{
				if (advancedSearchLanguageEditor == null)
					return string.Empty;

				if (advancedSearchLanguageEditor.SelectedItem == null)
					return string.Empty;

				if (advancedSearchLanguageEditor.SelectedItem is not CitaviCultureInfo info)
					return string.Empty;

				if (info.Culture == null)
					return string.Empty;

				return info.Culture.TwoLetterISOLanguageName;
			}
		}

		/// <summary>
		/// Unboxes SelectedItem directly, so the editor's items must be values of this enum; any
		/// other item type throws InvalidCastException. A missing editor or selection means
		/// Indifferent, i.e. no constraint.
		/// </summary>
		private StyleFinderPlaceOfReferences AdvancedSearchSelectedPlaceOfReferences
		{
			get
			{
				if (advancedSearchPlaceOfReferencesEditor == null)
					return StyleFinderPlaceOfReferences.Indifferent;

				if (advancedSearchPlaceOfReferencesEditor.SelectedItem == null)
					return StyleFinderPlaceOfReferences.Indifferent;

				var tmp = (StyleFinderPlaceOfReferences)advancedSearchPlaceOfReferencesEditor.SelectedItem;

				return tmp;
			}
		}

		/// <summary>
		/// Follows the same pattern as the place-of-references getter, with Indifferent as the
		/// no-constraint value.
		/// </summary>
		private StyleFinderShortReferenceType AdvancedSearchSelectedShortReferenceType
		{
			get
			{
				if (advancedSearchShortReferenceTypeEditor == null)
					return StyleFinderShortReferenceType.Indifferent;

				if (advancedSearchShortReferenceTypeEditor.SelectedItem == null)
					return StyleFinderShortReferenceType.Indifferent;

				var tmp = (StyleFinderShortReferenceType)advancedSearchShortReferenceTypeEditor.SelectedItem;

				return tmp;
			}
		}

		private StyleFinderOrderOfReferenceNumbers AdvancedSearchSelectedOrderOfReferenceNumbers
		{
			get
			{
				if (advancedSearchOrderOfReferenceNumbersEditor == null)
					return StyleFinderOrderOfReferenceNumbers.Indifferent;

				if (advancedSearchOrderOfReferenceNumbersEditor.SelectedItem == null)
					return StyleFinderOrderOfReferenceNumbers.Indifferent;

				var tmp = (StyleFinderOrderOfReferenceNumbers)advancedSearchOrderOfReferenceNumbersEditor.SelectedItem;

				return tmp;
			}
		}

		/// <summary>
		/// Each of the full-reference getters that follow maps its own editor the same way: no
		/// editor or no selection gives Indifferent, otherwise the selected enum value.
		/// </summary>
		private StyleFinderFullReferenceAuthorsNameOrder AdvancedSearchSelectedFullReferenceAuthorsNameOrder
		{
			get
			{
				if (advancedSearchFullReferenceAuthorsNameOrderEditor == null)
					return StyleFinderFullReferenceAuthorsNameOrder.Indifferent;

				if (advancedSearchFullReferenceAuthorsNameOrderEditor.SelectedItem == null)
					return StyleFinderFullReferenceAuthorsNameOrder.Indifferent;

				var tmp = (StyleFinderFullReferenceAuthorsNameOrder)advancedSearchFullReferenceAuthorsNameOrderEditor.SelectedItem;

				return tmp;
			}
		}

		private StyleFinderFullReferenceAuthorsSeparator AdvancedSearchSelectedFullReferenceAuthorsNameSeparator
		{
			get
			{
				if (advancedSearchFullReferenceAuthorsNameSeparatorEditor == null)
					return StyleFinderFullReferenceAuthorsSeparator.Indifferent;

				if (advancedSearchFullReferenceAuthorsNameSeparatorEditor.SelectedItem == null)
					return StyleFinderFullReferenceAuthorsSeparator.Indifferent;

				var tmp = (StyleFinderFullReferenceAuthorsSeparator)advancedSearchFullReferenceAuthorsNameSeparatorEditor.SelectedItem;

				return tmp;
			}
		}

		private StyleFinderFullReferenceAuthorsLastNameFontStyle AdvancedSearchSelectedFullReferenceAuthorsLastNameFontStyle
		{
			get
			{
				if (advancedSearchFullReferenceAuthorsLastNameFontStyleEditor == null)
					return StyleFinderFullReferenceAuthorsLastNameFontStyle.Indifferent;

				if (advancedSearchFullReferenceAuthorsLastNameFontStyleEditor.SelectedItem == null)
					return StyleFinderFullReferenceAuthorsLastNameFontStyle.Indifferent;

				var tmp = (StyleFinderFullReferenceAuthorsLastNameFontStyle)advancedSearchFullReferenceAuthorsLastNameFontStyleEditor.SelectedItem;

				return tmp;
			}
		}

		private StyleFinderFullReferenceAuthorsFirstNameFormat AdvancedSearchSelectedFullReferenceAuthorsFirstNameFormat
		{
			get
			{
				if (advancedSearchFullReferenceAuthorsFirstNameFormatEditor == null)
					return StyleFinderFullReferenceAuthorsFirstNameFormat.Indifferent;

				if (advancedSearchFullReferenceAuthorsFirstNameFormatEditor.SelectedItem == null)
					return StyleFinderFullReferenceAuthorsFirstNameFormat.Indifferent;

				var tmp = (StyleFinderFullReferenceAuthorsFirstNameFormat)advancedSearchFullReferenceAuthorsFirstNameFormatEditor.SelectedItem;

				return tmp;
			}
		}

		/// <summary>
		/// Book criteria: title format, and whether publisher and edition appear, each read from
		/// its own editor.
		/// </summary>
		private StyleFinderFullReferenceBookTitleFormat AdvancedSearchSelectedFullReferenceBookTitleFormat
		{
			get
			{
				if (advancedSearchFullReferenceBookTitleFormatEditor == null)
					return StyleFinderFullReferenceBookTitleFormat.Indifferent;

				if (advancedSearchFullReferenceBookTitleFormatEditor.SelectedItem == null)
					return StyleFinderFullReferenceBookTitleFormat.Indifferent;

				var tmp = (StyleFinderFullReferenceBookTitleFormat)advancedSearchFullReferenceBookTitleFormatEditor.SelectedItem;

				return tmp;
			}
		}

		private StyleFinderFullReferenceBookUsesPublisher AdvancedSearchSelectedFullReferenceBookUsesPublisher
		{
			get
			{
				if (advancedSearchFullReferenceBookUsesPublisherEditor == null)
					return StyleFinderFullReferenceBookUsesPublisher.Indifferent;

				if (advancedSearchFullReferenceBookUsesPublisherEditor.SelectedItem == null)
					return StyleFinderFullReferenceBookUsesPublisher.Indifferent;

				var tmp = (StyleFinderFullReferenceBookUsesPublisher)advancedSearchFullReferenceBookUsesPublisherEditor.SelectedItem;

				return tmp;
			}
		}

		private StyleFinderFullReferenceBookUsesEdition AdvancedSearchSelectedFullReferenceBookUsesEdition
		{
			get
			{
				if (advancedSearchFullReferenceBookUsesEditionEditor == null)
					return StyleFinderFullReferenceBookUsesEdition.Indifferent;

				if (advancedSearchFullReferenceBookUsesEditionEditor.SelectedItem == null)
					return StyleFinderFullReferenceBookUsesEdition.Indifferent;

				var tmp = (StyleFinderFullReferenceBookUsesEdition)advancedSearchFullReferenceBookUsesEditionEditor.SelectedItem;

				return tmp;
			}
		}

		/// <summary>
		/// Journal article criteria: article title format and journal name format.
		/// </summary>
		private StyleFinderFullReferenceJournalArticleTitleFormat AdvancedSearchSelectedFullReferenceJournalArticleTitleFormat
		{
			get
			{
				if (advancedSearchFullReferenceJournalArticleTitleFormatEditor == null)
					return StyleFinderFullReferenceJournalArticleTitleFormat.Indifferent;

				if (advancedSearchFullReferenceJournalArticleTitleFormatEditor.SelectedItem == null)
					return StyleFinderFullReferenceJournalArticleTitleFormat.Indifferent;

				var tmp = (StyleFinderFullReferenceJournalArticleTitleFormat)advancedSearchFullReferenceJournalArticleTitleFormatEditor.SelectedItem;

				return tmp;
			}
		}

		private StyleFinderFullReferenceJournalArticleJournalNameFormat AdvancedSearchSelectedFullReferenceJournalArticleJournalNameFormat
		{
			get
			{
				if (advancedSearchFullReferenceJournalArticleJournalNameFormatEditor == null)
					return StyleFinderFullReferenceJournalArticleJournalNameFormat.Indifferent;

				if (advancedSearchFullReferenceJournalArticleJournalNameFormatEditor.SelectedItem == null)
					return StyleFinderFullReferenceJournalArticleJournalNameFormat.Indifferent;

				var tmp = (StyleFinderFullReferenceJournalArticleJournalNameFormat)advancedSearchFullReferenceJournalArticleJournalNameFormatEditor.SelectedItem;

				return tmp;
			}
		}
		/// <summary>
		/// Never null: creates an empty list on first use and returns the same instance afterwards,
		/// so callers can add to it directly.
		/// </summary>
		private List<KnownCitationStyle> KnownCitationStyleCache
		{
			get
			{
				if (_knownCitationStyleCache == null)
					_knownCitationStyleCache = new List<KnownCitationStyle>();

				return _knownCitationStyleCache;
			}
		}

		/// <summary>
		/// Reference comparison with AdvancedSearchTab; with fewer than two tabs that getter is
		/// null, so this is false even when a tab is active.
		/// </summary>
		private bool IsInAdvancedSearchMode
		{
			get
			{
				if (ActiveTab == null)
					return false;

				if (ActiveTab == AdvancedSearchTab)
					return true;

				return false;
			}
		}

		/// <summary>
		/// Same comparison against tab index 0; both mode properties are false before the tab
		/// control exists.
		/// </summary>
		private bool IsInSimpleSearchMode
		{
			get
			{
				if (ActiveTab == null)
					return false;

				if (ActiveTab == SimpleSearchTab)
					return true;

				return false;
			}
		}

		private IEnumerable<KnownCitationStyle> SimpleSearchResults
		{
			get;
			set;
		}

		/// <summary>
		/// Normalises the text for matching: "  APA Style " becomes "apa style". ToLower uses the
		/// current culture.
		/// </summary>
		private string SimpleSearchEnteredFreeTextCriteria
		{
			get
			{
				if (simpleCriteriaEditor == null)
					return string.Empty;

				return simpleCriteriaEditor.Text.Trim().ToLower();
			}
		}

		private KnownCitationStyle SimpleSearchSelectedKnownCitationStyle
		{
			get
			{
				var node = (simpleSearchResultingCitationStylesTree.Nodes.All.FirstOrDefault(item =>
					((UltraTreeNode)item).CheckedState == System.Windows.Forms.CheckState.Checked)
				as UltraTreeNode);

				if (node == null)
					return null;

				if (node.Tag is not KnownCitationStyle knownCitationStyle)
					return null;

				return knownCitationStyle;
			}
		}

		/// <summary>
		/// With no editor or selection this returns default(CitationSystem), so a caller cannot
		/// tell "nothing chosen" from a real value equal to the default.
		/// </summary>
		private CitationSystem SimpleSearchSelectedCitationSystem
		{
			get
			{
				if (simpleCitationSystemEditor == null)
					return default(CitationSystem);

				if (simpleCitationSystemEditor.SelectedItem == null)
					return default(CitationSystem);

				var tmp = (CitationSystem)simpleCitationSystemEditor.SelectedItem;

				return tmp;
			}
		}

		/// <summary>
		/// Same fallback to the type's default as the citation system getter.
		/// </summary>
		private ConcentrationArea SimpleSearchSelectedConcentrationArea
		{
			get
			{
				if (simpleConcentrationAreaEditor == null)
					return default(ConcentrationArea);

				if (simpleConcentrationAreaEditor.SelectedItem == null)
					return default(ConcentrationArea);

				var tmp = (ConcentrationArea)simpleConcentrationAreaEditor.SelectedItem;

				return tmp;
			}
		}

		/// <summary>
		/// Mirrors AdvancedSearchSelectedCulture for the simple tab's culture editor.
		/// </summary>
		private string SimpleSearchSelectedCulture
		{
			get
			{
				if (simpleCultureEditor == null)
					return string.Empty;

				if (simpleCultureEditor.SelectedItem == null)
					return string.Empty;

				if (simpleCultureEditor.SelectedItem is not CitaviCultureInfo info)
					return string.Empty;

				if (info.Culture == null)
					return string.Empty;

				return info.Culture.TwoLetterISOLanguageName;
			}
		}

		private Infragistics.Win.UltraWinTabControl.UltraTab SimpleSearchTab
		{
			get
			{
				if (mainTabControl == null)
					return null;

				if (mainTabControl.Tabs == null || mainTabControl.Tabs.Count < 2)
					return null;

				return mainTabControl.Tabs[0];
			}
		}

		/// <summary>
		/// Integer arithmetic: a 400 x 300 preview panel and a 32 x 32 box give Top = 200 - 16 =
		/// 184 and Left = 150 - 16 = 134. Both tabs are recentred every time, whichever is active.
		/// </summary>
		private void CenterPreviewWaitStateGif()
		{
			// SimpleResults.
			simpleSearchCitationStylePreviewWaitPictureBox.Top = simpleSearchVerticalSplitContainer.Panel2.Height / 2 - simpleSearchCitationStylePreviewWaitPictureBox.Height / 2;
			simpleSearchCitationStylePreviewWaitPictureBox.Left = simpleSearchVerticalSplitContainer.Panel2.Width / 2 - simpleSearchCitationStylePreviewWaitPictureBox.Width / 2;

			// Advanced Results.
			advancedSearchCitationStylePreviewWaitPictureBox.Top = advancedSearchVerticalSplitContainer.Panel2.Height / 2 - advancedSearchCitationStylePreviewWaitPictureBox.Height / 2;
			advancedSearchCitationStylePreviewWaitPictureBox.Left = advancedSearchVerticalSplitContainer.Panel2.Width / 2 - advancedSearchCitationStylePreviewWaitPictureBox.Width / 2;
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		/// <param name="e"></param>
		protected override async void OnLoad(EventArgs e)
		{
			// Returning before base.OnLoad means the Load event is not raised in the designer
			// either.
			if (DesignMode)
				return;

			// Keeps the form hidden until Initialize has run, so it first appears already
			// populated.
			Visible = false;

			// Set before base.OnLoad so Load handlers and the awaited online work all count as
			// loading, and closing stays blocked throughout.
			_isLoading = true;

			base.OnLoad(e);
			try
			{
				Initialize();
				Visible = true;

				// Set cursor in search box.
				if (mainTabControl.ActiveTab != null && mainTabControl.ActiveTab == SimpleSearchTab)
					simpleCriteriaEditor.Focus();

				// Both online tasks run at the same time; OnLoad yields at this await, so the form
				// is usable while they run, though it cannot be closed until both end.
				await Task.WhenAll(
					InitializeOnlineCitationStyleCultures(),
					InitializeOnlineCitationStylesCounter());
			}
			catch (OperationCanceledException ignored)
			{
				// Ignore OperationCanceled.
				Telemetry.TrackException(ignored, SeverityLevel.Warning, ExceptionFlow.Eat);
			}
			catch (Exception)
			{
				// Any other failure, including one from Initialize, propagates; because OnLoad is
				// async void it cannot be observed by a caller.
				throw;
			}
			finally
			{
				// Runs on success, cancellation and failure alike, so the dialog can always be
				// closed again afterwards.
				_isLoading = false;
			}
		}

		/// <summary>
		/// Suspends drawing of the padding panel while both trees and the tab control restyle; the
		/// finally block guarantees EndUpdate and the base call even if one of them throws.
		/// </summary>
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			try
			{
				paddingPanel.BeginUpdate();
				simpleSearchResultingCitationStylesTree.ChangeColorScheme(colorScheme);
				advancedSearchResultingCitationStylesTree.ChangeColorScheme(colorScheme);

				mainTabControl.ChangeColorScheme(colorScheme);
			}
			finally
			{
				paddingPanel.EndUpdate();
				base.ChangeColorScheme(colorScheme);
			}
		}

		/// <summary>
		/// Empties the advanced result tree and puts the results heading back to its resource text.
		/// </summary>
		private void ClearAdvancedSearchResults()
		{
			advancedSearchResultingCitationStylesTree.Nodes.Clear();
			advancedSearchResultsTitleLabel.Text = ControlTexts.CitationStyleFavoriteDialog_resultsTitleLabel;
		}

		/// <summary>
		/// Stores the query result even when another search was requested meanwhile, but only
		/// displays it if none is pending; the cancellation token is passed straight to the query.
		/// </summary>
		private async Task ExecuteSimpleSearchQueryAsync(CancellationToken cancellationToken)
		{
			try
			{
				_searching = true;
				SimpleSearchResults = await SimpleSearchQueryCitationStyleAsync(cancellationToken);

				if (_searchPending)
					return;

				ShowSimpleSearchResults();
			}
			finally
			{
				_searching = false;
			}
		}

		/// <summary>
		/// async void, so callers cannot await it and an exception escapes to the UI context.
		/// Trace: a request arrives during run 1 and sets _searchPending; when run 1's query
		/// returns, it clears the flag and starts run 2, which sets _searching again before its
		/// first await. Run 1 then returns without showing its now outdated results.
		/// </summary>
		private async void ExecuteAdvancedSearchQuery()
		{
			var rerunStarted = false;
			try
			{
				_searching = true;
				AdvancedSearchResults = await AdvancedSearchQueryCitationStyle();

				if (_searchPending)
				{
					_searchPending = false;
					rerunStarted = true;
					ExecuteAdvancedSearchQuery();
					return;
				}

				ShowAdvancedSearchResults();
			}
			finally
			{
				// Cleared after every run except one that started the rerun above, which clears
				// them itself when it ends; a request made after this point starts a fresh search.
				if (!rerunStarted)
				{
					_searchPending = false;
					_searching = false;
				}
			}
		}

		/// <summary>
		/// Setting Cancel to false when idle overrides any earlier value; base.OnClosing still runs
		/// afterwards, so Closing handlers get the final say.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (_isLoading || _isDownloading)
			{
				e.Cancel = true;		// Do not close the dialog while loading or downloading is in progress.
			}
			else
			{
				e.Cancel = false;
			}

			base.OnClosing(e);
		}

		/// <summary>
		/// Maximising changes the split panel sizes, so the preview wait boxes are recentred after
		/// the base handling.
		/// </summary>
		protected override void OnMaximized()
		{
			base.OnMaximized();
			CenterPreviewWaitStateGif();
		}

		/// <summary>
		/// Recentres after every resize, which also covers splitter-driven layout changes that
		/// resize the form's content.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			CenterPreviewWaitStateGif();
		}

		#endregion Methods
	}
}
