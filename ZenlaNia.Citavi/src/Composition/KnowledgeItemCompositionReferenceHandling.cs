/*
 * Ways to render references when knowledge items are composed, with explicit values from 0 to 20;
 * the three obsolete members keep their numbers.
 */
using System;

namespace ZenlaNia.Citavi.Composition
{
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
		Endnotes = 10,
		FootnotesAndBibliography = 11,
		FootnotesAndIndexedBibliography = 12,
		Always = 13,
		Bibliography = 14,
		CitationKey = 15,
		Collapse = 16,
		Dynamic = 17,
		Extract = 18,
		ShortTitleFullReference = 19,
		Single = 20,
		/// <summary>
		/// Preview, AllowAddPages and AllowPageChanges are single bits that the inplace editor combines.
		/// </summary>
		Preview = 0x100,
		/// <summary>
		/// The bits 0x100 to 0x400 lie above every choice, which is at most 20, so Preview |
		/// Bibliography gives 0x10E without overlap.
		/// </summary>
		AllowAddPages = 0x200,
		AllowPageChanges = 0x400
	}
}
