/*
 * Contexts that select a file dialog's initial directory, such as covers, macros, save-as and PDF
 * export.
 */
namespace ZenlaNia.Citavi.Settings
{
	public enum InitialDirectoryContext
	{
		Cover,
		CreateProjectOutsideProjectFolder,
		CreateTeamProject,
		KnowledgeItemImageForm,
		LocalFile,
		Macros,
		MacroEditorReferences,
		PreviewSaveCopyAs,
		SaveFileAs,
		ExportPdf,
	}
}
