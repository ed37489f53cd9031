/*
 * Keeps the knowledge tree in step with changes to the project's knowledge item collection by
 * patching tree nodes where it can instead of rebuilding the whole tree. One handler reacts to
 * add, delete, property and reset notifications. It first clears any active knowledge filter, then
 * edits nodes according to the current ArrangeKnowledgeItemsBy mode (category, keyword, core
 * statement, or short title/title). Node keys carry the grouping: "groupId.itemId" under category
 * or keyword parents, a fixed placeholder group for items with no category or keyword, and the
 * bare item id in the core-statement and title modes. Changes that cannot be patched set
 * _refreshKnowledgeWorkspacePending, and some of them also call RefreshInternal.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using UltraTreeNode = Infragistics.Win.UltraWinTree.UltraTreeNode;

namespace ZenlaNia.Citavi.Shell
{
	public partial class PublicationAssistant : ProjectShellForm, Infragistics.Win.IUIElementDrawFilter
	{
		#region Methods
		/// <summary>
		/// Handles every change notification for the knowledge item collection. Each branch finds
		/// nodes through keys built with the same patterns that the add branch uses, so any change
		/// to a key format must be made in the add, delete and property branches together.
		/// </summary>
		private void AllKnowledgeItems_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItem> e)
		{
			try
			{
				// Runs the clear-filter command whenever filter text is recorded, before any node
				// is looked up or added. A null or empty filter skips it.
				if (!string.IsNullOrEmpty(_lastKnowledgeFilter)) PerformCommand("KnowledgeItemClearFilter", null);
				switch (e.ChangeType)
				{
					case CollectionChangeType.Add:
						// An add notification with no records leaves the tree untouched.
						if (!e.HasRecords) return;
						switch (ArrangeKnowledgeItemsBy)
						{
							case PublicationAssistantArrangeItemsBy.Category:
								// An an item could even be added with multiple Categories
								IEnumerable<KnowledgeItem> addedKnowledgeItemsCategory = e.Records.Select(record => record.Item);
								// For each added item, one child is placed under each of its
								// category nodes. For example, item 7 in categories 3 and 5 gets
								// nodes "3.7" and "5.7". An item with no categories goes into the
								// placeholder group instead.
								foreach (var knowledgeItem in addedKnowledgeItemsCategory)
								{
									if (!knowledgeItem.Categories.Any())
									{
										// The placeholder group is created on first use and
										// inserted at index 0, so it is the first root node.
										var noCategoryNode = knowledgeTree.GetNodeByKey("KnowledgeItemsWithNoCategory");
										if (noCategoryNode is null)
										{
											noCategoryNode = new UltraTreeNode("KnowledgeItemsWithNoCategory", Strings.NoCategoryAssigned);
											knowledgeTree.Nodes.Insert(0, noCategoryNode);
										}
										var child = new UltraTreeNode($"KnowledgeItemsWithNoCategory.{knowledgeItem.Id}", knowledgeItem.ToString())
										{
											Tag = knowledgeItem
										};
										AddKnowledgeItemIcon(child);
										noCategoryNode.Nodes.Add(child);
										// Skips the category loop, because this item has no
										// categories to iterate.
										continue;
									}
									foreach (var category in knowledgeItem.Categories)
									{
										var parent = knowledgeTree.GetNodeByKey(category.Id.ToString());
										// A category with no node in the tree gets no child for
										// this item, and no error is raised.
										if (parent is null) continue;
										var node = new UltraTreeNode($"{category.Id}.{knowledgeItem.Id}", knowledgeItem.ToString())
										{
											Tag = knowledgeItem
										};
										AddKnowledgeItemIcon(node);
										parent.Nodes.Add(node);
									}
								}
								break;
							// Core-statement mode is flat: each added item becomes a root node
							// keyed by its id. All of them are appended in one AddRange call.
							case PublicationAssistantArrangeItemsBy.CoreStatement:
								var rootNodesCoreStatement = new List<UltraTreeNode>();
								IEnumerable<KnowledgeItem> addedKnowledgetItemsCoreStatement = e.Records.Select(record => record.Item);
								foreach (var knowledgeItem in addedKnowledgetItemsCoreStatement)
								{
									var node = new UltraTreeNode($"{knowledgeItem.Id}", knowledgeItem.ToString())
									{
										Tag = knowledgeItem
									};
									AddKnowledgeItemIcon(node);

									rootNodesCoreStatement.Add(node);
								}
								knowledgeTree.Nodes.AddRange(rootNodesCoreStatement.ToArray());
								break;
							case PublicationAssistantArrangeItemsBy.Keyword:
								IEnumerable<KnowledgeItem> addedKnowledgeItemsKeyword = e.Records.Select(record => record.Item);
								foreach (var knowledgeItem in addedKnowledgeItemsKeyword)
								{
									// Mirrors the category branch, using keyword ids as parent
									// keys and "KnowledgeItemsWithNoKeywords" as the placeholder
									// group.
									if (knowledgeItem.Keywords.Any())
									{
										foreach (var keyword in knowledgeItem.Keywords)
										{
											var parent = knowledgeTree.GetNodeByKey(keyword.Id.ToString());
											if (parent is null) continue;
											var node = new UltraTreeNode($"{keyword.Id}.{knowledgeItem.Id}", knowledgeItem.ToString())
											{
												Tag = knowledgeItem
											};
											AddKnowledgeItemIcon(node);
											parent.Nodes.Add(node);
										}
									}
									else
									{
										var knowledgeItemsWithNoKeywordsNode = knowledgeTree.GetNodeByKey("KnowledgeItemsWithNoKeywords");
										if (knowledgeItemsWithNoKeywordsNode is null)
										{
											// The caption of the keyword placeholder reuses
											// Strings.NoCategoryAssigned, the same text as the
											// category placeholder.
											knowledgeItemsWithNoKeywordsNode = new UltraTreeNode("KnowledgeItemsWithNoKeywords", Strings.NoCategoryAssigned);
											knowledgeTree.Nodes.Insert(0, knowledgeItemsWithNoKeywordsNode);
										}
										var child = new UltraTreeNode($"KnowledgeItemsWithNoKeywords.{knowledgeItem.Id}", knowledgeItem.ToString())
										{
											Tag = knowledgeItem
										};
										AddKnowledgeItemIcon(child);
										knowledgeItemsWithNoKeywordsNode.Nodes.Add(child);
									}
								}
								break;
							case PublicationAssistantArrangeItemsBy.ShortTitle:
							case PublicationAssistantArrangeItemsBy.Title:
								IEnumerable<KnowledgeItem> addedKnowledgeItemsReference = e.Records.Select(record => record.Item);
								foreach (var knowledgeItem in addedKnowledgeItemsReference)
								{
									// Items without a reference are gathered under a "Thoughts"
									// root node. It is created on demand and appended after the
									// existing roots.
									if (knowledgeItem.Reference is null)
									{
										if (!knowledgeTree.Nodes.Exists("Thoughts"))
										{
											var thoughtsNode = new UltraTreeNode("Thoughts", Strings.Thoughts);
											thoughtsNode.LeftImages.Add(_scaledThoughtTextOnIcon.Value);
											knowledgeTree.Nodes.Add(thoughtsNode);
										}
										var node = new UltraTreeNode($"{knowledgeItem.Id}", knowledgeItem.ToString())
										{
											Tag = knowledgeItem
										};
										AddKnowledgeItemIcon(node);
										knowledgeTree.Nodes["Thoughts"].Nodes.Add(node);
										continue;
									}
									// An item with a reference is placed under a root node keyed
									// by the reference id. That node is created when missing. The
									// item node's text includes the page range.
									var reference = knowledgeTree.GetNodeByKey(knowledgeItem.Reference.Id.ToString());
									if (reference is null)
									{
										reference = new UltraTreeNode($"{knowledgeItem.Reference.Id}", knowledgeItem.Reference.ToString())
										{
											Tag = knowledgeItem.Reference
										};
										reference.LeftImages.Add(_scaledReferenceIcon.Value);
										knowledgeTree.Nodes.Add(reference);
									}
									var knowledgeItemNode = new UltraTreeNode($"{knowledgeItem.Id}", knowledgeItem.ToStringWithPageRange())
									{
										Tag = knowledgeItem
									};
									AddKnowledgeItemIcon(knowledgeItemNode);
									reference.Nodes.Add(knowledgeItemNode);
								}
								break;
						}
						break;
					case CollectionChangeType.Delete:
						// A delete notification with no records returns before events are disabled
						// or the selection is touched.
						if (!e.HasRecords) return;
						try
						{
							// Events are turned off and the selection is cleared and remembered
							// before any node is removed. The finally block turns events back on
							// and calls EndUpdate to close the BeginUpdate below, even if an
							// exception occurs.
							knowledgeTree.EventManager.AllEventsEnabled = false;
							var selectedNodes = new List<UltraTreeNode>();
							foreach (var node in knowledgeTree.SelectedNodes)
							{
								node.Selected = false;
								selectedNodes.Add(node);
							}
							knowledgeTree.BeginUpdate();
							var removedKnowledgeItems = e.Records.Select(record => record.Item);
							foreach (var knowledgeItem in removedKnowledgeItems)
							{
								UltraTreeNode node;
								switch (ArrangeKnowledgeItemsBy)
								{
									case PublicationAssistantArrangeItemsBy.Category:
										if (!knowledgeItem.Categories.Any())
										{
											// In a placeholder group, removing the last child
											// removes the whole group. Otherwise only the child is
											// removed. For example, a group holding one item
											// disappears, while a group holding three keeps two.
											node = knowledgeTree.GetNodeByKey($"KnowledgeItemsWithNoCategory.{knowledgeItem.Id}");
											if (node is null)
											{
												continue;
											}
											if (node.Parent.Nodes.Count == 1) knowledgeTree.Nodes.Remove(node.Parent); else node.Parent.Nodes.Remove(node);
										}
										else
										{
											foreach (var category in knowledgeItem.Categories)
											{
												node = knowledgeTree.GetNodeByKey($"{category.Id}.{knowledgeItem.Id}");
												if (node is null)
												{
													continue;
												}
												// A category parent that loses its last child stays
												// in the tree and only has its fore color reset to
												// KnownColors.FontBlack.
												if (node.Parent.Nodes.Count == 1)
												{
													node.Parent.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
												}
												node.Parent.Nodes.Remove(node);
											};
										}
										break;
									case PublicationAssistantArrangeItemsBy.CoreStatement:
										// In core-statement mode each item is a root node, so it
										// is removed straight from the root collection.
										node = knowledgeTree.GetNodeByKey($"{knowledgeItem.Id}");
										if (node is null)
										{
											continue;
										}
										knowledgeTree.Nodes.Remove(node);
										break;
									case PublicationAssistantArrangeItemsBy.Keyword:
										if (!knowledgeItem.Keywords.Any())
										{
											node = knowledgeTree.GetNodeByKey($"KnowledgeItemsWithNoKeywords.{knowledgeItem.Id}");
											if (node is null)
											{
												continue;
											}
											if (node.Parent.Nodes.Count == 1) knowledgeTree.Nodes.Remove(node.Parent); else node.Parent.Nodes.Remove(node);
										}
										else
										{
											foreach (var keyword in knowledgeItem.Keywords)
											{
												// Keyword parents follow the same rule as category
												// parents: emptied parents are recolored and kept.
												node = knowledgeTree.GetNodeByKey($"{keyword.Id}.{knowledgeItem.Id}");
												if (node is null)
												{
													continue;
												}
												if (node.Parent.Nodes.Count == 1)
												{
													node.Parent.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
												}
												node.Parent.Nodes.Remove(node);
											};
										}
										break;
									case PublicationAssistantArrangeItemsBy.ShortTitle:
									case PublicationAssistantArrangeItemsBy.Title:
										// In title mode the item node is found by its bare id.
										// Items without a reference are removed from the
										// "Thoughts" node, which is removed itself when this was
										// its last child.
										node = knowledgeTree.GetNodeByKey($"{knowledgeItem.Id}");
										if (node is null)
										{
											continue;
										}
										if (knowledgeItem.Reference is null)
										{
											if (knowledgeTree.Nodes["Thoughts"].Nodes.Count == 1)
												knowledgeTree.Nodes.Remove(knowledgeTree.Nodes["Thoughts"]);
											else
												knowledgeTree.Nodes["Thoughts"].Nodes.Remove(node);
										}
										else
										{
											// A reference group is removed together with its last
											// remaining knowledge item.
											if (node.Parent.Nodes.Count == 1)
												knowledgeTree.Nodes.Remove(node.Parent);
											else
												node.Parent.Nodes.Remove(node);
										}
										break;
								}
							}
							// Once removal is done, the active node is brought into view.
							// GetActiveKnowledgeNode may return null, and in that case nothing
							// scrolls.
							var activeNode = GetActiveKnowledgeNode();
							activeNode?.BringIntoView();
							var shouldUpdate = false;
							// Nodes that still exist are reselected. If any previously selected
							// node has gone, the preview and toolbars are refreshed once after the
							// loop.
							foreach (var selectedNode in selectedNodes)
							{
								// selection could be null here as the node is removed from the tree above
								var nodeAfterRemove = knowledgeTree.GetNodeByKey(selectedNode.Key);
								if (nodeAfterRemove is null)
								{
									shouldUpdate = true;
								}
								else
								{
									selectedNode.Selected = true;
								}
							}
							if (shouldUpdate)
							{
								UpdateKnowledgePreview();
								UpdateToolbars();
							}
						}
						finally
						{
							knowledgeTree.EventManager.AllEventsEnabled = true;
							knowledgeTree.EndUpdate();
						}
						break;
					case CollectionChangeType.Property:
						// Property changes only rename nodes in place, unless a record forces a
						// refresh.
						if (!e.HasRecords) return;
						switch (ArrangeKnowledgeItemsBy)
						{
							case PublicationAssistantArrangeItemsBy.Category:
								// A reset, or a change to category membership, moves nodes between
								// parents. Here that only sets the pending-refresh flag, while the
								// keyword branch below also calls RefreshInternal straight away.
								if (e.Records.Any(record => record.Trigger != null && (record.Trigger.IsReset || record.Trigger.Property == KnowledgeItemPropertyDescriptor.Categories)))
								{
									_refreshKnowledgeWorkspacePending = true;
								}
								else
								{
									foreach (var record in e.Records)
									{
										// Only core statement edits change node text in category
										// mode. Every node of the item, one per category or the
										// placeholder node, is renamed with ToString().
										if (record.Trigger != null && record.Trigger.Property == KnowledgeItemPropertyDescriptor.CoreStatement)
										{
											if (record.Item.Categories.Any() == false)
											{
												var node = knowledgeTree.GetNodeByKey($"KnowledgeItemsWithNoCategory.{record.Item.Id}");
												if (node is null)
												{
													continue;
												}
												node.Text = record.Item.ToString();
											}
											else
											{
												foreach (var category in record.Item.Categories)
												{
													var node = knowledgeTree.GetNodeByKey($"{category.Id}.{record.Item.Id}");
													if (node is null)
													{
														continue;
													}
													node.Text = record.Item.ToString();
												}
											}
										}
									}
								}
								break;
							case PublicationAssistantArrangeItemsBy.Keyword:
								// A reset, or a change to keyword membership, sets the pending
								// flag and rebuilds the tree at once through RefreshInternal.
								if (e.Records.Any(record => record.Trigger != null && (record.Trigger.IsReset || record.Trigger.Property == KnowledgeItemPropertyDescriptor.Keywords)))
								{
									_refreshKnowledgeWorkspacePending = true;
									RefreshInternal();
								}
								else
								{
									foreach (var record in e.Records)
									{
										if (record.Trigger != null && record.Trigger.Property == KnowledgeItemPropertyDescriptor.CoreStatement)
										{
											if (record.Item.Keywords.Any() == false)
											{
												var node = knowledgeTree.GetNodeByKey($"KnowledgeItemsWithNoKeywords.{record.Item.Id}");
												if (node is null)
												{
													continue;
												}
												node.Text = record.Item.ToString();
											}
											else
											{
												foreach (var keyword in record.Item.Keywords)
												{
													var node = knowledgeTree.GetNodeByKey($"{keyword.Id}.{record.Item.Id}");
													if (node is null)
													{
														continue;
													}
													node.Text = record.Item.ToString();
												}
											}
										}
									}
								}
								break;
							case PublicationAssistantArrangeItemsBy.CoreStatement:
								// updateActiveNode becomes true for any matching record, even when
								// its node is not found. The active node is then scrolled into
								// view once after the loop.
								var updateActiveNode = false;
								foreach (var record in e.Records)
								{
									if (record.Trigger is null) continue;
									if (record.Trigger.IsReset || record.Trigger.Property == KnowledgeItemPropertyDescriptor.CoreStatement)
									{
										var item = record.Item;
										updateActiveNode = true;
										var node = knowledgeTree.GetNodeByKey($"{item.Id}");
										if (node is null)
										{
											continue;
										}
										node.Text = item.ToString();
									}
								}
								if (updateActiveNode)
								{
									var activeNode = GetActiveKnowledgeNode();
									activeNode?.BringIntoView();
								}
								break;
							case PublicationAssistantArrangeItemsBy.ShortTitle:
							case PublicationAssistantArrangeItemsBy.Title:
								foreach (var record in e.Records)
								{
									if (record.Trigger is null) continue;
									// Title-mode text comes from ToStringWithPageRange, so page
									// range edits rename the node as well as core statement edits
									// and resets.
									if (record.Trigger.IsReset || record.Trigger.Property == KnowledgeItemPropertyDescriptor.PageRange || record.Trigger.Property == KnowledgeItemPropertyDescriptor.CoreStatement)
									{
										var item = record.Item;
										var node = knowledgeTree.GetNodeByKey($"{item.Id}");
										if (node is null)
										{
											continue;
										}
										node.Text = item.ToStringWithPageRange();
									}
								}
								break;
							default:
								break;
						}
						// The preview is refreshed only when some record is a reset or changes a
						// property other than the core statement, and one of the changed items is
						// selected. For example, a PageRange edit on a selected item refreshes it,
						// while a core-statement-only edit does not.
						if (e.Records.Any(record => record.Trigger != null && (record.Trigger.IsReset || record.Trigger.Property != KnowledgeItemPropertyDescriptor.CoreStatement)))
						{
							var shouldUpdate = false;
							foreach (UltraTreeNode selectedNode in knowledgeTree.SelectedNodes)
							{
								// Tag holds the item object, so this == is a reference comparison
								// between each record's item and the node's tag.
								if (e.Records.Any(record => record.Item == selectedNode.Tag))
								{ shouldUpdate = true; break; }
							}
							if (shouldUpdate) UpdateKnowledgePreview();
						}
						break;
					case CollectionChangeType.Reset:
						// A reset of the whole collection always rebuilds the tree through
						// RefreshInternal after the pending flag is set.
						_refreshKnowledgeWorkspacePending = true;
						RefreshInternal();
						break;
				}
			}
			catch (Exception ex)
			{
				// Exceptions are reported to telemetry and not rethrown. A failure partway through
				// can leave the tree partly patched until the next refresh.
				Telemetry.TrackException(ex);
			}
		}
		#endregion
	}
}
