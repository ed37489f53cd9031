/*
 * Provides a drop-down picker where the user chooses one category, group, keyword, library,
 * periodical, person, publisher, reference type or series title from those used by a given set of
 * references or knowledge items. Initialize builds the candidate list for the chosen GoToType and
 * binds it to the grid. Typing in the filter box restarts a timer, and the timer's tick cancels
 * any query still running, starts a new one and rebinds the grid to its result. InitializeRow
 * labels each row with how many source items use that entry. Enter or a click records the row,
 * sets DialogResult to OK and closes the host popup, after which the caller reads the matching
 * Selected* property; ResetAsync clears the state before the control is reused.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
	internal class FilterDropDownControl : CitaviUserControl
	{
		#region Methods

		internal FilterDropDownControl()
		{
			InitializeComponent();
		}
		#endregion Methods

		#region Properties

		/// <summary>
		/// The list object of the selected or clicked row. Every Selected* property casts this one
		/// field, so at most the property matching the row's type returns a value. For categories
		/// it holds a CategoryDisplayItem wrapper, which SelectedCategory unwraps.
		/// </summary>
		private object _activeObject;
		private CategoryDisplayCollection _categoryDisplayCollection;
		/// <summary>
		/// Stays Cancel unless Enter or a cell click commits a row; ResetAsync puts it back to
		/// Cancel.
		/// </summary>
		private DialogResult _dialogResult = DialogResult.Cancel;
		/// <summary>
		/// When this is non-null, InitializeRow counts usages against references; otherwise it
		/// counts against _collectFromKnowledgeItems.
		/// </summary>
		private IEnumerable<Reference> _collectFromReferences;
		private IEnumerable<KnowledgeItem> _collectFromKnowledgeItems;
		/// <summary>
		/// The quote-stripped filter being applied. Null or empty means the full list is shown, and
		/// categoryDisplayCollection_ListChanged then marks every row as a hit.
		/// </summary>
		private string _lastFilter;
		private ProjectShell _projectShell;
		private IEnumerable<Category> _filterCategories;
		/// <summary>
		/// Categories that matched the query themselves, as opposed to the ancestors added only to
		/// complete their tree path.
		/// </summary>
		private HashSet<Category> _categoryHits;
		private IEnumerable<Group> _filterGroups;
		private IEnumerable<Keyword> _filterKeywords;
		private IEnumerable<Library> _filterLibraries;
		private IEnumerable<Periodical> _filterPeriodicals;
		private IEnumerable<Person> _filterPersons;
		private IEnumerable<Publisher> _filterPublishers;
		private IEnumerable<SeriesTitle> _filterSeriesTitles;
		private IEnumerable<ReferenceType> _filterReferenceTypes;
		/// <summary>
		/// The query in flight and its cancellation source. The filter tick, ResetAsync and Dispose
		/// each cancel it and wait until it reaches a final state.
		/// </summary>
		private Task<object> _runningQuery;
		private CancellationTokenSource _cts;
		private System.Windows.Forms.Timer filterTimer;
		private IContainer components;
		private ZenlaNia.Controls.UltraGrid mainGrid;
		private ZenlaNia.Controls.TextEditor filterEditor;
		/// <summary>
		/// The popup host that Enter and cell clicks close, so it must be set before the user can
		/// interact; ResetAsync sets it to null.
		/// </summary>
		public PopupControlContainerTool ContainerTool { get; set; }
		public DialogResult DialogResult => _dialogResult;
		public GoToType GoToType { get; private set; }
		public Category SelectedCategory => (_activeObject as CategoryDisplayItem)?.Category;
		public Group SelectedGroup => _activeObject as Group;
		public Keyword SelectedKeyword => _activeObject as Keyword;
		public Library SelectedLibrary => _activeObject as Library;
		public Periodical SelectedPeriodical => _activeObject as Periodical;

		public Person SelectedPerson => _activeObject as Person;
		public Publisher SelectedPublisher => _activeObject as Publisher;
		public SeriesTitle SelectedSeriesTitle => _activeObject as SeriesTitle;
		public ReferenceType SelectedReferenceType => _activeObject as ReferenceType;
		internal void ChangeColorScheme(ColorScheme colorScheme)
		{
			mainGrid.ChangeColorScheme(colorScheme);
		}
		/// <summary>
		/// Runs the query over the candidate set for the current GoToType. For categories, each
		/// hit's ancestors are appended so the tree can show its path: a hit C under B under A
		/// returns C, B and A, while _categoryHits holds only C. ReferenceType falls to the default
		/// branch here; the timer tick matches reference types itself instead of calling this
		/// method.
		/// </summary>
		private async Task<object> CollectResultsAsync(Query query, CancellationToken cancellationToken)
		{
			switch (GoToType)
			{
				case GoToType.Category:
					var result = await QueryEngine.CollectAsync(_filterCategories, query);
					_categoryHits = new HashSet<Category>(result);
					// Iterating a ToList copy lets the loop append to result without enumerating
					// the list it changes.
					foreach (var category in result.ToList())
					{
						var parent = category.ParentCategory;
						while (parent != null)
						{
							// The Contains check keeps a shared ancestor from being added twice
							// when several hits sit under it.
							if (!result.Contains(parent))
							{
								result.Add(parent);
							}
							parent = parent.ParentCategory;
						}
					}

					return result;
				case GoToType.Group:
					return await QueryEngine.CollectAsync(_filterGroups, query);
				case GoToType.Keyword:
					return await QueryEngine.CollectAsync(_filterKeywords, query);
				case GoToType.Library:
					return await QueryEngine.CollectAsync(_filterLibraries, query);
				case GoToType.Periodical:
					return await QueryEngine.CollectAsync(_filterPeriodicals, query);
				case GoToType.Person:
					return await QueryEngine.CollectAsync(_filterPersons, query);
				case GoToType.Publisher:
					return await QueryEngine.CollectAsync(_filterPublishers, query);
				case GoToType.SeriesTitle:
					return await QueryEngine.CollectAsync(_filterSeriesTitles, query);
				default:
					throw new NotSupportedException();
			}
		}
		#endregion Properties
		/// <summary>
		/// Polls every 50 ms until the running query is canceled, faulted or complete, requesting
		/// cancellation once. Because of the await, stopping the timer, detaching the list handler
		/// and calling base.Dispose happen only after the query has ended.
		/// </summary>
		protected override async void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_runningQuery != null)
				{
					while (_runningQuery.Status != TaskStatus.Canceled && _runningQuery.Status != TaskStatus.Faulted && _runningQuery.Status != TaskStatus.RanToCompletion)
					{
						if (!_cts.IsCancellationRequested)
							_cts.Cancel();
						await Task.Delay(50);
					}
				}

				filterTimer.Stop();
				// Detaches ListChanged so the display collection no longer calls back into this
				// control.
				if (_categoryDisplayCollection != null) ObserveCategoryDisplayCollection(false);
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Needs a non-empty list, because the project is taken from the first item. Groups,
		/// keywords and categories come from the items themselves; persons, periodicals and series
		/// titles come from each item's reference, skipping items without a reference and items of
		/// type ReferenceProperty. Library, Publisher and ReferenceType throw
		/// NotSupportedException.
		/// </summary>
		internal void Initialize(IList<KnowledgeItem> collectFromKnowledgeItems, GoToType goToType)
		{
			GoToType = goToType;
			_projectShell = ProjectShell.GetShell(collectFromKnowledgeItems[0].Project);
			Project = _projectShell.Project;

			_collectFromKnowledgeItems = collectFromKnowledgeItems;
			// Clearing the reference set makes InitializeRow count usages against the knowledge
			// items.
			_collectFromReferences = null;
			_lastFilter = string.Empty;

			filterEditor.Text = string.Empty;
			filterEditor.DefaultText = Strings.Search_PlaceholderText;

			switch (GoToType)
			{
				case GoToType.Category:
					// This is a deferred LINQ query, so every enumeration (querying, or restoring
					// the list when the filter is cleared) reads the items' current categories
					// again. Sorting comes from AutoSort on the collection, not from OrderBy.
					_filterCategories = collectFromKnowledgeItems.SelectMany(kn => kn.Categories).Distinct();
					_categoryDisplayCollection = new CategoryDisplayCollection(mainGrid, null);
					// Subscribing before SourceCollection is assigned lets the handler mark IsHit
					// on any list events raised while the collection fills.
					ObserveCategoryDisplayCollection(true);
					_categoryDisplayCollection.SourceCollection = new NotificationCollection<Category>(_filterCategories) { AutoSort = true };
					mainGrid.DataSource = _categoryDisplayCollection;
					break;
				case GoToType.Group:
					_filterGroups = collectFromKnowledgeItems.SelectMany(kn => kn.Groups).Distinct().OrderBy(group => group);
					// ToList binds a snapshot; _filterGroups keeps the ordered query so it can be
					// rebound when the filter is cleared.
					mainGrid.DataSource = _filterGroups.ToList();
					break;
				case GoToType.Keyword:
					_filterKeywords = collectFromKnowledgeItems.SelectMany(kn => kn.Keywords).Distinct().OrderBy(keyword => keyword);
					mainGrid.DataSource = _filterKeywords.ToList();
					break;
				case GoToType.Person:
					// Person, periodical and series candidates need the linked reference, and
					// ReferenceProperty items are left out, matching the counts in InitializeRow.
					_filterPersons = collectFromKnowledgeItems.
						Where(kn => kn.Reference != null && kn.KnowledgeItemType != KnowledgeItemType.ReferenceProperty).
						SelectMany(kn => kn.Reference.GetPersons()).Distinct().OrderBy(person => person);
					mainGrid.DataSource = _filterPersons.ToList();
					break;
				case GoToType.Periodical:
					_filterPeriodicals = collectFromKnowledgeItems.
						Where(kn => kn.Reference != null && kn.KnowledgeItemType != KnowledgeItemType.ReferenceProperty).
						Where(kn => kn.Reference.Periodical != null).
						Select(kn => kn.Reference.Periodical).Distinct().OrderBy(periodical => periodical);
					mainGrid.DataSource = _filterPeriodicals.ToList();
					break;
				case GoToType.SeriesTitle:
					_filterSeriesTitles = collectFromKnowledgeItems.
						Where(kn => kn.Reference != null && kn.KnowledgeItemType != KnowledgeItemType.ReferenceProperty).
						Where(kn => kn.Reference.SeriesTitle != null).
						Select(kn => kn.Reference.SeriesTitle).Distinct().OrderBy(seriesTitle => seriesTitle);
					mainGrid.DataSource = _filterSeriesTitles.ToList();
					break;
				default:
					throw new NotSupportedException();
			}
		}

		#region Public Methods

		/// <summary>
		/// Reference-based counterpart of the overload above, which also supports Library,
		/// Publisher and ReferenceType. It has no default branch, so an unknown GoToType leaves the
		/// grid bound to whatever it had. The reference list must be non-empty for the project
		/// lookup.
		/// </summary>
		internal void Initialize(IList<Reference> collectFromReferences, GoToType goToType)
		{
			GoToType = goToType;
			_projectShell = ProjectShell.GetShell(collectFromReferences[0].Project);
			Project = _projectShell.Project;

			_collectFromReferences = collectFromReferences;
			_lastFilter = string.Empty;

			filterEditor.Text = string.Empty;
			filterEditor.DefaultText = Strings.Search_PlaceholderText;

			switch (GoToType)
			{
				case GoToType.Category:
					_filterCategories = _collectFromReferences.SelectMany(reference => reference.Categories).Distinct();
					_categoryDisplayCollection = new CategoryDisplayCollection(mainGrid, null);
					ObserveCategoryDisplayCollection(true);
					_categoryDisplayCollection.SourceCollection = new NotificationCollection<Category>(_filterCategories) { AutoSort = true };
					mainGrid.DataSource = _categoryDisplayCollection;
					break;
				case GoToType.Group:
					_filterGroups = _collectFromReferences.SelectMany(reference => reference.Groups).Distinct().OrderBy(group => group);
					mainGrid.DataSource = _filterGroups.ToList();
					break;
				case GoToType.Keyword:
					_filterKeywords = _collectFromReferences.SelectMany(reference => reference.Keywords).Distinct().OrderBy(keyword => keyword);
					mainGrid.DataSource = _filterKeywords.ToList();
					break;
				case GoToType.Library:
					// Libraries come from the references' locations; locations without a library
					// are skipped.
					_filterLibraries = _collectFromReferences.SelectMany(reference => reference.Locations, (reference, location) => new { reference, location }).Where(a => a.location.Library != null).Select(a => a.location.Library).Distinct().OrderBy(library => library);
					mainGrid.DataSource = _filterLibraries.ToList();
					break;
				case GoToType.Periodical:
					_filterPeriodicals = _collectFromReferences.
						Where(reference => reference.Periodical != null).
						Select(reference => reference.Periodical).Distinct().OrderBy(periodical => periodical);
					mainGrid.DataSource = _filterPeriodicals.ToList();
					break;
				case GoToType.Person:
					_filterPersons = _collectFromReferences.SelectMany(reference => reference.GetPersons()).Distinct().OrderBy(person => person);
					mainGrid.DataSource = _filterPersons.ToList();
					break;
				case GoToType.Publisher:
					_filterPublishers = _collectFromReferences.SelectMany(reference => reference.Publishers).Distinct().OrderBy(publisher => publisher);
					mainGrid.DataSource = _filterPublishers.ToList();
					break;
				case GoToType.ReferenceType:
					// Reference types are ordered by localized name with current-culture string
					// comparison rather than by their own comparer.
					_filterReferenceTypes = _collectFromReferences.Select(reference => reference.ReferenceType).Distinct().OrderBy(referenceType => referenceType.NameLocalized, StringComparer.CurrentCulture);
					mainGrid.DataSource = _filterReferenceTypes.ToList();
					break;
				case GoToType.SeriesTitle:
					_filterSeriesTitles = _collectFromReferences.
						Where(reference => reference.SeriesTitle != null).
						Select(reference => reference.SeriesTitle).Distinct().OrderBy(seriesTitle => seriesTitle);
					mainGrid.DataSource = _filterSeriesTitles.ToList();
					break;
			}
		}

		#endregion Public Methods

		/// <summary>
		/// Adds or removes the ListChanged handler that keeps IsHit in step with the filter.
		/// </summary>
		private void ObserveCategoryDisplayCollection(bool start)
		{
			if (start)
				_categoryDisplayCollection.ListChanged += categoryDisplayCollection_ListChanged;
			else
				_categoryDisplayCollection.ListChanged -= categoryDisplayCollection_ListChanged;
		}

		/// <summary>
		/// InitializeLayout uses this to keep InitializeRow from running while columns are hidden
		/// and inserted.
		/// </summary>
		private void ObserveRow(bool start)
		{
			if (start)
				mainGrid.InitializeRow += mainGrid_InitializeRow;
			else
				mainGrid.InitializeRow -= mainGrid_InitializeRow;
		}

		/// <summary>
		/// Waits for any running query the same way Dispose does, then clears query, filter,
		/// selection and popup state and binds the grid to an empty list. The category display
		/// collection and its handler are left in place.
		/// </summary>
		internal async Task ResetAsync()
		{
			if (_runningQuery != null)
			{
				while (_runningQuery.Status != TaskStatus.Canceled && _runningQuery.Status != TaskStatus.Faulted && _runningQuery.Status != TaskStatus.RanToCompletion)
				{
					if (!_cts.IsCancellationRequested)
						_cts.Cancel();
					await Task.Delay(50);
				}
			}

			_runningQuery = null;
			_cts = null;
			_lastFilter = null;
			mainGrid.DataSource = new List<string>();
			ContainerTool = null;
			_dialogResult = DialogResult.Cancel;
			_activeObject = null;
		}

		#region Events

		/// <summary>
		/// Marks rows as hits. With no filter every category is a hit; with a filter only direct
		/// matches are, so the ancestors added by CollectResultsAsync are not. During a filter tick
		/// _lastFilter holds that tick's text while ReplaceBy raises these events.
		/// </summary>
		private void categoryDisplayCollection_ListChanged(object sender, ListChangedEventArgs e)
		{
			switch (e.ListChangedType)
			{
				case ListChangedType.ItemAdded:
					if (string.IsNullOrEmpty(_lastFilter))
						_categoryDisplayCollection[e.NewIndex].IsHit = true;
					else
						_categoryDisplayCollection[e.NewIndex].IsHit = _categoryHits.Contains(_categoryDisplayCollection[e.NewIndex].Category);
					break;
				case ListChangedType.Reset:
					foreach (var item in _categoryDisplayCollection)
					{
						if (string.IsNullOrEmpty(_lastFilter))
							item.IsHit = true;
						else
							item.IsHit = _categoryHits.Contains(item.Category);
					}
					break;
			}
		}
		/// <summary>
		/// Single row selection is configured, so the first selected row is the only one.
		/// </summary>
		private void mainGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			if (mainGrid.Selected.Rows.Count == 0)
				_activeObject = null;
			else
				_activeObject = mainGrid.Selected.Rows[0].ListObject;
		}

		/// <summary>
		/// A click commits immediately: it records the clicked row, sets OK and closes the popup.
		/// </summary>
		private void mainGrid_ClickCell(object sender, ClickCellEventArgs e)
		{
			_activeObject = e.Cell.Row.ListObject;
			_dialogResult = DialogResult.OK;
			ContainerTool.ClosePopup();
		}

		/// <summary>
		/// Enter in the grid commits whatever row _activeObject already holds.
		/// </summary>
		private void mainGrid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				_dialogResult = DialogResult.OK;
				ContainerTool.ClosePopup();
			}
		}

		/// <summary>
		/// Replaces the bound columns with one unbound column titled with the localized entity
		/// name, whose text InitializeRow fills. The Exists check keeps a repeated layout
		/// initialization from inserting the column twice. Row events are detached during the
		/// change and reattached at the end.
		/// </summary>
		private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			ObserveRow(false);
			switch (GoToType)
			{
				#region USE THE CASES IN THE ORDER THEY ARE ENUMERATED
				case GoToType.Category:
				case GoToType.Group:
				case GoToType.Keyword:
				case GoToType.Library:
				case GoToType.Periodical:
				case GoToType.Person:
				case GoToType.Publisher:
				case GoToType.ReferenceType:
				case GoToType.SeriesTitle:
					break;
				default:
					return;
				#endregion
			}

			string columnLabel = string.Empty;
			switch (GoToType)
			{
				case GoToType.Category:
					columnLabel = Entities.Category;
					break;
				case GoToType.Group:
					columnLabel = Entities.Group;
					break;
				case GoToType.Keyword:
					columnLabel = Entities.Keyword;
					break;
				case GoToType.Library:
					columnLabel = Entities.Libraries;
					break;
				case GoToType.Periodical:
					columnLabel = Entities.Periodical;
					break;
				case GoToType.Person:
					columnLabel = Entities.Person;
					break;
				case GoToType.Publisher:
					columnLabel = Entities.Publisher;
					break;
				case GoToType.ReferenceType:
					columnLabel = Entities.ReferenceType;
					break;
				case GoToType.SeriesTitle:
					columnLabel = Entities.SeriesTitle;
					break;
			}

			if (!e.Layout.Bands[0].Columns.Exists(columnLabel))
			{
				foreach (var column in e.Layout.Bands[0].Columns)
					column.Hidden = true;

				// Inserted at index 0 so that Cells[0] in InitializeRow and Columns[0] below refer
				// to this column.
				e.Layout.Bands[0].Columns.Insert(0, columnLabel);
				mainGrid.DisplayLayout.Bands[0].ScrollTipField = columnLabel;

				// For categories, the value-based appearance on the inserted column draws text in
				// grey when CategoryHitCondition applies to the row.
				if (GoToType == GoToType.Category)
				{
					var conditionValueAppearance = new Infragistics.Win.ConditionValueAppearance();
					var categoryHitValueAppearance = new Infragistics.Win.Appearance { ForeColor = KnownColors.FontGray };
					conditionValueAppearance.Add(new CategoryHitCondition(), categoryHitValueAppearance);
					mainGrid.DisplayLayout.Bands[0].Columns[0].ValueBasedAppearance = conditionValueAppearance;
				}
			}
			ObserveRow(true);
		}

		/// <summary>
		/// Reads the display name from the FullName cell, or NameLocalized for reference types, and
		/// counts how many source items use that entry. A person used by three references shows as
		/// "Smith (3)"; a count of 0, for example an ancestor category assigned to none of the
		/// items, shows the bare name.
		/// </summary>
		private void mainGrid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			string text = GoToType == GoToType.ReferenceType ? e.Row.GetCellText("NameLocalized").ToString() : e.Row.GetCellText("FullName").ToString();

			int count = 0;

			switch (GoToType)
			{
				case GoToType.Category:
					var category = e.Row.GetSourceItem<CategoryDisplayItem>().Category;
					// Category matching is direct membership, so an ancestor is not counted for
					// items that only carry its child.
					if (_collectFromReferences != null)
					{
						count = _collectFromReferences.Count(reference => reference.Categories.Contains(category));
					}
					else
					{
						count = _collectFromKnowledgeItems.Count(knowledgeItem => knowledgeItem.Categories.Contains(category));
					}
					break;
				case GoToType.Group:
					var group = e.Row.GetSourceItem<Group>();
					if (_collectFromReferences != null)
					{
						count = _collectFromReferences.Count(reference => reference.Groups.Contains(group));
					}
					else
					{
						count = _collectFromKnowledgeItems.Count(knowledgeItem => knowledgeItem.Groups.Contains(group));
					}
					break;
				case GoToType.Keyword:
					var keyword = e.Row.GetSourceItem<Keyword>();
					if (_collectFromReferences != null)
					{
						count = _collectFromReferences.Count(reference => reference.Keywords.Contains(keyword));
					}
					else
					{
						count = _collectFromKnowledgeItems.Count(knowledgeItem => knowledgeItem.Keywords.Contains(keyword));
					}
					break;
				case GoToType.Library:
					var library = e.Row.GetSourceItem<Library>();
					// Library, Publisher and ReferenceType read only _collectFromReferences, since
					// only the reference overload of Initialize supports them.
					count = _collectFromReferences.Count(reference => reference.Locations.Any(location => location.Library == library));
					break;
				case GoToType.Periodical:
					var periodical = e.Row.GetSourceItem<Periodical>();
					if (_collectFromReferences != null)
					{
						count = _collectFromReferences.Count(reference => reference.Periodical == periodical);
					}
					else
					{
						// Uses the same exclusions as Initialize: no reference, or type
						// ReferenceProperty, means the item is not counted.
						count = _collectFromKnowledgeItems.Count(kn => kn.KnowledgeItemType != KnowledgeItemType.ReferenceProperty && kn.Reference != null && kn.Reference.Periodical == periodical);
					}
					break;
				case GoToType.Person:
					var person = e.Row.GetSourceItem<Person>();
					if (_collectFromReferences != null)
					{
						count = _collectFromReferences.Count(reference => reference.GetPersons().Contains(person));
					}
					else
					{
						count = _collectFromKnowledgeItems.Count(kn => kn.KnowledgeItemType != KnowledgeItemType.ReferenceProperty && kn.Reference != null && kn.Reference.GetPersons().Contains(person));
					}
					break;
				case GoToType.Publisher:
					var publisher = e.Row.GetSourceItem<Publisher>();
					count = _collectFromReferences.Count(reference => reference.Publishers.Contains(publisher));
					break;
				case GoToType.ReferenceType:
					var referenceType = e.Row.GetSourceItem<ReferenceType>();
					count = _collectFromReferences.Count(reference => reference.ReferenceType == referenceType);
					break;
				case GoToType.SeriesTitle:
					var seriesTitle = e.Row.GetSourceItem<SeriesTitle>();
					if (_collectFromReferences != null)
					{
						count = _collectFromReferences.Count(reference => reference.SeriesTitle == seriesTitle);
					}
					else
					{
						count = _collectFromKnowledgeItems.Count(kn => kn.KnowledgeItemType != KnowledgeItemType.ReferenceProperty && kn.Reference != null && kn.Reference.SeriesTitle == seriesTitle);
					}
					break;
			}

			// A verbose trace with the type name is sent for every row initialized.
			Telemetry.TrackTrace(GoToType.ToString(), SeverityLevel.Verbose);
			var itemText = count != 0 ? $"{text} ({count})" : text;
			// Written into the unbound column inserted by InitializeLayout.
			e.Row.Cells[0].Value = itemText;
		}

		#endregion
		/// <summary>
		/// Enter anywhere in the control commits the current selection, unless a child has already
		/// handled the key.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.Handled)
			{
				base.OnKeyDown(e);
				return;
			}
			switch (e.KeyCode)
			{
				case Keys.Return:
					e.Handled = true;
					_dialogResult = DialogResult.OK;
					ContainerTool.ClosePopup();
					break;
			}
			base.OnKeyDown(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// The configured keyboard interval replaces the 500 ms set in InitializeComponent.
			filterTimer.Interval = Program.Settings.General.KeyboardSearchTimerInterval;
			base.OnLoad(e);

			mainGrid.Tag = "OmitScaling";
		}

		#region Filter

		/// <summary>
		/// Up and Down move the grid selection while focus stays in the text box, passing Shift and
		/// Control through. _activeObject is updated right away so Enter commits the newly selected
		/// row.
		/// </summary>
		private void filterEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled) return;

			switch (e.KeyCode)
			{
				case Keys.Down:
					e.Handled = true;
					mainGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.BelowRowFromEditor, e.Modifiers.HasFlag(Keys.Shift), e.Modifiers.HasFlag(Keys.Control));
					if (mainGrid.Selected.Rows.Count != 0)
						_activeObject = mainGrid.Selected.Rows[0].ListObject;
					break;
				case Keys.Return:
					e.Handled = true;
					_dialogResult = DialogResult.OK;
					ContainerTool.ClosePopup();
					break;
				case Keys.Up:
					e.Handled = true;
					mainGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.AboveRowFromEditor, e.Modifiers.HasFlag(Keys.Shift), e.Modifiers.HasFlag(Keys.Control));
					if (mainGrid.Selected.Rows.Count != 0)
						_activeObject = mainGrid.Selected.Rows[0].ListObject;
					break;
			}
		}

		/// <summary>
		/// Debounce: every change restarts the timer, so the query runs only once typing pauses for
		/// a full interval. With 500 ms, three keystrokes 200 ms apart produce one tick 500 ms
		/// after the last.
		/// </summary>
		private void filterEditor_UserInputChanged(object sender, EventArgs e)
		{
			filterTimer.Stop();
			filterTimer.Start();
		}

		/// <summary>
		/// Stops the timer so each pause gives one tick. It cancels and waits for the previous
		/// query, strips double quotes from the text and, when text remains, queries and rebinds
		/// the grid, selecting the first suitable row. When the text is empty, the full candidate
		/// list is restored. The finally block clears query and filter state and restores the
		/// cursor on every exit, including the early returns.
		/// </summary>
		private async void filterTimer_Tick(object sender, EventArgs e)
		{
			filterTimer.Stop();
			if (Disposing || IsDisposed) return;

			try
			{
				var previousQuery = _runningQuery;
				var previousCts = _cts;
				if (previousQuery != null)
				{
					// Local copies are polled because _runningQuery and _cts belong to whichever
					// tick assigns them next.
					while (previousQuery.Status != TaskStatus.Canceled && previousQuery.Status != TaskStatus.Faulted && previousQuery.Status != TaskStatus.RanToCompletion)
					{
						if (previousCts != null && !previousCts.IsCancellationRequested)
							previousCts.Cancel();
						await Task.Delay(50);
					}
				}

				_cts = new CancellationTokenSource();
				Cursor = Cursors.WaitCursor;

				var filter = filterEditor.Text.Replace("\"", string.Empty);

				// An unchanged non-empty filter returns here; the finally block still resets state
				// and cursor.
				if (!string.IsNullOrEmpty(_lastFilter) && filter.Equals(_lastFilter, StringComparison.Ordinal))
					return;
				_lastFilter = filter;

				if (!string.IsNullOrEmpty(_lastFilter))
				{
					VirtualSearchFieldType field;
					switch (GoToType)
					{
						case GoToType.Category:
							field = VirtualSearchFieldType.Category;
							break;
						case GoToType.Group:
							field = VirtualSearchFieldType.Group;
							break;
						case GoToType.Keyword:
							field = VirtualSearchFieldType.Keyword;
							break;
						case GoToType.Library:
							field = VirtualSearchFieldType.Library;
							break;
						case GoToType.Periodical:
							field = VirtualSearchFieldType.Periodical;
							break;
						case GoToType.Person:
							field = VirtualSearchFieldType.Person;
							break;
						case GoToType.Publisher:
							field = VirtualSearchFieldType.Publisher;
							break;
						case GoToType.ReferenceType:
							// -1 is not a defined member, so the Enum.IsDefined check below skips
							// Query.Create and the task started here becomes the query awaited.
							// The text is split on spaces into terms, for example "jour art" into
							// "jour" and "art", and all reference types are matched, not only
							// those of the source references. Cancellation is checked after each
							// type.
							field = (VirtualSearchFieldType)(-1);
							_runningQuery = Task.Run<object>(() =>
							{
								var findMatch = new FindString(filter.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
								var list = new List<ReferenceType>();
								foreach (var referenceType in ReferenceType.GetReferenceTypes())
								{
									if (findMatch.IsMatch(referenceType.NameLocalized))
										list.Add(referenceType);
									_cts.Token.ThrowIfCancellationRequested();
								}

								return list;
							});
							break;
						case GoToType.SeriesTitle:
							field = VirtualSearchFieldType.SeriesTitle;
							break;
						default:
							return;
					}

					if (Enum.IsDefined(typeof(VirtualSearchFieldType), field))
					{
						var query = Query.Create(field, _lastFilter, true);
						_runningQuery = CollectResultsAsync(query, _cts.Token);
					}

					// The control may have been disposed while awaiting, so the grid is not
					// touched in that case.
					var queryResult = await _runningQuery;
					if (Disposing || IsDisposed) return;

					switch (GoToType)
					{
						case GoToType.Category:
							if (_categoryDisplayCollection == null)
							{
								_categoryDisplayCollection = new CategoryDisplayCollection(mainGrid, null);
								ObserveCategoryDisplayCollection(true);
								// The cast requires the category query result to be a
								// List<Category>, as CollectResultsAsync returns for categories.
								_categoryDisplayCollection.SourceCollection = new NotificationCollection<Category>((List<Category>)queryResult) { AutoSort = true };
								mainGrid.DataSource = _categoryDisplayCollection;
							}
							else
							{
								_categoryDisplayCollection.SourceCollection.ReplaceBy((List<Category>)queryResult);
							}
							if (mainGrid.Rows.Any())
							{
								// Ancestor rows can come before the first real match, so the first
								// row marked IsHit is selected. With no hit, selection and
								// _activeObject are cleared.
								var row = mainGrid.Rows.FirstOrDefault(item => item.GetSourceItem<CategoryDisplayItem>().IsHit);
								if (row == null)
								{
									mainGrid.ActiveRow = null;
									mainGrid.Selected.Rows.Clear();
									_activeObject = null;
								}
								else
								{
									mainGrid.ActiveRow = row;
									row.Selected = true;
									_activeObject = row.ListObject;
								}
							}
							break;
						default:
							// Other types bind the result list directly and select its first row,
							// if any.
							mainGrid.DataSource = queryResult;
							if (mainGrid.Rows.Any())
							{
								var row = mainGrid.Rows[0];
								mainGrid.ActiveRow = row;
								row.Selected = true;
								_activeObject = row.ListObject;
							}
							break;
					}

				}
				else
				{
					switch (GoToType)
					{
						case GoToType.Category:
							if (_categoryDisplayCollection != null && _categoryDisplayCollection.SourceCollection != null)
								_categoryDisplayCollection.SourceCollection.ReplaceBy(_filterCategories);
							break;
						case GoToType.Group:
							mainGrid.DataSource = _filterGroups.ToList();
							break;
						case GoToType.Keyword:
							mainGrid.DataSource = _filterKeywords.ToList();
							break;
						case GoToType.Library:
							mainGrid.DataSource = _filterLibraries.ToList();
							break;
						case GoToType.Periodical:
							mainGrid.DataSource = _filterPeriodicals.ToList();
							break;
						case GoToType.Person:
							mainGrid.DataSource = _filterPersons.ToList();
							break;
						case GoToType.Publisher:
							mainGrid.DataSource = _filterPublishers.ToList();
							break;
						case GoToType.ReferenceType:
							mainGrid.DataSource = _filterReferenceTypes.ToList();
							break;
						case GoToType.SeriesTitle:
							mainGrid.DataSource = _filterSeriesTitles.ToList();
							break;
					}
				}
			}
			catch (OperationCanceledException x)
			{
				// Cancellation, caused by a newer tick or by disposal, is logged only at verbose
				// level; other exceptions are tracked as errors.
				Telemetry.TrackException(x, SeverityLevel.Verbose, ExceptionFlow.Sequential);
			}
			catch (Exception x)
			{
				x.Track(flow: ExceptionFlow.Sequential);
			}
			finally
			{
				// Clearing _lastFilter here means the next tick compares against null.
				_runningQuery = null;
				_cts = null;
				_lastFilter = null;
				Cursor = Cursors.Default;
			}
		}
		#endregion Filter

		#region Designer

		/// <summary>
		/// Builds the layout: a read-only, single-band grid without headers or row selectors and
		/// with single-row selection, under a filter text box. The top padding of 40 leaves room
		/// for the text box above the docked grid. The timer starts at 500 ms until OnLoad replaces
		/// the interval.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var band = new UltraGridBand("", -1);
			var cellAppearance = new Infragistics.Win.Appearance();
			var rowAppearance = new Infragistics.Win.Appearance();
			filterTimer = new System.Windows.Forms.Timer(components);
			mainGrid = new ZenlaNia.Controls.UltraGrid();
			filterEditor = new ZenlaNia.Controls.TextEditor();
			((ISupportInitialize)mainGrid).BeginInit();
			SuspendLayout();

			filterTimer.Interval = 500;
			filterTimer.Tick += filterTimer_Tick;

			mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			band.ColHeadersVisible = false;
			mainGrid.DisplayLayout.BandsSerializer.Add(band);
			mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			mainGrid.DisplayLayout.GroupByBox.Hidden = true;
			mainGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			mainGrid.DisplayLayout.LoadStyle = Infragistics.Win.UltraWinGrid.LoadStyle.LoadOnDemand;
			mainGrid.DisplayLayout.MaxBandDepth = 1;
			mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
			mainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			mainGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			cellAppearance.TextTrimming = Infragistics.Win.TextTrimming.Word;
			mainGrid.DisplayLayout.Override.CellAppearance = cellAppearance;
			mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			mainGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
			rowAppearance.TextVAlignAsString = "Middle";
			mainGrid.DisplayLayout.Override.RowAppearance = rowAppearance;
			mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			mainGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			mainGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			mainGrid.Dock = DockStyle.Fill;
			mainGrid.Location = new System.Drawing.Point(10, 40);
			mainGrid.Margin = new Padding(0);
			mainGrid.Name = "mainGrid";
			mainGrid.Size = new System.Drawing.Size(404, 441);
			mainGrid.TabIndex = 1;
			mainGrid.InitializeLayout += mainGrid_InitializeLayout;
			mainGrid.AfterSelectChange += mainGrid_AfterSelectChange;
			mainGrid.ClickCell += mainGrid_ClickCell;
			mainGrid.KeyDown += mainGrid_KeyDown;

			filterEditor.AllowZoom = false;
			filterEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			filterEditor.Location = new System.Drawing.Point(10, 10);
			filterEditor.Margin = new Padding(10, 0, 10, 0);
			filterEditor.Name = "filterEditor";
			filterEditor.Size = new System.Drawing.Size(404, 21);
			filterEditor.TabIndex = 0;
			filterEditor.UserInputChanged += filterEditor_UserInputChanged;
			filterEditor.KeyDown += filterEditor_KeyDown;

			CausesValidation = false;
			Controls.Add(filterEditor);
			Controls.Add(mainGrid);
			Name = "FilterDropDownControl";
			Padding = new Padding(10, 40, 10, 10);
			Size = new System.Drawing.Size(424, 491);
			((ISupportInitialize)mainGrid).EndInit();
			ResumeLayout(false);
		}

		#endregion Designer
	}
}
