/*
 * Flattens TreeView hierarchies: Descendants lists each child's subtree before the direct children
 * themselves, so children A (with child A1) and B give A1, A, B. Ancestors walks Parent links from
 * the parent up to the root.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	internal static class WindowsFormsExtensions
	{
		public static List<TreeNode> Descendants(this TreeView tree)
		{
			var nodes = tree.Nodes.Cast<TreeNode>();
			return nodes
				.SelectMany(x => x.Descendants())
				.Concat(nodes)
				.ToList();
		}

		public static List<TreeNode> Descendants(this TreeNode node)
		{
			var nodes = node.Nodes.Cast<TreeNode>().ToList();
			return nodes
				.SelectMany(x => x.Descendants())
				.Concat(nodes)
				.ToList();
		}

		public static List<TreeNode> Ancestors(this TreeNode node)
		{
			return node.AncestorsInternal().ToList();
		}

		/// <summary>
		/// Excludes the start node and yields nothing for a root node.
		/// </summary>
		private static IEnumerable<TreeNode> AncestorsInternal(this TreeNode node)
		{
			while (node.Parent != null)
			{
				node = node.Parent;
				yield return node;
			}
		}
	}
}
