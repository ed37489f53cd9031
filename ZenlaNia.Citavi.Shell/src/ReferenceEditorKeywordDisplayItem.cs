using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// A row of the keywords list of the reference editor: the keyword with the number of its references (none shown when it has none).
	/// </summary>
	class ReferenceEditorKeywordDisplayItem : IBindingCollectionWrapperItem<Keyword>, IDisplayItem<Keyword>
	{
		#region Properties

		public string Name
		{
			get
			{
				if (Keyword == null) return string.Empty;
				var count = Keyword.References.Count;
				return count == 0 ? Keyword.ToString() : Keyword + " (" + count + ")";
			}
		}

		internal Keyword Keyword { get; private set; }

		#endregion

		#region Interface Implementations

		Keyword IBindingCollectionWrapperItem<Keyword>.SourceItem
		{
			get { return Keyword; }
			set { Keyword = value; }
		}

		Keyword IDisplayItem<Keyword>.SourceItem
		{
			get { return Keyword; }
		}

		#endregion
	}

	/// <summary>The rows of the keywords list of the reference editor; every change of the keywords reaches the grid.</summary>
	class ReferenceEditorKeywordDisplayCollection : BindingCollectionWrapper<Keyword, ReferenceEditorKeywordDisplayItem>
	{
		public ReferenceEditorKeywordDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Keyword> collection) : base(ultraGrid, collection, null)
		{
		}
	}
}
