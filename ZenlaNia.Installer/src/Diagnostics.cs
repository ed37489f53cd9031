using System;
using System.IO;

namespace ZenlaNia.Installer
{
	/// <summary>
	/// The installer's trace. Every entry goes to System.Diagnostics.Trace; while EnableTrace is on
	/// it is also written to CitaviSetup.log in the temp folder, which StopTrace closes.
	/// </summary>
	static class Diagnostics
	{
		#region Fields

		static readonly object _lock = new object();
		static bool _enableTrace;
		static StreamWriter _writer;

		#endregion

		#region Properties

		internal static bool EnableTrace
		{
			get { return _enableTrace; }
			set
			{
				_enableTrace = value;
				if (!value)
					StopTrace();
			}
		}

		internal static string TraceFilePath
		{
			get { return Path.Combine(Path.GetTempPath(), "CitaviSetup.log"); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Starts a process and, when waitForExit is set, blocks until it ends.
		/// </summary>
		internal static void StartProcess(string fileName, string arguments, bool waitForExit)
		{
			Trace(string.Format("Start process: {0} {1}", fileName, arguments));
			using (var process = System.Diagnostics.Process.Start(fileName, arguments))
			{
				if (waitForExit && process != null)
					process.WaitForExit();
			}
		}

		internal static void StopTrace()
		{
			lock (_lock)
			{
				if (_writer == null)
					return;

				_writer.Dispose();
				_writer = null;
			}
		}

		internal static void Trace(string message)
		{
			System.Diagnostics.Trace.WriteLine(message);
			if (!_enableTrace)
				return;

			lock (_lock)
			{
				try
				{
					if (_writer == null)
						_writer = new StreamWriter(TraceFilePath, true) { AutoFlush = true };

					_writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, message);
				}
				catch (IOException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
		}

		internal static void Trace(string message, string context)
		{
			Trace(context + ": " + message);
		}

		internal static void Trace(Exception exception)
		{
			Trace(exception.ToString());
		}

		internal static void Trace(Exception exception, string context)
		{
			Trace(context + ": " + exception.ToString());
		}

		#endregion
	}
}
