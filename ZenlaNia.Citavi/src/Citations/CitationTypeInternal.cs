/*
 * Matches the values 0 to 2 of CitationType, adds previews at 3 to 5 and special defaults at 100
 * to 103.
 */
namespace ZenlaNia.Citavi.Citations
{
	internal enum CitationTypeInternal
	{
		Bibliography,
		Footnote,
		InText,
		Preview,
		StyleEditorPreview,
		LargeTitlePreview,
		BibliographyText = 103,
		Default = 100,
		VirtualDefault = 101,
		CollectorDefault = 102,
	}
}
