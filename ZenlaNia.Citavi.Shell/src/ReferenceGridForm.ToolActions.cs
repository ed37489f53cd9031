/*
 * Runs the reference grid's toolbar commands and keeps the toolbar state in step with the grid.
 * UpdateToolbars enables or shows tools based on write permission, selection, grid rows, filter
 * state and the primary main form's command state. Copy, cut, paste and select-all act on the text
 * of the active cell when it is in edit mode, and on the selected references otherwise.
 * UpdateToolbars uses the same edit-mode test. The filter commands change the parent main form's
 * ReferenceEditorFilterSet. Longer commands show a wait cursor and restore it in a finally block.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using SWF = System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public sealed partial class ReferenceGridForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Methods

		#region Protected Methods

		/// <summary>
		/// Any exception from the tool updates is sent to telemetry and swallowed, so
		/// base.UpdateToolbars below still runs; tools after the failing line keep their previous
		/// state.
		/// </summary>
		protected override void UpdateToolbars()
		{
			try
			{
				// Only ReadWrite counts as write access; any other resolved permission takes the
				// read-only branch, which updates just Copy and Select All.
				var hasPermissions = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
				var hasSelectedItems = GetSelectedReferences().Any();
				var hasItems = mainGrid.Rows.Any();

				// Update-from-Excel is hidden without write access, but its enabled state depends
				// only on the grid having rows.
				toolbarsManager.Tools[UpdateFromExcelKey].SharedProps.Visible = hasPermissions;
				toolbarsManager.Tools[UpdateFromExcelKey].SharedProps.Enabled = hasItems;


				if (hasPermissions)
				{
					// While a cell is edited, Copy follows the text selection inside the cell, and
					// Delete and Select All stay enabled because they act on that text.
					if (mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
					{
						toolbarsManager.Tools["Copy"].SharedProps.Enabled = mainGrid.ActiveCell.SelText.Length > 0;
						toolbarsManager.Tools[DeleteKey].SharedProps.Enabled = true;
						toolbarsManager.Tools[SelectAllKey].SharedProps.Enabled = true;
					}
					else
					{
						toolbarsManager.Tools["Copy"].SharedProps.Enabled = hasSelectedItems;
						toolbarsManager.Tools[DeleteKey].SharedProps.Enabled = hasSelectedItems;
						toolbarsManager.Tools[SelectAllKey].SharedProps.Enabled = hasItems;
					}

					toolbarsManager.Tools[BatchAddPrivateCollectionLocationKey].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[BatchAssignCategoriesKey].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[BatchApplyGroupsKey].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[BatchApplyKeywordsKey].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[BatchAddTaskKey].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[BatchRemoveCategoriesKey].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[BatchRemoveGroupsKey].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[BatchRemoveKeywordsKey].SharedProps.Enabled = hasSelectedItems;
					// Duplicate needs exactly one selected grid row, not just a non-empty
					// reference selection.
					toolbarsManager.Tools[DuplicateKey].SharedProps.Enabled = hasSelectedItems && mainGrid.Selected.Rows.Count == 1;
					// These project-wide tools check every reference in the project, not the grid
					// rows, so they stay enabled even when a filter hides every row.
					toolbarsManager.Tools["LookupFullText"].SharedProps.Enabled = this.Project.References.Any();
					// Paste is enabled only when the clipboard holds a reference collection.
					toolbarsManager.Tools[PasteKey].SharedProps.Enabled = CitaviClipboard.ContainsEntityCollection<Reference>();
					toolbarsManager.Tools[RemoveAllLabels1Key].SharedProps.Enabled = this.Project.References.Any();
					toolbarsManager.Tools[RemoveAllLabels2Key].SharedProps.Enabled = this.Project.References.Any();
					toolbarsManager.Tools[RemoveLabel1Key].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[RemoveLabel2Key].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[SetLabel1Key].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[SetLabel2Key].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[ShowReferenceTypeSelectionDialogKey].SharedProps.Enabled = hasSelectedItems;
				}
				else
				{
					toolbarsManager.Tools["Copy"].SharedProps.Enabled = hasSelectedItems;
					toolbarsManager.Tools[SelectAllKey].SharedProps.Enabled = hasItems;
				}

				toolbarsManager.Tools[ClearFilterKey].SharedProps.Enabled = this.HasFilter;
				toolbarsManager.Tools["CopyOrMoveReferencesToProject"].SharedProps.Enabled = hasItems;
				toolbarsManager.Tools["FilterDuplicates"].SharedProps.Enabled = hasItems;
				toolbarsManager.Tools["InvertFilter"].SharedProps.Enabled = this.HasFilter;
				toolbarsManager.Tools["OpenUrlLink"].SharedProps.Enabled = hasSelectedItems;
				toolbarsManager.Tools["ReferencesExportToExcel"].SharedProps.Enabled = hasItems;
				toolbarsManager.Tools["RemoveSelectedReferencesFromFilter"].SharedProps.Enabled = hasSelectedItems;
				toolbarsManager.Tools["ViewGroupsCollapseAll"].SharedProps.Enabled = mainGrid.IsGrouped;
				toolbarsManager.Tools["ViewGroupsExpandAll"].SharedProps.Enabled = mainGrid.IsGrouped;

				// The placeholder tools mirror the primary main form's command state; Copy
				// Placeholder is also hidden when the preferred editor is
				// AddressableTextEditorAAWord.
				toolbarsManager.Tools["CitationPlaceholderMenu"].SharedProps.Visible = ProjectShell.PrimaryMainForm.IsCommandEnabled(MainFormCommand.CitationPlaceholderMenu);
				toolbarsManager.Tools["InsertPlaceholder"].SharedProps.Enabled = ProjectShell.PrimaryMainForm.IsCommandEnabled(MainFormCommand.InsertPlaceholder);
				toolbarsManager.Tools["InsertPlaceholderAsFootnote"].SharedProps.Enabled = ProjectShell.PrimaryMainForm.IsCommandEnabled(MainFormCommand.InsertPlaceholderAsFootnote);
				toolbarsManager.Tools[CopyPlaceholderKey].SharedProps.Enabled = ProjectShell.PrimaryMainForm.IsCommandEnabled(MainFormCommand.CopyPlaceholder);
				toolbarsManager.Tools[CopyPlaceholderKey].SharedProps.Visible = Program.PreferredTextEditor.EditorType != AddressableTextEditorType.AddressableTextEditorAAWord;



			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			base.UpdateToolbars();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Toggles the AllowUpdate setting. When it is currently off and the warning is still
		/// enabled, an info box is shown first. Its "don't show again" box starts checked, so
		/// closing it unchanged turns the warning off for later calls. The toggle happens whatever
		/// the dialog returns.
		/// </summary>
		private void PerformAllowUpdate()
		{
			if (!Program.Settings.ReferenceGridForm.AllowUpdate && Program.Settings.Warnings.ReferenceGridForm_AllowUpdateInfo)
			{
				using (var citaviMessageBox = new CitaviMessageBox(this))
				{
					citaviMessageBox.Description = Strings.ReferenceGridForm_AllowUpdateInfo;
					citaviMessageBox.Icon = SWF.MessageBoxIcon.Asterisk;
					citaviMessageBox.DontShowAgainCheckBox.Visible = true;
					citaviMessageBox.DontShowAgainCheckBox.Checked = true;
					citaviMessageBox.HideCancelButton();
					citaviMessageBox.ShowDialog(this);

					Program.Settings.Warnings.ReferenceGridForm_AllowUpdateInfo = !citaviMessageBox.DontShowAgainCheckBox.Checked;
				}
			}

			Program.Settings.ReferenceGridForm.AllowUpdate = !Program.Settings.ReferenceGridForm.AllowUpdate;
		}

		/// <summary>
		/// In edit mode an empty text selection returns without touching the clipboard.
		/// </summary>
		private void PerformCopy()
		{
			if (mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
			{
				if (string.IsNullOrEmpty(mainGrid.ActiveCell.SelText))
					return;

				SWF.Clipboard2.SetText(mainGrid.ActiveCell.SelText);
			}
			else
				ReferenceCollectionUtility.CopyToClipboard(GetSelectedReferences(), this);
		}

		/// <summary>
		/// Copying happens before deleting, so the clipboard receives the references that are then
		/// removed; both calls get the same list.
		/// </summary>
		private void PerformCut()
		{
			if (mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
			{
				if (string.IsNullOrEmpty(mainGrid.ActiveCell.SelText))
					return;

				SWF.Clipboard2.SetText(mainGrid.ActiveCell.SelText);
				mainGrid.ActiveCell.SelText = string.Empty;
			}
			else
			{
				var references = GetSelectedReferences();
				ReferenceCollectionUtility.CopyToClipboard(references, this);
				ReferenceCollectionUtility.DeleteFromProject(references, this);
			}
		}

		/// <summary>
		/// Duplicates only the first selected reference, adds the copy to the project and selects
		/// its row. If none is selected, it returns.
		/// </summary>
		private void PerformDuplicate()
		{
			var selectedReferences	= GetSelectedReferences();

			if (!selectedReferences.Any())
				return;

			var referenceForDuplicate = selectedReferences[0];

			// If the cover or any location or quotation address is still attaching or waiting for
			// a server transaction, the method returns without duplicating. The cover is checked
			// first; the collections are scanned only when the cover status does not match.
			var hasLinkedResources = referenceForDuplicate.CoverPath.LinkedResourceStatus switch
			{
				LinkedResourceStatus.Attaching or LinkedResourceStatus.WaitingForServerTransaction => true,
				_ => referenceForDuplicate.Locations.Any(i => i.Address.LinkedResourceStatus == LinkedResourceStatus.Attaching || i.Address.LinkedResourceStatus == LinkedResourceStatus.WaitingForServerTransaction) || referenceForDuplicate.Quotations.Any(i => i.Address.LinkedResourceStatus == LinkedResourceStatus.Attaching || i.Address.LinkedResourceStatus == LinkedResourceStatus.WaitingForServerTransaction)
			};

			if (hasLinkedResources)
			{
				return;
			}
			
			try
			{
				Cursor = SWF.Cursors.WaitCursor;

				var referenceCopy = Project.References.Add(selectedReferences[0].Duplicate());

				ZenlaNia.Controls.UltraGridUtility.ActivateAndSelectRowWithListObject<Reference, ReferenceTableDisplayItem>(this.mainGrid, referenceCopy);
			}
			finally
			{
				Cursor = SWF.Cursors.Default;
			}
		}

		/// <summary>
		/// Nothing happens when a cell is being edited, no row is active, the active row is a
		/// group-by row, or the row has no source reference. Otherwise the reference is handed to
		/// the primary main form, which is then activated.
		/// </summary>
		private void PerformEditItem()
		{
			if (mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
				return;

			var activeRow = mainGrid.ActiveRow;
			
			if (activeRow == null || activeRow.IsGroupByRow)
				return;

			var activeReference = activeRow.GetSourceItem<Reference, ReferenceTableDisplayItem>();
			
			if (activeReference == null)
				return;
			
			var form = ProjectShell.PrimaryMainForm;
			
			form.ActiveReference = activeReference;
			
			Program.ActivateForm(form);
		}

		/// <summary>
		/// Searches only the currently filtered references for duplicates.
		/// </summary>
		private void PerformFilterDuplicates()
		{
			try
			{
				Cursor = SWF.Cursors.WaitCursor;

				var duplicates = GetFilteredReferences().FindDuplicates();

				// With no duplicates the user is told so and the existing filters stay as they
				// were.
				if (!duplicates.Any())
				{
					SWF.MessageBox.Show(this, Strings.NoDuplicatesFound, base.ProductName, SWF.MessageBoxButtons.OK, SWF.MessageBoxIcon.Asterisk);
					return;
				}

				var filterToApply = new ReferenceFilter(duplicates, ReferenceFilterTypeInternal.DuplicateReferences);

				// Replaces every existing filter with a single duplicate filter rather than adding
				// to them.
				_parentMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { filterToApply });
			}
			catch(Exception ex)
			{
				// Errors here are shown to the user but not sent to telemetry.
				SWF.MessageBox.Show(this, ex.Message, base.ProductName, SWF.MessageBoxButtons.OK, SWF.MessageBoxIcon.Error);
			}
			finally
			{
				Cursor = SWF.Cursors.Default;
			}
		}

		/// <summary>
		/// Flips Invert on each filter while notifications are suspended, so no change event fires
		/// per filter.
		/// </summary>
		private void PerformInvertFilter()
		{
			if (_parentMainForm.ReferenceEditorFilterSet.IsEmpty)
				return;

			try
			{
				_parentMainForm.ReferenceEditorFilterSet.Filters.SuspendNotification();

				foreach (var filter in _parentMainForm.ReferenceEditorFilterSet.Filters)
					filter.Invert = !filter.Invert;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);

				// The exception is rethrown after tracking, but the finally block still resumes
				// notifications.
				throw;
			}
			finally
			{
				// Resuming with refresh and collection-changed turned off, then raising one reset,
				// makes listeners rebuild once for the whole inversion.
				_parentMainForm.ReferenceEditorFilterSet.Filters.ResumeNotification(refreshUi: false, raiseCollectionChanged: false);
				_parentMainForm.ReferenceEditorFilterSet.Filters.RaiseReset();
			}
		}

		private void PerformPaste()
		{
			// Text is pasted into the cell only when the clipboard has text and a cell is in edit
			// mode; otherwise the clipboard is read as a reference collection.
			if (SWF.Clipboard.ContainsText() && mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
			{
				try
				{
					mainGrid.ActiveCell.SelText = SWF.Clipboard.GetText();
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex);
				}
			}
			else
			{
				try
				{
					Cursor = SWF.Cursors.WaitCursor;

					// The second tuple element is discarded; every reference read is added to the
					// project.
					var (references, _) = CitaviClipboard.GetEntityCollection<Reference>();

					Project.References.AddRange(references.ToList());
				}
				catch (Exception ex)
				{
					// Failures are tracked at Error severity and shown as a warning.
					Telemetry.TrackException(ex, SeverityLevel.Error);

					SWF.MessageBox.Show(this, ex.Message, base.ProductName, SWF.MessageBoxButtons.OK, SWF.MessageBoxIcon.Warning);
				}
				finally
				{
					Cursor = SWF.Cursors.Default;
				}
			}
		}

		private void PerformSavedExportDataExchangePropertyList(ListToolItem listToolItem)
		{
			if (listToolItem == null || listToolItem.Tag == null)
				return;

			// A Tag that does not implement IExportDataExchangeProperty ends the method without
			// exporting.
			var iDataExchangeProperty = listToolItem.Tag as IExportDataExchangeProperty;

			if (iDataExchangeProperty is null)
				return;

			// Filter uses the filtered references and Selected the selected ones; any other
			// selection value exports every project reference.
			var references = iDataExchangeProperty.ReferenceSelection switch
			{
				ReferenceSelection.Filter => GetFilteredReferences().ToList(),
				ReferenceSelection.Selected => GetSelectedReferences(),
				_ => (Project.References).ToList(),
			};

			iDataExchangeProperty.ExportReferences = references;
			
			ExportReferences(iDataExchangeProperty);
		}

		private void PerformSelectAll()
		{

			//Select All in e cell Text
			if (mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
			{
				mainGrid.ActiveCell.SelStart = 0;
				mainGrid.ActiveCell.SelLength = mainGrid.ActiveCell.Text.Length;
			}
			//Grid Select All
			else
			{
				// Begins and ends a grid update only when none is already running, so an outer
				// update is not ended early.
				var isUpdating = mainGrid.IsUpdating;
				var originalState = mainGrid.EventManager.AllEventsEnabled;

				try
				{
					//If the grid isn't updating, start an update now
					if (!isUpdating)
						mainGrid.BeginUpdate();

					//Disable all events
					mainGrid.EventManager.AllEventsEnabled = false;
				
					// The query is deferred and is evaluated only at ToArray below, after
					// ExpandAll has run; group-by rows and hidden rows are left out.
					var rows = mainGrid.Rows.GetAllNonGroupByRows().Where(row => !row.Hidden);
				
					mainGrid.Selected.Rows.Clear();
				
					mainGrid.Rows.ExpandAll(true);

					// Events are restored before AddRange, so clearing and expanding raise no
					// events, while adding the new selection does.
					mainGrid.EventManager.AllEventsEnabled = originalState;
					
					mainGrid.Selected.Rows.AddRange(rows.ToArray());
				}
				finally
				{
					// Restores the event state even when a step above throws.
					mainGrid.EventManager.AllEventsEnabled = originalState;
					
					//If the grid isn't updating, end update
					if (!isUpdating)
						mainGrid.EndUpdate();
				}
			}
		}
		
		/// <summary>
		/// Win32Exception is only tracked, with no message; IO and access errors are shown as
		/// information without telemetry; any other error is tracked as Error and shown.
		/// </summary>
		private void PerformExportToExcel()
		{
			try
			{
				this.ExportToExcel(true);
			}
			catch (Win32Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			catch (IOException ex)
			{
				SWF.MessageBox.Show(this, ex.Message, this.ProductName, SWF.MessageBoxButtons.OK, SWF.MessageBoxIcon.Information);
			}
			catch (UnauthorizedAccessException ex)
			{
				SWF.MessageBox.Show(this, ex.Message, this.ProductName, SWF.MessageBoxButtons.OK, SWF.MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error);
				
				SWF.MessageBox.Show(this, ex.Message, this.ProductName, SWF.MessageBoxButtons.OK, SWF.MessageBoxIcon.Error);
			}
		}

		private void PerformViewColumns()
		{
			using (var selectColumnForm = new ReferenceGridColumnsForm(this, mainGrid))
			{
				// Cancelling the dialog leaves all columns unchanged.
				if (selectColumnForm.ShowDialog(this) == SWF.DialogResult.OK)
				{
					var selectedColumns = selectColumnForm.SelectedColumns;
					for (var i = 0; i < selectedColumns.Count; i++)
					{
						selectedColumns[i].UltraGridColumn.Hidden = false;
						// Chosen columns are placed after the first five visible positions in
						// dialog order: the first gets position 5, the second 6.
						selectedColumns[i].UltraGridColumn.Header.VisiblePosition = i + 5;
					}

					foreach (var column in mainGrid.DisplayLayout.Bands[0].Columns)
					{
						// The attachment, label 1, label 2 and ID columns are never hidden here,
						// even when not chosen; every other unchosen column in the first band is
						// hidden.
						if (column.Key.Equals(HasAttachmentKey, StringComparison.Ordinal)
							|| column.Key.Equals(HasLabel1Key, StringComparison.Ordinal)
							|| column.Key.Equals(HasLabel2Key, StringComparison.Ordinal)
							|| column.Key.Equals("ID", StringComparison.Ordinal)
							|| selectedColumns.Contains(column))
							continue;

						column.Hidden = true;
					}

					// Saves the column descriptors only after columns have been shown, ordered and
					// hidden.
					SaveColumnDescriptors();
				}
			}
		}
		#endregion
		#endregion
	}
}
