/*
 * Menus of the knowledge organizer knowledge items: Cite and Tools.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormKnowledgeOrganizerKnowledgeItemsCommandbarMenuId
	{
		Cite,
		Tools
	}
}
