/*
 * Builds the search window, switches between its workspaces, gathers the entities to search,
 * clears result displays, copies selected results to the clipboard and tears down dynamically
 * created controls. The constructor styles the grids and trees, hooks both full-reference editors,
 * offers remembered queries and then selects the starting workspace while _eventsEnabled is off.
 * BuildSearchInList resets the context to the whole project and calls BuildSearchList, which
 * refills the shared _searchList for that context. Dispose undoes the constructor's wiring: it
 * stops both background workers, unhooks the editors and empties the preview and criteria control
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Label = ZenlaNia.Controls.Label;

namespace ZenlaNia.Citavi.Shell;

public partial class SearchForm : ProjectShellForm
{
    #region Fields

    /// <summary>
    /// Cleared by the constructor while it selects the initial workspace and set again in its
    /// finally block, so the flag is back on even if that selection throws.
    /// </summary>
    bool _eventsEnabled = true;
    bool _firstActivation = true;
    bool _quickSearchResultsAreStale;
    bool _extendedSearchResultsAreStale;
    bool _extendedSearchResultsShown;
    /// <summary>
    /// One list per kind of editor in the extended search criteria rows;
    /// DisposeSearchCriteriaControls drains each of them from extendedSearchDefinitionInnerPanel.
    /// </summary>
    private List<TextEditor> _modifierEditors = [];
    private List<TextEditor> _openParenthesisEditors = [];
    private List<TextEditor> _fieldEditors = [];
    private List<TextEditor> _criteriaEditors = [];
    private List<TextEditor> _closeParenthesisEditors = [];
    /// <summary>
    /// Preview labels and controls are kept per workspace; DisposePreviewLabelsAndControls picks
    /// the extended pair or the quick pair by the workspace it is given.
    /// </summary>
    private List<Label> _extendedSearchPreviewLabels = [];
    private List<Control> _extendedSearchPreviewControls = [];
    private List<Label> _quickSearchPreviewLabels = new List<Label>();
    private List<Control> _quickSearchPreviewControls = new List<Control>();

    #endregion Fields

    #region Constructors

    internal SearchForm(ProjectShellForm owner, SearchFormWorkspace initialWorkspace, string initialQuery) : base(owner)
    {
        // Stored before InitializeComponent runs.
        _initialQuery = initialQuery;

        InitializeComponent();

        // The chained assignment gives all three grids the same border color; ChangeColorScheme
        // later copies the grid border colors onto the result-group border panels.
        quickSearchResultsGrid.DisplayLayout.Appearance.BorderColor =
            extendedSearchResultsGrid.DisplayLayout.Appearance.BorderColor =
                savedSearchesUltraGrid.DisplayLayout.Appearance.BorderColor =
                ZenlaNia.Drawing.KnownColors.LineGray;

        InitializeExtendedWorkspace();

        // Passing true hooks the editor; Dispose passes false for the same two editors.
        ObserveFullReferenceEditor(quickSearchFullReferenceEditor, true);
        ObserveFullReferenceEditor(extendedSearchFullReferenceEditor, true);

        // Both result-group trees sort their nodes with the same comparer instance.
        quickSearchResultGroupsTree.Override.SortComparer = extendedSearchResultGroupsTree.Override.SortComparer = SearchResultGroupComparer.Default;

        // The editors switch to the simple drop-down style and share the remembered query list
        // only when that list has at least one entry; otherwise they keep their designer settings.
        if (Project.ProjectUserSettings.SearchMruQueries.Any())
        {
            quickSearchCriteriaEditor.DropDownStyle = extendedSearchCriteriaEditor.DropDownStyle = DropDownStyle.Simple;
            quickSearchCriteriaEditor.ListItems = extendedSearchCriteriaEditor.ListItems = Project.ProjectUserSettings.SearchMruQueries;
        }

        try
        {
            // The flag is off only while the initial tab is selected and the help text is chosen.
            _eventsEnabled = false;
            ActiveWorkspace = initialWorkspace;

            // Extended and Quick each get their own help context; any other workspace value falls
            // through to the collections help.
            if (ActiveWorkspace == SearchFormWorkspace.Extended)
            {
                this.helpBox.ShowHelp(HelpContext.SearchFormExtendedSearch);
            }
            else if (ActiveWorkspace == SearchFormWorkspace.Quick)
            {
                this.helpBox.ShowHelp(HelpContext.SearchFormQuickSearch);
            }
            else
            {
                this.helpBox.ShowHelp(HelpContext.SearchFormCollections);
            }
        }
        finally
        {
            _eventsEnabled = true;
        }
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// The getter turns the tab's Key back into the enum by name, so every tab key must match a
    /// SearchFormWorkspace member name exactly, or Enum.Parse throws. The setter goes the other
    /// way: Quick selects the tab keyed "Quick".
    /// </summary>
    public SearchFormWorkspace ActiveWorkspace
    {
        get
        {
            // With no selected tab the active tab's key is used instead.
            if (mainTabControl.SelectedTab == null)
            {
                return (SearchFormWorkspace)Enum.Parse(typeof(SearchFormWorkspace), mainTabControl.ActiveTab.Key);
            }
            else
            {
                return (SearchFormWorkspace)Enum.Parse(typeof(SearchFormWorkspace), mainTabControl.SelectedTab.Key);
            }
        }
        set
        {
            mainTabControl.SelectedTab = mainTabControl.Tabs[value.ToString()];
        }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Adds the selected knowledge items to the main form's current filter. Only items still in the
    /// project are used, and they are merged with the items the main form already filters on, so
    /// that filter grows instead of being replaced. The main form then switches to the knowledge
    /// organizer and is brought to the front.
    /// </summary>
    private void AddKnowledgeItemsToProjectShell()
    {
        List<KnowledgeItem> knowledgeItems = GetSelectedKnowledgeItems();

        // Null means there is nothing to add, and the method returns without a message; an empty
        // list left after filtering shows the message below.
        if (knowledgeItems == null)
            return;

        // only keep those that are in project!
        knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItems.Contains(item));

        if (!knowledgeItems.Any())
        {
            MessageBox.Show(this, Resources.Strings.SearchForm_CannotAddKnowledgeItemsToSelection, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        List<KnowledgeItem> filteredKnowledgeItems = ProjectShell.PrimaryMainForm.GetFilteredKnowledgeItems();
        filteredKnowledgeItems.AddRange(knowledgeItems);
        // Distinct keeps the first occurrence, so items that were already filtered stay in front:
        // with {A, B} already filtered and {B, C} selected, the result is {A, B, C}.
        filteredKnowledgeItems = filteredKnowledgeItems.Distinct().ToList();

        var knowledgeItemFilter = new KnowledgeItemFilter(filteredKnowledgeItems, KnowledgeItemFilterTypeInternal.SelectedKnowledgeItems);

        // The set's filters are replaced by this one combined filter, so it is the only filter
        // left afterwards.
        this.ProjectShell.PrimaryMainForm.KnowledgeOrganizerFilterSet.Filters.ReplaceBy(new List<KnowledgeItemFilter>
        {
            knowledgeItemFilter
        });

        ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.KnowledgeOrganizer;
        Program.ActivateForm(ProjectShell.PrimaryMainForm);

    }

    /// <summary>
    /// Same merge as for knowledge items, but for references and the reference editor filter set;
    /// the main form's workspace is left unchanged and the form is only activated.
    /// </summary>
    private void AddReferencesToProjectShell()
    {
        List<Reference> references = GetSelectedReferences();

        if (references == null)
            return;

        // only keep those that are in project!
        references.RemoveAll(item => !Project.References.Contains(item));

        if (!references.Any())
        {
            MessageBox.Show(this, Resources.Strings.SearchForm_CannotAddReferencesToSelection, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        List<Reference> filteredReferences = ProjectShell.PrimaryMainForm.GetFilteredReferences();
        filteredReferences.AddRange(references);
        // Distinct keeps existing filtered references first and drops duplicates that were
        // selected again.
        filteredReferences = filteredReferences.Distinct().ToList();

        var referenceFilter = new ReferenceFilter(filteredReferences, ReferenceFilterTypeInternal.SelectedReferences);

        this.ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter>
        {
            referenceFilter
        });
        Program.ActivateForm(ProjectShell.PrimaryMainForm);
    }

    /// <summary>
    /// Refills _searchList in place (it is created on first use) with the entities that belong to
    /// _searchInContext. Contexts that have no case here, and the three main-form contexts whose
    /// cases are empty, leave the list empty.
    /// </summary>
    private void BuildSearchList()
    {
        if (_searchList == null)
        {
            _searchList = [];
        }
        else
        {
            _searchList.Clear();
        }

        switch (_searchInContext)
        {
            case SearchInContext.GroupList:

                foreach (Group item in Project.Groups)
                {
                    _searchList.Add(item);
                }

                break;

            case SearchInContext.KeywordList:

                foreach (Keyword item in Project.Keywords)
                {
                    _searchList.Add(item);
                }

                break;

            case SearchInContext.LibraryList:

                foreach (Library item in Project.Libraries)
                {
                    _searchList.Add(item);
                }

                break;

            case SearchInContext.MainFormKnowledgeOrganizerCurrentCategoryAndBelow:


                break;

            case SearchInContext.MainFormKnowledgeOrganizerCurrentList:


                break;

            case SearchInContext.MainFormTaskPlanner:

                break;

            case SearchInContext.PeriodicalList:

                foreach (Periodical item in Project.Periodicals)
                {
                    _searchList.Add(item);
                }

                break;

            case SearchInContext.PersonList:

                foreach (Person item in Project.Persons)
                {
                    _searchList.Add(item);
                }

                break;

            // The order of these AddRange calls sets the order of _searchList: references first
            // and task items last.
            case SearchInContext.Project:

                _searchList.AddRange(Project.References);
                _searchList.AddRange(Project.AllLocations);
                _searchList.AddRange(Project.AllCategories);
                _searchList.AddRange(Project.EntityLinks);
                _searchList.AddRange(Project.Groups);
                _searchList.AddRange(Project.Keywords);
                _searchList.AddRange(Project.AllKnowledgeItemsFiltered);
                _searchList.AddRange(Project.Libraries);
                _searchList.AddRange(Project.Periodicals);
                _searchList.AddRange(Project.Persons);
                _searchList.AddRange(Project.Publishers);
                _searchList.AddRange(Project.SeriesTitles);
                _searchList.AddRange(Project.AllTaskItems);

                break;

            case SearchInContext.ProjectShell:

                // Only the references the main form currently filters on are searched, each one
                // followed by its child entities.
                List<Reference> items = ProjectShell.PrimaryMainForm.GetFilteredReferences();

                foreach (Reference item in items)
                    AddReferenceToSearchList(item);

                break;

            case SearchInContext.PublisherList:

                foreach (Publisher item in Project.Publishers)
                {
                    _searchList.Add(item);
                }

                break;

            case SearchInContext.SeriesTitleList:

                foreach (SeriesTitle item in Project.SeriesTitles)
                {
                    _searchList.Add(item);
                }

                break;
        }
    }

    /// <summary>
    /// The reference comes first, then its locations, tasks and filtered quotations, so each
    /// reference's children follow it directly in _searchList.
    /// </summary>
    private void AddReferenceToSearchList(Reference reference)
    {
        _searchList.Add(reference);

        foreach (var item in reference.Locations)
        {
            _searchList.Add(item);
        }

        foreach (var item in reference.Tasks)
        {
            _searchList.Add(item);
        }

        foreach (var item in reference.QuotationsFiltered)
        {
            _searchList.Add(item);
        }
    }

    private void BuildSearchInList()
    {
        BuildSearchInList(ActiveWorkspace);
    }

    /// <summary>
    /// The workspace argument is not read; every call resets the context to the whole project and
    /// rebuilds the list.
    /// </summary>
    private void BuildSearchInList(SearchFormWorkspace workspace)
    {
        _searchInContext = SearchInContext.Project;

        BuildSearchList();
    }

    protected override void ChangeColorScheme(ColorScheme colorScheme)
    {
        try
        {
            // BeginUpdate and EndUpdate bracket the recoloring, and EndUpdate sits in the finally
            // block so the panel resumes updating even if a control throws. The base scheme is
            // applied after that.
            paddingPanel.BeginUpdate();
            mainTabControl.ChangeColorScheme(colorScheme);
            quickSearchResultsGrid.ChangeColorScheme(colorScheme);
            quickSearchFullReferenceEditor.BackColor = colorScheme.ReadOnly;
            savedSearchesUltraGrid.ChangeColorScheme(colorScheme);
            extendedSearchResultsGrid.ChangeColorScheme(colorScheme);
            extendedSearchFullReferenceEditor.BackColor = colorScheme.ReadOnly;
            extendedSearchCriteriaEditor.BackColor = colorScheme.ReadOnly;
            // force white background
            quickSearchResultGroupsTree.Appearance.BackColor = Color.White;
            extendedSearchResultGroupsTree.Appearance.BackColor = Color.White;
            // force "nicer" blue selection color
            quickSearchResultGroupsTree.Override.SelectedNodeAppearance.BackColor = quickSearchResultsGrid.DisplayLayout.DefaultSelectedBackColor;
            extendedSearchResultGroupsTree.Override.SelectedNodeAppearance.BackColor = extendedSearchResultsGrid.DisplayLayout.DefaultSelectedBackColor;
            // The border panels copy the grid border color that the constructor set, so the trees
            // show the same frame as the grids.
            quickSearchResultGroupsBorderPanel.BackColor = quickSearchResultsGrid.DisplayLayout.Appearance.BorderColor;
            extendedSearchResultGroupsBorderPanel.BackColor = extendedSearchResultsGrid.DisplayLayout.Appearance.BorderColor;
        }
        finally
        {
            paddingPanel.EndUpdate();
            base.ChangeColorScheme(colorScheme);
        }
    }

    private void CleanupSearchResults(List<ICitaviEntity> searchResults)
    {
        switch (_searchInContext)
        {
            case SearchInContext.MainFormKnowledgeOrganizerCurrentCategoryAndBelow:

                break;

            case SearchInContext.MainFormKnowledgeOrganizerCurrentList:

                break;

            case SearchInContext.MainFormTaskPlanner:

                break;
        }
    }

    private Task ClearSearchResultsDisplayAsync()
    {
        return ClearSearchResultsDisplayAsync(ActiveWorkspace);
    }

    /// <summary>
    /// Resets the chosen workspace's result area: hides the results split container, clears the
    /// group tree while its events are off, detaches the grid data, hides both action buttons and
    /// refreshes the preview. The Extended case also shows the criteria panel again so a new search
    /// can be entered.
    /// </summary>
    private async Task ClearSearchResultsDisplayAsync(SearchFormWorkspace workspace)
    {
        switch (workspace)
        {
            case SearchFormWorkspace.Quick:

                quickSearchResultsSplitContainer.Visible = false;

                // The tree's event state from before the clear is saved; if any step throws, the
                // catch block puts it back and rethrows.
                bool eventsEnabled1 = quickSearchResultGroupsTree.EventManager.AllEventsEnabled;
                try
                {
                    quickSearchResultGroupsTree.EventManager.AllEventsEnabled = false;
                    quickSearchResultGroupsTree.Nodes.Clear();

                    if (quickSearchResultsGrid.DataSource != null)
                    {
                        ((SearchDisplayCollection)quickSearchResultsGrid.DataSource).Clear();
                        quickSearchResultsGrid.DataSource = null;
                        quickSearchResultsGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;
                    }

                    selectionButton.Visible = false;
                    contextMenuButton.Visible = false;

                    await RefreshPreviewAsync(workspace);
                }
                catch
                {
                    quickSearchResultGroupsTree.EventManager.AllEventsEnabled = eventsEnabled1;
                    throw;
                }

                break;

            case SearchFormWorkspace.Extended:

                extendedSearchResultsSplitContainer.Visible = false;

                bool eventsEnabled2 = extendedSearchResultGroupsTree.EventManager.AllEventsEnabled;
                try
                {
                    extendedSearchResultGroupsTree.EventManager.AllEventsEnabled = false;
                    extendedSearchResultGroupsTree.Nodes.Clear();

                    if (extendedSearchResultsGrid.DataSource != null)
                    {
                        ((SearchDisplayCollection)extendedSearchResultsGrid.DataSource).Clear();
                        extendedSearchResultsGrid.DataSource = null;
                        extendedSearchResultsGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;
                    }

                    // Stretches the criteria box down to 10 pixels above the bottom of the tab
                    // page. For example, with a page 500 high and the box at Y 120, the height
                    // becomes 370. Anchoring on all four sides then keeps it sized when the form
                    // is resized.
                    extendedSearchCriteriaGroupBox.Height = extendedSearchTabPageControl.Height - extendedSearchCriteriaGroupBox.Location.Y - 10;
                    extendedSearchCriteriaGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    extendedSearchDefinitionInnerPanel.Visible = true;

                    // Focuses the first criteria editor and selects its text, so typing replaces
                    // the old query.
                    criteriaEditor1.Select();
                    criteriaEditor1.SelectAll();

                    // Restores the start button's resource text.
                    extendedSearchStartButton.Text = Resources.ControlTexts.SearchForm_extendedSearchStartButton;

                    selectionButton.Visible = false;
                    contextMenuButton.Visible = false;

                    await RefreshPreviewAsync(workspace);
                }
                catch
                {
                    extendedSearchResultGroupsTree.EventManager.AllEventsEnabled = eventsEnabled2;
                    throw;
                }

                break;
        }
    }

    /// <summary>
    /// Copies the selected results to the clipboard through a composer that matches the type of the
    /// active result group. The grid and tree come from the active workspace; any workspace other
    /// than Extended uses the quick pair. Nothing is copied unless the grid has an active row, the
    /// tree has an active node and that node's Tag is a SearchResultGroup.
    /// </summary>
    private void Copy()
    {
        UltraGrid ultraGrid;
        Tree tree;
        switch (ActiveWorkspace)
        {
            case SearchFormWorkspace.Extended:
                ultraGrid = extendedSearchResultsGrid;
                tree = extendedSearchResultGroupsTree;
                break;
            case SearchFormWorkspace.Quick:
            default:
                ultraGrid = quickSearchResultsGrid;
                tree = quickSearchResultGroupsTree;
                break;
        }

        if (ultraGrid.ActiveRow != null && tree.ActiveNode != null)
        {
            if (tree.ActiveNode.Tag is SearchResultGroup searchResultGroup)
            {
                ZenlaNia.Citavi.Composition.IComposer composer = null;
                switch (searchResultGroup.ResultGroupType)
                {
                    case SearchResultGroupType.Keywords:

                        // Each case keeps only the selected entities of the group's type that are
                        // bound. For example, two bound keywords and one unbound keyword in the
                        // selection give a list of two.
                        composer = new ZenlaNia.Citavi.Composition.KeywordCollectionComposer(Program.Engine, GetSelectedCitaviEntities().FindAll(item => item is Keyword && item.IsBound).ConvertAll<Keyword>(item => item as Keyword));
                        break;

                    case SearchResultGroupType.KnowledgeItems:
                        // The knowledge item composer takes only the list, not the engine.
                        composer = new ZenlaNia.Citavi.Composition.KnowledgeItemCollectionComposer(GetSelectedCitaviEntities().FindAll(item => item is KnowledgeItem && item.IsBound).ConvertAll<KnowledgeItem>(item => item as KnowledgeItem));

                        break;

                    case SearchResultGroupType.Libraries:
                        composer = new ZenlaNia.Citavi.Composition.LibraryCollectionComposer(Program.Engine, GetSelectedCitaviEntities().FindAll(item => item is Library && item.IsBound).ConvertAll<Library>(item => item as Library));

                        break;

                    case SearchResultGroupType.Locations:

                        composer = new ZenlaNia.Citavi.Composition.LocationCollectionComposer(Program.Engine, GetSelectedCitaviEntities().FindAll(item => item is Location && item.IsBound).ConvertAll<Location>(item => item as Location));
                        break;

                    case SearchResultGroupType.Periodicals:
                        composer = new ZenlaNia.Citavi.Composition.PeriodicalCollectionComposer(Program.Engine, GetSelectedCitaviEntities().FindAll(item => item is Periodical && item.IsBound).ConvertAll<Periodical>(item => item as Periodical));

                        break;

                    case SearchResultGroupType.Persons:

                        composer = new ZenlaNia.Citavi.Composition.PersonCollectionComposer(Program.Engine, GetSelectedCitaviEntities().FindAll(item => item is Person && item.IsBound).ConvertAll<Person>(item => item as Person));

                        break;

                    case SearchResultGroupType.Publishers:
                        composer = new ZenlaNia.Citavi.Composition.PublisherCollectionComposer(Program.Engine, GetSelectedCitaviEntities().FindAll(item => item is Publisher && item.IsBound).ConvertAll<Publisher>(item => item as Publisher));

                        break;

                    case SearchResultGroupType.References:

                        composer = new ZenlaNia.Citavi.Composition.BibliographyComposer(Program.Engine, GetSelectedCitaviEntities().FindAll(item => item is Reference && item.IsBound).ConvertAll<Reference>(item => item as Reference));

                        break;

                    case SearchResultGroupType.SeriesTitles:

                        composer = new ZenlaNia.Citavi.Composition.SeriesTitleCollectionComposer(Program.Engine, GetSelectedCitaviEntities().FindAll(item => item is SeriesTitle && item.IsBound).ConvertAll<SeriesTitle>(item => item as SeriesTitle));
                        break;

                    // Task item groups create no composer, so the null check below skips the copy.
                    case SearchResultGroupType.TaskItems:

                        break;
                }

                if (composer != null)
                {
                    // The composer uses the form's title as its header text, and the using block
                    // disposes the output helper after the clipboard write.
                    composer.HeaderText = this.Text;
                    using (var output = new OutputHelper(this, composer))
                    {
                        output.OutputToClipboard();
                    }
                }
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Handles pending messages before the background workers are checked.
            Application.DoEvents();

            if (searchListBackgroundWorker != null && searchListBackgroundWorker.IsBusy)
            {
                // CancelAsync only requests a stop, so the loop below waits. It keeps handling
                // messages because a BackgroundWorker created on this UI thread posts its
                // completion back to this thread; without that, IsBusy would not clear and the
                // loop would not end.
                searchListBackgroundWorker.CancelAsync();
                while (searchListBackgroundWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }

            if (fieldListBackgroundWorker != null && fieldListBackgroundWorker.IsBusy)
            {
                fieldListBackgroundWorker.CancelAsync();
                while (fieldListBackgroundWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }

            // Unhooks the two editors that the constructor hooked.
            ObserveFullReferenceEditor(quickSearchFullReferenceEditor, false);
            ObserveFullReferenceEditor(extendedSearchFullReferenceEditor, false);

            if (components != null)
            {
                components.Dispose();
            }

            // The dynamically created preview and criteria controls are disposed separately after
            // the designer components.
            DisposePreviewLabelsAndControls();
            DisposeSearchCriteriaControls();

            _layoutSelectionProblemTextEditor = null;
            if (_searchList != null) _searchList.Clear();
        }

        base.Dispose(disposing);
    }

    private void DisposePreviewLabelsAndControls()
    {
        DisposePreviewLabelsAndControls(SearchFormWorkspace.Quick);
        DisposePreviewLabelsAndControls(SearchFormWorkspace.Extended);
    }

    /// <summary>
    /// Each loop always takes element 0, unhooks it, clears its Tag, removes it from the preview
    /// panel and from the list, then disposes it, until the list is empty.
    /// </summary>
    private void DisposePreviewLabelsAndControls(SearchFormWorkspace workspace)
    {
        List<Label> labels = null;
        List<Control> controls = null;
        Panel previewPanel = null;
        switch (workspace)
        {
            case SearchFormWorkspace.Extended:
                labels = _extendedSearchPreviewLabels;
                controls = _extendedSearchPreviewControls;
                previewPanel = extendedSearchPreviewPanel;
                break;

            case SearchFormWorkspace.Quick:
                labels = _quickSearchPreviewLabels;
                controls = _quickSearchPreviewControls;
                previewPanel = quickSearchPreviewPanel;
                break;
        }

        while (labels.Count > 0)
        {
            Label label = labels[0];
            ObservePreviewControl(label, false);
            label.Tag = null;
            previewPanel.Controls.Remove(label);
            labels.RemoveAt(0);
            label.Dispose();
        }

        while (controls.Count > 0)
        {
            Control control = controls[0];
            previewPanel.Controls.Remove(control);
            ObservePreviewControl(control, false);
            control.Tag = null;
            controls.RemoveAt(0);
            control.Dispose();
        }
    }

    /// <summary>
    /// Drains the five criteria-editor lists the same way: each editor is unhooked, removed from
    /// the extended search definition panel and from its list, then disposed.
    /// </summary>
    private void DisposeSearchCriteriaControls()
    {
        while (_openParenthesisEditors.Count > 0)
        {
            TextEditor openParenthesisEditor = _openParenthesisEditors[0];
            ObserveOpenParenthesisEditor(openParenthesisEditor, false);
            extendedSearchDefinitionInnerPanel.Controls.Remove(openParenthesisEditor);
            _openParenthesisEditors.RemoveAt(0);
            openParenthesisEditor.Dispose();
        }

        while (_fieldEditors.Count > 0)
        {
            TextEditor fieldEditor = _fieldEditors[0];
            ObserveFieldEditor(fieldEditor, false);
            extendedSearchDefinitionInnerPanel.Controls.Remove(fieldEditor);
            _fieldEditors.RemoveAt(0);
            fieldEditor.Dispose();
        }

        while (_criteriaEditors.Count > 0)
        {
            TextEditor criteriaEditor = _criteriaEditors[0];
            ObserveCriteriaEditor(criteriaEditor, false);
            extendedSearchDefinitionInnerPanel.Controls.Remove(criteriaEditor);
            _criteriaEditors.RemoveAt(0);
            criteriaEditor.Dispose();
        }

        while (_closeParenthesisEditors.Count > 0)
        {
            TextEditor closeParenthesisEditor = _closeParenthesisEditors[0];
            ObserveCloseParenthesisEditor(closeParenthesisEditor, false);
            extendedSearchDefinitionInnerPanel.Controls.Remove(closeParenthesisEditor);
            _closeParenthesisEditors.RemoveAt(0);
            closeParenthesisEditor.Dispose();
        }

        while (_modifierEditors.Count > 0)
        {
            TextEditor modifierEditor = _modifierEditors[0];
            ObserveModifierEditor(modifierEditor, false);
            extendedSearchDefinitionInnerPanel.Controls.Remove(modifierEditor);
            _modifierEditors.RemoveAt(0);
            modifierEditor.Dispose();
        }
    }

    #endregion Methods
}
