/*
 * Holds the server choices of the wizard page and builds from them the data source text of a
 * connection string. Each setter also raises a change of IsValid, so bound controls re-evaluate
 * it.
 */
using System;
using System.Text;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// The server page of the connection wizard: where the SQL Server runs, its instance and port.
    /// ToString gives the data source of the connection string, e.g. "srv\inst,1433".
    /// </summary>
    public class WizardServer : EntityBase
    {
        #region Fields

        private string _instanceName;
        private string _networkServerName;
        private string _networkServerPort;
        private WizardServerLocation _serverLocation = WizardServerLocation.Local;

        #endregion

        #region Properties

        public string InstanceName
        {
            get => _instanceName;
            set { if (Set(ref _instanceName, value)) OnPropertyChanged(nameof(IsValid)); }
        }

        public bool IsValid
        {
            get
            {
                // A port, when given, must parse as an int. An empty port is allowed and is then
                // left out of the data source.
                if (!string.IsNullOrEmpty(NetworkServerPort) && !int.TryParse(NetworkServerPort, out _))
                    return false;
                // A local server needs no name. A network server needs a name that is not only
                // whitespace.
                return ServerLocation == WizardServerLocation.Local || !string.IsNullOrWhiteSpace(NetworkServerName);
            }
        }

        /// <summary>
        /// The name a data source uses for the SQL Server on this computer.
        /// </summary>
        public string LocalServerName => "localhost";

        public string NetworkServerName
        {
            get => _networkServerName;
            set { if (Set(ref _networkServerName, value)) OnPropertyChanged(nameof(IsValid)); }
        }

        public string NetworkServerPort
        {
            get => _networkServerPort;
            set { if (Set(ref _networkServerPort, value)) OnPropertyChanged(nameof(IsValid)); }
        }

        public WizardServerLocation ServerLocation
        {
            get => _serverLocation;
            set { if (Set(ref _serverLocation, value)) OnPropertyChanged(nameof(IsValid)); }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // For a network server whose name is null, the builder starts empty; IsValid reports
            // that case as invalid.
            var dataSource = new StringBuilder(ServerLocation == WizardServerLocation.Local ? LocalServerName : NetworkServerName?.Trim());
            if (!string.IsNullOrWhiteSpace(InstanceName))
                dataSource.Append('\\').Append(InstanceName.Trim());
            // The port is appended for a local server too: Local, instance "SQLEXPRESS" and port "
            // 1433 " give "localhost\SQLEXPRESS,1433".
            if (!string.IsNullOrWhiteSpace(NetworkServerPort))
                dataSource.Append(',').Append(NetworkServerPort.Trim());
            return dataSource.ToString();
        }

        #endregion
    }
}
