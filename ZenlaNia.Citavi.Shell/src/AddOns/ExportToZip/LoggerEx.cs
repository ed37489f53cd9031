/*
 * Extension methods that forward a message to the BatchLogger method of the same level. Each also
 * declares a memberName parameter that the compiler fills with the calling member's name through
 * CallerMemberName. The forwarding calls pass message and description, or message and highlight
 * for Log2.
 */
using ZenlaNia.Logging;
using System.Runtime.CompilerServices;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
  internal static class LoggerEx
  {
    public static void Error2(this BatchLogger batchLogger, string message, string description,
      [CallerMemberName] string memberName = "")
    {
      batchLogger.Error(message, description);
    }

    public static void Information2(this BatchLogger batchLogger, string message, string description,
    [CallerMemberName] string memberName = "")
    {
      batchLogger.Information(message, description);
    }

    /// <summary>
    /// highlight defaults to false and is passed straight through to BatchLogger.Log.
    /// </summary>
    public static void Log2(this BatchLogger batchLogger, string message, bool highlight = false,
    [CallerMemberName] string memberName = "")
    {
      batchLogger.Log(message, highlight);
    }

    public static void Verbose2(this BatchLogger batchLogger, string message, string description,
    [CallerMemberName] string memberName = "")
    {
      batchLogger.Verbose(message, description);
    }

    public static void Warning2(this BatchLogger batchLogger, string message, string description,
    [CallerMemberName] string memberName = "")
    {
      batchLogger.Warning(message, description);
    }
  }
}
