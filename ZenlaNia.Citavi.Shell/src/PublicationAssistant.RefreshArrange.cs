/*
 * Rebuilds the two trees of the publication assistant from the current project: knowledge items go
 * into knowledgeTree, grouped by category or by reference, and references go into referenceTree,
 * grouped by keyword or as a flat list. RefreshInternal chooses a builder from Workspace and the
 * arrange setting, and it acts only while that workspace's pending flag is set. Each builder
 * brackets its work with BeginUpdate and EndUpdate, clears the tree, and adds group nodes that
 * hold child item nodes. It then re-sorts in a finally block and afterwards passes true or false
 * to the four Observe methods. Child keys join the group key and the item id, so one item can sit
 * under several groups with distinct keys.
 */
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class PublicationAssistant : ProjectShellForm, Infragistics.Win.IUIElementDrawFilter
    {
        #region methods

        #region private

        /// <summary>
        /// Builds knowledgeTree with one root per project category and a leading root for filtered
        /// items that have no category. Unlike the other builders, it records expanded nodes and
        /// the active node by key before Clear and restores them afterwards. This works only
        /// because the keys are rebuilt the same way each time.
        /// </summary>
        void RefreshArrangeByKnowledgeItemCategories()
        {
            try
            {
                // The active key has to be read before Nodes.Clear, because clearing removes the
                // active node.
                var key = this.knowledgeTree.ActiveNode?.Key;
                var expandedNodes = new List<string>();

                // Only expanded root nodes are handed to WalkExpandedNode, which fills
                // expandedNodes with the keys to reopen later.
                foreach (var node in this.knowledgeTree.Nodes)
                {
                    if (node.Expanded)
                        WalkExpandedNode(expandedNodes, node);
                }

                this.knowledgeTree.BeginUpdate();
                this.knowledgeTree.Nodes.Clear();
                this.knowledgeTree.ShowLines = false;
                this.knowledgeTree.ShowRootLines = true;
                // Sort None keeps insertion order: no-category group first, then categories in
                // project order. If the root collection resolves to None, the finally block also
                // skips RefreshSort.
                this.knowledgeTree.Override.Sort = SortType.None;
                this.knowledgeTree.Override.SortComparer = new ArrangePublicationAssistantByCategoryComparer();

                // The capacity is only a hint; the extra slot is for the no-category group.
                var nodes = new List<UltraTreeNode>(Project.Categories.Count + 1);

                //Add Node for Knowledge Items with no category
                if (Project.KnowledgeItemsWithNoCategoryFiltered.Any())
                {
                    // The fixed key lets this group be found again on the next rebuild, so its
                    // expanded state survives.
                    var knowledgeItemsWithNoCategoryNode = new UltraTreeNode("KnowledgeItemsWithNoCategory", Strings.NoCategoryAssigned);
                    nodes.Add(knowledgeItemsWithNoCategoryNode);

                    foreach (var knowledgeItem in Project.KnowledgeItemsWithNoCategoryFiltered)
                    {
                        // The prefix keeps these keys apart from category children, e.g. item 7
                        // gets "KnowledgeItemsWithNoCategory.7" here but "3.7" under category 3.
                        var knowledgeItemCategoryNode = new UltraTreeNode($"KnowledgeItemsWithNoCategory.{knowledgeItem.Id}", knowledgeItem.ToString())
                        {
                            Tag = knowledgeItem
                        };
                        AddKnowledgeItemIcon(knowledgeItemCategoryNode);
                        knowledgeItemsWithNoCategoryNode.Nodes.Add(knowledgeItemCategoryNode);
                    }
                }

                foreach (var category in this.Project.Categories)
                {
                    var categoryNode = new UltraTreeNode(category.Id.ToString(), category.FullName)
                    {
                        Tag = category
                    };
                    categoryNode.LeftImages.Add(_scaledCategoryIcon.Value);

                    // A category with neither items nor subcategories gets the FontBlack fore
                    // color. A category that has subcategories but no items keeps the default
                    // appearance.
                    if (!category.KnowledgeItems.Any())
                    {
                        if (!category.HasChildren)
                        {
                            categoryNode.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
                        }
                    }
                    else
                    {
                        foreach (var knowledgeItem in category.KnowledgeItems)
                        {
                            // Item 7 under category 3 gets the key "3.7", so the same item can
                            // appear under several categories without duplicate keys.
                            var knowledgeItemCategoryNode = new UltraTreeNode($"{category.Id}.{knowledgeItem.Id}", knowledgeItem.ToString())
                            {
                                Tag = knowledgeItem
                            };
                            AddKnowledgeItemIcon(knowledgeItemCategoryNode);
                            categoryNode.Nodes.Add(knowledgeItemCategoryNode);
                        }
                    }

                    // Subcategory nodes are added after this category's item nodes, so items come
                    // before subcategories in the unsorted view.
                    if (category.HasChildren)
                    {
                        // Add children categories to tree.
                        AddCategoryHierarchy(category, categoryNode);
                    }

                    nodes.Add(categoryNode);
                }

                // AddRange takes an array, so the list is copied into one sized exactly to its
                // count.
                var nodesArray = new UltraTreeNode[nodes.Count];
                nodes.CopyTo(nodesArray);

                this.knowledgeTree.Nodes.AddRange(nodesArray);

                // Keys saved before the rebuild that no longer match a node, such as a deleted
                // category, return null and are skipped.
                foreach (var expandedNode in expandedNodes)
                {
                    var nodeToExpand = this.knowledgeTree.GetNodeByKey(expandedNode);
                    if (nodeToExpand != null)
                        nodeToExpand.Expanded = true;
                }

                // A null or empty key means nothing was active, so no node is activated.
                if (!string.IsNullOrEmpty(key))
                {
                    var node = this.knowledgeTree.GetNodeByKey(key);
                    if (node != null)
                    {
                        // BringIntoView scrolls the restored active node into the visible part of
                        // the tree.
                        this.knowledgeTree.ActiveNode = node;
                        this.knowledgeTree.ActiveNode.BringIntoView();
                    }
                }
            }
            finally
            {
                // Because this is in finally, EndUpdate is paired with BeginUpdate even if
                // building throws. Re-sorting is skipped for an empty tree or one whose resolved
                // sort is None.
                if (this.knowledgeTree.Nodes != null && this.knowledgeTree.Nodes.Count > 0)
                {
                    if (!(this.knowledgeTree.Nodes.SortResolved == SortType.None))
                        this.knowledgeTree.RefreshSort(this.knowledgeTree.Nodes, false);
                }

                this.knowledgeTree.EndUpdate();
            }

            // The Observe calls run only after the tree is rebuilt and unlocked. In this view
            // keywords get false and the other three get true.
            ObserveAllKnowledgeItems(true);
            ObserveProjectCategoryHierarchy(true);
            ObserveProjectKeywords(false);
            ObserveProjectReferences(true);
        }

        /// <summary>
        /// Builds referenceTree with one root per keyword and a leading root for references without
        /// keywords. Unlike the category view, it does not restore expanded or active nodes.
        /// </summary>
        void RefreshArrangeByKeywords()
        {
            try
            {
                this.referenceTree.BeginUpdate();
                this.referenceTree.Nodes.Clear();
                this.referenceTree.ShowLines = false;
                this.referenceTree.ShowRootLines = true;
                // Ascending sort with the keyword comparer orders the roots when the finally block
                // calls RefreshSort.
                this.referenceTree.Override.Sort = SortType.Ascending;
                this.referenceTree.Override.SortComparer = new ArrangePublicationAssistantByKeywordComparer();

                var nodes = new List<UltraTreeNode>(Project.Keywords.Count + 1);

                // Add Node for references with no keyword
                var referencesWithNoKeywords = Project.References.Where(reference => !reference.Keywords.Any());

                if (referencesWithNoKeywords.Any())
                {
                    var referencesWithNoKeywordsNode = new UltraTreeNode("ReferencesWithNoKeywords", Strings.NoKeywordAssigned);
                    nodes.Add(referencesWithNoKeywordsNode);

                    foreach (var reference in referencesWithNoKeywords)
                    {
                        // Passing true to FormatReferenceText is fixed here, whatever the arrange
                        // setting.
                        var referenceKeywordNode = new UltraTreeNode($"ReferencesWithNoKeywords.{reference.Id}", FormatReferenceText(reference, true))
                        {
                            Tag = reference
                        };

                        referenceKeywordNode.LeftImages.Add(_scaledReferenceIcon.Value);
                        referencesWithNoKeywordsNode.Nodes.Add(referenceKeywordNode);
                    }
                }

                foreach (var keyword in this.Project.Keywords)
                {
                    var keywordNode = new UltraTreeNode(keyword.Id.ToString(), keyword.FullName)
                    {
                        Tag = keyword
                    };

                    keywordNode.LeftImages.Add(_scaledKeywordIcon.Value);

                    // A keyword with no references gets the FontBlack fore color. Keywords have no
                    // child hierarchy here, so no further check is needed.
                    if (!keyword.References.Any())
                    {
                        keywordNode.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
                    }
                    else
                    {
                        foreach (var reference in keyword.References)
                        {
                            // Reference 12 under keyword 5 gets the key "5.12", unique even when
                            // the reference has several keywords.
                            var referenceKeywordNode = new UltraTreeNode($"{keyword.Id}.{reference.Id}", FormatReferenceText(reference, true))
                            {
                                Tag = reference
                            };

                            referenceKeywordNode.LeftImages.Add(_scaledReferenceIcon.Value);
                            keywordNode.Nodes.Add(referenceKeywordNode);
                        }
                    }

                    nodes.Add(keywordNode);
                }

                var nodesArray = new UltraTreeNode[nodes.Count];
                nodes.CopyTo(nodesArray);
                // All root nodes are added in one call while updates are suspended.
                this.referenceTree.Nodes.AddRange(nodesArray);
            }
            finally
            {
                // Same guard as the other builders: sort only a non-empty tree whose resolved sort
                // is not None.
                if (this.referenceTree.Nodes != null && this.referenceTree.Nodes.Count > 0)
                {
                    if (!(this.referenceTree.Nodes.SortResolved == SortType.None))
                        this.referenceTree.RefreshSort(this.referenceTree.Nodes, false);
                }

                this.referenceTree.EndUpdate();
            }

            // Add observer
            ObserveAllKnowledgeItems(false);
            // Keyword and reference observation are switched on for this view; knowledge-item and
            // category observation are switched off.
            ObserveProjectCategoryHierarchy(false);
            ObserveProjectKeywords(true);
            ObserveProjectReferences(true);
        }

        /// <summary>
        /// Builds knowledgeTree grouped by reference, with an optional Thoughts root first and one
        /// root per reference that has filtered quotations. Child knowledge-item nodes are keyed by
        /// the item id alone, unlike the composite keys of the other views.
        /// </summary>
        void RefreshArrangeByReferences()
        {
            try
            {
                this.knowledgeTree.BeginUpdate();
                this.knowledgeTree.Nodes.Clear();
                this.knowledgeTree.ShowLines = false;
                this.knowledgeTree.ShowRootLines = true;
                this.knowledgeTree.Override.Sort = SortType.Ascending;
                this.knowledgeTree.Override.SortComparer = new ArrangePublicationAssistantByReferenceComparer();

                var nodes = new List<UltraTreeNode>(Project.References.Count + 1);

                // Add Thoughts at the beginning of the list as special Reference
                if (Project.Thoughts.Any())
                {
                    // The Thoughts group has the fixed key "Thoughts", and each thought under it
                    // is keyed by its own id.
                    var thoughtsNode = new UltraTreeNode("Thoughts", Strings.EditFormLabelPrefix_Thought);
                    thoughtsNode.LeftImages.Add(_scaledThoughtTextOnIcon.Value);
                    nodes.Add(thoughtsNode);

                    foreach (var thought in Project.Thoughts)
                    {
                        var thoughtNode = new UltraTreeNode(thought.Id.ToString(), thought.ToString())
                        {
                            Tag = thought
                        };

                        AddKnowledgeItemIcon(thoughtNode);
                        thoughtsNode.Nodes.Add(thoughtNode);
                    }
                }

                foreach (var reference in this.Project.References)
                {
                    // Only show references with quotations
                    if (!reference.QuotationsFiltered.Any())
                        continue;

                    var referenceNode = new UltraTreeNode(reference.Id.ToString(), FormatReferenceText(reference, true))
                    {
                        Tag = reference
                    };
                    referenceNode.LeftImages.Add(_scaledReferenceIcon.Value);

                    foreach (var knowledgeItem in reference.QuotationsFiltered)
                    {
                        // The node text comes from ToStringWithPageRange rather than ToString,
                        // which the other knowledge-item nodes use.
                        var knowledgeItemReferenceNode = new UltraTreeNode(knowledgeItem.Id.ToString(), knowledgeItem.ToStringWithPageRange())
                        {
                            Tag = knowledgeItem
                        };

                        AddKnowledgeItemIcon(knowledgeItemReferenceNode);
                        referenceNode.Nodes.Add(knowledgeItemReferenceNode);
                    }

                    nodes.Add(referenceNode);
                }

                var nodesArray = new UltraTreeNode[nodes.Count];
                nodes.CopyTo(nodesArray);

                this.knowledgeTree.Nodes.AddRange(nodesArray);
            }
            finally
            {
                if (this.knowledgeTree.Nodes != null && this.knowledgeTree.Nodes.Count > 0)
                {
                    // With ascending sort and the reference comparer set above, this re-sorts the
                    // roots once they have all been added.
                    if (!(this.knowledgeTree.Nodes.SortResolved == SortType.None))
                        this.knowledgeTree.RefreshSort(this.knowledgeTree.Nodes, false);
                }

                this.knowledgeTree.EndUpdate();
            }

            // Add observer
            ObserveAllKnowledgeItems(true);
            // Only knowledge-item and reference observation stay on for this view.
            ObserveProjectCategoryHierarchy(false);
            ObserveProjectKeywords(false);
            ObserveProjectReferences(true);
        }

        /// <summary>
        /// Builds referenceTree as a flat list of every project reference, without root lines, and
        /// sorts it with the current-culture string comparer. Both the Title and ShortTitle
        /// arrangements reach this method.
        /// </summary>
        void RefreshArrangeByShortTitles()
        {
            try
            {
                this.referenceTree.BeginUpdate();
                this.referenceTree.Nodes.Clear();
                this.referenceTree.ShowLines = false;
                this.referenceTree.ShowRootLines = false;
                this.referenceTree.Override.Sort = SortType.Ascending;
                this.referenceTree.Override.SortComparer = StringComparer.CurrentCulture;

                // There is no group node, so the capacity is exactly the reference count.
                var nodes = new List<UltraTreeNode>(Project.References.Count);

                foreach (var reference in Project.References)
                {
                    // The flag passed to FormatReferenceText is true only when the saved setting
                    // is ShortTitle. For example, with Title the references are built with false.
                    var node = new UltraTreeNode(reference.Id.ToString(), FormatReferenceText(reference, Program.Settings.PublicationAssistant.ArrangeReferencesBy == PublicationAssistantArrangeItemsBy.ShortTitle))
                    {
                        Tag = reference
                    };

                    node.LeftImages.Add(_scaledReferenceIcon.Value);
                    nodes.Add(node);
                }

                var nodesArray = new UltraTreeNode[nodes.Count];
                nodes.CopyTo(nodesArray);

                this.referenceTree.Nodes.AddRange(nodesArray);
            }
            finally
            {
                if (this.referenceTree.Nodes != null && this.referenceTree.Nodes.Count > 0)
                {
                    // Re-sorting applies the current-culture comparer to the finished list.
                    if (!(this.referenceTree.Nodes.SortResolved == SortType.None))
                        this.referenceTree.RefreshSort(this.referenceTree.Nodes, false);
                }

                this.referenceTree.EndUpdate();
            }

            // Add observer
            ObserveAllKnowledgeItems(false);
            // Only reference observation remains on for the flat list.
            ObserveProjectCategoryHierarchy(false);
            ObserveProjectKeywords(false);
            ObserveProjectReferences(true);
        }

        /// <summary>
        /// Rebuilds only the active workspace, and only if its pending flag is set. This means
        /// repeated calls without new changes do nothing, and the hidden workspace waits until it
        /// becomes active.
        /// </summary>
        void RefreshInternal()
        {
            switch (this.Workspace)
            {
                case PublicationAssistantWorkspace.Knowledge:
                    // The flag is cleared only after the builder returns. If a builder throws, the
                    // flag stays set and the next call tries the rebuild again.
                    if (this._refreshKnowledgeWorkspacePending)
                    {
                        // CoreStatement and Keyword go to builders defined elsewhere in this
                        // class.
                        switch (this.ArrangeKnowledgeItemsBy)
                        {
                            case PublicationAssistantArrangeItemsBy.CoreStatement:
                                RefreshArrangeByCoreStatements();
                                break;
                            case PublicationAssistantArrangeItemsBy.Category:
                                RefreshArrangeByKnowledgeItemCategories();
                                break;
                            case PublicationAssistantArrangeItemsBy.Keyword:
                                RefreshArrangeByKnowledgeItemKeywords();
                                break;
                            case PublicationAssistantArrangeItemsBy.ShortTitle:
                            // ShortTitle and Title both use the by-reference knowledge view.
                            case PublicationAssistantArrangeItemsBy.Title:
                                RefreshArrangeByReferences();
                                break;
                            default:
                                // An unknown arrangement is logged as a warning. RefreshSort still
                                // runs and the pending flag is still cleared, so the warning is
                                // not repeated on every call.
                                Telemetry.TrackTrace("Unknown Arragement for PublicationAssistantFormArrangeKnowledgeItemsBy", SeverityLevel.Warning,
                                    new ValueTuple<string, object>(nameof(this._refreshKnowledgeWorkspacePending), this._refreshKnowledgeWorkspacePending)
                                );
                                break;
                        }
                        // Re-sorts the whole tree after whichever builder ran, in addition to the
                        // builder's own re-sort of the root nodes.
                        this.knowledgeTree.RefreshSort();
                        this._refreshKnowledgeWorkspacePending = false;
                    }
                    break;
                case PublicationAssistantWorkspace.References:
                    if (this._refreshReferencesWorkspacePending)
                    {
                        // The references workspace offers Category, Keyword, ShortTitle and Title;
                        // each goes to its own builder.
                        switch (this.ArrangeReferencesBy)
                        {
                            case PublicationAssistantArrangeItemsBy.Category:
                                RefreshArrangeByReferenceCategories();
                                break;
                            case PublicationAssistantArrangeItemsBy.Keyword:
                                RefreshArrangeByKeywords();
                                break;
                            case PublicationAssistantArrangeItemsBy.ShortTitle:
                                RefreshArrangeByShortTitles();
                                break;
                            // Title shares the flat-list builder with ShortTitle; that method
                            // reads the setting itself to choose the reference text.
                            case PublicationAssistantArrangeItemsBy.Title:
                                RefreshArrangeByShortTitles();
                                break;
                            default:
                                Telemetry.TrackTrace("Unknown Arragement for PublicationAssistantFormArrangeKnowledgeItemsBy", SeverityLevel.Warning,
                                    new ValueTuple<string, object>(nameof(this._refreshKnowledgeWorkspacePending), this._refreshKnowledgeWorkspacePending)
                                );
                                break;
                        }
                        // As in the knowledge case, the tree is re-sorted and the flag cleared
                        // even when the arrangement was not recognised.
                        this.referenceTree.RefreshSort();
                        this._refreshReferencesWorkspacePending = false;
                    }
                    break;
                default:
                    // For an unknown workspace, only a warning is logged; neither pending flag
                    // changes, so both rebuilds stay pending.
                    Telemetry.TrackTrace("Unknown Workspace", SeverityLevel.Warning,
                        new ValueTuple<string, object>(nameof(this.Workspace), this.Workspace)
                    );
                    break;
            }
        }

        #endregion

        #endregion
    }
}
