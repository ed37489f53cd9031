/*
 * Display row for one knowledge item, exposing its text for binding.
 */
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	internal class KeywordListKnowledgeItemDisplayItem : IBindingCollectionWrapperItem<KnowledgeItem>, IDisplayItem<KnowledgeItem>
	{
		#region Properties

		#region Public

		/// <summary>
		/// Takes the knowledge item's ToString result rather than reading a property directly, and
		/// throws until SourceItem assigns an item.
		/// </summary>
		public string CoreStatement => KnowledgeItem.ToString();

		#endregion

		#region Internal
		
		internal KnowledgeItem KnowledgeItem { get; private set; }

		#endregion

		#endregion
				
		#region Interface Implementations
		
		#region IBindingCollectionWrapperItem

		KnowledgeItem IBindingCollectionWrapperItem<KnowledgeItem>.SourceItem
		{
			get => KnowledgeItem;
			set => KnowledgeItem = value;
		}

		#endregion

		#region IDisplayItem

		/// <summary>
		/// Read-only view of the same knowledge item.
		/// </summary>
		KnowledgeItem IDisplayItem<KnowledgeItem>.SourceItem => KnowledgeItem;

		#endregion

		#endregion
	}
}
