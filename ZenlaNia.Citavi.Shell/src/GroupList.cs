/*
 * Shows the project's groups in a hierarchical grid and handles the commands run on them. Group
 * rows sit in band 0, with child bands for additional information, knowledge items and references.
 * OnLoad trims the tools to the project's permission, sets up knowledge-item icons, turns on
 * sorting of Project.Groups, binds a GroupListDisplayCollection and selects a starting row.
 * PerformCommand dispatches each tool by its key, and UpdateToolbars enables tools from the
 * current selection. The drag handlers merge dragged groups into the group under the pointer,
 * sharing _dragOverRow as the highlighted target. OnClosing undoes the type-ahead hook and the
 * data binding that OnLoad set up.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using ZenlaNia.Citavi.Shell.Controls.Help;
using Appearance = Infragistics.Win.Appearance;

namespace ZenlaNia.Citavi.Shell
{
	public partial class GroupList : ProjectShellForm
	{
		#region Fields

		/// <summary>
		/// Group to select once loading finishes; when it is null, OnLoad selects the first grid
		/// row instead.
		/// </summary>
		private Group _initiallyActiveListItem;
		/// <summary>
		/// Group row currently painted as the drop target. DragOver replaces it, and DragLeave and
		/// DragDrop reset its appearance and clear it.
		/// </summary>
		private UltraGridRow _dragOverRow;

		#endregion

		#region override OnBeforeShortcutKeyProcessed
		/// <summary>
		/// Del and Enter (Enter is bound to EditItem in OnLoad) would otherwise delete or open the
		/// selected group while the user is typing in the go-to box. Both shortcuts are therefore
		/// cancelled while goToEditor has focus. Every other tool key passes through unchanged.
		/// </summary>
		protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "Delete":
				case "EditItem":
				{
					if (goToEditor.ContainsFocus)
						e.Cancel = true;
					break;
				}
			}
			base.OnBeforeShortcutKeyProcessed(e);
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Passes a null group, so OnLoad selects the grid's first row.
		/// </summary>
		public GroupList(ProjectShell projectShell) : this(projectShell, null) { }

		public GroupList(ProjectShell projectShell, Group activeListItem) : base(projectShell)
		{
			InitializeComponent();

			_initiallyActiveListItem = activeListItem;
		}
		#endregion

		#region Methods

		#region protected override methods

		/// <summary>
		/// Detaches the type-ahead handler and clears both data sources before the base closes the
		/// form, so the grid stops being bound to Project.Groups.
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
			// Only a read-write resolution counts as editable; every other permission value hides
			// or disables the editing tools below.
			var projectPermissionResolved = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;


			// The tool changes are batched between BeginUpdate and EndUpdate.
			toolbarsManager.BeginUpdate();

			if (projectPermissionResolved == false)
			{
				toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
				toolbarsManager.Tools["Cut"].SharedProps.Visible = false;
				toolbarsManager.Tools["Delete"].SharedProps.Visible = false;
				toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Enabled = false;
				toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Visible = false;
				toolbarsManager.Tools["GroupsMenu"].SharedProps.Enabled = false;
				toolbarsManager.Tools["GroupsMenu"].SharedProps.Visible = false;
				toolbarsManager.Tools["Merge"].SharedProps.Visible = false;
				toolbarsManager.Tools["New"].SharedProps.Enabled = false;
				toolbarsManager.Tools["New"].SharedProps.Visible = false;
				toolbarsManager.Tools["Paste"].SharedProps.Visible = false;
			}

			// Shortcut values share the numeric values of Keys. Casting lets combinations the
			// Shortcut enum does not name, such as plain Enter or Ctrl+Shift+Alt+arrow, be
			// assigned.
			toolbarsManager.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
			toolbarsManager.Tools["CollapseAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Left);
			toolbarsManager.Tools["ExpandAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Right);
			toolbarsManager.EndUpdate(false);

			verticalLinePanel.BackColor = KnownColors.LightLineGray;

			// Builds one value-based appearance that pairs each knowledge-item kind condition with
			// a DPI-scaled icon. It is attached to the CoreStatement column of the KnowledgeItems
			// band.
			ConditionValueAppearance coreStatementIconAppearance = new ConditionValueAppearance();
			Appearance appearance = new Appearance();

			appearance.Image = Control2.ScaleBitmap(Properties.Resources.QuotationText);
			coreStatementIconAppearance.Add(new GroupListQuotationDirectIconCondition(), appearance);

			appearance = new Appearance();
			appearance.Image = Control2.ScaleBitmap(Properties.Resources.QuotationIndirect);
			coreStatementIconAppearance.Add(new GroupListQuotationIndirectIconCondition(), appearance);

			appearance = new Appearance();
			appearance.Image = Control2.ScaleBitmap(Properties.Resources.QuotationSummary);
			coreStatementIconAppearance.Add(new GroupListQuotationSummaryIconCondition(), appearance);

			appearance = new Appearance();
			appearance.Image = Control2.ScaleBitmap(Properties.Resources.QuotationComment);
			coreStatementIconAppearance.Add(new GroupListQuotationCommentIconCondition(), appearance);

			appearance = new Appearance();
			appearance.Image = Control2.ScaleBitmap(Properties.Resources.QuotationFile);
			coreStatementIconAppearance.Add(new GroupListQuotationFileIconCondition(), appearance);

			appearance = new Appearance();
			appearance.Image = Control2.ScaleBitmap(Properties.Resources.ThoughtTextOn);
			coreStatementIconAppearance.Add(new GroupListThoughtTextIconCondition(), appearance);

			appearance = new Appearance();
			appearance.Image = Control2.ScaleBitmap(Properties.Resources.ThoughtFile);
			coreStatementIconAppearance.Add(new GroupListThoughtFileIconCondition(), appearance);

			appearance = new Appearance();
			appearance.Image = Control2.ScaleBitmap(Properties.Resources.Subheading);
			coreStatementIconAppearance.Add(new GroupListSubheadingIconCondition(), appearance);

			mainGrid.DisplayLayout.Bands["KnowledgeItems"].Columns["CoreStatement"].ValueBasedAppearance = coreStatementIconAppearance;

			// Sorting is switched on with notifications suspended, so the switch itself raises no
			// change events. The shown code never turns AutoSort back off, so the project setting
			// stays changed after the window closes.
			if (Project.Groups.AutoSort == false)
			{
				Project.Groups.SuspendNotification();
				Project.Groups.AutoSort = true;
				Project.Groups.ResumeNotification(false, false);
			}

			// Type-ahead in the grid searches the Name column. ObserveMainGrid(true) here is
			// paired with ObserveMainGrid(false) in OnClosing.
			mainGridBindingSource.DataSource = new GroupListDisplayCollection(mainGrid, Project.Groups);
			mainGrid.ColumnForTypeAhead = mainGrid.GetColumnWithKey("Name");
			ObserveMainGrid(true);

			// The selection is made before base.OnLoad runs. Add-ons are notified last, when the
			// grid is already bound and selected.
			if (_initiallyActiveListItem != null)
				ActivateAndSelect(_initiallyActiveListItem);
			else
				mainGrid.ActivateAndSelectFirstRow();

			base.OnLoad(e);

			foreach (CitaviAddOn addOn in AddOns)
				addOn.OnHostingFormLoaded(this);
		}
		#endregion

		/// <summary>
		/// Does nothing for null. Any exception from locating or selecting the row is sent to
		/// telemetry and not rethrown, so callers always return normally.
		/// </summary>
		public void ActivateAndSelect(Group activeListItem)
		{
			try
			{
				if (activeListItem == null) return;

				mainGrid.ActivateAndSelectRowWithListObject<Group, GroupListDisplayItem>(activeListItem);
				return;
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error);
			}
		}

		/// <summary>
		/// Recolours the grid first and then lets the base apply the scheme to the rest of the
		/// form.
		/// </summary>
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			mainGrid.ChangeColorScheme(colorScheme);

			base.ChangeColorScheme(colorScheme);
		}

		/// <summary>
		/// Returns without output when no group rows are selected. The composer gets a clone of the
		/// user's group output settings, so composing never alters the stored settings. The helper
		/// is disposed right after writing to the clipboard.
		/// </summary>
		private void Copy()
		{
			var groups = GetSelectedGroups();

			if (groups.Any() == false)
				return;

			var composer = new GroupCollectionComposer(Program.Engine, groups);
			composer.GroupComposition = Program.Settings.Output.GroupComposition.Clone();

			using (var helper = new OutputHelper(this, composer))
				helper.OutputToClipboard();
		}

		/// <summary>
		/// Asks for confirmation before removing the selected groups. If every selected group has
		/// no references and no knowledge items, a plain OK/Cancel prompt is shown. Otherwise a
		/// warning is shown with Cancel as the default button. Both messages get the count and the
		/// first group's name; for example, three groups with "A" first give FormatSmart(3, "A").
		/// </summary>
		private void Delete()
		{
			var selectedGroups = GetSelectedGroups();

			if (selectedGroups.Any() == false)
				return;

			// If the selected groups are all empty show a simple confirmation
			// Otherwise warn with a more complicated message
			if (selectedGroups.All(item => !item.References.Any() && !item.KnowledgeItems.Any()))
			{
				var message = Strings.DeleteGroups_Smart.FormatSmart(selectedGroups.Count(), selectedGroups[0].Name);

				if (MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK)
					return;
			}
			else
			{
				var message = Strings.DeleteGroupsInUse_Smart.FormatSmart(selectedGroups.Count(), selectedGroups[0].Name);

				if (MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel,
					MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
					return;
			}

			// BeginUpdate and EndUpdate run only if the grid was not already updating, so an outer
			// update is not ended early. The finally restores the cursor even when RemoveRange
			// throws.
			var isGridUpdating = mainGrid.IsUpdating;

			try
			{
				Cursor = Cursors.WaitCursor;

				if (!isGridUpdating)
					mainGrid.BeginUpdate();

				this.Project.Groups.RemoveRange(selectedGroups);
			}
			finally
			{
				if (!isGridUpdating)
					mainGrid.EndUpdate();

				Cursor = Cursors.Default;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Only the first selected row's band is checked; band 0 holds the group rows. When nothing
		/// is selected or the selection is in a child band, a new empty list is returned, never
		/// null.
		/// </summary>
		public List<Group> GetSelectedGroups()
		{
			if (mainGrid.Selected.Rows.Count == 0 || mainGrid.Selected.Rows[0].Band.Index != 0)
				return new List<Group>();

			return mainGrid.GetSourceItems<Group, GroupListDisplayItem>(mainGrid.Selected.Rows);
		}

		/// <summary>
		/// Same pattern as GetSelectedGroups, but the selection must start in the band keyed
		/// "KnowledgeItems", compared ordinally.
		/// </summary>
		public List<KnowledgeItem> GetSelectedKnowledgeItems()
		{
			if (mainGrid.Selected.Rows.Count == 0 || !mainGrid.Selected.Rows[0].Band.Key.Equals("KnowledgeItems", StringComparison.Ordinal))
				return new List<KnowledgeItem>();

			return mainGrid.GetSourceItems<KnowledgeItem, GroupListKnowledgeItemDisplayItem>(mainGrid.Selected.Rows);
		}

		/// <summary>
		/// Same pattern, for selections starting in the band keyed "References".
		/// </summary>
		public List<Reference> GetSelectedReferences()
		{
			if (mainGrid.Selected.Rows.Count == 0 || !mainGrid.Selected.Rows[0].Band.Key.Equals("References", StringComparison.Ordinal))
				return new List<Reference>();

			return mainGrid.GetSourceItems<Reference, KeyedEntityListReferenceDisplayItem>(mainGrid.Selected.Rows);
		}

		/// <summary>
		/// Sets the captions shown above each group's knowledge-item and reference child lists, and
		/// the go-to box placeholder.
		/// </summary>
		public override void Localize()
		{
			mainGrid.DisplayLayout.Bands["KnowledgeItems"].Header.Caption = Entities.Group_KnowledgeItems;
			mainGrid.DisplayLayout.Bands["References"].Header.Caption = Entities.Group_References;

			goToEditor.DefaultText = Strings.GoTo;

			base.Localize();
		}

		/// <summary>
		/// Runs after the base, so these captions are the last written. The Merge caption is set
		/// only on the Standard toolbar's instance, leaving the menu entries with the shared
		/// caption.
		/// </summary>
		protected override void LocalizeToolbars()
		{
			base.LocalizeToolbars();

			toolbarsManager.Toolbars["Standard"].Tools["Merge"].InstanceProps.Caption = Tools.Merge_ToolbarInstance;
			MainToolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Caption = Tools.ImportFromCitaviProject;
		}

		/// <summary>
		/// true subscribes the type-ahead handler and false unsubscribes it. Calls must alternate,
		/// because two true calls would attach the handler twice.
		/// </summary>
		private void ObserveMainGrid(bool start)
		{
			if (start)
				mainGrid.TypeAheadBufferChanged += mainGrid_TypeAheadBufferChanged;
			else
				mainGrid.TypeAheadBufferChanged -= mainGrid_TypeAheadBufferChanged;
		}
		#endregion

		#region protected override UpdateToolbars
		/// <summary>
		/// Delete, Merge and Paste also require a read-write project. A failure while updating is
		/// sent to telemetry, and the base update still runs.
		/// </summary>
		protected override void UpdateToolbars()
		{
			var projectPermissionResolved = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			try
			{
				toolbarsManager.Tools["EditItem"].SharedProps.Enabled = mainGrid.HasSingleActiveAndSelectedRow();

				var anyRows = mainGrid.Rows.Any();
				toolbarsManager.Tools["CopyWithOptions"].SharedProps.Enabled = anyRows;
				toolbarsManager.Tools["Print"].SharedProps.Enabled = anyRows;
				toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = anyRows;
				toolbarsManager.Tools["SelectUnused"].SharedProps.Enabled = anyRows;
				toolbarsManager.Tools["SaveAs"].SharedProps.Enabled = anyRows;

				// Copy, Delete and Merge act only on group rows, so they are enabled only when the
				// first selected row is in band 0.
				var selectedItems = mainGrid.Selected.Rows.Count != 0 && mainGrid.Selected.Rows[0].Band.Index == 0;

				toolbarsManager.Tools["Copy"].SharedProps.Enabled = selectedItems;
				toolbarsManager.Tools["Delete"].SharedProps.Enabled = projectPermissionResolved && selectedItems;
				toolbarsManager.Tools["Merge"].SharedProps.Enabled = projectPermissionResolved && selectedItems;

				// Paste is enabled only while the clipboard holds a collection of groups.
				toolbarsManager.Tools["Paste"].SharedProps.Enabled = projectPermissionResolved && CitaviClipboard.ContainsEntityCollection<Group>();

				toolbarsManager.Tools["CollapseAll"].SharedProps.Enabled = mainGrid.Rows.Count > 0;
				toolbarsManager.Tools["ExpandAll"].SharedProps.Enabled = mainGrid.Rows.Count > 0;

			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, SeverityLevel.Error);

			}

			base.UpdateToolbars();
		}
		#endregion

		#region protected override PerformCommand

		/// <summary>
		/// The method is async void, and only ImportFromCitaviProject awaits. Exceptions, including
		/// those after the await, are caught below and passed to HandlePerformCommandException.
		/// Cases that return early skip base.PerformCommand. Unknown keys are reported with a null
		/// exception and still reach the base.
		/// </summary>
		protected override async void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "ApplyRelatedReferencesAsSelection":
					{
						// Flattens the references of all selected groups. Distinct drops
						// references shared by several groups. The main form switches to the
						// reference editor and gets a filter listing exactly these references.
						var references = GetSelectedGroups().SelectMany((group) => group.References, (group, reference) => reference).Distinct();
						var mainForm = ProjectShell.PrimaryMainForm;
						mainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
						var referenceFilter = new ReferenceFilter(references, Tools.ListOfGroups, false);
						mainForm.ReferenceEditorFilterSet.Filters.Add(referenceFilter);
						Program.ActivateForm(mainForm);
						break;
					}
					case "Close":
					{
						Close();
						break;
					}
					case "CollapseAll":
					{
						mainGrid.Rows.CollapseAll(true);
						break;
					}
					case "Copy":
					{
						Copy();
						break;
					}
					case "CopyWithOptions":
					{
						using (var dialog = new GroupListOutputOptionsDialog(this, OutputOption.Clipboard))
							dialog.ShowDialog(this);
						break;
					}
					// Copy runs before Delete, and Delete still asks for confirmation. Cancelling
					// therefore leaves the groups on the clipboard while keeping them in the
					// project.
					case "Cut":
					{
						Copy();
						Delete();
						break;
					}
					case "Delete":
					{
						Delete();
						break;
					}
					case "EditItem":
					{
						// The return skips base.PerformCommand when no row is active; so do the
						// returns in each branch below.
						if (mainGrid.ActiveRow == null) return;

						if (mainGrid.ActiveRow.Band.Index == 0)
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								var group = mainGrid.ActiveRow.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal) ?
									mainGrid.GetSourceItem<Group, GroupListDisplayItem>(mainGrid.ActiveRow.ParentRow) :
									mainGrid.GetSourceItem<Group, GroupListDisplayItem>(mainGrid.ActiveRow);

								if (group == null) return;
								ProjectShell.ShowGroupForm(group);
								return;
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						else if (mainGrid.ActiveRow.Band.Key.Equals("KnowledgeItems", StringComparison.Ordinal))
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								var item = mainGrid.GetSourceItem<KnowledgeItem, GroupListKnowledgeItemDisplayItem>(mainGrid.ActiveRow);

								if (item == null) return;

								// Opens the existing knowledge item's form with this window as
								// owner; the finally resets the cursor after the return.
								ProjectShell.ShowKnowledgeItemFormForExistingItem(this, item);
								return;
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						else if (mainGrid.ActiveRow.Band.Key.Equals("References", StringComparison.Ordinal))
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								var reference = mainGrid.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>(mainGrid.ActiveRow);

								if (reference == null) return;

								// Makes the reference active in the primary main form and brings
								// that form to the front.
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
					}
					case "ExpandAll":
					{
						mainGrid.Rows.ExpandAll(true);
						break;
					}
					case "GoTo":
					{
						goToEditor.Focus();
						break;
					}
					case "ImportFromCitaviProject":
					{
						await ProjectShell.ImportGroups(this);
						break;
					}
					case "Merge":
					{

						Group source = null;
						Group target = null;

						var selectedItems = GetSelectedGroups();

						// The merge dialog handles at most two groups. With three or more, the
						// user is told to merge them by drag and drop instead.
						if (selectedItems.Count > 2)
						{
							MessageBox.Show(this, Strings.MergeMultipleItemsWithDragAndDrop, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}


						using (var mergeItemsDialog = new MergeItemsDialog(this))
						{

							// With zero or one selected group the missing slots are null, so the
							// dialog opens partly or entirely unfilled.
							var firstItem = !selectedItems.Any() ? null : selectedItems[0];
							var secondItem = selectedItems.Count < 2 ? null : selectedItems[1];

							mergeItemsDialog.MergeGroups(firstItem, secondItem);

							if (mergeItemsDialog.ShowDialog(this) == DialogResult.OK)
							{
								source = (Group)mergeItemsDialog.Source;
								target = (Group)mergeItemsDialog.Target;
							}
						}

						// A merge happens only when the dialog returned OK and yielded both
						// groups. The source is merged into the target, and the target row is then
						// reselected.
						if (source != null && target != null)
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								target.Merge(source);
								mainGrid.ActivateAndSelectRowWithListObject<Group, GroupListDisplayItem>(target);
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						break;
					}
					case "New":
					{
						// A disabled tool can still arrive here, for example through its Ctrl+N
						// shortcut. OnLoad disables New for projects that are not read-write, and
						// this check keeps it from opening the group form.
						if (!toolbarsManager.Tools["New"].SharedProps.Enabled)
							return;
						ProjectShell.ShowGroupForm(null);
						break;
					}
					case "Paste":
					{
						try
						{
							Cursor = Cursors.WaitCursor;
							var data = CitaviClipboard.GetEntityCollection<Group>();
							// Item1 of the clipboard data holds the groups. A failure is logged as
							// a warning and its message shown, rather than being passed to the
							// outer handler.
							this.Project.Groups.AddRange(data.Item1.ToList());
						}
						catch (Exception exception)
						{
							Telemetry.TrackException(exception, SeverityLevel.Warning);
							MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;
					}
					case "Print":
					{
						using (var dialog = new GroupListOutputOptionsDialog(this, OutputOption.Printer))
							dialog.ShowDialog(this);
						break;
					}
					case "SaveAs":
					{
						using (var dialog = new GroupListOutputOptionsDialog(this, OutputOption.File))
							dialog.ShowDialog(this);
						break;
					}
					case "SelectAll":
					{
						// The old selection is cleared with grid events disabled, and the previous
						// event state is restored even on failure.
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

						// If no row is active, the first row becomes active. If a child row is
						// active, activation moves to its parent group row.
						if (mainGrid.ActiveRow == null)
						{
							if (mainGrid.Rows.Any())
								mainGrid.ActiveRow = mainGrid.Rows[0];
						}
						else if (mainGrid.ActiveRow.Band.Index != 0)
							mainGrid.ActiveRow = mainGrid.ActiveRow.ParentRow;

						break;
					}
					case "SelectUnused":
					{
						// The previous cursor is saved so it can be restored afterwards, rather
						// than forcing the default cursor.
						var cursor = Cursor;

						try
						{
							Cursor = Cursors.WaitCursor;
							// "Unused" uses the same rule as Delete's plain confirmation: no
							// references and no knowledge items.
							var unused = Project.Groups
								.Where(group => !group.References.Any() && !group.KnowledgeItems.Any())
								.ToList();

							if (unused.Any())
							{
								var isGridUpdating = mainGrid.IsUpdating;
								var rows = new List<UltraGridRow>();

								try
								{
									if (!isGridUpdating)
										mainGrid.BeginUpdate();

									// lookup the underlying rows corresponding to these groups
									foreach (var item in unused)
									{
										// Each group's index in Project.Groups is used as a list
										// index in the grid. Groups without an index or a matching
										// row are skipped, so the reported count can be lower than
										// the number of unused groups. For example, five unused
										// groups with one unmatched row report four.
										var index = Project.Groups.IndexOf(item);

										if (index == -1) continue;

										var row = mainGrid.Rows.GetRowWithListIndex(index);

										if (row != null) rows.Add(row);
									}

									mainGrid.Selected.Rows.Clear();
									mainGrid.Selected.Rows.AddRange(rows.ToArray(), preserveSelection: true, setLastItemActive: true);
								}
								finally
								{
									if (!isGridUpdating)
										mainGrid.EndUpdate();
								}

								if (mainGrid.Selected.Rows.Count != 0)
									mainGrid.ActiveRow = mainGrid.Selected.Rows[0];

								var message = Strings.UnusedRecordsFoundAndSelected_Smart.FormatSmart(rows.Count());
								MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							else
								MessageBox.Show(this, Strings.NoUnusedRecordsFound, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						finally
						{
							Cursor = cursor;
						}
						break;
					}
					case "WindowList":
					{
						ProjectShell.ActivateWindowListForm(this, listToolItem);
						break;
					}
					// Does nothing here; the designer creates the Search tool disabled and hidden.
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
		#endregion

		#region Event Handlers
		/// <summary>
		/// On OK, the group picked in the drop-down is selected in the grid. Focus returns to the
		/// grid in every case, including Cancel.
		/// </summary>
		private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				var goToDialog = e.DropDownCustomForm as GoToDropDownForm;

				if (goToDialog == null) return;

				var group = goToDialog.SelectedGroup;

				if (group == null) return;

				try
				{
					Cursor = Cursors.WaitCursor;
					mainGrid.ActivateAndSelectRowWithListObject<Group, GroupListDisplayItem>(group);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}

			// Otherwise we could delete a deactivated selected group item with the DEL-key
			mainGrid.Focus();
		}

		/// <summary>
		/// A new go-to form is built each time the drop-down opens, restricted to groups.
		/// </summary>
		private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var goToDropDownForm = new GoToDropDownForm(this);
			goToDropDownForm.GoToType = GoToType.Group;
			e.DropDownCustomForm = goToDropDownForm;
		}

		/// <summary>
		/// Escape returns focus to the grid only while the go-to box is empty; with text present,
		/// the key is left to the editor.
		/// </summary>
		private void goToEditor_KeyDown(object sender, KeyEventArgs e)
		{
			// If the text is empty
			if (!string.IsNullOrEmpty(goToEditor.Text)) return;

			switch (e.KeyCode)
			{
				case Keys.Escape:
					{
						e.Handled = true;
						mainGrid.Focus();
						break;
					}
			}
		}

		/// <summary>
		/// Clearing the text closes the drop-down. Text reopens it only when the editor reports it
		/// should act as a filter.
		/// </summary>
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

		/// <summary>
		/// Mirrors the EditItem command for a double-clicked row. Group rows and
		/// additional-information rows open the group form, the latter through their parent row.
		/// Knowledge items open their form, and references are made active in the main form.
		/// </summary>
		private void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			if (e.Row.Band.Index == 0 || e.Row.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal))
			{
				try
				{
					Cursor = Cursors.WaitCursor;
					var group = e.Row.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal) ?
						mainGrid.GetSourceItem<Group, GroupListDisplayItem>(e.Row.ParentRow) :
						mainGrid.GetSourceItem<Group, GroupListDisplayItem>(e.Row);

					if (group == null) return;
					ProjectShell.ShowGroupForm(group);
				}
				finally
				{
					Cursor = Cursors.Default;
				}

			}
			else if (e.Row.Band.Key.Equals("KnowledgeItems", StringComparison.Ordinal))
			{
				try
				{
					Cursor = Cursors.WaitCursor;
					var item = mainGrid.GetSourceItem<KnowledgeItem, GroupListKnowledgeItemDisplayItem>(e.Row);

					if (item == null) return;

					ProjectShell.ShowKnowledgeItemFormForExistingItem(this, item);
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
					var reference = mainGrid.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>(e.Row);

					if (reference == null) return;

					ProjectShell.PrimaryMainForm.ActiveReference = reference;
					Program.ActivateForm(ProjectShell.PrimaryMainForm);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// A drop is accepted only if it carries the entity helper, the project is read-write and
		/// the dragged entities belong to this project. A row in a child band resolves to its
		/// parent group. Dropping onto one of the dragged groups is refused. The finally clears the
		/// highlight on every path.
		/// </summary>
		private void mainGrid_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)) &&
					Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite &&
					(e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper).GetProject() == Project)
				{
					var groups = (e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper).GetGroups()?.ToList();

					if (groups != null && groups.Any())
					{
						var point = mainGrid.PointToClient(new Point(e.X, e.Y));
						var row = mainGrid.GetRowFromPoint(point);

						if (row != null)
						{
							if (row.Band.Index > 0) row = row.ParentRow;
							var group = mainGrid.GetSourceItem<Group, GroupListDisplayItem>(row);

							if (!groups.Contains(group))
							{
								// Version 6 and above is Windows Vista or later, where the shell
								// drop-target helper draws the drag image and must be told about
								// the drop.
								if (Environment.OSVersion.Version.Major >= 6)
									DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

								var confirmed = true;

								if (Program.Settings.Warnings.MergeGroupsDragDrop)
								{
									using (var dialog = new CitaviMessageBox(this))
									{
										dialog.Icon = MessageBoxIcon.Warning;

										// A single dragged group is named in the message; several
										// are described by their count beside the target.
										if (groups.Count == 1)
										{
											dialog.Description = string.Format(Strings.MergeGroups_DragDropMessage, group, groups.First());
										}
										else
										{
											dialog.Description = string.Format(Strings.MergeGroups_DragDropMessage_Multi, group, groups.Count);
										}

										dialog.DontShowAgainCheckBox.Visible = true;

										confirmed = dialog.ShowDialog(this) == DialogResult.OK;

										// "Don't show again" is stored only when the user
										// confirms. Cancelling keeps the warning enabled.
										if (confirmed)
											Program.Settings.Warnings.MergeGroupsDragDrop = !dialog.DontShowAgainCheckBox.Checked;

									}
								}

								if (confirmed)
								{
									// All dragged groups are merged into the group under the
									// pointer. The return skips resetting the effect to None.
									group.Merge(groups);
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
				if (_dragOverRow != null) _dragOverRow.Appearance.Reset();
				_dragOverRow = null;
			}
		}

		private void mainGrid_DragEnter(object sender, DragEventArgs e)
		{
			// For projects that are not read-write, the shell helper is not told about the drag at
			// all.
			if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
				return;

			if (Environment.OSVersion.Version.Major >= 6)
				DropTargetHelper.DragEnter(mainGrid, e.Data, new Point(e.X, e.Y), e.Effect);
		}

		/// <summary>
		/// Removes the target highlight when the drag leaves the grid, so no row stays coloured.
		/// </summary>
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
			if (e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)) &&
				Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite &&
				(e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper).GetProject() == Project)
			{
				var groups = (e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper).GetGroups();

				if (groups != null && groups.Any())
				{
					var clientPoint = mainGrid.PointToClient(new Point(e.X, e.Y));

					// Within 20 pixels of the top or bottom edge, each DragOver event scrolls one
					// line, so the user can reach rows outside the view.
					if (clientPoint.Y < 20)
					{
						mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
					}
					else if (clientPoint.Y > mainGrid.Height - 20)
					{
						mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);
					}

					var row = mainGrid.GetRowFromPoint(clientPoint);

					// Hovering over a group's knowledge items or references targets that group
					// itself.
					if (row != null && row.Band.Index > 0) row = row.ParentRow;

					var hint = false;

					// The highlight and the drop description change only when the target row
					// changes. hint limits SetDropDescription to those moments.
					if (row != _dragOverRow)
					{
						hint = true;

						if (_dragOverRow != null) _dragOverRow.Appearance.Reset();

						if (row != null)
						{
							_dragOverRow = row;
							_dragOverRow.Appearance.BackColor = KnownColors.MarkupDuplicates;
						}
					}

					if (row != null)
					{
						var group = mainGrid.GetSourceItem<Group, GroupListDisplayItem>(row);

						// you cannot merge with yourself!
						if (!groups.Contains(group))
						{
							e.Effect = DragDropEffects.Move;

							if (Environment.OSVersion.Version.Major >= 6)
							{
								if (hint)
									e.Data.SetDropDescription((DropImageType)e.Effect, Strings.MergeAs + " %1", group.FullName.Truncate(40, true));

								DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
							}

							return;
						}
					}
				}
			}

			e.Effect = DragDropEffects.None;

			if (Environment.OSVersion.Version.Major >= 6)
			{
				e.Data.SetDropDescription((DropImageType)e.Effect, null, null);
				DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
			}
		}

		/// <summary>
		/// Escape pressed in the grid closes the whole window; the character is compared with the
		/// Escape key code, 27.
		/// </summary>
		private void mainGrid_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (int)Keys.Escape) Close();
		}

		/// <summary>
		/// Dragging is cancelled for more than 20 rows or for a selection that does not start on
		/// group rows. The shell drag image shows the group icon and the first group's name, padded
		/// on all sides and capped at 300 pixels wide. For example, a 16-pixel icon, padding 3 and
		/// 400-pixel text give min(300, 16+6+400) = 300.
		/// </summary>
		private void mainGrid_SelectionDrag(object sender, CancelEventArgs e)
		{
			if (mainGrid.Selected.Rows.Count > 20 || mainGrid.Selected.Rows[0].Band.Index != 0)
			{
				e.Cancel = true;
				return;
			}

			var selectedGroups = mainGrid.GetSourceItems<Group, GroupListDisplayItem>(mainGrid.Selected.Rows);
			var epw = new CitaviEntityDragDropHelper(selectedGroups);

			if (Environment.OSVersion.Version.Major >= 6)
			{
				var padding = Control2.ScaleX(3);
				var image = Properties.Resources.Group;
				var size = TextRenderer.MeasureText(selectedGroups.First().FullName, Font);
				var imageSize = new Size(Math.Min(300, image.Width + padding * 2 + size.Width), Math.Max(image.Height, size.Height) + padding * 2);

				using (var bitmap = new Bitmap(imageSize.Width, imageSize.Height))
				{
					using (var graphics = Graphics.FromImage(bitmap))
					{
						graphics.Clear(ColorScheme.Middle);
						graphics.DrawImage(image, new Point(padding, (imageSize.Height - image.Height) / 2));
						var textStartX = image.Width + padding * 2;
						var rectangle = new Rectangle(textStartX, 0, imageSize.Width - textStartX, imageSize.Height);

						TextRenderer.DrawText(graphics, selectedGroups.First().FullName, Font, rectangle, Color.Black,
							ColorScheme.Middle, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

					}

					// The hotspot lies 50 scaled pixels in from the right edge and below the
					// image, so the image trails above the pointer.
					var dragCursorPoint = new Point(bitmap.Width - Control2.ScaleX(50), bitmap.Height * 2);

					DragSourceHelper.DoDragDrop(mainGrid, bitmap, dragCursorPoint, DragDropEffects.Move, new KeyValuePair<string, object>(typeof(CitaviEntityDragDropHelper).FullName, epw));
				}
			}
			else
			{
				// Before Vista the plain WinForms drag is used, without a custom image.
				mainGrid.DoDragDrop(epw, DragDropEffects.Move);
			}
		}

		/// <summary>
		/// While the grid's type-ahead buffer has text, it is mirrored into the go-to box, which is
		/// disabled. An empty buffer clears the box and re-enables it.
		/// </summary>
		private void mainGrid_TypeAheadBufferChanged(TypeAheadBufferChangedEventArgs e)
		{
			var textBuffer = e.TypeAheadBuffer;

			if (string.IsNullOrEmpty(textBuffer))
			{
				goToEditor.ResetText();
				goToEditor.Enabled = true;
			}
			else
			{
				goToEditor.Text = textBuffer;
				goToEditor.Enabled = false;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Tells add-ons that they are hosted in the group list window.
		/// </summary>
		protected override AddOnHostingForm AddOnHostingForm { get { return AddOnHostingForm.GroupList; } }

		/// <summary>
		/// Wraps the main menu or the Standard toolbar for callers. Any other id returns null.
		/// </summary>
		public GroupListCommandbar GetCommandbar(GroupListCommandbarId id)
		{
			switch (id)
			{
				case GroupListCommandbarId.Menu: return new GroupListCommandbar(toolbarsManager.Toolbars["Menu"]);
				case GroupListCommandbarId.Toolbar: return new GroupListCommandbar(toolbarsManager.Toolbars["Standard"]);
			}

			return null;
		}

		/// <summary>
		/// Exposes the designer's toolbarsManager, hidden from IntelliSense. LocalizeToolbars uses
		/// it for the import caption.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ToolbarsManager MainToolbarsManager => toolbarsManager;
		#endregion
	}
}
