/*
 * Helper logic for the search form. It runs a query through QueryEngine while GUI updates and
 * synthetic events are suspended, remembers the active result group, and turns parser errors into
 * messages. It maps a search context to a default field name and a no-result message. It reads the
 * selection from the quick or extended result grid, chosen by ActiveWorkspace, and converts the
 * rows into entities, display items, references, knowledge items or task items. It re-localizes
 * the form and rebuilds whatever holds translated text. It also attaches or detaches the preview
 * controls' event handlers in matching pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Properties;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Shell
{
    public partial class SearchForm
    {
        #region Methods

        /// <summary>
        /// Runs a query and returns its matching entities. It never returns null: a null query, any
        /// exception, or a null result from CollectAsync all produce an empty list.
        /// </summary>
        private async Task<List<ICitaviEntity>> ExecuteAsync(Query query)
        {
            // Starts as null so that a failure before CollectAsync assigns it still reaches the
            // final null-coalescing return.
            List<ICitaviEntity> result = null;
            try
            {
                // Returns before SuspendGui runs, but the finally block below still calls
                // ResumeGui and ResumeSyntheticEvents on this path.
                if (query == null)
                {
                    return new List<ICitaviEntity>();
                }

                // Decides which result group tree supplies the group to remember: the quick tree
                // in the Quick workspace, the extended tree otherwise.
                bool quickSearch = ActiveWorkspace == SearchFormWorkspace.Quick;
                SuspendGui();
                // GUI and synthetic events stay suspended until the finally block, so the tree and
                // grid do not react while the query runs.
                SuspendSyntheticEvents();

                // first remember the last result group
                if (!SearchResultsGroupSelectedNoFire.HasValue)
                {
                    // Records a group only when none is stored yet. The remembered group comes
                    // from the active tree node's SearchResultGroup tag, and it falls back to
                    // References when no node is active.
                    if (quickSearch)
                    {
                        if (quickSearchResultGroupsTree.ActiveNode == null)
                            SearchResultsGroupSelectedNoFire = SearchResultGroupType.References;
                        else
                            SearchResultsGroupSelectedNoFire = ((SearchResultGroup)quickSearchResultGroupsTree.ActiveNode.Tag).ResultGroupType;
                    }
                    else
                    {
                        // Same fallback as the quick branch, applied to the extended tree.
                        if (extendedSearchResultGroupsTree.ActiveNode == null)
                            SearchResultsGroupSelectedNoFire = SearchResultGroupType.References;
                        else
                            SearchResultsGroupSelectedNoFire = ((SearchResultGroup)extendedSearchResultGroupsTree.ActiveNode.Tag).ResultGroupType;
                    }
                }

                // Query settings are rebuilt on each call, so a change to QueryEngine's static
                // match flags applies to the next search.
                result = await QueryEngine.CollectAsync(_searchList, query, GetQuerySettings());
            }
            catch (ParserException ex)
            {
                // A parser error carries Start and End positions in the query text; every
                // exception is reported to telemetry before the user sees it.
                Telemetry.TrackException(ex);

                // In edit mode the faulty span is selected in the criteria editor. For example,
                // Start 4 and End 9 select five characters beginning at offset 4.
                if (quickSearchEditModeCheckBox.Checked)
                    quickSearchCriteriaEditor.Select(ex.Start, ex.End - ex.Start);

                // The message comes from GetParserExceptionText, so each parser error kind gets
                // its own wording.
                MessageBoxAdv.Show(Program.ActiveProjectFormNotNull, GetParserExceptionText(ex), ZenlaNia.Resources.Strings.SearchForm_InvalidQuery);
                return new List<ICitaviEntity>();
            }
            catch (Exception ex)
            {
                // Any other exception shows a generic invalid-query message with the exception's
                // text filled in.
                Telemetry.TrackException(ex);

                MessageBoxAdv.Show(Program.ActiveProjectFormNotNull, string.Format(Strings.SearchForm_InvalidQuery_ErrorMessage, ex.Message), ZenlaNia.Resources.Strings.SearchForm_InvalidQuery);
                return new List<ICitaviEntity>();
            }
            finally
            {
                // Runs on every path, including both catch returns and the early return for a null
                // query, so the GUI and events are always resumed.
                ResumeGui();
                ResumeSyntheticEvents();
            }

            return result ?? new List<ICitaviEntity>();
        }
        /// <summary>
        /// Moves focus to the first input of the Quick or Extended workspace. No control is focused
        /// for SavedSearches, and any exception from Focus is only sent to telemetry.
        /// </summary>
        private void FocusFirstInputControl()
        {
            try
            {
                switch (ActiveWorkspace)
                {
                    case SearchFormWorkspace.Quick:
                        quickSearchCriteriaEditor.Focus();
                        break;

                    case SearchFormWorkspace.Extended:
                        fieldEditor1.Focus();
                        break;

                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }
        /// <summary>
        /// Maps the list contexts to a field name that matches their enum name. Every other
        /// context, for example Project, yields "full".
        /// </summary>
        private string GetDefaultField(SearchInContext searchInContext)
        {
            switch (searchInContext)
            {

                case SearchInContext.KeywordList:
                    return "KeywordList";
                case SearchInContext.LibraryList:
                    return "LibraryList";
                case SearchInContext.PeriodicalList:
                    return "PeriodicalList";
                case SearchInContext.PersonList:
                    return "PersonList";
                case SearchInContext.PublisherList:
                    return "PublisherList";
                case SearchInContext.SeriesTitleList:
                    return "SeriesTitleList";
            }
            return "full";
        }
        /// <summary>
        /// Picks the localized text shown when a search in this context finds nothing. Any context
        /// not listed falls back to the Project message.
        /// </summary>
        private string GetNoResultMessage(SearchInContext searchInContext)
        {
            switch (searchInContext)
            {
                case SearchInContext.PeriodicalList:
                    return Strings.SearchForm_NoResults_PeriodicalList;

                case SearchInContext.KeywordList:
                    return Strings.SearchForm_NoResults_KeywordList;

                case SearchInContext.LibraryList:
                    return Strings.SearchForm_NoResults_LibraryList;

                case SearchInContext.MainFormKnowledgeOrganizerCurrentCategoryAndBelow:
                    return Strings.SearchForm_NoResults_MainFormKnowledgeKnowledgeItemsCurrentCategoryAndBelow;

                case SearchInContext.MainFormKnowledgeOrganizerCurrentList:
                    return Strings.SearchForm_NoResults_MainFormKnowledgeKnowledgeItemsCurrentList;

                case SearchInContext.MainFormTaskPlanner:
                    return Strings.SearchForm_NoResults_MainFormTasks;

                case SearchInContext.PersonList:
                    return Strings.SearchForm_NoResults_PersonList;

                case SearchInContext.ProjectShell:
                    return Strings.SearchForm_NoResults_ProjectShell;

                case SearchInContext.Project:
                    return Strings.SearchForm_NoResults_Project;

                case SearchInContext.PublisherList:
                    return Strings.SearchForm_NoResults_PublisherList;

                case SearchInContext.SeriesTitleList:
                    return Strings.SearchForm_NoResults_SeriesTitleList;
            }

            return Strings.SearchForm_NoResults_Project;
        }
        /// <summary>
        /// Builds the user message for a parser error. Kinds not handled here fall back to the
        /// generic message filled with the exception's own Message; ExecuteAsync calls this from
        /// its parser catch block.
        /// </summary>
        internal static string GetParserExceptionText(ParserException exception)
        {
            switch (exception.ParserError)
            {
                case ParserError.UnknownField:
                    return string.Format(Strings.SearchForm_UnknownField, exception.UnknownFieldName);
                case ParserError.InvalidQuotationMarks:
                    return Strings.SearchForm_InvalidQuotationMarks;
                case ParserError.InvalidParentheses:
                    return Strings.SearchForm_InvalidParentheses;
                case ParserError.UnexpectedEnd:
                    // An unexpected end that expected an Internal token gets a message without a
                    // token name; otherwise the expected token's name is inserted.
                    if (exception.ExpectedToken == TokenType.Internal)
                    {
                        return Strings.SearchForm_UnexpectedEnd1;
                    }
                    return string.Format(Strings.SearchForm_UnexpectedEnd2, exception.ExpectedToken.ToString());
                case ParserError.UnexpectedToken:
                    return string.Format(Strings.SearchForm_UnexpectedToken, exception.ExpectedToken, exception.FoundToken);

            }
            return string.Format(Strings.SearchForm_InvalidQuery_ErrorMessage, exception.Message);
        }
        /// <summary>
        /// Collects the distinct references behind result rows. A null rows argument means all rows
        /// of the current grid: the extended grid in Extended, the quick grid in every other
        /// workspace.
        /// </summary>
        private List<Reference> GetReferences(UltraGridRow[] rows)
        {
            if (rows == null)
            {
                rows = ActiveWorkspace == SearchFormWorkspace.Extended
                    ? extendedSearchResultsGrid.Rows.ToArray()
                    : quickSearchResultsGrid.Rows.ToArray();
            }
            // Keyed by Id, so two rows for the same reference yield one entry; a later row
            // overwrites the earlier one.
            var referencesDict = new Dictionary<Guid, Reference>();
            foreach (var row in rows)
            {

                // Rows whose ListObject is not a SearchDisplayItem are skipped rather than cast.
                if (!(row.ListObject is SearchDisplayItem dispalyItem))continue;

                // A row that is itself a Reference is used directly. Otherwise the display item's
                // Reference property is used, and rows where that is null add nothing.
                var reference = dispalyItem.CitaviEntity as Reference;
                if (reference == null)
                {
                    if (dispalyItem.Reference != null)
                    {
                        referencesDict[dispalyItem.Reference.Id] = dispalyItem.Reference;
                    }
                }
                else
                {
                    referencesDict[reference.Id] = reference;
                }
            }
            // Returns an empty list when no row yields a reference.
            return referencesDict.Values.ToList();
        }
        /// <summary>
        /// Starts from the engine's default settings and overrides only the three match flags,
        /// using the static values on QueryEngine.
        /// </summary>
        private static QuerySettings GetQuerySettings()
        {
            var querySettings = QueryEngine.GetDefaultSettings(Program.Engine);

            querySettings.MatchCase = QueryEngine.MatchCase;
            querySettings.MatchEquivalentCharacters = QueryEngine.MatchEquivalentCharacters;
            querySettings.MatchWholeWord = QueryEngine.MatchWholeWord;

            return querySettings;
        }
        /// <summary>
        /// Gets the first entity of the current selection or null, if the selection is empty
        /// </summary>
        /// <returns>The first entity of the current selection or null, if the selection is empty</returns>
        private ICitaviEntity GetSelectedCitaviEntity()
        {
            return GetSelectedCitaviEntity(ActiveWorkspace);
        }
        /// <summary>
        /// Gets the first entity of the current selection of the given workspace or null, if the selection is empty
        /// </summary>
        /// <returns>The first entity of the current selection or null, if the selection is empty</returns>
        private ICitaviEntity GetSelectedCitaviEntity(SearchFormWorkspace workspace)
        {
            // Delegates to GetSelectedDisplayItem, so it returns null whenever that returns null.
            var result = GetSelectedDisplayItem(workspace);
            if (result == null) return null;
            return result.CitaviEntity;
        }
        /// <summary>
        /// Gets all citavi entities of the current selection
        /// </summary>
        /// <returns>A <see cref="List{ICitaviEntity}"/> of all selected entities</returns>
        private List<ICitaviEntity> GetSelectedCitaviEntities()
        {
            return GetSelectedCitaviItems(ActiveWorkspace);
        }
        /// <summary>
        /// Gets all citavi entities of the current selection of the given workspace
        /// </summary>
        /// <returns>A <see cref="List{ICitaviEntity}"/> of all selected entities</returns>
        private List<ICitaviEntity> GetSelectedCitaviItems(SearchFormWorkspace workspace)
        {
            // GetSelectedDisplayItems returns null for an empty selection or for SavedSearches, so
            // a non-null result here is never empty.
            var selectedDisplayItems = GetSelectedDisplayItems(workspace);
            if (selectedDisplayItems == null) return null;
            return selectedDisplayItems.ConvertAll(displayItem => displayItem.CitaviEntity);
        }
        /// <summary>
        /// Gets the first <see cref="SearchDisplayItem"/> of the current selection or null, if the selection is empty
        /// </summary>
        /// <returns>The first <see cref="SearchDisplayItem"/> of the current selection or null, if the selection is empty</returns>
        private SearchDisplayItem GetSelectedDisplayItem()
        {
            return GetSelectedDisplayItem(ActiveWorkspace);
        }
        /// <summary>
        /// Gets the first <see cref="SearchDisplayItem"/> of the current selection of the given workspace or null, if the selection is empty
        /// </summary>
        /// <returns>The first <see cref="SearchDisplayItem"/> of the current selection or null, if the selection is empty</returns>
        private SearchDisplayItem GetSelectedDisplayItem(SearchFormWorkspace workspace)
        {
            // The saved searches workspace has no result grid, so there is nothing to read.
            if (workspace == SearchFormWorkspace.SavedSearches)
                return null;

            ZenlaNia.Controls.UltraGrid currentGrid = null;
            switch (workspace)
            {
                case SearchFormWorkspace.Extended:
                    currentGrid = extendedSearchResultsGrid;
                    break;
                case SearchFormWorkspace.Quick:
                    currentGrid = quickSearchResultsGrid;
                    break;
                case SearchFormWorkspace.SavedSearches:
                    return null;
            }

            // With no selected rows, null is returned before any index is computed.
            if (currentGrid.Selected.Rows.Count == 0) return null;
            // Takes the last row of Selected.Rows: with three selected rows it reads index 2.
            // ListObject is cast directly, so the row must hold a SearchDisplayItem.
            return (SearchDisplayItem)currentGrid.Selected.Rows[currentGrid.Selected.Rows.Count - 1].ListObject;
        }
        /// <summary>
        /// Gets all <see cref="SearchDisplayItem"/>s of the current selection or null, if the selection is empty
        /// </summary>
        /// <returns>A list of <see cref="SearchDisplayItem"/> of the current selection or null, if the selection is empty</returns>
        private List<SearchDisplayItem> GetSelectedDisplayItems()
        {
            return GetSelectedDisplayItems(ActiveWorkspace);
        }
        /// <summary>
        /// Gets all <see cref="SearchDisplayItem"/>s of the current selection of the given workspace or null, if the selection is empty
        /// </summary>
        /// <returns>A list of <see cref="SearchDisplayItem"/> of the current selection or null, if the selection is empty</returns>
        private List<SearchDisplayItem> GetSelectedDisplayItems(SearchFormWorkspace workspace)
        {
            // Unlike GetReferences, this casts every selected row's ListObject to
            // SearchDisplayItem without a type check.
            ZenlaNia.Controls.UltraGrid currentGrid = null;
            switch (workspace)
            {
                case SearchFormWorkspace.Extended:
                    currentGrid = extendedSearchResultsGrid;
                    break;
                case SearchFormWorkspace.Quick:
                    currentGrid = quickSearchResultsGrid;
                    break;
                case SearchFormWorkspace.SavedSearches:
                    return null;
            }

            // An empty selection yields null, not an empty list, and the callers check for null.
            if (currentGrid.Selected.Rows.Count == 0)
            {
                return null;
            }

            // Items are added in the order of the grid's Selected.Rows collection.
            List<SearchDisplayItem> result = new();

            foreach (var row in currentGrid.Selected.Rows)
            {
                result.Add((SearchDisplayItem)row.ListObject);
            }
            return result;
        }

        /// <summary>
        /// Returns the distinct references of the selected rows. The default branch maps any
        /// workspace other than Extended and SavedSearches to the quick grid.
        /// </summary>
        private List<Reference> GetSelectedReferences()
        {
            SelectedRowsCollection selectedRows;

            switch (ActiveWorkspace)
            {
                case SearchFormWorkspace.Extended:
                    selectedRows = extendedSearchResultsGrid.Selected.Rows;
                    break;

                case SearchFormWorkspace.Quick:
                default:
                    selectedRows = quickSearchResultsGrid.Selected.Rows;
                    break;

                case SearchFormWorkspace.SavedSearches:
                    return null;
            }

            // The selection is copied into an array that is never null. An empty selection
            // therefore yields an empty list from GetReferences, not null and not all rows.
            var rows = new UltraGridRow[selectedRows.Count];
            selectedRows.CopyTo(rows, 0);

            return GetReferences(rows);
        }
        /// <summary>
        /// Gets all <see cref="KnowledgeItem"/>s of the current selection or null, if the selection is empty
        /// </summary>
        /// <returns>A list of <see cref="KnowledgeItem"/> of the current selection or null, if the selection is empty</returns>
        private List<KnowledgeItem> GetSelectedKnowledgeItems()
        {
            // Null from the selection means nothing is selected. A selection that holds no
            // knowledge items gives an empty list instead.
            var selectedCitaviEntities = GetSelectedCitaviEntities();
            if (selectedCitaviEntities == null) return null;
            return selectedCitaviEntities.OfType<KnowledgeItem>().ToList();
        }
        /// <summary>
        /// Reads the result group type from the active tree node. Returns null when no node is
        /// active or its tag is not a SearchResultGroup. SavedSearches falls to the quick tree
        /// through the default branch.
        /// </summary>
        private SearchResultGroupType? GetSelectedResultGroupType()
        {
            Tree activeTree;
            switch (ActiveWorkspace)
            {
                case SearchFormWorkspace.Extended:
                    activeTree = extendedSearchResultGroupsTree;
                    break;
                case SearchFormWorkspace.Quick:
                default:
                    activeTree = quickSearchResultGroupsTree;
                    break;
            }
            return (activeTree.ActiveNode?.Tag as SearchResultGroup)?.ResultGroupType;
        }
        private List<TaskItem> GetSelectedTaskItems()
        {
            var selectedCitaviEntities = GetSelectedCitaviEntities();
            if (selectedCitaviEntities == null) return null;
            // Keeps only TaskItem entries; as with knowledge items, null means nothing is selected
            // and an empty list means no selected task items.
            return selectedCitaviEntities.FindAll(item => item is TaskItem).ConvertAll(item => item as TaskItem);
        }
        /// <summary>
        /// Fills the "DefaultSearchesList" tool, where each entry pairs a query string with a
        /// localized caption. Two of the query strings embed field and state names from Enums
        /// resources, so the whole list is rebuilt when the language changes.
        /// </summary>
        private void InitializeDefaultSearches()
        {
            var toolListDefaultSearches = toolbarsManager.Tools["DefaultSearchesList"] as ListTool;

            // Cleared first so that repeated calls, such as one from each Localize, do not add
            // duplicate entries.
            toolListDefaultSearches.ListToolItems.Clear();

            toolListDefaultSearches.ListToolItems.Add("file: *", Strings.DefaultSearches_ReferencesWithAttachements);
            toolListDefaultSearches.ListToolItems.Add("q: *", Strings.DefaultSearches_ReferencesWithQuotations);
            toolListDefaultSearches.ListToolItems.Add($"task: * NOT {Enums.VirtualSearchFieldType_State}: {Enums.TaskState_Done}", Strings.DefaultSearches_ReferencesWithUnfinishedTasks);
            toolListDefaultSearches.ListToolItems.Add("loc: !", Strings.DefaultSearches_ReferencesWithoutLocations);
            toolListDefaultSearches.ListToolItems.Add($"\"{Enums.VirtualSearchFieldType_OriginalCheckedBy}\": !", Strings.DefaultSearches_ReferencesWithUnverifiedBibliographicInfo);
        }
        /// <summary>
        /// Re-localizes the form. Because this is async void, the caller regains control at the
        /// first incomplete await, and base.Localize runs only after every awaited refresh below
        /// has finished.
        /// </summary>
        public override async void Localize()
        {
            LocalizationSupport.LocalizeControls(this,
                addRowLabel, clearAllFieldsLabel, contextMenuButton, criteriaLabel, deleteSavedSearchButton, editSavedSearchesButton, extendedSearchEditEquivalentCharactersLabel, extendedSearchMatchCaseCheckBox,
                extendedSearchMatchEquivalentCharactersCheckBox, extendedSearchMatchWholeWordCheckBox, executeSavedSeachButton, fieldLabel, quickSearchCriteriaGroupBox, quickSearchEditEquivalentCharactersLabel,
                quickSearchMatchCaseCheckBox, quickSearchMatchEquivalentCharactersCheckBox, quickSearchMatchWholeWordCheckBox, quickSearchResultsGroupBox, quickSearchDetailedResultsGroupBox, quickSearchStartButton,
                quickSearchResultsGridLabel, quickSearchResultsGroupsLabel, renameSavedSearchButton, noSavedSearchesLabel, saveSavedSearchButton, selectionButton,
                selectionSavedSearchButton
                );
            // The extended workspace copies the quick workspace's freshly localized texts, so
            // these lines must follow LocalizeControls.
            extendedSearchCriteriaGroupBox.Text = quickSearchCriteriaGroupBox.Text;
            extendedSearchResultsGroupBox.Text = quickSearchResultsGroupBox.Text;
            extendedSearchDetailedResultsGroupBox.Text = quickSearchDetailedResultsGroupBox.Text;
            extendedSearchResultsGridLabel.Text = quickSearchResultsGridLabel.Text;
            extendedSearchResultsGroupsLabel.Text = quickSearchResultsGroupsLabel.Text;
            // The start button text depends on whether extended results are currently shown.
            if (!_extendedSearchResultsShown)
            {
                extendedSearchStartButton.Text = ControlTexts.SearchForm_extendedSearchStartButton;
            }
            else
            {
                extendedSearchStartButton.Text = ControlTexts.SearchForm_extendedSearchStartButton_NewSearch;
            }
            // move "Match Equivalent Characters"-CheckBox and Link
            quickSearchEditEquivalentCharactersLabel.Location = new System.Drawing.Point(quickSearchInListEditor.Right - quickSearchEditEquivalentCharactersLabel.Size.Width, quickSearchEditEquivalentCharactersLabel.Location.Y);
            // Right-aligns each label with its in-list editor: X equals the editor's Right minus
            // the label width, so Right 400 and width 80 give X 320.
            extendedSearchEditEquivalentCharactersLabel.Location = new System.Drawing.Point(extendedSearchInListEditor.Right - extendedSearchEditEquivalentCharactersLabel.Size.Width, extendedSearchEditEquivalentCharactersLabel.Location.Y);

            // Places the checkbox 5 pixels left of the label that was just moved, so it depends on
            // the lines above. With label X 320 and a width of 100 it lands at 215.
            quickSearchMatchEquivalentCharactersCheckBox.Location = new System.Drawing.Point(quickSearchEditEquivalentCharactersLabel.Location.X - quickSearchMatchEquivalentCharactersCheckBox.Width - 5, quickSearchMatchEquivalentCharactersCheckBox.Location.Y);
            extendedSearchMatchEquivalentCharactersCheckBox.Location = new System.Drawing.Point(extendedSearchEditEquivalentCharactersLabel.Location.X - extendedSearchMatchEquivalentCharactersCheckBox.Width - 5, extendedSearchMatchEquivalentCharactersCheckBox.Location.Y);

            //move the "Clear all Fields Label"
            clearAllFieldsLabel.Location = new System.Drawing.Point(closeParenthesisEditor1.Right - clearAllFieldsLabel.Width, clearAllFieldsLabel.Location.Y);

            // Execute BuildSearchInList to update the in-list entries
            var previousQuickSearchInListEditorSelectedItem = quickSearchInListEditor.SelectedItem;
            // Both selections are captured before BuildSearchInList runs and are restored
            // afterwards only when one existed.
            var previousExtendedSearchInListEditorSelectedItem = extendedSearchInListEditor.SelectedItem;
            BuildSearchInList();
            if (previousQuickSearchInListEditorSelectedItem != null) quickSearchInListEditor.SelectedItem = previousQuickSearchInListEditorSelectedItem;
            if (previousExtendedSearchInListEditorSelectedItem != null) extendedSearchInListEditor.SelectedItem = previousExtendedSearchInListEditorSelectedItem;

            mainTabControl.Tabs["Quick"].Text = ZenlaNia.Resources.ControlTexts.SearchForm_Tab_QuickSearch;
            mainTabControl.Tabs["Extended"].Text = ZenlaNia.Resources.ControlTexts.SearchForm_Tab_ExtendedSearch;
            mainTabControl.Tabs["SavedSearches"].Text = ZenlaNia.Resources.ControlTexts.SearchForm_Tab_SavedSearches;


            // Execute ExtendedSearchBuildFromQuery to update the in-list entries

            await BuildExtendedSearchFromQueryAsync(extendedSearchCriteriaEditor.Text);
            // When focus is in a criteria editor, its field editor is found at the same index,
            // because _fieldEditors and _criteriaEditors are kept as parallel lists.
            if (_criteriaEditors.Contains(this.ActiveControl))
            {
                var criteriaEditor = (TextEditor)this.ActiveControl;
                var fieldEditor = _fieldEditors[_criteriaEditors.IndexOf(criteriaEditor)];
                // Only drop-down-list editors have their item list refilled for the selected
                // field's type.
                if (criteriaEditor.DropDownStyle == DropDownStyle.DropDownList)
                {
                    SetDropDownList(criteriaEditor, ((VirtualSearchField)fieldEditor.SelectedItem).VirtualSearchFieldType, true);
                }
            }

            // Update result group display text
            foreach (var node in quickSearchResultGroupsTree.Nodes)
            {
                // Each node text becomes the group name followed by the item count in parentheses,
                // for example "References (12)".
                var resultGroup = (SearchResultGroup)node.Tag;
                node.Text = string.Format("{0} ({1})", resultGroup.ToString(), resultGroup.Items.Count);
            }
            // fix tasks result group
            if ((quickSearchResultGroupsTree.ActiveNode != null) && (((SearchResultGroup)quickSearchResultGroupsTree.ActiveNode.Tag).ResultGroupType == SearchResultGroupType.TaskItems))
                await RefreshResultGroupAsync(SearchFormWorkspace.Quick);

            // Same relabeling for the extended tree. In both trees an active tasks group is
            // refreshed as well, and no other group is.
            foreach (var node in extendedSearchResultGroupsTree.Nodes)
            {
                var resultGroup = (SearchResultGroup)node.Tag;
                node.Text = string.Format("{0} ({1})", resultGroup.ToString(), resultGroup.Items.Count);
            }
            // fix tasks result group
            if ((extendedSearchResultGroupsTree.ActiveNode != null) && (((SearchResultGroup)extendedSearchResultGroupsTree.ActiveNode.Tag).ResultGroupType == SearchResultGroupType.TaskItems))
                await RefreshResultGroupAsync(SearchFormWorkspace.Extended);

            // refresh preview
            try
            {
                // The wait cursor and suspended GUI hold while the preview refreshes, and the
                // finally block restores both even if the refresh throws.
                Cursor = Cursors.WaitCursor;
                SuspendGui();

                await RefreshPreviewAsync();
            }
            finally
            {
                ResumeGui();
                Cursor = Cursors.Default;
            }

            // Initialize default searches
            InitializeDefaultSearches();
            //Initialize get started box again
            helpBox.Localize();
            // Called last, after the default searches and help box are re-localized.
            base.Localize();
        }

        /// <summary>
        /// Sets the captions of three items nested in AssignedReferencesMenu inside
        /// KnowledgeItemsContextMenu. Each step casts to PopupMenuTool, so both menus must be popup
        /// menu tools. The base toolbar localization runs after these captions are set.
        /// </summary>
        protected override void LocalizeToolbars()
        {
            ((PopupMenuTool)((PopupMenuTool)toolbarsManager.Tools["KnowledgeItemsContextMenu"]).Tools["AssignedReferencesMenu"]).Tools["SetReferencesAsProjectShell"].InstanceProps.Caption = ZenlaNia.Resources.Tools.SearchForm_KnowledgeItemsContextMenu_AssignedReferencesMenu_SetReferencesAsProjectShell_Instance;
            ((PopupMenuTool)((PopupMenuTool)toolbarsManager.Tools["KnowledgeItemsContextMenu"]).Tools["AssignedReferencesMenu"]).Tools["AddReferencesToProjectShell"].InstanceProps.Caption = ZenlaNia.Resources.Tools.SearchForm_KnowledgeItemsContextMenu_AssignedReferencesMenu_AddReferencesToProjectShell_Instance;
            ((PopupMenuTool)((PopupMenuTool)toolbarsManager.Tools["KnowledgeItemsContextMenu"]).Tools["AssignedReferencesMenu"]).Tools["RemoveReferencesFromProjectShell"].InstanceProps.Caption = ZenlaNia.Resources.Tools.SearchForm_KnowledgeItemsContextMenu_AssignedReferencesMenu_RemoveReferencesFromProjectShell_Instance;

            base.LocalizeToolbars();
        }

        /// <summary>
        /// Attaches the form's handlers to a preview control when start is true and detaches the
        /// same set when it is false. Calls must pair up, because C# events invoke a handler once
        /// for each time it was added. The types are tested in order, and a control of none of
        /// these types is left alone.
        /// </summary>
        private void ObservePreviewControl(Control previewControl, bool start)
        {
            // if previewControl is a ZenlaNia.Controls.Button then start/end the event handling
            if (previewControl is ZenlaNia.Controls.Button b)
            {
                // Buttons get click, focus and mouse wheel handling.
                if (start)
                {
                    b.Click += previewControl_Click;
                    b.GotFocus += this.previewControl_GotFocus;
                    b.MouseWheel += this.previewControl_MouseWheel;
                }
                else
                {
                    b.Click -= previewControl_Click;
                    b.GotFocus -= this.previewControl_GotFocus;
                    b.MouseWheel -= this.previewControl_MouseWheel;
                }
            }
            // if previewControl is a Label then start/end the event handling
            else if (previewControl is ZenlaNia.Controls.Label lb)
            {
                // Labels only forward link clicks.
                if (start) lb.LinkClicked += this.previewLabel_LinkClicked;
                else lb.LinkClicked -= this.previewLabel_LinkClicked;
            }
            // if previewControl is a TextEditor then start/end the event handling
            else if (previewControl is ZenlaNia.Controls.TextEditor te)
            {
                if (start)
                {
                    // Text editors also track Enter, key presses and selection changes, on top of
                    // double-click and mouse wheel.
                    te.DoubleClick += this.previewControl_DoubleClick;
                    te.Enter += this.previewTextEditor_Enter;
                    te.KeyDown += this.previewControl_KeyDown;
                    te.MouseWheel += this.previewControl_MouseWheel;
                    te.SelectionChanged += this.previewTextEditor_SelectionChanged;
                }
                else
                {
                    te.DoubleClick -= this.previewControl_DoubleClick;
                    te.Enter -= this.previewTextEditor_Enter;
                    te.KeyDown -= this.previewControl_KeyDown;
                    te.MouseWheel -= this.previewControl_MouseWheel;
                    te.SelectionChanged -= this.previewTextEditor_SelectionChanged;
                }
            }
            // if previewControl is a PictureBox then start/end the event handling
            else if (previewControl is Infragistics.Win.UltraWinEditors.UltraPictureBox pb)
            {
                if (start)
                {
                    // Picture boxes get double-click, mouse wheel and focus handling, but no click
                    // handler.
                    pb.DoubleClick += this.previewControl_DoubleClick;
                    pb.MouseWheel += this.previewControl_MouseWheel;
                    pb.GotFocus += this.previewControl_GotFocus;
                }
                else
                {
                    pb.DoubleClick -= this.previewControl_DoubleClick;
                    pb.MouseWheel -= this.previewControl_MouseWheel;
                    pb.GotFocus -= this.previewControl_GotFocus;
                }
            }
        }

        /// <summary>
        /// Adds or removes only the shared mouse wheel handler for the full reference editor; as
        /// with ObservePreviewControl, start and stop calls must be paired.
        /// </summary>
        private void ObserveFullReferenceEditor(ZenlaNia.Controls.TextEditor textEditor, bool start)
        {
            if (start)
            {
                textEditor.MouseWheel += previewControl_MouseWheel;
            }
            else
            {
                textEditor.MouseWheel -= previewControl_MouseWheel;
            }
        }
        #endregion
    }
}
