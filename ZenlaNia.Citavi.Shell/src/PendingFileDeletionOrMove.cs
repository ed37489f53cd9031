/*
 * Data record holding a file path, its attempt count and the next retry time.
 */
using System;

namespace ZenlaNia.Citavi.Shell
{
    class PendingFileDeletionOrMove
    {
        public string FilePath { get; set; }
        public int NumberOfTrials { get; set; }
        public DateTime RetryAt { get; set; }

    }
}
