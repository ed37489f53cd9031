#region Using Directives

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

#endregion

namespace ZenlaNia.Citavi.Shell
{
	class GoToDropDownForm : DropDownForm
	{
		#region Fields

		private object _activeObject;
		private CategoryDisplayCollection _categoryDisplayCollection;
		private HashSet<Category> _categoryHits;
		private string _lastFilter;

		private Project _project;

		private GoToType _goToType;

		private Task<object> _runningQuery;
		private CancellationTokenSource _cts;

		private System.Windows.Forms.Timer filterTimer;
		private System.ComponentModel.IContainer components;
		private ZenlaNia.Controls.UltraGrid mainGrid;

		#endregion

		#region Constructors

		internal GoToDropDownForm(Form dialogOwner, Project project)
			: base(dialogOwner)
		{
			_project = project;
			InitializeComponent();
		}

		internal GoToDropDownForm(ProjectShellForm dialogOwner)
			: this(dialogOwner, dialogOwner.Project)
		{ }

		#endregion

		#region PublicProperties

		public GoToType GoToType
		{
			get { return _goToType; }
			set
			{
				if (value == _goToType)
					return;

				_goToType = value;
			}
		}

		public Category SelectedCategory
		{
			get
			{
				var item = _activeObject as CategoryDisplayItem;
				if (item == null) return null;
				return item.Category;
			}
		}

		public ReferenceGridColumnDisplayItem SelectedColumnDisplayItem
		{
			get { return _activeObject as ReferenceGridColumnDisplayItem; }
		}

		public Group SelectedGroup
		{
			get { return _activeObject as Group; }
		}

		public Keyword SelectedKeyword
		{
			get { return _activeObject as Keyword; }
		}

		public Library SelectedLibrary
		{
			get { return _activeObject as Library; }
		}

		public Periodical SelectedPeriodical
		{
			get { return _activeObject as Periodical; }
		}

		public Person SelectedPerson
		{
			get { return _activeObject as Person; }
		}

		public Publisher SelectedPublisher
		{
			get { return _activeObject as Publisher; }
		}

		public SeriesTitle SelectedSeriesTitle
		{
			get { return _activeObject as SeriesTitle; }
		}

		internal ReferenceGridColumnDisplayCollection ReferenceGridColumnDisplayCollection { get; set; }

		#endregion

		#region EventHander

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.Handled)
			{
				base.OnKeyDown(e);
				return;
			}

			switch (e.KeyCode)
			{
				case Keys.Escape:
					e.Handled = true;
					DialogResult = DialogResult.Cancel;
					Close();
					break;
				case Keys.Return:
					e.Handled = true;
					DialogResult = DialogResult.OK;
					Close();
					break;
				default:
					break;
			}
			base.OnKeyDown(e);
		}

		protected override async void OnLoad(EventArgs e)
		{
			ChangeColorScheme(((FormBase)DialogOwner).ColorScheme);
			ObserveDropDownHost(true);
			await ResetAsync();
			filterTimer.Interval = Program.Settings.General.KeyboardSearchTimerInterval;
			filterTimer.Start();
			base.OnLoad(e);
		}

		#endregion

		#region Methods

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			mainGrid.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		#region Virtual Field

		private VirtualSearchFieldType? GetVirtualSearchFieldType()
		{
			switch (_goToType)
			{
				case GoToType.Category:
					return VirtualSearchFieldType.CategoryFullName;
				case GoToType.Group:
					return VirtualSearchFieldType.GroupFullName;
				case GoToType.Keyword:
					return VirtualSearchFieldType.KeywordFullName;
				case GoToType.Library:
					return VirtualSearchFieldType.LibraryFullName;
				case GoToType.Periodical:
					return VirtualSearchFieldType.PeriodicalFullName;
				case GoToType.Person:
					return VirtualSearchFieldType.PersonFullName;
				case GoToType.Publisher:
					return VirtualSearchFieldType.PublisherFullName;
				case GoToType.SeriesTitle:
					return VirtualSearchFieldType.SeriesTitleFullName;
			}
			return null;
		}

		#endregion

		#region Query Execution

		private async Task<object> CollectResultsAsync(Query query, CancellationToken cancellationToken)
		{
			switch (_goToType)
			{
				case GoToType.Category:
					var result = await QueryEngine.CollectAsync(_project.AllCategories, query, null, cancellationToken);
					_categoryHits = new HashSet<Category>(result);
					var resultsWithParents = new HashSet<Category>(result);
					foreach (var category in result)
					{
						var parent = category.ParentCategory;
						while (parent != null)
						{
							if (!resultsWithParents.Contains(parent))
								resultsWithParents.Add(parent);
							parent = parent.ParentCategory;
						}
					}
					return resultsWithParents.ToList();
				case GoToType.Group:
					return await QueryEngine.CollectAsync(_project.Groups, query, null, cancellationToken);
				case GoToType.Keyword:
					return await QueryEngine.CollectAsync(_project.Keywords, query, null, cancellationToken);
				case GoToType.Library:
					return await QueryEngine.CollectAsync(_project.Libraries, query, null, cancellationToken);
				case GoToType.Periodical:
					return await QueryEngine.CollectAsync(_project.Periodicals, query, null, cancellationToken);
				case GoToType.Person:
					return await QueryEngine.CollectAsync(_project.Persons, query, null, cancellationToken);
				case GoToType.Publisher:
					return await QueryEngine.CollectAsync(_project.Publishers, query, null, cancellationToken);
				case GoToType.SeriesTitle:
					return await QueryEngine.CollectAsync(_project.SeriesTitles, query, null, cancellationToken);
				default:
					throw new NotSupportedException();
			}
		}

		protected override async void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_runningQuery != null)
				{
					while (
						_runningQuery.Status != TaskStatus.Canceled &&
						_runningQuery.Status != TaskStatus.Faulted && _runningQuery.Status != TaskStatus.RanToCompletion
					)
					{
						if (!_cts.IsCancellationRequested)
							_cts.Cancel();
						await Task.Delay(50);
					}
				}

				filterTimer.Stop();
				ObserveDropDownHost(false);
				if (_categoryDisplayCollection != null) ObserveCategoryDisplayCollection(false);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void ExecuteFilterForReferenceGridColumns()
		{
			var enableEvents = mainGrid.EventManager.AllEventsEnabled;
			var isUpdating = mainGrid.IsUpdating;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				mainGrid.EventManager.AllEventsEnabled = false;
				if (!isUpdating)
					mainGrid.BeginUpdate();
				var find = new FindString(_lastFilter.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
				var data = new List<ReferenceGridColumnDisplayItem>();
				foreach (ReferenceGridColumnDisplayItem item in this.ReferenceGridColumnDisplayCollection)
				{
					if (find.IsMatch(item.Caption))
						data.Add(item);
				}
				var initialize = mainGrid.DataSource == null;
				mainGrid.DataSource = data;
				if (initialize)
				{
					mainGrid.DisplayLayout.Bands[0].Columns["Caption"].Header.Caption = Strings.Column;
					mainGrid.DisplayLayout.Bands[0].ScrollTipField = "Caption";
					mainGrid.DisplayLayout.Bands[0].SortedColumns.Add("Caption", false);
				}
				if (mainGrid.Rows.Any())
				{
					var row = mainGrid.Rows[0];
					mainGrid.ActiveRow = row;
					row.Selected = true;
					_activeObject = row.ListObject;
				}
			}
			finally
			{
				mainGrid.EventManager.AllEventsEnabled = enableEvents;
				if (!isUpdating)
					mainGrid.EndUpdate();
				this.Cursor = Cursors.Default;
			}
		}

		#endregion

		#region ReferenceGrid

		private void ClearFilter()
		{
			try
			{
				switch (_goToType)
				{
					case GoToType.Category:
						if (_categoryDisplayCollection != null && _categoryDisplayCollection.SourceCollection != null)
						{
							_categoryDisplayCollection.SourceCollection.Clear();
						}
						break;
					case GoToType.Group:
						mainGrid.DataSource = new List<Group>();
						break;
					case GoToType.Keyword:
						mainGrid.DataSource = new List<Keyword>();
						break;
					case GoToType.Library:
						mainGrid.DataSource = new List<Library>();
						break;
					case GoToType.Periodical:
						mainGrid.DataSource = new List<Periodical>();
						break;
					case GoToType.Person:
						mainGrid.DataSource = new List<Person>();
						break;
					case GoToType.Publisher:
						mainGrid.DataSource = new List<Publisher>();
						break;
					case GoToType.ReferenceGridColumns:
						mainGrid.DataSource = new List<ReferenceGridColumnDisplayItem>();
						break;
					case GoToType.ReferenceType:
						mainGrid.DataSource = new List<ReferenceType>();
						break;
					case GoToType.SeriesTitle:
						mainGrid.DataSource = new List<SeriesTitle>();
						break;
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Ignored,
					("_lastFilter", (object)"NULL"),
					("_goToType", (object)_goToType));
			}
		}

		private void ObserveDropDownHost(bool start)
		{
			var editor = DropDownHost as TextEditor;
			if (editor == null)
				return;

			if (start)
			{
				editor.KeyDown += ownerEditor_KeyDown;
				editor.TextChanged += ownerEditor_TextChanged;
			}
			else
			{
				editor.KeyDown -= ownerEditor_KeyDown;
				editor.TextChanged -= ownerEditor_TextChanged;
			}
		}

		private void ObserveCategoryDisplayCollection(bool start)
		{
			if (start)
				_categoryDisplayCollection.ListChanged += categoryDisplayCollection_ListChanged;
			else
				_categoryDisplayCollection.ListChanged -= categoryDisplayCollection_ListChanged;
		}

		private async Task ResetAsync()
		{
			// Abort running query
			if (_runningQuery != null)
			{
				while (_runningQuery.Status != TaskStatus.Canceled && _runningQuery.Status != TaskStatus.Faulted &&
					_runningQuery.Status != TaskStatus.RanToCompletion)
				{
					if (!_cts.IsCancellationRequested)
						_cts.Cancel();
					await Task.Delay(50);
				}
			}

			switch (_goToType)
			{
				case GoToType.Category:
					break;
				default:
					if (mainGrid.DisplayLayout.Bands.Count != 0 && mainGrid.DisplayLayout.Bands[0].Columns.Exists("FullName"))
					{
						mainGrid.DisplayLayout.Bands[0].Columns["FullName"].ResetValueBasedAppearance();
					}
					break;
			}
		}

		#endregion

		#region GoToCategory

		private void categoryDisplayCollection_ListChanged(object sender, ListChangedEventArgs e)
		{
			switch (e.ListChangedType)
			{
				case ListChangedType.ItemAdded:
					_categoryDisplayCollection[e.NewIndex].IsHit = _categoryHits.Contains(_categoryDisplayCollection[e.NewIndex].Category);
					break;
				case ListChangedType.Reset:
					foreach (var item in _categoryDisplayCollection)
					{
						item.IsHit = _categoryHits.Contains(item.Category);
					}
					break;
				default:
					break;
			}
		}

		#endregion
		#endregion

		#region Event Handler

		#region UltraGrid

		private void mainGrid_AfterRowActivate(object sender, EventArgs e)
		{
			_activeObject = mainGrid.ActiveRow.ListObject;
		}

		private void mainGrid_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			_activeObject = e.Row.ListObject;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void mainGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			switch (_goToType)
			{
				case GoToType.Category:
				case GoToType.Group:
				case GoToType.Keyword:
				case GoToType.Library:
				case GoToType.Periodical:
				case GoToType.Person:
				case GoToType.Publisher:
				case GoToType.SeriesTitle:
					break;
				default:
					return;
			}
			var caption = string.Empty;
			switch (_goToType)
			{
				case GoToType.Category:
					caption = Entities.Category;
					var appearance1 = new Infragistics.Win.ConditionValueAppearance
					{
						{ new CategoryHitCondition(), new Infragistics.Win.Appearance() { ForeColor = KnownColors.FontGray } }
					};
					mainGrid.DisplayLayout.Bands[0].Columns["FullName"].ValueBasedAppearance = appearance1;
					break;
				case GoToType.Group:
					caption = Entities.Group;
					mainGrid.DisplayLayout.Bands[0].SortedColumns.Add("FullName", false);
					break;
				case GoToType.Keyword:
					caption = Entities.Keyword;
					mainGrid.DisplayLayout.Bands[0].SortedColumns.Add("FullName", false);
					break;
				case GoToType.Library:
					caption = Entities.Libraries;
					mainGrid.DisplayLayout.Bands[0].SortedColumns.Add("FullName", false);
					break;
				case GoToType.Periodical:
					caption = Entities.Periodical;
					mainGrid.DisplayLayout.Bands[0].SortedColumns.Add("FullName", false);
					break;
				case GoToType.Person:
					caption = Entities.Person;
					mainGrid.DisplayLayout.Bands[0].SortedColumns.Add("FullName", false);
					break;
				case GoToType.Publisher:
					caption = Entities.Publisher;
					mainGrid.DisplayLayout.Bands[0].SortedColumns.Add("FullName", false);
					break;
				case GoToType.SeriesTitle:
					caption = Entities.SeriesTitle;
					mainGrid.DisplayLayout.Bands[0].SortedColumns.Add("FullName", false);
					break;
				default:
					break;
			}

			foreach (var column in e.Layout.Bands[0].Columns)
			{
				if (column.Key.Equals("FullName", StringComparison.Ordinal))
					column.Header.Caption = caption;
				else
					column.Hidden = true;
			}

			mainGrid.DisplayLayout.Bands[0].ScrollTipField = "FullName";
		}

		#endregion Eventhandler

		#region Editor

		private void ownerEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled)
			{
				base.OnKeyDown(e);
				return;
			}

			switch (e.KeyCode)
			{
				case Keys.Escape:
					e.Handled = true;
					if (!this.IsHandleCreated) break;
					_activeObject = null;
					DialogResult = DialogResult.Cancel;
					Close();
					break;
				case Keys.Down:
					e.Handled = true;
					mainGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.NextRow,
						(e.Modifiers & Keys.Shift) == Keys.Shift, (e.Modifiers & Keys.Control) == Keys.Control);
					if (mainGrid.Selected.Rows.Count != 0)
						_activeObject = mainGrid.Selected.Rows[0].ListObject;
					break;
				case Keys.Return:
					e.Handled = true;
					if (!this.IsHandleCreated) break;
					DialogResult = DialogResult.OK;
					Close();
					break;
				case Keys.Up:
					e.Handled = true;
					mainGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.PrevRow,
						(e.Modifiers & Keys.Shift) == Keys.Shift, (e.Modifiers & Keys.Control) == Keys.Control);
					if (mainGrid.Selected.Rows.Count != 0)
						_activeObject = mainGrid.Selected.Rows[0].ListObject;
					break;
			}
		}

		private void ownerEditor_TextChanged(object sender, EventArgs e)
		{
			filterTimer.Stop();
			filterTimer.Start();
		}

		#endregion

		private static Regex _categoryFilterRegex = new Regex(@"([1-9][0-9]*)(\.[1-9][0-9]*)*(\.?)(\s|$)", RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture);
		private static Regex _categoryHierarchyRegex = new Regex(@"^[1-9](?:\.[0-9]+)*\.?(\s+|$)");
		private async void filterTimer_Tick(object sender, EventArgs e)
		{
			filterTimer.Stop();

			if (this.Disposing || this.IsDisposed)
				return;

			try
			{
				if (_runningQuery != null)
				{
					while (
						_runningQuery.Status != TaskStatus.Canceled &&
						_runningQuery.Status != TaskStatus.Faulted && _runningQuery.Status != TaskStatus.RanToCompletion
					)
					{
						if (!_cts.IsCancellationRequested)
							_cts.Cancel();
						await Task.Delay(50);
					}
				}

				if (!(DropDownHost is TextEditor textEditor))
					return;

				switch (_goToType)
				{
					case GoToType.ReferenceGridColumns:
						_lastFilter = textEditor.Text.Replace("\"", string.Empty);
						ExecuteFilterForReferenceGridColumns();
						return;
					default:
						break;
				}

				var searchFieldType = GetVirtualSearchFieldType();
				if (searchFieldType == null)
					return;

				_cts = new CancellationTokenSource();
				this.Cursor = Cursors.WaitCursor;
				var filter = textEditor.Text.Replace("\"", string.Empty);

				if (_goToType == GoToType.Category)
				{
					if (_categoryHierarchyRegex.IsMatch(filter))
						filter = filter[filter.Length - 1] == '.' ? filter.Trim(' ', '.', '\u00A0') + "++" : filter.Trim(' ', '.', '\u00A0') + "+";
					else if(_categoryFilterRegex.IsMatch(filter))
					{
						filter =  $">={filter} OR \"{filter}\"";
					}
				}

				if(
					!(string.IsNullOrEmpty(_lastFilter) 
					|| !filter.Equals(_lastFilter, StringComparison.Ordinal)) 
					|| filter.Trim().Length == 0
				)
				{
					return;
				}

				_lastFilter = filter;

				if (string.IsNullOrEmpty(_lastFilter))
				{
					ClearFilter();
					return;
				}

				try
				{
					var query = Query.Create(searchFieldType.Value, _lastFilter, false);
					_runningQuery = CollectResultsAsync(query, _cts.Token);
					var queryResult = await _runningQuery;

					if (this.Disposing || this.IsDisposed)
						return;

					switch (_goToType)
					{
						case GoToType.Category:
							if (_categoryDisplayCollection == null)
							{
								var sourceCollection = new NotificationCollection<Category>((List<Category>)queryResult)
								{
									AutoSort = true
								};
								_categoryDisplayCollection = new CategoryDisplayCollection(mainGrid, sourceCollection, false);
								foreach (var item in _categoryDisplayCollection)
								{
									item.IsHit = _categoryHits.Contains(item.Category);
								}
								ObserveCategoryDisplayCollection(true);
								mainGrid.DataSource = _categoryDisplayCollection;
							}
							else
							{
								_categoryDisplayCollection.SourceCollection.ReplaceBy((List<Category>)queryResult);
							}
							if (mainGrid.DataSource == null)
								mainGrid.DataSource = _categoryDisplayCollection;

							if (mainGrid.Rows.Any())
							{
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
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Ignored);
				}
			}
			catch (OperationCanceledException ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Verbose, ExceptionFlow.Ignored);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Ignored);
			}
			finally
			{
				_runningQuery = null;
				_lastFilter = null;
				this.Cursor = Cursors.Default;
			}
		}

		#endregion Event Handler

		[GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			var appearance1 = new Infragistics.Win.Appearance();
			var appearance2 = new Infragistics.Win.Appearance();
			this.filterTimer = new System.Windows.Forms.Timer(this.components);
			this.mainGrid = new ZenlaNia.Controls.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// filterTimer
			// 
			this.filterTimer.Interval = 500;
			this.filterTimer.Tick += new System.EventHandler(this.filterTimer_Tick);
			// 
			// mainGrid
			// 
			this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand1.ColHeadersVisible = false;
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.mainGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.mainGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.mainGrid.DisplayLayout.MaxBandDepth = 1;
			this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.mainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
			this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.mainGrid.DisplayLayout.Override.CellAppearance = appearance1;
			this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.mainGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
			appearance2.TextVAlignAsString = "Middle";
			this.mainGrid.DisplayLayout.Override.RowAppearance = appearance2;
			this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.mainGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.mainGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainGrid.Location = new System.Drawing.Point(1, 1);
			this.mainGrid.Margin = new System.Windows.Forms.Padding(0);
			this.mainGrid.Name = "mainGrid";
			this.mainGrid.Size = new System.Drawing.Size(348, 248);
			this.mainGrid.TabIndex = 2;
			this.mainGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.mainGrid_InitializeLayout);
			this.mainGrid.AfterRowActivate += new System.EventHandler(this.mainGrid_AfterRowActivate);
			this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
			// 
			// GoToDropDownForm
			// 
			this.ClientSize = new System.Drawing.Size(350, 250);
			this.Controls.Add(this.mainGrid);
			this.Name = "GoToDropDownForm";
			this.Padding = new System.Windows.Forms.Padding(1);
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
