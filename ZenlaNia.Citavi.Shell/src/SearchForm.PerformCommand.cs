/*
 * Routes toolbar and menu commands for the search form's quick and extended workspaces to actions
 * on the selected search results. The override first picks the results grid and group tree of the
 * active workspace, then switches on the command key. Most commands read the selected references
 * or knowledge items, drop those no longer in the project, and hand the rest to a collection
 * utility. Handled keys fall through to the base implementation afterwards, and every exception in
 * the chain is routed to HandlePerformCommandException.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public partial class SearchForm : ProjectShellForm
	{
		#region Overrides

		/// <summary>
		/// Declared async void so awaited queries and refreshes can run inside one command handler;
		/// since no caller can observe a failure, the outer try/catch is the only place exceptions
		/// are handled. Early returns skip the base.PerformCommand call at the end, while a break
		/// from the switch still reaches it.
		/// </summary>
		protected override async void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				// The saved-searches workspace has no result grid or group tree here, so no
				// command is processed and the base implementation is not called either.
				if (ActiveWorkspace == SearchFormWorkspace.SavedSearches) return;

				// The quick and extended workspaces each own a separate grid and tree, and the
				// rest of the method works on whichever pair is active.
				var resultItemsGrid = ActiveWorkspace == SearchFormWorkspace.Extended ? extendedSearchResultsGrid : quickSearchResultsGrid;
				var resultGroupsTree = ActiveWorkspace == SearchFormWorkspace.Extended ? extendedSearchResultGroupsTree : quickSearchResultGroupsTree;
				// The group node's Tag says whether the selection holds references or knowledge
				// items; it is null when no node is active or the tag is another type, and several
				// cases below check for that.
				var resultGroup = resultGroupsTree.ActiveNode?.Tag as SearchResultGroup;
				switch (key)
				{
					#region Copy, Copy Placeholder, Insert Placeholder
					case "Copy":
						// A focused text editor that can copy takes precedence, so copying
						// selected text does not copy the selected result rows instead.
						if (ControlUtility.GetActiveControlResolved(this) is ITextEditor textEditor && textEditor.CanCopy)
						{
							textEditor.Copy();
						}
						else
						{
							Copy();
						}
						break;
					case "DefaultSearchesList":
						// Without a list item there is no query key to run; returning here also
						// skips the base call.
						if (listToolItem == null) { return; }
						await RunQueryAsync(listToolItem.Key);
						break;
					// Next and previous hit differ only in the first argument passed to
					// SelectMatch.
					case "GoToNextHit":
						SelectMatch(false, true);
						break;

					case "GoToPreviousHit":
						SelectMatch(true, true);
						break;

					case "AddKnowledgeItemsToProjectShell":
						try
						{
							// The wait cursor is reset in finally so an exception from the action
							// cannot leave it stuck; the same pattern repeats in the cases below.
							Cursor = Cursors.WaitCursor;
							AddKnowledgeItemsToProjectShell();
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "AddReferencesToProjectShell":
						try
						{
							Cursor = Cursors.WaitCursor;
							AddReferencesToProjectShell();
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "OpenAssignedReference":
						var displayItem = GetSelectedDisplayItem();
						if (displayItem != null)
						{
							// An entity that is itself a Reference is used directly; otherwise the
							// display item's own Reference is taken, and nothing happens when both
							// are null.
							var reference = displayItem.CitaviEntity as Reference ?? displayItem.Reference;
							if (reference != null)
							{
								// Search results can outlive their entities, so the project is
								// checked before showing anything; a deleted item produces an
								// information message instead.
								if (Project.Contains(reference))
								{
									try
									{
										Cursor = Cursors.WaitCursor;
										ProjectShell.ShowCitaviEntity(reference);
									}
									finally
									{
										Cursor = Cursors.Default;
									}
								}
								else
								{
									MessageBox.Show(this, Resources.Strings.SearchForm_CitaviItemHasBeenDeleted, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
							}
						}
						break;
					case "OpenAssignedReferenceInNewWindow":
						var displayItem2 = GetSelectedDisplayItem();
						if (displayItem2 != null)
						{
							var reference = displayItem2.CitaviEntity as Reference ?? displayItem2.Reference;
							if (reference != null)
							{
								if (Project.Contains(reference))
								{
									try
									{
										Cursor = Cursors.WaitCursor;
										// The new main form is opened first and the reference is
										// shown afterwards, the same call the single-window case
										// makes.
										ProjectShell.ShowNewMainForm();
										ProjectShell.ShowCitaviEntity(reference);
									}
									finally
									{
										Cursor = Cursors.Default;
									}
								}
								else
								{
									MessageBox.Show(this, Resources.Strings.SearchForm_CitaviItemHasBeenDeleted, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
							}
						}
						break;

					case "EditItem":
						try
						{
							Cursor = Cursors.WaitCursor;
							var citaviItem = GetSelectedCitaviEntity();
							if (citaviItem != null)
							{
								if (Project.Contains(citaviItem))
								{
									var knowledgeItem = citaviItem as KnowledgeItem;
									// Subheadings are edited in place through a small input box
									// holding only their core statement; every other entity type
									// opens through the project shell.
									if (knowledgeItem != null &&
											knowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading)
									{
										using (var input = new InputBox(this))
										{
											input.Title = Resources.ControlTexts.Subheading;
											input.Input = knowledgeItem.CoreStatement;
											// Cancelling returns without changing the statement;
											// finally still resets the cursor, but the base call
											// is skipped.
											if (input.ShowDialog(this) != DialogResult.OK)
											{
												return;
											}
											knowledgeItem.CoreStatement = input.Input;
										}
									}
									else
									{
										ProjectShell.ShowCitaviEntity(citaviItem);
									}
								}
								else
								{
									MessageBox.Show(this, Resources.Strings.SearchForm_CitaviItemHasBeenDeleted, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "RemoveKnowledgeItemsFromProjectShell":
						try
						{
							Cursor = Cursors.WaitCursor;
							RemoveKnowledgeItemsFromProjectShell();
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "RemoveReferencesFromProjectShell":
						try
						{
							Cursor = Cursors.WaitCursor;
							RemoveReferencesFromProjectShell();
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "SelectAll":
						// In a text editor, Select All selects the text and returns, leaving the
						// result rows untouched.
						if (ControlUtility.GetActiveControlResolved(this) is ITextEditor editor)
						{
							editor.SelectAll();
							return;
						}
						try
						{
							Cursor = Cursors.WaitCursor;
							// GUI updates are suspended while rows are selected so the grid does
							// not repaint for each row; finally resumes them on every path,
							// including the early return below.
							SuspendGui();
							resultItemsGrid.PerformAction(UltraGridAction.SelectAllRowsInBand);
							if (resultItemsGrid.Selected == null || resultItemsGrid.Selected.Rows == null || resultItemsGrid.Rows == null)
							{
								return;
							}
							// All non-group-by rows are then added to the selection explicitly;
							// when the grid is grouped this reaches data rows nested under group
							// headers as well.
							resultItemsGrid.Selected.Rows.AddRange(resultItemsGrid.Rows.GetAllNonGroupByRows());
							// The preview is refreshed while the GUI is still suspended, and
							// ResumeGui runs only after the awaited refresh finishes.
							await RefreshPreviewAsync();
						}
						finally
						{
							ResumeGui();
							Cursor = Cursors.Default;
						}
						break;

					case "SetKnowledgeItemsAsProjectShell":
						try
						{
							Cursor = Cursors.WaitCursor;
							SetKnowledgeItemsAsProjectShell(true);
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "SetReferencesAsProjectShell":
						try
						{
							Cursor = Cursors.WaitCursor;
							// The reference variant is awaited, so the wait cursor stays until the
							// asynchronous work completes; the knowledge item variant above runs
							// synchronously.
							await SetReferencesAsProjectShell(true);
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "CopyPlaceholder":
						// Without an active result group the item type is unknown, so the command
						// does nothing apart from the base call after the switch.
						if (resultGroup == null)
						{
							break;
						}
						switch (resultGroup.ResultGroupType)
						{
							case SearchResultGroupType.References:
								try
								{
									Cursor = Cursors.WaitCursor;
									var references = GetSelectedReferences();
									if (references != null)
									{
										// RemoveAll edits the returned list in place, keeping only
										// references still in the project. For example, three
										// selected references with one deleted leave two to copy;
										// if all three are deleted the list is empty and the
										// message is shown instead.
										references.RemoveAll(item => !Project.References.Contains(item));
										if (!references.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											ReferenceCollectionUtility.CopyPlaceholdersToClipboard(references, this);
										}
									}
								}
								finally
								{
									Cursor = Cursors.Default;
								}
								break;
							case SearchResultGroupType.KnowledgeItems:
								try
								{
									Cursor = Cursors.WaitCursor;
									var knowledgeItems = GetSelectedKnowledgeItems();
									if (knowledgeItems != null)
									{
										// Knowledge items are checked against
										// AllKnowledgeItemsFiltered, not against the project's
										// references, so only items in that collection survive.
										knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItemsFiltered.Contains(item));
										if (!knowledgeItems.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											KnowledgeItemCollectionUtility.CopyPlaceholdersToClipboard(knowledgeItems, this);
										}
									}
								}
								finally
								{
									Cursor = Cursors.Default;
								}
								break;
						}
						break;

					case "InsertPlaceholder":
						if (resultGroup == null)
						{
							break;
						}
						// Same selection and filtering as CopyPlaceholder, but the placeholders go
						// to the preferred text editor rather than the clipboard.
						switch (resultGroup.ResultGroupType)
						{
							case SearchResultGroupType.References:
								try
								{
									Cursor = Cursors.WaitCursor;
									var references = GetSelectedReferences();
									if (references != null)
									{
										references.RemoveAll(item => !Project.References.Contains(item));
										if (!references.Any())
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										else
											ReferenceCollectionUtility.InsertIntoPreferredTextEditor(references, this);
									}
								}
								finally
								{
									Cursor = Cursors.Default;
								}
								break;
							case SearchResultGroupType.KnowledgeItems:
								try
								{
									Cursor = Cursors.WaitCursor;
									var knowledgeItems = GetSelectedKnowledgeItems();
									if (knowledgeItems != null)
									{
										knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItemsFiltered.Contains(item));
										if (!knowledgeItems.Any())
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										else
											KnowledgeItemCollectionUtility.InsertIntoPreferredTextEditor(knowledgeItems, this);
									}
								}
								finally
								{
									Cursor = Cursors.Default;
								}
								break;
						}
						break;

					case "InsertPlaceholderAsFootnote":
						if (resultGroup == null)
						{
							break;
						}
						switch (resultGroup.ResultGroupType)
						{
							case SearchResultGroupType.References:
								try
								{
									Cursor = Cursors.WaitCursor;
									var references = GetSelectedReferences();
									if (references != null)
									{
										references.RemoveAll(item => !Project.References.Contains(item));
										if (!references.Any())
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										else
											ReferenceCollectionUtility.InsertIntoPreferredTextEditor(references, this, null, true);
									}
								}
								finally
								{
									Cursor = Cursors.Default;
								}
								break;
							case SearchResultGroupType.KnowledgeItems:
								try
								{
									Cursor = Cursors.WaitCursor;
									var knowledgeItems = GetSelectedKnowledgeItems();
									if (knowledgeItems != null)
									{
										knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItemsFiltered.Contains(item));
										if (!knowledgeItems.Any())
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										else
											KnowledgeItemCollectionUtility.InsertIntoPreferredTextEditor(knowledgeItems, this, true);
									}
								}
								finally
								{
									Cursor = Cursors.Default;
								}
								break;
						}
						break;
					#endregion

					#region Batch Editing

					case "BatchAddPrivateCollectionLocation":
						try
						{
							Cursor = Cursors.WaitCursor;
							// This command acts on references alone and reads the selection
							// without consulting the active result group.
							var references = GetSelectedReferences();
							if (references != null)
							{
								references.RemoveAll(item => !Project.References.Contains(item));
								if (!references.Any())
								{
									MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								else
								{
									ReferenceCollectionUtility.BatchAddLocation(references, this, LocationType.PrivateCollection);
								}
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "BatchApplyGroups":
						try
						{
							Cursor = Cursors.WaitCursor;
							// The result group is read here without a null check, unlike the
							// placeholder commands and BatchAssignCategories; any exception that
							// follows reaches the outer catch, after finally has reset the cursor.
							switch (resultGroup.ResultGroupType)
							{
								case SearchResultGroupType.References:
									var references = GetSelectedReferences();
									if (references != null)
									{
										references.RemoveAll(item => !Project.References.Contains(item));
										if (!references.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											ReferenceCollectionUtility.BatchApplyGroups(references, this);
										}
									}
									break;
								case SearchResultGroupType.KnowledgeItems:
									var knowledgeItems = GetSelectedKnowledgeItems();
									if (knowledgeItems != null)
									{
										knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItemsFiltered.Contains(item));
										if (!knowledgeItems.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											// Both item types use the same
											// filter-then-message-or-apply pattern; only the
											// utility class differs.
											KnowledgeItemCollectionUtility.BatchApplyGroups(knowledgeItems, this);
										}
									}
									break;
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "BatchApplyKeywords":
						try
						{
							Cursor = Cursors.WaitCursor;
							switch (resultGroup.ResultGroupType)
							{
								case SearchResultGroupType.References:
									var references = GetSelectedReferences();
									if (references != null)
									{
										references.RemoveAll(item => !Project.References.Contains(item));
										if (!references.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											ReferenceCollectionUtility.BatchApplyKeywords(references, this);
										}
									}
									break;
								case SearchResultGroupType.KnowledgeItems:
									var knowledgeItems = GetSelectedKnowledgeItems();
									if (knowledgeItems != null)
									{
										knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItemsFiltered.Contains(item));
										if (!knowledgeItems.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											KnowledgeItemCollectionUtility.BatchApplyKeywords(knowledgeItems, this);
										}
									}
									break;
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "BatchAddTask":
						try
						{
							Cursor = Cursors.WaitCursor;
							// Tasks are added to references alone, whatever result group is
							// active.
							var references = GetSelectedReferences();
							if (references != null)
							{
								references.RemoveAll(item => !Project.References.Contains(item));
								if (!references.Any())
								{
									MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								else
								{
									ReferenceCollectionUtility.BatchAddTask(references, this);
								}
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "BatchRemoveGroups":
						try
						{
							Cursor = Cursors.WaitCursor;
							switch (resultGroup.ResultGroupType)
							{
								case SearchResultGroupType.References:
									var references = GetSelectedReferences();
									if (references != null)
									{
										references.RemoveAll(item => !Project.References.Contains(item));
										if (!references.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											ReferenceCollectionUtility.BatchRemoveGroups(references, this);
										}
									}
									break;

								case SearchResultGroupType.KnowledgeItems:
									var knowledgeItems = GetSelectedKnowledgeItems();
									if (knowledgeItems != null)
									{
										knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItemsFiltered.Contains(item));
										if (!knowledgeItems.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											// Removing groups mirrors BatchApplyGroups and filters
											// the selection against the same project collections.
											KnowledgeItemCollectionUtility.BatchRemoveGroups(knowledgeItems, this);
										}
									}
									break;
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "BatchRemoveKeywords":
						try
						{
							Cursor = Cursors.WaitCursor;
							switch (resultGroup.ResultGroupType)
							{
								case SearchResultGroupType.References:
									var references = GetSelectedReferences();
									if (references != null)
									{
										references.RemoveAll(item => !Project.References.Contains(item));
										if (!references.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											ReferenceCollectionUtility.BatchRemoveKeywords(references, this);
										}
									}
									break;
								case SearchResultGroupType.KnowledgeItems:
									var knowledgeItems = GetSelectedKnowledgeItems();
									if (knowledgeItems != null)
									{
										knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItemsFiltered.Contains(item));
										if (!knowledgeItems.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											KnowledgeItemCollectionUtility.BatchRemoveKeywords(knowledgeItems, this);
										}
									}
									break;
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "RemoveLabel1":
						try
						{
							Cursor = Cursors.WaitCursor;
							var references = GetSelectedReferences();
							if (references != null)
							{
								references.RemoveAll(item => !Project.References.Contains(item));
								if (!references.Any())
								{
									MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								else
								{
									// Labels are reference flags set directly on each remaining
									// item, with no utility dialog involved; the other three label
									// cases differ only in the flag and the value written.
									foreach (var reference in references)
									{
										reference.HasLabel1 = false;
									}
								}
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "RemoveLabel2":
						try
						{
							Cursor = Cursors.WaitCursor;
							var references = GetSelectedReferences();
							if (references != null)
							{
								references.RemoveAll(item => !Project.References.Contains(item));
								if (!references.Any())
								{
									MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								else
								{
									foreach (var reference in references)
									{
										reference.HasLabel2 = false;
									}
								}
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "SetLabel1":
						try
						{
							Cursor = Cursors.WaitCursor;
							var references = GetSelectedReferences();
							if (references != null)
							{
								references.RemoveAll(item => !Project.References.Contains(item));
								if (!references.Any())
								{
									MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								else
								{
									foreach (var reference in references)
									{
										reference.HasLabel1 = true;
									}
								}
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "SetLabel2":
						try
						{
							Cursor = Cursors.WaitCursor;
							var references = GetSelectedReferences();
							if (references != null)
							{
								references.RemoveAll(item => !Project.References.Contains(item));
								if (!references.Any())
								{
									MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								else
								{
									foreach (var reference in references)
									{
										reference.HasLabel2 = true;
									}
								}
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;
					case "BatchAssignCategories":
						try
						{
							Cursor = Cursors.WaitCursor;
							// This break inside try leaves the command switch; finally resets the
							// cursor first, then the base call runs.
							if (resultGroup == null)
							{
								break;
							}
							switch (resultGroup.ResultGroupType)
							{
								case SearchResultGroupType.References:
									var references = GetSelectedReferences();
									if (references != null)
									{
										references.RemoveAll(item => !Project.References.Contains(item));
										if (!references.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											ReferenceCollectionUtility.BatchAssignCategories(references, this);
										}
									}
									break;
								case SearchResultGroupType.KnowledgeItems:
									var knowledgeItems = GetSelectedKnowledgeItems();
									if (knowledgeItems != null)
									{
										knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItemsFiltered.Contains(item));
										if (!knowledgeItems.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											KnowledgeItemCollectionUtility.BatchAssignCategories(knowledgeItems, this);
										}
									}
									break;
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;

					case "BatchRemoveCategories":
						try
						{
							Cursor = Cursors.WaitCursor;
							// As with BatchApplyGroups, the result group is read without a null
							// check.
							switch (resultGroup.ResultGroupType)
							{
								case SearchResultGroupType.References:
									var references = GetSelectedReferences();
									if (references != null)
									{
										references.RemoveAll(item => !Project.References.Contains(item));
										if (!references.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											ReferenceCollectionUtility.BatchRemoveCategories(references, this);
										}
									}
									break;
								case SearchResultGroupType.KnowledgeItems:
									var knowledgeItems = GetSelectedKnowledgeItems();
									if (knowledgeItems != null)
									{
										knowledgeItems.RemoveAll(item => !Project.AllKnowledgeItemsFiltered.Contains(item));
										if (!knowledgeItems.Any())
										{
											MessageBox.Show(this, Resources.Strings.SearchForm_CannotEditItems, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
										}
										else
										{
											KnowledgeItemCollectionUtility.BatchRemoveCategories(knowledgeItems, this);
										}
									}
									break;
							}
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;
					#endregion

					// Unknown keys are reported through the exception handler with a null
					// exception, and the base implementation is still called afterwards.
					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
				// Reached after every handled key that did not return early, so the base form can
				// do its own processing for the same command.
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception exception)
			{
				// Catches failures from both synchronous and awaited work in any case; without it
				// an exception in this async void method would go unhandled.
				HandlePerformCommandException(exception, key, tool, listToolItem);
			}
		}
		#endregion
	}
}
