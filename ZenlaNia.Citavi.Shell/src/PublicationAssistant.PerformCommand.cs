/*
 * Runs the publication assistant's toolbar commands and handles its timer, resize and
 * knowledge-tree events. PerformCommand turns LaTeX tool keys into four insert keys, then switches
 * on the key: it changes the sort mode of either tree, clears filters, copies, tags or inserts the
 * selected references or knowledge items, opens items in other forms and toggles view settings,
 * then passes the key to the base class. Toolbar events are turned off for the whole call and
 * turned back on in a finally block. The filter timer reruns the filter only when the filter text
 * differs from the last text that was filtered. Enter key, double-click and right-click on the
 * knowledge tree lead back into PerformCommand or a context menu.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Microsoft.Win32;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Citation;
using ZenlaNia.Controls;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Shell
{
	public partial class PublicationAssistant : ProjectShellForm, IUIElementDrawFilter
	{
		#region Methods
		#region protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		/// <summary>
		/// Runs the command named by key. Most branches act on the selected nodes of referenceTree
		/// or knowledgeTree. Branches that return early skip base.PerformCommand, but the finally
		/// block still turns toolbar events back on.
		/// </summary>
		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				//Executes a command and handles any errors from it.
				toolbarsManager.EventManager.AllEventsEnabled = false;

				// A LaTeX tool's key decides which insert key runs. The longer footnote prefixes
				// are tested first because "TeXCommand_Cite" is itself a prefix of
				// "TeXCommand_Cite_Footnote". A key such as "TeXCommand_Cite_Footnote_x" would
				// otherwise become a plain PlaceholderInsert.
				if (tool is not null)
				{
					if (tool.Key.StartsWith("TeXCommand_Cite_Footnote")) key = "PlaceholderInsertAsFootnote";
					else if (tool.Key.StartsWith("TeXCommand_Cite")) key = "PlaceholderInsert";
					else if (tool.Key.StartsWith("TeXCommand_Quote_Footnote")) key = "KnowledgeItemInsertAsFootnote";
					else if (tool.Key.StartsWith("TeXCommand_Quote")) key = "KnowledgeItemInsert";
				}

				switch (key)
				{
					#region ArrangeByCoreStatement
					// Each arrange command also clears the filter text and the remembered last
					// filter together. The two stay equal, so the next filterTimer tick does not
					// run the filter again.
					case "ArrangeByCoreStatement":
						{
							ArrangeKnowledgeItemsBy = PublicationAssistantArrangeItemsBy.CoreStatement;
							((TextBoxTool)toolbarsManager.Tools["KnowledgeItemFilterText"]).Text = string.Empty;
							_lastKnowledgeFilter = string.Empty;
							toolbarsManager.Tools["KnowledgeItemClearFilter"].SharedProps.Visible = false;
						} break;
					#endregion
					#region ArrangeByCategories
					case "ArrangeByCategories":
						{
							// Only the knowledge and reference workspaces have a category mode.
							// Any other workspace is recorded as a warning trace and changes
							// nothing.
							switch (this.Workspace)
							{
								case PublicationAssistantWorkspace.Knowledge:
									{
										ArrangeKnowledgeItemsBy = PublicationAssistantArrangeItemsBy.Category;
										((TextBoxTool)toolbarsManager.Tools["KnowledgeItemFilterText"]).Text = string.Empty;
										_lastKnowledgeFilter = string.Empty;
										toolbarsManager.Tools["KnowledgeItemClearFilter"].SharedProps.Visible = false;
									} break;
								case PublicationAssistantWorkspace.References:
									{
										ArrangeReferencesBy = PublicationAssistantArrangeItemsBy.Category;
										((TextBoxTool)toolbarsManager.Tools["PlaceholderFilterText"]).Text = string.Empty;
										_lastReferenceFilter = string.Empty;
										toolbarsManager.Tools["PlaceholderClearFilter"].SharedProps.Visible = false;
									} break;
								default:
									Telemetry.TrackTrace("Unknown Workspace", SeverityLevel.Warning, ("Workspace", Workspace));
									break;
							}
							
						} break;
					#endregion
					#region ArrangeByKeywords
					case "ArrangeByKeywords":
						{
                            // The sort mode goes to whichever tree belongs to the current
                            // workspace. In both workspaces the reference filter box and its
                            // remembered value are the ones that get cleared.
                            if (Workspace == PublicationAssistantWorkspace.References)
                            {
                                ArrangeReferencesBy = PublicationAssistantArrangeItemsBy.Keyword;
                            }
                            else
                            {
                                ArrangeKnowledgeItemsBy = PublicationAssistantArrangeItemsBy.Keyword;
                            }
							((TextBoxTool)toolbarsManager.Tools["PlaceholderFilterText"]).Text = string.Empty;
							_lastReferenceFilter = string.Empty;
							toolbarsManager.Tools["PlaceholderClearFilter"].SharedProps.Visible = false;
						} break;
					#endregion
					#region ArrangeByShortTitles
					case "ArrangeByShortTitles":
						{
							ArrangeReferencesBy = PublicationAssistantArrangeItemsBy.ShortTitle;
							((TextBoxTool)toolbarsManager.Tools["PlaceholderFilterText"]).Text = string.Empty;
							_lastReferenceFilter = string.Empty;
							toolbarsManager.Tools["PlaceholderClearFilter"].SharedProps.Visible = false;
						} break;
					#endregion
					#region ArrangeByTitles
					// Works the same way as ArrangeByKeywords: the workspace chooses which tree's
					// mode changes, and the reference filter is reset either way.
					case "ArrangeByTitles":
						{
							if (Workspace == PublicationAssistantWorkspace.References)
							{
								ArrangeReferencesBy = PublicationAssistantArrangeItemsBy.Title;
							}
							else
							{
								ArrangeKnowledgeItemsBy = PublicationAssistantArrangeItemsBy.Title;
							}
							((TextBoxTool)toolbarsManager.Tools["PlaceholderFilterText"]).Text = string.Empty;
							_lastReferenceFilter = string.Empty;
							toolbarsManager.Tools["PlaceholderClearFilter"].SharedProps.Visible = false;
						} break;
					#endregion
					#region Close
					//Close
					case "Close":
						{
							Close();
						}
						break;

					#endregion
					#region PlaceholderClearFilter
					// After the box is emptied, ExecuteFilter runs at once instead of waiting for
					// filterTimer, so the full list comes back right away.
					case "PlaceholderClearFilter":
						{
							((TextBoxTool)toolbarsManager.Tools["PlaceholderFilterText"]).Text = string.Empty;
							ExecuteFilter();
						} break;
					#endregion
					#region PlaceholderCopy
					// If keyboard focus is in a text editor, the copy acts on the editor's own
					// selection. Otherwise it copies placeholders for the references selected in
					// referenceTree. Nothing happens if no reference is selected.
					case "PlaceholderCopy":
						{
							var parentControl = ControlUtility.GetActiveControlResolved(this);

							if (parentControl is not ITextEditor editor)
							{
								var selectedReferences = UltraTreeUtility.ConvertTags<Reference>(referenceTree.SelectedNodes, true);
								if (selectedReferences.Any()) ReferenceCollectionUtility.CopyPlaceholdersToClipboard(selectedReferences, this);
							}
							else
							{
								editor.Copy();
							}
						} break;
					#endregion
					#region PlaceholderAssignCategories
					case "PlaceholderAssignCategories":
						{
							var selectedReferences = UltraTreeUtility.ConvertTags<Reference>(referenceTree.SelectedNodes, true);
							if (selectedReferences.Any()) ReferenceCollectionUtility.BatchAssignCategories(selectedReferences, this);
						} break;
					#endregion
					#region PlaceholderApplyGroups
					case "PlaceholderApplyGroups":
						{
							var selectedReferences = UltraTreeUtility.ConvertTags<Reference>(referenceTree.SelectedNodes, true);
							if (selectedReferences.Any()) ReferenceCollectionUtility.BatchApplyGroups(selectedReferences, this);
						} break;
					#endregion
					#region PlaceholderApplyKeywords
					case "PlaceholderApplyKeywords":
						{
							var selectedReferences = UltraTreeUtility.ConvertTags<Reference>(referenceTree.SelectedNodes, true);
							if (selectedReferences.Any()) ReferenceCollectionUtility.BatchApplyKeywords(selectedReferences, this);
						} break;
					#endregion
					#region PlaceholderFilterText
					// Running the filter text tool moves focus to the tree it filters.
					case "PlaceholderFilterText":
						{
							referenceTree.Focus();
						} break;
					#endregion
					#region PlaceholderInsert
					// A LaTeX command stored in the tool's Tag is made the active cite command in
					// the engine settings before the insert. The insert then uses that command.
					case "PlaceholderInsert":
						{
							var selectedReferences = UltraTreeUtility.ConvertTags<Reference>(referenceTree.SelectedNodes, true);
							if (selectedReferences.Any())
							{
								//Check for custom command
								if (tool is not null && tool.Tag is LaTeXCommand)
									Program.Engine.Settings.BibTeXCitationKey.LaTeXCiteCommands.ActiveTeXCommand = tool.Tag as LaTeXCommand;

								//Insert with citekey
								ReferenceCollectionUtility.InsertIntoPreferredTextEditor(selectedReferences, this, null);
							}
						} break;
					#endregion
					#region PlaceholderInsertAsFootnote
					// Same as PlaceholderInsert, except that the final argument true asks for the
					// citation to be inserted as a footnote.
					case "PlaceholderInsertAsFootnote":
						{
							var selectedReferences = UltraTreeUtility.ConvertTags<Reference>(referenceTree.SelectedNodes, true);
							if (selectedReferences.Any())
							{
								//Check for custom command

								if (tool is not null && tool.Tag is LaTeXCommand)
									Program.Engine.Settings.BibTeXCitationKey.LaTeXCiteCommands.ActiveTeXCommand = tool.Tag as LaTeXCommand;

								//Insert with citekey
								ReferenceCollectionUtility.InsertIntoPreferredTextEditor(selectedReferences, this, null, true);
							}
						} break;
					#endregion
					#region PlaceholderShowReference
					// Nothing happens unless the active node carries a Reference. TopMost is
					// turned off first so the main form can come in front of this window when it
					// is activated.
					case "PlaceholderShowReference":
						{
							var node = GetActiveReferenceNode();
							if (node is null) return;

							var reference = node.ConvertTag<Reference>();
							if (reference is null) return;
							TopMost = false;
							ProjectShell.PrimaryMainForm.ActiveReference = reference;

							Program.ActivateForm(ProjectShell.PrimaryMainForm);
						} break;
					#endregion
					#region KnowledgeItemClearFilter
					case "KnowledgeItemClearFilter":
                        {
							((TextBoxTool)toolbarsManager.Tools["KnowledgeItemFilterText"]).Text = string.Empty;
							ExecuteFilter();
						} break;
					#endregion
					#region KnowledgeItemCopy
					// Selected knowledge items win over selected references. If any knowledge item
					// is selected, only those are copied and the method returns, so references in
					// a mixed selection are ignored. References are used only when no knowledge
					// item is selected.
					case "KnowledgeItemCopy":
						{
							var selectedKnowledgeItems = knowledgeTree.SelectedNodes.ConvertTags<KnowledgeItem>(true);
							if (selectedKnowledgeItems.Any())
							{
								KnowledgeItemCollectionUtility.CopyPlaceholdersToClipboard(selectedKnowledgeItems, this);
								return;
							}

							var selectedReferences = knowledgeTree.SelectedNodes.ConvertTags<Reference>(true);
							if (selectedReferences.Any()) ReferenceCollectionUtility.CopyPlaceholdersToClipboard(selectedReferences, this);
						} break;
					#endregion
					#region KnowledgeItemAssignCategories
					// Uses the same rule as KnowledgeItemCopy: knowledge items first with an early
					// return, and the selected references only when no knowledge item is selected.
					case "KnowledgeItemAssignCategories":
						{
							var selectedKnowledgeItems = knowledgeTree.SelectedNodes.ConvertTags<KnowledgeItem>(true);
							if (selectedKnowledgeItems.Any())
							{
								KnowledgeItemCollectionUtility.BatchAssignCategories(selectedKnowledgeItems, this);
								return;
							}

							var selectedReferences = knowledgeTree.SelectedNodes.ConvertTags<Reference>(true);
							if (selectedReferences.Any()) ReferenceCollectionUtility.BatchAssignCategories(selectedReferences, this);
						} break;
					#endregion
					#region KnowledgeItemAssignGroups
					case "KnowledgeItemAssignGroups":
						{
							var selectedKnowledgeItems = knowledgeTree.SelectedNodes.ConvertTags<KnowledgeItem>(true);
							if (selectedKnowledgeItems.Any())
							{
								KnowledgeItemCollectionUtility.BatchApplyGroups(selectedKnowledgeItems, this);
								return;
							}
							var selectedReferences = knowledgeTree.SelectedNodes.ConvertTags<Reference>(true);
							if (selectedReferences.Any()) ReferenceCollectionUtility.BatchApplyGroups(selectedReferences, this);
						} break;
					#endregion
					#region KnowledgeItemAssignKeywords
					case "KnowledgeItemAssignKeywords":
						{
							var selectedKnowledgeItems = knowledgeTree.SelectedNodes.ConvertTags<KnowledgeItem>(true);
							if (selectedKnowledgeItems.Any())
							{
								KnowledgeItemCollectionUtility.BatchApplyKeywords(selectedKnowledgeItems, this);
								return;
							}
							var selectedReferences = knowledgeTree.SelectedNodes.ConvertTags<Reference>(true);
							if (selectedReferences.Any()) ReferenceCollectionUtility.BatchApplyKeywords(selectedReferences, this);
						} break;
					#endregion
					#region KnowledgeItemFilterText
					case "KnowledgeItemFilterText":
						{
							knowledgeTree.Focus();
						} break;
					#endregion
					#region KnowledgeItemInsert
					// A LaTeX command in the tool's Tag goes to the quote commands when knowledge
					// items are inserted, and to the cite commands when references are inserted
					// instead.
					case "KnowledgeItemInsert":
						{
							var selectedKnowledgeItems = knowledgeTree.SelectedNodes.ConvertTags<KnowledgeItem>(true);
							if (selectedKnowledgeItems.Any())
							{
								//Check for custom command
								if (tool is not null && tool.Tag is LaTeXCommand)
									Program.Engine.Settings.BibTeXCitationKey.LaTeXQuoteCommands.ActiveTeXCommand = tool.Tag as LaTeXCommand;

								KnowledgeItemCollectionUtility.InsertIntoPreferredTextEditor(selectedKnowledgeItems, this);
								return;
							}
							var selectedReferences = knowledgeTree.SelectedNodes.ConvertTags<Reference>(true);
							if (selectedReferences.Any())
							{
								//Check for custom command
								if (tool is not null && tool.Tag is LaTeXCommand)
									Program.Engine.Settings.BibTeXCitationKey.LaTeXCiteCommands.ActiveTeXCommand = tool.Tag as LaTeXCommand;

								ReferenceCollectionUtility.InsertIntoPreferredTextEditor(selectedReferences, this);
							}
						} break;
					#endregion
					#region KnowledgeItemInsertAsFootnote
					// Same as KnowledgeItemInsert, with the footnote flag set to true on both
					// insert paths.
					case "KnowledgeItemInsertAsFootnote":
						{
							var selectedKnowledgeItems = knowledgeTree.SelectedNodes.ConvertTags<KnowledgeItem>(true);
							if (selectedKnowledgeItems.Any())
							{
								//Check for custom command
								if (tool is not null && tool.Tag is LaTeXCommand)
									Program.Engine.Settings.BibTeXCitationKey.LaTeXQuoteCommands.ActiveTeXCommand = tool.Tag as LaTeXCommand;

								KnowledgeItemCollectionUtility.InsertIntoPreferredTextEditor(selectedKnowledgeItems, this, true);
								return;
							}
							var selectedReferences = knowledgeTree.SelectedNodes.ConvertTags<Reference>(true);
							if (selectedReferences.Any())
							{
								//Check for custom command
								if (tool is not null && tool.Tag is LaTeXCommand)
									Program.Engine.Settings.BibTeXCitationKey.LaTeXCiteCommands.ActiveTeXCommand = tool.Tag as LaTeXCommand;

								ReferenceCollectionUtility.InsertIntoPreferredTextEditor(selectedReferences, this, null, true);
							}
						} break;
					#endregion
					#region KnowledgeItemShowQuotationReference
					// For a knowledge item node, the main form shows that item's reference. For a
					// reference node, it shows the reference itself. Either way TopMost is turned
					// off, and nothing happens if no reference is found.
					case "KnowledgeItemShowQuotationReference":
						{
							var node = GetActiveKnowledgeNode();
							if (node is null) return;

							var knowledgeItem = node.ConvertTag<KnowledgeItem>();
							if(knowledgeItem is not null)
							{
								if (knowledgeItem.Reference is null) return;
								TopMost = false;
								ProjectShell.PrimaryMainForm.ActiveReference = knowledgeItem.Reference;
								return;
							}
							else
							{
								var reference = node.ConvertTag<Reference>();
								if (reference is null) return;
								TopMost = false;
								ProjectShell.PrimaryMainForm.ActiveReference = reference;
							}


						} break;
					#endregion
					#region KnowledgeItemShowThought
					case "KnowledgeItemShowThought":
						{
							var node = GetActiveKnowledgeNode();
							if (node is null) return;

							var knowledgeItem = node.ConvertTag<KnowledgeItem>();
							if (knowledgeItem is null) return;

							// The wait cursor is reset in the finally block, so it goes back to
							// the default even if opening the form throws.
							TopMost = false;
							try
							{
                                Cursor = Cursors.WaitCursor;
								ProjectShell.ShowKnowledgeItemFormForExistingItem(this, knowledgeItem);
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						} break;
					#endregion
					#region KnowledgeItemIncludeCoreStatement
					case "KnowledgeItemIncludeCoreStatement":
						{
							// The checked state of the toggle button is copied to the visibility
							// of the core statement row in the stored knowledge item composition.
							Program.Settings.PublicationAssistant.KnowledgeItemComposition.Rows[KnowledgeItemPropertyDescriptor.CoreStatement].Visible =
								((StateButtonTool)toolbarsManager.Tools["KnowledgeItemIncludeCoreStatement"]).Checked;
						} break;
					#endregion
					#region ShowOptions
					case "ShowOptions":
						{
							ProjectShell.ShowOptionsDialog(this, OptionsDialogPage.Citation);
						} break;
					#endregion
					#region ShowQuotationReference, ShowReference
					// The node is read from the tree of the current workspace. In the knowledge
					// workspace a knowledge item node leads to its reference. Any other tag leaves
					// reference null, so the command does nothing.
					case "ShowQuotationReference":
					case "ShowReference":
						{
							UltraTreeNode node = null;
							Reference reference = null;

							if (Workspace == PublicationAssistantWorkspace.References)
							{
								node = GetActiveReferenceNode();
								if (node is null || node.Tag is not Reference)
								{
									return;
								}

								reference = node.Tag as Reference;
							}
							else
							{
								node = GetActiveKnowledgeNode();
								if (node is null) return;
								if (node.Tag is Reference)
								{
									reference = node.Tag as Reference;
								}
								else if (node.Tag is KnowledgeItem)
								{
									reference = (node.Tag as KnowledgeItem).Reference;
								}
							}

							if (reference is null) return;
							TopMost = false;
							ProjectShell.PrimaryMainForm.ActiveReference = reference;
							ProjectShell.PrimaryMainForm.Activate();
						} break;
					#endregion
					#region ShowKnowledgeItem
					case "ShowKnowledgeItem":
						{
							var node = GetActiveKnowledgeNode();
							if (node is null || node.Tag is not KnowledgeItem)
							{
								return;
							}

							TopMost = false;
							var knowledgeItem = (KnowledgeItem)node.Tag;
							ProjectShell.ShowKnowledgeItemFormForExistingItem(this, knowledgeItem);
						} break;
					#endregion
					#region ViewKeepWindowInForeground
					// Each run flips the window between always-on-top and normal.
					case "ViewKeepWindowInForeground":
						{
							TopMost = !TopMost;
						} break;
					#endregion
					#region ViewMiniaturize
					case "ViewMiniaturize":
						{
							IsMinimized = !IsMinimized;
						} break;
					#endregion
					#region ViewPreviewPanel
					// The reference preview panel is toggled, and the knowledge panel copies its
					// new state. For example, if the reference panel goes from collapsed to shown,
					// the knowledge panel is shown too, whatever its state was before, so the two
					// panels always match.
					case "ViewPreviewPanel":
						{
							referenceSplitContainer.Panel2Collapsed = !referenceSplitContainer.Panel2Collapsed;
							knowledgeSplitContainer.Panel2Collapsed = referenceSplitContainer.Panel2Collapsed;
						} break;
					#endregion
					#region WindowList
					case "WindowList":
						{
							ProjectShell.ActivateWindowListForm(this, listToolItem);
						} break;
					#endregion

					// Keys not handled here are passed to HandlePerformCommandException with no
					// exception. Execution then continues to base.PerformCommand.
					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}

				//Let the base class try to process the command.
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception e)
			{
				// Any exception from a branch or from the base class goes to the same handler,
				// with the key and tool that caused it.
				HandlePerformCommandException(e, key, tool, listToolItem);
			}
			finally
			{
				// Runs on every path, including early returns and exceptions, so the toolbar never
				// stays with its events turned off.
				toolbarsManager.EventManager.AllEventsEnabled = true;
			}
		}
		#endregion
		#endregion

		#region Events
		#region Designer Events
		/// <summary>
		/// Handles the Tick event of the filterTimer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void filterTimer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped first, so each start gives at most one filter run.
			filterTimer.Stop();
			try
			{
				switch (Workspace)
				{
					case PublicationAssistantWorkspace.Knowledge:
						{
							// An ordinal comparison means any change in the text, including a
							// change of case, counts as a new filter. If the text still matches
							// the last filtered text, the filter does not run.
							if (string.CompareOrdinal(((TextBoxTool)toolbarsManager.Tools["KnowledgeItemFilterText"]).Text, _lastKnowledgeFilter) != 0)
							{
								ExecuteFilter();
							}
						}
						break;
					case PublicationAssistantWorkspace.References:
						{
							if (string.CompareOrdinal(((TextBoxTool)toolbarsManager.Tools["PlaceholderFilterText"]).Text, _lastReferenceFilter) != 0)
							{
								ExecuteFilter();
							}
						}
						break;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// This is a one-shot timer: it stops itself, tells each add-on that the hosting form has
		/// loaded, then simulates a Ctrl+E keystroke.
		/// </summary>
		private void focusTimer_Tick(object sender, EventArgs e)
		{
			focusTimer.Stop();
			foreach (var item in AddOns)
			{
				item.OnHostingFormLoaded(this);
			}

			InputSimulator.SimulateModifiedKeyStroke(VirtualKeyCode.CONTROL, VirtualKeyCode.VK_E);
		}

		private void PublicationAssistant_Resize(object sender, EventArgs e)
		{
			// Setting WindowState here raises Resize again, but the window is then Normal, so it
			// does not loop.
			if (WindowState == FormWindowState.Maximized)
			{
				//This will keep the window from maximizing and removing the close button.
				WindowState = FormWindowState.Normal;
			}
		}

		private void knowledgeTree_AfterSelect(object sender, SelectEventArgs e)
		{
			UpdateKnowledgePreview();
		}

		/// <summary>
		/// Enter on the knowledge tree runs the same command as a double-click, chosen by the
		/// KnowledgeItemDoubleClickAction setting.
		/// </summary>
		private void knowledgeTree_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Handled) return;
			
			switch (e.KeyCode)
			{
				case Keys.Return:
					// Return is marked handled even when nothing is selected. In that case no
					// command runs.
					e.Handled = true;
					if (knowledgeTree.SelectedNodes.Count > 0)
					{
						switch (Program.Settings.PublicationAssistant.KnowledgeItemDoubleClickAction)
						{
							case PublicationAssistantDoubleClickAction.Copy:
								PerformCommand("KnowledgeItemCopy");
								break;
							case PublicationAssistantDoubleClickAction.Insert:
								PerformCommand("KnowledgeItemInsert");
								break;
							case PublicationAssistantDoubleClickAction.InsertAsFootnote:
								PerformCommand("KnowledgeItemInsertAsFootnote");
								break;
							case PublicationAssistantDoubleClickAction.Show:
								PerformCommand("KnowledgeItemShowThought");
								break;
						}
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The configured action runs only when the double-click lands on a knowledge item node.
		/// The command then works on the whole current selection, not only on the clicked node.
		/// </summary>
		private void knowledgeTree_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			UltraTreeNode hitTestNode = knowledgeTree.GetNodeFromPoint(e.X, e.Y);
			if (hitTestNode is not null && hitTestNode.Tag is KnowledgeItem)
			{
				switch (Program.Settings.PublicationAssistant.KnowledgeItemDoubleClickAction)
				{
					case PublicationAssistantDoubleClickAction.Copy:
						PerformCommand("KnowledgeItemCopy");
						break;
					case PublicationAssistantDoubleClickAction.Insert:
						PerformCommand("KnowledgeItemInsert");
						break;
					case PublicationAssistantDoubleClickAction.InsertAsFootnote:
						PerformCommand("KnowledgeItemInsertAsFootnote");
						break;
					case PublicationAssistantDoubleClickAction.Show:
						PerformCommand("KnowledgeItemShowThought");
						break;
					default:
						break;
				}
			}
		}

		private void knowledgeTree_MouseUp(object sender, MouseEventArgs e)
		{
			// Right-clicking a node makes it the active node. If the node is already part of a
			// multi-selection, the selection is kept so the menu acts on all of it. Otherwise the
			// selection is replaced by that single node.
			if (e.Button == MouseButtons.Right)
			{
				var node = knowledgeTree.GetNodeFromPoint(e.X, e.Y);
				if (node is null)
				{
					toolbarsManager.ShowPopup("StandardContextMenu");
				}
				else
				{
					knowledgeTree.ActiveNode = node;
					if (!knowledgeTree.SelectedNodes.Contains(node))
					{
						knowledgeTree.SelectedNodes.Clear();
						node.Selected = true;
					}
					// The node menu is shown only for knowledge item or reference nodes. Other
					// nodes and empty space get the standard menu.
					if (node.Tag is KnowledgeItem || node.Tag is Reference)
					{
						toolbarsManager.ShowPopup("KnowledgeItemNodeContextMenu");
					}
					else
					{
						toolbarsManager.ShowPopup("StandardContextMenu");
					}
				}
			}
		}
		#endregion
		#endregion
	}
}
