using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// A row of the import groups list of the reference editor: the import group with the number of its references (none shown when it has none).
	/// </summary>
	class ReferenceEditorImportGroupDisplayItem : IBindingCollectionWrapperItem<ImportGroup>, IDisplayItem<ImportGroup>
	{
		#region Properties

		public string Name
		{
			get
			{
				if (ImportGroup == null) return string.Empty;
				var count = ImportGroup.References.Count;
				return count == 0 ? ImportGroup.ToString() : ImportGroup + " (" + count + ")";
			}
		}

		internal ImportGroup ImportGroup { get; private set; }

		#endregion

		#region Interface Implementations

		ImportGroup IBindingCollectionWrapperItem<ImportGroup>.SourceItem
		{
			get { return ImportGroup; }
			set { ImportGroup = value; }
		}

		ImportGroup IDisplayItem<ImportGroup>.SourceItem
		{
			get { return ImportGroup; }
		}

		#endregion
	}

	/// <summary>The rows of the import groups list of the reference editor; every change of the import groups reaches the grid.</summary>
	class ReferenceEditorImportGroupDisplayCollection : BindingCollectionWrapper<ImportGroup, ReferenceEditorImportGroupDisplayItem>
	{
		public ReferenceEditorImportGroupDisplayCollection(UltraGrid ultraGrid, NotificationCollection<ImportGroup> collection) : base(ultraGrid, collection, null)
		{
		}
	}
}
