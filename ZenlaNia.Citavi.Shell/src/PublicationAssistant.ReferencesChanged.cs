/*
 * Keeps the publication assistant's knowledge tree and reference tree in step with changes to the
 * reference collection. The change handler first clears any active text filters. It then branches
 * on the change type. A reset flags the workspaces and hands over to RefreshInternal. Added and
 * removed ranges insert or delete nodes, and removal suspends tree events while it restores the
 * prior selection. Item changes rename nodes, rebuild quotation children, or trigger a rebuild
 * when categories or keywords change. Node keys follow a fixed scheme: the reference Id alone for
 * flat layouts, and "parentKey.referenceId" under a category, keyword or dedicated
 * no-category/no-keyword node. The remove and update paths rebuild the same strings to find what
 * the add path created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GdPicture14;
using Infragistics.Documents.Excel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Pdf;
using ZenlaNia.WordProcessing;
using Enumerable = System.Linq.Enumerable;
using FontStyle = ZenlaNia.Drawing.FontStyle;
using Infragistics.Win.UltraWinGrid.DocumentExport;
using Infragistics.Win.UltraWinTree;

namespace ZenlaNia.Citavi.Shell
{
	public partial class PublicationAssistant : ProjectShellForm, Infragistics.Win.IUIElementDrawFilter
	{
		#region Variables

		#region TreeFilterValues

		#endregion

		#endregion

		#region EventHandlers
		/// <summary>
		/// Reacts to every change notification for the reference collection. The outer catch
		/// reports any exception through Telemetry and swallows it, so a failure partway through
		/// leaves the trees partly updated instead of reaching the code that raised the event.
		/// </summary>
		private void References_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
		{
			try
			{
				#region Reset Filter

				// The stored filter text is emptied before the clear command is issued, so
				// _lastReferenceFilter already reads as empty while that command runs.
				if (!string.IsNullOrEmpty(_lastReferenceFilter))
				{
					_lastReferenceFilter = string.Empty;
					PerformCommand("PlaceholderClearFilter", null);
				}
				// The knowledge filter is only cleared when knowledge items are arranged by title,
				// the one knowledge layout this handler edits directly. Unlike the reference
				// filter, _lastKnowledgeFilter is not emptied here.
				if (!string.IsNullOrEmpty(_lastKnowledgeFilter) && ArrangeKnowledgeItemsBy == PublicationAssistantArrangeItemsBy.Title)
				{
					PerformCommand("KnowledgeItemClearFilter", null);
				}

				#endregion

				switch (e.ChangeType)
				{
					// A reset gets no incremental edit. The pending flags mark which workspaces
					// RefreshInternal must rebuild, and the knowledge flag is only set in title
					// arrangement.
					case CollectionChangeType.Reset:
						{
							if (ArrangeKnowledgeItemsBy == PublicationAssistantArrangeItemsBy.Title)
							{
								_refreshKnowledgeWorkspacePending = true;
							}
							_refreshReferencesWorkspacePending = true;
							RefreshInternal();
							return;
						}
					case CollectionChangeType.AddRange:
						{
							// A batch without records changes nothing, so both trees are left
							// untouched.
							if (!e.HasRecords) return;


							#region Add nodes to knowledge tree

							// In title arrangement each added reference becomes a top-level
							// knowledge node keyed by its Id, with one child node per filtered
							// quotation.
							if (ArrangeKnowledgeItemsBy == PublicationAssistantArrangeItemsBy.Title)
							{
								var riNodes = new List<UltraTreeNode>();

								foreach (var reference in e.Records.Select(record => record.Item))
								{
									// Tag carries the Reference object itself, which later lets
									// selection checks compare a node against a changed record's
									// item.
									var refNode = new UltraTreeNode(reference.Id.ToString(),FormatReferenceText(reference, true))
									{
										Tag = reference
									};
									refNode.LeftImages.Add(_scaledReferenceIcon.Value);

									riNodes.Add(refNode);
									// A reference with no filtered quotations gets the
									// KnownColors.FontBlack fore colour. One that has quotations
									// keeps the default appearance and gets its quotation children
									// instead.
									if (!reference.QuotationsFiltered.Any())
									{
										refNode.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
									}
									else
									{
										foreach (var knowledgeItem in reference.QuotationsFiltered)
										{
											var kiNode = new UltraTreeNode(knowledgeItem.Id.ToString(), knowledgeItem.ToString())
											{
												Tag = knowledgeItem
											};
											AddKnowledgeItemIcon(kiNode);

											refNode.Nodes.Add(kiNode);
										}
									}
								}

								// The nodes are gathered into a list first and added in one
								// AddRange call rather than one insertion per reference.
								knowledgeTree.Nodes.AddRange(riNodes.ToArray());
							}

							#endregion

							#region Add nodes to reference tree

							// Placement in the reference tree depends on ArrangeReferencesBy. A
							// reference with three categories or keywords gets three separate
							// nodes, one under each parent.
							switch (ArrangeReferencesBy)
							{
								case PublicationAssistantArrangeItemsBy.Category:
									{
										foreach (var reference in e.Records.Select(record => record.Item))
										{
											// References without categories share one parent keyed
											// "ReferencesWithNoCategories". It is created on first
											// need and inserted at index 0, so it appears above
											// the category nodes.
											if (!reference.Categories.Any())
											{
												// Reference has no category; place it in a dedicated node "references with no categories"
												var rwncNode = referenceTree.GetNodeByKey("ReferencesWithNoCategories");
												if (rwncNode == null)
												{
													rwncNode = new UltraTreeNode("ReferencesWithNoCategories", Resources.Strings.NoCategoryAssigned);
													referenceTree.Nodes.Insert(0, rwncNode);
												}
												// The child key joins parent key and reference Id;
												// reference 42 becomes
												// "ReferencesWithNoCategories.42". The remove and
												// update branches look the node up by exactly this
												// string.
												var subRefNode = new UltraTreeNode(string.Format("{0}.{1}", "ReferencesWithNoCategories", reference.Id), FormatReferenceText(reference, true))
												{
													Tag = reference
												};
												subRefNode.LeftImages.Add(_scaledReferenceIcon.Value);

												rwncNode.Nodes.Add(subRefNode);
												continue;
											}

											foreach (var category in reference.Categories)
											{
												// Category parent nodes are not created in this
												// branch. They are looked up by the category Id as
												// their key.
												var catNode = referenceTree.GetNodeByKey(category.Id.ToString());

												// For category 7 and reference 42 the key is "7.42".
												// This makes each category–reference pair unique
												// even though the same reference sits under several
												// categories.
												var subRefNode = new UltraTreeNode(string.Format("{0}.{1}", category.Id, reference.Id), FormatReferenceText(reference, true))
												{
													Tag = reference
												};
												subRefNode.LeftImages.Add(_scaledReferenceIcon.Value);

												catNode.Nodes.Add(subRefNode);
											}
										}
										break;
									}
								case PublicationAssistantArrangeItemsBy.Keyword:
									{
										foreach (var reference in e.Records.Select(record => record.Item))
										{
											// Mirrors the category branch for keywords, using a
											// shared parent keyed "ReferencesWithNoKeywords" that
											// is also inserted at index 0.
											if (!reference.Keywords.Any())
											{
												// Reference has no keywords; place it in a dedicated node "references with no keywords"
												var rwncNode = referenceTree.GetNodeByKey("ReferencesWithNoKeywords");
												if (rwncNode == null)
												{
													rwncNode = new UltraTreeNode("ReferencesWithNoKeywords", Resources.Strings.NoCategoryAssigned);
													referenceTree.Nodes.Insert(0, rwncNode);
												}
												var subRefNode = new UltraTreeNode(string.Format("{0}.{1}", "ReferencesWithNoKeywords", reference.Id), FormatReferenceText(reference, true))
												{
													Tag = reference
												};
												subRefNode.LeftImages.Add(_scaledReferenceIcon.Value);

												rwncNode.Nodes.Add(subRefNode);
												continue;
											}

											foreach (var keyword in reference.Keywords)
											{
												// Keyword parent nodes are looked up by keyword Id
												// and are not created here.
												var keyNode = referenceTree.GetNodeByKey(keyword.Id.ToString());

												var subRefNode = new UltraTreeNode(string.Format("{0}.{1}", keyword.Id, reference.Id), FormatReferenceText(reference, true))
												{
													Tag = reference
												};
												subRefNode.LeftImages.Add(_scaledReferenceIcon.Value);

												keyNode.Nodes.Add(subRefNode);
											}
										}
										break;
									}
								// Flat layouts add one top-level node per reference, keyed by its
								// Id. ShortTitle arrangement passes true to FormatReferenceText
								// and Title arrangement passes false.
								case PublicationAssistantArrangeItemsBy.ShortTitle:
								case PublicationAssistantArrangeItemsBy.Title:
									{
										var rwNodes = new List<UltraTreeNode>();
										foreach (var reference in e.Records.Select(record => record.Item))
										{
											var refNode = new UltraTreeNode(reference.Id.ToString(), FormatReferenceText(reference, ArrangeReferencesBy == PublicationAssistantArrangeItemsBy.ShortTitle))
											{
												Tag = reference
											};
											refNode.LeftImages.Add(_scaledReferenceIcon.Value);
											rwNodes.Add(refNode);
										}
										referenceTree.Nodes.AddRange(rwNodes.ToArray());
										break;
									}
							}

							#endregion

							break;
						}
					case CollectionChangeType.RemoveRange:
						{
							if (!e.HasRecords) return;

							#region Remove nodes from knowledge tree

							if (ArrangeKnowledgeItemsBy == PublicationAssistantArrangeItemsBy.Title)
							{
								try
								{
									// Tree events are switched off before selection is touched, so
									// deselecting and removing nodes does not fire selection
									// handlers such as referenceTree_AfterSelect in the middle of
									// the batch.
									knowledgeTree.EventManager.AllEventsEnabled = false;

									var selectedNodes = new List<UltraTreeNode>();
									// Selected nodes are deselected and remembered. After the
									// removal, the ones whose keys still resolve are selected
									// again.
									foreach (var selectedNode in knowledgeTree.SelectedNodes)
									{
										selectedNode.Selected = false;
										selectedNodes.Add(selectedNode);
									}
									knowledgeTree.BeginUpdate();
									foreach (var reference in e.Records.Select(record => record.Item))
									{
										// Only the top-level reference node is removed, and its
										// quotation children go with it. A reference that has no
										// node here is skipped.
										var node = knowledgeTree.GetNodeByKey(reference.Id.ToString());
										if (node == null) continue;

										knowledgeTree.Nodes.Remove(node);
									}

									// Bring active reference node into view
									var activeNode = GetActiveReferenceNode();
									if (activeNode != null)
									{
										activeNode.BringIntoView();
									}

									// Restore Selection
									var selectionChanged = false;
									foreach (var oldSelectedNode in selectedNodes)
									{
										// A remembered node counts as removed when its key no
										// longer resolves. Preview and toolbars are refreshed once
										// after the loop, not once per removed node.
										if (knowledgeTree.GetNodeByKey(oldSelectedNode.Key) == null)
										{
											selectionChanged = true;
											// If previous selection was removed; do not reselect it
											continue;
										}
										oldSelectedNode.Selected = true;
									}
									// If a previously selected node was removed; update preview
									if (selectionChanged)
									{
										UpdateKnowledgePreview();
										UpdateToolbars();
									}
								}
								finally
								{
									// The finally re-enables events and ends the update even if
									// removal throws. This block has no catch of its own, so an
									// exception here reaches the outer handler and the
									// reference-tree removal below does not run.
									knowledgeTree.EventManager.AllEventsEnabled = true;
									knowledgeTree.EndUpdate();
								}

							}

							#endregion

							#region Remove nodes from reference tree	
							// Reference-tree removal repeats the same suspend, stash and restore
							// pattern, but catches and reports its own exceptions.
							try
							{
								referenceTree.EventManager.AllEventsEnabled = false;
								var selectedNodes = new List<UltraTreeNode>();
								foreach (var selectedNode in referenceTree.SelectedNodes)
								{
									selectedNode.Selected = false;
									selectedNodes.Add(selectedNode);
								}
								referenceTree.BeginUpdate();

								foreach (var reference in e.Records.Select(record => record.Item))
								{
									switch (ArrangeReferencesBy)
									{
										case PublicationAssistantArrangeItemsBy.Category:
											{
												// Keys are built from the reference's current
												// categories. A reference with none is looked up
												// under "ReferencesWithNoCategories.<Id>".
												if (!reference.Categories.Any())
												{
													// Reference has no category; remove it from dedicated node "references with no categories"
													var nmlNode = referenceTree.GetNodeByKey(string.Format("{0}.{1}", "ReferencesWithNoCategories", reference.Id));
													// If the node is the dedicated parent's only child,
													// the whole parent is removed from the root, so no
													// empty "no category" node is left behind. Otherwise
													// only the child is taken out.
													if (nmlNode == null)
													{
														// Reference has no categories, and there is no dedicated Node for that reference category
														continue;
													}
													else
													{
														// Try remove nmlNode
														if (nmlNode.Parent.Nodes.Count == 1)
														{
															// if nmlNode is the last reference, remove rnwcNode
															referenceTree.Nodes.Remove(nmlNode.Parent);
														}
														else
														{
															nmlNode.Parent.Nodes.Remove(nmlNode);
														}
													}
													continue;
												}

												foreach (var category in reference.Categories)
												{
													// Each category child is removed by its
													// "categoryId.referenceId" key. The category node
													// itself always stays in the tree.
													var nmlNode = referenceTree.GetNodeByKey(string.Format("{0}.{1}", category.Id, reference.Id));
													if (nmlNode == null) continue;

													// When the child is the last one under its category,
													// the parent's fore colour is reset to
													// KnownColors.FontBlack before the child is removed.
													if (nmlNode.Parent.Nodes.Count == 1)
													{
														// This is the last node of node in category
														// Remove color
														nmlNode.Parent.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
													}
													nmlNode.Parent.Nodes.Remove(nmlNode);
												}
												break;
											}
										case PublicationAssistantArrangeItemsBy.Keyword:
											{
												// Same handling as categories, applied to the
												// "ReferencesWithNoKeywords" parent and to
												// keyword-keyed children.
												if (!reference.Keywords.Any())
												{
													// Reference has no keyword; remove it from dedicated node "references with no keywords"
													var nmlNode = referenceTree.GetNodeByKey(string.Format("{0}.{1}", "ReferencesWithNoKeywords", reference.Id));
													// The dedicated keyword parent is dropped when this
													// was its last child; otherwise only the child is
													// removed.
													if (nmlNode == null)
													{
														// Reference has no keywords, and there is no dedicated Node for that reference
														continue;
													}
													// Try remove nmlNode
													if (nmlNode.Parent.Nodes.Count == 1)
													{
														// if nmlNode is the last reference, remove rnwcNode
														referenceTree.Nodes.Remove(nmlNode.Parent);
													}
													else
													{
														nmlNode.Parent.Nodes.Remove(nmlNode);
													}
													continue;
												}

												foreach (var keyword in reference.Keywords)
												{
													var nmlNode = referenceTree.GetNodeByKey(string.Format("{0}.{1}", keyword.Id, reference.Id));
													if (nmlNode == null) continue;
													if (nmlNode.Parent.Nodes.Count == 1)
													{
														// This is the last node of node in keyword
														// Remove color
														nmlNode.Parent.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
													}
													nmlNode.Parent.Nodes.Remove(nmlNode);
												}
												break;
											}
										case PublicationAssistantArrangeItemsBy.ShortTitle:
										case PublicationAssistantArrangeItemsBy.Title:
											{
												// Flat layouts hold a single top-level node per
												// reference, found by the plain Id key.
												var node = referenceTree.GetNodeByKey(reference.Id.ToString());
												if (node == null) continue;
												referenceTree.Nodes.Remove(node);
												break;
											}
									}
								}
								// Bring active reference node into view
								var activeNode = GetActiveReferenceNode();
								if (activeNode != null)
								{
									activeNode.BringIntoView();
								}
								// Restore Selection
								var selectionChanged = false;
								foreach (var oldSelectedNode in selectedNodes)
								{
									if (referenceTree.GetNodeByKey(oldSelectedNode.Key) == null)
									{
										selectionChanged = true;
										// If previous selection was removed; do not reselect it
										continue;
									}
									oldSelectedNode.Selected = true;
								}
								// If a previously selected node was removed; update preview
								if (selectionChanged)
								{
									UpdateReferencePreview();
									UpdateToolbars();
								}
							}
							catch (Exception ex)
							{
								// Exceptions from reference-tree removal are reported and
								// swallowed. The finally still restores events and ends the
								// update.
								Telemetry.TrackException(ex);
							}
							finally
							{
								referenceTree.EventManager.AllEventsEnabled = true;
								referenceTree.EndUpdate();
							}

							#endregion

							break;
						}
					case CollectionChangeType.ItemChanged:
						{
							if (!e.HasRecords) return;

							#region Update knowledge tree

							if (ArrangeKnowledgeItemsBy == PublicationAssistantArrangeItemsBy.Title)
							{
								foreach (var record in e.Records)
								{
									// Records without a trigger are skipped. A trigger with
									// IsReset is treated as if every property listed below had
									// changed.
									if (record.Trigger == null) continue;
									var reference = record.Item;

									// A short-title change or a reset renames the reference's
									// knowledge node. Afterwards the active reference node is
									// brought back into view.
									if (record.Trigger.IsReset || record.Trigger.Property == ReferencePropertyDescriptor.ShortTitle)
									{
										var node = knowledgeTree.GetNodeByKey(reference.Id.ToString());
										if (node == null) continue;

										node.Text = FormatReferenceText(reference, true);

										var actRefNode = GetActiveReferenceNode();
										if (actRefNode != null)
										{
											actRefNode.BringIntoView();
										}
									}

									if (record.Trigger.IsReset || record.Trigger.Property == ReferencePropertyDescriptor.Quotations)
									{
										// The changed reference counts as selected when any
										// selected knowledge node's Tag is that same Reference
										// object, compared by reference.
										var isSelected = false;
										foreach (var selectedNode in knowledgeTree.SelectedNodes)
										{
											if (record.Item != selectedNode.Tag) continue;

											isSelected = true;
											break;
										}

										// Update references quotations
										var rNode = knowledgeTree.GetNodeByKey(reference.Id.ToString());
										if (rNode != null)
										{
											// Quotation children are cleared and rebuilt from
											// QuotationsFiltered rather than compared one by one.
											// The parent colour becomes FontBlack when the list is
											// empty and Color.Black otherwise.
											rNode.Nodes.Clear();

											if (!reference.QuotationsFiltered.Any())
											{
												rNode.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
											}
											else
											{
												rNode.Override.NodeAppearance.ForeColor = Color.Black;
												foreach (var quotation in reference.QuotationsFiltered)
												{
													var kiNode = new UltraTreeNode(quotation.Id.ToString(), quotation.ToStringWithPageRange())
													{
														Tag = quotation
													};
													AddKnowledgeItemIcon(kiNode);
													rNode.Nodes.Add(kiNode);
												}
											}
										}
										// The knowledge preview is only refreshed when the changed
										// reference was among the selected nodes.
										if (isSelected)
										{
											UpdateKnowledgePreview();
										}
									}
								}
							}

							#endregion

							#region Update reference tree
							// Reference-tree updates again depend on the arrangement. Only
							// category and keyword layouts can rebuild the whole tree.
							switch (ArrangeReferencesBy)
							{
								case PublicationAssistantArrangeItemsBy.Category:
									{
										foreach (var record in e.Records)
										{
											var reference = record.Item;

											#region Reference Changed Properties
											// A change to categories can move the reference
											// between parents, so the whole tree is rebuilt; this
											// runs once per matching record. As in the knowledge
											// branch, records without a trigger are skipped.
											if (record.Trigger == null) continue;
											if (record.Trigger.IsReset || record.Trigger.Property == ReferencePropertyDescriptor.Categories)
											{
												_refreshReferencesWorkspacePending = true;
												RefreshInternal();
											}

											else if (record.Trigger.Property == ReferencePropertyDescriptor.ShortTitle)
											{
												// A short-title change only rewrites node text,
												// because it does not affect which parent a
												// reference sits under. It covers the dedicated node
												// or every category node of the reference.
												if (!reference.Categories.Any())
												{
													// Reference has no category; update short title in dedicated node "references with no categories"
													var rwncNode = referenceTree.GetNodeByKey(string.Format("{0}.{1}", "ReferencesWithNoCategories", reference.Id));
													if (rwncNode == null)
													{
														// Reference has no categories, and there is no dedicated Node for that reference category
														continue;
													}
													rwncNode.Text = FormatReferenceText(reference, true);
													continue;
												}

												foreach (var category in reference.Categories)
												{
													var nmlNode = referenceTree.GetNodeByKey(string.Format("{0}.{1}", category.Id, reference.Id));
													if (nmlNode == null) continue;

													nmlNode.Text = FormatReferenceText(reference, true);
												}
											}

											#endregion
										}
										break;
									}
								case PublicationAssistantArrangeItemsBy.Keyword:
									{
										foreach (var record in e.Records)
										{
											var reference = record.Item;

											#region Reference Changed Properties
											if (record.Trigger == null) continue;
											// A keywords change or a reset calls RefreshInternal
											// once for each matching record, in the same way as
											// the category case.
											if (record.Trigger.IsReset || record.Trigger.Property == ReferencePropertyDescriptor.Keywords)
											{
												_refreshReferencesWorkspacePending = true;
												RefreshInternal();
											}

											else if (record.Trigger.Property == ReferencePropertyDescriptor.ShortTitle)
											{
												// A reference without keywords has its text updated
												// in the dedicated "ReferencesWithNoKeywords" child
												// instead.
												if (!reference.Keywords.Any())
												{
													// Reference has no keyword; update short title in dedicated node "references with no keywords"
													var rwncNode = referenceTree.GetNodeByKey(string.Format("{0}.{1}", "ReferencesWithNoKeywords", reference.Id));
													if (rwncNode == null)
													{
														// Reference has no keywords, and there is no dedicated Node for that reference
														continue;
													}
													rwncNode.Text = FormatReferenceText(reference, true);
													continue;
												}

												foreach (var keyword in reference.Keywords)
												{
													var nmlNode = referenceTree.GetNodeByKey(string.Format("{0}.{1}", keyword.Id, reference.Id));
													if (nmlNode == null) continue;

													nmlNode.Text = FormatReferenceText(reference, true);
												}
											}

											#endregion
										}
										break;
									}
								case PublicationAssistantArrangeItemsBy.ShortTitle:
									{
										foreach (var record in e.Records)
										{
											var reference = record.Item;

											#region Reference Changed Properties

											if (record.Trigger == null) continue;
											// In short-title arrangement only a short-title change
											// or a reset renames the node. Other property changes
											// leave its text as it is.
											if (record.Trigger.IsReset || record.Trigger.Property == ReferencePropertyDescriptor.ShortTitle)
											{
												var rNode = referenceTree.GetNodeByKey(reference.Id.ToString());
												if (rNode == null) continue;

												rNode.Text = FormatReferenceText(reference, true);
											}

											#endregion
										}
										// The active reference node is brought into view once,
										// after the whole batch has been processed.
										var activeNode = GetActiveReferenceNode();
										if (activeNode != null) activeNode.BringIntoView();
										break;
									}
								case PublicationAssistantArrangeItemsBy.Title:
									{
										foreach (var record in e.Records)
										{
											var reference = record.Item;

											#region Reference Changed Properties

											if (record.Trigger == null) continue;
											// Title arrangement reacts to the Title property
											// rather than the short title and formats with false.
											if (record.Trigger.IsReset || record.Trigger.Property == ReferencePropertyDescriptor.Title)
											{
												var rNode = referenceTree.GetNodeByKey(reference.Id.ToString());

												if (rNode == null) continue;

												rNode.Text = FormatReferenceText(reference, false);
											}

											#endregion
										}
										var activeNode = GetActiveReferenceNode();
										if (activeNode != null) activeNode.BringIntoView();
										break;

									}
							}
							#endregion

							// When any record carries a reset, the reference preview is refreshed
							// if a selected reference node's Tag is among the changed items. The
							// check runs once per batch.
							if (e.Records.Any(record => record.Trigger != null && record.Trigger.IsReset))
							{
								var selectionChanged = false;
								foreach (var selectedNode in referenceTree.SelectedNodes)
								{
									if (!e.Records.Any(record => record.Item == selectedNode.Tag)) continue;
									selectionChanged = true;
									break;
								}
								if (selectionChanged) UpdateReferencePreview();
							}

							break;
						}
				}

			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// Every selection change in the reference tree refreshes the preview. While events are
		/// disabled during removal, it does not fire.
		/// </summary>
		private void referenceTree_AfterSelect(object sender, SelectEventArgs e)
		{
			UpdateReferencePreview();
		}
		#endregion

	}
}
