/*
 * Properties of a knowledge item filter: description, excluded items, included items, and
 * inversion.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KnowledgeItemFilterPropertyId
	{
		Description,
		ExcludeKnowledgeItems,
		IncludeKnowledgeItems,
		Invert
	}
}
