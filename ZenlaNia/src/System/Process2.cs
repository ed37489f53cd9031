using System.Diagnostics;

namespace System
{
	/// <summary>
	/// Starts a file, a folder or an address through the shell; failures are traced and give null.
	/// </summary>
	public static class Process2
	{
		public static Process Start(string fileName) => Start(fileName, null);

		public static Process Start(string fileName, string arguments)
		{
			if (string.IsNullOrEmpty(fileName)) return null;
			try
			{
				var startInfo = new ProcessStartInfo(fileName) { UseShellExecute = true };
				if (!string.IsNullOrEmpty(arguments)) startInfo.Arguments = arguments;
				return Process.Start(startInfo);
			}
			catch (Exception exception) when (exception is System.ComponentModel.Win32Exception || exception is InvalidOperationException || exception is System.IO.FileNotFoundException)
			{
				Trace.TraceWarning("Process2.Start({0}): {1}", fileName, exception.Message);
				return null;
			}
		}
	}
}
