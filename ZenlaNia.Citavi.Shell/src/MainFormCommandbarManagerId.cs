/*
 * Identifies the command bar managers of the main form: Main plus managers for knowledge organizer
 * and reference editor panels such as locations, quotations and tasks.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormCommandbarManagerId
	{
		KnowledgeOrganizerCategories,
		KnowledgeOrganizerKeywords,
		KnowledgeOrganizerKnowledgeItems,
		Main,
		ReferenceEditorSourceEntityLinks,
		ReferenceEditorCategoriesAndKeywords,
		ReferenceEditorFilter,
		ReferenceEditorLocations,
		ReferenceEditorNavigation,
		ReferenceEditorTargetEntityLinks,
		ReferenceEditorQuotations,
		ReferenceEditorTasks,
		ReferenceEditorElectronicLocations
	}
}
