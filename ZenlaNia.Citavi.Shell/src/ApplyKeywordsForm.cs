/*
 * Lets the user edit the keyword list of one reference or knowledge item by moving keywords
 * between a grid of all project keywords (left) and a grid of the chosen ones (right). The
 * constructors store the entity, and OnLoad subscribes to project collection events and calls
 * Reset, which builds both grid sources. AddKeywords and RemoveKeywords change only the working
 * list _selectedKeywords and set _dirty. Save writes that list into the entity, and OnClosing asks
 * whether to save while _dirty is set. The project event handlers keep the header labels current,
 * close the form without a prompt when its entity disappears, and Dispose detaches them.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public partial class ApplyKeywordsForm : ProjectShellForm, ICitaviEntityDataForm
	{

		#region Fields

		/// <summary>
		/// Sorted binding view over Project.Keywords that feeds the left grid; Reset replaces it.
		/// </summary>
		BindingCollection<Keyword> _allKeywords;
		/// <summary>
		/// Working copy of the entity's keywords, wrapped around a separate NotificationCollection,
		/// so grid edits reach the entity only through Save.
		/// </summary>
		BindingCollection<Keyword> _selectedKeywords;
		ITaggable _originalEntity;
		/// <summary>
		/// Set by adding, removing and project keyword additions; cleared by Reset, Save,
		/// Close(true) and before each forced close, so OnClosing prompts only for unsaved edits.
		/// </summary>
		bool _dirty;
		/// <summary>
		/// Guard that keeps ObserveProjectKeywords from attaching the handler twice or detaching it
		/// when it is not attached.
		/// </summary>
		bool _observingProjectKeywords;

		#endregion

		#region Override Methods

		protected override void OnActivated(EventArgs e)
		{
			// Validates any main form whose keyword editor has focus, so its pending input is
			// processed before this form becomes active.
			foreach (var form in ProjectShell.MainForms)
			{
				if (form.IsKeywordsEditorFocused) form.Validate();
			}

			base.OnActivated(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// A project without read-write permission closes without saving or prompting, even
			// when edits are pending.
			if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite && _dirty)
			{
				if (SystemShutdown)
				{
					Save();
				}
				else
				{
					switch (MessageBox.Show(this, Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
					{
						case DialogResult.Yes:
							Save();
							break;

						case DialogResult.No:
							break;

						case DialogResult.Cancel:
							e.Cancel = true;
							// Cancel keeps this form open and, when the whole shell is closing,
							// sets ClosingCancelled so the shell stops closing as well.
							if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
							break;
					}
				}
			}

			base.OnClosing(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// Ctrl+Right runs AddKeyword and Ctrl+Left runs RemoveKeyword, through PerformCommand.
			toolbarsManagerAll.Tools["AddKeyword"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Right);
			toolbarsManagerSelected.Tools["RemoveKeyword"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Left);


			allKeywordsGrid.DisplayLayout.Appearance.BorderColor = KnownColors.DarkLineGray;
			allKeywordsGrid.DisplayLayout.Appearance.Image = Shell.Properties.Resources.Keyword;

			selectedKeywordsGrid.DisplayLayout.Appearance.BorderColor = KnownColors.DarkLineGray;
			selectedKeywordsGrid.DisplayLayout.Appearance.Image = Shell.Properties.Resources.Keyword;

			ObserveProjectKeywords(true);
			ObserveProjectReferences(true);

			// The knowledge item list is observed only for knowledge items, because
			// AllKnowledgeItems_CollectionChanged casts _originalEntity to KnowledgeItem without a
			// check.
			if (_originalEntity is KnowledgeItem)
				ObserveAllKnowledgeItems(true);

			// Reset reads _originalEntity.Keywords, so every public constructor must supply a
			// non-null entity before the form loads.
			Reset();

			base.OnLoad(e);
		}
		#endregion

		ApplyKeywordsForm(ProjectShell projectShell) : base(projectShell)
		{
			InitializeComponent();
		}
		internal ApplyKeywordsForm(Reference reference, ProjectShell projectShell) : this(projectShell)
		{
			_originalEntity = reference;
		}
		internal ApplyKeywordsForm(KnowledgeItem knowledgeItem, ProjectShell projectShell) : this(projectShell)
		{
			_originalEntity = knowledgeItem;
		}


		/// <summary>
		/// Copies the selected rows first, then adds only Keyword objects not yet in the working
		/// list, and sets _dirty only if at least one is new. It then highlights on the right the
		/// row of every source row, new or not. Example: with A and B selected and B already
		/// assigned, only A is added, but both A and B end up selected and B is scrolled into view.
		/// </summary>
		void AddKeywords()
		{
			if (allKeywordsGrid.Selected.Rows.Count == 0) return;

			var sourceRows = new List<UltraGridRow>(allKeywordsGrid.Selected.Rows.Count);
			foreach (UltraGridRow selectedRow in allKeywordsGrid.Selected.Rows)
				sourceRows.Add(selectedRow);

			if (!sourceRows.Any()) return;

			var keywordsToAdd = sourceRows.ConvertAll(row => row.ListObject as Keyword).FindAll(keyword => keyword != null && !_selectedKeywords.Contains(keyword));
			_dirty = _dirty || keywordsToAdd.Any();

			_selectedKeywords.AddRange(keywordsToAdd);

			selectedKeywordsGrid.Selected.Rows.Clear();

			var highlightedRowsSelected = new List<UltraGridRow>(sourceRows.Count);
			sourceRows.ForEach(row => highlightedRowsSelected.Add(selectedKeywordsGrid.Rows.FirstOrDefault(selectedRow => selectedRow.ListObject == row.ListObject)));

			selectedKeywordsGrid.Selected.Rows.AddRange(highlightedRowsSelected.ToArray());
			selectedKeywordsGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(highlightedRowsSelected[highlightedRowsSelected.Count - 1]);
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			allKeywordsGrid.ChangeColorScheme(colorScheme);
			selectedKeywordsGrid.ChangeColorScheme(colorScheme);

			base.ChangeColorScheme(colorScheme);
		}

		internal void Close(bool force)
		{
			// Clearing _dirty makes OnClosing skip the save prompt, so pending edits are
			// discarded.
			if (force) _dirty = false;

			base.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Detaches the handlers that OnLoad attached; ObserveProjectKeywords does nothing
				// if it never attached.
				ObserveProjectKeywords(false);
				ObserveAllKnowledgeItems(false);
				ObserveProjectReferences(false);

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		void ObserveProjectReferences(bool start)
		{
			if (start)
				Project.References.CollectionChanged += ProjectReferences_CollectionChanged;
			else
				Project.References.CollectionChanged -= ProjectReferences_CollectionChanged;
		}
		void ObserveProjectKeywords(bool start)
		{
			if (start == _observingProjectKeywords)
				return;

			if (start)
			{
				_observingProjectKeywords = true;
				Project.Keywords.CollectionChanged += ProjectKeywords_CollectionChanged;
			}
			else
			{
				_observingProjectKeywords = false;
				Project.Keywords.CollectionChanged -= ProjectKeywords_CollectionChanged;
			}
		}

		void ObserveAllKnowledgeItems(bool start)
		{
			if (start)
				Project.AllKnowledgeItemsFiltered.CollectionChanged += AllKnowledgeItems_CollectionChanged;
			else
				Project.AllKnowledgeItemsFiltered.CollectionChanged -= AllKnowledgeItems_CollectionChanged;
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, allKeywordsLabel, selectedKeywordsLabel, titleLabel, cancelledButton, okButton, addButton, removeButton);
			goToEditor.DefaultText = Strings.GoTo;
			base.Localize();
		}

		/// <summary>
		/// Rebuilds both grid sources from the project and the entity, which discards any unsaved
		/// edits; _dirty is cleared at the end because the working list then matches the entity.
		/// </summary>
		void Reset()
		{
			RefreshLabel();
			// In a modal dialog the entity and reference labels drop their link style.
			if (Modal)
			{
				shortTitleOrCoreStatementLabel.Style = LabelStyle.Default;
				referenceLabel.Style = LabelStyle.Default;
			}

			// AllKeywords
			// Always sort alphabetical and suppress notifications during batch processing

			if (!Project.Keywords.AutoSort)
			{
				Project.Keywords.SuspendNotification();

				Project.Keywords.AutoSort = true;

				Project.Keywords.ResumeNotification(false, false);
			}

			_allKeywords = new BindingCollection<Keyword>(Project.Keywords) { AutoSort = true };
			allKeywordsGrid.DataSource = _allKeywords;

			// The working list is a new collection filled from the entity's keywords, so changes
			// to it do not touch the entity until Save.
			_selectedKeywords = new BindingCollection<Keyword>(new NotificationCollection<Keyword>(false, false, true, true, _originalEntity.Keywords)) { AutoSort = true };
			selectedKeywordsGrid.DataSource = _selectedKeywords;

			_dirty = false;
		}
		void RemoveKeywords()
		{
			if (selectedKeywordsGrid.Selected.Rows.Count == 0) return;

			// Sets _dirty whenever rows are selected, without checking whether any removal took
			// effect.
			foreach (var keyword in selectedKeywordsGrid.Selected.Rows.GetSourceItems<Keyword>()) _selectedKeywords.Remove(keyword);

			_dirty = true;
		}
		/// <summary>
		/// Does nothing when not dirty; otherwise copies the working list into a plain list and
		/// hands it to ReplaceBy, which replaces the entity's keywords as one set.
		/// </summary>
		void Save()
		{
			if (!_dirty) return;

			var keywords = new List<Keyword>(_selectedKeywords.Count);
			foreach (var keyword in _selectedKeywords) keywords.Add(keyword);

			_originalEntity.Keywords.ReplaceBy(keywords);
			_dirty = false;
		}

		protected override void UpdateGui()
		{
			try
			{
				// The arrow buttons are enabled only while their source grid has a selection; any
				// exception is reported to telemetry and swallowed so base.UpdateGui still runs.
				addButton.Enabled = allKeywordsGrid.Selected.Rows.Count != 0;
				removeButton.Enabled = selectedKeywordsGrid.Selected.Rows.Count != 0;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			
			base.UpdateGui();
		}

		protected override void UpdateToolbars()
		{
			// A modal dialog hides and disables New and Edit on the left toolbar; otherwise Edit
			// needs exactly one selected row, as on the right toolbar.
			if (Modal)
			{
				toolbarsManagerAll.Tools["EditKeyword"].SharedProps.Visible = false;
				toolbarsManagerAll.Tools["EditKeyword"].SharedProps.Enabled = false;
				toolbarsManagerAll.Tools["New"].SharedProps.Visible = false;
				toolbarsManagerAll.Tools["New"].SharedProps.Enabled = false;
			}
			else
			{
				toolbarsManagerAll.Tools["EditKeyword"].SharedProps.Enabled = allKeywordsGrid.Selected.Rows.Count == 1;
			}
			toolbarsManagerSelected.Tools["EditKeyword"].SharedProps.Enabled = selectedKeywordsGrid.Selected.Rows.Count == 1;
			base.UpdateToolbars();
		}

		protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "AddKeyword":
						AddKeywords();
						break;

					case "EditKeyword":
						// Both toolbar managers own a tool keyed "EditKeyword", so the tool's
						// manager decides which grid's first selected row is edited; an empty
						// selection returns before base.PerformCommand.
						if (tool.ToolbarsManager == toolbarsManagerAll)
						{
							if (allKeywordsGrid.Selected.Rows.Count == 0) return;
							ProjectShell.ShowKeywordForm(allKeywordsGrid.Selected.Rows[0].GetSourceItem<Keyword>());
						}
						else
						{
							if (selectedKeywordsGrid.Selected.Rows.Count == 0) return;
							ProjectShell.ShowKeywordForm(selectedKeywordsGrid.Selected.Rows[0].GetSourceItem<Keyword>());
						}
						break;

					case "GoTo":
						goToEditor.Focus();
						break;

					case "New":
						ProjectShell.ShowKeywordForm(null);
						break;

					case "RemoveKeyword":
						RemoveKeywords();
						break;

					case "SelectAll":

						// Any active control other than the left grid, including the go-to editor,
						// makes SelectAll select every row of the right grid.
						var control = ControlUtility.GetActiveControlResolved(this);

						if (control == allKeywordsGrid)
						{
							allKeywordsGrid.Selected.Rows.AddRange(allKeywordsGrid.Rows.All);
						}
						else
						{
							selectedKeywordsGrid.Selected.Rows.AddRange(selectedKeywordsGrid.Rows.All);
						}
						break;

					default:
						// Unknown keys are reported with a null exception, and base.PerformCommand
						// still runs afterwards.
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

		/// <summary>
		/// Chooses the label prefix: a Reference gets the reference prefix, a KnowledgeItem with a
		/// parent reference the quotation prefix, one without the thought prefix, and any other
		/// entity gets its bare ToString text.
		/// </summary>
		void RefreshLabel()
		{
			var labelPrefix = default(string);
			var reference = _originalEntity as Reference;
			var knowledgeItem = default(KnowledgeItem);

			if (reference == null)
			{
				knowledgeItem = _originalEntity as KnowledgeItem;
				if (knowledgeItem != null)
				{
					if (knowledgeItem.Reference == null)
						labelPrefix = Strings.EditFormLabelPrefix_Thought;
					else
						labelPrefix = Strings.EditFormLabelPrefix_Quotation;
				}
			}
			else
			{
				labelPrefix = Strings.EditFormLabelPrefix_Reference;
			}

			if (string.IsNullOrEmpty(labelPrefix))
			{
				shortTitleOrCoreStatementLabel.Text = _originalEntity.ToString();
			}
			else
			{
				shortTitleOrCoreStatementLabel.Text = string.Format("{0}: {1}", labelPrefix, _originalEntity.ToString());
			}

			// Without a parent reference the reference line is hidden and the top padding shrinks
			// from the designer's 85 to 70, with the entity label moved to 31 scaled pixels.
			if (knowledgeItem == null || knowledgeItem.Reference == null)
			{
				referenceLabel.Visible = false;
				contentPanel.Padding = new Padding(contentPanel.Padding.Left, 70, contentPanel.Padding.Right, contentPanel.Padding.Bottom);
				titleLabel.Top = 0;
				shortTitleOrCoreStatementLabel.Top = 31.ScaleY();
			}
			else
			{
				referenceLabel.Text = string.Format(ControlTexts.ApplyKeywordsForm_referenceLabel, knowledgeItem.Reference.ToString());
			}
		}

		#region GUI Events
		void addButton_Click(object sender, EventArgs e)
		{
			AddKeywords();
		}

		/// <summary>
		/// The left grid shows only the Name column; the right grid shows only FullName.
		/// </summary>
		void allKeywordsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			foreach (var column in e.Layout.Bands[0].Columns)
			{
				switch (column.Key)
				{
					case nameof(Keyword.Name):
						break;

					default:
						column.Hidden = true;
						break;
				}
			}
		}

		void cancelledButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			// On OK with a chosen keyword, that row is activated and selected in the left grid
			// under a wait cursor; in every case focus returns to the left grid.
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				var goToForm = e.DropDownCustomForm as GoToDropDownForm;
				if (goToForm == null) return;

				var selectedKeyword = goToForm.SelectedKeyword;
				if (selectedKeyword == null) return;

				try
				{
					Cursor = Cursors.WaitCursor;

					allKeywordsGrid.ActivateAndSelectRowWithListObject(selectedKeyword);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}

			allKeywordsGrid.Select();
		}

		void goToEditor_Enter(object sender, EventArgs e)
		{
			// While the go-to editor has focus, Enter and Escape reach the editor instead of
			// triggering OK or Cancel; goToEditor_Leave restores both buttons.
			AcceptButton = null;
			CancelButton = null;
		}

		void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			e.DropDownCustomForm = new GoToDropDownForm(this)
			{
				GoToType = GoToType.Keyword
			};
		}

		void goToEditor_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape with an empty editor moves focus back to the left grid; with text entered,
			// keys are left to the editor.
			if (!string.IsNullOrEmpty(goToEditor.Text))
				return;

			switch (e.KeyCode)
			{
				case Keys.Escape:
					e.Handled = true;
					allKeywordsGrid.Select();
					break;
			}
		}

		void goToEditor_Leave(object sender, EventArgs e)
		{
			AcceptButton = okButton;
			CancelButton = cancelledButton;
		}

		void goToEditor_UserInputChanged(object sender, EventArgs e)
		{
			// Empty input closes the dropdown; typed input opens it only when the editor reports
			// it should act as a filter.
			if (string.IsNullOrEmpty(goToEditor.Text))
			{
				goToEditor.DroppedDown = false;
			}
			else if (goToEditor.ShouldDropDownAsFilterEditor)
			{
				goToEditor.DroppedDown = true;
			}
		}

		void grid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			var grid = sender as ZenlaNia.Controls.UltraGrid;
			var row = grid.GetRowFromPoint(e.Location);
			// Double-clicks outside a row are ignored; on a row the left grid adds and the right
			// grid removes the current selection.
			if (row != null)
			{
				if (grid == allKeywordsGrid)
				{
					AddKeywords();
				}
				else if (grid == selectedKeywordsGrid)
				{
					RemoveKeywords();
				}
			}
		}



		void okButton_Click(object sender, EventArgs e)
		{
			// Save clears _dirty first, so the following Close does not prompt.
			Save();

			Close();
		}

		void ProjectKeywords_CollectionChanged(object sender, CollectionChangedEventArgs<Keyword> e)
		{
			switch (e.ChangeType)
			{
				// Keywords newly added to the project are appended to the working list and
				// highlighted, and _dirty is set from whether any were added.
				case CollectionChangeType.Add:
					var addedKeywords = e.Records.ConvertAll(record => record.Item);
					_dirty = addedKeywords.Count != 0;

					_selectedKeywords.AddRange(addedKeywords);

					selectedKeywordsGrid.Selected.Rows.Clear();

					var highlightedRowsSelected = from keyword in addedKeywords
												  from selectedRow in selectedKeywordsGrid.Rows
												  where selectedRow.ListObject == keyword
												  select selectedRow;

					selectedKeywordsGrid.Selected.Rows.AddRange(highlightedRowsSelected.ToArray());
					selectedKeywordsGrid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(highlightedRowsSelected.Last());
					break;

				case CollectionChangeType.Remove:
					var deletedKeywords = e.Records.ConvertAll(record => record.Item);
					// Keywords deleted from the project leave the working list; nothing happens
					// unless some of them were assigned, and _dirty is left unchanged.
					var keywordsToRemove = _selectedKeywords.Where(keyword => deletedKeywords.Contains(keyword)).ToList();
					if (!keywordsToRemove.Any()) return;

					_selectedKeywords.RemoveRange(keywordsToRemove);
					break;
			}
		}
		void ProjectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
		{
			// The reference to watch is the entity itself or the knowledge item's parent; it is
			// null for a knowledge item without a reference.
			var currentReference = _originalEntity as Reference;
			var knowledgeItem = _originalEntity as KnowledgeItem;
			if (knowledgeItem != null) currentReference = knowledgeItem.Reference;

			switch (e.ChangeType)
			{
				case CollectionChangeType.Update:
					if (!e.HasRecords) return;
					var record = e.Records.FirstOrDefault(rec => rec.Item == currentReference);
					if (record == null || record.Trigger == null) break;

					// Only a change of the short title updates the label and the form text.
					if (record.Trigger.Property == ReferencePropertyDescriptor.ShortTitle)
					{
						RefreshLabel();
						LocalizeFormText();
					}
					break;

				case CollectionChangeType.Remove:
					if (!e.HasRecords) return;
					if (!e.Records.Any(rec => rec.Item == currentReference)) return;
					// Deleting the watched reference closes the form without a prompt, discarding
					// unsaved edits.
					_dirty = false;
					Close();
					break;

				case CollectionChangeType.Reset:
					// After a reset the form closes if the watched reference left the project;
					// otherwise it only refreshes its texts.
					if (currentReference != null && !Project.References.Contains(currentReference))
					{
						_dirty = false;
						Close();
					}
					else
					{
						RefreshLabel();
						LocalizeFormText();
					}
					break;
			}
		}
		void AllKnowledgeItems_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItem> e)
		{
			var knowledgeItem = (KnowledgeItem)_originalEntity;

			switch (e.ChangeType)
			{
				case CollectionChangeType.Update:
					if (!e.HasRecords) return;
					var record = e.Records.FirstOrDefault(item => item.Item == knowledgeItem);
					if (record == null || record.Trigger == null) break;

					if (record.Trigger.Property == KnowledgeItemPropertyDescriptor.CoreStatement)
					{
						RefreshLabel();
						LocalizeFormText();
					}
					break;

				case CollectionChangeType.Remove:
					if (!e.HasRecords) return;
					if (!e.Records.Any(rec => rec.Item == knowledgeItem)) return;
					_dirty = false;
					Close();
					break;

				case CollectionChangeType.Reset:
					// The labels are refreshed after a reset whether or not the form was closed
					// because the item left the filtered list.
					if (!Project.AllKnowledgeItemsFiltered.Contains(knowledgeItem))
					{
						_dirty = false;
						Close();
					}

					RefreshLabel();
					LocalizeFormText();

					break;
			}
		}

		void referenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// The wait cursor is reset in finally, even when there is no parent reference to
				// show.
				Cursor = Cursors.WaitCursor;

				var knowledgeItem = _originalEntity as KnowledgeItem;
				if (knowledgeItem == null || knowledgeItem.Reference == null) return;

				ProjectShell.ShowCitaviEntity(knowledgeItem.Reference);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		void selectedKeywordsGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			foreach (var column in e.Layout.Bands[0].Columns)
			{
				switch (column.Key)
				{
					case nameof(Keyword.FullName):
						break;

					default:
						column.Hidden = true;
						break;
				}
			}
		}

		void shortTitleOrCoreStatementLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;

				ProjectShell.ShowCitaviEntity(_originalEntity);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		void removeButton_Click(object sender, EventArgs e)
		{
			RemoveKeywords();
		}
		#endregion

		/// <summary>
		/// Original and working entity are the same object, because pending edits live in
		/// _selectedKeywords rather than in a copy of the entity.
		/// </summary>
		ICitaviEntity ICitaviEntityDataForm.OriginalEntity
		{
			get { return _originalEntity; }
		}

		ICitaviEntity ICitaviEntityDataForm.WorkingEntity
		{
			get { return _originalEntity; }
		}

		ICitaviPropertyDescriptor ICitaviEntityDataForm.Property
		{
			get
			{
				if (_originalEntity == null) return null;
				return _originalEntity.Property;
			}
		}
	}
}
