/*
 * Where a search runs: project, project shell, knowledge organizer list or category, task planner,
 * or one of seven entity lists.
 */
namespace ZenlaNia.Citavi.Shell
{
    internal enum SearchInContext
    {
        Project,
        ProjectShell,
        MainFormKnowledgeOrganizerCurrentList,
        MainFormKnowledgeOrganizerCurrentCategoryAndBelow,
        MainFormTaskPlanner,
        GroupList,
        KeywordList,
        LibraryList,
        PeriodicalList,
        PersonList,
        PublisherList,
        SeriesTitleList
    }
}
