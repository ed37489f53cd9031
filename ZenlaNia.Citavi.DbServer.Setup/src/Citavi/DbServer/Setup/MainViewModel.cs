/*
 * Drives the setup wizard. It creates one SetupParameters, passes it to every page, builds the
 * ordered page list on Initialize and moves CurrentPage through it with the Previous and Next
 * commands. Pages raise notifications and next-page requests; notifications are forwarded to the
 * view, and next-page requests run the Next command. The welcome page's localize request is passed
 * on with its culture. Initialize must run before the commands are used, because CurrentPage stays
 * null until then. Dispose unhooks and disposes each page before releasing the parameters.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using ZenlaNia.Resources;
using WPFLocalizeExtension.Engine;

namespace ZenlaNia.Citavi.DbServer.Setup
{
  public class MainViewModel : ViewModelBase, IDisposable
  {
    /// <summary>
    /// Single instance handed to each page constructor in InitializeSetupPages.
    /// </summary>
    SetupParameters _parameters;
    SetupPageCollection _setupPageViewModels;
    bool _disposed;

    #region Events

    public event EventHandler RequestClose;
    public void OnRequestClose()
    {
      // Raise the event if any listner is attaches
      RequestClose?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler RequestLocalize;
    /// <summary>
    /// The culture travels as the event sender, not in the args, and MainView reads it back with an
    /// as-cast.
    /// </summary>
    public void OnRequestLocalize(CultureInfo culture)
    {
      // Raise the event if any listner is attaches
      RequestLocalize?.Invoke(culture, EventArgs.Empty);
    }

    public event NotifyEventHandler RequestNotify;
    public void OnRequestNotify(NotifyEventArgs args)
    {
      // Raise the event if any listner is attaches
      RequestNotify?.Invoke(this, args);
    }

    #endregion Events

    #region Constructors

    public MainViewModel() : base()
    {
      _parameters = new SetupParameters();
    }

    #endregion Constructors

    #region Properties

    PageViewModelBase _currentPage;
    public PageViewModelBase CurrentPage
    {
      get
      {
        return _currentPage;
      }
      set
      {
        SetAndNotify(ref _currentPage, value);
      }
    }

    /// <summary>
    /// Always returns App.Title, so a value written through the inherited setter is stored but
    /// never read back here.
    /// </summary>
    public override string DisplayName
    {
      get
      {
        return App.Title;
      }
    }

    /// <summary>
    /// True on every page except the summary, so closing from the summary needs no confirmation.
    /// </summary>
    public bool ShowRequestClosingFeedback
    {
      get
      {
        return CheckCurrentPageForClosingRequest();
      }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Compares the exact runtime type, so a subclass of SetupSummaryViewModel would still return
    /// true. CurrentPage must be set when this is called.
    /// </summary>
    bool CheckCurrentPageForClosingRequest()
    {
      // Set message box feedback if closing request is from these setup pages
      if (CurrentPage.GetType() == typeof(SetupSummaryViewModel))
      {
        return false;
      }


      return true;
    }

    #region Dispose
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The _disposed flag turns repeated calls into no-ops. With disposing false, only the flag is
    /// set.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (_disposed)
      {
        return;
      }

      if (disposing)
      {
        // Dispose setup page view models at first
        if (_setupPageViewModels != null)
        {
          // Handlers are removed before each page is disposed so that pages no longer call back
          // into this view model.
          foreach (var viewModel in _setupPageViewModels)
          {
            viewModel.RequestNotify -= SetupPage_RequestNotify;
            viewModel.RequestNextSetupPage -= SetupPage_RequestNextSetupPage;
            viewModel.Dispose();
          }

          _setupPageViewModels = null;
        }

        // Dispose other element
        if (CurrentPage != null)
        {
          // CurrentPage is one of the pages already disposed above, so the base Dispose returns
          // early. Setting it to null then raises PropertyChanged.
          CurrentPage.Dispose();
          CurrentPage = null;
        }

        // The pattern match disposes the parameters only if their type implements IDisposable.
        if (_parameters is IDisposable parameters)
        {
          parameters.Dispose();
        }

        _parameters = null;
      }

      _disposed = true;
    }
    #endregion Dispose

    internal void FinishProcessBeforeClosing()
    {
      if (CurrentPage != null)
      {
        CurrentPage.FinishProcessBeforeClosing();
      }
    }

    internal void Initialize()
    {
      InitializeSetupPages();
    }

    void InitializeSetupPages()
    {
      var welcomeViewModel = new WelcomeViewModel(_parameters);
      // Only the welcome page is wired for localization; the lambda forwards the culture it sends
      // as the sender.
      welcomeViewModel.RequestLocalize += (sender, e) => { OnRequestLocalize(sender as CultureInfo); };

      // The order here is the wizard order: welcome, SQL parameters, licence, setup parameters,
      // setup process, summary.
      _setupPageViewModels = new SetupPageCollection
      {
        welcomeViewModel,
        new SqlSetupParametersViewModel(_parameters),
        new LicenceViewModel(_parameters),
        new SetupParametersViewModel(_parameters),
        new SetupProcessViewModel(_parameters),
        new SetupSummaryViewModel(_parameters),
      };

      // Each page is initialized before its handlers are attached, so events raised inside
      // Initialize reach no one.
      foreach (PageViewModelBase viewModel in _setupPageViewModels)
      {
        viewModel.Initialize();
        viewModel.RequestNotify += SetupPage_RequestNotify;
        viewModel.RequestNextSetupPage += SetupPage_RequestNextSetupPage;
      }

      // The first page becomes current without IsCurrentPage being set or StartProcess being
      // called, unlike pages reached through Next.
      CurrentPage = _setupPageViewModels.First();
    }

    #endregion Methods

    #region Commands

    #region Previous Command

    ICommand _previousCommand;
    public ICommand PreviousCommand
    {
      get
      {
        // Created lazily once and then reused, so bindings always get the same command instance.
        if (_previousCommand == null)
        {
          _previousCommand = new RelayCommand(PreviousCommand_Execute, PreviousCommand_CanExecute);
        }

        return _previousCommand;
      }
    }

    bool PreviousCommand_CanExecute(object sender)
    {
      return (CurrentPage != null && CurrentPage.IsPreviousPageEnabled);
    }

    void PreviousCommand_Execute(object sender)
    {
      if (CurrentPage != null)
      {
        CurrentPage.IsCurrentPage = false;
      }
      CurrentPage = CurrentPage.PreviousPage();
      CurrentPage.IsCurrentPage = true;
    }

    #endregion Previous Command

    #region Next Command

    ICommand _nextCommand;
    public ICommand NextCommand
    {
      get
      {
        if (_nextCommand == null)
        {
          _nextCommand = new RelayCommand(NextCommand_Execute, NextCommand_CanExecute);
        }

        return _nextCommand;
      }
    }

    bool NextCommand_CanExecute(object sender)
    {
      // For example, a page with a following page, IsCompleted true and no running process enables
      // Next. The last page fails the index check in IsNextPageEnabled.
      return (CurrentPage != null && CurrentPage.IsNextPageEnabled && CurrentPage.IsCompleted && !CurrentPage.IsAnySetupProcessRunning);
    }

    void NextCommand_Execute(object sender)
    {
      // Verification
      try
      {
        // Verify vetoes the step by throwing. Its message is shown as an error and the current
        // page stays unchanged.
        CurrentPage.Verify();
      }
      catch (Exception ex)
      {
        OnRequestNotify(NotifyEventArgs.Error(ex.Message));
        return;
      }

      if (CurrentPage != null)
      {
        CurrentPage.IsCurrentPage = false;
      }
      // The old page is marked non-current before the switch, and the new page gets IsCurrentPage
      // before StartProcess. Its OnIsCurrentPageChanged hook therefore runs before its process
      // starts.
      CurrentPage = CurrentPage.NextPage();
      if (CurrentPage != null)
      {
        CurrentPage.IsCurrentPage = true;
        CurrentPage.StartProcess();
      }
    }

    #endregion Next Command

    #region Cancel Command

    ICommand _cancelCommand;
    public ICommand CancelCommand
    {
      get
      {
        if (_cancelCommand == null)
        {
          _cancelCommand = new RelayCommand(CancelCommand_Execute, CancelCommand_CanExecute);
        }

        return _cancelCommand;
      }
    }

    bool CancelCommand_CanExecute(object sender)
    {
      // Cancel is disabled while a process runs. Otherwise it raises RequestClose, and MainView's
      // Closing handler then decides whether to close.
      return (CurrentPage != null && !CurrentPage.IsAnySetupProcessRunning);
    }

    void CancelCommand_Execute(object sender)
    {
      OnRequestClose();
    }

    #endregion Cancel Command

    #endregion Commands

    #region SetupPageViewModelMethods

    void SetupPage_RequestNextSetupPage(object sender, EventArgs e)
    {
      // A page's own request runs the Next command, so Verify and the page switch happen as if the
      // button had been pressed.
      NextCommand.Execute(this);
    }

    void SetupPage_RequestNotify(object sender, NotifyEventArgs e)
    {
      OnRequestNotify(e);
    }

    #endregion SetupPageViewModelMethods
  }
}
