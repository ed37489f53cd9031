/*
 * Backs a login-picking window whose XAML binds to the window itself through root's DataContext.
 * The confirm command stays disabled until the rights manager allows user changes and at least one
 * login is selected. Confirming copies the selection into Results before the window closes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Lets the user choose the SQL logins of the server that get access to the database; Results
    /// holds the chosen logins once confirmed.
    /// </summary>
    public partial class SqlLoginView : Window
    {
        public SqlLoginView(Server server, RightsManager rightsManager)
        {
            InitializeComponent();
            Title = App.Title;
            Server = server;
            RightsManager = rightsManager;
            root.DataContext = this;
        }

        public ObservableCollection<string> Logins { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Empty rather than null, so a caller that reads it after Cancel gets no logins.
        /// </summary>
        public IEnumerable<string> Results { get; private set; } = Enumerable.Empty<string>();

        public RightsManager RightsManager { get; }

        public Server Server { get; }

        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = RightsManager.CanAddOrRemoveUsers && loginList.SelectedItems.Count > 0;
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // ToList copies the selection as it is now, so Results no longer follows the list box
            // once the window closes.
            Results = loginList.SelectedItems.Cast<string>().ToList();
            DialogResult = true;
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = false;
    }
}
