/*
 * Places where references are sorted: the bibliography, or multiple citations.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum ReferenceSortingDomain
	{
		Bibliography,
		CompositeBibliographyCitation,
		InTextMultipleCitation,
		FootnoteMultipleCitation
	}
}
