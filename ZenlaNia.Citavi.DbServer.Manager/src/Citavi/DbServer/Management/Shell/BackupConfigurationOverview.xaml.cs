/*
 * Shows the databases of a BackupConfiguration in a list bound to its own collection and lets the
 * user remove one after a yes/no question. A removal changes the configuration object itself,
 * which is why the caller only needs to save it.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Lists the databases that have backup settings; an entry can be removed. The caller saves the
    /// configuration when the window closes.
    /// </summary>
    public partial class BackupConfigurationOverview : Window
    {
        private readonly BackupConfiguration _backupConfiguration;

        public BackupConfigurationOverview(BackupConfiguration backupConfiguration)
        {
            InitializeComponent();
            Title = App.Title;
            _backupConfiguration = backupConfiguration;
            // This is a separate collection for the list, so each removal has to take the entry
            // out of both this one and the configuration.
            Databases = new ObservableCollection<DatabaseBackupInfo>(backupConfiguration.Databases);
            root.DataContext = this;
        }

        public ObservableCollection<DatabaseBackupInfo> Databases { get; }

        private void Remove_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The Remove command is enabled only while a database entry is selected.
            e.CanExecute = databaseList.SelectedItem is DatabaseBackupInfo;
        }

        private void Remove_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (databaseList.SelectedItem is not DatabaseBackupInfo database)
                return;
            if (MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_BackupConfig_RemoveFoundedConfig, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;
            _backupConfiguration.Databases.Remove(database);
            Databases.Remove(database);
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e) => Close();
    }
}
