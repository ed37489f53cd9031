/*
 * Identifies the command bars of the knowledge organizer keywords; Toolbar is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormKnowledgeOrganizerKeywordsCommandbarId
	{
		Toolbar
	}
}
