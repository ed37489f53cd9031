/*
 * Converts the selected server databases one at a time from a single dialog. The constructor wraps
 * each server entry pair in an ImportDatabase row and binds the window to itself. Convert first
 * shows ConvertionBackupWarningView. If the user goes on, each selected row is connected,
 * converted with ConvertC5DatabaseToC6Database, marked Converted or Error, and has a log file
 * saved. The CanExecute handlers and Window_Closing all read the rows' IsConverting flags and the
 * _isFinished field. So Convert and Cancel are blocked while a row converts, Confirm waits for
 * _isFinished, and closing is refused mid-conversion.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Interaktionslogik für ConvertGarvetro5DatabasesView.xaml
    /// </summary>
    public partial class ConvertGarvetro5DatabasesView : Window
    {
        #region Instance Variables

        /// <summary>
        /// Set in the finally block of a conversion attempt and never reset. From then on Convert
        /// and Cancel stay disabled and Confirm is enabled.
        /// </summary>
        private bool _isFinished;

        #endregion Instance Variables

        #region Constructors

        public ConvertGarvetro5DatabasesView(IEnumerable<KeyValuePair<ServerEntry, Server>> serverEntries)
        {
            InitializeComponent();
            // Each pair becomes one row. The Server value supplies the connection string and
            // database name used for conversion, while the ServerEntry key supplies the names used
            // by ToString. ToList materialises the rows once, so selection and state changes stay
            // on the same instances the bindings read.
            Servers = serverEntries.Select(i => new ImportDatabase
            {
                Server = i.Value,
                ServerEntry = i.Key
            }).ToList();

            Title = App.Title;
            // Bindings without an explicit source resolve against this window's own properties,
            // such as Servers.
            DataContext = this;
        }

        #endregion Constructors

        #region Properties

        public bool IgnoreGarvetro5Settings { get; set; }

        public IEnumerable<ImportDatabase> Servers { get; private set; }

        #endregion Properties

        #region Events

        #region Application

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void Cancel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // With Servers null, the null-conditional yields null, which is not equal to false, so
            // Cancel is disabled in that case too.
            e.CanExecute = (Servers?.Any(i => i.IsConverting) == false) && !_isFinished;
        }

        /// <summary>
        /// Databases are converted in sequence, each awaited before the next starts. Every
        /// exception is caught per row, so one failure does not stop the remaining rows.
        /// </summary>
        private async void Convert_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var backupWarning = new ConvertionBackupWarningView()
            {
                Owner = this
            };
            var result = backupWarning.ShowDialog();
            // ShowDialog returns bool?, and only an explicit false stops the conversion here.
            if (result == false)
            {
                return;
            }

            // This query is deferred, so IsSelected is read as the loop enumerates.
            var servers = Servers.Where(i => i.IsSelected);
            foreach (var database in servers)
            {
                try
                {
                    // This makes IsConverting true, which the CanExecute handlers and
                    // Window_Closing check.
                    database.ConvertionState = ConvertionState.Converting;
                    var server = await Server.CreateAsync(database.Server.ConnectionString, CancellationToken.None);
                    await server.ConvertC5DatabaseToC6Database(database.Server.ConnectionString, database.Server.Database.Name, CancellationToken.None);
                    database.ConvertionState = ConvertionState.Converted;
                }
                catch (Exception exception)
                {
                    database.ConvertionState = ConvertionState.Error;
                    // The exception is kept on the row instead of being shown, and the row's Info
                    // then reports the failed text.
                    database.Exception = exception;
                }
                finally
                {
                    // Empties the static caches on SqlServerExtensions after every database,
                    // whether it succeeded or failed.
                    SqlServerExtensions._databases.Clear();
                    SqlServerExtensions._databaseSchemas.Clear();
                    _isFinished = true;
                    // The null-conditional chain lets a log name be built even when Server or its
                    // Database is null.
                    database.LogFile = SqlServerExtensions.CreateC5ToC6LogFileName(database.Server?.Database?.Name);
                    SqlServerExtensions.BatchLogger.Save(database.LogFile);
                    // Makes WPF re-query every CanExecute handler now that IsConverting and
                    // _isFinished have changed, instead of waiting for the next input event.
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        private void Convert_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Convert needs at least one selected row, no row converting and no finished run.
            e.CanExecute = (Servers?.Any(i => i.IsSelected) == true) && (Servers?.Any(i => i.IsConverting) != true) && !_isFinished;
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _isFinished;
        }

        private void RequestNavigate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var hyperlink = e.OriginalSource as Hyperlink;
            Process.Start(new ProcessStartInfo(hyperlink.NavigateUri.AbsoluteUri));
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is cancelled while any row is converting, after informing the user.
            if (Servers?.Any(i => i.IsConverting) == true)
            {
                MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_CancelDialogAfterProcess, ZenlaNia.Citavi.DbServer.Management.Shell.App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                e.Cancel = true;
            }
        }

        #endregion Application

        #endregion Events
    }
}
