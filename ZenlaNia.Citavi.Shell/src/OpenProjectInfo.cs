/*
 * Holds the state of one project-open attempt: the project and its SQLite info, any errors met,
 * and the results and counts of the inconsistency and corruption checks. It also carries the
 * context a repair run reads: backup path, log, main form, shell and UI culture. It has no
 * behavior beyond storing values.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell
{
    internal class OpenProjectInfo
    {
        #region Private Variables

        private List<Exception> _errors;

        #endregion

        public Project Project { get; set; }

        public SQLiteProjectInfo ProjectInfo { get; set; }

        public string C3ProjectFilePath { get; set; }

        public Exception LastError { get; set; }

        /// <summary>
        /// Created on first read and returned as the same list every time, so callers add errors to
        /// it directly and never see null.
        /// </summary>
        public List<Exception> Errors
        {
            get
            {
                if (_errors == null)
                    _errors = new List<Exception>();

                return _errors;
            }
        }

        /// <summary>
        /// Nullable, so null leaves the outcome unset, which is distinct from false.
        /// </summary>
        public bool? InconsistenciesFound { get; set; }

        public bool? InconsistenciesRepaired { get; set; }

        public int InconsistenciesRepairCounter { get; set; }

        public bool? CorruptionFound { get; set; }

        public bool? CorruptionRepaired { get; set; }

        public int CorruptionRepairCounter { get; set; }

        #region Repair

        public string BackupFilePath { get; set; }

        public string RepairLog { get; set; }

        public MainForm MainForm { get; set; }

        public ProjectShell ProjectShell { get; set; }

        public System.Globalization.CultureInfo UICulture { get; set; }

        #endregion
    }
}
