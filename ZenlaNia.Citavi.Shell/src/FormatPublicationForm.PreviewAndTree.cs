/*
 * Keeps the publication-formatting form's preview pane, toolbar states, status bar and tree icons
 * in step with the tree. UpdatePreview reads the Tag of the first selected node, which may be a
 * citation document, a placeholder or a placeholder entry. From it, it sets the preview RTF, panel
 * visibility, help topic, _activeReference and the reference list, and it recounts the status bar
 * only when the document behind the selection changes. UpdateToolbars enables commands from the
 * focused control, _activeReference and _publication. UpdateTree walks the three node levels,
 * reorders entry nodes to match the model and marks every node Done or Error from the bottom up.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Gibraltar.Agent;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	using Resources = ZenlaNia.Citavi.Shell.Properties.Resources;

	public partial class FormatPublicationForm : ProjectShellForm
	{
		#region Methods

		/// <summary>
		/// BeginUpdate and EndUpdate are paired in try/finally, so an exception thrown while
		/// reading the model still ends the suspended update of the form and toolbars.
		/// </summary>
		private void UpdatePreview()
		{
			try
			{
				System.Windows.Forms.ControlUtility.BeginUpdate(this);
				toolbarsManager.BeginUpdate();

				RawFileFormatCitationDocument citationDocument;

				// The zoom is read once before any content change and written back after each Text
				// or Rtf assignment, so the user's zoom carries over to the new preview content.
				float previewEditorZoomFactor = previewEditor.ZoomFactor;

				// With nothing selected, or a node without a Tag, the lower panel collapses, the
				// preview and reference list are cleared and every document command is disabled.
				if (mainTree.SelectedNodes.Count == 0 || mainTree.SelectedNodes[0].Tag == null)
				{
					horizontalSplitContainer.Panel2Collapsed = true;
					previewEditor.Text = string.Empty;
					previewEditor.ZoomFactor = previewEditorZoomFactor;
					_displayReferences.Clear();

					citationDocument = null;

					helpBox.ShowHelp(HelpContext.FormatPublication);

					toolbarsManager.Tools["FileRemoveDocument"].SharedProps.Enabled = false;
					toolbarsManager.Tools["FileRescanDocument"].SharedProps.Enabled = false;
					toolbarsManager.Tools["FileOpenOriginalDocument"].SharedProps.Enabled = false;
					toolbarsManager.Tools["EditMoveDown"].SharedProps.Enabled = false;
					toolbarsManager.Tools["EditMoveUp"].SharedProps.Enabled = false;
					toolbarsManager.Tools["FormatAssignReference"].SharedProps.Enabled = false;

					UpdateFormatMenuTools(null);

					_activeReference = null;
				}
				else
				{
					var treeNode = mainTree.SelectedNodes[0];

					if (treeNode.Tag is RawFileFormatCitationDocument)
					{
						horizontalSplitContainer.Panel2Collapsed = true;
						previewEditor.Text = string.Empty;
						previewEditor.ZoomFactor = previewEditorZoomFactor;
						citationDocument = (RawFileFormatCitationDocument)treeNode.Tag;

						if (citationDocument.RawFileFormatPlaceholders.Count == 0)
						{
							helpBox.ShowHelp(HelpContext.FormatPublicationDocumentNodeNoCitations);
						}
						else
						{
							helpBox.ShowHelp(HelpContext.FormatPublicationDocumentNodeCitations);
						}

						toolbarsManager.Tools["FileRemoveDocument"].SharedProps.Enabled = true;
						toolbarsManager.Tools["FileRescanDocument"].SharedProps.Enabled = true;
						toolbarsManager.Tools["FileOpenOriginalDocument"].SharedProps.Enabled = true;
						// Move down is enabled only when the document node is not the last root
						// node; for example, index 2 of 3 nodes gives 2 < 2, so it stays disabled.
						toolbarsManager.Tools["EditMoveDown"].SharedProps.Enabled = mainTree.SelectedNodes[0].Index < mainTree.Nodes.Count - 1;
						toolbarsManager.Tools["EditMoveUp"].SharedProps.Enabled = mainTree.SelectedNodes[0].Index > 0;
						toolbarsManager.Tools["FormatAssignReference"].SharedProps.Enabled = false;

						UpdateFormatMenuTools(null);

						_activeReference = null;
					}
					else
					{
						RawFileFormatPlaceholder placeholder = null;
						RawFileFormatPlaceholderEntry placeholderEntry = null;

						// Select Placeholder on Level 2
						if (mainTree.SelectedNodes[0].Tag is RawFileFormatPlaceholder)
						{
							placeholder = (RawFileFormatPlaceholder)mainTree.SelectedNodes[0].Tag;
							citationDocument = placeholder.RawFileFormatCitationDocument;
							// A placeholder with exactly one entry is treated like a selected
							// entry: only placeholderEntry is set here, and the shared entry block
							// below fills the preview. With zero entries, the preview is built
							// with a null entry. With several entries, the lower panel stays
							// collapsed until an entry node is chosen.
							switch (placeholder.RawFileFormatEntries.Count)
							{
								case 0:
									previewEditor.Rtf = placeholder.GetPreviewRtf(null, _previewSize);
									previewEditor.ZoomFactor = previewEditorZoomFactor;

									helpBox.ShowHelp(HelpContext.FormatPublicationCitationNodeNoEntry);

									horizontalSplitContainer.Panel2Collapsed = false;
									// The splitter is clamped so that at least 80 scaled pixels
									// stay for the lower panel; with a height of 500 and a scale
									// of 1, a distance of 450 becomes 420 and a distance of 300
									// stays.
									horizontalSplitContainer.SplitterDistance = Math.Min(horizontalSplitContainer.SplitterDistance, horizontalSplitContainer.Height - ScalePositionValueX(80));

									foundReferencesPanel.Visible = false;
									noReferencesFoundPanel.Visible = true;

									_activeReference = null;

									break;

								case 1:
									horizontalSplitContainer.Panel2Collapsed = false;
									placeholderEntry = placeholder.RawFileFormatEntries[0];
									break;

								default:
									horizontalSplitContainer.Panel2Collapsed = true;
									previewEditor.Rtf = placeholder.GetPreviewRtf(null, _previewSize);
									previewEditor.ZoomFactor = previewEditorZoomFactor;

									helpBox.ShowHelp(HelpContext.FormatPublicationCitationNodeManyEntries);
									_activeReference = null;

									break;
							}
						}

						// Select Placeholder Entry on Level 3
						else if (mainTree.SelectedNodes[0].Tag is RawFileFormatPlaceholderEntry)
						{
							placeholderEntry = (RawFileFormatPlaceholderEntry)mainTree.SelectedNodes[0].Tag;
							placeholder = placeholderEntry.RawFileFormatPlaceholder;
							horizontalSplitContainer.Panel2Collapsed = false;
							citationDocument = placeholder.RawFileFormatCitationDocument;
						}
						else
						{
							previewEditor.Text = string.Empty;
							previewEditor.ZoomFactor = previewEditorZoomFactor;
							horizontalSplitContainer.Panel2Collapsed = true;
							citationDocument = null;

							helpBox.ShowHelp(HelpContext.FormatPublication);
							_activeReference = null;
						}

						// Reached both by selecting an entry node and by selecting a single-entry
						// placeholder; placeholder is non-null on both paths.
						if (placeholderEntry != null)
						{
							previewEditor.Text = string.Empty;
							previewEditor.Rtf = placeholder.GetPreviewRtf(placeholderEntry, _previewSize);
							previewEditor.ZoomFactor = previewEditorZoomFactor;

							// Branches on how many candidate references the scan found for this
							// entry, then on whether a reference has already been assigned.
							switch (placeholderEntry.ReferenceMatches.Count)
							{
								case 0:
									if (placeholderEntry.Reference == null)
									{
										foundReferencesPanel.Visible = false;
										noReferencesFoundPanel.Visible = true;

										helpBox.ShowHelp(HelpContext.FormatPublicationEntryNodeNoReferenceMatch);
										_activeReference = null;
									}
									else
									{
										// The panels are swapped only when the no-match panel is
										// showing, so an already visible found panel is left
										// untouched.
										if (noReferencesFoundPanel.Visible)
										{
											noReferencesFoundPanel.Visible = false;
											foundReferencesPanel.Visible = true;
										}

										Reference reference = placeholderEntry.Reference;
										_activeReference = reference;
										// The list is narrowed to the assigned reference alone.
										// displayRef is dereferenced without a check, so ReplaceBy
										// must leave a matching item in _displayCollection.
										_displayReferences.ReplaceBy(new List<Reference>() { reference });
										var displayRef = _displayCollection.Find(item => item.Reference == reference);
										displayRef.Checked = true;
										horizontalSplitContainer.SplitterDistance = Math.Min(horizontalSplitContainer.SplitterDistance, horizontalSplitContainer.Height - ScalePositionValueX(80));

										// Assigned without any scan match, the help topic depends
										// on whether the assignment was made by hand.
										if (placeholderEntry.IsManuallyAssigned)
										{
											helpBox.ShowHelp(HelpContext.FormatPublicationCitationNodeNoEntryCorrected);
										}
										else
										{
											helpBox.ShowHelp(HelpContext.FormatPublicationEntryNodeNoReferenceMatchCorrected);
										}
									}

									break;

								case 1:
									if (noReferencesFoundPanel.Visible)
									{
										noReferencesFoundPanel.Visible = false;
										foundReferencesPanel.Visible = true;
									}

									// A single match becomes the active reference directly; the
									// Checked column is hidden because there is nothing to choose
									// between.
									var match = placeholderEntry.ReferenceMatches.ConvertAll(item => item as Reference);
									_activeReference = match[0];
									_displayReferences.ReplaceBy(match);

									referenceGrid.DisplayLayout.Bands[0].Columns["Checked"].Hidden = true;

									horizontalSplitContainer.SplitterDistance = Math.Min(horizontalSplitContainer.SplitterDistance, horizontalSplitContainer.Height - ScalePositionValueX(80));
									helpBox.ShowHelp(HelpContext.FormatPublicationEntryNodeReferenceMatch);
									break;

								default:
									if (noReferencesFoundPanel.Visible)
									{
										noReferencesFoundPanel.Visible = false;
										foundReferencesPanel.Visible = true;
									}

									// With several matches and none chosen, all of them are listed
									// with the Checked column visible, and 130 scaled pixels are
									// kept for the taller list.
									if (placeholderEntry.Reference == null)
									{
										_activeReference = null;

										var matches = placeholderEntry.ReferenceMatches.ConvertAll(item => item as Reference);
										_displayReferences.ReplaceBy(matches);

										referenceGrid.DisplayLayout.Bands[0].Columns["Checked"].Hidden = false;

										horizontalSplitContainer.SplitterDistance = Math.Min(horizontalSplitContainer.SplitterDistance, horizontalSplitContainer.Height - ScalePositionValueX(130));
										helpBox.ShowHelp(HelpContext.FormatPublicationEntryNodeManyReferenceMatches);
									}
									else
									{
										// Once a reference is chosen among several matches, only
										// that one stays listed and is ticked.
										Reference reference = placeholderEntry.Reference;
										_activeReference = reference;
										_displayReferences.ReplaceBy(new List<Reference>() { reference });

										referenceGrid.DisplayLayout.Bands[0].Columns["Checked"].Hidden = false;

										var displayRef = _displayCollection.Find(item => item.Reference == reference);
										displayRef.Checked = true;
										horizontalSplitContainer.SplitterDistance = Math.Min(horizontalSplitContainer.SplitterDistance, horizontalSplitContainer.Height - ScalePositionValueX(80));
										helpBox.ShowHelp(HelpContext.FormatPublicationEntryNodeManyReferenceMatchesCorrected);
									}

									break;
							}
						}

						// For nodes below document level, reordering is disabled, and assigning a
						// reference is allowed only when an entry was resolved.
						toolbarsManager.Tools["EditMoveDown"].SharedProps.Enabled = false;
						toolbarsManager.Tools["EditMoveUp"].SharedProps.Enabled = false;
						toolbarsManager.Tools["FileRemoveDocument"].SharedProps.Enabled = true;
						toolbarsManager.Tools["FileRescanDocument"].SharedProps.Enabled = true;
						toolbarsManager.Tools["FileOpenOriginalDocument"].SharedProps.Enabled = true;
						toolbarsManager.Tools["FormatAssignReference"].SharedProps.Enabled = placeholderEntry != null;

						UpdateFormatMenuTools(placeholderEntry);
					}
				}

				// The counts are rebuilt only when the selection moves to another document (or to
				// none), so moving between nodes of the same document keeps the current text.
				if (citationDocument != _lastStatusBarDocument)
				{
					_lastStatusBarDocument = citationDocument;

					if (_lastStatusBarDocument == null)
					{
						mainStatusBar.Panels["Info"].Visible = false;
					}
					else
					{
						// numberOfMatches sums the entries of all placeholders, and
						// numberOfEmptyPlaceholders counts those whose IsReady is false. For
						// example, placeholders with 2, 1 and 0 entries, one of them not ready,
						// give 3 and 1, which selects the PluralSingular text.
						int numberOfMatches = 0;
						int numberOfEmptyPlaceholders = 0;

						foreach (var ph in _lastStatusBarDocument.RawFileFormatPlaceholders)
						{
							numberOfMatches += ph.RawFileFormatEntries.Count;

							if (!ph.IsReady)
							{
								numberOfEmptyPlaceholders++;
							}
						}

						// Only the bare name is shown; for a file named Thesis.docx the title is
						// Thesis.
						string title = Path.GetFileNameWithoutExtension(_lastStatusBarDocument.FileName);

						// The resource string is picked by singular or plural counts; the plural
						// texts also receive the match count, and the plural-plural text also
						// receives the empty count.
						switch (numberOfMatches)
						{
							case 0:
								mainStatusBar.Panels["Info"].Text = string.Format(Strings.FormatPublicationDocumentStatusBarZero, title);
								break;

							case 1:
								switch (numberOfEmptyPlaceholders)
								{
									case 0:
										mainStatusBar.Panels["Info"].Text = string.Format(Strings.FormatPublicationDocumentStatusBarSingularZero, title);
										break;

									case 1:
										mainStatusBar.Panels["Info"].Text = string.Format(Strings.FormatPublicationDocumentStatusBarSingularSingular, title);
										break;

									default:
										mainStatusBar.Panels["Info"].Text = string.Empty;
										break;
								}

								break;

							default:
								switch (numberOfEmptyPlaceholders)
								{
									case 0:
										mainStatusBar.Panels["Info"].Text = string.Format(Strings.FormatPublicationDocumentStatusBarPluralZero, title, numberOfMatches);
										break;

									case 1:
										mainStatusBar.Panels["Info"].Text = string.Format(Strings.FormatPublicationDocumentStatusBarPluralSingular, title, numberOfMatches);
										break;

									default:
										mainStatusBar.Panels["Info"].Text = string.Format(Strings.FormatPublicationDocumentStatusBarPluralPlural, title, numberOfMatches, numberOfEmptyPlaceholders);
										break;
								}

								break;
						}

						mainStatusBar.Panels["Info"].Visible = true;
					}
				}
			}
			finally
			{
				toolbarsManager.EndUpdate();
				System.Windows.Forms.ControlUtility.EndUpdate(this);
			}
		}

		/// <summary>
		/// Exceptions raised while reading editor or publication state are logged as warnings and
		/// swallowed, so base.UpdateToolbars still runs.
		/// </summary>
		protected override void UpdateToolbars()
		{
			try
			{
				// The focused control is resolved to its innermost editor; Copy is enabled only
				// when that is an ITextEditor reporting CanCopy.
				var textEditor = System.Windows.Forms.ControlUtility.GetActiveControlResolved(this) as ITextEditor;
				toolbarsManager.Tools["Copy"].SharedProps.Enabled = textEditor != null && textEditor.CanCopy;

				toolbarsManager.Tools["EditShowReference"].SharedProps.Enabled = _activeReference != null;

				toolbarsManager.Tools["CreateFilterWithCitedReferences"].SharedProps.Enabled = _publication != null && _publication.HasCitations;

			}
			catch (Exception exception)
			{
				Log.Warning(exception, string.Empty, exception.Message, null);
			}

			base.UpdateToolbars();
		}

		/// <summary>
		/// Icons are set bottom-up: an entry shows Error when it has no Reference, a placeholder
		/// shows Error when any entry is unassigned or it is not ready, and a document shows Error
		/// when any placeholder does.
		/// </summary>
		private void UpdateTree()
		{
			mainTree.BeginUpdate();
			bool place;
			foreach (UltraTreeNode document in mainTree.Nodes)
			{
				// place tracks whether every placeholder of this document is ready; a document
				// with no child nodes keeps it true and gets Done.
				place = true;
				foreach (UltraTreeNode placehold in document.Nodes)
				{
					// Placeholders
					if (placehold.HasNodes)
					{
						var allPlaceEntriesReady = true;
						foreach (UltraTreeNode placeEntry in placehold.Nodes)
						{
							var phEntry = (RawFileFormatPlaceholderEntry)placeEntry.Tag;
							// Whether the node was active is recorded before Reposition, and
							// afterwards the node is made active and selected again, so the
							// selection follows the moved node.
							var activePH = mainTree.ActiveNode == placeEntry ? true : false;
							// Moves the node to the index of its entry in the model list, so tree
							// order follows RawFileFormatEntries after entries are reordered.
							placeEntry.Reposition(placehold.Nodes, phEntry.RawFileFormatPlaceholder.RawFileFormatEntries.IndexOf(phEntry));
							if (activePH == true)
							{
								mainTree.ActiveNode = placeEntry;
								mainTree.ActiveNode.Selected = true;
							}
							// Placeholder Entries
							placeEntry.Text = phEntry.Text;
							if (phEntry.Reference == null)
							{
								placeEntry.LeftImages[1] = Resources.Error;
								allPlaceEntriesReady = false;
							}
							else
							{
								placeEntry.LeftImages[1] = Resources.Done;
							}
						}
						// Placeholders
						if (allPlaceEntriesReady)
						{
							placehold.LeftImages[1] = Resources.Done;
						}
						else
						{
							placehold.LeftImages[1] = Resources.Error;
							place = false;
						}
					}
					else
					{
						// Leaf nodes at level two carry either an entry or a placeholder, and both
						// are resolved to the placeholder. Any other tag type fails the cast, so
						// these leaves must hold one of the two.
						RawFileFormatPlaceholder tagSearch;
						if (placehold.Tag is RawFileFormatPlaceholderEntry)
						{
							tagSearch = ((RawFileFormatPlaceholderEntry)placehold.Tag).RawFileFormatPlaceholder;
						}
						else
						{
							tagSearch = (RawFileFormatPlaceholder)placehold.Tag;
						}

						// Without entries, the node shows the placeholder's own text and Error.
						// Otherwise it shows the first entry's text, and its icon follows IsReady.
						if (tagSearch.RawFileFormatEntries.Count == 0)
						{
							placehold.Text = tagSearch.Text;
							placehold.LeftImages[1] = Resources.Error;
							place = false;
						}
						else
						{
							placehold.Text = tagSearch.RawFileFormatEntries[0].Text;
							if (tagSearch.IsReady)
							{
								placehold.LeftImages[1] = Resources.Done;
							}
							else
							{
								placehold.LeftImages[1] = Resources.Error;
								place = false;
							}
						}
					}
				}
				// The document icon is Done only if no placeholder beneath it cleared place.
				if (place)
				{
					document.LeftImages[1] = Resources.Done;
				}
				else
				{
					document.LeftImages[1] = Resources.Error;
				}
			}
			mainTree.EndUpdate();
		}

		#endregion Methods
	}
}
