/*
 * Represents each supported LaTeX editor, plus Word and a None entry, as one shared instance, and
 * inserts citation placeholders and composed knowledge-item text into the matching running
 * application. Instances come only from the static singletons, which GetLaTeXEditor picks by enum
 * value, and they compare by EditorType alone. Insertion runs through InsertText. For LyX it first
 * tries the named pipe. Otherwise it stores the editor type in the static _preferredLaTeXEditor,
 * which GetRunningLaTeXEditor reads to find a process, then puts the text on the clipboard and
 * pastes it with simulated keystrokes. IsRunning and InsertText both write that static field
 * before the lookup, so the lookup always reflects the most recent caller.
 */
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Logging;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;


namespace ZenlaNia.Citavi.Shell
{
	public class AddressableTextEditor : IEquatable<AddressableTextEditor>
	{

		#region Variables

		/// <summary>
		/// Set by the FindTeXnicCenter window callback once a visible top-level window belongs to a
		/// TEXCNTR process, and _teXnicCenterProcess then holds that process.
		/// </summary>
		private static bool          _foundTeXnicCenter;
		private static Process       _teXnicCenterProcess;
		/// <summary>
		/// Read only by GetRunningLaTeXEditor. Word has no case of its own there, so this initial
		/// value reaches the default branch, which searches for WinEdt processes.
		/// </summary>
		private static AddressableTextEditorType _preferredLaTeXEditor = AddressableTextEditorType.Word;

		/// <summary>
		/// The constructor is private, so these singletons are the only instances, handed out by
		/// the static properties and by GetLaTeXEditor.
		/// </summary>
		private static AddressableTextEditor _led = new AddressableTextEditor(AddressableTextEditorType.LEd);
		private static AddressableTextEditor _lyx = new AddressableTextEditor(AddressableTextEditorType.LyX);
		private static AddressableTextEditor _none = new AddressableTextEditor(AddressableTextEditorType.None);
		private static AddressableTextEditor _texMaker = new AddressableTextEditor(AddressableTextEditorType.TeXMaker);
		private static AddressableTextEditor _texnicCenter = new AddressableTextEditor(AddressableTextEditorType.TeXnicCenter);
		private static AddressableTextEditor _teXworks = new AddressableTextEditor(AddressableTextEditorType.TeXworks);
		/// <summary>
		/// The TeXMaker2 enum value is exposed under the TeXstudio name, and GetLaTeXEditor maps
		/// TeXMaker2 to this instance.
		/// </summary>
		private static AddressableTextEditor _teXstudio = new AddressableTextEditor(AddressableTextEditorType.TeXMaker2);
		private static AddressableTextEditor _winEdt = new AddressableTextEditor(AddressableTextEditorType.WinEdt);
		private static AddressableTextEditor _winShell = new AddressableTextEditor(AddressableTextEditorType.WinShell);
		private static AddressableTextEditor _word = new AddressableTextEditor(AddressableTextEditorType.Word);

        #endregion

        #region Properties

        public AddressableTextEditorType EditorType { get; private set; }

		/// <summary>
		/// Chosen on first access and cached in _footnoteIcon. Word gets a dedicated footnote icon,
		/// and every other type reuses its InTextIcon.
		/// </summary>
		public Bitmap FootnoteIcon
		{
			get
			{
				if (_footnoteIcon == null)
				{
					switch (EditorType)
					{
						case AddressableTextEditorType.Word:
							_footnoteIcon = Properties.Resources.InsertFootnote;
							break;

						default:
							_footnoteIcon = InTextIcon;
							break;
					}
				}

				return _footnoteIcon;
			}
		}

		public static AddressableTextEditor LEd
		{
			get { return _led; }
		}

		public static AddressableTextEditor LyX
		{
			get { return _lyx; }
		}

		public static AddressableTextEditor None
		{
			get { return _none; }
		}

		public static AddressableTextEditor TeXMaker
		{
			get { return _texMaker; }
		}

		public static AddressableTextEditor TeXnicCenter
		{
			get { return _texnicCenter; }
		}

		public static AddressableTextEditor TeXworks
		{
			get { return _teXworks; }
		}

		public static AddressableTextEditor TeXstudio
		{
			get { return _teXstudio; }
		}

		public static AddressableTextEditor WinEdt
		{
			get { return _winEdt; }
		}

		public static AddressableTextEditor WinShell
		{
			get { return _winShell; }
		}

		public static AddressableTextEditor Word
		{
			get { return _word; }
		}
	
		/// <summary>
		/// Chosen on first access and cached per instance. TeXMaker and TeXMaker2 share one image,
		/// and None or any unlisted type gets the generic placeholder icon.
		/// </summary>
		public Bitmap InTextIcon
		{
			get
			{
				if (_inTextIcon == null)
				{
					switch (EditorType)
					{
						case AddressableTextEditorType.LEd:
							_inTextIcon = Properties.Resources.LEd;
							break;

						case AddressableTextEditorType.LyX:
							_inTextIcon = Properties.Resources.LyX;
							break;

						case AddressableTextEditorType.TeXnicCenter:
							_inTextIcon = Properties.Resources.TeXCntr;
							break;

						case AddressableTextEditorType.TeXMaker:
						case AddressableTextEditorType.TeXMaker2:
							_inTextIcon = Properties.Resources.TeXMaker;
							break;

						case AddressableTextEditorType.TeXworks:
							_inTextIcon = Properties.Resources.TeXworks;
							break;

						case AddressableTextEditorType.WinEdt:
							_inTextIcon = Properties.Resources.WinEdt;
							break;

						case AddressableTextEditorType.WinShell:
							_inTextIcon = Properties.Resources.WinShell;
							break;

						case AddressableTextEditorType.Word:
							_inTextIcon = Properties.Resources.Word;
							break;

						default:
							_inTextIcon = Properties.Resources.InsertPlaceholder;
							break;
					}
				}
				return _inTextIcon;
			}
		}

		#endregion

		#region Constructors

		private AddressableTextEditor(AddressableTextEditorType textEditorType)
		{
			EditorType = textEditorType;
		}

		#endregion

		#region Methods

		public override bool Equals(object obj)
		{
			return Equals(obj as AddressableTextEditor);
		}

		/// <summary>
		/// Equality rests on EditorType only, matching GetHashCode and the == and != operators, so
		/// two references to the same singleton always compare equal.
		/// </summary>
		public bool Equals(AddressableTextEditor other)
		{
			if (other == null)
				return false;

			return this.EditorType == other.EditorType;
		}

		/// <summary>
		/// EnumWindows callback. For each visible window with no parent, it compares the handle
		/// with the main window of every TEXCNTR process and records the process that matches. It
		/// always returns true, so enumeration continues over all windows, but once a match is
		/// found the process scan is skipped for the remaining windows.
		/// </summary>
		private static bool FindTeXnicCenter(int hwnd, int lParam)
		{
			var hWnd = new IntPtr(hwnd);

			if (NativeMethods.IsWindowVisible(hWnd) == 1 && NativeMethods.GetParent(hWnd) == IntPtr.Zero)
			{
				if (_foundTeXnicCenter == false)
				{
					foreach (var p in Process.GetProcessesByName("TEXCNTR"))
					{
						if (p.MainWindowHandle == hWnd)
						{
							_foundTeXnicCenter = true;
							_teXnicCenterProcess = p;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Maps an enum value to its singleton, and any value without a case falls back to None.
		/// </summary>
		public static AddressableTextEditor GetLaTeXEditor(AddressableTextEditorType textEditorType)
		{
			switch (textEditorType)
			{
				case AddressableTextEditorType.LEd:
					return LEd;

				case AddressableTextEditorType.Word:
					return Word;

				case AddressableTextEditorType.LyX:
					return LyX;

				case AddressableTextEditorType.None:
					return None;

				case AddressableTextEditorType.TeXMaker:
					return TeXMaker;

				case AddressableTextEditorType.TeXnicCenter:
					return TeXnicCenter;

				case AddressableTextEditorType.TeXworks:
					return TeXworks;

				case AddressableTextEditorType.TeXMaker2:
					return TeXstudio;

				case AddressableTextEditorType.WinEdt:
					return WinEdt;

				case AddressableTextEditorType.WinShell:
					return WinShell;

				default:
					return None;
			}
		}

		/// <summary>
		/// Searches processes by executable name for the editor held in _preferredLaTeXEditor,
		/// trying alternative names in order until one yields results, and returns the first match
		/// or null. Any exception is tracked and yields null.
		/// </summary>
		private static Process GetRunningLaTeXEditor()
		{
			try
			{
				var processes = new Process[] { };

				switch (_preferredLaTeXEditor)
				{
					case AddressableTextEditorType.LEd:
						processes = Process.GetProcessesByName("LEd");
						break;

					case AddressableTextEditorType.TeXMaker:
					case AddressableTextEditorType.TeXMaker2:

						// Tries three names in turn, so a running texstudio is found for TeXMaker
						// or TeXMaker2 only when neither texmaker nor texmakerx is running.
						processes = Process.GetProcessesByName("texmaker");
						if (processes.Length == 0)
							processes = Process.GetProcessesByName("texmakerx");
						if (processes.Length == 0)
							processes = Process.GetProcessesByName("texstudio");

						break;

					case AddressableTextEditorType.TeXnicCenter:

						processes = Process.GetProcessesByName("TEXCNTR"); // Most current TeXnicCenter
						if (processes.Length == 0)
						{
							processes = Process.GetProcessesByName("TeXnicCenter"); // Outdated TeXnicCenter
						}
						// With several TeXnicCenter instances, the window enumeration picks the
						// process that owns a visible top-level main window instead of taking the
						// first array entry.
						if (processes.Length > 1)
						{
							// if we have more than one instance of TeXnicCenter running we need to find the one with a visible top-level main window
							_foundTeXnicCenter = false;

							var callBack = new CallBack(FindTeXnicCenter);
							NativeMethods.EnumWindows(callBack, IntPtr.Zero);

							// try for 1 second - every 100ms until the result is found

							var attempts = 10;

							// Waits in 100 ms steps. After 10 steps the flag is forced true to
							// leave the loop, and the method returns whatever _teXnicCenterProcess
							// holds.
							while (!_foundTeXnicCenter)
							{
								Thread.Sleep(100);
								attempts--;
								if (attempts == 0)
								{
									_foundTeXnicCenter = true;
								}
							}
							return _teXnicCenterProcess;
						}
						break;

					case AddressableTextEditorType.TeXworks:

						processes = Process.GetProcessesByName("TeXworks");
						if (processes.Length == 0)
						{
							processes = Process.GetProcessesByName("miktex-texworks");
						}
						break;

					case AddressableTextEditorType.WinShell:
						processes = Process.GetProcessesByName("WinShell");
						break;

					case AddressableTextEditorType.LyX:
						processes = Process.GetProcessesByName("lyxc");
						if (processes.Length == 0)
						{
							processes = Process.GetProcessesByName("lyx");
						}
						if (processes.Length == 0)
						{
							processes = Process.GetProcessesByName("LyX2.3");
						}
						break;

					// Word, None, WinEdt and any other value end up here.
					default:
						processes = Process.GetProcessesByName("WinEdt");
						break;
				}

				// When several processes share a name, the first one returned by the system is
				// used.
				if (processes.Length == 0)
					return null;
				else
					return processes[0];
			}
			catch (Exception exception)
			{
				exception.Track();
				return null;
			}
		}

		public override int GetHashCode()
		{
			return EditorType.GetHashCode();
		}

		/// <summary>
		/// Composes the items into plain text with LaTeX formatting and inserts it into this
		/// instance's editor. The textEditorInstance argument is not read. Null or empty items do
		/// nothing.
		/// </summary>
		public void InsertKnowledgeItems(object textEditorInstance, IEnumerable<KnowledgeItem> knowledgeItems, KnowledgeItemComposition knowledgeItemComposition = null)
		{
			if (knowledgeItems == null || !knowledgeItems.Any())
				return;

			if (knowledgeItemComposition == null)
			{
				// Create default composition for extracts
				knowledgeItemComposition = new KnowledgeItemComposition
				{
					ReferenceHandling = KnowledgeItemCompositionReferenceHandling.Extract
				};
				// The default composition produces extracts with the core statement row hidden.
				knowledgeItemComposition.Rows[Metadata.KnowledgeItemPropertyDescriptor.CoreStatement].Visible = false;
			}

			var composer = new KnowledgeItemCollectionComposer(knowledgeItems) {KnowledgeItemComposition = knowledgeItemComposition, FormatTextAsLaTeX = true};
			var extracts = composer.Compose(TextFormat.Text);
			InsertText(extracts, EditorType);
		}

		/// <summary>
		/// If the editor is LyX and the pipe is reachable, the key is pulled out of its cite
		/// wrapper and sent as a native citation; for example "\cite{Smith2001}" yields
		/// "Smith2001". If the pipe is absent or nothing matches, the call falls through to text
		/// insertion, where asFootnote turns the text into "\footnote{\cite{Smith2001}}".
		/// </summary>
		public static void InsertPlaceholder(string bibTeXKey, bool asFootnote, AddressableTextEditorType preferredLaTeXEditor)
		{
			if (preferredLaTeXEditor == AddressableTextEditorType.LyX)
				if (LyXPipeClient.TryConnect())
				{
					// The bibTeXKey is most likely wrapped in "\cite{BIBTEXKEY}"
					var match = Regex.Match(bibTeXKey, @"^.cite\{(?<BIBKEY>.+?)\}$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
					var keyMatch = match.Groups["BIBKEY"].Value;

					if (!String.IsNullOrEmpty(keyMatch))
					{
						LyXPipeClient.InsertPlaceholder(keyMatch, asFootnote);
						return;
					}
				}


			if (asFootnote)
				bibTeXKey = "\\footnote{" + bibTeXKey + "}";

			InsertText(bibTeXKey, preferredLaTeXEditor);
		}

        /// <summary>
        /// Joins the non-empty BibTeX keys of the references with commas; for example keys A, an
        /// empty key and B give "A,B". The cite command is taken from the first reference's project
        /// settings, even when that reference has no key. An override placeholder applies only when
        /// exactly one is supplied.
        /// </summary>
        public void InsertPlaceholders(object textEditorInstance, IList<Reference> references, IList<String> overridingPlaceholders, bool asFootnote = false)
        {
            if (references == null || !references.Any())
                return;

            var sb = new StringBuilder();
            foreach (var reference in references)
            {
                if (String.IsNullOrEmpty(reference.BibTeXKey))
                    continue;

                sb.Append(reference.BibTeXKey + ",");
            }

            // Drops the trailing comma. The length check leaves an empty string when no reference
            // had a key.
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);

            // Extract the bibTeXKeys from the references
            var bibTeXKey = sb.ToString();

            // The user might have overridden the placeholder, so check if we have one
            var overridingPlaceholder = overridingPlaceholders != null && overridingPlaceholders.Count == 1 ? overridingPlaceholders[0] : String.Empty;

			// Get the first reference's project's settings
			var citeCommand = (CiteCommand)references[0].Project.Engine.Settings.BibTeXCitationKey.LaTeXCiteCommands.ActiveTeXCommand;
			// Get the correctly formatted BibTeXKeys.
			bibTeXKey = citeCommand.Format(bibTeXKey, overridingPlaceholder);

            // Insert the placeholder
            InsertPlaceholder(bibTeXKey, asFootnote, EditorType);
        }

        /// <summary>
        /// Empty text does nothing. Any exception is tracked and swallowed, so callers get no
        /// failure signal.
        /// </summary>
        public static void InsertText(string text, AddressableTextEditorType preferredLaTeXEditor)
        {
            if (string.IsNullOrEmpty(text))
                return;

            try
            {
                if (preferredLaTeXEditor == AddressableTextEditorType.LyX)
                {
                   // Special case for LyX - if Pipe is available we use it
                   if (LyXPipeClient.TryConnect())
                   {
                       LyXPipeClient.InsertText(text);
                       return;
                   }
                }

                // Must be assigned before GetRunningLaTeXEditor, which reads only this static
                // field.
                _preferredLaTeXEditor = preferredLaTeXEditor;
                var process = GetRunningLaTeXEditor();
                if (process != null)
                {
                   // Clipboard Set + Retry
                    Clipboard.SetDataObject(new DataObject(DataFormats.Text, text), false, 10, 50);
                    var hwnd = process.MainWindowHandle;

                    // Without a main window there is nothing to activate, so the text is left only
                    // on the clipboard.
                    if (hwnd == IntPtr.Zero)
                    {
                        return;
                    }

                    NativeMethods.ActivateProcessByHandle(hwnd);
                    // The pause gives the activated window time to reach the foreground before
                    // keystrokes are sent.
                    Thread.Sleep(100);

                    // While Shift is held, the window is activated a second time and the code
                    // waits an extra 300 ms.
                    if (Control.ModifierKeys.HasFlag(Keys.Shift))
                    {
                        NativeMethods.ActivateProcessByHandle(hwnd);
                        Thread.Sleep(300);
                    }

                    // LyX without the pipe receives Ctrl+L, then a paste, then Escape, with
                    // re-activation and pauses between the steps.
                    if (preferredLaTeXEditor == AddressableTextEditorType.LyX)
                    {
                        NativeMethods.ActivateProcessByHandle(hwnd); Thread.Sleep(400);
                        SendKeys.SendWait("^l");
                        Thread.Sleep(400);
                        NativeMethods.ActivateProcessByHandle(hwnd);
                        SendKeys.SendWait("^v");
                        SendKeys.SendWait("{ESCAPE}");
                    }
                    else
                    {
                        // Insert
                        SendKeys.SendWait("^v"); // ctrl + v
                    }
                }
            }
            catch (Exception exception)
            {
                exception.Track();
            }
        }

		/// <summary>
		/// Overwrites the shared editor selector as a side effect, just as InsertText does.
		/// </summary>
		public static bool IsRunning(AddressableTextEditorType preferredLaTeXEditor)
		{
			_preferredLaTeXEditor = preferredLaTeXEditor;
			return GetRunningLaTeXEditor() != null;
		}
		#endregion


		/// <summary>
		/// Two nulls are equal, one null is unequal, and otherwise the editor types decide. The
		/// is-null checks avoid recursing into this operator.
		/// </summary>
		public static bool operator ==(AddressableTextEditor x, AddressableTextEditor y)
		{
			if (x is null && y is null)
				return true;
			if (x is null || y is null)
				return false;
			return x.EditorType == y.EditorType;
		}

		public static bool operator !=(AddressableTextEditor x, AddressableTextEditor y)
		{
			if (x is null && y is null)
				return false;
			if (x is null || y is null)
				return true;
			return x.EditorType != y.EditorType;
		}
		/// <summary>
		/// Per-instance icon caches filled on first use by InTextIcon and FootnoteIcon.
		/// </summary>
		private Bitmap _inTextIcon;
		private Bitmap _footnoteIcon;

		public override string ToString()
		{
			return EditorType.ToString();
		}
	}
}
