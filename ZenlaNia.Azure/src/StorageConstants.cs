/*
 * Shared string constants: partition keys for project and user settings, plus the names Filters
 * and CloudProjectLocks.
 */
namespace ZenlaNia.Azure
{
    public class StorageConstants
    {
        public const string ProjectSettingsPartitionKey = "ProjectSettings";
        public const string UserSettingsPartitionKey = "Settings";
        public const string Filters = "Filters";
        public const string CloudProjectLocks = "CloudProjectLocks";
    }
}
