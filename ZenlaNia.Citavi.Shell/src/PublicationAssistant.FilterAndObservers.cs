/*
 * Filters the knowledge and reference trees by a search text typed into a toolbar box, hiding
 * nodes that don't match while keeping the ancestors and descendants of matches visible. The
 * parameterless ExecuteFilter picks the tree for the current Workspace and detaches its root
 * nodes. It then runs the recursive ExecuteFilter over each root, reattaches the roots, restores
 * the selection and refreshes the preview and toolbars. The file also localizes tab and toolbar
 * captions and rebuilds the reference preview from the selected nodes. Its Observe methods switch
 * subscriptions to project change events on and off, guarded by boolean flags so that each handler
 * is attached at most once.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.WordAddIn;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Search;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Citavi.Shell.Controls;

namespace ZenlaNia.Citavi.Shell
{
    public partial class PublicationAssistant : ProjectShellForm, IUIElementDrawFilter
    {
        #region Methods

        #region ExecuteFilter

        /// <summary>
        /// Runs under a wait cursor. Any exception from either branch is tracked in the outer
        /// catch, and the finally restores the default cursor. An empty or all-space search text
        /// clears the filter and hides the clear button; any other text filters and shows it.
        /// </summary>
        private void ExecuteFilter()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                switch (Workspace)
                {
                    case PublicationAssistantWorkspace.Knowledge:

                        bool knowledgeFilteredClearButtonVisibility = true;
                        try
                        {
                            // Returning here skips the clear-button update below, but the inner
                            // finally still runs and re-enables tree events.
                            if (knowledgeTree.Nodes.Count == 0) return;

                            var searchText = ((TextBoxTool)toolbarsManager.Tools["KnowledgeItemFilterText"]).Text;

                            // Tree events are off during the rebuild, so the selection changes
                            // made below raise no handlers. This is why the previews and toolbars
                            // are refreshed by hand at the end.
                            knowledgeTree.EventManager.AllEventsEnabled = false;
                            knowledgeTree.BeginUpdate();

                            if (searchText.Trim().Length == 0)
                            {
                                // The root nodes are copied out and the collection is cleared, so
                                // visibility changes happen while the nodes are detached. The same
                                // node objects are then added back.
                                var nodes = new UltraTreeNode[knowledgeTree.Nodes.Count];
                                knowledgeTree.Nodes.CopyTo(nodes, 0);

                                knowledgeTree.Nodes.Clear();

                                ClearFilter(nodes);

                                knowledgeTree.Nodes.AddRange(nodes);

                                _lastKnowledgeFilter = string.Empty;
                                knowledgeFilteredClearButtonVisibility = false;
                            }
                            else
                            {
                                // The selection is cleared and remembered before the roots are
                                // detached, so it can be restored afterwards on the nodes that
                                // stay visible.
                                var selectedNodes = new List<UltraTreeNode>();
                                foreach (UltraTreeNode selectedNode in knowledgeTree.SelectedNodes)
                                {
                                    selectedNode.Selected = false;
                                    selectedNodes.Add(selectedNode);
                                }

                                var nodes = new UltraTreeNode[knowledgeTree.Nodes.Count];
                                knowledgeTree.Nodes.CopyTo(nodes, 0);

                                knowledgeTree.Nodes.Clear();


                                // Splitting on spaces with RemoveEmptyEntries drops repeated and
                                // trailing spaces: "gene  therapy " gives the two words "gene" and
                                // "therapy".
                                var find = new FindString(searchText.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                                UltraTreeNode firstMatchNode = null;
                                foreach (var node in nodes)
                                {
                                    ExecuteFilter(node, find, ref firstMatchNode);
                                }

                                // Stores the raw text, surrounding spaces included, whereas the
                                // empty case stores string.Empty.
                                _lastKnowledgeFilter = searchText;

                                // The first root's filtered visibility is read before re-adding.
                                // The root is forced visible while AddRange runs and then hidden
                                // again on the tree, so the filter result for that root survives
                                // the re-add.
                                var nodesVisible = nodes[0].Visible;

                                if (!nodesVisible)
                                {
                                    nodes[0].Visible = true;
                                }

                                knowledgeTree.Nodes.AddRange(nodes);

                                if (!nodesVisible)
                                {
                                    knowledgeTree.Nodes[0].Visible = false;
                                }

                                knowledgeFilteredClearButtonVisibility = true;

                                var selectedNodeIsVisible = false;
                                // Nodes that stayed visible are reselected. A remembered node that
                                // is now hidden sets selectedNodeIsVisible, and that flag triggers
                                // the preview and toolbar refresh below.
                                foreach (var selectedNode in selectedNodes)
                                {
                                    if (selectedNode.Visible)
                                    {
                                        selectedNode.Selected = true;
                                    }
                                    else
                                    {
                                        selectedNodeIsVisible = true;
                                    }
                                }

                                // Because events were disabled while the selection changed, the
                                // preview and toolbars are brought up to date here by direct
                                // calls.
                                if (selectedNodeIsVisible)
                                {
                                    UpdateKnowledgePreview();
                                    UpdateToolbars();
                                }
                            }
                        }
                        finally
                        {
                            // Events are re-enabled before EndUpdate on every exit from the block,
                            // including the early return.
                            knowledgeTree.EventManager.AllEventsEnabled = true;
                            knowledgeTree.EndUpdate();
                        }
                        toolbarsManager.Tools["KnowledgeItemClearFilter"].SharedProps.Visible = knowledgeFilteredClearButtonVisibility;

                        break;

                    case PublicationAssistantWorkspace.References:

                        bool referencesFilterClearButtonVisibility = true;

                        try
                        {
                            // Unlike the knowledge branch, this one reads the text before the
                            // empty-tree check. Otherwise the steps mirror that branch, using the
                            // reference tree, its own last-filter field and its own clear button.
                            var searchText = ((TextBoxTool)toolbarsManager.Tools["PlaceholderFilterText"]).Text;

                            if (referenceTree.Nodes.Count == 0) return;

                            referenceTree.EventManager.AllEventsEnabled = false;
                            referenceTree.BeginUpdate();

                            if (searchText.Trim().Length == 0)
                            {
                                var nodes = new UltraTreeNode[referenceTree.Nodes.Count];
                                referenceTree.Nodes.CopyTo(nodes, 0);

                                referenceTree.Nodes.Clear();

                                ClearFilter(nodes);

                                referenceTree.Nodes.AddRange(nodes);

                                _lastReferenceFilter = string.Empty;
                                referencesFilterClearButtonVisibility = false;
                            }
                            else
                            {
                                var selectedNodes = new List<UltraTreeNode>();
                                foreach (UltraTreeNode selectedNode in referenceTree.SelectedNodes)
                                {
                                    selectedNode.Selected = false;
                                    selectedNodes.Add(selectedNode);
                                }

                                var nodes = new UltraTreeNode[referenceTree.Nodes.Count];
                                referenceTree.Nodes.CopyTo(nodes, 0);

                                referenceTree.Nodes.Clear();


                                var find = new FindString(searchText.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                                UltraTreeNode firstMatchNode = null;
                                foreach (var node in nodes)
                                {
                                    ExecuteFilter(node, find, ref firstMatchNode);
                                }

                                _lastReferenceFilter = searchText;

                                var nodesVisible = nodes[0].Visible;

                                if (!nodesVisible)
                                {
                                    nodes[0].Visible = true;
                                }

                                referenceTree.Nodes.AddRange(nodes);

                                if (!nodesVisible)
                                {
                                    referenceTree.Nodes[0].Visible = false;
                                }

                                referencesFilterClearButtonVisibility = true;

                                var selectedNodeIsVisible = false;
                                foreach (var selectedNode in selectedNodes)
                                {
                                    if (selectedNode.Visible)
                                    {
                                        selectedNode.Selected = true;
                                    }
                                    else
                                    {
                                        selectedNodeIsVisible = true;
                                    }
                                }

                                if (selectedNodeIsVisible)
                                {
                                    UpdateReferencePreview();
                                    UpdateToolbars();
                                }
                            }
                        }
                        finally
                        {
                            referenceTree.EventManager.AllEventsEnabled = true;
                            referenceTree.EndUpdate();
                        }
                        // Reached only when the tree had nodes, since the early return above skips
                        // it.
                        toolbarsManager.Tools["PlaceholderClearFilter"].SharedProps.Visible = referencesFilterClearButtonVisibility;
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.Track();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Depth-first filter. A matching node is shown together with all its descendants and
        /// ancestors, and is itself left collapsed. A node that doesn't match is hidden and its
        /// children are tested. Example: with root A holding B, which holds C, and only C matching,
        /// A and B are hidden first, then the match on C makes C visible and sets B and A visible
        /// and expanded.
        /// </summary>
        private void ExecuteFilter(UltraTreeNode node, FindString find, ref UltraTreeNode firstMatchNode)
        {
            if (find.IsMatch(node.Text))
            {
                // Holds the first match in depth-first order. The ref parameter carries it across
                // the calls made for sibling roots.
                if (firstMatchNode == null)
                    firstMatchNode = node;

                node.Visible = true;

                ShowAndExpandParentNodes(node);

                if (node.HasNodes)
                {
                    ShowChildNodes(node);

                    // The children are visible but the node is collapsed, so a matched branch
                    // shows only its own row until the user opens it.
                    node.Expanded = false;
                }
            }
            else
            {
                node.Visible = false;

                // Only nodes that don't match have their children tested; the descendants of a
                // matching node are shown without being checked.
                if (node.HasNodes)
                    foreach (UltraTreeNode childNode in node.Nodes)
                        ExecuteFilter(childNode, find, ref firstMatchNode);
            }
        }

        /// <summary>
        /// Walks up to the root, showing and expanding every ancestor; a root has no parent, which
        /// ends the recursion.
        /// </summary>
        private void ShowAndExpandParentNodes(UltraTreeNode node)
        {
            if (node.Parent != null)
            {
                node.Parent.Visible = true;
                node.Parent.Expanded = true;

                ShowAndExpandParentNodes(node.Parent);
            }
        }

        /// <summary>
        /// Makes every descendant visible at any depth without changing its expansion state.
        /// </summary>
        private void ShowChildNodes(UltraTreeNode node)
        {
            foreach (UltraTreeNode childNode in node.Nodes)
            {
                childNode.Visible = true;

                if (childNode.HasNodes)
                {
                    ShowChildNodes(childNode);
                }
            }
        }

        #endregion


        /// <summary>
        /// Sets the two tab captions from localized strings before the base localization runs.
        /// </summary>
        public override void Localize()
        {
            mainTabControl.Tabs["References"].Text = Strings.PublicationAssistant_mainTabControl_References;
            mainTabControl.Tabs["Knowledge"].Text = Strings.PublicationAssistant_mainTabControl_Knowledge;
            base.Localize();
        }

        /// <summary>
        /// BeginUpdate and EndUpdate bracket the caption changes, and the finally ends the update
        /// even if an exception leaves the block.
        /// </summary>
        protected override void LocalizeToolbars()
        {
            try
            {
                toolbarsManager.BeginUpdate();

                base.LocalizeToolbars();

                // This caption is set on the instance of the tool on the Standard toolbar only.
                // The ShowOptions caption is set on SharedProps, which apply to every instance of
                // that tool.
                toolbarsManager.Toolbars["Standard"].Tools["ViewKeepWindowInForeground"].InstanceProps.Caption = ZenlaNia.Resources.Tools.PublicationAssistant_Topmost_Instance;
                toolbarsManager.Tools["ShowOptions"].SharedProps.Caption = ZenlaNia.Resources.Tools.PublicationAssistant_ShowOptions;
            }
            finally
            {
                toolbarsManager.EndUpdate();
            }
        }

        #region Events

        /// <summary>
        /// Passing true subscribes and false unsubscribes. The flag makes a repeated call with the
        /// same value do nothing, so the handler is never attached twice or removed when it isn't
        /// attached. The three methods below follow the same pattern for their own project events
        /// and flags.
        /// </summary>
        private void ObserveAllKnowledgeItems(bool start)
        {
            if (start && !_observingProjectShellAllKnowledgeItems)
            {
                Project.AllKnowledgeItemsFiltered.CollectionChanged += AllKnowledgeItems_CollectionChanged;
                _observingProjectShellAllKnowledgeItems = true;
            }
            else if (!start && _observingProjectShellAllKnowledgeItems)
            {
                Project.AllKnowledgeItemsFiltered.CollectionChanged -= AllKnowledgeItems_CollectionChanged;
                _observingProjectShellAllKnowledgeItems = false;
            }
        }
        private void ObserveProjectCategoryHierarchy(bool start)
        {
            if (start && !_observingProjectCategories)
            {
                Project.CategoriesChanged += Project_CategoriesChanged;
                _observingProjectCategories = true;
            }
            else if (!start && _observingProjectCategories)
            {
                Project.CategoriesChanged -= Project_CategoriesChanged;
                _observingProjectCategories = false;
            }
        }
        private void ObserveProjectKeywords(bool start)
        {
            if (start && !_observingProjectKeywords)
            {
                Project.Keywords.CollectionChanged += Keywords_CollectionChanged;
                _observingProjectKeywords = true;
            }
            else if (!start && _observingProjectKeywords)
            {
                Project.Keywords.CollectionChanged -= Keywords_CollectionChanged;
                _observingProjectKeywords = false;
            }
        }
        private void ObserveProjectReferences(bool start)
        {
            if (start && !_observingProjectReferences)
            {
                Project.References.CollectionChanged += References_CollectionChanged;
                _observingProjectReferences = true;
            }
            else if (!start && _observingProjectReferences)
            {
                Project.References.CollectionChanged -= References_CollectionChanged;
                _observingProjectReferences = false;
            }
        }

        #endregion

        #region Preview

        /// <summary>
        /// Rebuilds the reference preview by appending one formatted reference for each distinct
        /// key among the selected nodes.
        /// </summary>
        private void UpdateReferencePreview()
        {
            try
            {
                referencePreviewEditor.Clear();

                // With no active reference node, the preview stays empty after the Clear above.
                if (GetActiveReferenceNode() == null) return;

                List<string> keyList = new List<string>();
                int counter = 0;
                foreach (UltraTreeNode node in referenceTree.SelectedNodes)
                {
                    // keyList skips a second selected node with the same key, so each key adds at
                    // most one reference.
                    if (!keyList.Contains(node.Key))
                    {
                        keyList.Add(node.Key);
                        // A selected node whose Tag is not a Reference empties the preview and
                        // stops the loop, discarding any references already appended.
                        if (!(node.Tag is Reference reference))
                        {
                            referencePreviewEditor.Text = string.Empty;
                            return;
                        }

                        if (referenceTree.GetNodeByKey(node.Key) != null)
                        {
                            // An empty selection is placed at the end of the text and SelectedRtf
                            // is assigned to it, so each reference is inserted after everything
                            // appended so far.
                            referencePreviewEditor.Select(referencePreviewEditor.TextLength, 0);
                            referencePreviewEditor.SelectedRtf = reference.ToString(TextFormat.Html);
                            counter++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are tracked as warnings and leave the preview empty.
                ex.Track(SeverityLevel.Warning);
                referencePreviewEditor.Text = string.Empty;
            }
        }

        #endregion

        #endregion
    }
}
