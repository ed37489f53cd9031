/*
 * Holds the SQL that reads the project settings table and the column ordinals used to pick fields
 * out of a result row.
 */
namespace ZenlaNia.Citavi.Persistence;

internal static partial class ProjectConverter
{
    #region Constants

    private const string Select_ProjectSettings = "SELECT Settings, LastChangeTime, LastReferenceID, ProjectRecordVersion FROM ProjectSettings";

    /// <summary>
    /// These three match the first three SELECT columns in order, so reordering that query shifts
    /// them.
    /// </summary>
    private const int ProjectSettingsSettings = 0;
    private const int ProjectSettingsLastChangeTime = 1;
    private const int ProjectSettingsLastReferenceId = 2;
    private const int ProjectSettingsCanWrite = 3;
    private const int ProjectSettingsRecordVersion = 4;

    #endregion Constants
}
