/*
 * Asks for a new database name, checks it locally and then against the server, and closes with
 * DialogResult true only when both checks pass. Confirm trims the text and rejects invalid
 * characters through SqlNameParser. It then disables the window while the server is asked whether
 * the name is taken; a server error is logged to telemetry, shown, and leaves the dialog open. The
 * caller reads Name once ShowDialog returns true.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Asks for a new name of the server's database. The name must be free of invalid characters and,
    /// unless only its case changes, must not name another database of the server.
    /// </summary>
    public partial class DatabaseView : Window
    {
        /// <summary>
        /// A dependency property so the editor, bound through root.DataContext, updates it as the
        /// user types; it starts as an empty string.
        /// </summary>
        public static readonly DependencyProperty DatabaseNameProperty = DependencyProperty.Register(nameof(DatabaseName), typeof(string), typeof(DatabaseView), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The name the dialog opened with, compared ignoring case so that a case-only rename skips
        /// the server check.
        /// </summary>
        private readonly string _oldName;
        private readonly Server _server;

        public DatabaseView(Server server, string name)
        {
            InitializeComponent();
            Title = App.Title;
            _server = server;
            _oldName = name;
            DatabaseName = name;
            root.DataContext = this;
            Loaded += (sender, e) => databaseNameEditor.Focus();
        }

        public string DatabaseName
        {
            get => (string)GetValue(DatabaseNameProperty);
            set => SetValue(DatabaseNameProperty, value);
        }

        /// <summary>
        /// The confirmed new name of the database.
        /// </summary>
        public new string Name { get; private set; }

        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The window is disabled while the server check runs, so including IsEnabled blocks a
            // second confirm during that await.
            e.CanExecute = IsEnabled && !string.IsNullOrWhiteSpace(DatabaseName);
        }

        private async void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var name = DatabaseName.Trim();
            var invalidCharacters = SqlNameParser.GetInvalidCharacters(name);
            if (invalidCharacters.Any())
            {
                MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_DatabaseInvalidCharacters + "\n" + string.Join(" ", invalidCharacters), App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            try
            {
                IsEnabled = false;
                // Example: old "Citavi", new "CITAVI" matches ignoring case, so the server is not
                // asked; "Citavi2" is queried, and a true result means the name is taken.
                if (!name.Equals(_oldName, StringComparison.OrdinalIgnoreCase) && await _server.IsDatabaseAvailableAsync(name, CancellationToken.None))
                {
                    MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_DatabaseIsInUse, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception);
                MessageBox.Show(this, exception.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            finally
            {
                // Runs also after the returns above, so the window never stays disabled.
                IsEnabled = true;
            }
            // Name is set only after every check has passed.
            Name = name;
            DialogResult = true;
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = false;
    }
}
