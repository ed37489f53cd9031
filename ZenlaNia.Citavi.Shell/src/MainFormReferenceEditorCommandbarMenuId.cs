/*
 * Menus of the reference editor, covering batch modify, citation, export, online search, project,
 * print, references, tools, view and window.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorCommandbarMenuId
	{
		BatchModify,
		ChangeProjectColor,
		Citation,
		CitationStyles,
		Cite,
		Edit,
		File,
		FileExportReferences,
		FileThisProject,
		Help,
		Language,
		Lists,
		NewReference,
		NewThought,
		OpenProject,
		OpenUrlAndLookupFullText,
		Print,
		PrintToFile,
		References,
		ReferencesExportReferences,
		SearchOnline,
		Tools,
		View,
		Window
	}
}
