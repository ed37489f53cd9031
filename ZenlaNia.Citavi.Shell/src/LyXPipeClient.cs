/*
 * Talks to LyX through its server input pipe. TryConnect checks whether the pipe can be opened,
 * while InsertPlaceholder and InsertText build a sequence of newline-terminated LYXCMD lines and
 * write them in ASCII in one call. Each write opens a new handle through CreateFile and closes it
 * afterwards, so nothing stays open between calls.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Logging;
using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;


namespace ZenlaNia.Citavi.Shell
{
	static class LyXPipeClient
	{
		#region Variables

		private const string PIPE_NAME = @"\\.\pipe\lyxserver.in";
		private const uint FILE_FLAG_OVERLAPPED = 0x40000000;

		#endregion

		#region Methods
		/// <summary>
		/// The creation disposition 3 is the Win32 OPEN_EXISTING value, so the call fails instead
		/// of creating anything when no LyX pipe exists.
		/// </summary>
		private static SafeFileHandle CreateFile()
		{
			var handle = NativeMethods.CreateFile(PIPE_NAME,
				FILE_FLAG_OVERLAPPED, 0,
				IntPtr.Zero, 3, FILE_FLAG_OVERLAPPED, IntPtr.Zero);
			return handle;
		}

		/// <summary>
		/// The footnote form opens a footnote before inserting the citation, and both forms end
		/// with inset-toggle.
		/// </summary>
		internal static void InsertPlaceholder(string bibTeXKey, bool asFootnote)
		{
			var message = asFootnote
				? $"LYXCMD:Garvetro:footnote-insert:\n" +
				  $"LYXCMD:Garvetro:citation-insert:{bibTeXKey}\n" +
				  $"LYXCMD:Garvetro:inset-toggle:\n"
				: $"LYXCMD:Garvetro:citation-insert:{bibTeXKey}\n" +
				  $"LYXCMD:Garvetro:inset-toggle:\n";
			Write(message);
		}

		internal static void InsertText(string text)
		{
			// Each command ends at a newline, so newlines inside the text become carriage returns
			// to keep it on a single self-insert line.
			text = Regex.Replace(text, "\n", "\r", RegexOptions.Multiline);
			var message = $"LYXCMD:Garvetro:ert-insert:\n" +
						  $"LYXCMD:Garvetro:self-insert:{text}\n" +
						  $"LYXCMD:Garvetro:inset-toggle:\n";

			Write(message);
		}

		/// <summary>
		/// Opens the pipe only as a probe: the handle is closed in the finally block on every path,
		/// and exceptions are tracked and reported as false.
		/// </summary>
		internal static bool TryConnect()
		{
			SafeFileHandle fileHandle = null;
			try
			{
				fileHandle = CreateFile();
				return !fileHandle.IsInvalid;
			}
			catch (Exception exception)
			{
				exception.Track();
			}
			finally
			{
				if (fileHandle != null && !fileHandle.IsClosed)
				{
					fileHandle.Close();
					fileHandle.Dispose();
				}
			}
			return false;
		}

		/// <summary>
		/// ASCIIEncoding turns any non-ASCII character into a question mark. Failures are tracked
		/// and swallowed, and the finally block closes the handle and any stream still open.
		/// </summary>
		private static void Write(string message)
		{
			var handle = CreateFile();
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(handle, FileAccess.ReadWrite);
				var encoder = new ASCIIEncoding();
				var bytes = encoder.GetBytes(message);
				fileStream.Write(bytes, 0, bytes.Length);
				fileStream.Close();
				fileStream = null;
			}
			catch (Exception exception)
			{
				exception.Track();
			}
			finally
			{
				if (handle != null && !handle.IsClosed)
				{
					handle.Close();
				}

				fileStream?.Close();
			}
		}

		#endregion
	}
}
