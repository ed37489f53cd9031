/*
 * Shows the project's libraries in a grouped grid, where each library row can expand into its
 * additional information and its locations, and carries out the toolbar and menu commands for
 * them. OnLoad sets tool visibility from the project's permission, binds a
 * LibraryListDisplayCollection over Project.Libraries and selects a first row. From then on
 * PerformCommand dispatches command keys, and UpdateToolbars enables tools from the current
 * selection. Most commands read the selection through GetSelectedLibraries, which only returns
 * libraries when the first selected row is in the top band. Dragging libraries onto another
 * library merges them into it, with _dragOverRow tracking the highlighted drop target across the
 * drag events. OnClosing detaches the type-ahead handler and the data source.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Contains a list of <see cref="Library"/> objects of the <see cref="Project.Libraries"/> collection.
	/// </summary>
	public partial class LibraryList : ProjectShellForm
	{
		#region Variables

		/// <summary>
		/// Library to select once the grid is bound; it is read only in OnLoad, because the grid
		/// has no rows before that.
		/// </summary>
		private Library _initiallyActiveListItem;
		/// <summary>
		/// Top-band row currently painted as the drop target, so its appearance can be reset when
		/// the pointer moves on, leaves or drops.
		/// </summary>
		Infragistics.Win.UltraWinGrid.UltraGridRow _dragOverRow;
		#endregion
		#region Constructors

		/// <summary>
		/// Opens the list without a preselected library, so OnLoad falls back to selecting the
		/// first row.
		/// </summary>
		public LibraryList(ProjectShell projectShell)
			: this(projectShell, null)
		{
		}

		public LibraryList(ProjectShell projectShell, Library activeListItem)
			: base(projectShell)
		{
			//
			// Required for Windows Form Designer support.
			//
			this.InitializeComponent();
			// The library is only stored here; selecting it has to wait until OnLoad has bound the
			// grid's data source.
			this._initiallyActiveListItem = activeListItem;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Activates and selects a <see cref="Library"/> list object within the libraries grid.
		/// </summary>
		public void ActivateAndSelect(Library activeListItem)
		{
			// Selection failures are sent to telemetry and swallowed, so a library missing from
			// the grid does not break the caller.
			try
			{
				// Null is ignored, leaving the current selection unchanged.
				if (activeListItem == null)
					return;
				this.mainGrid.ActivateAndSelectRowWithListObject<Library, LibraryListDisplayItem>(activeListItem);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			// The grid is recolored before the base form so both change together.
			this.mainGrid.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		/// <summary>
		/// Copies the selected library into the clipboard.
		/// </summary>
		private void Copy()
		{
			// An empty selection makes Copy a no-op, which also covers a selection of location or
			// information rows.
			List<Library> selectedItems = this.GetSelectedLibraries();
			if (!selectedItems.Any())
				return;
			var composer = new LibraryCollectionComposer(Program.Engine, selectedItems);
			// The composer gets a clone of the configured library composition rather than the
			// settings object itself.
			composer.LibraryComposition = Program.Settings.Output.LibraryComposition.Clone();

			// OutputHelper is disposed right after the clipboard output.
			using (OutputHelper outputHelper = new OutputHelper(this, composer))
			{
				outputHelper.OutputToClipboard();
			}
		}



		private void Delete()
		{
			// Asks for confirmation and then removes every selected library from the project in
			// one RemoveRange call.
			List<Library> selectedItems = this.GetSelectedLibraries();
			if (!selectedItems.Any())
				return;

			// Total count of locations across the selection, used to pick the warning text; for
			// example, two libraries with 3 and 0 locations give 3, so the message with assigned
			// references is formatted with (2, 3).
			int numberOfAssignedReferences = 0;
			if (selectedItems.Count() == 1)
			{
				numberOfAssignedReferences = selectedItems[0].Locations.Count;
			}
			else
			{
				selectedItems.ForEach(library => numberOfAssignedReferences += library.Locations.Count());
			}

			string message;
			if (numberOfAssignedReferences == 0)
			{
				// We no assigned references, let's offer a simple text.
				message = Strings.DeleteLibraries_Smart.FormatSmart(selectedItems.Count());
			}
			else
			{
				// We have found assigned references. Give the user more information to work with.
				message = Strings.DeleteLibrariesWithAssignedReferences_Smart.FormatSmart(selectedItems.Count(), numberOfAssignedReferences);
			}
			// Button2 (Cancel) is the default, so pressing Enter does not delete; any result other
			// than OK aborts.
			if (MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel,
									MessageBoxIcon.None, MessageBoxDefaultButton.Button2) != DialogResult.OK)
				return;

			// BeginUpdate and EndUpdate are only paired here when the grid was not already
			// updating, so an outer update started elsewhere is not ended early.
			bool wasUpdating = this.mainGrid.IsUpdating;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				if (!wasUpdating)
					this.mainGrid.BeginUpdate();

				this.Project.Libraries.RemoveRange(selectedItems);
			}
			finally
			{
				if (!wasUpdating)
					this.mainGrid.EndUpdate();
				// The finally block restores the cursor and ends the update even when RemoveRange
				// throws.
				this.Cursor = Cursors.Default;
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components holds the binding source and the toolbars manager created by
				// InitializeComponent.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns all selected <see cref="Library"/> objects in the main grid.
		/// </summary>
		public List<Library> GetSelectedLibraries()
		{
			// Only the first selected row's band is checked; rows from child bands yield an empty
			// list rather than null, so callers can test with Any().
			if (this.mainGrid.Selected.Rows.Count == 0 || this.mainGrid.Selected.Rows[0].Band.Index != 0)
				return new List<Library>();

			// Maps each selected display row back to the Library it wraps.
			return this.mainGrid.Selected.Rows.GetSourceItems<Library, LibraryListDisplayItem>();
		}

		/// <summary>
		/// Returns all selected <see cref="Reference"/> objects in the main grid.
		/// </summary>
		public List<Reference> GetSelectedReferences()
		{
			// Same pattern as GetSelectedLibraries, but gated on a band keyed "References" and
			// mapped through KeyedEntityListReferenceDisplayItem.
			if (this.mainGrid.Selected.Rows.Count == 0 || !this.mainGrid.Selected.Rows[0].Band.Key.Equals("References", StringComparison.Ordinal))
				return new List<Reference>();

			return this.mainGrid.Selected.Rows.GetSourceItems<Reference, KeyedEntityListReferenceDisplayItem>();
		}

		public override void Localize()
		{
			// The Locations child band shows a header, so its caption is set from the localized
			// entity name.
			this.mainGrid.DisplayLayout.Bands[nameof(LibraryListDisplayItem.Locations)].Header.Caption = Resources.Entities.Library_Locations;
			this.goToEditor.DefaultText = Strings.GoTo;
			base.Localize();
		}

		protected override void LocalizeToolbars()
		{
			// The base call runs first so the Merge caption set next replaces whatever it
			// assigned.
			base.LocalizeToolbars();
			// Only the Merge instance on the Standard toolbar gets its own caption; the shared
			// caption used by the menus stays as it is.
			this.toolbarsManager.Toolbars["Standard"].Tools["Merge"].InstanceProps.Caption = Tools.Merge_ToolbarInstance;
			MainToolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Caption = Tools.ImportFromCitaviProject;
		}



		/// <summary>
		/// Subscribes or unsubscribes the type-ahead handler; OnLoad starts it and OnClosing stops
		/// it, so the grid does not keep calling into a closed form.
		/// </summary>
		private void ObserveMainGrid(bool start)
		{
			if (start)
				this.mainGrid.TypeAheadBufferChanged += this.mainGrid_TypeAheadBufferChanged;
			else
				this.mainGrid.TypeAheadBufferChanged -= this.mainGrid_TypeAheadBufferChanged;
		}

		protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
			// Delete and EditItem use Del and Enter as shortcuts, so they are cancelled while the
			// go-to box has focus; otherwise typing in it would delete libraries or open an edit
			// form.
			switch (e.Tool.Key)
			{
				case nameof(Commands.Delete):
				case nameof(Commands.EditItem):
					if (this.goToEditor.ContainsFocus)
						e.Cancel = true;
					break;
			}

			base.OnBeforeShortcutKeyProcessed(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			this.ObserveMainGrid(false);

			// This fixes a memory leak. Set the source, so the binding source doesnt
			// hold a reference to the project. A Dispose() would not work here.
			mainGrid.DataSource = null;
			mainGridBindingSource.DataSource = null;

			base.OnClosing(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// True only for read-write access; every other permission value hides the editing
			// tools below.
			bool isPermissionResolved = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			#region Toolbar disabling
			// Batches the tool changes so the toolbars redraw once at EndUpdate.
			this.toolbarsManager.BeginUpdate();
			if (!isPermissionResolved)
			{
				this.toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
				this.toolbarsManager.Tools["Cut"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["Delete"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["Demote"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Enabled = false;
				this.toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["LibrariesMenu"].SharedProps.Enabled = false;
				this.toolbarsManager.Tools["LibrariesMenu"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["Merge"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["New"].SharedProps.Enabled = false;
				this.toolbarsManager.Tools["New"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["Paste"].SharedProps.Visible = false;
				this.toolbarsManager.Tools["Promote"].SharedProps.Visible = false;
			}
			// These shortcuts are assigned in code because Enter and the Ctrl+Shift+Alt arrow
			// combinations are Keys values cast to Shortcut.
			this.toolbarsManager.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
			this.toolbarsManager.Tools["Demote"].SharedProps.Shortcut = Shortcut.AltDownArrow;
			this.toolbarsManager.Tools["Promote"].SharedProps.Shortcut = Shortcut.AltUpArrow;
			this.toolbarsManager.Tools["CollapseAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Left);
			this.toolbarsManager.Tools["ExpandAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Right);
			// Search stays disabled and hidden no matter the permission.
			this.toolbarsManager.Tools["Search"].SharedProps.Enabled = false;
			this.toolbarsManager.Tools["Search"].SharedProps.Visible = false;
			this.toolbarsManager.EndUpdate(false);
			#endregion

			this.verticalLinePanel.BackColor = KnownColors.LightLineGray;
			// Binding happens here, after the form exists, so the display collection is built from
			// the grid and the project's current libraries.
			this.mainGridBindingSource.DataSource = new LibraryListDisplayCollection(this.mainGrid, this.Project.Libraries);
			// Type-ahead matches against the Name column.
			this.mainGrid.ColumnForTypeAhead = this.mainGrid.GetColumnWithKey(nameof(LibraryListDisplayItem.Name));
			// Starts mirroring the type-ahead buffer into the go-to box, only after the data is
			// bound.
			this.ObserveMainGrid(true);

			if (this._initiallyActiveListItem != null)
				this.ActivateAndSelect(this._initiallyActiveListItem);
			else
				this.mainGrid.ActivateAndSelectFirstRow();

			// Add-ons are notified only after the base load has finished, so they see a fully
			// loaded form.
			base.OnLoad(e);

			foreach (CitaviAddOn addOn in AddOns)
				addOn.OnHostingFormLoaded(this);
		}

		/// <summary>
		/// All command keys are dispatched here; cases ending with break fall through to
		/// base.PerformCommand, while the early returns inside cases skip it. Any exception,
		/// including one from an awaited import, is passed to HandlePerformCommandException, since
		/// an async void method cannot throw back to its caller.
		/// </summary>
		protected async override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					#region ApplyRelatedReferencesAsSelection
					case nameof(Commands.ApplyRelatedReferencesAsSelection):
						// Gathers the references of every location of the selected libraries, with
						// Distinct removing references held by several libraries.
						var references = this.GetSelectedLibraries().SelectMany(library => library.Locations.Select(location => location.Reference)).Distinct();
						MainForm mainForm = this.ProjectShell.PrimaryMainForm;
						// The main form is switched to the reference editor before the filter is
						// added, so the filter applies to the workspace that becomes visible.
						mainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
						var listOfLocationsFilter = new ReferenceFilter(references, Tools.ListOfLibraries,false);
						mainForm.ReferenceEditorFilterSet.Filters.Add(listOfLocationsFilter);
						Program.ActivateForm(mainForm);
						break;
					#endregion
					#region Close
					case nameof(Commands.Close):
						Close();
						break;
					#endregion
					#region CollapseAll
					case nameof(Commands.CollapseAll):
						this.mainGrid.Rows.CollapseAll(true);
						break;
					#endregion
					#region Copy
					case nameof(Commands.Copy):
						this.Copy();
						break;
					#endregion
					#region CopyWithOptions
					case nameof(Commands.CopyWithOptions):
						// CopyWithOptions, Print and SaveAs open the same options dialog and
						// differ only in the OutputOption passed.
						using (LibraryListOutputOptionsDialog dialog = new LibraryListOutputOptionsDialog(this, OutputOption.Clipboard))
						{
							dialog.ShowDialog(this);
						}
						break;
					#endregion
					#region Cut
					case nameof(Commands.Cut):
						// Cut copies first, so the clipboard is filled even when the user then
						// declines the delete confirmation.
						this.Copy();
						this.Delete();
						break;
					#endregion
					#region Delete
					case nameof(Commands.Delete):
						this.Delete();
						break;
					#endregion
					#region Demote
					case nameof(Commands.Demote):
						#region Code to run when command is activated...
						// Moves the selected block one place down and reselects it.
						List<Library> selectedDemoteLibraries = this.GetSelectedLibraries();
						if (!selectedDemoteLibraries.Any())
							return;
						// The insert-after library sits one past the highest selected index; for
						// example, with the selection at indices 2–4 the block is placed after
						// Libraries[5]. UpdateToolbars disables Demote when the last visible row
						// is selected.
						var demoteIndex = this.Project.Libraries.GetHighestIndex(selectedDemoteLibraries) + 1;
						Library demoteInsertAfterLibrary = demoteIndex >= 0 ? this.Project.Libraries[demoteIndex] : null;
						this.Project.Libraries.MoveRange(selectedDemoteLibraries, demoteInsertAfterLibrary);

						// Grid events are muted only while the old selection is cleared, and the
						// previous state is restored in finally.
						bool demoteEventsEnabled = this.mainGrid.EventManager.AllEventsEnabled;
						try
						{
							this.mainGrid.EventManager.AllEventsEnabled = false;
							this.mainGrid.Selected.Rows.Clear();
						}
						finally
						{
							this.mainGrid.EventManager.AllEventsEnabled = demoteEventsEnabled;
						}

						// Rows are looked up again after the move, because the grid rebuilds its
						// rows from the reordered collection.
						var demoteRows = selectedDemoteLibraries.ConvertAll(item =>
							this.mainGrid.Rows.GetRowWithListObject<Library, LibraryListDisplayItem>(item));
						this.mainGrid.Selected.Rows.AddRange(demoteRows.ToArray(), true, true);

						// Scroll down so that the user can see what has been demoted.
						this.mainGrid.Selected.Rows[this.mainGrid.Selected.Rows.Count - 1].Activate();
						#endregion
						break;
					#endregion
					#region EditItem
					case nameof(Commands.EditItem):
						// EditItem opens the library form for top-band rows and the location form
						// for rows of the Locations band; rows of other bands do nothing.
						if (this.mainGrid.ActiveRow == null)
							return;
						if (this.mainGrid.ActiveRow.Band.Index == 0) // General information
						{
							try
							{
								this.Cursor = Cursors.WaitCursor;

								// When displaying additional information, the active row has the band key ComboboxAttribute.Value and a parent with the band key AdditionalInformation.
								var library = this.mainGrid.ActiveRow.Band.Key.Equals(nameof(LibraryListDisplayItem.AdditionalInformation), StringComparison.Ordinal) ?
									this.mainGrid.ActiveRow.ParentRow.GetSourceItem<Library, LibraryListDisplayItem>()
									:
									this.mainGrid.ActiveRow.GetSourceItem<Library, LibraryListDisplayItem>();
								// A row without a backing library returns silently; the finally
								// still resets the cursor.
								if (library == null)
									return;

								this.ProjectShell.ShowLibraryForm(library);
								return;
							}
							finally
							{
								this.Cursor = Cursors.Default;
							}
						}
						else if (this.mainGrid.ActiveRow.Band.Key.Equals(nameof(LibraryListDisplayItem.Locations), StringComparison.Ordinal))
						{
							try
							{
								this.Cursor = Cursors.WaitCursor;

								Location location = this.mainGrid.ActiveRow.GetSourceItem<Location, LibraryListLocationDisplayItem>();
								if (location == null)
									return;


								this.ProjectShell.ShowLocationForm(this, location);
								return;
							}
							finally
							{
								this.Cursor = Cursors.Default;
							}
						}
						break;
					#endregion
					#region ExpandAll
					case nameof(Commands.ExpandAll):
						this.mainGrid.Rows.ExpandAll(true);
						break;
					#endregion
					#region GoTo
					// GoTo only moves focus into the toolbar's go-to box; the search itself runs
					// through its dropdown events.
					case nameof(Commands.GoTo):
						this.goToEditor.Focus();
						break;
					#endregion
					#region ImportFromCitaviProject
					case nameof(Commands.ImportFromCitaviProject):
						// Awaiting lets the import run without blocking the UI;
						// base.PerformCommand runs after it completes.
						await this.ProjectShell.ImportLibraries(this);
						break;
					#endregion
					#region Merge
					case nameof(Commands.Merge):
						Library source = null;
						Library target = null;
						var selectedItems = this.GetSelectedLibraries();
						// Up to two selected libraries prefill the merge dialog; more than two
						// only shows a hint and stops.
						if (selectedItems.Count > 2)
						{ // We don't want the user to manage several merges at the same time.
							MessageBox.Show(this, Strings.MergeMultipleItemsWithDragAndDrop, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return;
						}
						using (MergeItemsDialog dialog = new MergeItemsDialog(this))
						{
							// With nothing selected, both dialog slots start empty and the user
							// picks them in the dialog.
							var firstSelectedItem = !selectedItems.Any() ? null : selectedItems[0];
							var secondSelectedItem = selectedItems.Count < 2 ? null : selectedItems[1];
							dialog.MergeLibraries(firstSelectedItem, secondSelectedItem);
							if (dialog.ShowDialog(this) == DialogResult.OK)
							{
								// Get the source item which is merged into the target item.
								source = (Library)dialog.Source;
								// Get the target item which represents a result of merging the source into the target.
								target = (Library)dialog.Target;
							}
						}
						// A merge happens only when the dialog returned OK and supplied both a
						// source and a target.
						if (source != null && target != null)
						{
							try
							{
								this.Cursor = Cursors.WaitCursor;

								// The source is merged into the target, and the target row is
								// selected afterwards.
								target.Merge(source);
								// Select the newly merged library.
								this.mainGrid.ActivateAndSelectRowWithListObject<Library, LibraryListDisplayItem>(target);
							}
							finally
							{
								this.Cursor = Cursors.Default;
							}
						}
						break;
					#endregion
					#region New
					case nameof(Commands.New):
						// Passing null opens the library form for a new library.
						this.ProjectShell.ShowLibraryForm(null);
						break;
					#endregion
					#region Paste
					case nameof(Commands.Paste):
						try
						{
							// Clipboard paste operations can last a while, depending on how big the clipboard content is.
							this.Cursor = Cursors.WaitCursor;

							// Libraries in the clipboard are appended to the project's collection.
							var data = CitaviClipboard.GetEntityCollection<Library>();
							this.Project.Libraries.AddRange(data.EntityCollection.ToList());
						}
						catch (Exception ex)
						{
							// Paste errors are handled within this case and reported to the user,
							// so they do not reach the outer command exception handler.
							Telemetry.TrackException(ex, SeverityLevel.Error);
							MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						finally
						{
							this.Cursor = Cursors.Default;
						}
						break;
					#endregion
					#region Print
					case nameof(Commands.Print):
						using (LibraryListOutputOptionsDialog dialog = new LibraryListOutputOptionsDialog(this, OutputOption.Printer))
						{
							dialog.ShowDialog(this);
						}
						break;
					#endregion
					#region Promote
					case nameof(Commands.Promote):
						#region Code to run when command is activated...
						List<Library> selectedPromoteLibraries = this.GetSelectedLibraries();
						if (!selectedPromoteLibraries.Any())
							return;
						// The insert-after library sits two below the lowest selected index; for
						// example, with the lowest selected at index 3 the block goes after
						// Libraries[1] and so starts at index 2. When the lowest index is 0 or 1,
						// the index is negative and null is passed.
						var promoteIndex = this.Project.Libraries.GetLowestIndex(selectedPromoteLibraries) - 2;
						Library promoteInsertAfterLibrary = promoteIndex >= 0 ? this.Project.Libraries[promoteIndex] : null;
						this.Project.Libraries.MoveRange(selectedPromoteLibraries, promoteInsertAfterLibrary);

						bool promoteEventsEnabled = this.mainGrid.EventManager.AllEventsEnabled;
						try
						{
							this.mainGrid.EventManager.AllEventsEnabled = false;
							this.mainGrid.Selected.Rows.Clear();
						}
						finally
						{
							this.mainGrid.EventManager.AllEventsEnabled = promoteEventsEnabled;
						}

						var promoteDemoteRows = selectedPromoteLibraries.ConvertAll(item =>
							this.mainGrid.Rows.GetRowWithListObject<Library, LibraryListDisplayItem>(item));
						this.mainGrid.Selected.Rows.AddRange(promoteDemoteRows.ToArray(), true, true);
						// Activating the first selected row scrolls to the top of the promoted
						// block.
						this.mainGrid.Selected.Rows[0].Activate();
						#endregion
						break;
					#endregion
					#region SaveAs
					case nameof(Commands.SaveAs):
						using (LibraryListOutputOptionsDialog dialog = new LibraryListOutputOptionsDialog(this, OutputOption.File))
						{
							dialog.ShowDialog(this);
						}
						break;
					#endregion
					#region SelectAll
					case nameof(Commands.SelectAll):
						// The old selection is cleared with grid events muted, then every row is
						// added so that one selection change is reported.
						bool selectAllEventsEnabled = this.mainGrid.EventManager.AllEventsEnabled;
						try
						{
							this.mainGrid.EventManager.AllEventsEnabled = false;
							this.mainGrid.Selected.Rows.Clear();
						}
						finally
						{
							this.mainGrid.EventManager.AllEventsEnabled = selectAllEventsEnabled;
						}

						// Rows.All holds rows of every band, so the library rows and their
						// expanded child rows are selected together.
						this.mainGrid.Selected.Rows.AddRange((UltraGridRow[])this.mainGrid.DisplayLayout.Rows.All);
						// The active row is set to a top-band row: the first row when none is
						// active, or the parent of an active child row.
						if (this.mainGrid.ActiveRow == null)
						{
							if (this.mainGrid.Rows.Any())
								this.mainGrid.ActiveRow = this.mainGrid.Rows[0];
						}
						else if (this.mainGrid.ActiveRow.Band.Index != 0)
						{
							this.mainGrid.ActiveRow = this.mainGrid.ActiveRow.ParentRow;
						}
						break;
					#endregion
					#region SelectUnused
					case nameof(Commands.SelectUnused):
						// The prior cursor is kept and restored, rather than forcing the default
						// cursor.
						var knownCursor = this.Cursor;
						try
						{
							this.Cursor = Cursors.WaitCursor;

							// A library is unused when it has no locations.
							List<Library> unusedLibraries = this.Project.Libraries.Where(library => !library.Locations.Any()).ToList();
							if (unusedLibraries.Any())
							{
								bool wasUpdating = this.mainGrid.IsUpdating;
								List<UltraGridRow> rows = new List<UltraGridRow>();

								try
								{
									if (!wasUpdating)
										this.mainGrid.BeginUpdate();

									foreach (Library unusedLibrary in unusedLibraries)
									{
										// Each library's position in the project collection is
										// mapped to the grid row with the same list index;
										// libraries no longer in the collection are skipped.
										int index = this.Project.Libraries.IndexOf(unusedLibrary);
										if (index == -1)
											continue;

										UltraGridRow row = this.mainGrid.Rows.GetRowWithListIndex(index);
										if (row != null)
											rows.Add(row);
									}
									this.mainGrid.Selected.Rows.Clear(); // Also might call onSelectionChanged, so it has to be inside BeginUpdate.
									this.mainGrid.Selected.Rows.AddRange(rows.ToArray(), true, true);
								}
								finally
								{
									if (!wasUpdating)
										this.mainGrid.EndUpdate();
								}

								// The first selected unused row becomes active, so the grid
								// scrolls to it before the message box appears.
								if (this.mainGrid.Selected.Rows.Count != 0)
									this.mainGrid.ActiveRow = this.mainGrid.Selected.Rows[0];

								// The count shown is the number of rows found, which can be lower
								// than the number of unused libraries when rows are missing.
								string message = Strings.UnusedRecordsFoundAndSelected_Smart.FormatSmart(rows.Count());

								MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
							else
							{
								MessageBox.Show(this, Strings.NoUnusedRecordsFound, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
						}
						finally
						{
							this.Cursor = knownCursor;
						}
						break;
					#endregion
					#region WindowList
					case nameof(Commands.WindowList):
						ProjectShell.ActivateWindowListForm(this, listToolItem);
						break;
					case nameof(Commands.Search):
						break;
					#endregion
					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}

		protected override void UpdateToolbars()
		{
			// Read-write access gates every editing tool below; read-only projects only get view,
			// copy and output tools.
			bool isPermissionResolved = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			try
			{
				// Edit needs exactly one active and selected row.
				this.toolbarsManager.Tools["EditItem"].SharedProps.Enabled = this.mainGrid.HasSingleActiveAndSelectedRow();

				// Output and selection tools only need the grid to have rows.
				bool enabled = this.mainGrid.Rows.Any();
				this.toolbarsManager.Tools["CopyWithOptions"].SharedProps.Enabled = enabled;
				this.toolbarsManager.Tools["Print"].SharedProps.Enabled = enabled;
				this.toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = enabled;
				this.toolbarsManager.Tools["SelectUnused"].SharedProps.Enabled = enabled;
				this.toolbarsManager.Tools["SaveAs"].SharedProps.Enabled = enabled;

				// Copy, Delete, Merge, Promote and Demote need a selection whose first row is a
				// library row.
				enabled = this.mainGrid.Selected.Rows.Count != 0 && this.mainGrid.Selected.Rows[0].Band.Index == 0;
				this.toolbarsManager.Tools["Copy"].SharedProps.Enabled = enabled;
				this.toolbarsManager.Tools["Delete"].SharedProps.Enabled = isPermissionResolved && enabled;
				// Demote is disabled when the last visible row is part of the selection, and
				// Promote (below) when the first visible row is.
				this.toolbarsManager.Tools["Demote"].SharedProps.Enabled = isPermissionResolved && enabled &&
					!this.mainGrid.Selected.Rows.Contains(this.mainGrid.Rows.GetRowAtVisibleIndex(this.mainGrid.Rows.VisibleRowCount - 1));
				this.toolbarsManager.Tools["Merge"].SharedProps.Enabled = isPermissionResolved && enabled;
				// Paste follows the clipboard content, not the selection.
				this.toolbarsManager.Tools["Paste"].SharedProps.Enabled = isPermissionResolved && CitaviClipboard.ContainsEntityCollection<Library>();
				this.toolbarsManager.Tools["Promote"].SharedProps.Enabled = isPermissionResolved && enabled &&
					!this.mainGrid.Selected.Rows.Contains(this.mainGrid.Rows.GetRowAtVisibleIndex(0));
				this.toolbarsManager.Tools["CollapseAll"].SharedProps.Enabled = this.mainGrid.Rows.Count > 0;
				this.toolbarsManager.Tools["ExpandAll"].SharedProps.Enabled = this.mainGrid.Rows.Count > 0;
			}
			catch (Exception ex)
			{
				// Toolbar update failures go to telemetry; the base update still runs afterwards.
				Telemetry.TrackException(ex);
			}

			base.UpdateToolbars();
		}

		#endregion

		#region Events

		private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			// A library chosen in the go-to dropdown is selected; when the dialog result is OK but
			// there is no GoToDropDownForm or no selected library, the handler returns before
			// focus moves.
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				GoToDropDownForm customForm = e.DropDownCustomForm as GoToDropDownForm;
				if (customForm == null)
					return;
				Library selectedLibrary = customForm.SelectedLibrary;
				if (selectedLibrary == null)
					return;

				try
				{
					this.Cursor = Cursors.WaitCursor;

					this.mainGrid.ActivateAndSelectRowWithListObject<Library, LibraryListDisplayItem>(selectedLibrary);
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
			// Focus goes back to the grid also after the dropdown is cancelled.
			this.mainGrid.Focus();
		}

		private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			// The dropdown is a GoToDropDownForm limited to libraries and created fresh for each
			// opening.
			GoToDropDownForm form = new GoToDropDownForm(this);
			form.GoToType = GoToType.Library;
			e.DropDownCustomForm = form;
		}

		private void goToEditor_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape only leaves the box when it is empty; with text present the key is left to
			// the editor.
			if (!String.IsNullOrEmpty(this.goToEditor.Text))
				return;

			switch (e.KeyCode)
			{
				case Keys.Escape:
					e.Handled = true;
					this.mainGrid.Focus();
					break;
			}
		}

		private void goToEditor_UserInputChanged(object sender, EventArgs e)
		{
			// Clearing the text closes the dropdown; typing opens it only when the editor reports
			// it should drop down as a filter.
			if (String.IsNullOrEmpty(this.goToEditor.Text))
			{
				this.goToEditor.DroppedDown = false;
			}
			else
			{
				if (this.goToEditor.ShouldDropDownAsFilterEditor)
					this.goToEditor.DroppedDown = true;
			}
		}

		private void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			// Double-clicking a library row or an additional-information row opens the library
			// form; for the latter the library comes from the parent row. Location rows open the
			// location form, and other rows are ignored.
			if (e.Row.Band.Index == 0 || e.Row.Band.Key.Equals(nameof(LibraryListDisplayItem.AdditionalInformation), StringComparison.Ordinal))
			{ // System
				try
				{
					this.Cursor = Cursors.WaitCursor;

					// When displaying additional information, the active row has the band key ComboboxAttribute.Value and a parent with the band key AdditionalInformation.
					var library = e.Row.Band.Key.Equals(nameof(LibraryListDisplayItem.AdditionalInformation), StringComparison.Ordinal) ?
						e.Row.ParentRow.GetSourceItem<Library, LibraryListDisplayItem>()
						:
						e.Row.GetSourceItem<Library, LibraryListDisplayItem>();
					if (library == null)
						return;

					this.ProjectShell.ShowLibraryForm(library);
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
			else if (e.Row.Band.Key.Equals(nameof(LibraryListDisplayItem.Locations), StringComparison.Ordinal))
			{ // References
				try
				{
					this.Cursor = Cursors.WaitCursor;

					Location location = e.Row.GetSourceItem<Location, LibraryListLocationDisplayItem>();
					if (location == null)
						return;

					this.ProjectShell.ShowLocationForm(this, location);
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
		}


		/// <summary>
		/// Drop merges the dragged libraries into the library under the pointer. merged records
		/// success so the finally block can report a refused drop and always clears the highlight.
		/// </summary>
		private void mainGrid_DragDrop(object sender, DragEventArgs e)
		{
			bool merged = false;
			try
			{
				#region Drag drop multiple libraries...

				// Only Citavi entity drags, on a read-write project, from this same project,
				// carrying at least one library are accepted.
				if (e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)) == false)
					return;
				if (this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
					return;
				var data = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
				if (data.GetProject() != this.Project)
					return;
				var sourceLibraries = data.GetLibraries()?.ToList();
				if (sourceLibraries == null || !sourceLibraries.Any())
					return;

				Point ptClient = this.mainGrid.PointToClient(new Point(e.X, e.Y));
				UltraGridRow row = this.mainGrid.GetRowFromPoint(ptClient);
				if (row == null)
					return;
				// Dropping on a child row targets its parent library row.
				if (row.Band.Index > 0)
					row = row.ParentRow;

				var targetLibrary = row.GetSourceItem<Library, LibraryListDisplayItem>();
				// Dropping onto one of the dragged libraries is refused, so a library is never
				// merged into itself.
				if (sourceLibraries.Contains(targetLibrary))
					return;

				// Flag drag/drop as successful, required for shell environment Vista and above.
				if (Environment.OSVersion.Version.Major >= 6)
					DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

				// The warning is shown only while the setting is on, and ticking "don't show
				// again" stores false for it.
				if (Program.Settings.Warnings.MergeLibrariesDragDrop)
				{
					using (CitaviMessageBox dialog = new CitaviMessageBox(this))
					{
						dialog.Icon = MessageBoxIcon.Exclamation;
						// A single source is named in the message; several sources are shown as a
						// count.
						if (sourceLibraries.Count == 1)
						{
							dialog.Description = string.Format(Strings.MergeLibraries_DragDropMessage, targetLibrary, sourceLibraries.First());
						}
						else
						{
							dialog.Description = string.Format(Strings.MergeLibraries_DragDropMessage_Multi, targetLibrary, sourceLibraries.Count);
						}
						dialog.DontShowAgainCheckBox.Visible = true;
						if (dialog.ShowDialog(this) != DialogResult.OK)
							return;

						Program.Settings.Warnings.MergeLibrariesDragDrop = !dialog.DontShowAgainCheckBox.Checked;
					}
				}

				// Every source library is merged into the target in one call.
				targetLibrary.Merge(sourceLibraries);
				merged = true;
				#endregion
			}
			finally
			{
				if (!merged)
				{
					// A refused or cancelled drop sets the effect to None and passes it to the
					// shell helper, so the drag image shows no move.
					e.Effect = DragDropEffects.None;
					if (Environment.OSVersion.Version.Major >= 6)
						DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);
				}

				if (_dragOverRow != null)
				{
					_dragOverRow.Appearance.Reset();
					_dragOverRow = null;
				}
			}
		}

		private void mainGrid_DragEnter(object sender, DragEventArgs e)
		{
			// Read-only projects skip the shell drag-enter notification.
			if (this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
				return;
			if (Environment.OSVersion.Version.Major >= 6)
				DropTargetHelper.DragEnter(this.mainGrid, e.Data, new Point(e.X, e.Y), e.Effect);
		}

		/// <summary>
		/// Leaving the grid removes the drop-target highlight and tells the shell helper the drag
		/// left.
		/// </summary>
		private void mainGrid_DragLeave(object sender, EventArgs e)
		{
			if (_dragOverRow != null)
			{
				// Set it back to its previous state
				_dragOverRow.Appearance.Reset();
				_dragOverRow = null;
			}

			if (Environment.OSVersion.Version.Major >= 6)
				DropTargetHelper.DragLeave(this.mainGrid);
		}

		/// <summary>
		/// Runs on every pointer move during a drag: it checks the data, scrolls near the edges,
		/// highlights the target row and sets the effect. Each failing check jumps to
		/// foundNoSourceLibrary, which sets the effect to None.
		/// </summary>
		private void mainGrid_DragOver(object sender, DragEventArgs e)
		{
			// Events: DragEnter, DragOver, DragDrop

			#region Target library...
			if (e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)) == false)
				goto foundNoSourceLibrary;
			if (this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
				goto foundNoSourceLibrary;
			var data = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
			if (data.GetProject() != this.Project)
				goto foundNoSourceLibrary;
			var sourceLibraries = data.GetLibraries();
			if (sourceLibraries == null || !sourceLibraries.Any())
				goto foundNoSourceLibrary;

			// Scroll the grid when mouse is at top or bottom rows.
			Point ptClient = this.mainGrid.PointToClient(new Point(e.X, e.Y));
			// Within 20 pixels of the top or bottom edge, the grid scrolls one line per DragOver
			// call, so a held pointer scrolls continuously.
			if (ptClient.Y < 20)
				this.mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
			else if (ptClient.Y > this.mainGrid.Height - 20)
				this.mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);

			var row = this.mainGrid.GetRowFromPoint(ptClient);
			if (row != null && row.Band.Index > 0)
				row = row.ParentRow;

			// Highlight drop target.
			var changed = false;
			// The highlight only changes when the pointer moves onto another row; the previous
			// row's appearance is reset first.
			if (!Equals(row, _dragOverRow))
			{
				changed = true;
				if (_dragOverRow != null)
					_dragOverRow.Appearance.Reset();
				if (row != null)
				{
					_dragOverRow = row;
					_dragOverRow.Appearance.BackColor = KnownColors.MarkupDuplicates;
				}
			}

			if (row == null)
				goto foundNoSourceLibrary;

			// The target is the library behind the hovered top-band row; hovering one of the
			// dragged libraries refuses the drop.
			var targetLibrary = row.GetSourceItem<Library, LibraryListDisplayItem>();
			if (sourceLibraries.Contains(targetLibrary))
				goto foundNoSourceLibrary;

			e.Effect = DragDropEffects.Move;

			if (Environment.OSVersion.Version.Major >= 6)
			{
				// The drop description is only rewritten when the target row changed, showing the
				// library's full name cut to 40 characters.
				if (changed)
					e.Data.SetDropDescription((DropImageType)e.Effect, Strings.MergeAs + " %1",
						targetLibrary.FullName.Truncate(40, true));
				DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
			}

			return;
			#endregion
			foundNoSourceLibrary:
			e.Effect = DragDropEffects.None;

			if (Environment.OSVersion.Version.Major >= 6)
			{
				e.Data.SetDropDescription((DropImageType)e.Effect, null, null);
				DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
			}

		}

		/// <summary>
		/// Escape in the grid closes the form.
		/// </summary>
		private void mainGrid_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape)
				this.Close();
		}

		private void mainGrid_SelectionDrag(object sender, CancelEventArgs e)
		{
			// Drags are cancelled for more than 20 selected rows or when the selection starts in a
			// child band.
			if (this.mainGrid.Selected.Rows.Count > 20 || this.mainGrid.Selected.Rows[0].Band.Index != 0)
			{
				e.Cancel = true;
			}
			else
			{
				List<Library> libraries = this.mainGrid.Selected.Rows.GetSourceItems<Library, LibraryListDisplayItem>();
				var data = new CitaviEntityDragDropHelper(libraries);
				if (Environment.OSVersion.Version.Major >= 6)
				{
					// Builds a drag image of the library icon and the first library's name. With
					// padding 3, a 16×16 icon and text measuring 120×15, the size is min(300,
					// 16+6+120) = 142 by max(16, 15)+6 = 22, and the text starts at x = 22.
					int padding = Control2.ScaleX(3);
					Bitmap bitmap = Properties.Resources.Library;
					var textSize = TextRenderer.MeasureText(libraries.First().FullName, this.Font);

					Size size = new Size(Math.Min(300, bitmap.Width + padding * 2 + textSize.Width), Math.Max(bitmap.Height, textSize.Height) + padding * 2);

					using (Bitmap image = new Bitmap(size.Width, size.Height))
					{
						using (Graphics graphics = Graphics.FromImage(image))
						{
							graphics.Clear(this.ColorScheme.Middle);
							graphics.DrawImage(bitmap, new Point(padding, (size.Height - bitmap.Height) / 2));

							int x = bitmap.Width + padding * 2;
							var textRectangle = new Rectangle(x, 0, size.Width - x, size.Height);
							TextRenderer.DrawText(graphics, libraries.First().FullName, this.Font, textRectangle, Color.Black, this.ColorScheme.Middle, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
						}

						// The cursor offset places the image left of and above the pointer: the x
						// offset is the width minus a scaled 50, and the y offset is twice the
						// image height.
						Point dragPoint = new Point(image.Width - Control2.ScaleX(50), image.Height * 2);
						DragSourceHelper.DoDragDrop(this.mainGrid, image, dragPoint, DragDropEffects.Move, new KeyValuePair<string, object>(typeof(CitaviEntityDragDropHelper).FullName, data));
					}
				}
				else
				{
					// Without the shell helper, the plain WinForms drag is used with the same
					// payload and no custom image.
					this.mainGrid.DoDragDrop(data, DragDropEffects.Move);
				}

			}
		}

		/// <summary>
		/// Type-ahead text is shown in the go-to box, which is disabled while a buffer is active so
		/// both inputs cannot be used at once; an empty buffer clears and re-enables it.
		/// </summary>
		private void mainGrid_TypeAheadBufferChanged(TypeAheadBufferChangedEventArgs e)
		{
			string typeAheadText = e.TypeAheadBuffer;
			if (string.IsNullOrEmpty(typeAheadText))
			{
				this.goToEditor.ResetText();
				this.goToEditor.Enabled = true;
			}
			else
			{
				this.goToEditor.Text = typeAheadText;
				this.goToEditor.Enabled = false;
			}
		}

		#endregion

		/// <summary>
		/// Tells add-ons which hosting form this is.
		/// </summary>
		protected override AddOnHostingForm AddOnHostingForm
		{
			get { return AddOnHostingForm.LibraryList; }
		}

		/// <summary>
		/// Wraps the Menu or Standard toolbar for callers; any other id returns null.
		/// </summary>
		public LibraryListCommandbar GetCommandbar(LibraryListCommandbarId id)
		{
			switch (id)
			{
				case LibraryListCommandbarId.Menu:
					return new LibraryListCommandbar(this.toolbarsManager.Toolbars["Menu"]);
				case LibraryListCommandbarId.Toolbar:
					return new LibraryListCommandbar(this.toolbarsManager.Toolbars["Standard"]);
				default:
					return null;
			}
		}

		#region Properties

		/// <summary>
		/// Exposes the form's toolbars manager; LocalizeToolbars reads it through this property,
		/// and it is hidden from editor browsing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ZenlaNia.Controls.ToolbarsManager MainToolbarsManager
		{
			get { return this.toolbarsManager; }
		}
		#endregion

	}
}
