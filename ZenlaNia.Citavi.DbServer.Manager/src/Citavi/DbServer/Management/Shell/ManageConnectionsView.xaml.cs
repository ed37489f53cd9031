/*
 * Modal dialog for editing the server connections bound to its Servers property. Add runs
 * WizardConnectionView, turns the resulting SQL connection string into a Server, makes sure its
 * database exists, refreshes it and appends it. Remove drops the selected server after
 * confirmation and can also drop its matching entry from the shared BackupConfiguration. While
 * IsUpdating is true, all four commands are disabled and closing the window is refused. Confirm
 * and Cancel only set DialogResult.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DbServer.Management;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DbServer.Management.Shell;

public partial class ManageConnectionsView : Window
{
    #region Dependency properties

    public static readonly DependencyProperty IsUpdatingProperty = DependencyProperty.Register(nameof(IsUpdating), typeof(bool), typeof(ManageConnectionsView), new PropertyMetadata(false));
    public static readonly DependencyProperty CurrentServerProperty = DependencyProperty.Register(nameof(CurrentServer), typeof(Server), typeof(ManageConnectionsView), new PropertyMetadata(null));
    public static readonly DependencyProperty ServersProperty = DependencyProperty.Register(nameof(Servers), typeof(ServerCollection), typeof(ManageConnectionsView), new PropertyMetadata(null));

    #endregion
    

    /// <summary>
    /// Shared with the caller; Remove may delete entries from its Databases list.
    /// </summary>
    private BackupConfiguration _backupConfiguration;
    public ManageConnectionsView(ServerCollection servers, BackupConfiguration backupConfiguration)
    {
        InitializeComponent();
        Title = App.Title;
        root.DataContext = this;
        // Servers are ordered by Name with the culture-sensitive string.Compare before being
        // bound.
        servers.Sort((a, b) => { return string.Compare(a.Name, b.Name); });
        Servers = servers;
        _backupConfiguration = backupConfiguration;
    }

    #region Public properties

    public bool IsUpdating
    {
        get => (bool)GetValue(IsUpdatingProperty);
        set => SetValue(IsUpdatingProperty, value);
    }

    public Server CurrentServer
    {
        get => (Server)GetValue(CurrentServerProperty);
        set => SetValue(CurrentServerProperty, value);
    }

    public ServerCollection Servers
    {
        get => (ServerCollection)GetValue(ServersProperty);
        set => SetValue(ServersProperty, value);
    }

    #endregion

    #region Commands

    #region Add: Add a new server connection

    private async void Add_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        try
        {
            var wizard = new WizardConnectionView
            {
                Owner = this
            };
            // ShowDialog blocks until the wizard closes, and nothing is added unless its process
            // reports success.
            wizard.ShowDialog();
            if (wizard.Process.IsSuccesfull)
            {
                // Set before the async work, so commands and window closing stay blocked until the
                // finally block clears it.
                IsUpdating = true;
                var sqlConnectionString = wizard.Process.Result;
                var connection = await SqlConnectionParser.ConvertToServerConnectionAsync(sqlConnectionString);

                // When the parser returns null, nothing is added and no error is shown.
                if (connection is not null)
                {
                    // The database is created if needed and the server refreshed before it is
                    // added, so a failure in either step leaves the list unchanged and ends in the
                    // message box below.
                    await connection.Database.CreateIfNotExistsAsync();
                    await connection.UpdateAsync(System.Threading.CancellationToken.None);
                    Servers.Add(connection);
                }
            }
        }
        catch (Exception exception)
        {
            Telemetry.TrackException(exception);
            MessageBox.Show(this, exception.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        finally
        {
            IsUpdating = false;
            // Changing IsUpdating does not by itself make WPF re-query command states, so this
            // forces the CanExecute handlers to run again with the cleared flag.
            CommandManager.InvalidateRequerySuggested();
        }
    }

    #endregion

    #region Cancel: Cancel the management dialog

    private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        DialogResult = false;
    }

    #endregion

    #region Confirm: Confirm the management dialog

    private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        DialogResult = true;
    }

    #endregion

    private void Remove_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Requires a selection because Remove_Executed reads CurrentServer's connection string.
        e.CanExecute = CurrentServer is not null && !IsUpdating;
    }
    private void Remove_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (MessageBox.Show(this, DbServerManager.DbServerManager_RemoveDataSource, App.Title, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
        {
            return;
        }

        // Backup entries are matched to the server by connection string, ignoring case, and only
        // the first match is used. The lookup runs before CurrentServer is cleared below.
        var backupConfig = _backupConfiguration.Databases.FirstOrDefault((DatabaseBackupInfo db) => db.ConnectionString.Equals(CurrentServer.ConnectionString, StringComparison.OrdinalIgnoreCase));
        Servers.Remove(CurrentServer);
        // The backup entry is removed only after a second confirmation; answering No keeps it in
        // the configuration.
        if (backupConfig != null && MessageBox.Show(this, DbServerManager.DbServerManager_BackupConfig_RemoveFoundedConfig, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question)  == MessageBoxResult.Yes)
        {
            _backupConfiguration.Databases.Remove(backupConfig);
        }

        CurrentServer = null;
        // Re-sorts by Name after the removal, using the same comparison as the constructor.
        Servers.Sort((a, b) => { return string.Compare(a.Name, b.Name); });
    }

    private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = !IsUpdating;
    }

    private void Cancel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = !IsUpdating;
    }

    private void Add_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = !IsUpdating;
    }

    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Closing is cancelled while an add is in progress, and an information message is shown
        // instead.
        if (IsUpdating)
        {
            MessageBox.Show(this, DbServerManager.DbServerManager_CancelDialogAfterProcess, App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            e.Cancel = true;
        }
    }

    #endregion
}
