/*
 * Menus of the knowledge organizer categories: new, export, import categories, and tools.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormKnowledgeOrganizerCategoriesCommandbarMenuId
	{
		NewCategory,
		ExportCategories,
		ImportCategories,
		Tools
	}
}
