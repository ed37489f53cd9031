using Microsoft.Data.SqlClient;
using System.Windows;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Asks how to sign in to a server whose connection carries no credentials: with Windows
    /// authentication or an SQL login and its password. Confirming gives the server these credentials.
    /// </summary>
    public partial class CredentialsView : Window
    {
        public CredentialsView(Server server)
        {
            InitializeComponent();
            Title = App.Title;
            Server = server;
            var builder = new SqlConnectionStringBuilder(server.ConnectionString);
            userNameEditor.Text = builder.UserID;
            root.DataContext = this;
        }

        public Server Server { get; }

        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = integratedOption.IsChecked == true || (sqlOption.IsChecked == true && !string.IsNullOrWhiteSpace(userNameEditor.Text) && passwordEditor.SecurePassword.Length > 0);
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (integratedOption.IsChecked == true)
                Server.SetIntegratedSecurity();
            else
                Server.SetCredentials(userNameEditor.Text.Trim(), passwordEditor.Password);
            DialogResult = true;
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = false;
    }
}
