/*
 * Identifies toolbars of the main form across the main bar, knowledge organizer, reference editor,
 * right pane and task planner explorer bar.
 */
namespace ZenlaNia.Citavi.Shell
{
	internal enum MainFormToolbar
	{
		/// <summary>
		/// Any is 0, the enum's default value, so an unset MainFormToolbar field reads as Any.
		/// </summary>
		Any,
		Main,
		KnowledgeOrganizerCategories,
		KnowledgeOrganizerGroups,
		KnowledgeOrganizerExplorerBar,
		KnowledgeOrganizerKeywords,
		KnowledgeOrganizerKnowledgeItems,
		ReferenceEditorSourceEntityLinks,
		ReferenceEditorCategories,
		ReferenceEditorExplorerBar,
		ReferenceEditorFilter,
		ReferenceEditorLocations,
		ReferenceEditorKeywords,
		ReferenceEditorTargetEntityLinks,
		ReferenceEditorNavigation,
		ReferenceEditorQuotations,
		ReferenceEditorTasks,
		ReferenceEditorUriLocations,
		RightPane,
		TaskPlannerExplorerBar
	}
}
