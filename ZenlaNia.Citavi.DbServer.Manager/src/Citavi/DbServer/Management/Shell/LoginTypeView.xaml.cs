using System.Windows;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// On a server in mixed login mode, asks whether a Windows account or an SQL login is added.
    /// </summary>
    public partial class LoginTypeView : Window
    {
        public LoginTypeView()
        {
            InitializeComponent();
            Title = App.Title;
        }

        public LoginType LoginType { get; private set; } = LoginType.ActiveDirectory;

        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = activeDirectoryOption.IsChecked == true || sqlOption.IsChecked == true;
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LoginType = sqlOption.IsChecked == true ? LoginType.SQL : LoginType.ActiveDirectory;
            DialogResult = true;
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = false;
    }
}
