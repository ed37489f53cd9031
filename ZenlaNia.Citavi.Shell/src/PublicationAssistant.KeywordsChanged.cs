/*
 * Keeps the reference or knowledge tree of the publication assistant in step with changes to the
 * keyword collection while items are arranged by keyword. On any change it first clears an active
 * reference filter. It then adds, renames or removes top-level keyword nodes in whichever tree the
 * current workspace shows, or, on a reset, marks the references workspace as pending and
 * refreshes. Keyword nodes are keyed by the keyword Id as text, which is how later renames and
 * removals find the node an add created. Redrawing of the reference tree is suspended during the
 * change and resumed in a finally block.
 */
#region Using Directives

using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Windows.Forms;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Citations;

using ZenlaNia.Citavi.Properties;
using System.Linq.Expressions;
using ZenlaNia.Logging;

#endregion

#nullable enable

namespace ZenlaNia.Citavi.Shell;

public partial class PublicationAssistant : ProjectShellForm, IUIElementDrawFilter
{
    /// <summary>
    /// Handles add, modify, remove and reset notices; each record in e carries an affected keyword
    /// in Item, and for modifications a Trigger saying what changed.
    /// </summary>
    private void Keywords_CollectionChanged(object sender, CollectionChangedEventArgs<Keyword> e)
    {
        try
        {
            // Maybe new references have been drag and dropped and keywords have been assigned --> we need to clear the filter
            if (!string.IsNullOrEmpty(_lastReferenceFilter))
                PerformCommand("PlaceholderClearFilter", null);

            // The finally block resumes redrawing, including after the early returns below and
            // when the arrangement is not by keyword.
            referenceTree.BeginUpdate();

            // Only the keyword arrangement shows keywords as top-level nodes, so other
            // arrangements leave the trees untouched here.
            switch (ArrangeReferencesBy)
            {
                case PublicationAssistantArrangeItemsBy.Keyword:

                    switch (e.ChangeType)
                    {
                        case CollectionChangeType.Add:

                            // An add notice without records has nothing to insert.
                            if (!e.HasRecords) return;

                            // New keyword nodes are gathered here first and then put into the tree
                            // with a single AddRange call.
                            var nodes = new List<UltraTreeNode>();

                            if (Workspace == PublicationAssistantWorkspace.References)
                            {
                                foreach (var keyword in e.Records.Select(record => record.Item))
                                {
                                    // The key is the keyword Id as text, the same key GetNodeByKey
                                    // uses in the modify and remove branches.
                                    var node = new UltraTreeNode(keyword.Id.ToString(), keyword.FullName)
                                    {
                                        Tag = keyword
                                    };
                                    node.LeftImages.Add(_scaledKeywordIcon.Value);
                                    nodes.Add(node);

                                    foreach (var reference in keyword.References)
                                    {
                                        // Child keys join the keyword Id and the reference Id. For
                                        // example, keyword 7 with reference 12 gives "7.12", so a
                                        // reference listed under two keywords still gets two
                                        // distinct keys.
                                        var subNode = new UltraTreeNode($"{keyword.Id}.{reference.Id}", FormatReferenceText(reference, true))
                                        {
                                            Tag = reference
                                        };
                                        subNode.LeftImages.Add(_scaledReferenceIcon.Value);
                                        node.Nodes.Add(subNode);
                                    }
                                }

                                referenceTree.Nodes.AddRange(nodes.ToArray());
                            }
                            else
                            {
                                // In any other workspace, keyword nodes list knowledge items
                                // instead and go into the knowledge tree.
                                foreach (var keyword in e.Records.Select(record => record.Item))
                                {
                                    var node = new UltraTreeNode(keyword.Id.ToString(), keyword.FullName)
                                    {
                                        Tag = keyword
                                    };
                                    node.LeftImages.Add(_scaledKeywordIcon.Value);
                                    nodes.Add(node);

                                    foreach (var knowledgeItem in keyword.KnowledgeItems)
                                    {
                                        var subNode = new UltraTreeNode($"{keyword.Id}.{knowledgeItem.Id}", knowledgeItem.ToString())
                                        {
                                            Tag = knowledgeItem
                                        };

                                        // Knowledge items get their icon from AddKnowledgeItemIcon
                                        // rather than from one fixed image, as references do.
                                        AddKnowledgeItemIcon(subNode);

                                        node.Nodes.Add(subNode);
                                    }
                                }

                                knowledgeTree.Nodes.AddRange(nodes.ToArray());
                            }

                            break;
                        case CollectionChangeType.Modify:

                            if (!e.HasRecords) return;

                            foreach (var record in e.Records)
                            {
                                // A record without a trigger gives no hint of what changed, so it
                                // is skipped.
                                if (record.Trigger is null) continue;

                                // Only a reset of the keyword or a change to its name affects the
                                // shown text; other property changes leave the node as it is.
                                if (record.Trigger.IsReset ||
                                    record.Trigger.Property == KeywordPropertyDescriptor.Name)
                                {
                                    var keyword = record.Item;
                                    UltraTreeNode node = null;

                                    if (Workspace == PublicationAssistantWorkspace.References)
                                        node = referenceTree.GetNodeByKey(keyword.Id.ToString());
                                    else
                                        node = knowledgeTree.GetNodeByKey(keyword.Id.ToString());

                                    // A keyword with no node in the current tree has nothing to
                                    // rename.
                                    if (node is null)
                                        continue;

                                    // FullName is the same text the add branch used as the node
                                    // label.
                                    node.Text = keyword.FullName;
                                }
                            }
                            break;
                        case CollectionChangeType.Remove:

                            if (!e.HasRecords) return;

                            foreach (var keyword in e.Records.Select(record => record.Item))
                            {
                                UltraTreeNode node = null;

                                if (Workspace == PublicationAssistantWorkspace.References)
                                    node = referenceTree.GetNodeByKey(keyword.Id.ToString());
                                else
                                    node = knowledgeTree.GetNodeByKey(keyword.Id.ToString());

                                // Removing a keyword that has no node in the current tree is a
                                // no-op.
                                if (node is null) continue;

                                // Keyword nodes sit in the root collection, where the add branch
                                // placed them, so they are removed from there.
                                if (Workspace == PublicationAssistantWorkspace.References)
                                    referenceTree.Nodes.Remove(node);
                                else
                                    knowledgeTree.Nodes.Remove(node);
                            }
                            break;
                        case CollectionChangeType.Reset:
                            // A reset gives no per-record detail, so instead of patching nodes the
                            // references workspace is flagged as pending and RefreshInternal is
                            // called at once.
                            this._refreshReferencesWorkspacePending = true;
                            RefreshInternal();
                            break;
                    }

                    return;

            }
        }
        finally
        {
            referenceTree.EndUpdate();
        }
    }
}
