using System;
using System.Diagnostics;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// Writes entries to a Windows event log under one source. Where there is no Windows event log
	/// (Mono on other systems), entries are written to the console instead.
	/// </summary>
	public class EventLog2
	{
		#region Constants

		/// <summary>
		/// The longest message the Windows event log accepts.
		/// </summary>
		const int MaximumMessageLength = 31839;

		#endregion

		#region Variables

		readonly EventLog _eventLog;

		#endregion

		#region Constructors

		EventLog2(EventLog eventLog)
		{
			_eventLog = eventLog;
		}

		#endregion

		#region Methods

		public static EventLog2 Create(string logName, string machineName, string source)
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return new EventLog2(null);

			if (!EventLog.SourceExists(source, machineName))
				EventLog.CreateEventSource(new EventSourceCreationData(source, logName) { MachineName = machineName });

			return new EventLog2(new EventLog(logName, machineName, source));
		}

		public void WriteErrorEntry(string message)
		{
			WriteEntry(message, EventLogEntryType.Error);
		}

		public void WriteSuccessEntry(string message)
		{
			WriteEntry(message, EventLogEntryType.Information);
		}

		void WriteEntry(string message, EventLogEntryType type)
		{
			if (_eventLog == null)
			{
				Console.WriteLine(type + ": " + message);
				return;
			}

			if (message.Length > MaximumMessageLength)
				message = message.Substring(0, MaximumMessageLength);
			_eventLog.WriteEntry(message, type);
		}

		#endregion
	}
}
