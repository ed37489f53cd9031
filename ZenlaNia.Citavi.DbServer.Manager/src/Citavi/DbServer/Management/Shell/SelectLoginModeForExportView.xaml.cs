using System.Windows;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Before a connection file of a project or database is saved, asks how its users sign in:
    /// Windows authentication (optionally in a domain) or, on a server in mixed mode, an SQL login.
    /// </summary>
    public partial class SelectLoginModeForExportView : Window
    {
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(nameof(Description), typeof(string), typeof(SelectLoginModeForExportView), new PropertyMetadata(null));

        public SelectLoginModeForExportView(LoginMode serverLoginMode, bool isProject)
        {
            InitializeComponent();
            Title = App.Title;
            IsProject = isProject;
            // An SQL login can only be chosen when the server accepts SQL logins.
            basicOption.IsEnabled = serverLoginMode == LoginMode.Mixed;
            root.DataContext = this;
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        /// <summary>
        /// The domain of the placeholder Windows user; empty for none.
        /// </summary>
        public string ImpersonateDomain { get; private set; }

        /// <summary>
        /// True when a project's connection is saved, false for the database's.
        /// </summary>
        public bool IsProject { get; }

        public LoginMode LoginMode { get; private set; } = LoginMode.Integrate;

        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = integratedOption.IsChecked == true || basicOption.IsChecked == true;
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LoginMode = basicOption.IsChecked == true ? LoginMode.Basic : LoginMode.Integrate;
            ImpersonateDomain = LoginMode == LoginMode.Integrate ? domainEditor.Text.Trim() : null;
            DialogResult = true;
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = false;
    }
}
