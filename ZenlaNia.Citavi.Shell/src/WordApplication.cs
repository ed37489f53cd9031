/*
 * Automates Word over COM so text can be inserted into the user's document. GetRunningApplication
 * attaches to an already running Word and returns null when none is found, and the properties and
 * insert methods fall back on it when no instance is passed in. Each insert method turns off
 * screen updating, writes at the current selection, restores a minimized window and brings Word
 * forward, then re-enables updating in a finally block. Start and Quit form a pair around the
 * static option field.
 */
using Microsoft.Office.Interop.Word;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Process = System.Diagnostics.Process;

// ReSharper disable RedundantTypeArgumentsOfMethod

namespace ZenlaNia.Citavi.Shell
{
    [SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
	public static class WordApplication
	{
		#region Variables

		/// <summary>
		/// Holds the user's SavePropertiesPrompt value, read by Start only for a hidden instance
		/// and written back by Quit; it stays false if Start only ran with visible set.
		/// </summary>
		private static bool _savePropertiesPrompt;

		#endregion

		#region Properties

		public static Documents Documents
		{
			get
			{
				dynamic application = GetRunningApplication();
				if (application == null)
					return null;

				return application.Documents;
			}
		}

		public static bool IsRunning => GetRunningApplication() != null;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool IsUnderMousePointer
		{
			get
			{
				var process = NativeMethods.GetProcessUnderMousePointer();

				if (process == null)
					return false;

				// Ordinal comparison is case-sensitive, so the name must be exactly "WINWORD".
				return process.ProcessName.Equals("WINWORD", StringComparison.Ordinal);
			}
		}

		public static object RunningInstance => GetRunningApplication();

		#endregion

		#region Methods

		public static void Activate()
		{
			NativeMethods.ActivateProcessByName("WinWord");
		}

		public static void AddDocument()
		{
			dynamic application = GetRunningApplication();
			if (application == null)
				return;

			application.Documents.Add();
		}
		public static dynamic GetRunningApplication()
		{
			dynamic wordObject;
			try
			{
				// Throws when no Word instance is registered as running; that case is logged as a
				// warning and reported as null.
				wordObject = Marshal.GetActiveObject("Word.Application");
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning);
				return null;
			}

			return wordObject;
		}
		public static bool InsertRtf(string rtf, dynamic wordApplication = null)
		{
			if (wordApplication == null)
				wordApplication = GetRunningApplication();

			if (wordApplication == null)
				return false;

			try
			{
				wordApplication.ScreenUpdating = false;

				Telemetry.TrackTrace("WordProcessing > WinWord > Application > InsertRtf", SeverityLevel.Verbose, ("rtf", rtf));

				// Passes the RTF through the clipboard, replacing what the user had there, so
				// Paste keeps its formatting.
				Clipboard.SetText(rtf, TextDataFormat.Rtf);
				wordApplication.Selection.Paste();

				// In Word's WdWindowState, 2 is minimized and 0 is normal, so a minimized window
				// is restored before activation.
				if (wordApplication.WindowState == 2)
					wordApplication.WindowState = 0;

				wordApplication.Activate();
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
			}
			finally
			{
				wordApplication.ScreenUpdating = true;
			}

			// True only means an instance was found; exceptions during insertion are logged and
			// still end here.
			return true;
		}
		public static bool InsertText(string text, dynamic wordApplication = null)
		{
			if (wordApplication == null)
				wordApplication = GetRunningApplication();

			if (wordApplication == null)
				return false;

			try
			{
				wordApplication.ScreenUpdating = false;

				wordApplication.Selection.Text = text;

				// Collapses the selection to its end so the inserted text is not left selected.
				wordApplication.Selection.Start = wordApplication.Selection.End;

				if (wordApplication.WindowState == 2)
					wordApplication.WindowState = 0;

				wordApplication.Activate();

				Activate();
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
			}
			finally
			{
				wordApplication.ScreenUpdating = true;
			}

			return true;
		}

		public static bool InsertTextAsFootnote(string text, dynamic wordApplication = null)
		{
			if (wordApplication == null)
				wordApplication = GetRunningApplication();

			if (wordApplication == null)
				return false;

			try
			{
				wordApplication.ScreenUpdating = false;

				// WdStoryType.wdMainTextStory = 1
				if (wordApplication.Selection.StoryType == 1)
				{
					// The next line relies on the selection now being inside the new footnote;
					// selecting the reference and collapsing it returns the cursor to just after
					// the mark in the main text.
					var footnote = wordApplication.ActiveDocument.Footnotes.Add(wordApplication.Selection.Range);
					wordApplication.Selection.Text = text;
					footnote.Reference.Select();
					wordApplication.Selection.Start = wordApplication.Selection.End;

					if (wordApplication.WindowState == 2)
						wordApplication.WindowState = 0;

					wordApplication.Activate();
				}
				else
				{
					// Outside the main text story, such as in a header or a footnote, the text is
					// inserted inline instead.
					return InsertText(text, wordApplication);
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
			}
			finally
			{
				wordApplication.ScreenUpdating = true;
			}

			return true;
		}
		public static void Quit(dynamic application, bool saveChanges)
		{
			try
			{
				if (application == null)
					return;

				// Quit takes its save flag by reference, so it is boxed into an object first.
				object save = saveChanges;

				application.Options.SavePropertiesPrompt = _savePropertiesPrompt;
				application.Quit(ref save);

				try
				{
					// A failure to release the COM reference is logged on its own, without
					// affecting the Quit already done.
					Marshal.ReleaseComObject(application);
				}
				catch (Exception exception)
				{
					Telemetry.TrackException(exception);
				}

				application = null;
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
			}
		}

		public static dynamic Start(bool visible)
		{
			try
			{
				// Passing true makes a missing Word registration throw, which the catch turns into
				// a WarningException.
				var wordType = Type.GetTypeFromProgID("Word.Application", true);
				dynamic word = Activator.CreateInstance(wordType, true);

				if (word == null)
				{
					throw new WarningException(Strings.WrongWordVersion);
				}

				if (visible)
				{
					word.Visible = true;
				}
				else
				{
					// A hidden instance shows no alerts and has its property prompt saved, then
					// switched off, so no dialog blocks automation.
					word.DisplayAlerts = WdAlertLevel.wdAlertsNone;
					_savePropertiesPrompt = word.Options.SavePropertiesPrompt;
					try
					{
						word.Options.SavePropertiesPrompt = false;
					}
					catch (Exception exception)
					{
						Telemetry.TrackException(exception, SeverityLevel.Warning);
					}
				}

				object version = word.Version;

				Telemetry.TrackTrace("Start Word.Application", SeverityLevel.Verbose, ("version", version));

				return word;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
				// Every failure while starting, including a null instance, reaches callers as this
				// same WarningException.
				throw new WarningException(Strings.WrongWordVersion);
			}

		}

		#endregion
	}
}
