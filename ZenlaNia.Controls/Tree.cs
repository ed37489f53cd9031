namespace ZenlaNia.Controls
{
	/// <summary>The program's tree, built on the Infragistics tree.</summary>
	public class Tree : Infragistics.Win.UltraWinTree.UltraTree
	{
	}

	/// <summary>Tree whose nodes carry check boxes.</summary>
	public class CheckBoxTreeView : Tree
	{
	}
}
