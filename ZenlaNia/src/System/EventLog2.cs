using System.Diagnostics;

namespace System
{
	/// <summary>
	/// Writes entries to a Windows event log. Where the log cannot be written (no rights, no event log on the host),
	/// the entry goes to the trace listeners instead.
	/// </summary>
	public class EventLog2
	{
		#region Fields

		readonly EventLog _eventLog;

		#endregion

		#region Constructors

		EventLog2(EventLog eventLog) => _eventLog = eventLog;

		#endregion

		#region Methods

		/// <summary>
		/// Opens <paramref name="logName"/> on <paramref name="machineName"/> for <paramref name="source"/>, registering the source when missing.
		/// </summary>
		public static EventLog2 Create(string logName, string machineName, string source)
		{
			try
			{
				if (!EventLog.SourceExists(source, machineName))
				{
					EventLog.CreateEventSource(new EventSourceCreationData(source, logName) { MachineName = machineName });
				}
				return new EventLog2(new EventLog(logName, machineName, source));
			}
			catch (Exception exception) when (!(exception is OutOfMemoryException))
			{
				Trace.TraceWarning("EventLog2.Create({0}, {1}): {2}", logName, source, exception.Message);
				return new EventLog2(null);
			}
		}

		public void WriteErrorEntry(string message) => Write(message, EventLogEntryType.Error);

		public void WriteSuccessEntry(string message) => Write(message, EventLogEntryType.Information);

		void Write(string message, EventLogEntryType type)
		{
			if (_eventLog != null)
			{
				try
				{
					_eventLog.WriteEntry(message ?? string.Empty, type);
					return;
				}
				catch (Exception exception) when (!(exception is OutOfMemoryException))
				{
					Trace.TraceWarning("EventLog2: {0}", exception.Message);
				}
			}
			if (type == EventLogEntryType.Error) Trace.TraceError(message);
			else Trace.TraceInformation(message);
		}

		#endregion
	}
}
