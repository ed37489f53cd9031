/*
 * Implements several main-window actions, all of which act on shared form state. It switches the
 * task planner between quick and advanced filter tabs and syncs radio buttons and toolbar
 * highlighting with the active filter. It checks for remote alerts and upgrades, and opens PDF
 * links for entities. It confirms cut operations and customizes the overview. It applies rating,
 * year and saved-search filters to the reference and knowledge filter sets. Dispose unsubscribes
 * every observer the form registered before the base class releases the controls.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Resources;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection.Emit;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Forms.VisualStyles;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Methods

        /// <summary>
        /// Updates the panels and toolbar for the chosen tab first and stores the tab in
        /// _activeTaskPlannerFilterTab only at the end, so code reading that field during the
        /// update still sees the previous tab.
        /// </summary>
        private void ChangeActiveTaskPlannerFilterTab(TaskPlannerFilterTab value)
        {
            switch (value)
            {
                case TaskPlannerFilterTab.AdvancedFilter:
                    if (ActiveTaskPlannerFilter != null)
                    {
                        // The advanced panel works on a copy of the active filter instead of the
                        // instance it held before the switch.
                        ActiveTaskPlannerFilter = ActiveTaskPlannerFilter.Clone();
                    }
                    LocalizeTaskPlannerAdvancedSelectionTools();
                    RefreshSaveSearchLinkLabel();
                    taskPlannerAdvancedSelectionPanel.Visible = true;
                    taskPlannerQuickSelectionPanel.Visible = false;
                    // Only one of the two tool buttons is highlighted at a time, so the quick
                    // tool's custom appearance is reset before the advanced tool gets the dark
                    // background with white text.
                    this.TaskPlannerExplorerBarTBM.Tools["ShowQuickTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                    this.TaskPlannerExplorerBarTBM.Tools["ShowQuickTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();
                    var appearance = this.TaskPlannerExplorerBarTBM.Tools["ShowAdvancedTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.AppearanceOnToolbar;
                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                    appearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
                    appearance.BackColor = ColorScheme.DarkDark;
                    appearance.BackColor2 = ColorScheme.DarkDark;
                    appearance.ForeColor = Color.White;
                    // On hover the highlighted tool's text turns black instead of staying white.
                    this.TaskPlannerExplorerBarTBM.Tools["ShowAdvancedTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;
                    break;
                default:
                    // The previous suspension state is saved so the finally block restores it
                    // rather than forcing it off, keeping events suspended for a caller that had
                    // already suspended them.
                    var storeEventsSuspended = this.EventsSuspended;
                    try
                    {
                        // Radio buttons are checked below while events are marked suspended; the
                        // finally block restores the flag even if one of the steps throws.
                        this.EventsSuspended = true;
                        // A null or empty filter maps to the "all" radio button, and renaming or
                        // deleting is disabled because no saved search is selected.
                        if (ActiveTaskPlannerFilter == null || ActiveTaskPlannerFilter.IsEmpty)
                        {
                            taskPlannerAllRadioButton.Checked = true;
                            taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
                        }
                        else if (!string.IsNullOrEmpty(ActiveTaskPlannerFilter.Name) && this._taskPlannerCustomFilterRadioButtons != null)
                        {
                            // A named filter is matched to its radio button by caption, ignoring
                            // case, so a filter named "Urgent" selects a button captioned
                            // "urgent".
                            var customFilterRadioButton = this._taskPlannerCustomFilterRadioButtons.Find(item => item.Text.Equals(ActiveTaskPlannerFilter.Name, StringComparison.OrdinalIgnoreCase));
                            // If no button carries that name, the filter falls back to "all task
                            // items" and is applied, so the list never shows a filter the radio
                            // buttons cannot represent.
                            if (customFilterRadioButton == null)
                            {
                                taskPlannerAllRadioButton.Checked = true;
                                ActiveTaskPlannerFilter = TaskPlannerTaskItemFilter.Create(TaskPlannerQuickFilter.AllTaskItems, Project);
                                ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
                                taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
                            }
                            else
                            {
                                customFilterRadioButton.Checked = true;
                                taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = true;
                                // The editor text is reset and then set to its fixed caption, so
                                // it always shows that label rather than any leftover text.
                                taskPlannerSavedSearchesRenameOrDeleteEditor.ResetText();
                                taskPlannerSavedSearchesRenameOrDeleteEditor.Text = ControlTexts.taskPlannerSavedSearchesRenameOrDeleteEditor;
                            }
                        }
                        else if (ActiveTaskPlannerFilter.IsCurrentTaskItemsQuickFilter)
                        {
                            taskPlannerCurrentRadioButton.Checked = true;
                            taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
                        }
                        else if (ActiveTaskPlannerFilter.IsImportantTaskItemsQuickFilter)
                        {
                            taskPlannerImportantRadioButton.Checked = true;
                            taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
                        }
                        else if (ActiveTaskPlannerFilter.IsProjectTasksQuickFilter)
                        {
                            taskPlannerProjectTasksRadioButton.Checked = true;
                            taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
                        }
                        else if (ActiveTaskPlannerFilter.IsMyTaskItemsQuickFilter(Project))
                        {
                            taskPlannerMyTasksRadioButton.Checked = true;
                            taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
                        }
                        else
                        {
                            // An unnamed filter that matches no quick filter is compared by Equals
                            // against the saved filters in settings, so a filter with the same
                            // criteria as a saved one selects that saved entry.
                            var customFilter = Program.Settings.MainForm.TaskPlannerTaskItemFilters.FirstOrDefault(item => item.Equals(ActiveTaskPlannerFilter));

                            if (customFilter == null)
                            {
                                taskPlannerAllRadioButton.Checked = true;
                                ActiveTaskPlannerFilter = TaskPlannerTaskItemFilter.Create(TaskPlannerQuickFilter.AllTaskItems, Project);
                                ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
                                taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
                            }
                            else
                            {
                                // The saved filter's name is then used to find its radio button,
                                // with the same case-insensitive caption match as above.
                                var customFilterRadioButton = this._taskPlannerCustomFilterRadioButtons.Find(item => item.Text.Equals(customFilter.Name, StringComparison.OrdinalIgnoreCase));
                                if (customFilterRadioButton == null)
                                {
                                    taskPlannerAllRadioButton.Checked = true;
                                    ActiveTaskPlannerFilter = TaskPlannerTaskItemFilter.Create(TaskPlannerQuickFilter.AllTaskItems, Project);
                                    ApplyTaskPlannerFilter(ActiveTaskPlannerFilter);
                                    taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = false;
                                }
                                else
                                {
                                    customFilterRadioButton.Checked = true;
                                    taskPlannerSavedSearchesRenameOrDeleteEditor.Enabled = true;
                                    taskPlannerSavedSearchesRenameOrDeleteEditor.ResetText();
                                    taskPlannerSavedSearchesRenameOrDeleteEditor.Text = ControlTexts.taskPlannerSavedSearchesRenameOrDeleteEditor;
                                }
                            }
                        }
                        // The heading is refreshed while events are still suspended, after the
                        // final filter, which may be the "all" fallback, has been settled.
                        this.RefreshTaskPlannerHeadingLabelText();
                    }
                    finally
                    {
                        this.EventsSuspended = storeEventsSuspended;
                    }
                    taskPlannerQuickSelectionPanel.Visible = true;
                    taskPlannerAdvancedSelectionPanel.Visible = false;
                    this.TaskPlannerExplorerBarTBM.Tools["ShowAdvancedTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.ResetAppearanceOnToolbar();
                    this.TaskPlannerExplorerBarTBM.Tools["ShowAdvancedTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.ResetHotTrackAppearanceOnToolbar();
                    var quickSelectionToolsAppearance = this.TaskPlannerExplorerBarTBM.Tools["ShowQuickTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.AppearanceOnToolbar;
                    quickSelectionToolsAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                    quickSelectionToolsAppearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
                    quickSelectionToolsAppearance.BackColor = ColorScheme.DarkDark;
                    quickSelectionToolsAppearance.BackColor2 = ColorScheme.DarkDark;
                    quickSelectionToolsAppearance.ForeColor = Color.White;
                    this.TaskPlannerExplorerBarTBM.Tools["ShowQuickTaskPlanningSelectionTools"].SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar.ForeColor = Color.Black;
                    break;
            }
            _activeTaskPlannerFilterTab = value;
        }

        /// <summary>
        /// Shows the alert only when all three checks pass: the alert is not internal, or the
        /// internal flag is set; the running version lies inside the alert's range; and the project
        /// type matches.
        /// </summary>
        public async Task CheckForCloudAlertAsync()
        {
            // A null result means no alert applies, and the method then does nothing.
            var alertInfo = await ZenlaNia.Azure.CloudAlertInfo.GetCloudAlertAsync();
            if (alertInfo != null)
            {
                if (alertInfo.Internal && !CitaviEngine.GarretraInternal) return;
                // Both bounds are inclusive and a null bound is open, so an alert with VersionFrom
                // set and VersionTo null targets that version and every later one.
                if ((alertInfo.VersionFrom == null || ZenlaNia.Environment.InformationalVersion >= alertInfo.VersionFrom) &&
                    (alertInfo.VersionTo == null || ZenlaNia.Environment.InformationalVersion <= alertInfo.VersionTo))
                {
                    // A negative ProjectType in the alert means any project type; otherwise it
                    // must equal the numeric value of the current project's type.
                    if (alertInfo.ProjectType < 0 || (int)Project.ProjectType == alertInfo.ProjectType)
                    {
                        ShowDesktopAlertCloudAlert();
                    }
                }
            }
        }

        /// <summary>
        /// Runs at most once per form: the flag is cleared before any work, so a later call returns
        /// at once even if this attempt threw.
        /// </summary>
        private async Task CheckForUpgrade()
        {
            try
            {
                if (_checkForUpgrade == false) return;
                _checkForUpgrade = false;
                // Nothing is requested when the admin setting disables auto-checking or when the
                // user has turned off upgrade warnings.
                if (!AdminSettings.DisableAutoCheckForLiveUpdate_Flag && Program.Settings.Warnings.UpgradeAvailable)
                {
                    var serviceManager = new BackOffice.ServiceManager(BackOffice.ControllerType.Live);
                    var licenseType = string.Empty;
                    // License type for the request: "Campus" when every valid license is an
                    // AccountLicense with an expiry date, "Private" when any valid license breaks
                    // that rule, and "Free" when there is no valid license.
                    if (CitaviEngine.LicenseManager.Licenses.AnyValidLicense)
                        licenseType = CitaviEngine.LicenseManager.Licenses.Where(item => item.IsValid).All(item => item is AccountLicense && item.ExpiryDate != null) ? "Campus" : "Private";
                    else
                    {
                        licenseType = "Free";
                    }
                    var dbServer = Program.Engine.HasDbServerConfiguration;
                    // The query string carries the two-letter UI language code, the license type
                    // and the db-server flag, which is formatted as True or False.
                    var upgradeInfo = await serviceManager.GetAsync<BackOffice.CitaviSetupInfo>("GetUpgradeInfo", CancellationToken.None, $"uiCulture={Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName}&licenseType={licenseType}&dbServer={dbServer}");
                    if (upgradeInfo != null)
                    {
                        // The dialog opens only when the service returns upgrade info, and it is
                        // disposed after it closes.
                        using (var upgradeDialog = new CitaviUpgradeDialog(this, upgradeInfo))
                        {
                            upgradeDialog.ShowDialog(this);
                        }
                    }
                }
            }
            catch (Exception ignored)
            {
                // Any failure in the check is reported to telemetry and swallowed, so a failed
                // upgrade lookup never reaches the caller.
                ApplicationInsights.Telemetry.TrackException(ignored);
            }
        }

        /// <summary>
        /// Dispatches on the entity's runtime type. A knowledge item opens its own link. A
        /// reference opens the link of its abstract or table of contents, chosen by the indication
        /// string. A task item goes to ShowPdfLinkAsync. Anything else, including an unknown
        /// indication, yields a completed task, so callers can always await the result.
        /// </summary>
        internal Task CreateOrShowPdfLinkAsync(ICitaviEntity entity, string indication, bool ensureVisibleAndSelect = false)
        {
            if (entity is KnowledgeItem knowledgeItem)
                return CreateOrShowPdfLinkAsync(knowledgeItem, ensureVisibleAndSelect, MainFormReferencesTabPage.Quotations);
            if (entity is Reference reference)
            {
                switch (indication)
                {
                    case "PdfAbstract":
                        return CreateOrShowPdfLinkAsync(reference.Abstract, ensureVisibleAndSelect, MainFormReferencesTabPage.Quotations);
                    case "PdfTableOfContents":
                        return CreateOrShowPdfLinkAsync(reference.TableOfContents, ensureVisibleAndSelect, MainFormReferencesTabPage.Quotations);
                }
            }
            if (entity is TaskItem task)
                return ShowPdfLinkAsync(task, ensureVisibleAndSelect);

            return Task.CompletedTask;
        }

        /// <summary>
        /// The listed reference properties are withheld from the overview customization dialog, and
        /// the two citation-key properties are added to that list when their feature is switched
        /// off in the settings.
        /// </summary>
        private void CustomizeOverview()
        {
            var excludedProperties = new List<ReferencePropertyDescriptor>()
            {
                ReferencePropertyDescriptor.ShortTitle,
                ReferencePropertyDescriptor.FormattedReference,
                ReferencePropertyDescriptor.HasLabel1,
                ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations,
                ReferencePropertyDescriptor.YearResolved,
                ReferencePropertyDescriptor.Publishers,
                ReferencePropertyDescriptor.SeriesTitle,
                ReferencePropertyDescriptor.Periodical
            };
            if (!Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled) excludedProperties.Add(ReferencePropertyDescriptor.BibTeXKey);
            if (!Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled) excludedProperties.Add(ReferencePropertyDescriptor.CitationKey);

            using (var customizeOverviewForm = new CustomizeOverviewForm(this, overviewSmartRepeater, excludedProperties))
            {
                customizeOverviewForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Returns true only when the user confirms every warning shown. Cancel is the default
        /// button, so pressing Enter aborts the cut.
        /// </summary>
        private bool DisplayCutWarnings(Project sourceProject)
        {
            if (MessageBox.Show(this, Strings.CutEntitiesDeleteWarning, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK) return false;

            // The offline warning applies when either the source or the target project is a
            // desktop cloud project and the connection state is Disconnected; in any other case
            // only the first prompt is shown.
            if (sourceProject.ProjectType == ProjectType.DesktopCloud || Project.ProjectType == ProjectType.DesktopCloud)
            {
                if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Disconnected && MessageBox.Show(this, Strings.CutEntitiesOfflineCloudWarning, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK) return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The flag is set before anything is torn down so that code running during
                // disposal can tell the form is going away.
                _disposing = true;

                if (_taskPlannerCustomFilterRadioButtons != null)
                {
                    // Each custom filter radio button is unsubscribed before the components are
                    // disposed.
                    foreach (var customFilterRadioButton in _taskPlannerCustomFilterRadioButtons) ObserveTaskPlannerCustomFilterRadioButton(customFilterRadioButton, false);
                }

                // Clearing the categorizable entity detaches the categories editor from the entity
                // it was showing.
                categoriesEditor.CategorizableEntity = null;
                if (_referenceEditorFilterSet != null) ObserveReferenceEditorFilterSet(false);
                if (referenceEditorNavigationGrid != null) ObserveReferenceEditorNavigationGrid(false);

                if (components != null)
                {
                    components.Dispose();
                }

                ObserveSystemEvents(false);
                if (_previewControl != null) ObservePreviewControl(false);

                // Project-level subscriptions are removed only when a project is loaded, since
                // otherwise they were never added.
                if (Project != null)
                {
                    ObserveCloudConnectivity(false);
                    ObserveProjectAllCategories(false);
                    ObserveProjectAllTaskItems(false);
                    ObserveProjectEntityLinks(false);
                    ObserveProjectGroups(false);
                    ObserveProjectImportGroups(false);
                    ObserveProjectKeywords(false);
                    ObserveProjectKnowledgeItems(false);
                    ObserveProjectPeriodicals(false);
                    ObserveProjectPersons(false);
                    ObserveProjectPublishers(false);
                    ObserveProjectReferences(false);
                    ObserveProjectReferencesWithNoCatgoryOrKeywordOrGroup(false);
                    ObserveProjectSeriesTitles(false);
                    ObserveBackgroundTasks(false);
                    ObserveRecycleBin(false);
                    ObserveCloudSpaceExceeded(false);
                    // Chat and cloud-user observers exist only for projects with a desktop project
                    // configuration, so only those projects unsubscribe them.
                    if (Project.DesktopProjectConfiguration != null)
                    {
                        ObserveChat(false);
                        ObserveCloudUsers(false);
                    }
                }

                if (_activeReference != null) ObserveActiveReference(false);
                if (_quickEditForm != null) _quickEditForm.Dispose();
                if (locationsSmartRepeater != null && uriLocationsSmartRepeater != null) ObserveLocations(false);

                // Each loop walks a copy of its list, so RemoveLabelAndEditorPair can change the
                // list it is given without breaking the enumeration.
                foreach (var pair in _coreFieldsLabelAndEditorPairs.ToList())
                {
                    RemoveLabelAndEditorPair(pair, _coreFieldsLabelAndEditorPairs);
                }

                foreach (var pair in _additionalFieldsLabelAndEditorPairs.ToList())
                {
                    RemoveLabelAndEditorPair(pair, _additionalFieldsLabelAndEditorPairs);
                }
            }

            // The base class disposes in both cases, including when called from a finalizer with
            // disposing false, in which case the managed cleanup above is skipped.
            base.Dispose(disposing);
        }

        public void FilterByRating(string ratingFilter)
        {
            // The comparison operators and spaces are stripped only for validation; the original
            // string, operators included, is passed to the query. For example "&gt;= 3" checks as
            // 3 and queries as "&gt;= 3".
            var trimmedRatingFilter = ratingFilter.Trim(new char[] { '<', '>', '=', ' ' });
            // Ratings 0 to 5 are accepted. For example "<=5" trims to 5 and passes, while "> 7" or
            // "abc" shows the illegal-rating message. Trim only removes the characters at the
            // ends, so an operator in the middle fails to parse.
            if (int.TryParse(trimmedRatingFilter, out int rating) && rating >= 0 && rating <= 5)
            {
                try
                {
                    var query = Query.Create(VirtualSearchFieldType.Rating, ratingFilter);
                    var filter = new ReferenceFilter(query, ReferenceFilterTypeInternal.Rating, ratingFilter);
                    _referenceEditorFilterSet.Filters.Add(filter);
                }
                catch
                {
                    // A query the search layer rejects shows the same message as an out-of-range
                    // rating, and no filter is added.
                    MessageBox.Show(this, String.Format(Strings.FilterByIllegalRating, ratingFilter), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show(this, String.Format(Strings.FilterByIllegalRating, ratingFilter), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Returns without change for a null search. A knowledge item passes the filter when it
        /// matches the query itself or when its parent reference matches.
        /// </summary>
        public async Task FilterKnowledgeItemsBySavedSearchAsync(SavedSearch savedSearch, bool replaceExistingFilter)
        {
            if (savedSearch == null) return;

            // The search settings start from the engine defaults, and the saved search then
            // overrides the case, equivalent-character and whole-word options.
            var query = QueryParser.Parse("full", savedSearch.Query);
            var settings = QueryEngine.GetDefaultSettings(Program.Engine);
            settings.MatchCase = savedSearch.MatchCase;
            settings.MatchEquivalentCharacters = savedSearch.MatchEquivalentCharacters;
            settings.MatchWholeWord = savedSearch.MatchWholeWord;
            var items = new List<CitaviEntity>();
            var knowledgeItems = Project.AllKnowledgeItems;
            // The parent references go into the same search set as the knowledge items, so one
            // query run covers both entity types.
            items.AddRange(knowledgeItems.Where(ki => ki.Reference != null).Select(ki => ki.Reference));
            items.AddRange(knowledgeItems);
            var result = await GenericProgressDialog.RunTask(this, QueryEngine.CollectAsync<CitaviEntity>, items, query, settings);
            // Matched references go into a hash set so each knowledge item's parent lookup below
            // is a constant-time check.
            var matchedReferences = new HashSet<Reference>(result.OfType<Reference>());
            // Distinct removes a knowledge item that was found both directly and through its
            // reference, so it appears in the filter once.
            var filter = new KnowledgeItemFilter(result.OfType<KnowledgeItem>().Concat(knowledgeItems.Where(ki => ki.Reference != null && matchedReferences.Contains(ki.Reference))).Distinct(), savedSearch);
            // With replaceExistingFilter true this filter becomes the only one in the set;
            // otherwise it is added to the filters already active.
            if (replaceExistingFilter)
            {
                _knowledgeOrganizerFilterSet.Filters.ReplaceBy(new List<KnowledgeItemFilter>() { filter });
            }
            else
            {
                _knowledgeOrganizerFilterSet.Filters.Add(filter);
            }
        }

        /// <summary>
        /// Searches all references of the project with the saved search's matching options and puts
        /// the matches into a reference filter. Replace or add works as for knowledge items.
        /// </summary>
        public async Task FilterReferencesBySavedSearchAsync(SavedSearch savedSearch, bool replaceExistingFilter)
        {
            if (savedSearch == null) return;

            var query = QueryParser.Parse("full", savedSearch.Query);
            var settings = QueryEngine.GetDefaultSettings(Program.Engine);
            settings.MatchCase = savedSearch.MatchCase;
            settings.MatchEquivalentCharacters = savedSearch.MatchEquivalentCharacters;
            settings.MatchWholeWord = savedSearch.MatchWholeWord;
            // The query runs behind a progress dialog, and the method continues once the dialog's
            // task has finished.
            var result = await GenericProgressDialog.RunTask(this, QueryEngine.CollectAsync<Reference>, Project.References, query, settings);
            var filter = new ReferenceFilter(result, savedSearch);
            if (replaceExistingFilter)
            {
                _referenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter>() { filter });
            }
            else
            {
                _referenceEditorFilterSet.Filters.Add(filter);
            }
        }

        public void FilterByYear(string year)
        {
            if (int.TryParse(year, out int t))
            {
                // A whole number must lie between 1000 and five years after the current year; with
                // the current year Y, the value Y+6 is rejected with the illegal-year message and
                // no filter is added.
                if (t < 1000 || t > DateTime.Today.Year + 5)
                {
                    MessageBox.Show(this, String.Format(Strings.FilterByIllegalYear, year), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // A plain year becomes a lower bound, so "2010" filters for "&gt;= 2010"; input
                // that is not a whole number is passed to the query unchanged.
                year = String.Format(">= {0}", year);
            }
            try
            {
                // A query that cannot be built shows the illegal-year message. For whole-number
                // input the message shows the rewritten ">= year" string.
                var query = Query.Create(VirtualSearchFieldType.YearOrDateIfAvailable, year);
                var filter = new ReferenceFilter(query, ReferenceFilterTypeInternal.Year, year);
                _referenceEditorFilterSet.Filters.Add(filter);
            }
            catch
            {
                MessageBox.Show(this, String.Format(Strings.FilterByIllegalYear, year), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Convenience overload that calls the two-argument version and discards whether the
        /// control came from the project.
        /// </summary>
        public System.Windows.Forms.Control GetControlForProperty(ReferencePropertyDescriptor property)
        {
            bool? isFromProject;
            return GetControlForProperty(property, out isFromProject);
        }

        #endregion
    }
}
