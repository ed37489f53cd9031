/*
 * Lists the project's series titles in a hierarchical grid where each title row expands into bands
 * for its additional information, its editors and its references, and routes toolbar commands,
 * double-clicks, type-ahead and drag-and-drop merges to the project model. OnLoad hides editing
 * tools for non-owners, turns on auto-sort for the series-title collection, binds a
 * SeriesTitleListDisplayCollection to the grid and then activates the first or the requested row;
 * OnClosing undoes the binding and the type-ahead hook. PerformCommand dispatches by tool key,
 * while UpdateToolbars recomputes each tool's enabled state from the selection and the ReadWrite
 * permission. The _dragOverRow field is shared by DragOver, DragDrop and DragLeave to track the
 * highlighted merge target.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public partial class SeriesTitleList : ProjectShellForm
	{
		#region Fields

		/// <summary>
		/// Stored by the constructor and read only in OnLoad to choose the row to activate; null
		/// means the first grid row is activated instead.
		/// </summary>
		private SeriesTitle _initiallyActiveListItem;
		/// <summary>
		/// Top-level row currently painted as the merge target during a drag, or null. Handlers
		/// that clear it reset its appearance first so no highlight is left behind.
		/// </summary>
		private UltraGridRow _dragOverRow;

		#endregion

		#region Event Handlers

		protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
			// Do nothing when the goToEditor is active and the user presses the Delete or EditItem key
			switch (e.Tool.Key)
			{
				// Enter is assigned to EditItem in OnLoad and Del to the Delete tool in
				// InitializeComponent; cancelling while the go-to box has focus lets the key edit
				// the box's text instead of deleting titles or opening an editor.
				case "Delete":
				case "EditItem":
					if (goToEditor.ContainsFocus) e.Cancel = true;
					break;
			}

			// The base call still runs after a cancellation, so any further shortcut handling sees
			// e.Cancel already set.
			base.OnBeforeShortcutKeyProcessed(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Reverses OnLoad: the type-ahead handler is detached and both the grid and its
			// binding source are unbound before the base class finishes closing.
			ObserveMainGrid(false);

			mainGrid.DataSource = null;
			mainGridBindingSource.DataSource = null;

			base.OnClosing(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// Only a resolved ReadWrite permission counts as owner; any other value hides the
			// editing tools below.
			var isOwner = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			toolbarsManager.BeginUpdate();
			if(isOwner == false)
			{
				// Tools are looked up by key and SharedProps apply to every instance of that key,
				// so hiding "New" removes it from the menu, context menu and Standard toolbar at
				// once.
				toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
				toolbarsManager.Tools["Cut"].SharedProps.Visible = false;
				// Delete, Merge and Paste are only hidden here; UpdateToolbars also keeps them
				// disabled for non-owners on every refresh.
				toolbarsManager.Tools["Delete"].SharedProps.Visible = false;
				toolbarsManager.Tools["ImportFromGarvetroProject"].SharedProps.Enabled = false;
				toolbarsManager.Tools["ImportFromGarvetroProject"].SharedProps.Visible = false;
				toolbarsManager.Tools["SeriesTitlesMenu"].SharedProps.Enabled = false;
				toolbarsManager.Tools["SeriesTitlesMenu"].SharedProps.Visible = false;
				toolbarsManager.Tools["Merge"].SharedProps.Visible = false;
				toolbarsManager.Tools["New"].SharedProps.Enabled = false;
				toolbarsManager.Tools["New"].SharedProps.Visible = false;
				toolbarsManager.Tools["Paste"].SharedProps.Visible = false;
			}

			// Casting Keys.Enter to Shortcut makes Enter open the active row's editor through
			// EditItem; OnBeforeShortcutKeyProcessed suppresses it while goToEditor has focus.
			toolbarsManager.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
			toolbarsManager.Tools["CollapseAll"].SharedProps.Shortcut = Shortcut.CtrlShiftM;
			toolbarsManager.Tools["ExpandAll"].SharedProps.Shortcut = Shortcut.CtrlShiftP;

			// Tool changes are batched between BeginUpdate and EndUpdate so the toolbars are
			// redrawn once.
			toolbarsManager.EndUpdate(false);

			verticalLinePanel.BackColor = KnownColors.LightLineGray;

			// The collection is sorted before the display collection wraps it; notifications are
			// suspended around the switch and resumed afterwards.
			if(Project.SeriesTitles.AutoSort == false)
			{
				Project.SeriesTitles.SuspendNotification();
				Project.SeriesTitles.AutoSort = true;
				Project.SeriesTitles.ResumeNotification();
			}

			// The display collection gets both the grid and Project.SeriesTitles; the "Name"
			// column is then used to match type-ahead input.
			mainGridBindingSource.DataSource = new SeriesTitleListDisplayCollection(mainGrid, Project.SeriesTitles);
			mainGrid.ColumnForTypeAhead = mainGrid.GetColumnWithKey("Name");

			// From here on, type-ahead text in the grid is mirrored into goToEditor; OnClosing
			// detaches this handler again.
			ObserveMainGrid(true);

			// Selection happens only after binding, since the grid has no rows to activate before
			// the data source is set.
			if(_initiallyActiveListItem != null)
				ActivateAndSelect(_initiallyActiveListItem);
			else
				mainGrid.ActivateAndSelectFirstRow();

			// base.OnLoad runs after the grid is bound and a row is active, and add-ons are
			// notified last, so they receive a fully loaded form.
			base.OnLoad(e);

			foreach(var addOn in AddOns)
				addOn.OnHostingFormLoaded(this);
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Opens the list with no preselected title; OnLoad then activates the first row.
		/// </summary>
		public SeriesTitleList(ProjectShell projectShell) : this(projectShell, null)
		{
		}

		/// <summary>
		/// The requested title is only remembered here; it is selected in OnLoad once the grid has
		/// rows.
		/// </summary>
		public SeriesTitleList(ProjectShell projectShell, SeriesTitle activeListItem) : base(projectShell)
		{
			InitializeComponent();
			_initiallyActiveListItem = activeListItem;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Activates the window and selects the specified Series Title.
		/// </summary>
		/// <param name="activeListItem">The Series Title.</param>
		public void ActivateAndSelect(SeriesTitle activeListItem)
		{
			// Any exception while locating or activating the row is sent to telemetry at warning
			// level and swallowed, so the caller continues normally.
			try
			{
				// A null title leaves the current selection unchanged.
				if(activeListItem == null) return;

				mainGrid.ActivateAndSelectRowWithListObject<SeriesTitle, SeriesTitleListDisplayItem>(activeListItem);
			}
			catch(Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			// The grid is recoloured before the base form applies the scheme to the rest of the
			// window.
			mainGrid.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		/// <summary>
		/// Copies the selected Series Titles to the Clipboard.
		/// </summary>
		private void Copy()
		{
			// Only rows of the top-level title band count; a selection in a child band gives an
			// empty list and nothing is copied.
			var selectedSeriesTitles = GetSelectedSeriesTitles();

			if(selectedSeriesTitles.Any() == false)
				return;

			var seriesTitleCollectionComposer = new SeriesTitleCollectionComposer(Program.Engine, selectedSeriesTitles);
			// The composer receives a clone of the configured composition rather than the settings
			// object itself.
			seriesTitleCollectionComposer.SeriesTitleComposition = Program.Settings.Output.SeriesTitleComposition.Clone() as SeriesTitleComposition;

			// OutputHelper is disposed as soon as the clipboard output is done.
			using(var outputHelper = new OutputHelper(this, seriesTitleCollectionComposer))
				outputHelper.OutputToClipboard();
		}

		/// <summary>
		/// Deletes the selected Series Titles.
		/// </summary>
		private void Delete()
		{
			var selectedSeriesTitles = GetSelectedSeriesTitles();

			if(selectedSeriesTitles.Any() == false)
				return;

			// If even one selected title has a reference, none are deleted and only an information
			// box appears. Example: of three selected titles, one has two references, so all three
			// stay.
			var isInUse = selectedSeriesTitles.Exists(seriesTitle => seriesTitle.References.Any());

			if(isInUse)
			{
				// FormatSmart gets the count and the first title's name, so the message can name a
				// single title or report a number.
				var message = Strings.CannotDeleteSeriesTitlesInUse_Smart.FormatSmart(selectedSeriesTitles.Count, selectedSeriesTitles[0].Name);
				MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// Button2 makes Cancel the default answer; titles are removed only after an
				// explicit OK.
				if(MessageBox.Show(this, Strings.DeleteSeriesTitles_Smart.FormatSmart(selectedSeriesTitles.Count, selectedSeriesTitles[0].Name), ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.OK)
				{
					// Remembers whether a caller already began a grid update so only an update
					// begun here is ended here.
					var mainGridIsUpdating = mainGrid.IsUpdating;

					try
					{
						Cursor = Cursors.WaitCursor;
						if(mainGridIsUpdating == false)
							mainGrid.BeginUpdate();

						// All selected titles are removed in one call while grid painting is
						// suspended.
						Project.SeriesTitles.RemoveRange(selectedSeriesTitles);
					}
					finally
					{
						// The finally block ends the update and restores the cursor even when
						// removal throws.
						if(mainGridIsUpdating == false)
							mainGrid.EndUpdate();
						Cursor = Cursors.Default;
					}
				}
			}
		}

		/// <summary>
		/// Releases the resources used by the Form.
		/// </summary>
		/// <param name="disposing">
		/// <c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// components owns toolbarsManager and mainGridBindingSource, both created with it in
			// InitializeComponent, so disposing it releases them.
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets the selected Series Titles.
		/// </summary>
		/// <returns>The selected Series Titles.</returns>
		public List<SeriesTitle> GetSelectedSeriesTitles()
		{
			// The band is read from the first selected row only; index 0 is the
			// SeriesTitleListDisplayItem band, and any child band yields an empty list.
			if(mainGrid.Selected.Rows.Count == 0 || mainGrid.Selected.Rows[0].Band.Index != 0)
				return new List<SeriesTitle>();

			// Maps each selected display item back to the SeriesTitle it wraps.
			return mainGrid.Selected.Rows.GetSourceItems<SeriesTitle, SeriesTitleListDisplayItem>();
		}

		/// <summary>
		/// Gets the selected References.
		/// </summary>
		/// <returns>The selected References.</returns>
		public List<Reference> GetSelectedReferences()
		{
			// Rows from the title, additional-information or editors bands give an empty list;
			// only the "References" band, compared ordinally by key, maps to references.
			if(mainGrid.Selected.Rows.Count == 0 || mainGrid.Selected.Rows[0].Band.Key.Equals("References", StringComparison.Ordinal) == false)
				return new List<Reference>();

			return mainGrid.Selected.Rows.GetSourceItems<Reference, KeyedEntityListReferenceDisplayItem>();
		}

		public override void Localize()
		{
			// Fills the italic, disabled band headers that InitializeComponent shows above the
			// references and editors child rows.
			mainGrid.DisplayLayout.Bands["References"].Header.Caption = ZenlaNia.Resources.Entities.SeriesTitle_References;
			mainGrid.DisplayLayout.Bands["Editors"].Header.Caption = ZenlaNia.Resources.Entities.SeriesTitle_Editors;
			goToEditor.DefaultText = Strings.GoTo;

			base.Localize();
		}

		protected override void LocalizeToolbars()
		{
			base.LocalizeToolbars();

			// Only the Standard toolbar's Merge instance gets this caption; menu instances keep
			// the shared caption set by the base localization that runs first.
			toolbarsManager.Toolbars["Standard"].Tools["Merge"].InstanceProps.Caption = Tools.Merge_ToolbarInstance;
			// MainToolbarsManager returns the same toolbarsManager, so this sets the shared
			// caption of every import tool instance.
			MainToolbarsManager.Tools["ImportFromGarvetroProject"].SharedProps.Caption = Tools.ImportFromCitaviProject;
		}

		/// <summary>
		/// true attaches and false detaches; OnLoad and OnClosing pair the calls, and attaching
		/// twice would invoke the handler twice per buffer change.
		/// </summary>
		void ObserveMainGrid(bool start)
		{
			if(start)
				mainGrid.TypeAheadBufferChanged += mainGrid_TypeAheadBufferChanged;
			else
				mainGrid.TypeAheadBufferChanged -= mainGrid_TypeAheadBufferChanged;
		}

		protected override void UpdateToolbars()
		{
			var isOwner = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			try
			{
				// EditItem needs exactly one row that is both active and selected.
				toolbarsManager.Tools["EditItem"].SharedProps.Enabled = mainGrid.HasSingleActiveAndSelectedRow();

				// These output and selection tools depend only on whether the grid has any rows.
				var hasRow = mainGrid.Rows.Any();
				toolbarsManager.Tools["CopyWithOptions"].SharedProps.Enabled = hasRow;
				toolbarsManager.Tools["Print"].SharedProps.Enabled = hasRow;
				toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = hasRow;
				toolbarsManager.Tools["SelectUnused"].SharedProps.Enabled = hasRow;
				toolbarsManager.Tools["SaveAs"].SharedProps.Enabled = hasRow;

				// hasRow is reused to mean a top-level title selection. Copy needs only that,
				// while Delete and Merge also need ReadWrite; for example an owner with an editor
				// row selected gets all three disabled.
				hasRow = mainGrid.Selected.Rows.Count != 0 && mainGrid.Selected.Rows[0].Band.Index == 0;
				toolbarsManager.Tools["Copy"].SharedProps.Enabled = hasRow;
				toolbarsManager.Tools["Delete"].SharedProps.Enabled = isOwner && hasRow;
				toolbarsManager.Tools["Merge"].SharedProps.Enabled = isOwner && hasRow;
				// Paste depends on the clipboard holding series titles, not on the grid selection.
				toolbarsManager.Tools["Paste"].SharedProps.Enabled = isOwner && CitaviClipboard.ContainsEntityCollection<SeriesTitle>();
				toolbarsManager.Tools["CollapseAll"].SharedProps.Enabled = mainGrid.Rows.Count > 0;
				toolbarsManager.Tools["ExpandAll"].SharedProps.Enabled = mainGrid.Rows.Count > 0;
			}
			catch(Exception ex)
			{
				// A failure is sent to telemetry and the base refresh still runs.
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}

			base.UpdateToolbars();
		}

		/// <summary>
		/// async void: code after the import await resumes later on the UI thread, and its
		/// exceptions still reach the surrounding catch.
		/// </summary>
		protected override async void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch(key)
				{
					#region ApplyRelatedReferencesAsSelection

					case "ApplyRelatedReferencesAsSelection":
						{
							// Gathers the references of every selected title; Distinct keeps a
							// reference shared by two titles only once in the filter.
							var references = GetSelectedSeriesTitles()
							  .SelectMany(seriesTitle => seriesTitle.References, (seriesTitle, reference) => reference)
							  .Distinct();

							var mainForm = ProjectShell.PrimaryMainForm;
							// The main form is switched to the reference editor and its filters
							// are replaced, not extended, by this single filter.
							mainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
							var referenceFilter = new ReferenceFilter(references, Tools.ListOfSeriesTitles, false);
							mainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new[] { referenceFilter });

							// Bring the main form to the foreground
							Program.ActivateForm(mainForm);
							break;
						}
					#endregion
					#region Close
					case "Close":
						Close();
						break;
					#endregion

					#region CollapseAll
					case "CollapseAll":
						mainGrid.Rows.CollapseAll(true);
						break;
					#endregion

					#region Copy
					case "Copy":
						Copy();
						break;
					#endregion

					#region CopyWithOptions
					case "CopyWithOptions":
						using(var dialog = new SeriesTitleListOutputOptionsDialog(this, OutputOption.Clipboard))
							dialog.ShowDialog(this);
						break;
					#endregion

					#region Cut
					case "Cut":
						// Copy runs first, so the clipboard holds the titles whatever Delete then
						// does after its own confirmation and in-use check.
						Copy();
						Delete();
						break;
					#endregion

					#region Delete
					case "Delete":
						Delete();
						break;
					#endregion

					#region EditItem
					case "EditItem":
						// Returning here and in the branches below skips base.PerformCommand,
						// unlike the break at the end of the case.
						if(mainGrid.ActiveRow == null)
							return;

						// Additional-information rows belong to their parent title, so both they
						// and top-level rows open the series-title form.
						if(mainGrid.ActiveRow.Band.Index == 0 || mainGrid.ActiveRow.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal))
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								// For an additional-information row the title is read from
								// ParentRow; for a top-level row, from the row itself.
								var seriesTitle = mainGrid.ActiveRow.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal) ? mainGrid.ActiveRow.ParentRow.GetSourceItem<SeriesTitle, SeriesTitleListDisplayItem>() : mainGrid.ActiveRow.GetSourceItem<SeriesTitle, SeriesTitleListDisplayItem>();
								if(seriesTitle == null)
									return;

								ProjectShell.ShowSeriesTitleForm(seriesTitle);
								return;
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						else if(mainGrid.ActiveRow.Band.Key.Equals("Editors", StringComparison.Ordinal))
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								// Editor rows open the person form for that editor.
								var editor = mainGrid.ActiveRow.GetSourceItem<Person, SeriesTitleListEditorDisplayItem>();
								if(editor == null)
									return;

								ProjectShell.ShowPersonForm(editor);
								return;
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						else if(mainGrid.ActiveRow.Band.Key.Equals("References", StringComparison.Ordinal))
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								// Reference rows make the reference active in the main form and
								// bring that form forward.
								var reference = mainGrid.ActiveRow.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>();
								if(reference == null)
									return;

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
					#endregion

					#region ExpandAll
					case "ExpandAll":
						mainGrid.Rows.ExpandAll(true);
						break;
					#endregion

					#region Go To
					case "GoTo":
						goToEditor.Focus();
						break;
					#endregion

					#region ImportFromGarvetroProject
					case "ImportFromGarvetroProject":
						// While the import is awaited the form keeps processing messages; the case
						// finishes when the import completes.
						await ProjectShell.ImportSeriesTitles(this);
						break;
					#endregion

					#region Merge
					case "Merge":
						SeriesTitle source = null;
						SeriesTitle target = null;
						var selectedItems = GetSelectedSeriesTitles();

						// With more than two titles selected the user is pointed to drag and drop,
						// and nothing else happens.
						if(selectedItems.Count > 2)
						{
							MessageBox.Show(this, Strings.MergeMultipleItemsWithDragAndDrop, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}

						using(var dialog = new MergeItemsDialog(this))
						{
							// Prefills the dialog: no selection leaves both empty, one title
							// becomes the source, two give source then target.
							var selectedSource = !selectedItems.Any() ? null : selectedItems[0];
							var selectedTarget = selectedItems.Count < 2 ? null : selectedItems[1];

							dialog.MergeSeriesTitles(selectedSource, selectedTarget);

							// Only OK reads the dialog's choice; Cancel leaves source and target
							// null, so nothing is merged.
							if(dialog.ShowDialog(this) == DialogResult.OK)
							{
								source = dialog.Source as SeriesTitle;
								target = dialog.Target as SeriesTitle;
							}
						}

						if(source != null && target != null)
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								// After merging, the surviving target row is activated and
								// selected.
								target.Merge(source);
								mainGrid.ActivateAndSelectRowWithListObject<SeriesTitle, SeriesTitleListDisplayItem>(target);
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						break;
					#endregion

					#region New
					case "New":
						// Passing null opens the series-title form for a new title.
						ProjectShell.ShowSeriesTitleForm(null);
						break;
					#endregion

					#region Paste
					case "Paste":
						try
						{
							Cursor = Cursors.WaitCursor;
							// Any failure while reading or adding is logged at error level and
							// shown to the user; the cursor is restored either way.
							var data = CitaviClipboard.GetEntityCollection<SeriesTitle>();
							Project.SeriesTitles.AddRange(data.EntityCollection.ToList());
						}
						catch(Exception ex)
						{
							Telemetry.TrackException(ex, SeverityLevel.Error);
							MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						finally
						{
							Cursor = Cursors.Default;
						}

						break;
					#endregion

					#region Print
					case "Print":
						using(var dialog = new SeriesTitleListOutputOptionsDialog(this, OutputOption.Printer))
						{
							dialog.ShowDialog(this);
						}

						break;
					#endregion

					#region SaveAs
					case "SaveAs":
						using(var dialog = new SeriesTitleListOutputOptionsDialog(this, OutputOption.File))
						{
							dialog.ShowDialog(this);
						}

						break;
					#endregion

					#region SelectAll
					case "SelectAll":
						// Clearing with grid events disabled keeps the clear from raising
						// selection events; the previous state is restored even if clearing
						// throws.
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
						// The active row is moved to a top-level row: the first row when none is
						// active, or the parent when a child-band row is active.
						if(mainGrid.ActiveRow == null)
						{
							if(mainGrid.Rows.Any())
								mainGrid.ActiveRow = mainGrid.Rows[0];
						}
						else if(mainGrid.ActiveRow.Band.Index != 0)
						{
							mainGrid.ActiveRow = mainGrid.ActiveRow.ParentRow;
						}

						break;
					#endregion

					#region SelectUnused
					case "SelectUnused":
						// The previous cursor is restored afterwards instead of the default one.
						var oldCursor = Cursor;

						try
						{
							Cursor = Cursors.WaitCursor;
							// A title counts as unused when it has no references.
							var seriesTitles = Project.SeriesTitles.Where(seriesTitle => seriesTitle.References.Any() == false).ToList();

							if(seriesTitles.Any())
							{
								var mainGridIsUpdating = mainGrid.IsUpdating;
								var rows = new List<UltraGridRow>();

								try
								{
									if(mainGridIsUpdating == false)
										mainGrid.BeginUpdate();

									foreach(var seriesTitle in seriesTitles)
									{
										// Rows are found through the title's index in
										// Project.SeriesTitles; titles with no index or no row are
										// skipped, so the count reported later can be smaller than
										// the number of unused titles.
										var index = Project.SeriesTitles.IndexOf(seriesTitle);
										if(index == -1)
											continue;

										var row = mainGrid.Rows.GetRowWithListIndex(index);
										if(row != null)
											rows.Add(row);
									}

									// Any earlier selection is replaced, not extended, by the
									// unused rows.
									mainGrid.Selected.Rows.Clear();
									mainGrid.Selected.Rows.AddRange(rows.ToArray(), true, true);
								}
								finally
								{
									if(mainGridIsUpdating == false)
										mainGrid.EndUpdate();
								}

								// The first selected row becomes active so keyboard commands act
								// on the new selection.
								if(mainGrid.Selected.Rows.Count != 0)
									mainGrid.ActiveRow = mainGrid.Selected.Rows[0];

								var message = Strings.UnusedRecordsFoundAndSelected_Smart.FormatSmart(rows.Count());
								MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							else
							{
								MessageBox.Show(this, Strings.NoUnusedRecordsFound, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
						finally
						{
							Cursor = oldCursor;
						}

						break;
					#endregion

					#region WindowList
					case "WindowList":
						ProjectShell.ActivateWindowListForm(this, listToolItem);
						break;
					#endregion

					#region Other
					// Search needs no local action and falls through to the base call.
					case "Search": break;

					default:
						// Unknown keys are reported without an exception object, and the base
						// still runs afterwards.
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;

						#endregion
				}

				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch(Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}

		#endregion

		#region Event Handlers

		#region goToEditor

		private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			// Only an OK close of a GoToDropDownForm with a chosen title moves the selection;
			// focus returns to the grid in every case.
			if(e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				var goToDropDownForm = e.DropDownCustomForm as GoToDropDownForm;
				if(goToDropDownForm == null)
					return;

				var seriesTitle = goToDropDownForm.SelectedSeriesTitle;
				if(seriesTitle == null)
					return;

				try
				{
					Cursor = Cursors.WaitCursor;
					mainGrid.ActivateAndSelectRowWithListObject<SeriesTitle, SeriesTitleListDisplayItem>(seriesTitle);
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
			// A new drop-down form, limited to series titles, is created each time the drop-down
			// opens.
			var goToDropDownForm = new GoToDropDownForm(this);
			goToDropDownForm.GoToType = GoToType.SeriesTitle;
			e.DropDownCustomForm = goToDropDownForm;
		}

		private void goToEditor_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape is handled only when the box is empty, moving focus back to the grid; with
			// text present the key is left to the editor.
			if(String.IsNullOrEmpty(goToEditor.Text) == false)
				return;

			switch(e.KeyCode)
			{
				case Keys.Escape:
					e.Handled = true;
					mainGrid.Focus();
					break;
			}
		}

		private void goToEditor_UserInputChanged(object sender, EventArgs e)
		{
			// Emptying the text closes the drop-down; typed text opens it only when
			// ShouldDropDownAsFilterEditor allows.
			if(String.IsNullOrEmpty(goToEditor.Text))
			{
				goToEditor.DroppedDown = false;
			}
			else if(goToEditor.ShouldDropDownAsFilterEditor)
			{
				goToEditor.DroppedDown = true;
			}
		}

		#endregion

		#region mainGrid

		private void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			// Follows the same band rules as the EditItem command: title and
			// additional-information rows open the title, editor rows the person, reference rows
			// the main form.
			if(e.Row.Band.Index == 0 || e.Row.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal))
			{
				try
				{
					Cursor = Cursors.WaitCursor;
					var seriesTitle = e.Row.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal) ? e.Row.ParentRow.GetSourceItem<SeriesTitle, SeriesTitleListDisplayItem>() : e.Row.GetSourceItem<SeriesTitle, SeriesTitleListDisplayItem>();
					if(seriesTitle == null)
						return;

					ProjectShell.ShowSeriesTitleForm(seriesTitle);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
			else if(e.Row.Band.Key.Equals("Editors", StringComparison.Ordinal))
			{
				try
				{
					Cursor = Cursors.WaitCursor;
					var editor = e.Row.GetSourceItem<Person, SeriesTitleListEditorDisplayItem>();
					if(editor == null)
						return;

					ProjectShell.ShowPersonForm(editor);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
			else if(e.Row.Band.Key.Equals("References", StringComparison.Ordinal))
			{
				try
				{
					Cursor = Cursors.WaitCursor;
					var reference = e.Row.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>();
					if(reference == null)
						return;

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
				// Each failed check jumps to DoNotDrop: the data format, ReadWrite permission,
				// same project, a non-empty title list and a row under the pointer.
				if(e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)) == false)
					goto DoNotDrop;

				if(Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
					goto DoNotDrop;

				var cedd = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
				if(cedd.GetProject() != Project)
					goto DoNotDrop;

				var sourceItems = cedd.GetSeriesTitles()?.ToList();
				if((sourceItems == null) || (sourceItems.Any() == false)) goto DoNotDrop;

				var dropPoint = mainGrid.PointToClient(new Point(e.X, e.Y));
				var dropRow = mainGrid.GetRowFromPoint(dropPoint);
				if(dropRow == null)
					goto DoNotDrop;

				// Dropping on a child row merges into the title that owns it.
				if(dropRow.Band.Index > 0)
					dropRow = dropRow.ParentRow;

				var target = dropRow.GetSourceItem<SeriesTitle, SeriesTitleListDisplayItem>();
				// Dropping onto one of the dragged titles is refused, so a title is never merged
				// into itself.
				if(sourceItems.Contains(target))
					goto DoNotDrop;

				// On Windows major version 6 and later the shell drop helper is informed before
				// the confirmation dialog appears.
				if(Environment.OSVersion.Version.Major >= 6)
					DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

				// The warning appears only while the setting is on; ticking the checkbox and
				// pressing OK turns it off, while Cancel aborts the drop and leaves the setting
				// unchanged.
				if(Program.Settings.Warnings.MergeSeriesTitlesDragDrop)
				{
					using(var dialog = new CitaviMessageBox(this))
					{
						dialog.Icon = MessageBoxIcon.Warning;

						// One dragged title is named in the message; for example three dragged
						// titles use the multi-title text with the count 3.
						if(sourceItems.Count == 1)
						{
							dialog.Description = string.Format(Strings.MergeSeriesTitles_DragDropMessage, target, sourceItems.First());
						}
						else
						{
							dialog.Description = string.Format(Strings.MergeSeriesTitles_DragDropMessage_Multi, target, sourceItems.Count);
						}
						dialog.DontShowAgainCheckBox.Visible = true;
						if(dialog.ShowDialog(this) != DialogResult.OK) goto DoNotDrop;
						Program.Settings.Warnings.MergeSeriesTitlesDragDrop = !dialog.DontShowAgainCheckBox.Checked;
					}
				}

				// All dragged titles are merged into the target in one call.
				target.Merge(sourceItems);
				return;

			DoNotDrop:
				e.Effect = DragDropEffects.None;
				if(Environment.OSVersion.Version.Major >= 6)
					DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);
			}
			finally
			{
				// The highlight is cleared on every exit: a merge, a refused drop or an exception.
				if(_dragOverRow != null)
				{
					_dragOverRow.Appearance.Reset();
					_dragOverRow = null;
				}
			}
		}

		private void mainGrid_DragEnter(object sender, DragEventArgs e)
		{
			// Non-owners are not announced to the shell helper; DragOver separately refuses the
			// drop.
			if(Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
				return;

			if(Environment.OSVersion.Version.Major >= 6)
				DropTargetHelper.DragEnter(mainGrid, e.Data, new Point(e.X, e.Y), e.Effect);
		}

		private void mainGrid_DragLeave(object sender, EventArgs e)
		{
			if(_dragOverRow != null)
			{
				_dragOverRow.Appearance.Reset();
				_dragOverRow = null;
			}

			if(Environment.OSVersion.Version.Major >= 6)
				DropTargetHelper.DragLeave(mainGrid);
		}

		private void mainGrid_DragOver(object sender, DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)) == false)
				goto DoNotDrop;

			if(Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
				goto DoNotDrop;

			var cedd = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
			if(cedd.GetProject() != Project)
				goto DoNotDrop;

			var sourceItems = cedd.GetSeriesTitles();
			if((sourceItems == null) || (sourceItems.Any() == false))
				goto DoNotDrop;

			var dropPoint = mainGrid.PointToClient(new Point(e.X, e.Y));
			// Within 20 pixels of the top or bottom edge the grid scrolls one line per DragOver
			// event. Example: height 423 and pointer Y 410 exceeds 403, so it scrolls down.
			if(dropPoint.Y < 20)
				mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
			else if(dropPoint.Y > mainGrid.Height - 20)
				mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);

			var dropRow = mainGrid.GetRowFromPoint(dropPoint);
			// As in DragDrop, a child row stands for its parent title.
			if((dropRow != null) && (dropRow.Band.Index > 0))
				dropRow = dropRow.ParentRow;

			var dragOverRowChanged = false;
			// The highlight is repainted only when the row under the pointer changes, not on every
			// DragOver event.
			if(dropRow != _dragOverRow)
			{
				dragOverRowChanged = true;

				// Reset the old drag-over row color.
				if(_dragOverRow != null)
					_dragOverRow.Appearance.Reset();

				if(dropRow != null)
				{
					// Save the new drag-over row.
					_dragOverRow = dropRow;

					// Highlight the current drag-over row.
					_dragOverRow.Appearance.BackColor = KnownColors.MarkupDuplicates;
				}
			}

			if(dropRow == null)
				goto DoNotDrop;

			var target = dropRow.GetSourceItem<SeriesTitle, SeriesTitleListDisplayItem>();
			if(sourceItems.Contains(target))
				goto DoNotDrop;

			e.Effect = DragDropEffects.Move;
			if(Environment.OSVersion.Version.Major >= 6)
			{
				// Set the drop message.
				if(dragOverRowChanged)
					e.Data.SetDropDescription((DropImageType)e.Effect, Strings.MergeAs + " %1", target.FullName.Truncate(40, true));

				// Inform the shell to adjust the cursor.
				DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
			}

			return;

		DoNotDrop:
			e.Effect = DragDropEffects.None;
			if(Environment.OSVersion.Version.Major >= 6)
			{
				// A null description clears the text shown next to the drag image.
				e.Data.SetDropDescription((DropImageType)e.Effect, null, null);
				DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
			}
		}

		void mainGrid_KeyPress(object sender, KeyPressEventArgs e)
		{
			// When pressing the escape key, close the Form.
			if(e.KeyChar == (char)Keys.Escape)
				Close();
		}

		private void mainGrid_SelectionDrag(object sender, CancelEventArgs e)
		{
			// Drags of more than 20 rows, or starting in a child band, are cancelled before any
			// drag data is built.
			if(mainGrid.Selected.Rows.Count > 20 || mainGrid.Selected.Rows[0].Band.Index != 0)
			{
				e.Cancel = true;
			}
			else
			{
				var sourceList = mainGrid.Selected.Rows.GetSourceItems<SeriesTitle, SeriesTitleListDisplayItem>();
				var ddHelper = new CitaviEntityDragDropHelper(sourceList);

				if(Environment.OSVersion.Version.Major >= 6)
				{
					var padding = Control2.ScaleX(3);

					var image = Properties.Resources.SeriesTitle;

					// The drag image shows the title icon and the first title's name. Example:
					// icon width 16, padding 3, text width 400 gives min(300, 422) = 300, and the
					// text is ellipsized.
					var textSize = TextRenderer.MeasureText(sourceList.First().FullName, Font);

					var canvasSize = new Size(
						Math.Min(300, image.Width + padding * 2 + textSize.Width),
						Math.Max(image.Height, textSize.Height) + padding * 2
					);

					using(var canvas = new Bitmap(canvasSize.Width, canvasSize.Height))
					{
						using(var graphics = Graphics.FromImage(canvas))
						{
							graphics.Clear(ColorScheme.Middle);
							graphics.DrawImage(image, new Point(padding, (canvasSize.Height - image.Height) / 2));

							var textLeft = image.Width + padding * 2;
							var textBounds = new Rectangle(textLeft, 0, canvasSize.Width - textLeft, canvasSize.Height);

							TextRenderer.DrawText(graphics, sourceList.First().FullName, Font, textBounds, Color.Black, ColorScheme.Middle, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
						}

						// The hotspot lies right of centre and below the image, so the image is
						// drawn above the pointer.
						var cursorHotspot = new Point(canvas.Width - Control2.ScaleX(50), canvas.Height * 2);
						DragSourceHelper.DoDragDrop(mainGrid, canvas, cursorHotspot, DragDropEffects.Move, new KeyValuePair<string, object>(typeof(CitaviEntityDragDropHelper).FullName, ddHelper));
					}
				}
				else
				{
					// Older Windows versions fall back to the plain WinForms drag with the helper
					// object as data.
					mainGrid.DoDragDrop(ddHelper, DragDropEffects.Move);
				}
			}
		}

		void mainGrid_TypeAheadBufferChanged(TypeAheadBufferChangedEventArgs e)
		{
			var typeAheadBuffer = e.TypeAheadBuffer;

			// While the grid collects type-ahead text, goToEditor mirrors it and is disabled; an
			// empty buffer resets and re-enables it.
			if(string.IsNullOrEmpty(typeAheadBuffer))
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

		#endregion

		#endregion

		protected override AddOnHostingForm AddOnHostingForm
		{
			// Identifies this form to add-ons, which are notified at the end of OnLoad.
			get { return AddOnHostingForm.SeriesTitleList; }
		}

		public SeriesTitleListCommandbar GetCommandbar(SeriesTitleListCommandbarId id)
		{
			// Menu maps to the "Menu" toolbar and Toolbar to "Standard"; any other id returns
			// null.
			switch(id)
			{
				case SeriesTitleListCommandbarId.Menu:
					return new SeriesTitleListCommandbar(toolbarsManager.Toolbars["Menu"]);
				case SeriesTitleListCommandbarId.Toolbar:
					return new SeriesTitleListCommandbar(toolbarsManager.Toolbars["Standard"]);
			}
			return null;
		}

		/// <summary>
		/// Hidden from IntelliSense; exposes the same toolbarsManager that LocalizeToolbars uses.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ZenlaNia.Controls.ToolbarsManager MainToolbarsManager => toolbarsManager;
	}
}
