/*
 * Workspaces of the main form: reference editor, knowledge organizer, task planner and two AI
 * workspaces.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormWorkspace
	{
		ReferenceEditor,
		KnowledgeOrganizer,
		TaskPlanner,
		AiAssistant,
		AiPaperSearch
	}
}
