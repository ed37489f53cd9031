/*
 * Holds bibliography groupings, with settings for references that belong to no grouping.
 */
namespace ZenlaNia.Citavi.Citations
{
	public interface IBibliographyGroupingsParent
	{
		bool CanHaveUngroupedReferences { get; }
		bool HasGroupings { get; }
		BibliographyGroupingCollection Groupings { get; }
		UngroupedReferencesSettings UngroupedReferencesSettings { get; set; }
	}
}
