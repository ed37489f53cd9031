using System;
using System.Runtime.ExceptionServices;

namespace ZenlaNia.Citavi.DataExchange
{
  /// <summary>
  /// Stores collection of 'options' as key-value pairs as needed by the Yaz-proxy for Z39.50 queries.
  /// </summary>
  internal class Z3950ConnectionOptions : IDisposable
  {
    /// <summary>
    /// Keeps Dispose idempotent, so the native options are destroyed at most once.
    /// </summary>
    private bool _isDisposed;

    #region Variables

    private IntPtr _options;

    #endregion

    /// <summary>
    /// Creates connection options object to store a collection of connection options for yaz-proxy.
    /// </summary>
    internal Z3950ConnectionOptions()
    {
      // The native entry point matches the process bitness; the handle must always go to the
      // same-bitness functions.
      _options = Environment.Is64BitProcess ? NativeMethods.CreateX64() : NativeMethods.CreateX86();
    }

    internal string this[string key]
    {
      get
      {
        return Environment.Is64BitProcess ? NativeMethods.GetOptionsX64(_options, key) : NativeMethods.GetOptionsX86(_options, key);
      }
      set
      {
        if (Environment.Is64BitProcess)
          NativeMethods.SetOptionsX64(_options, key, value);
        else
          NativeMethods.SetOptionsX86(_options, key, value);
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
    {
      if (_isDisposed)
        return;
      // Set before the native call, so a failed destroy is not retried from the finalizer.
      _isDisposed = true;

      // The attribute lets corrupted-state exceptions from native code reach this catch on .NET
      // Framework, so they are logged rather than ending the process.
      try
      {
        /*
        * Releases memory when connection options are no longer needed 
        */
        if (Environment.Is64BitProcess)
          NativeMethods.DestroyOptionsX64(_options);
        else
          NativeMethods.DestroyOptionsX86(_options);

        _options = IntPtr.Zero;
      }
      catch (Exception ex)
      {
        ApplicationInsights.Telemetry.TrackException(ex);
      }
    }

    /// <summary>
    /// Creates a native connection taking the connection options into account.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    internal IntPtr CreateConnection()
    {
      try
      {
        return Environment.Is64BitProcess ? NativeMethods.CreateConnectionX64(_options) : NativeMethods.CreateConnectionX86(_options);
      }
      catch (Exception ex)
      {
        ApplicationInsights.Telemetry.TrackException(ex,ApplicationInsights.SeverityLevel.Error);
        // Rethrown wrapped with the original as inner exception after logging, so callers still
        // see the failure.
        throw new Exception(ex.Message, ex);
      }
    }

    ~Z3950ConnectionOptions()
    {
      Dispose(false);
    }
  }
}
