/*
 * Gives the Ably library a log sink whose LogEvent discards every entry.
 */
using IO.Ably;
using System.Diagnostics;

namespace ZenlaNia.Citavi
{
  public class AblyLogger : ILoggerSink
  {
    [DebuggerStepThrough]
    public void LogEvent(LogLevel level, string message) { }
  }
}
