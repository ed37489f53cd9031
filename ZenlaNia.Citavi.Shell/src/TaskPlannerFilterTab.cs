/*
 * Filter tabs of the task planner: quick (0) or advanced (1).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum TaskPlannerFilterTab
    {
        QuickFilter,
        AdvancedFilter
    }
}
