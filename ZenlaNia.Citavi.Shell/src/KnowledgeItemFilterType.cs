
/*
 * Kinds of knowledge item filter, with a public set and a larger internal set that also covers
 * category, keyword, person and saved search filters.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KnowledgeItemFilterType
	{
		Other,
		KnowledgeItemsWithNoCategory,
		KnowledgeItemsWithNoGroup,
		KnowledgeItemsWithNoKeyword,
		KnowledgeItemsInPublication,
		KnowledgeItemTypeQuotation,
		KnowledgeItemTypeThought,
	}

	/// <summary>
	/// Values differ from those of the public enum: KnowledgeItemsWithNoCategory is 1 there but 9
	/// here. A numeric cast of public 1 therefore yields All.
	/// </summary>
	internal enum KnowledgeItemFilterTypeInternal
	{
		Other,
		All,
		Category,
		CategoryAndSubcategories,
		CreatedByModifiedBy,
		ExcludeKnowledgeItems,
		Group,
		Keyword,
		KnowledgeItemsInPublication,
		KnowledgeItemsWithNoCategory,
		KnowledgeItemsWithNoGroup,
		KnowledgeItemsWithNoKeyword,
		KnowledgeItemType,
		Periodical,
		Person,
		ReferenceFilterSet,
		QuotationType,
		Quotations,
		SavedSearch,
		SelectedKnowledgeItems,
		SeriesTitle,
		Thoughts,
	}
}
