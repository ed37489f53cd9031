/*
 * Identifies the command bars of the reference editor categories and keywords; Standard is the
 * only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorCategoriesAndKeywordsCommandbarId
	{
		Standard
	}
}
