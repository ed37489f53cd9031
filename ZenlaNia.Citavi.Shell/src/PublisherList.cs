/*
 * Shows a project's publishers in a three-band grid (publishers, their additional information, and
 * their references) and routes every toolbar, menu and shortcut command through PerformCommand to
 * editing, merging, copying, deleting, importing and output dialogs. OnLoad adapts the tools to
 * the project's permission, turns on sorting, binds a PublisherListDisplayCollection and starts
 * type-ahead observation; OnClosing undoes the binding and the observation. UpdateToolbars enables
 * tools from the current selection, which counts as publishers only when the first selected row
 * lies in band 0. Dragging publishers onto another publisher row merges them into it, with
 * _dragOverRow tracking the highlighted target. The go-to editor mirrors the grid's type-ahead
 * buffer and opens a drop-down form for jumping to a publisher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Resources;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Controls.Help;

namespace ZenlaNia.Citavi.Shell
{
	public partial class PublisherList : ProjectShellForm
	{
		#region Fields

		/// <summary>
		/// Publisher handed to the constructor; OnLoad activates it instead of the first row when
		/// it is not null. Nothing else reads it.
		/// </summary>
		Publisher _initiallyActiveListItem;
		/// <summary>
		/// Parent-band row currently painted as the drop target; its appearance is reset when the
		/// drag leaves, drops, or moves to a different row.
		/// </summary>
		UltraGridRow _dragOverRow; 

		#endregion

		#region Methods

		/// <summary>
		/// While the go-to editor has focus, Delete (Del) and EditItem (Enter, set in OnLoad) are
		/// cancelled so those keys act on the typed text rather than deleting or opening the
		/// selected publisher.
		/// </summary>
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
		/// <summary>
		/// Detaches the type-ahead handler and both data-source links before the base closing
		/// logic, so the grid stops following Project.Publishers once the form goes away.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			ObserveMainGrid(false);
			mainGrid.DataSource = null;
			mainGridBindingSource.DataSource = null;
			base.OnClosing(e);
		}
		protected override void OnLoad(EventArgs e)
		{
			// Anything short of ReadWrite counts as read-only here.
			bool readWrite = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			// Tool changes are batched between BeginUpdate and EndUpdate; for read-only projects
			// every tool that adds, removes or merges publishers is hidden, and some are disabled
			// as well.
			toolbarsManager.BeginUpdate();
			if (!readWrite)
			{
				toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
				toolbarsManager.Tools["Cut"].SharedProps.Visible = false;
				toolbarsManager.Tools["Delete"].SharedProps.Visible = false;
				toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Enabled = false;
				toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Visible = false;
				toolbarsManager.Tools["PublishersMenu"].SharedProps.Enabled = false;
				toolbarsManager.Tools["PublishersMenu"].SharedProps.Visible = false;
				toolbarsManager.Tools["Merge"].SharedProps.Visible = false;
				toolbarsManager.Tools["New"].SharedProps.Enabled = false;
				toolbarsManager.Tools["New"].SharedProps.Visible = false;
				toolbarsManager.Tools["Paste"].SharedProps.Visible = false;
			}
			// Keys values are cast to Shortcut because these combinations are not set in the
			// designer: Enter opens the active row, Ctrl+Shift+Alt+Left/Right collapse or expand
			// all rows.
			toolbarsManager.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
			toolbarsManager.Tools["CollapseAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Left);
			toolbarsManager.Tools["ExpandAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Right);
			toolbarsManager.EndUpdate(false);

			// Search is disabled and hidden for every permission; its PerformCommand case does
			// nothing.
			toolbarsManager.Tools["Search"].SharedProps.Enabled = false;
			toolbarsManager.Tools["Search"].SharedProps.Visible = false;

			verticalLinePanel.BackColor = KnownColors.LightLineGray;

			// AutoSort is switched on inside SuspendNotification/ResumeNotification, and only when
			// it is off, so an already sorted list is left untouched.
			if (!Project.Publishers.AutoSort)
			{
				Project.Publishers.SuspendNotification();
				Project.Publishers.AutoSort = true;
				Project.Publishers.ResumeNotification();
			}

			// The binding source gets a display collection wrapping Project.Publishers and the
			// grid; type-ahead then matches against the Name column. ObserveMainGrid(true) here
			// pairs with ObserveMainGrid(false) in OnClosing.
			mainGridBindingSource.DataSource = new PublisherListDisplayCollection(mainGrid, Project.Publishers);
			mainGrid.ColumnForTypeAhead     = mainGrid.GetColumnWithKey("Name");
			ObserveMainGrid(true);

			// The publisher from the constructor wins; without one the first row is activated and
			// selected.
			if (_initiallyActiveListItem != null)
				ActivateAndSelect(_initiallyActiveListItem);
			else
				mainGrid.ActivateAndSelectFirstRow();

			// Base loading runs after binding and selection, then each add-on is told the form is
			// loaded.
			base.OnLoad(e);

			foreach (var addOn in AddOns)
				addOn.OnHostingFormLoaded(this);
		}
		/// <summary>
		/// Opens the list with no preselected publisher.
		/// </summary>
		public PublisherList(ProjectShell projectShell) : this(projectShell, null)
		{
		}
		/// <summary>
		/// Controls are built before the preselected publisher is stored; OnLoad uses it later.
		/// </summary>
		public PublisherList(ProjectShell projectShell, Publisher activeListItem) : base(projectShell)
		{
			InitializeComponent();
			_initiallyActiveListItem = activeListItem;
		}
		#endregion

		#region ProjectShellForm Methods

		/// <summary>
		/// A null publisher returns without changing the grid; any exception while locating the row
		/// is sent to telemetry and swallowed, so callers never see a failure.
		/// </summary>
		public void ActivateAndSelect(Publisher activeListItem)
		{
			try
			{
				if (activeListItem == null)
					return;

				mainGrid.ActivateAndSelectRowWithListObject<Publisher, PublisherListDisplayItem>(activeListItem);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
			}
		}
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			mainGrid.ChangeColorScheme(colorScheme);

			base.ChangeColorScheme(colorScheme);
		}
		/// <summary>
		/// Returns without touching the clipboard when no band-0 row is selected; the composer gets
		/// a clone of the configured PublisherComposition rather than the shared settings object,
		/// and the OutputHelper is disposed once the clipboard is written.
		/// </summary>
		void Copy()
		{
			var publishers = GetSelectedPublishers();
			if (!publishers.Any())
				return;

			var composer = new PublisherCollectionComposer(Program.Engine, publishers);
			composer.PublisherComposition = Program.Settings.Output.PublisherComposition.Clone();

			using (var outputHelper = new OutputHelper(this, composer))
			{
				outputHelper.OutputToClipboard();
			}
		}
		/// <summary>
		/// Deletes the selected publishers after confirmation, or refuses when any of them still
		/// has references.
		/// </summary>
		void Delete()
		{
			var publishersToDelete = GetSelectedPublishers();
			if (!publishersToDelete.Any())
				return;

			// One publisher with references blocks the whole deletion. Example: three selected,
			// one cited, gives an information message built from count 3 and the first publisher's
			// name, and nothing is removed.
			var publishersInUse = publishersToDelete.Any(publisher => publisher.References.Any());
			if(publishersInUse)
			{
				var message = Strings.CannotDeletePublishersInUse_Smart.FormatSmart(publishersToDelete.Count, publishersToDelete[0].Name);
				MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				// Cancel returns with nothing removed; only OK reaches RemoveRange.
				var message = Strings.DeletePublishers_Smart.FormatSmart(publishersToDelete.Count, publishersToDelete[0].Name);
				var result = MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel);

				if (result != DialogResult.OK)
					return;

				// Remembers whether the grid was already updating so this call only ends an update
				// it started itself; the finally block restores the cursor and the grid even when
				// RemoveRange throws.
				var isUpdating = mainGrid.IsUpdating;

				try
				{
					Cursor = Cursors.WaitCursor;

					if (!isUpdating)
						mainGrid.BeginUpdate();

					Project.Publishers.RemoveRange(publishersToDelete);
				}
				finally
				{
					if (!isUpdating)
						mainGrid.EndUpdate();

					Cursor = Cursors.Default;
				}
			}
		}
		/// <summary>
		/// Disposes the designer container that owns the binding source and toolbars manager, then
		/// the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}
		/// <summary>
		/// Never returns null. When the first selected row is a child row (information or
		/// reference) the result is empty, even if publisher rows are selected too.
		/// </summary>
		public List<Publisher> GetSelectedPublishers()
		{
			if (mainGrid.Selected.Rows.Count == 0 || mainGrid.Selected.Rows[0].Band.Index != 0)
				return new List<Publisher>();

			return mainGrid.Selected.Rows.GetSourceItems<Publisher, PublisherListDisplayItem>();
		}
		/// <summary>
		/// Same rule as GetSelectedPublishers, but tied to the References band by its key instead
		/// of an index.
		/// </summary>
		public List<Reference> GetSelectedReferences()
		{
			if (mainGrid.Selected.Rows.Count == 0 || !mainGrid.Selected.Rows[0].Band.Key.Equals("References", StringComparison.Ordinal))
				return new List<Reference>();

			return mainGrid.Selected.Rows.GetSourceItems<Reference, KeyedEntityListReferenceDisplayItem>();
		}
		/// <summary>
		/// Sets the References band header caption and the go-to editor's placeholder text, then
		/// the base texts.
		/// </summary>
		public override void Localize()
		{
			mainGrid.DisplayLayout.Bands["References"].Header.Caption = Entities.Publisher_References;

			goToEditor.DefaultText = Strings.GoTo;

			base.Localize();
		}
		/// <summary>
		/// The Merge caption is set on the Standard toolbar instance only, so the menu instances
		/// keep the shared caption; ImportFromCitaviProject changes the shared caption everywhere.
		/// </summary>
		protected override void LocalizeToolbars()
		{
			base.LocalizeToolbars();

			var standardToolbar = toolbarsManager.Toolbars["Standard"];
			standardToolbar.Tools["Merge"].InstanceProps.Caption						= Tools.Merge_ToolbarInstance;

			MainToolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Caption    = Tools.ImportFromCitaviProject;
		}
		/// <summary>
		/// Adds or removes the type-ahead handler; calls must pair, or the handler fires twice or
		/// stays attached.
		/// </summary>
		void ObserveMainGrid(bool start)
		{
			if (start)
				mainGrid.TypeAheadBufferChanged += mainGrid_TypeAheadBufferChanged;
			else
				mainGrid.TypeAheadBufferChanged -= mainGrid_TypeAheadBufferChanged;
		}
		/// <summary>
		/// async void: every case that ends in break goes on to base.PerformCommand, while cases
		/// that return skip it. Unknown keys are reported with a null exception and still reach the
		/// base. Exceptions, including those raised after the await in ImportFromCitaviProject,
		/// land in HandlePerformCommandException.
		/// </summary>
		protected override async void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					#region ApplyRelatedReferencesAsSelection
					case "ApplyRelatedReferencesAsSelection":
						// References of all selected publishers with duplicates removed; the main
						// form switches to the reference editor and gets a filter labelled with
						// the publisher-list name.
						var references = GetSelectedPublishers().SelectMany(publisher => publisher.References).Distinct();

						var mainForm = ProjectShell.PrimaryMainForm;
						mainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;

						var referenceFilter = new ReferenceFilter(references, Tools.ListOfPublishers, false);
						mainForm.ReferenceEditorFilterSet.Filters.Add(referenceFilter);

						Program.ActivateForm(mainForm);
						break;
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
						using (var dialog = new PublisherListOutputOptionsDialog(this, OutputOption.Clipboard))
							dialog.ShowDialog(this);
						break;
					#endregion
					#region Cut
					// Cut copies first and then runs the normal deletion, so the prompts and the
					// in-use refusal of Delete also apply here.
					case "Cut":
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
					// A band-0 row opens its publisher's form; a References row becomes the main
					// form's active reference and that form is brought forward. Other rows fall
					// through to break.
					case "EditItem":
					{
						// No active row returns and skips base.PerformCommand.
						if (mainGrid.ActiveRow == null)
							return;

						if (mainGrid.ActiveRow.Band.Index == 0)
						{
							try
							{
								Cursor = Cursors.WaitCursor;

								var publisher = mainGrid.ActiveRow.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal)
									? mainGrid.ActiveRow.ParentRow.GetSourceItem<Publisher, PublisherListDisplayItem>()
									: mainGrid.ActiveRow.GetSourceItem<Publisher, PublisherListDisplayItem>();

								if (publisher == null)
									return;

								ProjectShell.ShowPublisherForm(publisher);
								return;
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						if (mainGrid.ActiveRow.Band.Key.Equals("References", StringComparison.Ordinal))
						{
							try
							{
								Cursor							= Cursors.WaitCursor;
								var reference								    = mainGrid.ActiveRow.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>();

								if (reference == null)
									return;

								ProjectShell.PrimaryMainForm.ActiveReference = reference;

								Program.ActivateForm(ProjectShell.PrimaryMainForm);
								return;
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						};
						break;
					}
					#endregion
					#region ExpandAll
					case "ExpandAll":
						mainGrid.Rows.ExpandAll(true);
						break;
					#endregion
					#region GoTo
					case "GoTo":
						goToEditor.Focus();
						break;
					#endregion
					#region ImportFromCitaviProject
					case "ImportFromCitaviProject":
						await ProjectShell.ImportPublishers(this);
						break;
					#endregion
					#region Merge
					// More than two selected publishers is refused with a hint to use drag and
					// drop. Otherwise the selection preselects the dialog, e.g. one selected gives
					// source = it and target = null; the merge runs only after OK with both Source
					// and Target set, and then the target row is activated.
					case "Merge":
						Publisher source = null;
						Publisher target = null;

						var selectedItems = GetSelectedPublishers();
						if (selectedItems.Count > 2)
						{
							MessageBox.Show(this, Strings.MergeMultipleItemsWithDragAndDrop, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return;
						}

						using (MergeItemsDialog mergeDialog = new MergeItemsDialog(this))
						{
							var s = !selectedItems.Any() ? null : selectedItems[0];
							var t = selectedItems.Count < 2 ? null : selectedItems[1];

							mergeDialog.MergePublishers(s, t);

							if (mergeDialog.ShowDialog(this) == DialogResult.OK)
							{
								source	= (Publisher) mergeDialog.Source;
								target	= (Publisher) mergeDialog.Target;
							}
						}

						if (source != null && target != null)
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								target.Merge(source);
								mainGrid.ActivateAndSelectRowWithListObject<Publisher, PublisherListDisplayItem>(target);
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						break;
					#endregion
					#region New
					// A null publisher asks the publisher form for a new entry.
					case "New":
						ProjectShell.ShowPublisherForm(null);
						break;
					#endregion
					#region Paste
					// Adds the publishers found on the Citavi clipboard; the second tuple element
					// is ignored. Failures are tracked at Error severity and shown as a warning,
					// and the cursor is restored either way.
					case "Paste":
						try
						{
							Cursor = Cursors.WaitCursor;

							var (publishers, _) = CitaviClipboard.GetEntityCollection<Publisher>();
							Project.Publishers.AddRange(publishers.ToList());
						}
						catch (Exception exception)
						{	
							Telemetry.TrackException(exception, SeverityLevel.Error);
							MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
						finally
						{
							Cursor	= Cursors.Default;	
						}

						break;
					#endregion			
					#region Print
					case "Print":
						using (var dialog = new PublisherListOutputOptionsDialog(this, OutputOption.Printer))
							dialog.ShowDialog(this);
						break;
					#endregion
					#region SaveAs
					case "SaveAs":
						using (var dialog = new PublisherListOutputOptionsDialog(this, OutputOption.File))
							dialog.ShowDialog(this);
						break;
					#endregion
					#region SelectAll
					// The old selection is cleared with grid events off, and the previous event
					// flag is restored in finally before all rows are added; a missing active row
					// becomes the first row and a child active row moves up to its parent.
					case "SelectAll":
						var enabled = mainGrid.EventManager.AllEventsEnabled;
						try
						{
							mainGrid.EventManager.AllEventsEnabled = false;
							mainGrid.Selected.Rows.Clear();
						}
						finally
						{
							mainGrid.EventManager.AllEventsEnabled = enabled;
						}

						mainGrid.Selected.Rows.AddRange(mainGrid.DisplayLayout.Rows.All);

						if (mainGrid.ActiveRow == null)
						{
							if (mainGrid.Rows.Any())
							{
								mainGrid.ActiveRow = mainGrid.Rows[0];
							}
						}
						else if (mainGrid.ActiveRow.Band.Index != 0)
						{
							mainGrid.ActiveRow = mainGrid.ActiveRow.ParentRow;
						}
						break;
					#endregion
					#region SelectUnused
					// Selects publishers without references and reports how many grid rows were
					// selected.
					case "SelectUnused":
						var oldCursor = Cursor;
						try
						{
							Cursor = Cursors.WaitCursor;
							
							// The full project list is scanned, not only the rows the grid
							// currently shows.
							var unusedPublishers = Project.Publishers.Where(publisher => !publisher.References.Any()).ToList();
							if (unusedPublishers.Any())
							{
								var isUpdating = mainGrid.IsUpdating;
								var rows = new List<UltraGridRow>();
								try
								{
									if (!isUpdating)
										mainGrid.BeginUpdate();

									foreach (var publisher in unusedPublishers)
									{
										// Each publisher is mapped to its grid row through its
										// index in Project.Publishers; an index of -1 or a missing
										// row is skipped, so the reported count can be lower than
										// unusedPublishers.Count.
										var listIndex = Project.Publishers.IndexOf(publisher);
										if (listIndex == -1)
											continue;

										var row = mainGrid.Rows.GetRowWithListIndex(listIndex);

										if (row != null)
											rows.Add(row);
									}

									// AddRange with both flags true replaces the cleared
									// selection; the first selected row then becomes the active
									// one.
									mainGrid.Selected.Rows.Clear();
									mainGrid.Selected.Rows.AddRange(rows.ToArray(), true, true);
								}
								finally
								{
									if (!isUpdating)
										mainGrid.EndUpdate();
								}
								if (mainGrid.Selected.Rows.Count != 0)
									mainGrid.ActiveRow = mainGrid.Selected.Rows[0];

								var message = Strings.UnusedRecordsFoundAndSelected_Smart.FormatSmart(rows.Count());
								MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
							else
							{
								MessageBox.Show(this, Strings.NoUnusedRecordsFound, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
						}
						finally
						{
							// Restores the cursor captured before the case, unlike the other
							// cases, which reset to the default cursor.
							Cursor = oldCursor;
						}
						break;
					#endregion
					#region WindowList
					// Activates the window chosen in the window list.
					case "WindowList":
						ProjectShell.ActivateWindowListForm(this, listToolItem);
						break;
					#endregion
				#region Search
				// Intentionally empty; only base.PerformCommand runs.
				case "Search":
					break;
					#endregion
					// Keys without a case are reported with a null exception, then still passed to
					// the base.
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
		/// <summary>
		/// EditItem needs exactly one active and selected row; output and selection tools need any
		/// row; Copy needs a selection starting in band 0, Delete and Merge also need ReadWrite,
		/// and Paste needs ReadWrite plus publishers on the Citavi clipboard. Errors go to
		/// telemetry and the base update always runs.
		/// </summary>
		protected override void UpdateToolbars()
		{
			var readWrite = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			try
			{
				toolbarsManager.Tools["EditItem"].SharedProps.Enabled									= mainGrid.HasSingleActiveAndSelectedRow();

				var hasRows																				= mainGrid.Rows.Any();
				toolbarsManager.Tools["CopyWithOptions"].SharedProps.Enabled							= hasRows;
				toolbarsManager.Tools["Print"].SharedProps.Enabled										= hasRows;
				toolbarsManager.Tools["SelectAll"].SharedProps.Enabled									= hasRows;
				toolbarsManager.Tools["SelectUnused"].SharedProps.Enabled								= hasRows;
				toolbarsManager.Tools["SaveAs"].SharedProps.Enabled										= hasRows;


				// hasRows is reused here to mean that the selection starts in band 0.
				hasRows																					= mainGrid.Selected.Rows.Count != 0 && mainGrid.Selected.Rows[0].Band.Index == 0;
				toolbarsManager.Tools["Copy"].SharedProps.Enabled										= hasRows;
				toolbarsManager.Tools["Delete"].SharedProps.Enabled										= readWrite & hasRows;
				toolbarsManager.Tools["Merge"].SharedProps.Enabled										= readWrite & hasRows;


				toolbarsManager.Tools["Paste"].SharedProps.Enabled										= readWrite && CitaviClipboard.ContainsEntityCollection<Publisher>();
				toolbarsManager.Tools["CollapseAll"].SharedProps.Enabled								= mainGrid.Rows.Count > 0;
				toolbarsManager.Tools["ExpandAll"].SharedProps.Enabled									= mainGrid.Rows.Count > 0;
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
			}

			base.UpdateToolbars();
		}
		#endregion
		#region Events

		/// <summary>
		/// On OK with a chosen publisher its row is activated and selected. Focus then goes back to
		/// the grid, except when the form is not a GoToDropDownForm or has no selected publisher,
		/// where the method returns first.
		/// </summary>
		private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				var customForm = e.DropDownCustomForm as GoToDropDownForm;
				if (customForm == null) return;

				var publisher = customForm.SelectedPublisher;
				if(publisher == null) return;

				try
				{
					Cursor = Cursors.WaitCursor;
					mainGrid.ActivateAndSelectRowWithListObject<Publisher, PublisherListDisplayItem>(publisher);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
			mainGrid.Focus();
		}
		/// <summary>
		/// A fresh GoToDropDownForm restricted to publishers is created every time the drop-down
		/// opens.
		/// </summary>
		private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var goToForm   = new GoToDropDownForm(this);
			goToForm.GoToType = GoToType.Publisher;
			e.DropDownCustomForm = goToForm;
		}
		/// <summary>
		/// Escape only acts when the editor is empty, marking the key handled and moving focus to
		/// the grid; with text present the key passes through to the editor.
		/// </summary>
		private void goToEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (!string.IsNullOrEmpty(goToEditor.Text))
				return;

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
			//Hide DropDown if input field is empty
			if (string.IsNullOrEmpty(goToEditor.Text))
			{
				goToEditor.DroppedDown = false;
				return;
			}

			//Show DropDown as type when users press any key
			if (goToEditor.ShouldDropDownAsFilterEditor)
				goToEditor.DroppedDown = true;
		}
		/// <summary>
		/// Publisher rows and additional-information rows open the publisher's form, the latter
		/// through its parent row; reference rows activate the reference in the main form. Other
		/// bands do nothing.
		/// </summary>
		void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			if (e.Row.Band.Index == 0 || e.Row.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal))
			{
				try
				{
					Cursor = Cursors.WaitCursor;

					var publisher = e.Row.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal)
						? e.Row.ParentRow.GetSourceItem<Publisher, PublisherListDisplayItem>()
						: e.Row.GetSourceItem<Publisher, PublisherListDisplayItem>();

					if (publisher == null)
						return;

					ProjectShell.ShowPublisherForm(publisher);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
			else if (e.Row.Band.Key.Equals("References", StringComparison.Ordinal))
			{
				try
				{
					Cursor = Cursors.WaitCursor;

					var reference = e.Row.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>();

					if (reference == null)
						return;

					ProjectShell.PrimaryMainForm.ActiveReference = reference;
					Program.ActivateForm(ProjectShell.PrimaryMainForm);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			};
		}
		/// <summary>
		/// Merges dropped publishers from the same project into the publisher under the cursor; any
		/// rejected case sets the effect to None, and finally clears the highlight on every path.
		/// </summary>
		void mainGrid_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (!e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)))
					return;
				
				if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
				{
					var dragDropHelper = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
					// Publishers dragged from another project are never merged.
					if (dragDropHelper.GetProject() == Project)
					{
						var publishers = dragDropHelper.GetPublishers()?.ToList();
						if (publishers != null && publishers.Any())
						{
							var point = mainGrid.PointToClient(new Point(e.X, e.Y));
							var row = mainGrid.GetRowFromPoint(point);
							if (row != null)
							{
								// Dropping on an information or reference row targets its parent
								// publisher.
								if (row.Band.Index > 0) row = row.ParentRow;
								var target = row.GetSourceItem<Publisher, PublisherListDisplayItem>();
								// Dropping onto one of the dragged publishers falls through to the
								// None effect instead of merging.
								if (!publishers.Contains(target))
								{
									// The shell drop helper is only used when the OS major version
									// is 6 or higher.
									if (Environment.OSVersion.Version.Major >= 6)
										DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);
									// While the warning setting is on, a confirmation shows the
									// publisher name for one dragged item or the count for
									// several; cancelling returns without merging, and ticking the
									// check box turns the warning off.
									if (Program.Settings.Warnings.MergePublishersDragDrop)
									{
										using (var message = new CitaviMessageBox(this))
										{
											message.Icon = MessageBoxIcon.Exclamation;
											if (publishers.Count == 1)
											{
												message.Description = string.Format(Strings.MergePublishers_DragDropMessage, target, publishers.First());
											}
											else
											{
												message.Description = string.Format(Strings.MergeKeywords_DragDropMessage_Multi, target, publishers.Count);
											}

											message.DontShowAgainCheckBox.Visible = true;

											if (message.ShowDialog(this) != DialogResult.OK)
												return;
											Program.Settings.Warnings.MergePublishersDragDrop = !message.DontShowAgainCheckBox.Checked;
										}
									}
									// All dragged publishers merge into the target at once; return
									// skips the None effect below.
									target.Merge(publishers);
									return;
								}
							}
						}
					}
				}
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
		/// <summary>
		/// Only registers with the shell helper for writable projects; the effect itself is chosen
		/// in DragOver.
		/// </summary>
		void mainGrid_DragEnter(object sender, DragEventArgs e)
		{
			if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
			{
				if (Environment.OSVersion.Version.Major >= 6)
					DropTargetHelper.DragEnter(mainGrid, e.Data, new Point(e.X, e.Y), e.Effect);
			}
		}
		/// <summary>
		/// Clears the highlight and tells the shell helper the drag left the grid.
		/// </summary>
		void mainGrid_DragLeave(object sender, EventArgs e)
		{
			if (_dragOverRow != null)
			{
				_dragOverRow.Appearance.Reset();
				_dragOverRow = null;
			}
			if (Environment.OSVersion.Version.Major >= 6)
				DropTargetHelper.DragLeave(mainGrid);
		}

		/// <summary>
		/// Auto-scrolls within 20 unscaled pixels of the top or bottom edge; e.g. with height 423 a
		/// point at Y 410 is above 403 and scrolls one line down. Reaching Move requires write
		/// permission, same project, publishers in the payload and a target not among them.
		/// </summary>
		void mainGrid_DragOver(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)))
				return;

			if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
			{
				var helper = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
				if (helper.GetProject() == Project)
				{
					var publishers = helper.GetPublishers();
					if (publishers != null && publishers.Any())
					{
						var point = mainGrid.PointToClient(new Point(e.X, e.Y));
						if (point.Y < 20)
							mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
						else if (point.Y > mainGrid.Height - 20)
							mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);

						var row = mainGrid.GetRowFromPoint(point);
						if (row != null && row.Band.Index > 0) row = row.ParentRow;
						// The highlight and the drop description text are only updated when the
						// hovered parent row changes, which avoids repainting on every mouse move.
						var dragOverChanged = false;
						if (row != _dragOverRow)
						{
							dragOverChanged = true;
							if (_dragOverRow != null) _dragOverRow.Appearance.Reset();
							if (row != null)
							{
								_dragOverRow = row;
								_dragOverRow.Appearance.BackColor = KnownColors.MarkupDuplicates;
							}
						}
						if (row != null)
						{
							var target = row.GetSourceItem<Publisher, PublisherListDisplayItem>();
							if (!publishers.Contains(target))
							{
								e.Effect = DragDropEffects.Move;
								if (Environment.OSVersion.Version.Major >= 6)
								{
									if (dragOverChanged)
										e.Data.SetDropDescription((DropImageType)e.Effect, Strings.MergeAs + " %1", ((CitaviEntity)target).FullName.Truncate(40, true));
									DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
								}
								
								return;
							}
						}
					}
				}
			}
			// Every rejected case clears the drop description and reports None to the shell
			// helper.
			e.Effect = DragDropEffects.None;
			if (Environment.OSVersion.Version.Major >= 6)
			{
				e.Data.SetDropDescription((DropImageType)e.Effect, null, null);
				DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
			}
		}

		/// <summary>
		/// Escape pressed in the grid closes the form.
		/// </summary>
		void mainGrid_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape)
				Close();
		}
		/// <summary>
		/// Cancels the drag for more than 20 rows or when the selection starts in a child band.
		/// Otherwise it draws an image of the icon and the first publisher's name; e.g. icon 16,
		/// spacing 3, text 120 wide gives width min(300, 16+6+120) = 142.
		/// </summary>
		void mainGrid_SelectionDrag(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (mainGrid.Selected.Rows.Count > 20 || mainGrid.Selected.Rows[0].Band.Index != 0)
			{
				e.Cancel = true;
			}
			else
			{
				var publishers = mainGrid.Selected.Rows.GetSourceItems<Publisher, PublisherListDisplayItem>();
				var helper = new CitaviEntityDragDropHelper(publishers);
				if (Environment.OSVersion.Version.Major >= 6)
				{
					var spacing = 3.ScaleX();
					var icon = Properties.Resources.Publisher;
					var textSize = TextRenderer.MeasureText(publishers.First().FullName, this.Font);
					// Height is the taller of icon and text plus spacing on both sides; width is
					// capped at 300, and longer names are cut off with an ellipsis.
					var size = new Size(Math.Min(300, icon.Width + (spacing * 2) + textSize.Width), Math.Max(icon.Height, textSize.Height) + (spacing * 2));
					using (var bitmap = new Bitmap(size.Width, size.Height))
					{
						using (var graphics = Graphics.FromImage(bitmap))
						{
							graphics.Clear(ColorScheme.Middle);
							graphics.DrawImage(icon, new Point(spacing, (size.Height - icon.Height) / 2));
							var textOffset = icon.Width + (spacing * 2);
							var textBounds = new Rectangle(textOffset, 0, size.Width - textOffset, size.Height);
							TextRenderer.DrawText(graphics, publishers.First().FullName, this.Font, textBounds, Color.Black, ColorScheme.Middle,
								TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
						}
						// The cursor offset uses the bitmap width minus a scaled 50 and twice the
						// bitmap height.
						var cursorOffset = new Point(bitmap.Width - 50.ScaleX(), bitmap.Height * 2);
						DragSourceHelper.DoDragDrop(mainGrid, bitmap, cursorOffset, DragDropEffects.Move, new KeyValuePair<string, object>(typeof(CitaviEntityDragDropHelper).FullName, helper));
					}
				}
				else
				{
					// Below OS major version 6 a plain drag without an image is started with the
					// same helper object.
					mainGrid.DoDragDrop(helper, DragDropEffects.Move);
				}
			}
		}
		/// <summary>
		/// A non-empty type-ahead buffer is shown in the go-to editor, which is then disabled; an
		/// empty buffer resets and re-enables it.
		/// </summary>
		private void mainGrid_TypeAheadBufferChanged(ZenlaNia.Controls.TypeAheadBufferChangedEventArgs e)
		{
			var searchText = e.TypeAheadBuffer;

			if (string.IsNullOrEmpty(searchText))
			{
				goToEditor.ResetText();
				goToEditor.Enabled = true;
			}
			else
			{
				goToEditor.Text    = searchText;
				goToEditor.Enabled = false;
			}
		}
		#endregion
		#region Load Resources
		/// <summary>
		/// Tells add-ons which hosting form this is.
		/// </summary>
		protected override AddOnHostingForm AddOnHostingForm
		{
			get { return AddOnHostingForm.PublisherList; }
		}
		/// <summary>
		/// Exposes the form's toolbars manager; hidden from editor browsing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ToolbarsManager MainToolbarsManager
		{
			get { return toolbarsManager; }
		}
		/// <summary>
		/// Wraps the Menu or Standard toolbar in a PublisherListCommandbar; any other id yields
		/// null.
		/// </summary>
		public PublisherListCommandbar GetCommandbar(PublisherListCommandbarId id)
		{
			switch (id)
			{
				case PublisherListCommandbarId.Menu: return new PublisherListCommandbar(toolbarsManager.Toolbars["Menu"]);
				case PublisherListCommandbarId.Toolbar: return new PublisherListCommandbar(toolbarsManager.Toolbars["Standard"]);
				default: return null;
			}
		}
		#endregion
	}
}
