using System;

namespace ZenlaNia.Controls
{
	/// <summary>States of a tree node or grid row that TreeViewCreationFilter draws in the look of the system tree view.</summary>
	[Flags]
	public enum UITreeNodeState
	{
		Hot = 1,
		Selected = 2
	}
}
