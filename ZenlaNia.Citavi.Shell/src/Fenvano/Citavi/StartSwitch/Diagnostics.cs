using System;

namespace Fenvano.Citavi.StartSwitch
{
	/// <summary>
	/// Writes the starter's trace to the listeners of System.Diagnostics.Trace (configured in the
	/// application's .config file); StopTrace flushes and closes them when the starter ends.
	/// </summary>
	public static class Diagnostics
	{
		public static void Trace(string message)
		{
			System.Diagnostics.Trace.WriteLine(String.Format("{0:HH:mm:ss.fff} {1}", DateTime.Now, message), "StartSwitch");
		}

		public static void Trace(object value, string name)
		{
			Trace(String.Format("{0} = {1}", name, value));
		}

		public static void Trace(Exception exception)
		{
			Trace(exception.ToString());
		}

		public static void TraceFormat(string format, params object[] args)
		{
			Trace(String.Format(format, args));
		}

		public static void StopTrace()
		{
			System.Diagnostics.Trace.Flush();
			System.Diagnostics.Trace.Close();
		}
	}
}
