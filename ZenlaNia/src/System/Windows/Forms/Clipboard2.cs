/*
 * Runs each clipboard write in a retry loop. An ExternalException, raised when another program
 * holds the clipboard, causes a 50 ms wait and another try, up to ten tries in all. The tenth
 * failure, or any other exception, reaches the caller.
 */
using System.Runtime.InteropServices;
using System.Threading;

namespace System.Windows.Forms
{
	/// <summary>
	/// Writes to the clipboard, trying again for a moment when another program holds it.
	/// </summary>
	public static class Clipboard2
	{
		const int Attempts = 10;

		public static void SetText(string text) => SetText(text, TextDataFormat.UnicodeText);

		public static void SetText(string text, TextDataFormat format)
		{
			if (string.IsNullOrEmpty(text))
			{
				// Null or empty text clears the clipboard instead of being set as text.
				Retry(Clipboard.Clear);
				return;
			}
			Retry(() => Clipboard.SetText(text, format));
		}

		public static void SetDataObject(object data, bool copy) => Retry(() => Clipboard.SetDataObject(data, copy));

		static void Retry(Action action)
		{
			for (var attempt = 1; ; attempt++)
			{
				try
				{
					action();
					return;
				}
				catch (ExternalException) when (attempt < Attempts)
				{
					Thread.Sleep(50);
				}
			}
		}
	}
}
