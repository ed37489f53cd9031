/*
 * Turns the process command line into startup settings. The static constructor copies the
 * arguments and strips "/log" first. Initialize then strips the other recognised switches, pushing
 * some of them into CitaviEngine, Environment or FormBase. It reads what remains as a cloud
 * project name, a backup path, a project file or an import file. Args keeps the untouched array
 * while the working list shrinks, and the parsed properties keep their defaults until Initialize
 * has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using System.Linq;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public static class CommandLineArgs
	{
		#region Fields (5) 

		/// <summary>
		/// Full, unmodified result of GetCommandLineArgs, exposed through Args.
		/// </summary>
		private static string[]      _args;
		/// <summary>
		/// Working copy from which each recognised switch is removed, so that only file or project
		/// arguments reach the loop at the end of Initialize.
		/// </summary>
		private static List<string> _commandLineArgs;

		private static bool          _additionalHotKeys;
		private static bool          _allowMultipleInstances;
		private static bool          _firstStart;
		private static bool          _log;
		private static bool          _garretraInternal;

		#endregion Fields 

		#region Constructors (1) 

		static CommandLineArgs()
		{
			_args = System.Environment.GetCommandLineArgs();
			_commandLineArgs = new List<string>(_args);

			//Get "/log" right at the beginning so it isn't treated as a file
			string logArgument = _commandLineArgs.Find((arg) => StringComparer.OrdinalIgnoreCase.Compare(arg, "/log") == 0);
			if (logArgument != null)
			{
				// Going through the setter also switches the telemetry client to its global scope.
				Log = true;
				_commandLineArgs.Remove(logArgument);
			}
		}

		#endregion Constructors 

		#region Properties (13) 

		public static bool AdditionalHotKeys
		{
			get { return _additionalHotKeys; }
			private set
			{
				_additionalHotKeys = value;
				CitaviEngine.AdditionalHotKeys = value;
			}
		}

		public static bool AllowMultipleInstances
		{
			get { return _allowMultipleInstances; }
		}

		public static string[] Args
		{
			get { return _args; }
		}

		internal static string BackupFilePath { get; private set; }

		public static string DirectImport { get; internal set; }

		public static bool FirstStart
		{
			get { return _firstStart; }
		}

		public static bool Log
		{
			get
			{
				return _log;
			}
			private set
			{
				_log = value;
				// Only true changes the telemetry scope; setting false leaves the scope as it was.
				if (_log)
				{
					((IDesktopTelemetryClient)ApplicationInsights.Telemetry.Client).SetGlobalScope(ZenlaNia.ApplicationInsights.TelemetryScope.Citavi);
				}
			}
		}

		internal static  bool GarretraInternal
		{
			get
			{
				return _garretraInternal;
			}
			private set
			{
				_garretraInternal = value;
				CitaviEngine.GarretraInternal = value;
			}
		}

		public static string StartupProjectPath { get; private set; }

		#endregion Properties 

		#region Methods (1) 

		public static void Initialize()
		{
			//within one method to ensure the correct order
			string arguments = _commandLineArgs.Where((arg) => StringComparer.OrdinalIgnoreCase.Compare(arg, "/additionalHotKeys") == 0).FirstOrDefault();
			if (arguments != null)
			{
				// The setter also forwards the flag to CitaviEngine, so it is set through the
				// property rather than the field.
				AdditionalHotKeys = true;
				_commandLineArgs.Remove(arguments);
			}

			arguments = _commandLineArgs.Where((arg) => StringComparer.OrdinalIgnoreCase.Compare(arg, "/allowMultipleInstances") == 0).FirstOrDefault();
			if (arguments != null)
			{
				_allowMultipleInstances = true;
				_commandLineArgs.Remove(arguments);
			}

			// Matched by prefix, so any argument beginning with "/defaultFont" is consumed, even a
			// malformed one.
			arguments = _commandLineArgs.Where((arg) => arg.StartsWith("/defaultFont", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
			if (arguments != null)
			{
				//this argument is in the format: /defaultFont:Arial,10.0
				string[] splittedByColon = arguments.Split(new[] { ':' });
				if (splittedByColon.Length == 2)
				{
					string[] fontTokens = splittedByColon[1].Trim().Split(new[] { ',' });
					if (fontTokens.Length == 2)
					{
						string fontFamily = fontTokens[0].Trim();
						float fontSize;

						// Invariant culture with only a decimal point allowed, so "10.5" parses
						// under every UI language, while signs or thousands separators fail.
						if (string.IsNullOrEmpty(fontFamily) == false && float.TryParse(fontTokens[1], NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out fontSize))
						{
							Font defaultFont = new Font(fontFamily, fontSize);
							Environment.DefaultFont = defaultFont;
						}

					}
				}
				// Removed whether or not the font was applied.
				_commandLineArgs.Remove(arguments);
			}

			arguments = _commandLineArgs.Where((arg) => StringComparer.OrdinalIgnoreCase.Compare(arg, "/firststart") == 0).FirstOrDefault();
			if (arguments != null)
			{
				_firstStart = true;
				_commandLineArgs.Remove(arguments);
			}

			arguments = _commandLineArgs.Where((arg) => StringComparer.OrdinalIgnoreCase.Compare(arg, "/noFading") == 0).FirstOrDefault();
			if (arguments != null)
			{
				FormBase.FadingDisabled = true;
				_commandLineArgs.Remove(arguments);
			}

			arguments = _commandLineArgs.Where((arg) => StringComparer.OrdinalIgnoreCase.Compare(arg, "/garretraInternal") == 0).FirstOrDefault();
			if (arguments != null)
			{
				GarretraInternal = true;
				_commandLineArgs.Remove(arguments);
			}

			if (_commandLineArgs.Any() == false) return;

			foreach (var arg in _commandLineArgs)
			{
				// Every remaining argument is traced before it is classified.
				ApplicationInsights.Telemetry.TrackTrace("Command Line Arguments", SeverityLevel.Information, new("Argument", arg));

				if (CloudCSBuilder.CloudProjectNameRegex.IsMatch(arg))
				{
					StartupProjectPath = arg;                    // This is a groupId+projectName thing, like: 80+asdfasf
				}
				else
				{
					string extension = Path.GetExtension(arg);
					// Backup and archive files both set BackupFilePath to the full path and the
					// loop continues, so a later argument can still set the project or the import.
					if (extension.Equals(FileDialogFilters.CitaviBackupExtension, StringComparison.OrdinalIgnoreCase))
					{
						var info = new FileInfo(arg);
						BackupFilePath = info.FullName;
					}
					else if (extension.Equals(FileDialogFilters.CitaviArchiveExtension, StringComparison.OrdinalIgnoreCase))
					{
						var info = new FileInfo(arg);
						BackupFilePath = info.FullName;
					}
					else if (extension.Equals(FileDialogFilters.CitaviDefaultExtension, StringComparison.OrdinalIgnoreCase) || extension.Equals(FileDialogFilters.CitaviDBServerConnectionFileExtension, StringComparison.OrdinalIgnoreCase))
					{
						// A project or server connection file becomes the start project only if it
						// exists. FileInfo throws on a malformed path; the argument is then
						// unescaped (e.g. "%20" to a space) and tried again, and a second failure
						// is only reported to telemetry.
						try
						{
							var info = new FileInfo(arg);
							if (info.Exists) StartupProjectPath = info.FullName;
						}
						catch
						{
							var test = UriUtility.UnescapeDataString(arg);
							try
							{
								var info = new FileInfo(test);
								if (info.Exists) StartupProjectPath = info.FullName;
							}
							catch (Exception ex)
							{
								ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled, new("Description", "Invalid file path."), new("test", test), new("extension", extension));
							}
						}

						// The first project-file argument ends the loop, so anything after it is
						// ignored.
						break;
					}
					else if (arg.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) == false)
					{
						//This can be a BibTeX file, a CSL style, a translator, ...
						DirectImport = arg;
						// As with a project file, the first import argument ends the loop.
						break;
					}
				}
			}
		}

		#endregion Methods 
	}
}
