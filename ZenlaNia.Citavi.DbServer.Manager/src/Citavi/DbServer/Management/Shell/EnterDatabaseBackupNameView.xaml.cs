/*
 * Shows a proposed database name for a restore and lets the user edit it. Confirm checks the
 * trimmed text with SqlNameParser; only a name without invalid characters is written back trimmed,
 * and the dialog then closes with true. No server lookup is made here.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Asks for the name of the database a backup is restored into, starting from a proposal.
    /// </summary>
    public partial class EnterDatabaseBackupNameView : Window
    {
        /// <summary>
        /// Bound through root.DataContext so typing updates it; the default is an empty string.
        /// </summary>
        public static readonly DependencyProperty InputValueProperty = DependencyProperty.Register(nameof(InputValue), typeof(string), typeof(EnterDatabaseBackupNameView), new PropertyMetadata(string.Empty));

        public EnterDatabaseBackupNameView(string databaseName)
        {
            InitializeComponent();
            Title = App.Title;
            InputValue = databaseName;
            root.DataContext = this;
            Loaded += (sender, e) => inputEditor.Focus();
        }

        /// <summary>
        /// The entered name, without surrounding white space once confirmed.
        /// </summary>
        public string InputValue
        {
            get => (string)GetValue(InputValueProperty);
            set => SetValue(InputValueProperty, value);
        }

        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !string.IsNullOrWhiteSpace(InputValue);
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The check uses the trimmed text but leaves InputValue as typed, so a refused name
            // stays unchanged for correction.
            var invalidCharacters = SqlNameParser.GetInvalidCharacters(InputValue.Trim());
            if (invalidCharacters.Any())
            {
                MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_DatabaseInvalidCharacters + "\n" + string.Join(" ", invalidCharacters), App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // The trimmed value is stored before closing; this is what the caller reads.
            InputValue = InputValue.Trim();
            DialogResult = true;
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = false;
    }
}
