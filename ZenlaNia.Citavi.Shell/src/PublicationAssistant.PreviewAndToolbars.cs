/*
 * Rebuilds the knowledge preview from the nodes selected in the knowledge tree, sets which toolbar
 * tools are enabled for the current Workspace, and collects the keys of expanded tree nodes.
 * UpdateKnowledgePreview clears the preview editor and then appends each distinct selected node at
 * the end of the text. Items that cannot be shown as expected get a message with a yellow
 * background, and citations get a light gray one. UpdateToolbars turns off toolbar events while it
 * sets the tool states, turns them back on in a finally block, and then calls the base
 * implementation. WalkExpandedNode gathers node keys recursively, depth first.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class PublicationAssistant : ProjectShellForm, IUIElementDrawFilter
	{
        #region Methods

        /// <summary>
        /// Rebuilds the preview text from scratch: SuspendLayout and BeginUpdate keep the editor
        /// from redrawing on every insert, and the finally block always undoes both and resets the
        /// wait cursor, including after the early returns.
        /// </summary>
        void UpdateKnowledgePreview()
        {
            try
            {
                UseWaitCursor = true;
                knowledgePreviewEditor.SuspendLayout();
                knowledgePreviewEditor.BeginUpdate();
                // The editor is cleared before the active node is checked, so the preview ends up
                // empty when no knowledge node is active.
                knowledgePreviewEditor.Clear();

                var activeKnowledgeNode = GetActiveKnowledgeNode();

                if (activeKnowledgeNode == null) return;

                var selectedKeys = new List<string>();
                var index = 0;


                foreach (var node in knowledgeTree.SelectedNodes)
                {
                    // A key that was already written is skipped, so selected keys A, B, A produce
                    // two entries.
                    if (selectedKeys.Contains(node.Key)) continue;

                    selectedKeys.Add(node.Key);

                    // index counts the entries written so far, so the separator goes only before
                    // the second and later entries: the first entry has index 0 and gets no
                    // leading blank lines.
                    if (index > 0) knowledgePreviewEditor.AppendText("\r\n\r\n\r\n");

                    if (node.Tag is Reference reference)
                    {
                        // Collapsing the selection at TextLength makes the SelectedRtf assignment
                        // insert at the end instead of replacing whatever text was selected.
                        knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                        knowledgePreviewEditor.SelectedRtf = reference.ToString(TextFormat.Rtf);
                        index++;
                        continue;
                    }

                    var knowledgeItem = node.Tag as KnowledgeItem;

                    if (knowledgeItem == null)
                    {
                        // A node whose Tag is neither a Reference nor a KnowledgeItem blanks the
                        // whole preview, including entries already written, and ends the method.
                        knowledgePreviewEditor.Text = string.Empty;
                        return;
                    }

                    // Holds where the text just appended begins, so that exactly that range can be
                    // selected and highlighted afterwards.
                    int cachedStartIndex;
                    switch (knowledgeItem.KnowledgeItemType)
                    {
                        case KnowledgeItemType.File:
                            switch (knowledgeItem.Address.LinkedResourceType)
                            {
                                // Each message case follows the same steps: append the text,
                                // select it, colour it yellow, then put a zero-length selection at
                                // the end and set White, so text added at the end afterwards does
                                // not pick up the yellow background.
                                case LinkedResourceType.Empty:
                                    knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                    cachedStartIndex = knowledgePreviewEditor.SelectionStart;
                                    knowledgePreviewEditor.AppendText(string.Format(ControlTexts.PublicationAssistantPreview_knowledgeItemHasNoFile, knowledgeItem.ToString()));

                                    // The highlighted length is the growth of the text, e.g. start
                                    // 120 and TextLength 165 after the append selects 45
                                    // characters.
                                    knowledgePreviewEditor.Select(cachedStartIndex, knowledgePreviewEditor.TextLength - cachedStartIndex);
                                    knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.Yellow;

                                    knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                    knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.White;

                                    break;
                                case LinkedResourceType.RemoteUri:
                                    // The resolved remote address is shown in its short relative
                                    // form instead of being loaded.
                                    var remoteUri = knowledgeItem.Address.Resolve();
                                    knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                    cachedStartIndex = knowledgePreviewEditor.SelectionStart;
                                    knowledgePreviewEditor.AppendText(string.Format(ControlTexts.PublicationAssistantPreview_remoteUri, UriUtility.ToString(remoteUri, UriFormatStyle.ShortRelative)));

                                    knowledgePreviewEditor.Select(cachedStartIndex, knowledgePreviewEditor.TextLength - cachedStartIndex);
                                    knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.Yellow;

                                    knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                    knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.White;
                                    break;
                                case LinkedResourceType.AttachmentFile:
                                case LinkedResourceType.AbsoluteFileUri:
                                case LinkedResourceType.RelativeFileUri:

                                    // For attachments and file URIs, the resolved local path is
                                    // loaded as an image and inserted as a thumbnail at the end of
                                    // the text.
                                    var uri = knowledgeItem.Address.Resolve();
                                    try
                                    {
                                        // Image.FromFile throws for a missing file or one that is
                                        // not a valid image, and any exception from loading or
                                        // inserting falls through to the message below.
                                        var imageFile = System.Drawing.Image.FromFile(UriUtility.GetLocalPathSafe(uri));
                                        knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                        knowledgePreviewEditor.InsertThumbnail(imageFile, 300);
                                    }
                                    catch (System.Exception)
                                    {
                                        knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                        cachedStartIndex = knowledgePreviewEditor.SelectionStart;
                                        knowledgePreviewEditor.AppendText(string.Format(ControlTexts.PublicationAssistantPreview_noValidBitmap, UriUtility.ToString(uri, UriFormatStyle.ShortRelative)));


                                        knowledgePreviewEditor.Select(cachedStartIndex, knowledgePreviewEditor.TextLength - cachedStartIndex);
                                        knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.Yellow;

                                        knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                        knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.White;
                                    }
                                    break;
                                // Any other resource type shows a message built from the address
                                // itself.
                                default:
                                    knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                    cachedStartIndex = knowledgePreviewEditor.SelectionStart;
                                    knowledgePreviewEditor.AppendText(string.Format(ControlTexts.PublicationAssistantPreview_knowledgeItemFileIsNotAnUri, knowledgeItem.Address));

                                    knowledgePreviewEditor.Select(cachedStartIndex, knowledgePreviewEditor.TextLength - cachedStartIndex);
                                    knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.Yellow;

                                    knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                    knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.White;
                                    break;
                            }

                            // The citation preview is added only when the image has a reference;
                            // index is advanced either way, as the image or its message is written.
                            if (knowledgeItem.Reference != null)
                            {
                                // Two line breaks separate the citation from the image or message
                                // written above it.
                                knowledgePreviewEditor.AppendText("\r\n\r\n");
                                knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                cachedStartIndex = knowledgePreviewEditor.SelectionStart;
                                // The item's page range appendix is passed on so the composed
                                // citation can include it.
                                var previewOptions = new PreviewCompositionOptions { PageRangeAppendix = knowledgeItem?.GetPageRangeAppendix() };
                                knowledgePreviewEditor.SelectedRtf = CitationManager.ComposePreview(new[] { knowledgeItem?.Reference }, previewOptions);

                                knowledgePreviewEditor.Select(cachedStartIndex, knowledgePreviewEditor.TextLength - cachedStartIndex);
                                // Light gray marks the composed citation, unlike the yellow used
                                // for messages about the file.
                                knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.LightGray;

                                knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.White;
                            }
                            index++;
                            break;
                        case KnowledgeItemType.Text:
                            knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                            // Quotes insert CoreStatement as plain text and add no citation.
                            knowledgePreviewEditor.SelectedText = knowledgeItem.CoreStatement;
                            index++;
                            break;
                        default:
                            knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                            // Other item types insert their own RTF, so their formatting is kept,
                            // and the citation follows after one line break instead of the two
                            // used for images.
                            knowledgePreviewEditor.SelectedRtf = knowledgeItem.TextRtf;

                            if (knowledgeItem.Reference != null)
                            {
                                knowledgePreviewEditor.AppendText("\r\n");
                                knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                var normalCachedStartIndex = knowledgePreviewEditor.SelectionStart;
                                var previewOptions = new PreviewCompositionOptions { PageRangeAppendix = knowledgeItem?.GetPageRangeAppendix() };
                                knowledgePreviewEditor.SelectedRtf = CitationManager.ComposePreview(new[] { knowledgeItem?.Reference }, previewOptions);

                                knowledgePreviewEditor.Select(normalCachedStartIndex, knowledgePreviewEditor.TextLength - normalCachedStartIndex);
                                knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.LightGray;

                                knowledgePreviewEditor.Select(knowledgePreviewEditor.TextLength, 0);
                                knowledgePreviewEditor.SelectionBackColor = System.Drawing.Color.White;
                            }
                            index++;
                            break;
                    }
                }

                index++;
            }
            catch (Exception ex)
            {
				// Any failure is logged and the preview is blanked, so no partly built text
				// remains.
				Telemetry.TrackException(ex);
                knowledgePreviewEditor.Text = string.Empty;
            }
            finally
            {
                knowledgePreviewEditor.EndUpdate();
                knowledgePreviewEditor.ResumeLayout();
                UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Sets the Enabled state of the toolbar tools from the current Workspace and the tree
        /// selection, and sets the check state of the preview-panel button from whether the split
        /// container's second panel is collapsed.
        /// </summary>
        protected override void UpdateToolbars()
		{
			try
			{
				// Toolbar events are off while states change, so setting Enabled or Checked does
				// not fire tool handlers, and the finally block always turns them back on.
				toolbarsManager.EventManager.AllEventsEnabled = false;


				switch (Workspace)
				{
					case PublicationAssistantWorkspace.Knowledge:

                        var activeKnowledgeNode = GetActiveKnowledgeNode();

                        // Both flags start true only when a node is active, and each selected node
                        // can clear them: a KnowledgeItem clears referenceEnabled, a Reference
                        // clears knowledgeItemEnabled, and any other tag clears both. One
                        // KnowledgeItem plus one Reference therefore clears both flags.
                        var validNodeSelected = activeKnowledgeNode != null;
                        var knowledgeItemEnabled = validNodeSelected;
                        var referenceEnabled = validNodeSelected;
                        var activeCount = 0;

                        if (validNodeSelected)
                        {
                            foreach (var node in knowledgeTree.SelectedNodes)
                            {
                                activeCount++;

                                if (node.Tag is KnowledgeItem)
                                {
                                    referenceEnabled = false;
                                    continue;
                                }

                                if (node.Tag is Reference)
                                {
                                    knowledgeItemEnabled = false;
                                    continue;
                                }

                                referenceEnabled = false;
                                knowledgeItemEnabled = false;
                            }
                        }

                        // The show tools need a selection made only of knowledge items, while the
                        // assign, copy and insert tools accept a selection made only of items or
                        // only of references.
                        toolbarsManager.Tools["ShowKnowledgeItem"].SharedProps.Enabled = knowledgeItemEnabled;
                        toolbarsManager.Tools["ShowQuotationReference"].SharedProps.Enabled = knowledgeItemEnabled;
                        toolbarsManager.Tools["KnowledgeItemAssignCategories"].SharedProps.Enabled = knowledgeItemEnabled | referenceEnabled;
                        toolbarsManager.Tools["KnowledgeItemAssignKeywords"].SharedProps.Enabled = knowledgeItemEnabled | referenceEnabled;

                        // Placeholder tools and ShowReference belong to the references workspace
                        // and are forced off here, just as the references branch forces the
                        // knowledge item tools off.
                        toolbarsManager.Tools["PlaceholderAssignCategories"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["PlaceholderApplyKeywords"].SharedProps.Enabled = false;

                        toolbarsManager.Tools["ShowReference"].SharedProps.Enabled = false;

                        toolbarsManager.Tools["KnowledgeItemCopy"].SharedProps.Enabled = knowledgeItemEnabled | referenceEnabled;
                        toolbarsManager.Tools["KnowledgeItemInsert"].SharedProps.Enabled = knowledgeItemEnabled | referenceEnabled;
                        toolbarsManager.Tools["KnowledgeItemInsertAsFootnote"].SharedProps.Enabled = knowledgeItemEnabled | referenceEnabled;

                        toolbarsManager.Tools["PlaceholderCopy"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["PlaceholderInsert"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["PlaceholderInsertAsFootnote"].SharedProps.Enabled = false;

                        break;
					case PublicationAssistantWorkspace.References:
                        var activeReferenceNode = GetActiveReferenceNode();

                        // The selection counts as valid only if a reference node is active and
                        // every selected node is tagged with a Reference; the first node that is
                        // not stops the check.
                        validNodeSelected = activeReferenceNode != null;

                        if (validNodeSelected)
                        {
                            foreach (var node in referenceTree.SelectedNodes)
                            {
                                if (node.Tag is Reference) continue;

                                validNodeSelected = false;
                                break;
                            }
                        }
                        
                        toolbarsManager.Tools["PlaceholderCopy"].SharedProps.Enabled = validNodeSelected;
                        toolbarsManager.Tools["PlaceholderInsert"].SharedProps.Enabled = validNodeSelected;
                        toolbarsManager.Tools["PlaceholderInsertAsFootnote"].SharedProps.Enabled = validNodeSelected;
                        toolbarsManager.Tools["PlaceholderAssignCategories"].SharedProps.Enabled = validNodeSelected;
                        toolbarsManager.Tools["PlaceholderApplyKeywords"].SharedProps.Enabled = validNodeSelected;
                        toolbarsManager.Tools["ShowReference"].SharedProps.Enabled = validNodeSelected;

                        toolbarsManager.Tools["ShowKnowledgeItem"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ShowQuotationReference"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["KnowledgeItemCopy"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["KnowledgeItemInsert"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["KnowledgeItemInsertAsFootnote"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["KnowledgeItemAssignCategories"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["KnowledgeItemAssignKeywords"].SharedProps.Enabled = false;
                        break;
                    default:
                        // An unexpected Workspace value is logged as a warning, and the tool
                        // states are left as they were.
                        Telemetry.TrackTrace("Unknown Workspace", SeverityLevel.Warning, new("Workspace", Workspace));
                        break;
				}


				((StateButtonTool)toolbarsManager.Tools["ViewPreviewPanel"]).Checked = !referenceSplitContainer.Panel2Collapsed;
			}
			catch (Exception ex)
			{
				// The exception is caught here, so after the finally block the base implementation
				// still runs.
				Telemetry.TrackException(ex);
			}
			finally
			{
				toolbarsManager.EventManager.AllEventsEnabled = true;
			}

			// The base implementation runs only after events are enabled again, so its own changes
			// can raise tool events.
			base.UpdateToolbars();
		}

		#endregion Methods

		#region Utility methods
		#region Expanded Nodes
		
		/// <summary>
		/// Walks the tree depth first, parent before children. The key of the node passed in is
		/// always added, whatever its own state, but the walk goes down only into children that are
		/// expanded, so a collapsed child and everything below it is skipped. For example, root →
		/// expanded A → expanded A1, plus collapsed B, gives root, A, A1. Keys are appended to the
		/// caller's list without any check for duplicates.
		/// </summary>
		internal void WalkExpandedNode(List<string> expandedNodeKeys, UltraTreeNode node)
		{
			expandedNodeKeys.Add(node.Key);
			if (node.HasNodes)
			{
				// ReSharper disable once LoopCanBeConvertedToQuery
				foreach (UltraTreeNode childNode in node.Nodes)
					if (childNode.Expanded) WalkExpandedNode(expandedNodeKeys, childNode);
			}
		}
		#endregion
        #endregion
    }
}
