using System.Windows;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Lets the user switch the server's login mode between Windows authentication only and mixed
    /// mode; OK is possible when the choice differs from the present mode.
    /// </summary>
    public partial class LoginModeView : Window
    {
        private readonly LoginMode _currentLoginMode;

        public LoginModeView(LoginMode loginMode)
        {
            InitializeComponent();
            Title = App.Title;
            _currentLoginMode = loginMode;
            LoginMode = loginMode;
            integratedOption.IsChecked = loginMode == LoginMode.Integrated;
            mixedOption.IsChecked = loginMode == LoginMode.Mixed;
        }

        public LoginMode LoginMode { get; private set; }

        private LoginMode SelectedLoginMode => mixedOption.IsChecked == true ? LoginMode.Mixed : LoginMode.Integrated;

        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (integratedOption.IsChecked == true || mixedOption.IsChecked == true) && SelectedLoginMode != _currentLoginMode;
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LoginMode = SelectedLoginMode;
            DialogResult = true;
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = false;
    }
}
