/*
 * Builds and refreshes the publication assistant's two trees: references grouped by category, and
 * knowledge items either as a flat list or grouped by keyword. Each refresh method clears its tree
 * between BeginUpdate and EndUpdate, collects root nodes in a list and adds them with one AddRange
 * call. It then switches which project observers are on. AddCategoryHierarchy recurses into
 * subcategories and reads the Workspace property to choose references or knowledge items as
 * leaves, and AddKnowledgeItemIcon picks each knowledge item's image. Leaf keys join the parent id
 * and the item id, which lets the reference refresh restore expanded and active nodes by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Drawing;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using System.ComponentModel;
using ZenlaNia;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using System.Xml.XPath;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using System.Xml.Serialization;
using ZenlaNia.Citavi.Shell;
using System.IO;

namespace ZenlaNia.Citavi.Shell
{
	public partial class PublicationAssistant : ProjectShellForm, Infragistics.Win.IUIElementDrawFilter
	{
		#region Methods

		/// <summary>
		/// Appends one node per direct subcategory of parentCategory under parentNode, with leaves
		/// for that category's references or knowledge items depending on Workspace; any other
		/// Workspace value adds nothing. Each subnode gets its whole subtree before it is attached
		/// to parentNode.
		/// </summary>
		void AddCategoryHierarchy(Category parentCategory, UltraTreeNode parentNode)
		{
			UltraTreeNode subnode, subsubnode;

			switch (Workspace)
			{
				case PublicationAssistantWorkspace.References:
					foreach (var category in parentCategory.Categories)
					{
						subnode = new UltraTreeNode(category.Id.ToString(), category.FullName);
						subnode.Tag = category;
						subnode.LeftImages.Add(_scaledCategoryIcon.Value);

						// A category with neither references nor subcategories gets
						// KnownColors.FontBlack as fore color; one with subcategories but no
						// references keeps the default color.
						if (category.References.Count == 0)
						{
							if (!category.HasChildren)
								subnode.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
						}
						else
						{
							foreach (var reference in category.References)
							{
								// The key is the category id and reference id joined by a dot,
								// e.g. category 7 and reference 42 give "7.42", so a reference
								// filed under several categories gets a distinct key in each.
								subsubnode = new UltraTreeNode(string.Format("{0}.{1}", category.Id, reference.Id), FormatReferenceText(reference));
								subsubnode.Tag = reference;
								subsubnode.LeftImages.Add(_scaledReferenceIcon.Value);
								subnode.Nodes.Add(subsubnode);
							}
						}

						// Recursion depth follows the category tree, so nesting of any depth is
						// reproduced.
						if (category.HasChildren)
							AddCategoryHierarchy(category, subnode);

						parentNode.Nodes.Add(subnode);
					}
					break;
				case PublicationAssistantWorkspace.Knowledge:
					foreach (var category in parentCategory.Categories)
					{
						subnode = new UltraTreeNode(category.Id.ToString(), category.FullName);
						subnode.Tag = category;
						subnode.LeftImages.Add(_scaledCategoryIcon.Value);

						// Same coloring rule as the reference branch, but counting knowledge
						// items.
						if (category.KnowledgeItems.Count == 0)
						{
							if (!category.HasChildren)
								subnode.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
						}
						else
						{
							foreach (var knowledgeItem in category.KnowledgeItems)
							{
								subsubnode = new UltraTreeNode(string.Format("{0}.{1}", category.Id, knowledgeItem.Id), knowledgeItem.ToString());
								subsubnode.Tag = knowledgeItem;
								// The image depends on the item's type and quotation type rather
								// than being one fixed icon.
								AddKnowledgeItemIcon(subsubnode);
								subnode.Nodes.Add(subsubnode);
							}
						}

						if (category.HasChildren)
							AddCategoryHierarchy(category, subnode);

						parentNode.Nodes.Add(subnode);
					}
					break;
			}
		}

		/// <summary>
		/// Node.Tag must hold a KnowledgeItem, or the cast throws. Items without a Reference are
		/// imaged by KnowledgeItemType, items with one by QuotationType. Items with a Reference
		/// whose type is neither Text nor File get no image.
		/// </summary>
		void AddKnowledgeItemIcon(UltraTreeNode node)
		{
			var knowledgeItem = (KnowledgeItem)node.Tag;

			if (knowledgeItem.Reference == null)
			{
				switch (knowledgeItem.KnowledgeItemType)
				{
					case KnowledgeItemType.Text:
						node.LeftImages.Add(_scaledThoughtTextOnIcon.Value);
						break;
					case KnowledgeItemType.File:
						node.LeftImages.Add(_scaledThoughtFileIcon.Value);
						break;
					case KnowledgeItemType.Subheading:
						node.LeftImages.Add(_scaledSubheadingIcon.Value);
						break;
					default:
						node.LeftImages.Add(_scaledEmptyIcon.Value);
						break;
				}
			}
			else
			{
				if (knowledgeItem.KnowledgeItemType == KnowledgeItemType.Text)
				{
					switch (knowledgeItem.QuotationType)
					{
						case QuotationType.Comment:
							node.LeftImages.Add(_scaledQuotationCommentIcon.Value);
							break;
						case QuotationType.DirectQuotation:
							node.LeftImages.Add(_scaledQuotationTextIcon.Value);
							break;
						case QuotationType.IndirectQuotation:
							node.LeftImages.Add(_scaledQuotationIndirectIcon.Value);
							break;
						case QuotationType.QuickReference:
							node.LeftImages.Add(_scaledQuotationQuickReferenceIcon.Value);
							break;
						case QuotationType.Summary:
							node.LeftImages.Add(_scaledQuotationSummaryIcon.Value);
							break;
						// Image quotations share the empty icon with unknown types, so the
						// column stays aligned.
						case QuotationType.DirectQuotationImage:
						default:
							node.LeftImages.Add(_scaledEmptyIcon.Value);
							break;
					}
				}
				else if (knowledgeItem.KnowledgeItemType == KnowledgeItemType.File)
				{
					switch (knowledgeItem.QuotationType)
					{
						// For file items only the image quotation type has its own icon.
						case QuotationType.DirectQuotationImage:
							node.LeftImages.Add(_scaledQuotationFileIcon.Value);
							break;
						default:
							node.LeftImages.Add(_scaledEmptyIcon.Value);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Applies the scheme to both trees and the tab control before the base form applies it to
		/// the rest.
		/// </summary>
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			UltraTreeUtility.ChangeColorScheme(referenceTree, colorScheme);
			UltraTreeUtility.ChangeColorScheme(knowledgeTree, colorScheme);
			mainTabControl.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		/// <summary>
		/// Makes each given node and all of its descendants visible again, undoing a filter that
		/// works by hiding nodes.
		/// </summary>
		public void ClearFilter(UltraTreeNode[] nodes)
		{
			foreach (UltraTreeNode node in nodes)
				ClearFilter(node);
		}

		private void ClearFilter(UltraTreeNode node)
		{
			node.Visible = true;
			if (node.HasNodes)
				foreach (UltraTreeNode subNode in node.Nodes)
					ClearFilter(subNode);
		}

		/// <summary>
		/// All tool changes run between BeginUpdate and EndUpdate so the toolbar repaints once.
		/// Captions and images come from Program.PreferredTextEditor so the insert tools match the
		/// preferred editor.
		/// </summary>
		void ConfigureToolbar()
		{
			this.toolbarsManager.BeginUpdate();

			toolbarsManager.Toolbars["Standard"].Tools["ViewKeepWindowInForeground"].InstanceProps.Caption = ZenlaNia.Resources.Tools.PublicationAssistant_Topmost_Instance;

			// The knowledge item insert menu shows only in the Knowledge workspace, and the
			// placeholder insert menu shows in every other workspace.
			this.toolbarsManager.Tools["KnowledgeItemInsertMenu"].SharedProps.Visible = Workspace == PublicationAssistantWorkspace.Knowledge;
			this.toolbarsManager.Tools["PlaceholderInsertMenu"].SharedProps.Visible = !(Workspace == PublicationAssistantWorkspace.Knowledge);

			if (Workspace == PublicationAssistantWorkspace.Knowledge)
			{
				this.toolbarsManager.Tools["KnowledgeItemInsert"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholder(Program.PreferredTextEditor).ToToolbarString();
				this.toolbarsManager.Tools["KnowledgeItemInsert"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
				this.toolbarsManager.Tools["KnowledgeItemInsertMenu"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
				this.toolbarsManager.Tools["KnowledgeItemInsertMenu"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderMenu(Program.PreferredTextEditor).ToToolbarString();
				this.toolbarsManager.Tools["KnowledgeItemInsertAsFootnote"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderAsFootnote(Program.PreferredTextEditor).ToToolbarString();
				this.toolbarsManager.Tools["KnowledgeItemInsertAsFootnote"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.FootnoteIcon;
			}
			else if (Workspace == PublicationAssistantWorkspace.References)
			{
				this.toolbarsManager.Tools["PlaceholderInsert"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholder(Program.PreferredTextEditor).ToToolbarString();
				this.toolbarsManager.Tools["PlaceholderInsert"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
				this.toolbarsManager.Tools["PlaceholderInsertMenu"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
				this.toolbarsManager.Tools["PlaceholderInsertMenu"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderMenu(Program.PreferredTextEditor).ToToolbarString();
				this.toolbarsManager.Tools["PlaceholderInsertAsFootnote"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderAsFootnote(Program.PreferredTextEditor).ToToolbarString();
				this.toolbarsManager.Tools["PlaceholderInsertAsFootnote"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.FootnoteIcon;
			}

			// Each filter text box is both shown and enabled only in its own workspace.
			this.toolbarsManager.Tools["KnowledgeItemFilterText"].SharedProps.Visible = Workspace == PublicationAssistantWorkspace.Knowledge;
			this.toolbarsManager.Tools["KnowledgeItemFilterText"].SharedProps.Enabled = Workspace == PublicationAssistantWorkspace.Knowledge;
			this.toolbarsManager.Tools["PlaceholderFilterText"].SharedProps.Visible = Workspace == PublicationAssistantWorkspace.References;
			this.toolbarsManager.Tools["PlaceholderFilterText"].SharedProps.Enabled = Workspace == PublicationAssistantWorkspace.References;

			this.toolbarsManager.EndUpdate();
		}

		/// <summary>
		/// The short form is reference.ToString(), the long form the Title; every caller in this
		/// class uses the default short form.
		/// </summary>
		string FormatReferenceText(Reference reference, bool useShortTitle = true)
		{
			return useShortTitle ? reference.ToString() : reference.Title;
		}

		/// <summary>
		/// Returns the knowledge tree's usable active node, or null. A hidden active node, e.g. one
		/// removed by a filter, yields null; a visible one is also made selected.
		/// </summary>
		UltraTreeNode GetActiveKnowledgeNode()
		{
			if (knowledgeTree.ActiveNode == null)
			{
				if (knowledgeTree.SelectedNodes.Count == 0)
					return null;

				bool foundNode = false;
				// With no active node, selected nodes are scanned from last to first and the first
				// one still found by key becomes active.
				for (int i = knowledgeTree.SelectedNodes.Count - 1; i >= 0; i--)
				{
					// Looking the node up by key again yields null for a selected node that is no
					// longer part of the tree, and such nodes are skipped.
					var node = knowledgeTree.GetNodeByKey(knowledgeTree.SelectedNodes[i].Key);
					if (node != null)
					{
						knowledgeTree.ActiveNode = node;
						foundNode = true;
						break;
					}
				}
				if (foundNode)
					return knowledgeTree.ActiveNode;

				// Explicitly clears the active node when no selected node qualified.
				knowledgeTree.ActiveNode = null;
				return null;
			}

			if (knowledgeTree.ActiveNode.Visible == false)
				return null;

			if (knowledgeTree.ActiveNode.Selected == false)
				knowledgeTree.ActiveNode.Selected = true;

			return knowledgeTree.ActiveNode;
		}

		/// <summary>
		/// Works like GetActiveKnowledgeNode, except that a selected node also has to be visible
		/// before it is made active.
		/// </summary>
		UltraTreeNode GetActiveReferenceNode()
		{
			if (referenceTree.ActiveNode == null)
			{
				if (referenceTree.SelectedNodes.Count == 0)
					return null;

				bool foundNode = false;
				for (int i = referenceTree.SelectedNodes.Count - 1; i >= 0; i--)
				{
					var node = referenceTree.GetNodeByKey(referenceTree.SelectedNodes[i].Key);
					if (node != null && node.Visible)
					{
						referenceTree.ActiveNode = node;
						foundNode = true;
						break;
					}
				}
				if (foundNode)
					return referenceTree.ActiveNode;

				referenceTree.ActiveNode = null;
				return null;
			}

			if (referenceTree.ActiveNode.Visible == false)
				return null;

			if (referenceTree.ActiveNode.Selected == false)
				referenceTree.ActiveNode.Selected = true;

			return referenceTree.ActiveNode;
		}

		/// <summary>
		/// Shows every filtered knowledge item as a root node without lines and sorts ascending
		/// with a culture-aware string comparer.
		/// </summary>
		void RefreshArrangeByCoreStatements()
		{
			try
			{
				// BeginUpdate sits inside try so the finally block always reaches EndUpdate, even
				// if building nodes throws.
				knowledgeTree.BeginUpdate();
				knowledgeTree.Nodes.Clear();
				knowledgeTree.ShowLines = false;
				knowledgeTree.ShowRootLines = false;
				knowledgeTree.Override.Sort = SortType.Ascending;
				knowledgeTree.Override.SortComparer = StringComparer.CurrentCulture;

				List<UltraTreeNode> listNodes = new List<UltraTreeNode>(Project.AllKnowledgeItemsFiltered.Count);

				UltraTreeNode node;
				foreach (var knowledgeItem in Project.AllKnowledgeItemsFiltered)
				{
					// Keys here are just the item id, since each item appears exactly once in this
					// flat layout.
					node = new UltraTreeNode(knowledgeItem.Id.ToString(), knowledgeItem.ToString());
					node.Tag = knowledgeItem;
					AddKnowledgeItemIcon(node);
					listNodes.Add(node);
				}

				listNodes.Sort();

				var nodes = new UltraTreeNode[listNodes.Count];
				listNodes.CopyTo(nodes);
				knowledgeTree.Nodes.AddRange(nodes);
			}
			finally
			{
				knowledgeTree.EndUpdate();
			}

			// Turns on the knowledge item observer and turns off the category, keyword and
			// reference observers.
			ObserveAllKnowledgeItems(true);
			ObserveProjectCategoryHierarchy(false);
			ObserveProjectKeywords(false);
			ObserveProjectReferences(false);
		}

		/// <summary>
		/// Rebuilds the reference tree and keeps the user's expanded nodes and active node across
		/// the rebuild.
		/// </summary>
		void RefreshArrangeByReferenceCategories()
		{
			try
			{
				// The active key and the expanded keys are captured before Nodes.Clear, because
				// the old node objects are discarded.
				var activeNodeKey = referenceTree.ActiveNode == null ? null : referenceTree.ActiveNode.Key;

				var expandedNodeKeys = new List<string>();

				// Only expanded roots are walked; WalkExpandedNode gathers their keys into
				// expandedNodeKeys.
				foreach (var rootNode in referenceTree.Nodes)
					if (rootNode.Expanded)
						WalkExpandedNode(expandedNodeKeys, rootNode);

				referenceTree.BeginUpdate();
				referenceTree.Nodes.Clear();
				referenceTree.ShowLines = false;
				referenceTree.ShowRootLines = true;
				// With Sort set to None, roots keep insertion order: the no-category node first,
				// then Project.Categories in their order.
				referenceTree.Override.Sort = SortType.None;
				referenceTree.Override.SortComparer = new ArrangePublicationAssistantByCategoryComparer();

				var listNodes = new List<UltraTreeNode>(Project.Categories.Count + 1);

				// The Where query is deferred, so it is evaluated once by Any and again by the
				// foreach below.
				var withoutCategories = Project.References.Where(reference => !reference.Categories.Any());

				if (withoutCategories.Any())
				{
					// The group node has a fixed key, and its children prefix that key, e.g.
					// reference 42 gets "ReferencesWithNoCategories.42". It has no Tag, so code
					// reading Tag gets null for it.
					var noCategoryNode = new UltraTreeNode("ReferencesWithNoCategories", ZenlaNia.Resources.Strings.NoCategoryAssigned);
					listNodes.Add(noCategoryNode);

					foreach (var reference in withoutCategories)
					{
						var referenceNode = new UltraTreeNode(string.Format("ReferencesWithNoCategories.{0}", reference.Id), FormatReferenceText(reference));
						referenceNode.Tag = reference;
						referenceNode.LeftImages.Add(_scaledReferenceIcon.Value);
						noCategoryNode.Nodes.Add(referenceNode);
					}
				}

				UltraTreeNode node;
				UltraTreeNode subnode;

				// Top-level categories are built the same way as AddCategoryHierarchy builds
				// subcategories, with the same FontBlack rule for empty leaves.
				foreach (var category in Project.Categories)
				{
					node = new UltraTreeNode(category.Id.ToString(), category.FullName);
					node.Tag = category;
					node.LeftImages.Add(_scaledCategoryIcon.Value);

					if (!category.References.Any())
					{
						if (!category.HasChildren)
							node.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
					}
					else
					{
						foreach (var reference in category.References)
						{
							subnode = new UltraTreeNode(string.Format("{0}.{1}", category.Id, reference.Id), FormatReferenceText(reference));
							subnode.Tag = reference;
							subnode.LeftImages.Add(_scaledReferenceIcon.Value);
							node.Nodes.Add(subnode);
						}
					}

					if (category.HasChildren)
						AddCategoryHierarchy(category, node);

					listNodes.Add(node);
				}

				var nodes = new UltraTreeNode[listNodes.Count];

				listNodes.CopyTo(nodes);

				referenceTree.Nodes.AddRange(nodes);

				// Expansion is restored only after AddRange, since GetNodeByKey finds only nodes
				// in the tree. Keys whose node vanished, e.g. "7.42" after reference 42 left
				// category 7, are skipped.
				foreach (var key in expandedNodeKeys)
				{
					var keyedNode = referenceTree.GetNodeByKey(key);

					if (keyedNode != null)
						keyedNode.Expanded = true;
				}

				// BringIntoView scrolls the restored active node into the visible area.
				if (!string.IsNullOrEmpty(activeNodeKey))
				{
					var activeNode = referenceTree.GetNodeByKey(activeNodeKey);

					if (activeNode != null)
					{
						referenceTree.ActiveNode = activeNode;
						referenceTree.ActiveNode.BringIntoView();
					}
				}
			}
			finally
			{
				referenceTree.EndUpdate();
			}

			// Turns on the category hierarchy and reference observers and turns off the knowledge
			// item and keyword observers.
			ObserveAllKnowledgeItems(false);
			ObserveProjectCategoryHierarchy(true);
			ObserveProjectKeywords(false);
			ObserveProjectReferences(true);
		}

		/// <summary>
		/// Groups knowledge items under keyword root nodes, preceded by a group for filtered items
		/// without keywords when there are any.
		/// </summary>
		void RefreshArrangeByKnowledgeItemKeywords()
		{
			try
			{
				knowledgeTree.BeginUpdate();
				knowledgeTree.Nodes.Clear();
				knowledgeTree.ShowLines = false;
				knowledgeTree.ShowRootLines = true;

				knowledgeTree.Override.Sort = SortType.Ascending;
				knowledgeTree.Override.SortComparer = new ArrangePublicationAssistantByKeywordComparer();

				// The capacity allows one extra slot for the optional no-keyword group.
				var listNodes = new List<UltraTreeNode>(Project.Keywords.Count + 1);

				UltraTreeNode node;

				if (Project.KnowledgeItemsWithNoKeywordFiltered.Any())
				{
					node = new UltraTreeNode("KnowledgeItemsWithNoKeywords", ZenlaNia.Resources.Strings.NoKeywordAssigned);
					listNodes.Add(node);

					foreach (var knowledgeItem in Project.KnowledgeItemsWithNoKeywordFiltered)
					{
						// Child keys prefix the group key, e.g. item 5 gets
						// "KnowledgeItemsWithNoKeywords.5".
						var subnode = new UltraTreeNode(string.Format("KnowledgeItemsWithNoKeywords.{0}", knowledgeItem.Id), knowledgeItem.ToString());
						subnode.Tag = knowledgeItem;
						AddKnowledgeItemIcon(subnode);
						node.Nodes.Add(subnode);
					}
				}

				foreach (var keyword in Project.Keywords)
				{
					node = new UltraTreeNode(keyword.Id.ToString(), keyword.FullName);
					node.Tag = keyword;
					node.LeftImages.Add(_scaledKeywordIcon.Value);

					// Only keywords without knowledge items get KnownColors.FontBlack; unlike
					// categories, child keywords are not considered.
					if (!keyword.KnowledgeItems.Any())
						node.Override.NodeAppearance.ForeColor = KnownColors.FontBlack;
					else
					{
						foreach (var knowledgeItem in keyword.KnowledgeItems)
						{
							// The key is the keyword id and item id joined by a dot, so an item
							// under several keywords gets a distinct key in each.
							var subnode = new UltraTreeNode(string.Format("{0}.{1}", keyword.Id, knowledgeItem.Id), knowledgeItem.ToString());
							subnode.Tag = knowledgeItem;
							AddKnowledgeItemIcon(subnode);
							node.Nodes.Add(subnode);
						}
					}

					listNodes.Add(node);
				}

				var nodes = new UltraTreeNode[listNodes.Count];

				listNodes.CopyTo(nodes);

				knowledgeTree.Nodes.AddRange(nodes);
			}
			finally
			{
				// RefreshSort runs before EndUpdate, so the ascending keyword comparer orders the
				// new root nodes; an empty tree skips it.
				if (knowledgeTree.Nodes != null && knowledgeTree.Nodes.Count > 0)
					knowledgeTree.RefreshSort(knowledgeTree.Nodes, false);

				knowledgeTree.EndUpdate();
			}

			// Turns on the knowledge item and keyword observers and turns off the category
			// hierarchy and reference observers.
			ObserveAllKnowledgeItems(true);
			ObserveProjectCategoryHierarchy(false);
			ObserveProjectKeywords(true);
			ObserveProjectReferences(false);
		}

		#endregion Methods
	}
}
