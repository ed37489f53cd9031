/*
 * Identifies the menus of the knowledge organizer keywords; Tools is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormKnowledgeOrganizerKeywordsCommandbarMenuId
	{
		Tools
	}
}
