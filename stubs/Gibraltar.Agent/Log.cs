// Stands in for Gibraltar.Agent.Log of the Gibraltar logging agent: the messages go to
// System.Diagnostics.Trace (and so to any listener the program configures) instead of a log server.
using System;
using System.Diagnostics;
using System.Globalization;

namespace Gibraltar.Agent
{
	public static class Log
	{
		static bool _sessionStarted;

		public static void StartSession()
		{
			if (_sessionStarted)
				return;
			_sessionStarted = true;
			Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:u} Information: session started", DateTime.UtcNow), "Log");
		}

		public static void Verbose(string category, string caption, string description = null, params object[] args) => Write(TraceEventType.Verbose, null, category, caption, description, args);
		public static void Information(string category, string caption, string description = null, params object[] args) => Write(TraceEventType.Information, null, category, caption, description, args);
		public static void Warning(string category, string caption, string description = null, params object[] args) => Write(TraceEventType.Warning, null, category, caption, description, args);
		public static void Warning(Exception exception, string category, string caption, string description = null, params object[] args) => Write(TraceEventType.Warning, exception, category, caption, description, args);
		public static void Error(string category, string caption, string description = null, params object[] args) => Write(TraceEventType.Error, null, category, caption, description, args);
		public static void Error(Exception exception, string category, string caption, string description = null, params object[] args) => Write(TraceEventType.Error, exception, category, caption, description, args);
		public static void Critical(Exception exception, string category, string caption, string description = null, params object[] args) => Write(TraceEventType.Critical, exception, category, caption, description, args);

		static void Write(TraceEventType severity, Exception exception, string category, string caption, string description, object[] args)
		{
			string text = description;
			if (text != null && args != null && args.Length > 0)
			{
				try { text = string.Format(CultureInfo.CurrentCulture, text, args); }
				catch (FormatException) { text = description + " " + string.Join(" ", args); }
			}
			string line = string.Format(CultureInfo.InvariantCulture, "{0:u} {1}: {2}{3}{4}", DateTime.UtcNow, severity, caption,
				string.IsNullOrEmpty(text) ? string.Empty : " - " + text,
				exception == null ? string.Empty : Environment.NewLine + exception);
			Trace.WriteLine(line, string.IsNullOrEmpty(category) ? "Log" : category);
		}
	}
}
