namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// The add-in's VBA macros in its Word template that the engine runs through <see cref="VBABridge"/>;
	/// each value is run under its own name.
	/// </summary>
	public enum WordMacro
	{
		AddCitaviStyles,
		CalculateFootnoteReferenceEndPositions,
		CalculateParagraphStartPositions,
		CheckConflicts,
		DeleteBibliography,
		EmitPlaceholders,
		EmitWordBibliography,
		GetAllBookmarkedRanges,
		GetBibliographyField,
		GetCategoryRanges,
		GetCitaviPlaceholderFields,
		GetClosestHeadingBookmarkId,
		GetFieldInfo,
		GetKeywordRanges,
		GetKnowledgeItemBookmarkIdsFromRngParagraphs,
		GetKnowledgeItemDisplayTags,
		GetParagraphsBeforePosition,
		GetWordStyleByUsedCitaviWordStyle,
		InsertSectionBibliography,
		InsertSectionBibliographyCitations,
		IsCoAuthoringEnabled,
		IsEmpty,
		UpdateFieldCodes,
		UpdateHyperlinks
	}
}
