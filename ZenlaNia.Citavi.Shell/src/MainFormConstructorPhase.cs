/*
 * Defines three named construction phases: prefetch, loading without a project, and normal.
 */
namespace ZenlaNia.Citavi.Shell
{
    internal enum MainFormConstructorPhase
    {
        Prefetch,
        LoadWithoutProject,
        Normal,
    }
}
