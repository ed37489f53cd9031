/*
 * Identifies the command bars of the knowledge organizer: menu and toolbar.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormKnowledgeOrganizerCommandbarId
	{
		Menu,
		Toolbar
	}
}
