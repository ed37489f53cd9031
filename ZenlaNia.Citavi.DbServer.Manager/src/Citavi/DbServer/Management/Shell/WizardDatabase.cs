using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// The database page of the connection wizard: an existing database of the server or the name of a
    /// new one. An existing database of version 5 is converted when the wizard finishes.
    /// </summary>
    public class WizardDatabase : EntityBase
    {
        #region Fields

        private string _existingDatabaseName;
        private string _newDatabaseName;
        private List<Database> _serverDatabases;
        private WizardDatabaseState _state = WizardDatabaseState.New;

        #endregion

        #region Properties

        /// <summary>
        /// True when the chosen existing database holds the program's tables of version 5.
        /// </summary>
        public bool ConvertToCitavi6 => State == WizardDatabaseState.Exist && ServerDatabases?.FirstOrDefault(db => db.Name.Equals(Name ?? string.Empty, StringComparison.OrdinalIgnoreCase))?.Properties.Type == DatabaseType.Citavi5;

        public string ExistingDatabaseName
        {
            get => _existingDatabaseName;
            set { if (Set(ref _existingDatabaseName, value)) Changed(); }
        }

        public bool IsValid => !string.IsNullOrWhiteSpace(Name);

        /// <summary>
        /// The name of the database the wizard connects to, by the chosen state.
        /// </summary>
        public string Name => State == WizardDatabaseState.New ? NewDatabaseName?.Trim() : ExistingDatabaseName;

        public string NewDatabaseName
        {
            get => _newDatabaseName;
            set { if (Set(ref _newDatabaseName, value)) Changed(); }
        }

        public List<Database> ServerDatabases
        {
            get => _serverDatabases;
            set { if (Set(ref _serverDatabases, value)) Changed(); }
        }

        public WizardDatabaseState State
        {
            get => _state;
            set { if (Set(ref _state, value)) Changed(); }
        }

        #endregion

        #region Methods

        private void Changed()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(IsValid));
            OnPropertyChanged(nameof(ConvertToCitavi6));
        }

        public override string ToString() => Name;

        #endregion
    }
}
