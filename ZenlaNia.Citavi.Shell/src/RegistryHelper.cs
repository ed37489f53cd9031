/*
 * Reads and writes per-user registry settings under HKEY_CURRENT_USER. These cover a stored
 * authority value, a saved date for a UTC conversion message, install paths kept by earlier
 * program generations, browser-control feature flags for citavi.exe, a custom citavi URI scheme,
 * and file type associations for project files and reference import formats. The association
 * methods create missing keys and rewrite open commands or icons whose values differ from the
 * current ones, so repeated calls keep entries pointing at the running assembly. The writers that
 * run at startup catch exceptions and report them through Track. RegisterCustomUriScheme, the
 * GetCitavi*ProgramPath methods and the LastUtcConversionMessageDate accessors let exceptions
 * propagate.
 */
using Microsoft.Win32;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;

namespace ZenlaNia.Citavi.Shell
{
	internal static class RegistryHelper
	{
		#region Fields

		/// <summary>
		/// These three fields are backing state for LazyInitializer: the cached value, a flag
		/// recording that evaluation has run, and the lock object the initializer creates on first
		/// use.
		/// </summary>
		static string _currentUserAuthority;
		static bool _currentUserAuthorityEvaluated;
		static object _currentUserSyncLock;
		/// <summary>
		/// Both strings are built on first read and then cached. Each build gives the same text, so
		/// a repeated build only redoes work.
		/// </summary>
		static string _citaviProjectFileIconPath;
		static string _commandValue;

		#endregion Fields

		#region Properties

		internal static string CurrentUserAuthority
		{
			get
			{
                // The overload with the flag runs the factory once, under the lock, and caches a
                // null result as well. A missing key or value is therefore not re-read on later
                // accesses.
                return LazyInitializer.EnsureInitialized(
                    ref _currentUserAuthority,
                    ref _currentUserAuthorityEvaluated,
                    ref _currentUserSyncLock,
                    () =>
                    {
                        try
                        {
                            var subKeyPath = @"Software\ZenlaNia Software\Citavi 7";
                            RegistryKey citaviKey = Registry.CurrentUser.OpenSubKey(subKeyPath);
                            if (citaviKey == null)
                                return null;

                            object value = citaviKey.GetValue("Authority");
                            // A value of any registry type comes back through ToString, and an
                            // absent value yields null.
                            return value?.ToString();
                        }
                        catch (Exception exception)
                        {
                            exception.Track(subdescription: "Error when reading Authority from registry.");
                            return null;
                        }
                    });
            }
		}
		private static string CitaviProjectFileIconPath
		{
			get
			{
				if (_citaviProjectFileIconPath == null)
				{
					// Produces the DefaultIcon form of a quoted DLL path in the startup folder
					// followed by ",0", which selects the first icon resource in that file.
					_citaviProjectFileIconPath = string.Format("\"{0}\",0", Path.Combine(Application.StartupPath, "ZenlaNia.Citavi.Icons.dll"));
				}
				return _citaviProjectFileIconPath;
			}
		}

		private static string CommandValue
		{
			get
			{
				if (_commandValue == null)
				{
					// This is the shell open command: the quoted path of the executing assembly,
					// then "%1", which Windows replaces with the opened file or URI.
					_commandValue = "\"" + Assembly.GetExecutingAssembly().Location + "\" \"%1\"";
				}
				return _commandValue;
			}
		}

		internal static DateTime? LastUtcConversionMessageDate
		{
			get
			{
				using (var key = Registry.CurrentUser.OpenSubKey(@"Software\ZenlaNia Software\Citavi 7"))
				{
					if (key == null)
						return null;

					var obj = key.GetValue("LastUtcConversionMessageDate");
					// The value is parsed with the invariant culture, the same culture the setter
					// writes with, so it round-trips to whole seconds regardless of the user's
					// locale.
					return (obj != null) ? Convert.ToDateTime(obj, CultureInfo.InvariantCulture) : (DateTime?)null;
				}
			}
			set
			{
				// The setter creates the key if needed. Assigning null deletes the value, and the
				// false argument keeps that silent when the value is already absent.
				using (var key = Registry.CurrentUser.CreateSubKey("Software\\ZenlaNia Software\\Citavi 7"))
				{
					if (value.HasValue)
					{
						key.SetValue("LastUtcConversionMessageDate", value.Value.ToString(CultureInfo.InvariantCulture));
					}
					else
					{
						key.DeleteValue("LastUtcConversionMessageDate", false);
					}
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Sets the extension key's default value to a ProgID formed as "Citavi" + extension, for
		/// example ".x" becomes "Citavi.x", but only when the extension key is absent. An extension
		/// already registered elsewhere keeps its owner. After that, the ProgID, its
		/// shell\open\command chain and its DefaultIcon are made to exist and to carry the current
		/// command and icon path.
		/// </summary>
		static void AssociateCitaviFileExtension(string extension, string name)
		{
			try
			{
				var registryRootUser = Registry.CurrentUser.OpenSubKey(@"Software\Classes\", true);
				{
					if (registryRootUser.OpenSubKey(extension) == null)
					{
						registryRootUser.CreateSubKey(extension).SetValue(string.Empty, "Citavi" + extension);
					}

					// If any link of the chain is missing, the whole chain is written again.
					// CreateSubKey opens keys that already exist, so this also resets the display
					// name without duplicating anything.
					if (registryRootUser.OpenSubKey("Citavi" + extension) == null ||
						registryRootUser.OpenSubKey("Citavi" + extension + @"\shell") == null ||
						registryRootUser.OpenSubKey("Citavi" + extension + @"\shell\open") == null ||
						registryRootUser.OpenSubKey("Citavi" + extension + @"\shell\open\command") == null)
					{
						registryRootUser.CreateSubKey("Citavi" + extension).SetValue(string.Empty, name);
						registryRootUser.CreateSubKey("Citavi" + extension + @"\shell");
						registryRootUser.CreateSubKey("Citavi" + extension + @"\shell\open");
						registryRootUser.CreateSubKey("Citavi" + extension + @"\shell\open\command").SetValue(string.Empty, CommandValue);
					}

					// This separate check rewrites the command when the assembly's location has
					// changed, even though the chain already existed.
					if (registryRootUser.OpenSubKey("Citavi" + extension + @"\shell\open\command").GetValue(string.Empty).ToString() != CommandValue)
					{
						registryRootUser.CreateSubKey("Citavi" + extension + @"\shell\open\command").SetValue(string.Empty, CommandValue);
					}

					if (registryRootUser.OpenSubKey("Citavi" + extension + @"\DefaultIcon") == null)
					{
						registryRootUser.CreateSubKey("Citavi" + extension + @"\DefaultIcon");
					}

					// A missing icon value reads as an empty string, compares unequal and gets
					// written. The key is reopened writable because the earlier OpenSubKey calls
					// are read-only.
					if (registryRootUser.OpenSubKey("Citavi" + extension + @"\DefaultIcon").GetValue(string.Empty, string.Empty).ToString() != CitaviProjectFileIconPath)
					{
						registryRootUser.OpenSubKey("Citavi" + extension + @"\DefaultIcon", true).SetValue(string.Empty, CitaviProjectFileIconPath);
					}
				}
			}
			catch (Exception exception)
			{
				exception.Track(subdescription: "Error when writing AssociateFileExtension for extension", userProperty: extension);
			}
		}

		/// <summary>
		/// Import extensions are reclaimed: the extension key is rewritten whenever its ProgID or
		/// content type differs. For example, .ris is set to risfile with
		/// application/x-Research-Info-Systems. The ProgID gets its own name as display text plus
		/// the open command.
		/// </summary>
		static void AssociateImportFileExtension(string extension, string nameValue, string mimeValue)
		{
			try
			{
				var registryRootUser = Registry.CurrentUser.OpenSubKey(@"Software\Classes\", true);
				{
					if (registryRootUser.OpenSubKey(extension) == null ||
						(registryRootUser.OpenSubKey(extension).GetValue(string.Empty, string.Empty).ToString() != nameValue) ||
						(registryRootUser.OpenSubKey(extension).GetValue("Content Type", string.Empty).ToString() != mimeValue))
					{
						var keyForExtension = registryRootUser.CreateSubKey(extension);
						keyForExtension.SetValue(string.Empty, nameValue);
						keyForExtension.SetValue("Content Type", mimeValue);
					}

					if (registryRootUser.OpenSubKey(nameValue) == null ||
						registryRootUser.OpenSubKey(nameValue + @"\shell") == null ||
						registryRootUser.OpenSubKey(nameValue + @"\shell\open") == null ||
						registryRootUser.OpenSubKey(nameValue + @"\shell\open\command") == null)
					{
						registryRootUser.CreateSubKey(nameValue).SetValue(string.Empty, nameValue);
						registryRootUser.CreateSubKey(nameValue + @"\shell");
						registryRootUser.CreateSubKey(nameValue + @"\shell\open");
						registryRootUser.CreateSubKey(nameValue + @"\shell\open\command").SetValue(string.Empty, CommandValue);
					}

					if (registryRootUser.OpenSubKey(nameValue + @"\shell\open\command").GetValue(string.Empty, string.Empty).ToString() != CommandValue)
					{
						registryRootUser.CreateSubKey(nameValue + @"\shell\open\command").SetValue(string.Empty, CommandValue);
					}

					// The MIME database entry maps the content type back to the extension. It is
					// rewritten when it is missing or when it names another extension.
					if (registryRootUser.OpenSubKey(@"Mime\Database\Content Type\" + mimeValue) == null ||
						registryRootUser.OpenSubKey(@"Mime\Database\Content Type\" + mimeValue).GetValue("Extension", string.Empty).ToString() != extension)
					{
						registryRootUser.CreateSubKey(@"Mime\Database\Content Type\" + mimeValue).SetValue("Extension", extension);
					}
				}
			}
			catch (Exception exception)
			{
				exception.Track(subdescription: "Error when writing AssociateFileExtension for extension", userProperty: extension);
			}
		}

		/// <summary>
		/// Returns the Path value an earlier program generation stored under its own key, or null
		/// when the key or value is missing. The three methods below do the same for their own
		/// keys.
		/// </summary>
		public static string GetCitavi3ProgramPath()
		{
			var key = Registry.CurrentUser.OpenSubKey(@"Software\ZenlaNia Software\Citavi");
			if (key == null)
				return null;

			object value = key.GetValue("Path");
			return value?.ToString();
		}

		public static string GetCitavi4ProgramPath()
		{
			var key = Registry.CurrentUser.OpenSubKey(@"Software\ZenlaNia Software\Citavi 4");
			if (key == null)
				return null;

			object value = key.GetValue("Path");
			return value?.ToString();
		}

		public static string GetCitavi5ProgramPath()
		{
			var key = Registry.CurrentUser.OpenSubKey(@"Software\ZenlaNia Software\Citavi 5");
			if (key == null)
				return null;

			object value = key.GetValue("Path");
			return value?.ToString();
		}

		public static string GetCitavi6ProgramPath()
		{
			var key = Registry.CurrentUser.OpenSubKey(@"Software\ZenlaNia Software\Citavi 6");
			if (key == null)
				return null;

			object value = key.GetValue("Path");
			return value?.ToString();
		}

		/// <summary>
		/// Writes a per-executable FEATURE_BROWSER_EMULATION entry for citavi.exe, which sets the
		/// rendering mode of WebBrowser controls hosted in that process, as a DWORD. CreateSubKey
		/// reuses existing keys, so repeated runs only overwrite the value.
		/// </summary>
		internal static void ValidateBrowserEmulation()
		{
			try
			{
				const int coerceToIE = 11001;
				var path = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main", true);
				path = path.CreateSubKey("FeatureControl");
				path = path.CreateSubKey("FEATURE_BROWSER_EMULATION");
				path.SetValue("citavi.exe", coerceToIE, RegistryValueKind.DWord);
			}
			catch (Exception exception)
			{
				exception.Track(SeverityLevel.Error);
			}
		}

		/// <summary>
		/// Uses the same key chain as the emulation setting, with FEATURE_96DPI_PIXEL set to 1 for
		/// citavi.exe.
		/// </summary>
		internal static void EnableBrowserFeature96DPI()
		{
			try
			{
				var path = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main", true);
				path = path.CreateSubKey("FeatureControl");
				path = path.CreateSubKey("FEATURE_96DPI_PIXEL");
				path.SetValue("citavi.exe", 1, RegistryValueKind.DWord);
			}
			catch (Exception exception)
			{
				exception.Track(SeverityLevel.Error);
			}
		}

		/// <summary>
		/// Records the executing assembly's location as Path, and also under Wow6432Node in a
		/// 64-bit process. It then associates four project extensions and seven import formats.
		/// Each association catches its own errors, so one failing extension does not stop the
		/// others. The outer catch covers the Path writes.
		/// </summary>
		internal static void ValidateFileExtensions()
		{
			try
			{
				string citaviLocation = Assembly.GetExecutingAssembly().Location;
				//Store the location of the current user
				Registry.CurrentUser.CreateSubKey(@"Software\ZenlaNia Software\Citavi 7").SetValue("Path", citaviLocation);
				if (Environment.Is64BitProcess)
					Registry.CurrentUser.CreateSubKey(@"Software\Wow6432Node\ZenlaNia Software\Citavi 7\").SetValue("Path", citaviLocation);
				//we are missing "citavi", because it is a protocol

				//Associate exsiting Citavi File Types
				AssociateCitaviFileExtension(FileDialogFilters.CitaviDefaultExtension, "Citavi Project");
				AssociateCitaviFileExtension(FileDialogFilters.CitaviDBServerConnectionFileExtension, "Citavi DBServer Project");
				AssociateCitaviFileExtension(FileDialogFilters.CitaviBackupExtension, "Citavi Project Backup");
				AssociateCitaviFileExtension(FileDialogFilters.CitaviArchiveExtension, "Citavi Project Archive");

				//Associate exsiting single Reference Files
				AssociateImportFileExtension(".ris", "risfile", "application/x-Research-Info-Systems");
				AssociateImportFileExtension(".bib", "bibfile", "application/x-BibTeX");
				AssociateImportFileExtension(".bibtex", "bibtextfile", "application/x-BibTeX-file");
				AssociateImportFileExtension(".enw", "enwfile", "application/x-endnote-refer");
				AssociateImportFileExtension(".endnote", "endnotefile", "application/x-endnote-refer-2");
				AssociateImportFileExtension(".ovd", "OvidSP File", "application/x-OvidSP");
				AssociateImportFileExtension(".nbib", "PubMed File", "application/x-PubMed");
			}
			catch (Exception exception)
			{
				exception.Track(SeverityLevel.Warning);
			}
		}

		/// <summary>
		/// Registers the citavi URI scheme for the current user. The scheme key gets the default
		/// value "URL:citavi", an empty "URL Protocol" value, and a shell\open\command that runs
		/// the executing assembly with the URI as "%1". Existing keys are reused, and the values
		/// are overwritten on every call.
		/// </summary>
		internal static void RegisterCustomUriScheme()
		{
			string scheme = "citavi";
			string classesPath = @"Software\Classes";
			string schemePath = classesPath + @"\" + scheme;
			string schemeName = "URL:" + scheme;
			string schemeDefault = "";
			string shell = @"shell";
			string shellOpen = "open";
			string shellOpenCommand = "command";
			string shellOpenCommandDefault = "";
			string shellOpenCommandValue = "\"{0}\" \"%1\"";
			string shellOpenCommandCitavi = string.Format(shellOpenCommandValue, Assembly.GetExecutingAssembly().Location);
			string urlProtocol = @"URL Protocol";
			string nothing = "";

			// Register the scheme only for the current user.
			using (RegistryKey classesKey = Registry.CurrentUser.CreateSubKey(classesPath, true))
			using (RegistryKey schemeKey = classesKey.OpenSubKey(scheme, true) ?? classesKey.CreateSubKey(scheme, true))
			{
				schemeKey.SetValue(schemeDefault, schemeName);
				schemeKey.SetValue(urlProtocol, nothing);       // this is what identifies this as a custom URI

				using (RegistryKey shellKey = schemeKey.OpenSubKey(shell, true) ?? schemeKey.CreateSubKey(shell, true))
				using (RegistryKey openKey = shellKey.OpenSubKey(shellOpen, true) ?? shellKey.CreateSubKey(shellOpen, true))
				using (RegistryKey commandKey = openKey.OpenSubKey(shellOpenCommand, true) ?? openKey.CreateSubKey(shellOpenCommand, true))
				{
					commandKey.SetValue(shellOpenCommandDefault, shellOpenCommandCitavi);
				}
			}
		}

		#endregion Methods
	}
}
