/*
 * Reports a file repair's outcome: where the corrupt file, its backup and the repaired copy ended
 * up, plus corruption and inconsistency flags and a log. Only this assembly creates and fills it.
 */
namespace ZenlaNia.Citavi.Persistence
{
    public class ProjectRepairResult
    {
        internal ProjectRepairResult()
        {
        }
        public string BackupFilePath { get; internal set; }
        public bool CorruptionFound { get; internal set; }

        public string CorruptFilePath { get; internal set; }

        public bool InconsistenciesFound { get; internal set; }
        public string Log { get; internal set; }

        public string RepairedFilePath { get; internal set; }
    }
}
