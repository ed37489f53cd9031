/*
 * Menus of the knowledge organizer, from citation styles and file and project commands to print,
 * tools, view and window.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormKnowledgeOrganizerCommandbarMenuId
	{
		CitationStyles,
		ChangeProjectColor,
		Citation,
		Cite,
		Edit,
		File,
		FileThisProject,
		Help,
		KnowledgeItems,
		Language,
		Lists,
		NewKnowledgeItem,
		NewThought,
		OpenProject,
		Print,
		PrintToFile,
		Tools,
		View,
		Window
	}
}
