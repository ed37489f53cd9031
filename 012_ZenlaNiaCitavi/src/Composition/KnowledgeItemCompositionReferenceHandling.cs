using System;

namespace ZenlaNia.Citavi.Composition
{
	/// <summary>
	/// Values are explicit so that the obsolete entries 4, 6 and 8 keep the numbers around them
	/// stable.
	/// </summary>
	public enum KnowledgeItemCompositionReferenceHandling
	{
		FullFormatAuto = 0,
		FullFormatWithFootnotes = 1,
		FullFormatWithInTextCitations = 2,
		InsertPageRange = 3,
		[Obsolete]
		InsertPlaceholderAsFootnote = 4,
		InsertPlaceholderAuto = 5,
		[Obsolete]
		InsertPlaceholderInText = 6,
		InsertShortTitle = 7,
		[Obsolete]
		ReferencePlaceholder = 8,
		OmitReference = 9,
		FullFormat = FullFormatAuto,
		Footnotes = FullFormatWithFootnotes,
		InText = FullFormatWithInTextCitations,
		ShortFormat = InsertShortTitle,
		Endnotes = 10,
		FootnotesAndBibliography = 11,
		FootnotesAndIndexedBibliography = 12,
	}
}
