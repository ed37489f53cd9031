/*
 * Filter tabs of the knowledge organizer: categories, keywords and groups.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KnowledgeOrganizerFilterTab
	{
		Categories,
		Keywords,
		Groups
	}
}
