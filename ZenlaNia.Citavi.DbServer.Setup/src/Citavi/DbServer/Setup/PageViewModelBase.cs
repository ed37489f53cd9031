/*
 * Base class for each wizard page. It holds the shared SetupParameters, a page list used for
 * navigation, and flags for running-process and current-page state; each setter raises
 * PropertyChanged. NextPage and PreviousPage step by index within SetupPages. IsNextPageEnabled
 * and IsPreviousPageEnabled report whether such a neighbour exists and no process is running.
 * Derived pages override the empty virtual hooks and IsCompleted, and raise RequestNextSetupPage
 * or RequestNotify to drive the wizard.
 */
using System;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Setup
{
  public abstract class PageViewModelBase : ViewModelBase, IDisposable
  {
    bool _disposed;
    bool _isAnySetupProcessRunning;
    bool _isCurrentPage;
    SetupParameters _parameters;

    #region Events

    public event EventHandler RequestNextSetupPage;
    public void OnRequestNextSetupPage()
    {
      // Raise the event if any listner is attaches
      RequestNextSetupPage?.Invoke(this, EventArgs.Empty);
    }

    public event NotifyEventHandler RequestNotify;
    public void OnRequestNotify(NotifyEventArgs args)
    {
      // Raise the event if any listner is attaches
      RequestNotify?.Invoke(this, args);
    }

    #endregion Events

    #region Constructors

    protected PageViewModelBase(SetupParameters parameters)
    {
      // Navigation works only once this page is contained in SetupPages, since every navigation
      // member looks itself up there.
      SetupPages = new SetupPageCollection();
      _parameters = parameters;
      IsAnySetupProcessRunning = false;
    }

    #endregion Constructors
    #region Properties

    public virtual bool IsAnySetupProcessRunning
    {
      get
      {
        return _isAnySetupProcessRunning;
      }
      set
      {
        SetAndNotify(ref _isAnySetupProcessRunning, value);
      }
    }
    public virtual bool IsCurrentPage
    {
      get
      {
        return _isCurrentPage;
      }
      set
      {
        SetAndNotify(ref _isCurrentPage, value);

        // The hook runs on every assignment, even when the value is unchanged, because
        // SetAndNotify does not compare values.
        OnIsCurrentPageChanged(value);
      }
    }
    public virtual bool IsCompleted
    {
      get
      {
        return true;
      }
    }
    public bool IsNextPageEnabled
    {
      get
      {
        // With six pages, the page at index 5 gets 5 + 1 < 6, which is false, so Next is off. At
        // index 0, PreviousPage's check gives -1 >= 0, which is false.
        return SetupPages.Contains(this) && SetupPages.IndexOf(this) + 1 < SetupPages.Count && !IsAnySetupProcessRunning;
      }
    }
    public bool IsPreviousPageEnabled
    {
      get
      {
        return SetupPages.Contains(this) && SetupPages.IndexOf(this) - 1 >= 0 && !IsAnySetupProcessRunning;
      }
    }
    public SetupParameters Parameters
    {
      get
      {
        return _parameters;
      }
    }
    public SetupPageCollection SetupPages { get; set; }

    #endregion Properties

    #region Methods
    public virtual void Dispose()
    {
      if (_disposed)
      {
        return;
      }

      // Setting the events to null drops all subscribers. SetupPages and Parameters are null
      // afterwards, so the page can no longer navigate.
      RequestNextSetupPage = null;
      RequestNotify = null;
      SetupPages = null;
      _parameters = null;
      _disposed = true;
    }

    public virtual void FinishProcessBeforeClosing()
    {
    }

    public virtual void Initialize()
    {
    }

    public virtual PageViewModelBase NextPage()
    {
      // Callers check IsNextPageEnabled first, as MainViewModel's NextCommand_CanExecute does.
      return SetupPages[SetupPages.IndexOf(this) + 1];
    }

    public virtual PageViewModelBase PreviousPage()
    {
      return SetupPages[SetupPages.IndexOf(this) - 1];
    }
    internal virtual void StartProcess()
    {
    }

    public virtual void Verify()
    {
    }

    #endregion Methods

    #region Commands

    ICommand _showExternalResourceCommand;

    public ICommand ShowExternalResourceCommand
    {
      get
      {
        if (_showExternalResourceCommand == null)
        {
          _showExternalResourceCommand = new RelayCommand(ShowExternalResource_Execute, ShowExternalResource_CanExecute);
        }

        return _showExternalResourceCommand;
      }
    }

    public virtual bool ShowExternalResource_CanExecute(object parameter)
    {
      return true;
    }

    public virtual void ShowExternalResource_Execute(object parameter)
    {
    }

    #endregion Commands

    #region Protected Methods

    protected virtual void OnIsCurrentPageChanged(bool value)
    {
    }

    #endregion Protected Methods
  }
}
