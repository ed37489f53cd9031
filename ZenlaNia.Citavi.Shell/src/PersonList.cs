using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class PersonList : ProjectShellForm
	{
		#region Variables

		private Person _initiallyActiveListItem;
		private UltraGridRow _dragOverRow;

		#endregion Variables

		#region Protected

		[EditorBrowsable(EditorBrowsableState.Never)]
		public ZenlaNia.Controls.ToolbarsManager MainToolbarsManager => toolbarsManager;

        protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.PersonList;

        #endregion Protected

        #region Methods

        #region Overrides

        protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "Delete":
				case "EditItem":
					if (goToEditor.ContainsFocus)
						e.Cancel = true;
					break;
			}
			base.OnBeforeShortcutKeyProcessed(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			ObserveMainGrid(false);

			mainGrid.DataSource = null;
			mainGridBindingSource.DataSource = null;

			base.OnClosing(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			var writable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			toolbarsManager.BeginUpdate();

			if (!writable)
			{
				toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
				toolbarsManager.Tools["Cut"].SharedProps.Visible = false;
				toolbarsManager.Tools["Delete"].SharedProps.Visible = false;
				toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Enabled = false;
				toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Visible = false;
				toolbarsManager.Tools["PersonsMenu"].SharedProps.Enabled = false;
				toolbarsManager.Tools["PersonsMenu"].SharedProps.Visible = false;
				toolbarsManager.Tools["Merge"].SharedProps.Visible = false;
				toolbarsManager.Tools["New"].SharedProps.Enabled = false;
				toolbarsManager.Tools["New"].SharedProps.Visible = false;
				toolbarsManager.Tools["Paste"].SharedProps.Visible = false;
			}

			toolbarsManager.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Return;
			toolbarsManager.Tools["CollapseAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Left);
			toolbarsManager.Tools["ExpandAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Right);
			toolbarsManager.EndUpdate();
			verticalLinePanel.BackColor = KnownColors.LightLineGray;

			if (!Project.Persons.AutoSort)
			{
				Project.Persons.SuspendNotification();
				Project.Persons.AutoSort = true;
				Project.Persons.ResumeNotification();
			}

			mainGridBindingSource.DataSource = new PersonListDisplayCollection(mainGrid, Project.Persons);
			mainGrid.ColumnForTypeAhead = mainGrid.GetColumnWithKey("Name");
			ObserveMainGrid(true);

			if (_initiallyActiveListItem != null)
				ActivateAndSelect(_initiallyActiveListItem);
			else
				mainGrid.ActivateAndSelectFirstRow();

			base.OnLoad(e);

			foreach (var addOn in AddOns)
				addOn.OnHostingFormLoaded(this);
		}

		#endregion Overrides

		#region Constructors

		public PersonList(ProjectShell projectShell) : this(projectShell, null)
		{
		}

		public PersonList(ProjectShell projectShell, Person activeListItem) : base(projectShell)
		{
			InitializeComponent();

			_initiallyActiveListItem = activeListItem;
		}

		#endregion Constructors

		public void ActivateAndSelect(Person activeListItem)
		{
			try
			{
				if (activeListItem is null) return;
				mainGrid.ActivateAndSelectRowWithListObject<Person, PersonListDisplayItem>(activeListItem);
			}
			catch (Exception exception)
			{
				exception.Track();
			}
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			mainGrid.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		private void Copy()
		{
			var selectedPersons = GetSelectedPersons();

			if (!selectedPersons.Any())
				return;

			var citationComposer = new Citavi.Composition.PersonCollectionComposer(Program.Engine, selectedPersons);
			citationComposer.PersonComposition = Program.Settings.Output.PersonComposition.Clone();

			using (var outputHelper = new OutputHelper(this, citationComposer))
			{
				outputHelper.OutputToClipboard();
			}
		}

		private void Delete()
		{
			var persons = GetSelectedPersons();

			if (!persons.Any())
				return;

			var anyPersonsInUse = persons.Any(person => person.References.Any() || person.SeriesTitles.Any());

			if (anyPersonsInUse)
			{
				var message = Strings.CannotDeletePersonsInUse_Smart.FormatSmart(persons.Count(), persons[0].FullName);
				MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			var confirmText = Strings.DeletePersons_Smart.FormatSmart(persons.Count(), persons[0].FullName);
			var confirmResult = MessageBox.Show(this, confirmText, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2);
			if (confirmResult != DialogResult.OK)
				return;

			var isUpdating = mainGrid.IsUpdating;
			try
			{
				Cursor = Cursors.WaitCursor;

				if (!isUpdating) mainGrid.BeginUpdate();

				Project.Persons.RemoveRange(persons);
			}
			finally
			{
				if (!isUpdating) mainGrid.EndUpdate();

				Cursor = Cursors.Default;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		public PersonListCommandbar GetCommandbar(PersonListCommandbarId id)
		{
			switch (id)
			{
				case PersonListCommandbarId.Menu:
					return new PersonListCommandbar(toolbarsManager.Toolbars["Menu"]);

				case PersonListCommandbarId.Toolbar:
					return new PersonListCommandbar(toolbarsManager.Toolbars["Standard"]);
			}
			return null;
		}

		public List<Person> GetSelectedPersons()
		{
			if (mainGrid.Selected.Rows.Count == 0 || mainGrid.Selected.Rows[0].Band.Index != 0)
				return new List<Person>();

			return mainGrid.GetSourceItems<Person, PersonListDisplayItem>(mainGrid.Selected.Rows);
		}

		public List<Reference> GetSelectedReferences()
		{
			if (mainGrid.Selected.Rows.Count == 0 || !mainGrid.Selected.Rows[0].Band.Key.Equals("References"))
				return new List<Reference>();

			return mainGrid.GetSourceItems<Reference, KeyedEntityListReferenceDisplayItem>(mainGrid.Selected.Rows);
		}

		public List<SeriesTitle> GetSelectedSeriesTitles()
		{
			if (mainGrid.Selected.Rows.Count == 0 || !mainGrid.Selected.Rows[0].Band.Key.Equals("SeriesTitles"))
				return new List<SeriesTitle>();

			return mainGrid.GetSourceItems<SeriesTitle, PersonListSeriesTitleDisplayItem>(mainGrid.Selected.Rows);
		}
		public override void Localize()
		{
			mainGrid.DisplayLayout.Bands["References"].Header.Caption = Entities.Person_References;
			mainGrid.DisplayLayout.Bands["SeriesTitles"].Header.Caption = Entities.Person_SeriesTitles;

			goToEditor.DefaultText = Strings.GoTo;

			base.Localize();
		}

		protected override void LocalizeToolbars()
		{
			base.LocalizeToolbars();

			toolbarsManager.Toolbars["Standard"].Tools["Merge"].InstanceProps.Caption = Tools.Merge_ToolbarInstance;
			MainToolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Caption = Tools.ImportFromCitaviProject;
		}
		private void ObserveMainGrid(bool start)
		{
			if (start)
				mainGrid.TypeAheadBufferChanged += mainGrid_TypeAheadBufferChanged;
			else
				mainGrid.TypeAheadBufferChanged -= mainGrid_TypeAheadBufferChanged;
		}

		protected override async void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "ApplyRelatedReferencesAsSelection":
						{
							var selectedPersons = GetSelectedPersons();

							var references = selectedPersons.SelectMany(person => person.References, (person, reference) => reference).Distinct();

							const bool keepFilters = false;

							var primaryMainForm = ProjectShell.PrimaryMainForm;
							primaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
							var filter = new ReferenceFilter(references, Tools.ListOfPersons, keepFilters);
							primaryMainForm.ReferenceEditorFilterSet.Filters.Add(filter);
							Program.ActivateForm(primaryMainForm);
						}
						break;

					case "Close":
						Close();
						break;

					case "CollapseAll":
						mainGrid.Rows.CollapseAll(true);
						break;

					case "Copy":
						Copy();
						break;

					case "CopyWithOptions":
						using (var dialog = new PersonListOutputOptionsDialog(this, OutputOption.Clipboard))
							dialog.ShowDialog(this);
						break;

					case "Cut":
						Copy();
						Delete();
						break;

					case "Delete":
						Delete();
						break;

					case "EditItem":
						if (mainGrid.ActiveRow is null)
							return;

						if (mainGrid.ActiveRow.Band.Index == 0 ||
							mainGrid.ActiveRow.Band.Key.Equals("AdditionalInformation"))
						{
							try
							{
								Cursor = Cursors.WaitCursor;

								var person = mainGrid.ActiveRow.Band.Key.Equals("AdditionalInformation") ?
									mainGrid.GetSourceItem<Person, PersonListDisplayItem>(mainGrid.ActiveRow.ParentRow) :
									mainGrid.GetSourceItem<Person, PersonListDisplayItem>(mainGrid.ActiveRow);

								if (person is null) return;
								ProjectShell.ShowPersonForm(person);
								return;
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						else if (mainGrid.ActiveRow.Band.Key.Equals("SeriesTitles"))
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								var seriesTitle = mainGrid.GetSourceItem<SeriesTitle, PersonListSeriesTitleDisplayItem>(mainGrid.ActiveRow);
								if (seriesTitle is null) return;
								ProjectShell.ShowSeriesTitleForm(seriesTitle);
								return;
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						else if (mainGrid.ActiveRow.Band.Key.Equals("References"))
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								var reference = mainGrid.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>(mainGrid.ActiveRow);
								if (reference is null) return;
								ProjectShell.PrimaryMainForm.ActiveReference = reference;
								Program.ActivateForm(ProjectShell.PrimaryMainForm);
								return;
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						break;

					case "ExpandAll":
						mainGrid.Rows.ExpandAll(true);
						break;

					case "GoTo":
						goToEditor.Focus();
						break;

					case "ImportFromCitaviProject":
						await ProjectShell.ImportPersons(this);
						break;

					case "Merge":
					{
						Person source = null, target = null;

						var selectedItems = GetSelectedPersons();

						if (selectedItems.Count > 2)
						{
							MessageBox.Show(this, Strings.MergeMultipleItemsWithDragAndDrop, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return;
						}

						using (var mergeItemsDialog = new MergeItemsDialog(this))
						{
							var firstPerson = !selectedItems.Any() ? null : selectedItems[0];
							var secondPerson = selectedItems.Count < 2 ? null : selectedItems[1];
							mergeItemsDialog.MergePersons(firstPerson, secondPerson);

							if (mergeItemsDialog.ShowDialog(this) == DialogResult.OK)
							{
								source = (Person)mergeItemsDialog.Source;
								target = (Person)mergeItemsDialog.Target;
							}
						}

						if (!(source is null) && !(target is null))
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								target.Merge(source);
								mainGrid.ActivateAndSelectRowWithListObject<Person, PersonListDisplayItem>(target);
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						break;
					}

					case "New":
						ProjectShell.ShowPersonForm(null);
						break;

					case "Paste":
						try
						{
							Cursor = Cursors.WaitCursor;

							var data = CitaviClipboard.GetEntityCollection<Person>();
							Project.Persons.AddRange(data.Item1.ToList());
						}
						catch (Exception exception)
						{
							Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Eat);
							MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "Print":
						using (var dialog = new PersonListOutputOptionsDialog(this, OutputOption.Printer))
							dialog.ShowDialog(this);
						break;

					case "SaveAs":
						using (var dialog = new PersonListOutputOptionsDialog(this, OutputOption.File))
							dialog.ShowDialog(this);
						break;

					case "SelectAll":
					{
						var allEventsEnabled = mainGrid.EventManager.AllEventsEnabled;
						try
						{
							mainGrid.EventManager.AllEventsEnabled = false;
							mainGrid.Selected.Rows.Clear();
						}
						finally
						{
							mainGrid.EventManager.AllEventsEnabled = allEventsEnabled;
						}

						mainGrid.Selected.Rows.AddRange((UltraGridRow[])mainGrid.DisplayLayout.Rows.All);

						if (mainGrid.ActiveRow is null)
						{
							if (mainGrid.Rows.Any()) mainGrid.ActiveRow = mainGrid.Rows[0];
						}
						else if (mainGrid.ActiveRow.Band.Index != 0)
						{
							mainGrid.ActiveRow = mainGrid.ActiveRow.ParentRow;
						}

						break;
					}

					case "SelectUnused":
					{
						var cursor = Cursor;
						try
						{
							Cursor = Cursors.WaitCursor;

							var personsToShow = Project.Persons.Where(person => !person.References.Any() && !person.SeriesTitles.Any()).ToList();

							if (personsToShow.Any())
							{
								var isUpdating = mainGrid.IsUpdating;
								var rowsToSelect = new List<UltraGridRow>();
								try
								{
									if (!isUpdating)
										mainGrid.BeginUpdate();

									foreach (var person in personsToShow)
									{
										var index = Project.Persons.IndexOf(person);
										if (index == -1) continue;
										var row = mainGrid.Rows.GetRowWithListIndex(index);
										if (row != null) rowsToSelect.Add(row);
									}

									mainGrid.Selected.Rows.Clear();
									mainGrid.Selected.Rows.AddRange(rowsToSelect.ToArray(), true, true);
								}
								finally
								{
									if (!isUpdating)
										mainGrid.EndUpdate();
								}
								if (mainGrid.Selected.Rows.Count != 0)
									mainGrid.ActiveRow = mainGrid.Selected.Rows[0];

								var message = Strings.UnusedRecordsFoundAndSelected_Smart.FormatSmart(rowsToSelect.Count());
								MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
							else
							{
								MessageBox.Show(this, Strings.NoUnusedRecordsFound, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
						}
						finally
						{
							Cursor = cursor;
						}
						break;
					}

					case "WindowList":
						ProjectShell.ActivateWindowListForm(this, listToolItem);
						break;

					case "Search":
						break;

					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}

				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception exception)
			{
				HandlePerformCommandException(exception, key, tool, listToolItem);
			}
		}

		protected override void UpdateToolbars()
		{
			var writable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			try
			{
				toolbarsManager.Tools["EditItem"].SharedProps.Enabled = mainGrid.HasSingleActiveAndSelectedRow();
				var anyRows = mainGrid.Rows.Any();
				toolbarsManager.Tools["CopyWithOptions"].SharedProps.Enabled = anyRows;
				toolbarsManager.Tools["Print"].SharedProps.Enabled = anyRows;
				toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = anyRows;
				toolbarsManager.Tools["SelectUnused"].SharedProps.Enabled = anyRows;
				toolbarsManager.Tools["SaveAs"].SharedProps.Enabled = anyRows;

				anyRows = mainGrid.Selected.Rows.Count != 0 && mainGrid.Selected.Rows[0].Band.Index == 0;
				toolbarsManager.Tools["Copy"].SharedProps.Enabled = anyRows;
				toolbarsManager.Tools["Delete"].SharedProps.Enabled = writable && anyRows;
				toolbarsManager.Tools["Merge"].SharedProps.Enabled = writable && anyRows;
				toolbarsManager.Tools["Paste"].SharedProps.Enabled = writable && CitaviClipboard.ContainsEntityCollection<Person>();
				toolbarsManager.Tools["CollapseAll"].SharedProps.Enabled = mainGrid.Rows.Count > 0;
				toolbarsManager.Tools["ExpandAll"].SharedProps.Enabled = mainGrid.Rows.Count > 0;
			}
			catch (Exception exception)
			{
				exception.Track();
			}
			base.UpdateToolbars();
		}

		private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				if (!(e.DropDownCustomForm is GoToDropDownForm dropDownForm)) return;
				var selectedPerson = dropDownForm.SelectedPerson;
				if (selectedPerson is null) return;

				try
				{
					Cursor = Cursors.WaitCursor;
					mainGrid.ActivateAndSelectRowWithListObject<Person, PersonListDisplayItem>(selectedPerson);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}

			mainGrid.Focus();
		}

		private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var gtForm = new GoToDropDownForm(this);

			gtForm.GoToType = GoToType.Person;
			e.DropDownCustomForm = gtForm;
		}

		private void goToEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (!string.IsNullOrEmpty(goToEditor.Text)) return;

			switch (e.KeyCode)
			{
				case Keys.Escape:
					e.Handled = true;
					mainGrid.Focus();
					break;
			}
		}

		private void goToEditor_UserInputChanged(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(goToEditor.Text))
			{
				goToEditor.DroppedDown = false;
			}
			else if (goToEditor.ShouldDropDownAsFilterEditor)
			{
				goToEditor.DroppedDown = true;
			}
		}

		private void mainGrid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			if (!(e.Row.ListObject is PersonListDisplayItem item)) return;
			if (item.Person is null) return;

			switch (item.Person.Sex)
			{
				case Sex.Unknown:
					e.Row.Cells["Name"].Appearance.Image = _scaledOrganization.Value;
					break;

				case Sex.Male:
				case Sex.Female:
				case Sex.MaleAndUnknown:
					e.Row.Cells["Name"].Appearance.Image = _scaledPerson.Value;
					break;
			}
		}

		private void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			if (e.Row.Band.Index == 0 || e.Row.Band.Key.Equals("AdditionalInformation"))
			{
				try
				{
					Cursor = Cursors.WaitCursor;

					var person = e.Row.Band.Key.Equals("AdditionalInformation") ?
						mainGrid.GetSourceItem<Person, PersonListDisplayItem>(e.Row.ParentRow) :
						mainGrid.GetSourceItem<Person, PersonListDisplayItem>(e.Row);

					if (person is null) return;
					ProjectShell.ShowPersonForm(person);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
			else if (e.Row.Band.Key.Equals("SeriesTitles"))
			{
				try
				{
					Cursor = Cursors.WaitCursor;
					var seriesTitle = mainGrid.GetSourceItem<SeriesTitle, PersonListSeriesTitleDisplayItem>(e.Row);
					if (seriesTitle is null) return;
					ProjectShell.ShowSeriesTitleForm(seriesTitle);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
			else if (e.Row.Band.Key.Equals("References"))
			{
				try
				{
					Cursor = Cursors.WaitCursor;
					var reference = mainGrid.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>(e.Row);
					if (reference is null) return;
					ProjectShell.PrimaryMainForm.ActiveReference = reference;
					Program.ActivateForm(ProjectShell.PrimaryMainForm);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
		}

		private void mainGrid_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (!e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)))
					goto Cancel;

				var writable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
				if (!writable) goto Cancel;

				var draggedEntityHelper = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
				if (draggedEntityHelper.GetProject() != Project) goto Cancel;

				var droppedPersonsCollection = draggedEntityHelper.GetPersons()?.ToList();
				if (!droppedPersonsCollection?.Any() ?? true) goto Cancel;

				var point = mainGrid.PointToClient(new Point(e.X, e.Y));

				var draggedOverRow = mainGrid.GetRowFromPoint(point);
				if (draggedOverRow is null) goto Cancel;
				if (draggedOverRow.Band.Index > 0) draggedOverRow = draggedOverRow.ParentRow;
				var draggedOverCitaviEntity = draggedOverRow.GetSourceItem<Person, PersonListDisplayItem>();

				if (droppedPersonsCollection.Contains(draggedOverCitaviEntity)) goto Cancel;

				if (Environment.OSVersion.Version.Major >= 6)
					DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

				if (Program.Settings.Warnings.MergePersonsDragDrop)
				{
					using (var messageBox = new CitaviMessageBox(this))
					{
						messageBox.Icon = MessageBoxIcon.Exclamation;

						if (droppedPersonsCollection.Count == 1)
						{
							messageBox.Description = string.Format(Strings.MergePersons_DragDropMessage,
							draggedOverCitaviEntity,
							droppedPersonsCollection.First());
						}
						else
						{
							messageBox.Description = string.Format(Strings.MergePersons_DragDropMessage_Multi,
							draggedOverCitaviEntity,
							droppedPersonsCollection.Count);
						}
						messageBox.DontShowAgainCheckBox.Visible = true;
						if (!(messageBox.ShowDialog(this) == DialogResult.OK)) goto Cancel;
						Program.Settings.Warnings.MergePersonsDragDrop = !messageBox.DontShowAgainCheckBox.Checked;
					}
				}

				draggedOverCitaviEntity.Merge(droppedPersonsCollection);

				return;

			Cancel:
				e.Effect = DragDropEffects.None;

				if (Environment.OSVersion.Version.Major >= 6)
					DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);
			}
			finally
			{
				if (_dragOverRow != null)
				{
					_dragOverRow.Appearance.Reset();
					_dragOverRow = null;
				}
			}
		}

		private void mainGrid_DragEnter(object sender, DragEventArgs e)
		{
			var writable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!writable) return;
			if (Environment.OSVersion.Version.Major >= 6)
				DropTargetHelper.DragEnter(mainGrid, e.Data, new Point(e.X, e.Y), e.Effect);
		}

		private void mainGrid_DragLeave(object sender, EventArgs e)
		{
			if (_dragOverRow != null)
			{
				_dragOverRow.Appearance.Reset();
				_dragOverRow = null;
			}
			if (Environment.OSVersion.Version.Major >= 6)
				DropTargetHelper.DragLeave(mainGrid);
		}

		private void mainGrid_DragOver(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)))
				goto Cancel;

			var writable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!writable) goto Cancel;

			var draggedEntityHelper = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
			if (draggedEntityHelper.GetProject() != Project) goto Cancel;

			var droppedPersonsCollection = draggedEntityHelper.GetPersons();
			if (droppedPersonsCollection is null || !droppedPersonsCollection.Any()) goto Cancel;

			var point = mainGrid.PointToClient(new Point(e.X, e.Y));
			var activeRowScrollRegion = mainGrid.ActiveRowScrollRegion;

			if (point.Y < 20)
			{
				activeRowScrollRegion.Scroll(RowScrollAction.LineUp);
			}
			else
			{
				if ((point.Y > (mainGrid.Height - 20)))
					activeRowScrollRegion.Scroll(RowScrollAction.LineDown);
			}

			var draggedOverRow = mainGrid.GetRowFromPoint(point);
			if (!(draggedOverRow is null)) if (draggedOverRow.Band.Index > 0) draggedOverRow = draggedOverRow.ParentRow;

			var rowChanged = false;
			if (draggedOverRow != _dragOverRow)
			{
				rowChanged = true;
				_dragOverRow?.Appearance.Reset();
				if (!(draggedOverRow is null))
				{
					_dragOverRow = draggedOverRow;
					_dragOverRow.Appearance.BackColor = KnownColors.MarkupDuplicates;
				}
			}

			if (draggedOverRow is null) goto Cancel;
			var draggedOverCitaviEntity = draggedOverRow.GetSourceItem<Person, PersonListDisplayItem>();

			if (droppedPersonsCollection.Contains(draggedOverCitaviEntity)) goto Cancel;

			e.Effect = DragDropEffects.Move;

			if (Environment.OSVersion.Version.Major >= 6)
			{
				if (rowChanged)
					e.Data.SetDropDescription((DropImageType)e.Effect, Strings.MergeAs + " %1", draggedOverCitaviEntity.FullName.Truncate(40, true));

				DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
			}

			return;

		Cancel:
			e.Effect = DragDropEffects.None;

			if (Environment.OSVersion.Version.Major >= 6)
			{
				e.Data.SetDropDescription((DropImageType)e.Effect, null, null);
				DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
			}
		}

		private void mainGrid_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)27)
				Close();
		}

		private void mainGrid_SelectionDrag(object sender, CancelEventArgs e)
		{
			if (mainGrid.Selected.Rows.Count > 20 || mainGrid.Selected.Rows[0].Band.Index != 0)
			{
				e.Cancel = true;
				return;
			}

			var selectedCitationForms = mainGrid.GetSourceItems<Person, PersonListDisplayItem>(mainGrid.Selected.Rows);

			var draggedEntityHelper = new CitaviEntityDragDropHelper(selectedCitationForms);

			if (Environment.OSVersion.Version.Major >= 6)
			{
				var margin = Control2.ScaleX(3);
				var imageSize = Properties.Resources.Person;
				var textSize = TextRenderer.MeasureText(selectedCitationForms.First().FullName, Font);
				var bitmapSize = new Size(Math.Min(300, (imageSize.Width + (margin * 2)) + textSize.Width), Math.Max(imageSize.Height, textSize.Height) + (margin * 2));

				using (var bitmap = new Bitmap(bitmapSize.Width, bitmapSize.Height))
				{
					using (var g = Graphics.FromImage(bitmap))
					{
						g.Clear(ColorScheme.Middle);
						g.DrawImage(imageSize, new Point(margin, (bitmapSize.Height - imageSize.Height) / 2));
						var x = imageSize.Width + (margin * 2);
						var rect = new Rectangle(x, 0, bitmapSize.Width - x, bitmapSize.Height);
						TextRenderer.DrawText(g, selectedCitationForms.First().FullName, Font, rect, Color.Black, ColorScheme.Middle,
							TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
					}

					var dragOffset = new Point(bitmap.Width - Control2.ScaleX(50), bitmap.Height * 2);
					DragSourceHelper.DoDragDrop(mainGrid, bitmap, dragOffset,
						DragDropEffects.Move, new KeyValuePair<string, object>(typeof(CitaviEntityDragDropHelper).FullName, draggedEntityHelper));
				}
			}
			else
			{
				mainGrid.DoDragDrop(draggedEntityHelper, DragDropEffects.Move);
			}
		}

		private void mainGrid_TypeAheadBufferChanged(TypeAheadBufferChangedEventArgs e)
		{
			var typeAheadBuffer = e.TypeAheadBuffer;

			if (string.IsNullOrEmpty(typeAheadBuffer))
			{
				goToEditor.ResetText();
				goToEditor.Enabled = true;
			}
			else
			{
				goToEditor.Text = typeAheadBuffer;
				goToEditor.Enabled = false;
			}
		}

		#endregion Methods

		#region Designer

		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private CitaviHelpBox helpBox;
		private IContainer components;
		private UltraToolbarsDockArea _PersonList_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _PersonList_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _PersonList_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _PersonList_Toolbars_Dock_Area_Bottom;
		private Panel verticalLinePanel;
		private ZenlaNia.Controls.TextEditor goToEditor;
		private ZenlaNia.Controls.UltraGrid mainGrid;
		private BindingSource mainGridBindingSource;

		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("PersonListDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AdditionalInformation");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SeriesTitles");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("References");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("AdditionalInformation", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SeriesTitles", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("References", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Menu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PersonsMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyWithOptions");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectUnused");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
			Infragistics.Win.UltraWinToolbars.ListTool listTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ListTool listTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("WindowList");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PersonsMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyRelatedReferencesAsSelection");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Search");
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditItem");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyWithOptions");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAll");
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAll");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ApplyRelatedReferencesAsSelection");
			this.mainGrid = new ZenlaNia.Controls.UltraGrid();
			this.mainGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.goToEditor = new ZenlaNia.Controls.TextEditor();
			this.verticalLinePanel = new System.Windows.Forms.Panel();
			this._PersonList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._PersonList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._PersonList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._PersonList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// mainGrid
			// 
			this.mainGrid.AllowDrop = true;
			this.mainGrid.DataSource = this.mainGridBindingSource;
			appearance1.BackColor = System.Drawing.Color.White;
			this.mainGrid.DisplayLayout.Appearance = appearance1;
			this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridColumn1.Header.VisiblePosition = 1;
			ultraGridColumn2.Header.VisiblePosition = 2;
			ultraGridColumn3.Header.VisiblePosition = 0;
			ultraGridColumn3.RowLayoutColumnInfo.OriginX = 0;
			ultraGridColumn3.RowLayoutColumnInfo.OriginY = 0;
			ultraGridColumn3.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(265, 0);
			ultraGridColumn3.RowLayoutColumnInfo.SpanX = 1;
			ultraGridColumn3.RowLayoutColumnInfo.SpanY = 2;
			ultraGridColumn3.Width = 530;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridBand1.Columns.AddRange(new object[] {
			ultraGridColumn1,
			ultraGridColumn2,
			ultraGridColumn3,
			ultraGridColumn4});
			ultraGridBand1.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			ultraGridBand1.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			ultraGridBand1.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			ultraGridBand1.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			ultraGridBand1.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			appearance2.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Person;
			ultraGridBand1.Override.RowAppearance = appearance2;
			ultraGridBand2.ColHeadersVisible = false;
			ultraGridColumn5.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FullEditorDisplay;
			ultraGridColumn5.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
			ultraGridColumn5.Header.VisiblePosition = 0;
			ultraGridColumn5.Width = 508;
			ultraGridBand2.Columns.AddRange(new object[] {
			ultraGridColumn5});
			ultraGridBand2.Indentation = 22;
			ultraGridBand2.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			ultraGridBand2.Override.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FormattedText;
			ultraGridBand2.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			ultraGridBand3.ColHeadersVisible = false;
			ultraGridColumn6.Header.VisiblePosition = 0;
			ultraGridColumn6.RowLayoutColumnInfo.CellInsets.Left = 22;
			ultraGridColumn6.Width = 508;
			ultraGridBand3.Columns.AddRange(new object[] {
			ultraGridColumn6});
			appearance3.BackColor = System.Drawing.Color.White;
			appearance3.FontData.ItalicAsString = "True";
			ultraGridBand3.Header.Appearance = appearance3;
			ultraGridBand3.Header.Enabled = false;
			ultraGridBand3.HeaderVisible = true;
			ultraGridBand3.Indentation = 22;
			ultraGridBand3.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			appearance4.Image = ZenlaNia.Citavi.Shell.Properties.Resources.SeriesTitle;
			ultraGridBand3.Override.RowAppearance = appearance4;
			ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
			ultraGridBand4.ColHeadersVisible = false;
			ultraGridColumn7.Header.VisiblePosition = 0;
			ultraGridColumn7.RowLayoutColumnInfo.CellInsets.Left = 22;
			ultraGridBand4.Columns.AddRange(new object[] {
			ultraGridColumn7});
			appearance5.BackColor = System.Drawing.Color.White;
			appearance5.FontData.ItalicAsString = "True";
			ultraGridBand4.Header.Appearance = appearance5;
			ultraGridBand4.Header.Enabled = false;
			ultraGridBand4.HeaderVisible = true;
			ultraGridBand4.Indentation = 22;
			ultraGridBand4.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			appearance6.Image = ZenlaNia.Citavi.Shell.Properties.Resources.References;
			ultraGridBand4.Override.RowAppearance = appearance6;
			ultraGridBand4.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			ultraGridBand4.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
			this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
			this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance7.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance7.BorderColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.GroupByBox.Appearance = appearance7;
			appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
			this.mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance8;
			this.mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance9.BackColor2 = System.Drawing.SystemColors.Control;
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
			this.mainGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance9;
			this.mainGrid.DisplayLayout.InterBandSpacing = 0;
			this.mainGrid.DisplayLayout.MaxBandDepth = 2;
			this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.mainGrid.DisplayLayout.MaxRowScrollRegions = 3;
			this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.mainGrid.DisplayLayout.Override.CellPadding = 0;
			this.mainGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			appearance10.BackColor = System.Drawing.SystemColors.Control;
			appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance10.BorderColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.Override.GroupByRowAppearance = appearance10;
			appearance11.TextHAlignAsString = "Left";
			this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance11;
			this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.mainGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			appearance12.BackColor = System.Drawing.SystemColors.Window;
			this.mainGrid.DisplayLayout.Override.RowAppearance = appearance12;
			this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
			this.mainGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
			this.mainGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			scrollBarLook1.ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.True;
			this.mainGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
			this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainGrid.Location = new System.Drawing.Point(0, 77);
			this.mainGrid.Name = "mainGrid";
			this.mainGrid.Size = new System.Drawing.Size(549, 423);
			this.mainGrid.TabIndex = 0;
			this.mainGrid.Text = "ultraGrid1";
			this.mainGrid.TypeAheadScrollBehavior = ZenlaNia.Controls.TypeAheadScrollBehavior.ScrollToTop;
			this.mainGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.mainGrid_InitializeRow);
			this.mainGrid.SelectionDrag += new System.ComponentModel.CancelEventHandler(this.mainGrid_SelectionDrag);
			this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
			this.mainGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragDrop);
			this.mainGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragEnter);
			this.mainGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.mainGrid_DragOver);
			this.mainGrid.DragLeave += new System.EventHandler(this.mainGrid_DragLeave);
			this.mainGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mainGrid_KeyPress);
			// 
			// mainGridBindingSource
			// 
			this.mainGridBindingSource.AllowNew = false;
			this.mainGridBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.PersonListDisplayCollection);
			// 
			// goToEditor
			// 
			this.goToEditor.AllowUndo = false;
			this.goToEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomForm;
			this.goToEditor.Location = new System.Drawing.Point(399, 24);
			this.goToEditor.Name = "goToEditor";
			this.goToEditor.ResetTextOnLeave = true;
			this.goToEditor.Size = new System.Drawing.Size(150, 21);
			this.goToEditor.TabIndex = 3;
			this.goToEditor.TabStop = false;
			this.goToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.goToEditor_CloseDropDownCustomForm);
			this.goToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.goToEditor_InitializeDropDownCustomForm);
			this.goToEditor.UserInputChanged += new System.EventHandler(this.goToEditor_UserInputChanged);
			this.goToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.goToEditor_KeyDown);
			// 
			// verticalLinePanel
			// 
			this.verticalLinePanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.verticalLinePanel.Location = new System.Drawing.Point(549, 77);
			this.verticalLinePanel.Name = "verticalLinePanel";
			this.verticalLinePanel.Size = new System.Drawing.Size(1, 423);
			this.verticalLinePanel.TabIndex = 2;
			// 
			// _PersonList_Toolbars_Dock_Area_Left
			// 
			this._PersonList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PersonList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._PersonList_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._PersonList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._PersonList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 77);
			this._PersonList_Toolbars_Dock_Area_Left.Name = "_PersonList_Toolbars_Dock_Area_Left";
			this._PersonList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 423);
			this._PersonList_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsMainMenuBar = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			popupMenuTool1,
			popupMenuTool2,
			popupMenuTool3,
			popupMenuTool4});
			ultraToolbar1.Text = "Menu";
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 1;
			buttonTool1.InstanceProps.IsFirstInGroup = true;
			buttonTool5.InstanceProps.IsFirstInGroup = true;
			controlContainerTool1.ControlName = "goToEditor";
			controlContainerTool1.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool1,
			buttonTool2,
			buttonTool3,
			buttonTool4,
			buttonTool5,
			buttonTool6,
			controlContainerTool1});
			ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar2.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
			ultraToolbar1,
			ultraToolbar2});
			appearance14.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
			buttonTool7.SharedPropsInternal.Caption = "Delete";
			buttonTool7.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
			popupMenuTool5.SharedPropsInternal.Caption = "ContextMenu";
			buttonTool9.InstanceProps.IsFirstInGroup = true;
			buttonTool11.InstanceProps.IsFirstInGroup = true;
			buttonTool13.InstanceProps.IsFirstInGroup = true;
			buttonTool14.InstanceProps.IsFirstInGroup = true;
			popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool8,
			buttonTool9,
			buttonTool10,
			buttonTool11,
			buttonTool12,
			buttonTool13,
			buttonTool14});
			popupMenuTool6.SharedPropsInternal.Caption = "FileMenu";
			buttonTool15.InstanceProps.IsFirstInGroup = true;
			buttonTool17.InstanceProps.IsFirstInGroup = true;
			popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool15,
			buttonTool16,
			buttonTool17});
			popupMenuTool7.SharedPropsInternal.Caption = "EditMenu";
			buttonTool18.InstanceProps.IsFirstInGroup = true;
			buttonTool22.InstanceProps.IsFirstInGroup = true;
			popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool18,
			buttonTool19,
			buttonTool20,
			buttonTool21,
			buttonTool22,
			buttonTool23});
			buttonTool24.SharedPropsInternal.Caption = "SelectUnused";
			buttonTool24.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			buttonTool25.SharedPropsInternal.Caption = "SelectAll";
			buttonTool25.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			popupMenuTool8.SharedPropsInternal.Caption = "WindowMenu";
			popupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			listTool1});
			listTool2.SharedPropsInternal.Caption = "WindowList";
			appearance15.Image = ZenlaNia.Citavi.Shell.Properties.Resources.PersonAdd;
			buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
			buttonTool26.SharedPropsInternal.Caption = "New";
			buttonTool26.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool26.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			popupMenuTool9.SharedPropsInternal.Caption = "PersonsMenu";
			buttonTool29.InstanceProps.IsFirstInGroup = true;
			buttonTool30.InstanceProps.IsFirstInGroup = true;
			buttonTool32.InstanceProps.IsFirstInGroup = true;
			popupMenuTool9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool27,
			buttonTool28,
			buttonTool29,
			buttonTool30,
			buttonTool31,
			buttonTool32});
			appearance16.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Merge;
			buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
			buttonTool33.SharedPropsInternal.Caption = "Merge";
			buttonTool33.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			appearance17.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Print;
			buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
			buttonTool34.SharedPropsInternal.Caption = "Print";
			buttonTool34.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			appearance18.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
			buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
			buttonTool35.SharedPropsInternal.Caption = "Copy";
			buttonTool35.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			buttonTool36.SharedPropsInternal.Caption = "Close";
			buttonTool37.SharedPropsInternal.Caption = "ImportFromCitaviProject";
			buttonTool38.SharedPropsInternal.Caption = "Paste";
			buttonTool38.SharedPropsInternal.Enabled = false;
			buttonTool38.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			appearance19.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Search;
			buttonTool39.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
			buttonTool39.SharedPropsInternal.Caption = "Search";
			buttonTool39.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool39.SharedPropsInternal.Enabled = false;
			buttonTool39.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
			buttonTool39.SharedPropsInternal.Visible = false;
			appearance20.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Edit;
			buttonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
			buttonTool40.SharedPropsInternal.Caption = "EditItem";
			buttonTool40.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool41.SharedPropsInternal.Caption = "SaveAs";
			buttonTool41.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F12;
			buttonTool42.SharedPropsInternal.Caption = "CopyWithOptions";
			buttonTool42.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
			controlContainerTool2.ControlName = "goToEditor";
			controlContainerTool2.SharedPropsInternal.Caption = "GoTo";
			controlContainerTool2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			appearance21.Image = ZenlaNia.Citavi.Shell.Properties.Resources.ExpandAllCategories;
			buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
			buttonTool43.SharedPropsInternal.Caption = "ExpandAll";
			appearance22.Image = ZenlaNia.Citavi.Shell.Properties.Resources.CollapseAllCategories;
			buttonTool44.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
			buttonTool44.SharedPropsInternal.Caption = "CollapseAll";
			appearance23.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Cut;
			buttonTool45.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
			buttonTool45.SharedPropsInternal.Caption = "Cut";
			buttonTool45.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			buttonTool46.SharedPropsInternal.Caption = "ApplyRelatedReferencesAsSelection";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool7,
			popupMenuTool5,
			popupMenuTool6,
			popupMenuTool7,
			buttonTool24,
			buttonTool25,
			popupMenuTool8,
			listTool2,
			buttonTool26,
			popupMenuTool9,
			buttonTool33,
			buttonTool34,
			buttonTool35,
			buttonTool36,
			buttonTool37,
			buttonTool38,
			buttonTool39,
			buttonTool40,
			buttonTool41,
			buttonTool42,
			controlContainerTool2,
			buttonTool43,
			buttonTool44,
			buttonTool45,
			buttonTool46});
			// 
			// _PersonList_Toolbars_Dock_Area_Right
			// 
			this._PersonList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PersonList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._PersonList_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._PersonList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._PersonList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(750, 77);
			this._PersonList_Toolbars_Dock_Area_Right.Name = "_PersonList_Toolbars_Dock_Area_Right";
			this._PersonList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 423);
			this._PersonList_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _PersonList_Toolbars_Dock_Area_Bottom
			// 
			this._PersonList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PersonList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._PersonList_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._PersonList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._PersonList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 500);
			this._PersonList_Toolbars_Dock_Area_Bottom.Name = "_PersonList_Toolbars_Dock_Area_Bottom";
			this._PersonList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(750, 0);
			this._PersonList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// _PersonList_Toolbars_Dock_Area_Top
			// 
			this._PersonList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._PersonList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._PersonList_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._PersonList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._PersonList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._PersonList_Toolbars_Dock_Area_Top.Name = "_PersonList_Toolbars_Dock_Area_Top";
			this._PersonList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(750, 77);
			this._PersonList_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(550, 77);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 423);
			this.helpBox.TabIndex = 1;
			this.helpBox.Text = "citaviHelpBox1";
			// 
			// PersonList
			// 
			this.ClientSize = new System.Drawing.Size(750, 500);
			this.Controls.Add(this.mainGrid);
			this.Controls.Add(this.goToEditor);
			this.Controls.Add(this.verticalLinePanel);
			this.Controls.Add(this.helpBox);
			this.Controls.Add(this._PersonList_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._PersonList_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._PersonList_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._PersonList_Toolbars_Dock_Area_Top);
			this.MinimumSize = new System.Drawing.Size(500, 300);
			this.Name = "PersonList";
			this.StaticHelpContext = HelpContext.PersonList;
			this.Text = "Personen und Institutionen";
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Designer

		#region StaticFields

		private static Lazy<Bitmap> _scaledPerson = new Lazy<Bitmap>(() => Control2.ScaleBitmap(Properties.Resources.Person));
		private static Lazy<Bitmap> _scaledOrganization = new Lazy<Bitmap>(() => Control2.ScaleBitmap(Properties.Resources.PersonSexUnknown));

		#endregion StaticFields
	}
}
