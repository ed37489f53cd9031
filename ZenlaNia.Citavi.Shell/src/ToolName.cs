/*
 * String constants that name tools; since each value comes from nameof, renaming a constant
 * changes the stored key too, and the values stay distinct as long as the names do.
 */
namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Keys of the main form's explorer bar tools, each the same as its name.
    /// </summary>
    internal static class ToolName
    {
        /// <summary>
        /// The first three belong to the knowledge organizer, the last four to the reference
        /// editor.
        /// </summary>
        public const string ShowKnowledgeOrganizerCategories = nameof(ShowKnowledgeOrganizerCategories);
        public const string ShowKnowledgeOrganizerGroups = nameof(ShowKnowledgeOrganizerGroups);
        public const string ShowKnowledgeOrganizerKeywords = nameof(ShowKnowledgeOrganizerKeywords);
        public const string ShowQuickTaskPlanningSelectionTools = nameof(ShowQuickTaskPlanningSelectionTools);
        public const string ShowReferenceEditorCategories = nameof(ShowReferenceEditorCategories);
        public const string ShowReferenceEditorGroups = nameof(ShowReferenceEditorGroups);
        public const string ShowReferenceEditorImportGroups = nameof(ShowReferenceEditorImportGroups);
        public const string ShowReferenceEditorKeywords = nameof(ShowReferenceEditorKeywords);
    }
}
