/*
 * Page model for the final summary step. StartProcess checks whether the DBServer Manager
 * executable sits in the application's base directory and shows its checkbox only then. On
 * closing, if the user enabled the start, that executable is launched with a quoted
 * integrated-security connection string to the local instance. A command lets the user save the
 * collected log entries as an HTML file, and it is enabled only while the installation or firewall
 * step has not succeeded.
 */
using Microsoft.Data.SqlClient;
using Microsoft.Win32;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    public class SetupSummaryViewModel : PageViewModelBase
    {


        #region Constructor

        public SetupSummaryViewModel(SetupParameters parameters) : base(parameters)
        { }

        #endregion

        #region Properties

        private bool _isDbServerManagerCheckBoxVisible;
        public bool IsDbServerManagerCheckBoxVisible
        {
            get => _isDbServerManagerCheckBoxVisible;
            set => SetAndNotify(ref _isDbServerManagerCheckBoxVisible, value);
        }

        #endregion

        #region Private methods

        private string FindDbServerManagerConnectionString()
        {
            try
            {
                var builder = new SqlConnectionStringBuilder();
                builder.IntegratedSecurity = true;
                // Targets the named instance on this machine, e.g. PC1\SQLEXPRESS, with Windows
                // authentication; any exception yields null.
                builder.DataSource = $"{Environment.MachineName}\\{Parameters.InstanceName}";

                // The quotes keep the whole connection string, which contains spaces and
                // semicolons, as one command-line argument.
                return $"\"{builder.ConnectionString}\"";
            }
            catch (Exception)
            {
                return null;
            }
        }

        private string FindDbServerManagerPath()
        {
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Citavi DBServer Manager.exe");
            if (!File.Exists(filePath))
                return null;

            return filePath;
        }

        #endregion

        #region Overrides

        public override void FinishProcessBeforeClosing()
        {
            if (Parameters.IsDbServerManagerStartEnabled)
            {
                string dbServerManagerPath = FindDbServerManagerPath();
                string connectionString = FindDbServerManagerConnectionString();

                if (!string.IsNullOrEmpty(dbServerManagerPath))
                {
                    // Without a connection string the manager still starts, just with no argument.
                    if (connectionString != null)
                        Process.Start(dbServerManagerPath, connectionString);
                    else
                        Process.Start(dbServerManagerPath);
                }
            }
        }

        internal override void StartProcess()
        {
            string dbServerManagerPath = FindDbServerManagerPath();

            // This is evaluated when the page starts, so the checkbox reflects whether the file
            // exists at that moment.
            IsDbServerManagerCheckBoxVisible = dbServerManagerPath != null;
        }

        #endregion

        #region Commands
        private ICommand _saveLogAsFileCommand;
        public ICommand SaveLogAsFileCommand
        {
            get
            {
                if (_saveLogAsFileCommand == null)
                    _saveLogAsFileCommand = new RelayCommand(SaveLogAsFile_Execute, SaveLogAsFile_CanExecute);

                return _saveLogAsFileCommand;
            }
        }
        public bool SaveLogAsFile_CanExecute(object parameter)
        {
            return !Parameters.IsSetupInstallationSuccesed || !Parameters.IsFirewallConfigServiceSuccessed;
        }

        public void SaveLogAsFile_Execute(object parameter)
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog()
                {
                    Filter = "Hyper Text Markup Language|*.html",
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
                };
                // ShowDialog returns a nullable bool, and cancel or null means nothing is saved.
                if (dialog.ShowDialog() ?? false)
                {
                    CitaviEngine.Initialize();
                    BatchLogger logger = new BatchLogger();
                    foreach (var item in Parameters.Log)
                    {
                        // Each entry keeps its text and is flagged as an error only when its type
                        // is Error.
                        logger.Log(item.Text, item.Type == ReceivedData.DataType.Error);
                    }

                    // Saving includes the error entries; success and any exception are both
                    // reported to the view through notifications, the latter with the full
                    // exception text.
                    logger.Save(dialog.FileName, new BatchLogSaveOptions() { IncludeErrors = true });

                    OnRequestNotify(NotifyEventArgs.Information(ZenlaNia.Resources.DbServerManager.DbServerManager_Setup_LogSavingSuccsess));
                }
            }
            catch (Exception ex)
            {
                OnRequestNotify(NotifyEventArgs.Error(ex.ToString()));
            }
        }

        #endregion

    }
}
