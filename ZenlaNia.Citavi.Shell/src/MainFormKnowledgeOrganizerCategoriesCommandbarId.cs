/*
 * Identifies the command bars of the knowledge organizer categories; Toolbar is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormKnowledgeOrganizerCategoriesCommandbarId
	{
		Toolbar
	}
}
