/*
 * Menus of the reference editor categories and keywords: export, import and tools.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorCategoriesAndKeywordsCommandbarMenuId
	{
		ExportCategories,
		ImportCategories,
		Tools
	}
}
