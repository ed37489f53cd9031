/*
 * Manages full-text search for a server. The constructor copies the manager's two install flags,
 * and their combination, into dependency properties bound under root. On Loaded it fetches
 * per-project extraction counts if the extension is installed. Install and Uninstall call the
 * server, then update those flags and either reload or clear the counts. Their exceptions are
 * shown in a message box instead of propagating. FetchProjectFullTextExtractionsAsync runs one
 * query per project schema over a single connection. It publishes the rows and IsNoneLabelVisible
 * only after that connection has been released.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using ZenlaNia.Citavi.DbServer.Management.Shell.Properties;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Interaktionslogik für FullTextSearchConfigurationView.xaml
    /// </summary>
    public partial class FullTextSearchConfigurationView : Window
    {
        #region Dependency Properties

        /// <summary>
        /// The identifiers are private and registered under their own names. This class writes them
        /// with SetValue and reads them with GetValue.
        /// </summary>
        private static readonly DependencyProperty IsGarvetroFullTextInstalled = DependencyProperty.Register("IsGarvetroFullTextInstalled", typeof(bool), typeof(FullTextSearchConfigurationView));
        private static readonly DependencyProperty IsNoneLabelVisible = DependencyProperty.Register("IsNoneLabelVisible", typeof(bool), typeof(FullTextSearchConfigurationView));
        private static readonly DependencyProperty IsSqlServerFullTextInstalled = DependencyProperty.Register("IsSqlServerFullTextInstalled", typeof(bool), typeof(FullTextSearchConfigurationView));
        /// <summary>
        /// Separate property so bindings can use the combined condition directly. The constructor
        /// computes it from both flags, Install sets it false and Uninstall sets it true.
        /// </summary>
        private static readonly DependencyProperty IsSqlServerFullTextInstalledAndGarvetroFullTextNotInstalled = DependencyProperty.Register("IsSqlServerFullTextInstalledAndGarvetroFullTextNotInstalled", typeof(bool), typeof(FullTextSearchConfigurationView));
        /// <summary>
        /// Null until the first fetch completes, and set back to null after an uninstall.
        /// </summary>
        private static readonly DependencyProperty ProjectFullTextExtractionsProperty = DependencyProperty.Register("ProjectFullTextExtractions", typeof(ObservableCollection<ProjectFullTextExtraction>), typeof(FullTextSearchConfigurationView), new PropertyMetadata(null));

        #endregion Dependency Properties

        #region Constructors

        public FullTextSearchConfigurationView(FullTextSearchManager fullTextSearchManager)
        {
            InitializeComponent();
            // Only the element named root receives this window as its DataContext.
            root.DataContext = this;
            Title = App.Title;
            FullTextSearchManager = fullTextSearchManager;
            this.SetValue(IsGarvetroFullTextInstalled, fullTextSearchManager.IsGarvetroFullTextInstalled);
            this.SetValue(IsSqlServerFullTextInstalled, fullTextSearchManager.IsSqlServerFullTextInstalled);
            // Derived here once from the manager's two flags.
            this.SetValue(IsSqlServerFullTextInstalledAndGarvetroFullTextNotInstalled, fullTextSearchManager.IsSqlServerFullTextInstalled && !fullTextSearchManager.IsGarvetroFullTextInstalled);
            // The fetch starts on Loaded, so the query runs once the window is shown. Exceptions
            // are caught inside the handler because none can reach a caller of an async void
            // lambda.
            Loaded += async (o, e) =>
            {
                try
                {
                    if (fullTextSearchManager.IsGarvetroFullTextInstalled)
                    {
                        await FetchProjectFullTextExtractionsAsync(CancellationToken.None);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            };
        }

        #endregion Constructors

        #region Properties

        private FullTextSearchManager FullTextSearchManager { get; set; }

        private ObservableCollection<ProjectFullTextExtraction> ProjectFullTextExtractions
        {
            get { return (ObservableCollection<ProjectFullTextExtraction>)GetValue(ProjectFullTextExtractionsProperty); }
            set { SetValue(ProjectFullTextExtractionsProperty, value); }
        }

        #endregion Properties

        #region Methods

        private async Task FetchProjectFullTextExtractionsAsync(CancellationToken cancellationToken)
        {
            var projectFullTextExtractions = new List<ProjectFullTextExtraction>();
            // A single connection serves all schemas. It is handed back through Server.Disconnect
            // in the finally block even when a query throws.
            var connection = FullTextSearchManager.Server.Database.Connect();
            try
            {
                // The same command object is reused, and only its CommandText changes per schema.
                using (var cmd = connection.CreateCommand())
                {
                    foreach (var schema in FullTextSearchManager.Server.Database.Schemas)
                    {
                        // Only schemas of type Project are queried, and other schemas add no row.
                        if (schema.Properties.Type == SchemaType.Project)
                        {
                            var item = new ProjectFullTextExtraction() { ProjectName = schema.Name };
                            // The query text is generated per schema name by the
                            // FetchProjectFullTextExtractions template.
                            cmd.CommandText = new FetchProjectFullTextExtractions(schema.Name).TransformText();
                            using (var reader = await cmd.ExecuteReaderAsync())
                            {
                                // The first row is read, and its four counts are looked up by
                                // column name, so column order in the generated query does not
                                // matter.
                                await reader.ReadAsync();
                                item.ErrorCount = reader.GetInt32(reader.GetOrdinal("Error"));
                                item.NoneCount = reader.GetInt32(reader.GetOrdinal("None"));
                                item.NotExtractableCount = reader.GetInt32(reader.GetOrdinal("NotExtractable"));
                                item.SuccessCount = reader.GetInt32(reader.GetOrdinal("Success"));
                            }
                            projectFullTextExtractions.Add(item);
                        }
                    }
                }
            }
            finally
            {
                FullTextSearchManager.Server.Disconnect(connection);
            }

            // The None label is shown when any project has a nonzero NoneCount. For example,
            // counts of 0 and 3 show it, and all zeros hide it.
            this.SetValue(IsNoneLabelVisible, projectFullTextExtractions.Where(item => item.NoneCount != 0).Any());
            // A new collection is assigned in one step, so bindings are notified once instead of
            // once per added row.
            ProjectFullTextExtractions = new ObservableCollection<ProjectFullTextExtraction>(projectFullTextExtractions);
        }

        #endregion Methods

        #region Events

        #region Application

        private void BrowseTo_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the full-text manual address stored in the application settings.
            Process.Start(ZenlaNia.Citavi.DbServer.Management.Shell.Properties.Settings.Default.ManualURLFullText);
        }

        private void Confirm_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog also closes it.
            DialogResult = true;
        }

        private async void Install_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            try
            {
                await FullTextSearchManager.Server.InstallGarvetroFullTextSearch(CancellationToken.None);
                // The flags change only after the server call succeeds. The counts are then
                // fetched so the list reflects the newly installed extension. A failure at any
                // step shows its message and skips the steps after it.
                this.SetValue(IsSqlServerFullTextInstalledAndGarvetroFullTextNotInstalled, false);
                this.SetValue(IsGarvetroFullTextInstalled, true);
                await FetchProjectFullTextExtractionsAsync(CancellationToken.None);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Install_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Depends only on SQL Server full text being present, as reported by the manager
            // passed to the constructor.
            e.CanExecute = FullTextSearchManager.IsSqlServerFullTextInstalled;
        }

        private async void Uninstall_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            try
            {
                await FullTextSearchManager.Server.UninstallGarvetroFullTextSearch(CancellationToken.None);
                // After a successful uninstall, the counts and the None label are cleared as well,
                // so no project data from before stays visible.
                this.SetValue(IsGarvetroFullTextInstalled, false);
                this.SetValue(IsSqlServerFullTextInstalledAndGarvetroFullTextNotInstalled, true);
                this.SetValue(IsNoneLabelVisible, false);
                ProjectFullTextExtractions = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Uninstall_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Reads the dependency property, so it follows Install and Uninstall rather than the
            // manager's initial flag.
            e.CanExecute = (bool)GetValue(IsGarvetroFullTextInstalled);
        }
        #endregion

        #endregion
    }
}
