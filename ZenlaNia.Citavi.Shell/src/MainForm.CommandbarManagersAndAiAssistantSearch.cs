/*
 * Exposes the form's designer toolbar managers as properties, wraps them in typed command-bar
 * manager objects, and runs the AI Assistant paper search panel. A search starts from the button
 * or the PDF checkbox, which reset the paging state and capture the query text. ExecuteSearchAsync
 * then fetches either semantic recommendations (when recommendationEntry is set) or a text search,
 * maps each paper to a Reference, and refreshes the grid and labels. Selecting one grid row fills
 * the abstract and summary boxes, shows the first location in the preview, and hooks that
 * location's PropertyChanged so the preview can refresh. Saving runs the checked rows through a
 * fixed sequence of import steps. These paths share offset, totalResults,
 * findPapersTextEditorTemp, recommendationEntry, _references, semantic_References and
 * _isProcessingAiAssistantSelection.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Microsoft.Web.WebView2.Core;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.WindowsAPICodePack.Shell;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.HelperClasses;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.WordAddIn;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Desktop.Services;
using ZenlaNia.Logging;
using ZenlaNia.Net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ZenlaNia.Pdf;
using System.Net.Http;
using System.Web;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ICSharpCode.SharpZipLib.BZip2;
using Newtonsoft.Json.Serialization;
using ZenlaNia.Resources;
using Infragistics.Win.UltraWinSchedule;
using System.Security.Policy;
using System.Diagnostics.CodeAnalysis;
using static ZenlaNia.Citavi.Shell.Controls.Help.AiErrorMessageDisplayHelper;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Properties

        /// <summary>
        /// Reports this form to add-ons as the MainForm hosting form kind.
        /// </summary>
        protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.MainForm;


        /// <summary>
        /// The properties in this region hand out the designer's toolbar manager fields directly
        /// and are hidden from IntelliSense. The categories-and-keywords and filter properties
        /// return UltraToolbarsManager rather than ToolbarsManager.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager KnowledgeOrganizerCategoriesToolbarsManager
        {
            get { return KnowledgeOrganizerCategoriesTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager KnowledgeOrganizerKeywordsToolbarsManager
        {
            get { return KnowledgeOrganizerKeywordsTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager KnowledgeOrganizerKnowledgeItemsToolbarsManager
        {
            get { return KnowledgeOrganizerKnowledgeItemsTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager MainToolbarsManager
        {
            get { return MainTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager ReferenceEditorSourceEntityLinksToolbarsManager
        {
            get { return ReferenceEditorSourceEntityLinksTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public UltraToolbarsManager ReferenceEditorCategoriesAndKeywordsToolbarsManager
        {
            // Returns the explorer bar's manager, not a field named after categories or keywords.
            get { return ReferenceEditorExplorerBarTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public UltraToolbarsManager ReferenceEditorFilterToolbarsManager
        {
            get { return ReferenceEditorFilterTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager ReferenceEditorLocationsToolbarsManager
        {
            get { return ReferenceEditorLocationsTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager ReferenceEditorNavigationToolbarsManager
        {
            get { return ReferenceEditorNavigationTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager ReferenceEditorTargetEntityLinksToolbarsManager
        {
            get { return ReferenceEditorTargetEntityLinksTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager ReferenceEditorQuotationsToolbarsManager
        {
            get { return ReferenceEditorQuotationsTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager ReferenceEditorTasksToolbarsManager
        {
            get { return ReferenceEditorTasksTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager ReferenceEditorElectronicLocationsToolbarsManager
        {
            // Returns the field named for URI locations, which backs the electronic locations
            // toolbar.
            get { return ReferenceEditorUriLocationsTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager QuickHelpToolbarsManager
        {
            get { return QuickHelpTBM; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager RightPaneToolbarsManager
        {
            get { return RightPaneTBM; }
        }

        #endregion

        #region MainFormCommandbarManager

        /// <summary>
        /// Builds a new wrapper on each call, so wrappers from separate calls still drive the same
        /// underlying toolbar manager. An id with no case below falls to default and yields null,
        /// so callers must check the result.
        /// </summary>
        public MainFormCommandbarManager GetCommandbarManager(MainFormCommandbarManagerId id)
        {
            switch (id)
            {
                case MainFormCommandbarManagerId.KnowledgeOrganizerCategories:
                    return GetKnowledgeOrganizerCategoriesCommandbarManager();

                case MainFormCommandbarManagerId.KnowledgeOrganizerKeywords:
                    return GetKnowledgeOrganizerKeywordsCommandbarManager();

                case MainFormCommandbarManagerId.KnowledgeOrganizerKnowledgeItems:
                    return GetKnowledgeOrganizerKnowledgeItemsCommandbarManager();

                case MainFormCommandbarManagerId.Main:
                    return GetMainCommandbarManager();

                case MainFormCommandbarManagerId.ReferenceEditorSourceEntityLinks:
                    return GetReferenceEditorSourceEntityLinksCommandbarManager();

                case MainFormCommandbarManagerId.ReferenceEditorCategoriesAndKeywords:
                    return GetReferenceEditorCategoriesAndKeywordsCommandbarManager();

                case MainFormCommandbarManagerId.ReferenceEditorElectronicLocations:
                    return GetReferenceEditorElectronicLocationsCommandbarManager();

                case MainFormCommandbarManagerId.ReferenceEditorLocations:
                    return GetReferenceEditorLocationsCommandbarManager();

                case MainFormCommandbarManagerId.ReferenceEditorNavigation:
                    return GetReferenceEditorNavigationCommandbarManager();

                case MainFormCommandbarManagerId.ReferenceEditorTargetEntityLinks:
                    return GetReferenceEditorTargetEntityLinksCommandbarManager();

                case MainFormCommandbarManagerId.ReferenceEditorQuotations:
                    return GetReferenceEditorQuotationsCommandbarManager();

                case MainFormCommandbarManagerId.ReferenceEditorTasks:
                    return GetReferenceEditorTasksCommandbarManager();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Each typed getter in this region wraps its designer field without caching, mirroring the
        /// matching case in GetCommandbarManager.
        /// </summary>
        public MainFormKnowledgeOrganizerCategoriesCommandbarManager GetKnowledgeOrganizerCategoriesCommandbarManager()
        {
            return new MainFormKnowledgeOrganizerCategoriesCommandbarManager(KnowledgeOrganizerCategoriesTBM);
        }

        public MainFormKnowledgeOrganizerKeywordsCommandbarManager GetKnowledgeOrganizerKeywordsCommandbarManager()
        {
            return new MainFormKnowledgeOrganizerKeywordsCommandbarManager(KnowledgeOrganizerKeywordsTBM);
        }

        public MainFormKnowledgeOrganizerKnowledgeItemsCommandbarManager GetKnowledgeOrganizerKnowledgeItemsCommandbarManager()
        {
            return new MainFormKnowledgeOrganizerKnowledgeItemsCommandbarManager(KnowledgeOrganizerKnowledgeItemsTBM);
        }

        public MainFormMainCommandbarManager GetMainCommandbarManager()
        {
            return new MainFormMainCommandbarManager(MainTBM);
        }

        /// <summary>
        /// Only the Toolbar id is handled; it wraps the toolbar keyed "Browser" in the preview
        /// control's own toolbars manager. Any other id returns null.
        /// </summary>
        public MainFormPreviewCommandbar GetPreviewCommandbar(MainFormPreviewCommandbarId id)
        {
            switch (id)
            {
                case MainFormPreviewCommandbarId.Toolbar:
                    return new MainFormPreviewCommandbar(PreviewControl.toolbarsManager.Toolbars["Browser"]);
            }

            return null;
        }

        public MainFormReferenceEditorSourceEntityLinksCommandbarManager GetReferenceEditorSourceEntityLinksCommandbarManager()
        {
            return new MainFormReferenceEditorSourceEntityLinksCommandbarManager(ReferenceEditorSourceEntityLinksTBM);
        }

        public MainFormReferenceEditorCategoriesAndKeywordsCommandbarManager GetReferenceEditorCategoriesAndKeywordsCommandbarManager()
        {
            return new MainFormReferenceEditorCategoriesAndKeywordsCommandbarManager(ReferenceEditorExplorerBarTBM);
        }

        public MainFormReferenceEditorElectronicLocationsCommandbarManager GetReferenceEditorElectronicLocationsCommandbarManager()
        {
            return new MainFormReferenceEditorElectronicLocationsCommandbarManager(ReferenceEditorUriLocationsTBM);
        }

        /// <summary>
        /// Filter has no case in GetCommandbarManager, so this typed getter is how a filter wrapper
        /// is obtained.
        /// </summary>
        public MainFormReferenceEditorFilterCommandbarManager GetReferenceEditorFilterCommandbarManager()
        {
            return new MainFormReferenceEditorFilterCommandbarManager(ReferenceEditorFilterTBM);
        }

        public MainFormReferenceEditorLocationsCommandbarManager GetReferenceEditorLocationsCommandbarManager()
        {
            return new MainFormReferenceEditorLocationsCommandbarManager(ReferenceEditorLocationsTBM);
        }

        public MainFormReferenceEditorNavigationCommandbarManager GetReferenceEditorNavigationCommandbarManager()
        {
            return new MainFormReferenceEditorNavigationCommandbarManager(ReferenceEditorNavigationTBM);
        }

        public MainFormReferenceEditorTargetEntityLinksCommandbarManager GetReferenceEditorTargetEntityLinksCommandbarManager()
        {
            return new MainFormReferenceEditorTargetEntityLinksCommandbarManager(ReferenceEditorTargetEntityLinksTBM);
        }

        public MainFormReferenceEditorQuotationsCommandbarManager GetReferenceEditorQuotationsCommandbarManager()
        {
            return new MainFormReferenceEditorQuotationsCommandbarManager(ReferenceEditorQuotationsTBM);
        }

        public MainFormReferenceEditorTasksCommandbarManager GetReferenceEditorTasksCommandbarManager()
        {
            return new MainFormReferenceEditorTasksCommandbarManager(ReferenceEditorTasksTBM);
        }
        #endregion

        #region Methods

        #region AI Assistant
        /// <summary>
        /// Keeps one handler per location in _locationPropertyChangedHandlers so that
        /// UnsubscribeLocationPropertyChanged can detach the same delegate later. A null location,
        /// or one already subscribed, is ignored, so repeated selection of a row never hooks the
        /// event twice.
        /// </summary>
        private void SubscribeLocationPropertyChanged(Location location)
        {
            if (location == null || _locationPropertyChangedHandlers.ContainsKey(location)) return;

            // Runs on every property change of the location. When raised off the UI thread it
            // posts TryRefreshAiAssistantPreview, which re-checks the conditions because the
            // selection may have changed before the posted call runs.
            PropertyChangedEventHandler handler = (o, ex) =>
            {
                if (!ShouldRefreshAiAssistantPreview(location)) return;

                if (PreviewControl.InvokeRequired)
                {
                    PreviewControl.BeginInvoke(new Action(() => TryRefreshAiAssistantPreview(location)));
                    return;
                }

                PreviewControl.ShowLocationPreview(location, PreviewBehaviour.ForegroundFocusText, true);
            };

            _locationPropertyChangedHandlers[location] = handler;
            location.PropertyChanged += handler;
        }

        /// <summary>
        /// Refresh is refused in three cases. It is refused while the grid selection handler is
        /// running, because that handler shows the preview itself. It is refused when the preview's
        /// active location is a different object, because the comparison is by reference and not by
        /// equality. It is also refused when the address's linked resource status is Handled. A
        /// null address allows the refresh.
        /// </summary>
        private bool ShouldRefreshAiAssistantPreview(Location location)
        {
            if (_isProcessingAiAssistantSelection) return false;
            if (!ReferenceEquals(PreviewControl.ActiveLocation, location)) return false;
            var locationAddress = location.Address;
            if (locationAddress != null && locationAddress.LinkedResourceStatus == LinkedResourceStatus.Handled) return false;
            return true;
        }

        /// <summary>
        /// Marshalled target of the property-changed handler; repeats the check on the UI thread
        /// before redrawing.
        /// </summary>
        private void TryRefreshAiAssistantPreview(Location location)
        {
            if (!ShouldRefreshAiAssistantPreview(location)) return;

            //Trigger a refresh to update the preview for a web page
            PreviewControl.ShowLocationPreview(location, PreviewBehaviour.ForegroundFocusText, true);
        }

        /// <summary>
        /// Detaches using the stored delegate instance; a freshly created lambda would not match
        /// and would leave the handler attached. A null or never-subscribed location is a no-op.
        /// </summary>
        private void UnsubscribeLocationPropertyChanged(Location location)
        {
            if (location == null) return;
            if (!_locationPropertyChangedHandlers.TryGetValue(location, out var handler)) return;
            location.PropertyChanged -= handler;
            _locationPropertyChangedHandlers.Remove(location);
        }

        /// <summary>
        /// Clears the heading and formats the records label as shown count against totalResults.
        /// The shown count comes from the display collection after the PDF filter. For example, 20
        /// loaded papers of which 12 have an online address give "12" beside the total while the
        /// checkbox is checked.
        /// </summary>
        private void RefreshAiAssistantHeadingLabelText()
        {

            headingLabel.Text = string.Empty;
            AiAssistant_RecordsCountTextLabel.Text = string.Format(
                  ControlTexts.MainForm_AiAssistant_RecordsCountTextLabel,
                  _aiAssistantSearchResultsDisplayCollection.Count().ToString(),
                  totalResults.ToString()
              );
        }

        /// <summary>
        /// Empty text disables both buttons. Non-empty text enables only the search button; the
        /// more-results button is re-enabled solely by UpdateUIAfterSearch. Whitespace-only text
        /// still enables the search button and is rejected later by ValidateSearchInput.
        /// </summary>
        private void AiAssistant_FindPapersTextEditor_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(AiAssistant_FindPapersTextEditor.Text))
            {

                AiAssistant_FindSearchButton.Enabled = false;
                AiAssistant_MoreResultsButton.Enabled = false;
            }
            else
            {
                AiAssistant_FindSearchButton.Enabled = true;
            }

        }

        /// <summary>
        /// Clears recommendationEntry so a click always runs a text search, even after
        /// recommendations were being shown.
        /// </summary>
        private async void AiAssistant_FindSearchButton_Click(object sender, EventArgs e)
        {
            recommendationEntry = false;
            await ResetAndExecuteSearchAsync(true);
        }
        /// <summary>
        /// Re-runs the whole search from the start instead of refiltering the loaded list.
        /// recommendationEntry is left as is, so in recommendation mode this fetches the
        /// recommendations again.
        /// </summary>
        private async void AiAssistant_FindSearchCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            await ResetAndExecuteSearchAsync(true);
        }
        /// <summary>
        /// Appends to the loaded results. It does not reset totalResults or
        /// findPapersTextEditorTemp, so it continues the query captured when the search started,
        /// even if the editor text has changed since.
        /// </summary>
        private async void AiAssistant_MoreResultsButton_Click(object sender, EventArgs e)
        {
            try
            {
                await ExecuteSearchAsync(addToExistingResults: true);
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }
        /// <summary>
        /// Resets offset and totalResults, and snapshots the editor text so later appends keep
        /// using this query. Errors reaching this point are shown through HandleError.
        /// </summary>
        private async Task ResetAndExecuteSearchAsync(bool isNewSearch)
        {
            offset = 0;
            totalResults = 0;
            // Update the temporary search text editor when the search is started
            findPapersTextEditorTemp = AiAssistant_FindPapersTextEditor.Text;

            try
            {
                await ExecuteSearchAsync(false, isNewSearch);
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        /// <summary>
        /// The query prefers the captured snapshot over the live editor text. Input validation is
        /// skipped in recommendation mode, which needs no text. Exceptions thrown inside, including
        /// those from CheckNetworkAndLoginStatus, are caught at the end of this method and shown to
        /// the user.
        /// </summary>
        private async Task ExecuteSearchAsync(bool addToExistingResults = false, bool isNewSearch = false)
        {
            try
            {
                string editorText = !string.IsNullOrEmpty(findPapersTextEditorTemp)
                    ? findPapersTextEditorTemp
                    : AiAssistant_FindPapersTextEditor.Text;

                if (!recommendationEntry && !ValidateSearchInput(editorText))
                    return;


                CheckNetworkAndLoginStatus();

                PaperApiResponse apiResponse = null;
                if (recommendationEntry)
                {
                    // Clearing the editor raises TextChanged, which disables the search and
                    // more-results buttons while recommendations are displayed.
                    AiAssistant_FindPapersTextEditor.Text = "";
                    // The fetch runs under a progress dialog and stores its result in the
                    // recommendationsApiResponse field. A null result means the fetch already
                    // reported its error, so the method stops without touching the UI.
                    await GenericProgressDialog.RunTask(this, async () => recommendationsApiResponse = await FetchRecomendationResultAsync(), Strings.AiSearchPaperProgressMessage, null);
                    if (recommendationsApiResponse == null) return;

                    // An empty recommendation list hides the grid and count and shows the
                    // no-results label. Earlier results stay in _references; they are only hidden.
                    if (recommendationsApiResponse.recommendedPapers == null || recommendationsApiResponse.recommendedPapers.ToList().Count == 0)
                    {
                        AiAssistant_MoreResultsButton.Visible = false;
                        AiAssistantSearchResultsGrid.Visible = false;
                        AiAssistant_RecordsCountTextLabel.Visible = false;
                        AiAssistant_NoResultsLabel.Visible = true;
                        return;
                    }
                    else
                    {
                        // The total is the number of recommended papers, so the label reads n of
                        // n. Passing true for more results has no visible effect here, because
                        // UpdateUIAfterSearch hides the more-results button in recommendation
                        // mode.
                        totalResults = recommendationsApiResponse.recommendedPapers.ToList().Count();
                        UpdateSearchResults(recommendationsApiResponse.recommendedPapers.ToList(), addToExistingResults);
                        UpdateUIAfterSearch(true, totalResults);

                    }

                }
                else
                {
                    // A null response means no JSON came back, and the search ends silently. An
                    // empty Data list shows the no-results state, as in the recommendation branch.
                    apiResponse = await FetchSearchResultsAsync(editorText);
                    if (apiResponse == null) return;
                    if (apiResponse.Data == null || apiResponse.Data.Count == 0)
                    {
                        AiAssistant_MoreResultsButton.Visible = false;
                        AiAssistantSearchResultsGrid.Visible = false;
                        AiAssistant_RecordsCountTextLabel.Visible = false;
                        AiAssistant_NoResultsLabel.Visible = true;
                        return;
                    }
                    UpdateSearchResults(apiResponse.Data, addToExistingResults);
                    // totalResults is zero only on the first page after a reset, so the API's
                    // Total is taken once and later pages keep it. For example, a first page with
                    // Total 350 sets 350, and appended pages keep passing 350. Next having a value
                    // is what enables the more-results button.
                    UpdateUIAfterSearch(apiResponse.Next.HasValue, totalResults == 0 ? apiResponse.Total : totalResults);

                }

            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        private void HandleError(Exception ex)
        {
            AiErrorMessageDisplayHelper.ShowErrorMessage(ex, this);
        }

        /// <summary>
        /// Blank or whitespace-only input shows a message box and returns false, which makes
        /// ExecuteSearchAsync return without searching.
        /// </summary>
        private bool ValidateSearchInput(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                MessageBox.Show(Strings.AiSearchTextBlankMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Signals failure by throwing InvalidOperationException, and each message joins the shared
        /// offline/login text with a specific cause. The network is checked first, so an offline
        /// machine reports only the network cause.
        /// </summary>
        private void CheckNetworkAndLoginStatus()
        {
            if (!NetworkInformation.IsNetworkAvailable)
            {
                throw new InvalidOperationException(ControlTexts.MainForm_AiAssistant_OfflineModeAndLoginMessage + " \n\n " + ControlTexts.MainForm_AiAssistant_CauseNetworkUnavailable);
            }

            // Check login status
            bool isLoggedIn = CitaviAccount.IsLoggedIn;
            // A license counts as valid when it has no expiry date or expires after the current
            // UTC time.
            bool hasValidBatchLicense = CitaviEngine.LicenseManager.Licenses
                .OfType<BatchLicense>()
                .Any(l => !l.ExpiryDate.HasValue || l.ExpiryDate.Value > DateTime.UtcNow);

            bool hasValidDbServerLicense = CitaviEngine.LicenseManager.Licenses
                .OfType<DbServerLicense>()
                .Any(l => !l.ExpiryDate.HasValue || l.ExpiryDate.Value > DateTime.UtcNow);

            // Access is granted if any one of these holds: the user is logged in, a valid batch
            // license exists, or a valid DB server license exists.
            if (!isLoggedIn && !hasValidBatchLicense && !hasValidDbServerLicense)
            {
                throw new InvalidOperationException(ControlTexts.MainForm_AiAssistant_OfflineModeAndLoginMessage + " \n\n " + ControlTexts.MainForm_AiAssistant_CauseUserNotLoggedIn);
            }

        }

        /// <summary>
        /// A null JSON string is passed through as null. Deserialization exceptions are not caught
        /// here and reach the catch in ExecuteSearchAsync.
        /// </summary>
        private async Task<PaperApiResponse> FetchSearchResultsAsync(string query)
        {
            // Fetch JSON response from API
            string jsonResponse = await SearchPapersAsync(query);
            if (jsonResponse == null)
            {
                return null;
            }

            // Deserialize response
            PaperApiResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<PaperApiResponse>(jsonResponse);

            return response;
        }

        /// <summary>
        /// Errors from the service call are shown here and swallowed, and null is returned instead,
        /// so callers must treat null as a failure that has already been reported. The request is
        /// read from the recommendationsPaperRequest field, and CancellationToken.None means the
        /// call cannot be cancelled.
        /// </summary>
        private async Task<RecommendationsApiResponse> FetchRecomendationResultAsync()
        {
            string jsonResponse = null;
            try
            {
                // Fetch JSON response from API
                jsonResponse = await AiApiService.Instance.GetSemanticRecommendationsAsync(recommendationsPaperRequest, CancellationToken.None);
            }
            catch (HttpRequestException httpEx)
            {
                HandleError(httpEx);
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
            if (jsonResponse == null)
                return null;

            // Deserialize response
            RecommendationsApiResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<RecommendationsApiResponse>(jsonResponse);

            return response;
        }

        /// <summary>
        /// A new search empties both reference lists and the preview and details. Each paper is
        /// then mapped to a Reference against the current Project and appended to
        /// semantic_References.
        /// </summary>
        private void UpdateSearchResults(List<ZenlaNia.Citavi.HelperClasses.SemanticPaper.Paper> papers, bool addToExisting)
        {
            if (!addToExisting)
            {
                semantic_References.Clear();
                _references.Clear();
                ClearAIAssistantPreviewAndDetails(); // Clear the preview and details when a new search is made
            }

            foreach (var paper in papers)
            {
                var reference = SemanticPaperConverter.MapToReference(paper, Project);
                semantic_References.Add(reference);
            }


            // With addToExisting, semantic_References still holds the earlier papers, so only the
            // newly mapped ones are added to _references. On a new search both lists start empty.
            _references.AddRange(semantic_References.Skip(semantic_References.Count - papers.Count));

            // Apply the filter based on the checkbox state
            _aiAssistantSearchResultsDisplayCollection.SourceCollection = GetReferencesWithOptionalPdfFilter();
        }

        /// <summary>
        /// With the checkbox checked, only references with a non-blank OnlineAddress are kept. Each
        /// call returns a new collection; _references itself is never filtered.
        /// </summary>
        private NotificationCollection<Reference> GetReferencesWithOptionalPdfFilter()
        {
            if (AiAssistant_FindSearchCheckBox.Checked)
            {
                return new NotificationCollection<Reference>(_references.Where(reference => !string.IsNullOrWhiteSpace(reference.OnlineAddress)));
            }
            else
            {
                return new NotificationCollection<Reference>(_references);
            }
        }
        /// <summary>
        /// Visibility depends on the unfiltered _references, not on the filtered display
        /// collection. With the PDF filter on, the grid can therefore show with a displayed count
        /// of 0. totalResults is updated here from the value the caller computed.
        /// </summary>
        private void UpdateUIAfterSearch(bool hasMoreResults, int total)
        {
            if (_references.Count > 0)
            {
                totalResults = total;
                AiAssistantSearchResultsGrid.Visible = true;
                // The more-results button is never shown for recommendations; for text searches it
                // is shown, and enabled only when the API reported another page.
                AiAssistant_MoreResultsButton.Visible = !recommendationEntry;
                AiAssistant_RecordsCountTextLabel.Text = string.Format(
                   ControlTexts.MainForm_AiAssistant_RecordsCountTextLabel,
                   _aiAssistantSearchResultsDisplayCollection.Count().ToString(),
                   totalResults.ToString()
                    );
                AiAssistant_RecordsCountTextLabel.Visible = true;
                AiAssistant_NoResultsLabel.Visible = false;
                AiAssistant_MoreResultsButton.Enabled = hasMoreResults;

            }
            else
            {
                AiAssistant_MoreResultsButton.Visible = false;
                AiAssistantSearchResultsGrid.Visible = false;
                AiAssistant_RecordsCountTextLabel.Visible = false;
                AiAssistant_NoResultsLabel.Visible = true;
            }
        }

        /// <summary>
        /// Returns early while the form is disposing, and returns on re-entry. The flag set here
        /// also makes ShouldRefreshAiAssistantPreview refuse, so property changes fired while this
        /// handler loads the preview do not trigger a second refresh.
        /// </summary>
        private void AiAssistant_SearchResultsGrid_SelectionChanged(object sender, EventArgs e)
        {
            if (_disposing || Disposing) return;
            if (_isProcessingAiAssistantSelection) return;
            try
            {
                _isProcessingAiAssistantSelection = true;

                int selectedCount = AiAssistantSearchResultsGrid.Selected.Rows.Count;
                // Details are shown only for a single selected row. Zero or several rows, or a
                // reference without locations, fall through to ShowNoPreview below.
                if (selectedCount == 1)
                {
                    var referenceList = _aiAssistantSearchResultsDisplayCollection.SourceCollection.ToList();
                    var gridRow = AiAssistantSearchResultsGrid.Selected.Rows[0];
                    // Indexes the source list by the row's ListIndex, which relies on grid rows
                    // following the order of the display collection's source.
                    var selectedReference = referenceList[gridRow.ListIndex];

                    abstractTextBox.Text = selectedReference.Abstract?.Text ?? "";
                    summaryTextBox.Text = selectedReference.Evaluation?.Text ?? "";

                    var location = selectedReference.Locations?.FirstOrDefault();
                    if (location != null)
                    {
                        // The active AI reference and the saved preview content type are set, and
                        // the preview tools refreshed, before the location preview is shown.
                        ChangeActiveAIReference(selectedReference);

                        PreviewControl.Localize();
                        Program.Settings.MainForm.ReferenceEditorActivePreviewContentType = ReferenceEditorPreviewContentType.Location;
                        RefreshRightPanePreviewTools();

                        ShowLocationAIPreview(location, PreviewBehaviour.ForegroundFocusTab);

                        // Refresh the preview whenever the location changes
                        SubscribeLocationPropertyChanged(location);

                        return;
                    }
                }

                PreviewControl.ShowNoPreview();
                RefreshRightPanePreviewTools();
            }
            finally
            {
                // Runs on the early return as well, so the re-entrancy guard is always released.
                _isProcessingAiAssistantSelection = false;
            }
        }
        /// <summary>
        /// Runs the import in a fixed order. Files are downloaded or queued, original URLs are
        /// recorded, and references are added to the project. Only after that are local copies
        /// saved, default locations set, and the import finalized. An empty selection returns
        /// before any prompt is shown.
        /// </summary>
        private async void AiAssistant_SaveReferencesButton_Click(object sender, EventArgs e)
        {
            try
            {
                var selectedReferences = GetSelectedReferencesFromGrid();
                if (!selectedReferences.Any())
                    return;

                bool entryCopyFile = ShouldCopyFilesLocally(selectedReferences);

                var referencesNeedingSaveLocalCopy = await ProcessReferencesForImportAsync(selectedReferences, entryCopyFile);

                StoreOriginalUrlsForReferences(selectedReferences);

                AddReferencesToProject(selectedReferences);

                SaveLocalCopiesForReferences(referencesNeedingSaveLocalCopy);

                SetDefaultLocationsForReferences(selectedReferences);

                FinalizeImport(selectedReferences);
            }
            catch (Exception ex)
            {
                // Failures are sent to telemetry and shown to the user. Steps already done are not
                // rolled back.
                Telemetry.TrackException(ex);
                HandleError(ex);
            }
        }

        /// <summary>
        /// Walks the display collection and takes only items that are ticked and whose checkbox
        /// cell is not disabled. UpdateRowState is applied to each row taken, before the import
        /// itself runs.
        /// </summary>
        private List<Reference> GetSelectedReferencesFromGrid()
        {
            var selectedReferences = new List<Reference>();

            foreach (var item in _aiAssistantSearchResultsDisplayCollection)
            {
                int index = _aiAssistantSearchResultsDisplayCollection.IndexOf(item);
                // The grid row is found by the item's index in the display collection, so the grid
                // must be bound in that same order.
                var row = AiAssistantSearchResultsGrid.Rows[index];

                bool isCheckboxEnabled = row.Cells[INDEX_OF_CHECKBOX].Activation != Activation.Disabled;

                if (item.Selected && isCheckboxEnabled)
                {
                    selectedReferences.Add(item.myReference);
                    UpdateRowState(true, row, item.myReference);
                }
            }

            return selectedReferences;
        }

        /// <summary>
        /// The copy prompt is shown only when at least one selected reference has a non-blank
        /// OnlineAddress; otherwise it returns false without asking. Only a Yes answer returns
        /// true.
        /// </summary>
        private bool ShouldCopyFilesLocally(List<Reference> references)
        {
            bool hasOnlineAddress = references.Any(r => !string.IsNullOrWhiteSpace(r.OnlineAddress));

            if (!hasOnlineAddress)
                return false;

            return MessageBox.Show(Strings.AISaveLocalFile, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        private async Task<List<Reference>> ProcessReferencesForImportAsync(List<Reference> selectedReferences, bool entryCopyFile)
        {
            // A new ReferenceIdentifierSupport for the current Project is created for each import
            // run and stored in a field.
            _referenceIdentifierSupport = new ReferenceIdentifierSupport(Project);
            var referencesNeedingSaveLocalCopy = new List<Reference>();

            // References are processed one at a time, each awaited before the next. Each call may
            // add its reference to referencesNeedingSaveLocalCopy.
            foreach (var reference in selectedReferences)
            {
                await ProcessSingleReferenceForImportAsync(reference, entryCopyFile, referencesNeedingSaveLocalCopy);
            }

            return referencesNeedingSaveLocalCopy;
        }
        #endregion AI Assistant
        #endregion
    }
}
