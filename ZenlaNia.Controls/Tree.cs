using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Drawing;

namespace ZenlaNia.Controls
{
	/// <summary>The program's tree, built on the Infragistics tree; it takes the colours of its form's scheme.</summary>
	public class Tree : UltraTree
	{
		/// <summary>Name under which the user's layout of the tree is remembered.</summary>
		public string SettingsKey { get; set; }

		public void ChangeColorScheme(ColorScheme colorScheme)
		{
			UltraTreeUtility.ChangeColorScheme(this, colorScheme);
		}

		/// <summary>Removes the child nodes of all top-level nodes; the top-level nodes stay.</summary>
		public void ClearChildren()
		{
			foreach (UltraTreeNode node in Nodes) node.Nodes.Clear();
		}
	}

	/// <summary>Tree whose nodes carry check boxes.</summary>
	public class CheckBoxTreeView : Tree
	{
	}

	/// <summary>Helpers for Infragistics trees.</summary>
	public static class UltraTreeUtility
	{
		/// <summary>Colours selected and hot-tracked nodes with the scheme.</summary>
		public static void ChangeColorScheme(UltraTree tree, ColorScheme colorScheme)
		{
			if (tree == null || colorScheme == null) return;
			tree.Override.SelectedNodeAppearance.BackColor = colorScheme.Middle;
			tree.Override.ActiveNodeAppearance.BackColor = colorScheme.Middle;
			tree.Override.HotTrackingNodeAppearance.BackColor = colorScheme.Light;
		}

		/// <summary>
		/// The tags of the nodes that are <typeparamref name="T"/>, in node order; with <paramref name="distinct"/>
		/// each only once.
		/// </summary>
		public static List<T> ConvertTags<T>(this IEnumerable<UltraTreeNode> nodes, bool distinct)
		{
			if (nodes == null) return new List<T>();
			var tags = nodes.Where(node => node != null && node.Tag is T).Select(node => (T)node.Tag);
			return (distinct ? tags.Distinct() : tags).ToList();
		}

		/// <summary>The tag of the node as <typeparamref name="T"/>, or the default when it is none.</summary>
		public static T ConvertTag<T>(this UltraTreeNode node)
		{
			return node != null && node.Tag is T tag ? tag : default(T);
		}
	}
}
