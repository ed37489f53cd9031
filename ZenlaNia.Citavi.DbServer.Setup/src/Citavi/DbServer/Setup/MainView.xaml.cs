/*
 * Code-behind for the setup wizard window: it creates a MainViewModel, makes it the DataContext,
 * and turns the view model's close, localize and notify requests into Close, a culture switch and
 * message boxes. Loaded calls Initialize, which builds the pages, and Closed disposes the view
 * model. Closing is refused while the current page reports a running process. On any page but the
 * summary it asks for confirmation, then tells the current page to finish its work.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DbServer.Setup
{
  /// <summary>
  /// Interaction logic for MainView.xaml
  /// </summary>
  public partial class MainView : Window
  {
    MainViewModel _viewModel;

    public MainView()
    {
      InitializeComponent();

      // Create view model
      _viewModel = new MainViewModel();
      _viewModel.RequestClose += _viewModel_RequestClose;
      _viewModel.RequestLocalize += _viewModel_RequestLocalize;
      _viewModel.RequestNotify += _viewModel_RequestNotify;

      // Register events
      Closing += MainView_Closing;
      Closed += MainView_Closed;
      Loaded += MainView_Loaded;

      DataContext = _viewModel;
    }

    void MainView_Closed(object sender, EventArgs e)
    {
      _viewModel.Dispose();
    }

    void MainView_Closing(object sender, CancelEventArgs e)
    {
      // Check if any setup process is still running
      if (_viewModel.CurrentPage.IsAnySetupProcessRunning)
      {
        // Setup process is running, ask if user really want to cancel setup operations
        MessageBox.Show(this, DbServerManager.DbServerManager_Setup_ProcessIsRunning, App.Title, MessageBoxButton.OK, MessageBoxImage.Question);
        // The close is refused whatever button was pressed, so the window stays open until
        // IsAnySetupProcessRunning turns false.
        e.Cancel = true;
        return;
      }

      // Check if setup process are properly finished so far
      if (_viewModel.ShowRequestClosingFeedback)
      {
        // Only a Yes answer lets the close go ahead; No leaves Cancel set.
        e.Cancel = !(MessageBox.Show(this, DbServerManager.DbServerManager_Setup_CancelSetup, App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes);
      }

      // Runs even when the user answered No and Cancel is set, so the page is told to finish in
      // both cases.
      _viewModel.FinishProcessBeforeClosing();
    }

    void MainView_Loaded(object sender, RoutedEventArgs e)
    {
      _viewModel.Initialize();
    }

    void _viewModel_RequestClose(object sender, EventArgs e)
    {
      Close();
    }

    void _viewModel_RequestLocalize(object sender, EventArgs e)
    {
      // MainViewModel raises this event with the culture as the sender. Exceptions from either
      // assignment are swallowed, so a failed switch leaves the previous culture in place.
      var culture = sender as CultureInfo;
      try
      {
        WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture = culture;
        Thread.CurrentThread.CurrentUICulture = culture;
      }
      catch (Exception)
      {
      }
    }

    void _viewModel_RequestNotify(object sender, NotifyEventArgs args)
    {
      var image = MessageBoxImage.None;
      // NotifyType.None keeps MessageBoxImage.None, so that box shows no icon.
      switch (args.Type)
      {
        case NotifyType.Error:
          image = MessageBoxImage.Hand;
          break;
        case NotifyType.Information:
          image = MessageBoxImage.Asterisk;
          break;
      }

      MessageBox.Show(this, args.Message, App.Title, MessageBoxButton.OK, image);
    }
  }
}
