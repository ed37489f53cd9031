using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// A row of the groups list of the reference editor: the group with the number of its references (none shown when it has none).
	/// </summary>
	class ReferenceEditorGroupDisplayItem : IBindingCollectionWrapperItem<Group>, IDisplayItem<Group>
	{
		#region Properties

		public string Name
		{
			get
			{
				if (Group == null) return string.Empty;
				var count = Group.References.Count;
				return count == 0 ? Group.ToString() : Group + " (" + count + ")";
			}
		}

		internal Group Group { get; private set; }

		#endregion

		#region Interface Implementations

		Group IBindingCollectionWrapperItem<Group>.SourceItem
		{
			get { return Group; }
			set { Group = value; }
		}

		Group IDisplayItem<Group>.SourceItem
		{
			get { return Group; }
		}

		#endregion
	}

	/// <summary>The rows of the groups list of the reference editor; every change of the groups reaches the grid.</summary>
	class ReferenceEditorGroupDisplayCollection : BindingCollectionWrapper<Group, ReferenceEditorGroupDisplayItem>
	{
		public ReferenceEditorGroupDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Group> collection) : base(ultraGrid, collection, null)
		{
		}
	}
}
