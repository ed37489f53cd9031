using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// A row of the groups list of the knowledge organizer: the group with the number of its knowledge items (none shown when it has none).
	/// </summary>
	class KnowledgeOrganizerGroupDisplayItem : IBindingCollectionWrapperItem<Group>, IDisplayItem<Group>
	{
		#region Properties

		public string Name
		{
			get
			{
				if (Group == null) return string.Empty;
				var count = Group.KnowledgeItems.Count;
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

	/// <summary>The rows of the groups list of the knowledge organizer; every change of the groups reaches the grid.</summary>
	class KnowledgeOrganizerGroupDisplayCollection : BindingCollectionWrapper<Group, KnowledgeOrganizerGroupDisplayItem>
	{
		public KnowledgeOrganizerGroupDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Group> collection) : base(ultraGrid, collection, null)
		{
		}
	}
}
