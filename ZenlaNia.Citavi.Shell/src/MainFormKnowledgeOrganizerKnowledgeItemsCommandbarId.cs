/*
 * Identifies the command bars of the knowledge organizer knowledge items; Toolbar is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormKnowledgeOrganizerKnowledgeItemsCommandbarId
	{
		Toolbar
	}
}
