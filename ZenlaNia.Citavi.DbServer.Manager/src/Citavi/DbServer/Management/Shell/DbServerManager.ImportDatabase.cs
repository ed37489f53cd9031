/*
 * Row model for one database in the conversion dialog. It pairs a server connection with its entry
 * and holds the selection, conversion state, caught exception and log file path. Info and
 * IsConverting are computed from the conversion state and have no setters. For that reason the
 * ConvertionState setter raises change notifications for both after storing the value through Set
 * from EntityBase.
 */
using System;

using System.Security;
using ZenlaNia.Citavi;
using System.Data.Common;

using SF = ZenlaNia.Resources.DbServerManager;
using System.Windows;
using ZenlaNia.Citavi.DbServer.Management.Shell;
using ZenlaNia.Citavi.DbServer.Management;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public class ImportDatabase : EntityBase
    {
        #region Instance Variables
        private ConvertionState _convertionState;
        private bool _isSelected;
        private string _logfile;
        #endregion

        #region Properties

        public bool CanConvert
        {
            get
            {
                // Conversion is allowed when the current user's role flags include the
                // administrator role or the import/export role. A user holding both also passes.
                return Server.CurrentUser.DatabaseRoles.HasFlag(DatabaseRole.AdministratorRole) || Server.CurrentUser.DatabaseRoles.HasFlag(DatabaseRole.ImportExportRole);
            }
        }

        public ConvertionState ConvertionState
        {
            get { return _convertionState; }
            set
            {
                Set(ref _convertionState, value);
                // Info and IsConverting derive from the state, so bindings to them must be told
                // that the state changed.
                OnPropertyChanged(nameof(Info));
                OnPropertyChanged(nameof(IsConverting));
            }
        }

        public Exception Exception { get; set; }

        public bool IsConverting => _convertionState == ConvertionState.Converting;

        public string Info
        {
            get
            {
                // Missing rights take precedence over state, so a user without either role sees
                // the no-rights text even after an error.
                if (!CanConvert)
                {
                    return SF.DbServerManager_ConvertC5Db_NoRightsInfo;
                }

                switch (_convertionState)
                {
                    case ConvertionState.Default:
                        return SF.DbServerManager_ConvertC5Db_ReadyInfo;
                    case ConvertionState.Converting:
                        return SF.DbServerManager_ConvertC5Db_ConvertingInfo;
                    case ConvertionState.Converted:
                        return SF.DbServerManager_ConvertC5Db_ConvertedInfo;
                    case ConvertionState.Error:
                        return SF.DbServerManager_ConvertC5Db_FailedInfo;
                    default:
                        // Reached only for a state value outside the four handled ones, such as an
                        // undefined enum number.
                        throw new InvalidOperationException();
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(ref _isSelected, value); }
        }
        public string LogFile
        {
            get { return _logfile; }
            set
            {
                Set(ref _logfile, value);
            }
        }
        public Server Server { get; set; }

        public ServerEntry ServerEntry { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Built from ServerEntry rather than Server. For example, a database "Lit" on server
            // "Srv" gives "Lit on server: Srv".
            return ServerEntry.DatabaseName + " on server: " + ServerEntry.Name;
        }

        #endregion
    }
}
