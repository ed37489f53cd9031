/*
 * Dialog in which the user picks one server from Servers, which the caller sets before showing it.
 * The choice is read back from SelectedServer. Confirm becomes available only once a server is
 * selected, and it closes the dialog with DialogResult true.
 */
using System.Windows;
using System.Windows.Input;


namespace ZenlaNia.Citavi.DbServer.Management.Shell;

public partial class SelectDatabaseView
{
    #region Dependency properties

    public static readonly DependencyProperty ServersProperty = DependencyProperty.Register(nameof(Servers), typeof(ServerCollection), typeof(SelectDatabaseView), new PropertyMetadata(null));
    public static readonly DependencyProperty SelectedServerProperty = DependencyProperty.Register(nameof(SelectedServer), typeof(Server), typeof(SelectDatabaseView), new PropertyMetadata(null));

    #endregion

    public SelectDatabaseView()
    {
        InitializeComponent();
        root.DataContext = this;
        Title = App.Title;
    }

    #region Public properties

    public ServerCollection Servers
    {
        get => (ServerCollection)GetValue(ServersProperty);
        set => SetValue(ServersProperty, value);
    }

    public Server SelectedServer
    {
        get => (Server)GetValue(SelectedServerProperty);
        set => SetValue(SelectedServerProperty, value);
    }

    #endregion

    #region Commands

    #region Confirm: Confirm the management dialog

    private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        DialogResult = true;
    }

    private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // While nothing is selected, Confirm stays disabled, so the dialog cannot be confirmed
        // without a selection.
        e.CanExecute = SelectedServer is not null;
    }

    #endregion

    #endregion
}
