/*
 * Runs the main window's edit commands. It creates quotations, thoughts, tasks and references in
 * the context of the active workspace and filter tab, and routes copy, cut and delete to whichever
 * control holds focus. The creation methods read the workspace, the active tab and the first
 * filter of `_knowledgeOrganizerFilterSet` to choose what the new item inherits, then open the
 * matching `ProjectShell` form. `Copy(bool)` finds the focused control and hands it to
 * `Copy(Control, bool)`, which composes the selection onto the clipboard; `Cut` is `Copy` with the
 * cut flag set. `Delete` first requires read-write permission, then dispatches by workspace and
 * focus.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm
	{
		private void NewQuotation(KnowledgeItemType knowledgeItemType = KnowledgeItemType.Text, QuotationType quotationType = QuotationType.DirectQuotation, bool createCommentOnQuotation = false)
		{
			// When the preview has focus and can make a comment on a quotation itself, the preview
			// handles the request. No form is opened here, and the wait cursor is never set on
			// this path.
			if (PreviewControl.ContainsFocus && createCommentOnQuotation && PreviewControl.IsCommandEnabled(PreviewCommand.NewCommentOnQuotation))
			{
				PreviewControl.NewCommentOnQuotation();
				return;
			}

			try
			{
				// The cursor is set inside the try so that the finally block restores it on every
				// exit, including the early return after a comment form and any exception thrown
				// by a form.
				Cursor = Cursors.WaitCursor;
				switch (ActiveWorkspace)
				{
					case MainFormWorkspace.ReferenceEditor:
						// If the quotation list is filtered by creator or modifier and no filter
						// in the set names the current user, the entire filter set is cleared, not
						// just that filter. Example: a filter for another user's items only is
						// present, so all filters go.
						if (_referenceEditorQuotationsFilterSet.Filters.Any(i => i.FilterTypeInternal == KnowledgeItemFilterTypeInternal.CreatedByModifiedBy) &&
							!_referenceEditorQuotationsFilterSet.Filters.Any(i => i.CreatedBy == Project.CurrentUserContactKey || i.ModifiedBy == Project.CurrentUserContactKey))
						{
							_referenceEditorQuotationsFilterSet.Filters.Clear();
						}

						// Same rule for quotation type. The three checks run in order, so once one
						// of them clears the set, the later ones find no filters and do nothing.
						if (_referenceEditorQuotationsFilterSet.Filters.Any(i => i.FilterTypeInternal == KnowledgeItemFilterTypeInternal.QuotationType) &&
							!_referenceEditorQuotationsFilterSet.Filters.Any(i => i.QuotationType == quotationType))
						{
							_referenceEditorQuotationsFilterSet.Filters.Clear();
						}

						if (_referenceEditorQuotationsFilterSet.Filters.Any(i => i.FilterTypeInternal == KnowledgeItemFilterTypeInternal.KnowledgeItemType) &&
							!_referenceEditorQuotationsFilterSet.Filters.Any(i => i.KnowledgeItemType == knowledgeItemType))
						{
							_referenceEditorQuotationsFilterSet.Filters.Clear();
						}

						// A comment on a quotation is only made here when the Quotations tab is
						// showing and a quotation is selected. Otherwise the request falls through
						// and creates a plain quotation with the given item and quotation types.
						if (createCommentOnQuotation && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations && quotationSmartRepeater.ActiveListItem != null)
						{
							ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, ActiveReference, KnowledgeItemType.Text, QuotationType.Comment, quotationSmartRepeater.ActiveListItem, null, null, null, KnowledgeItemFormInheritType.CommentOnQuotation);
							return;
						}

						ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, ActiveReference, knowledgeItemType, quotationType, null, null, null, null, KnowledgeItemFormInheritType.None);
						break;

					case MainFormWorkspace.KnowledgeOrganizer:
						var knowledgeItem = ActiveKnowledgeItem;
						// Without an active item that has a reference, there is nothing to attach
						// a comment to. The request is downgraded to normal creation by filter
						// tab.
						if (knowledgeItem == null || knowledgeItem.Reference == null) createCommentOnQuotation = false;
						if (createCommentOnQuotation)
						{
							// The comment is created under the knowledge item's own reference, not
							// under `ActiveReference`.
							ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, knowledgeItem.Reference, KnowledgeItemType.Text, QuotationType.Comment, knowledgeItem, null, null, null, KnowledgeItemFormInheritType.CommentOnQuotation);
						}
						else
						{
							// Only the first filter in the set decides what is inherited. An empty
							// set, or a first filter without a category, keyword or group, gives a
							// form with no inherited context. A tab other than these three opens
							// no form at all.
							switch (ActiveKnowledgeOrganizerFilterTab)
							{
								case KnowledgeOrganizerFilterTab.Categories:
									var category = _knowledgeOrganizerFilterSet.IsEmpty ? null : _knowledgeOrganizerFilterSet.Filters[0].Category;
									// The active knowledge item is passed only together with an
									// inherited category. Without a category, no item is passed
									// either. The reference argument is null in every branch of
									// this switch.
									if (category == null) ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, null, knowledgeItemType, quotationType, null, null, null, null, KnowledgeItemFormInheritType.None);
									else ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, null, knowledgeItemType, quotationType, knowledgeItem, category, null, null, KnowledgeItemFormInheritType.ActiveCategory);
									break;
								case KnowledgeOrganizerFilterTab.Keywords:
									var keyword = _knowledgeOrganizerFilterSet.IsEmpty ? null : _knowledgeOrganizerFilterSet.Filters[0].Keyword;
									if (keyword == null) ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, null, knowledgeItemType, quotationType, null, null, null, null, KnowledgeItemFormInheritType.None);
									else ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, null, knowledgeItemType, quotationType, knowledgeItem, null, keyword, null, KnowledgeItemFormInheritType.ActiveKeyword);
									break;
								case KnowledgeOrganizerFilterTab.Groups:
									var group = _knowledgeOrganizerFilterSet.IsEmpty ? null : _knowledgeOrganizerFilterSet.Filters[0].Group;
									if (group == null) ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, null, knowledgeItemType, quotationType, null, null, null, null, KnowledgeItemFormInheritType.None);
									else ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, null, knowledgeItemType, quotationType, knowledgeItem, null, null, group, KnowledgeItemFormInheritType.ActiveGroup);
									break;
							}
						}
						break;

					case MainFormWorkspace.TaskPlanner:
						// In the task planner, a new quotation inherits nothing.
						ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, null, knowledgeItemType, quotationType, null, null, null, null, KnowledgeItemFormInheritType.None);
						break;
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		private void NewProjectTask()
		{
			// The cast selects the `TaskItem` overload, so a project task is created with no
			// existing item. `NewReferenceTask` casts null to `Reference` instead.
			ProjectShell.ShowTaskItemForm(this, (TaskItem)null);
		}
		internal void NewReference()
		{
			// The selection dialog starts at the current reference's type. A null result means no
			// type was chosen, and nothing is created.
			var referenceType = ProjectShell.ShowReferenceTypeSelectionDialog(this, ActiveReference.ReferenceType);
			if (referenceType == null) return;
			NewReference(referenceType, null);
		}

		private void NewReference(ReferenceType referenceType, Reference parentReference, bool switchToReferenceEditor = true)
		{
			// Validation runs before the active reference changes, so a pending edit in the
			// focused control is committed against the reference it belongs to.
			Validate();

			// The new reference is also kept in `_newReference` as well as made active.
			_newReference = new Reference(Project, referenceType, parentReference, string.Empty);

			ActiveReference = _newReference;

			if (switchToReferenceEditor)
			{
				ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
				ActiveReferenceEditorTabPage = MainFormReferencesTabPage.Reference;

				// A deferred refresh is carried out now, so the editor shows the new reference
				// before its first core field receives focus.
				if (_refreshReferencePending) RefreshReference();

				RefreshUriLocationsSmartRepeaterHeight();
				// Focus goes to the first core field's text editor so the user can type straight
				// away. This requires `_coreFieldsLabelAndEditorPairs` to be non-empty.
				_coreFieldsLabelAndEditorPairs[0].TextEditor.Select();
			}
		}

		internal void NewReferenceTask()
		{
			switch (ActiveWorkspace)
			{
				case MainFormWorkspace.ReferenceEditor:
					// The tasks repeater is focused only when its tab is showing, before the task
					// form opens for the active reference.
					if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations) tasksSmartRepeater.Focus();
					ProjectShell.ShowTaskItemForm(this, ActiveReference);
					break;

				default:
					ProjectShell.ShowTaskItemForm(this, (Reference)null);
					break;
			}
		}
		/// <summary>
		/// Mirrors the knowledge organizer branch of `NewQuotation`: the first filter decides the
		/// inherited context, with no reference and no comment option. Every other workspace
		/// creates a thought with no context.
		/// </summary>
		private void NewThought(KnowledgeItemType knowledgeItemType = KnowledgeItemType.Text)
		{
			switch (ActiveWorkspace)
			{
				case MainFormWorkspace.KnowledgeOrganizer:
					var knowledgeItem = ActiveKnowledgeItem;
					switch (ActiveKnowledgeOrganizerFilterTab)
					{
						case KnowledgeOrganizerFilterTab.Categories:
							var category = _knowledgeOrganizerFilterSet.IsEmpty ? null : _knowledgeOrganizerFilterSet.Filters[0].Category;
							if (category == null) ProjectShell.ShowKnowledgeItemFormForNewThought(knowledgeItemType, null, null, null, null, KnowledgeItemFormInheritType.None);
							else ProjectShell.ShowKnowledgeItemFormForNewThought(knowledgeItemType, knowledgeItem, category, null, null, KnowledgeItemFormInheritType.ActiveCategory);
							break;

						case KnowledgeOrganizerFilterTab.Keywords:
							var keyword = _knowledgeOrganizerFilterSet.IsEmpty ? null : _knowledgeOrganizerFilterSet.Filters[0].Keyword;
							if (keyword == null) ProjectShell.ShowKnowledgeItemFormForNewThought(knowledgeItemType, null, null, null, null, KnowledgeItemFormInheritType.None);
							else ProjectShell.ShowKnowledgeItemFormForNewThought(knowledgeItemType, knowledgeItem, null, keyword, null, KnowledgeItemFormInheritType.ActiveKeyword);
							break;

						case KnowledgeOrganizerFilterTab.Groups:
							var group = _knowledgeOrganizerFilterSet.IsEmpty ? null : _knowledgeOrganizerFilterSet.Filters[0].Group;
							if (group == null) ProjectShell.ShowKnowledgeItemFormForNewThought(knowledgeItemType, null, null, null, null, KnowledgeItemFormInheritType.None);
							else ProjectShell.ShowKnowledgeItemFormForNewThought(knowledgeItemType, knowledgeItem, null, null, group, KnowledgeItemFormInheritType.ActiveGroup);
							break;
					}
					break;

				default:
					ProjectShell.ShowKnowledgeItemFormForNewThought(knowledgeItemType, null, null, null, null, KnowledgeItemFormInheritType.None);
					break;
			}
		}

		/// <summary>
		/// The checks run in order and the first match wins. `Focused` requires the control itself
		/// to have focus, while `ContainsFocus` also accepts a focused child.
		/// </summary>
		private bool Copy(bool cut = false)
		{
			if (referenceEditorCategoriesEditor.ContainsFocus) return Copy(referenceEditorCategoriesEditor, cut);
			if (referenceEditorNavigationGrid.Focused) return Copy(referenceEditorNavigationGrid, cut);
			if (uriLocationsSmartRepeater.Focused) return Copy(uriLocationsSmartRepeater, cut);
			if (quotationSmartRepeater.ContainsFocus) return Copy(quotationSmartRepeater, cut);
			if (locationsSmartRepeater.ContainsFocus) return Copy(locationsSmartRepeater, cut);
			if (uriLocationsSmartRepeater.ContainsFocus) return Copy(uriLocationsSmartRepeater, cut);
			if (tasksSmartRepeater.ContainsFocus) return Copy(tasksSmartRepeater, cut);
			if (knowledgeOrganizerGrid.ContainsFocus) return Copy(knowledgeOrganizerGrid, cut);
			if (knowledgeOrganizerCategoriesEditor.ContainsFocus) return Copy(knowledgeOrganizerCategoriesEditor, cut);
			if (taskPlannerGrid.ContainsFocus) return Copy(taskPlannerGrid, cut);

			try
			{
				if (PreviewControl.ContainsFocus)
				{
					if (cut) PreviewControl.Cut();
					else PreviewControl.Copy();
					return true;
				}

				// Last fallback: if the control resolved from the active control implements
				// `ITextEditor`, its own `Copy` or `Cut` is used. Exceptions are logged and
				// reported as false.
				if (ControlUtility.GetActiveControlResolved(this) is ITextEditor target)
				{
					if (cut) target.Cut();
					else target.Copy();
					return true;
				}

				return false;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				return false;
			}
		}
		/// <summary>
		/// Returns true when the control was handled, even if its selection was empty, and false
		/// when the control is unknown, a cut lacks write permission, or an exception occurs.
		/// </summary>
		private bool Copy(Control activeControl, bool cut = false)
		{
			// Copy works under any permission; cut needs a resolved read-write permission.
			if (cut && !(Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)) return false;

			try
			{
				// The cut alert is shown before any branch runs, so it appears even when the
				// selection is empty or the control matches no branch.
				if (cut) ShowDesktopAlertElementCut();

				if (activeControl == activeReferenceEditor)
				{
					activeReferenceEditor.Copy();
					return true;
				}

				if (activeControl == referenceEditorNavigationGrid)
				{
					// The selected references are copied using the overview repeater's
					// bibliography composition, and the cut flag is passed on to the clipboard
					// utility.
					ReferenceCollectionUtility.CopyToClipboard(GetSelectedReferences(), this, overviewSmartRepeater.BibliographyComposition, cut);
					return true;
				}

				if (activeControl == referenceEditorCategoriesEditor)
				{
					// Only text selected while a label is being edited is copied, and the cut flag
					// has no effect. There is no return after the copy, so the method goes on to
					// the final `return false`. Outside label editing it returns false at once.
					if (referenceEditorCategoriesEditor.IsEditingLabel)
					{
						string clipboard = referenceEditorCategoriesEditor.SelectedText;
						if (!string.IsNullOrEmpty(clipboard)) Clipboard.SetText(clipboard);
					}
					else
					{
						return false;
					}
				}

				if (activeControl == uriLocationsSmartRepeater)
				{
					// An empty selection returns true and leaves the clipboard untouched.
					if (!uriLocationsSmartRepeater.SelectedItems.Any()) return true;
					var composer = new LocationCollectionComposer(Program.Engine, uriLocationsSmartRepeater.SelectedItems.ToList())
					{
						IsCut = cut
					};
					// The output helper is disposed after writing to the clipboard, and the
					// options form is kept open rather than closed on finish.
					using (var outputHelper = new OutputHelper(this, composer))
					{
						outputHelper.CloseOutputOptionsFormOnFinish = false;
						outputHelper.OutputToClipboard();
						return true;
					}
				}

				if (activeControl == quotationSmartRepeater)
				{
					if (!quotationSmartRepeater.SelectedItems.Any()) return true;

					// The composer gets a clone of the publication assistant's knowledge item
					// composition rather than the settings object itself.
					var composer = new KnowledgeItemCollectionComposer(quotationSmartRepeater.SelectedItems.ToList())
					{
						IsCut = cut,
						KnowledgeItemComposition = Program.Settings.PublicationAssistant.KnowledgeItemComposition.Clone()
					};
					using (var outputHelper = new OutputHelper(this, composer))
					{
						outputHelper.CloseOutputOptionsFormOnFinish = false;
						outputHelper.OutputToClipboard();
						return true;
					}
				}

				if (activeControl == locationsSmartRepeater)
				{
					if (!locationsSmartRepeater.SelectedItems.Any()) return true;
					var composer = new LocationCollectionComposer(Program.Engine, locationsSmartRepeater.SelectedItems.ToList())
					{
						IsCut = cut
					};
					using (var outputHelper = new OutputHelper(this, composer))
					{
						outputHelper.CloseOutputOptionsFormOnFinish = false;
						outputHelper.OutputToClipboard();
						return true;
					}
				}

				if (activeControl == tasksSmartRepeater)
				{
					if (!tasksSmartRepeater.SelectedItems.Any()) return true;
					var composer = new TaskItemCollectionComposer(Program.Engine, tasksSmartRepeater.SelectedItems.ToList())
					{
						IsCut = cut
					};
					using (var outputHelper = new OutputHelper(this, composer))
					{
						outputHelper.CloseOutputOptionsFormOnFinish = false;
						outputHelper.OutputToClipboard();
						return true;
					}
				}

				if (activeControl == knowledgeOrganizerGrid)
				{
					// Here the selection comes from `GetSelectedKnowledgeItems`, not from a
					// repeater's `SelectedItems`.
					var knowledgeItems = GetSelectedKnowledgeItems();
					if (!knowledgeItems.Any()) return true;
					var composer = new KnowledgeItemCollectionComposer(knowledgeItems.ToList())
					{
						KnowledgeItemComposition = Program.Settings.PublicationAssistant.KnowledgeItemComposition.Clone(),
						IsCut = cut
					};
					using (var outputHelper = new OutputHelper(this, composer))
					{
						outputHelper.CloseOutputOptionsFormOnFinish = false;
						outputHelper.OutputToClipboard();
						return true;
					}
				}

				if (activeControl == knowledgeOrganizerCategoriesEditor)
				{
					if (knowledgeOrganizerCategoriesEditor.IsEditingLabel)
					{
						string clipboard = knowledgeOrganizerCategoriesEditor.SelectedText;
						if (!string.IsNullOrEmpty(clipboard)) Clipboard.SetText(clipboard);
					}
					else
					{
						return false;
					}
				}

				if (activeControl == taskPlannerGrid)
				{
					// While a cell is being edited, only its selected text is copied, through
					// `Clipboard2`, and cut does not remove it. Otherwise the task items are
					// output to the clipboard with the cut flag. Both paths return true.
					if ((taskPlannerGrid.ActiveCell != null) && taskPlannerGrid.ActiveCell.IsInEditMode)
					{
						string clipboard = taskPlannerGrid.ActiveCell.SelText;
						if (!string.IsNullOrEmpty(clipboard)) Clipboard2.SetText(clipboard);
					}
					else
					{
						OutputTaskItems(OutputOption.Clipboard, true, cut);
					}
					return true;
				}

				return false;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				return false;
			}
		}
		public void Cut()
		{
			// The result of `Copy` is discarded, so a cut that did nothing is not reported.
			Copy(true);
		}
		public void Delete()
		{
			// Deletion needs resolved read-write permission. In any other mode the command does
			// nothing.
			if (!(Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)) return;

			switch (ActiveWorkspace)
			{
				#region Reference Editor
				case MainFormWorkspace.ReferenceEditor:
					if (referenceEditorImportGroupsTopGrid.ContainsFocus)
					{
						// Do nothing here, as there are no items to delete
					}
					else if (referenceEditorCategoriesEditor.ContainsFocus)
					{
						Delete(referenceEditorCategoriesEditor, false);
					}
					else if (referenceEditorGroupsGrid.ContainsFocus)
					{
						Delete(referenceEditorGroupsGrid, false);
					}
					else if (referenceEditorImportGroupsGrid.ContainsFocus)
					{
						Delete(referenceEditorImportGroupsGrid, false);
					}
					else if (referenceEditorKeywordsGrid.ContainsFocus)
					{
						Delete(referenceEditorKeywordsGrid, false);
					}
					else if (referenceEditorNavigationGrid.ContainsFocus)
					{
						Delete(referenceEditorNavigationGrid, false);
					}
					else if (uriLocationsSmartRepeater.ContainsFocus)
					{
						Delete(uriLocationsSmartRepeater, false);
					}
					else if (sourceEntityLinksSmartRepeater.ContainsFocus)
					{
						Delete(sourceEntityLinksSmartRepeater, false);
					}
					else if (targetEntityLinksSmartRepeater.ContainsFocus)
					{
						Delete(targetEntityLinksSmartRepeater, false);
					}
					else if (quotationSmartRepeater.ContainsFocus)
					{
						Delete(quotationSmartRepeater, false);
					}
					else if (tasksSmartRepeater.ContainsFocus)
					{
						Delete(tasksSmartRepeater, false);
					}
					else if (locationsSmartRepeater.ContainsFocus)
					{
						Delete(locationsSmartRepeater, false);
					}
					else if (PreviewControl.ContainsFocus)
					{
						// The preview deletes only when it shows knowledge items or reference
						// quotations. For any other preview type, nothing happens.
						switch (PreviewControl.ActivePreviewType)
						{
							case PreviewType.KnowledgeItems:
							case PreviewType.ReferenceQuotations:
								PreviewControl.Delete();
								break;
						}
					}
					else
					{
						// When none of the listed controls has focus, the delete goes to the
						// navigation grid.
						Delete(referenceEditorNavigationGrid, false);
					}
					break;
				#endregion
				#region KO
				case MainFormWorkspace.KnowledgeOrganizer:
					if (knowledgeOrganizerCategoriesEditor.ContainsFocus)
					{
						Delete(knowledgeOrganizerCategoriesEditor, false);
					}
					else if (knowledgeOrganizerGroupsGrid.ContainsFocus)
					{
						Delete(knowledgeOrganizerGroupsGrid, false);
					}
					else if (knowledgeOrganizerKeywordsGrid.ContainsFocus)
					{
						Delete(knowledgeOrganizerKeywordsGrid, false);
					}
					else if (knowledgeOrganizerGrid.ContainsFocus)
					{
						Delete(knowledgeOrganizerGrid, false);
					}
					else if (PreviewControl.ContainsFocus)
					{
						switch (PreviewControl.ActivePreviewType)
						{
							case PreviewType.KnowledgeItems:
							case PreviewType.ReferenceQuotations:
								PreviewControl.Delete();
								break;
						}
					}
					else break;
					break;
				#endregion
				#region Task Planner
				case MainFormWorkspace.TaskPlanner:

					if (taskPlannerGrid.ContainsFocus)
					{
						Delete(taskPlannerGrid, false);
						return;
					}
					else if (ControlUtility.GetActiveControlResolved(this) is ZenlaNia.Controls.RadioButton radioButton && _taskPlannerCustomFilterRadioButtons != null)
					{
						if (_taskPlannerCustomFilterRadioButtons.Contains(radioButton))
						{
							DeleteTaskPlannerFilter(radioButton.Text);
						}
					}
					break;
					#endregion
			}
		}
	}
}
