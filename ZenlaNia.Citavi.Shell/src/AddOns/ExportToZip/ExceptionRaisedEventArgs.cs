using System;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
  /// <summary>
  /// Carries an exception the exporter met during an export to the handlers that log and show it.
  /// </summary>
  public class ExceptionRaisedEventArgs : EventArgs
  {
    /// <summary>
    ///   Returns the exception that was raised.
    /// </summary>
    public Exception Exception { get; }

    public ExceptionRaisedEventArgs(Exception exception)
      => Exception = exception;
  }
}
