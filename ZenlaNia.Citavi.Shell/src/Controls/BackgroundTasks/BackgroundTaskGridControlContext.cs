/*
 * Background task grid context: Succeeded (0), Faulted (1) or Custom (2).
 */
namespace ZenlaNia.Citavi.Shell.Controls.BackgroundTasks;

internal enum BackgroundTaskGridControlContext
{
    Succeeded,
    Faulted,
    Custom
}
