/*
 * Quick filters of the task planner; Custom (0) is the default.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum TaskPlannerQuickFilter
    {
        Custom,
        AllTaskItems,
        CurrentTaskItems,
        ImportantTaskItems,
        MyTasks,
        ProjectTasks
    }
}
