/*
 * Coordinates a full install or uninstall of the main application and its three pickers by driving
 * CitaviInstaller, PickerInstaller and their four transaction lists. The constructor hooks one
 * handler to all of their progress events, so callers only subscribe to ProgressEvent, and both
 * run methods unhook it at the end. Callers set InstallPath, InstallOptions and any per-AppType
 * file paths first, then call RunInstallation or RunUninstallation once. Installation prepares
 * each part, commits the transactions in a fixed order, cleans them up, and may record the chosen
 * options under the uninstall registry key for later runs.
 */
using Microsoft.Win32;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using ZenlaNia.Installer.Definitions;
using ZenlaNia.Installer.Library.Transaction;

namespace ZenlaNia.Installer.Library
{
	public class MainInstaller
	{
		#region Fields

		/// <summary>
		/// Root folder handed to CitaviInstaller for install and uninstall, and written as both
		/// InstallPath and InstallLocation in the uninstall key.
		/// </summary>
		string _installPath;
		Assembly _zipAssembly;
		/// <summary>
		/// Flag set that steers every step; it defaults to both shortcuts plus the main install.
		/// PickerInstaller.PrepareInstallation receives it by ref and may change it, and
		/// WriteUninstallRegistryKey can replace it with the merged registry set.
		/// </summary>
		InstallOptions _installOptions = InstallOptions.CreateDesktopShortcut | InstallOptions.CreateQuicklanchShortCut | InstallOptions.InstallCitavi;
		/// <summary>
		/// Source file path per application, passed to the Prepare calls.
		/// </summary>
		Dictionary<AppType, string> _installFileStreams = new Dictionary<AppType, string>();

		#endregion

		#region Events

		public event ProgressEventHandler ProgressEvent;

		#endregion

		#region Constructors

		public MainInstaller()
		{
			// Loads the SharpZipLib assembly from the Files resource into the current AppDomain
			// when the installer is built.
			_zipAssembly = AppDomain.CurrentDomain.Load(ZenlaNia.Installer.Properties.Files.ICSharpCode_SharpZipLib);
			// Subscribes once per instance; after a run method calls Listen(false), events from
			// the sub-installers no longer reach this instance's subscribers.
			Listen(true);
		}

		#endregion

		#region Properties

		public bool EnableTrace
		{
			get
			{
				return Diagnostics.EnableTrace;
			}
			set
			{
				Diagnostics.EnableTrace = value;
			}
		}

		public InstallOptions InstallOptions
		{
			get
			{
				return _installOptions;
			}
			set
			{
				_installOptions = value;
			}
		}

		public string InstallPath
		{
			get
			{
				return _installPath;
			}
			set
			{
				_installPath = value;
			}
		}

		#endregion

		#region Methods

		public void AddInstallFileStream(AppType appType, string path)
		{
			// A second call for the same AppType replaces the earlier path instead of throwing on
			// a duplicate key.
			if (_installFileStreams.ContainsKey(appType))
				_installFileStreams.Remove(appType);

			_installFileStreams.Add(appType, path);
		}

		/// <summary>
		/// Removes the three stored values and then the uninstall subkey itself. DeleteValue with
		/// false ignores missing values, and any exception, such as DeleteSubKey refusing a key
		/// that still has child subkeys, is only traced.
		/// </summary>
		void DeleteUninstallRegistryKey()
		{
			try
			{
				RegistryKey key = Environment.UnInstallRegistryKey;
				if (key == null)
					return;

				key.DeleteValue("InstallOptions", false);
				key.DeleteValue("InstallPath", false);
				key.DeleteValue("USBInstallPath", false);
				Registry.LocalMachine.DeleteSubKey(Environment.UnInstallRegistryKeyPath);
			}
			catch (Exception ex)
			{
				Diagnostics.Trace(ex, "DeleteUninstallRegistryKey");
			}
		}

		/// <summary>
		/// Recursively deletes the picker folders under the user's temp path. Errors are swallowed,
		/// so if one deletion throws, the folders after it are left in place.
		/// </summary>
		void DeleteZipFiles()
		{
			try
			{
				string tempPath = Path.GetTempPath();

				if (Directory.Exists(Path.Combine(tempPath, "FirefoxPicker\\")))
					Directory.Delete(Path.Combine(tempPath, "FirefoxPicker\\"), true);

				if (Directory.Exists(Path.Combine(tempPath, "InternetExplorerPicker\\")))
					Directory.Delete(Path.Combine(tempPath, "InternetExplorerPicker\\"), true);

				if (Directory.Exists(Path.Combine(tempPath, "PdfPicker\\")))
					Directory.Delete(Path.Combine(tempPath, "PdfPicker\\"), true);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adds or removes OnProgressInternal on the transaction lists and sub-installers so their
		/// progress surfaces through ProgressEvent. Calling it with true twice would deliver each
		/// event twice.
		/// </summary>
		void Listen(bool start)
		{
			try
			{
				if (start)
				{
					CitaviInstaller.Transactions.ProgressEvent += OnProgressInternal;
					PickerInstaller.FirefoxPickerTransactions.ProgressEvent += OnProgressInternal;
					PickerInstaller.InternetExplorerPickerTransactions.ProgressEvent += OnProgressInternal;
					PickerInstaller.PdfPickerTransactions.ProgressEvent += OnProgressInternal;
					PickerInstaller.ProgressEvent += OnProgressInternal;
					CitaviInstaller.ProgressEvent += OnProgressInternal;
				}
				else
				{
					CitaviInstaller.Transactions.ProgressEvent -= OnProgressInternal;
					PickerInstaller.FirefoxPickerTransactions.ProgressEvent -= OnProgressInternal;
					PickerInstaller.InternetExplorerPickerTransactions.ProgressEvent -= OnProgressInternal;
					PickerInstaller.PdfPickerTransactions.ProgressEvent -= OnProgressInternal;
					PickerInstaller.ProgressEvent -= OnProgressInternal;
					CitaviInstaller.ProgressEvent -= OnProgressInternal;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns false if any commit reported an error or a step threw; errors returned by the
		/// Prepare calls are traced but do not change the result.
		/// </summary>
		public bool RunInstallation()
		{
			bool success = true;
			try
			{
				try
				{
					// Emptied first so that items left from an earlier run are not committed
					// again.
					CitaviInstaller.Transactions.Clear();
					PickerInstaller.FirefoxPickerTransactions.Clear();
					PickerInstaller.InternetExplorerPickerTransactions.Clear();
					PickerInstaller.PdfPickerTransactions.Clear();

					OnProgressInternal(this, new ProgressEventArgs(this, ProgressType.Start));

					Exception error;

					// The main application is prepared for either a normal or a USB install; the
					// pickers are prepared in every case.
					if ((_installOptions & InstallOptions.InstallCitavi) == InstallOptions.InstallCitavi ||
						(_installOptions & InstallOptions.InstallCitaviUSB) == InstallOptions.InstallCitaviUSB)
					{
						// Both branches pass null when no path is registered for AppType.Citavi,
						// since TryGetValue leaves the out value null.
						if (_installFileStreams.Count == 0)
						{
							error = CitaviInstaller.PrepareInstallation(_installPath, _installOptions, null);
						}
						else
						{
							string citaviFileStream;
							_installFileStreams.TryGetValue(AppType.Citavi, out citaviFileStream);
							error = CitaviInstaller.PrepareInstallation(_installPath, _installOptions, citaviFileStream);
						}

						if (error != null)
							Diagnostics.Trace(error);
					}

					// Options go by ref, so picker preparation can change _installOptions, which
					// the later uninstall and registry steps then read.
					error = PickerInstaller.PrepareInstallation(ref _installOptions, _installFileStreams);
					if (error != null)
						Diagnostics.Trace(error);

					// Commits run in a fixed order and each runs even if an earlier one failed;
					// success only records the failure.
					error = CitaviInstaller.Transactions.Commit();
					success &= error == null;
					if (error != null)
						Diagnostics.Trace(error);
					else
						Diagnostics.Trace("Install Citavi: Ok");

					// The Ok messages test InstallSettings.InstallOptions rather than
					// _installOptions, so a picker is reported only when that setting selects it.
					error = PickerInstaller.PdfPickerTransactions.Commit();
					success &= error == null;
					if (error != null)
						Diagnostics.Trace(error);
					else if ((InstallSettings.InstallOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker)
						Diagnostics.Trace("Install Pdf Picker: Ok");

					error = PickerInstaller.FirefoxPickerTransactions.Commit();
					success &= error == null;
					if (error != null)
						Diagnostics.Trace(error);
					else if ((InstallSettings.InstallOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker)
						Diagnostics.Trace("Install Firefox Picker: Ok");

					error = PickerInstaller.InternetExplorerPickerTransactions.Commit();
					success &= error == null;
					if (error != null)
						Diagnostics.Trace(error);
					else if ((InstallSettings.InstallOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker)
						Diagnostics.Trace("Install Internet Explorer Picker: Ok");

					// Runs after all commits and receives the options as possibly changed by
					// picker preparation.
					PickerInstaller.RunUninstallation(_installOptions);

					OnProgressInternal(this, new ProgressEventArgs(null, ProgressType.CleanUp));

					// Cleanup is reached only when nothing above threw.
					CitaviInstaller.Transactions.CleanUp();
					PickerInstaller.FirefoxPickerTransactions.CleanUp();
					PickerInstaller.InternetExplorerPickerTransactions.CleanUp();
					PickerInstaller.PdfPickerTransactions.CleanUp();

					// The uninstall key is skipped for USB installs and when
					// InstallSettings.WriteInstallSettingsToRegistry is false; an exception inside
					// WriteUninstallRegistryKey lands in the catch below and makes the result
					// false.
					if ((_installOptions & InstallOptions.InstallCitaviUSB) != InstallOptions.InstallCitaviUSB &&
						InstallSettings.WriteInstallSettingsToRegistry)
					{
						WriteUninstallRegistryKey();
					}

					DeleteZipFiles();
				}
				catch (Exception ex)
				{
					Diagnostics.Trace(ex);
					success = false;
				}
			}
			finally
			{
				// Runs on every path. The End event still reaches ProgressEvent subscribers after
				// Listen(false), because it is raised directly. Failures are traced rather than
				// thrown; the method returns false when a step threw or a commit failed.
				CitaviInstaller.DeleteCustomActionFiles();
				Listen(false);
				Diagnostics.StopTrace();
				OnProgressInternal(this, new ProgressEventArgs(null, ProgressType.End));
			}
			return success;
		}

		/// <summary>
		/// Uninstalls the main application from InstallPath, then the pickers selected by
		/// InstallOptions, then the uninstall registry key. It always returns true; exceptions are
		/// only traced, and a throw skips the remaining steps.
		/// </summary>
		public bool RunUninstallation()
		{
			try
			{
				try
				{
					OnProgressInternal(this, new ProgressEventArgs(this, ProgressType.Start));
					CitaviInstaller.RunUninstallation(_installPath);
					PickerInstaller.RunUninstallation(_installOptions);
					DeleteUninstallRegistryKey();
				}
				catch (Exception ex)
				{
					Diagnostics.Trace(ex, "RunUninstallation");
				}
			}
			finally
			{
				// End is raised here before Listen(false), the reverse of the order in
				// RunInstallation.
				OnProgressInternal(this, new ProgressEventArgs(null, ProgressType.End));
				Listen(false);
			}
			return true;
		}

		public bool ValidatePicker(PickerType pickerType)
		{
			return PickerInstaller.Validate(pickerType);
		}

		/// <summary>
		/// Merges this run's picker choices into the options already stored in the uninstall key,
		/// saves the result and returns whether the registry write committed.
		/// </summary>
		bool WriteUninstallRegistryKey()
		{
			InstallOptions registeredOptions = InstallOptions.None;

			RegistryKey key = Environment.UnInstallRegistryKey;
			if (key == null)
				key = Registry.LocalMachine.CreateSubKey(Environment.UnInstallRegistryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);

			// A missing value reads as "None"; a stored string that Enum.Parse cannot match throws
			// out of this method.
			registeredOptions = (InstallOptions)Enum.Parse(typeof(InstallOptions), key.GetValue("InstallOptions", "None").ToString());

			// When nothing is stored yet, the current options are saved unchanged. Example: stored
			// InstallCitavi|InstallFirefoxPicker with current RemoveFirefoxPicker|InstallPdfPicker
			// gives InstallCitavi|InstallPdfPicker; other current flags, such as the shortcut
			// flags, are replaced by the stored ones.
			if (registeredOptions != InstallOptions.None)
			{
				if ((InstallOptions & InstallOptions.RemoveFirefoxPicker) == InstallOptions.RemoveFirefoxPicker &&
					(registeredOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker)
				{
					registeredOptions &= ~InstallOptions.InstallFirefoxPicker;
				}
				else if ((InstallOptions & InstallOptions.InstallFirefoxPicker) == InstallOptions.InstallFirefoxPicker &&
					(registeredOptions & InstallOptions.InstallFirefoxPicker) != InstallOptions.InstallFirefoxPicker)
				{
					registeredOptions |= InstallOptions.InstallFirefoxPicker;
				}

				if ((InstallOptions & InstallOptions.RemoveInternetExplorerPicker) == InstallOptions.RemoveInternetExplorerPicker &&
					(registeredOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker)
				{
					registeredOptions &= ~InstallOptions.InstallInternetExplorerPicker;
				}
				else if ((InstallOptions & InstallOptions.InstallInternetExplorerPicker) == InstallOptions.InstallInternetExplorerPicker &&
					(registeredOptions & InstallOptions.InstallInternetExplorerPicker) != InstallOptions.InstallInternetExplorerPicker)
				{
					registeredOptions |= InstallOptions.InstallInternetExplorerPicker;
				}

				if ((InstallOptions & InstallOptions.RemovePdfPicker) == InstallOptions.RemovePdfPicker &&
					(registeredOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker)
				{
					registeredOptions &= ~InstallOptions.InstallPdfPicker;
				}
				else if ((InstallOptions & InstallOptions.InstallPdfPicker) == InstallOptions.InstallPdfPicker &&
					(registeredOptions & InstallOptions.InstallPdfPicker) != InstallOptions.InstallPdfPicker)
				{
					registeredOptions |= InstallOptions.InstallPdfPicker;
				}

				// Set through the property, so _installOptions itself changes, stays changed on
				// this instance, and is what gets written below.
				InstallOptions = registeredOptions;
			}

			var values = new Dictionary<string, string>();
			values.Add("InstallPath", _installPath);
			values.Add("InstallLocation", _installPath);
			values.Add("InstallOptions", _installOptions.ToString());

			Diagnostics.Trace("Write UninstallRegistryKey: " + _installOptions.ToString());

			// The values are written as one transaction item: a failed commit is rolled back and
			// false returned, and a successful one is cleaned up.
			var item = new RegistryTransactionItem(Registry.LocalMachine, Environment.UnInstallRegistryKeyPath, values);
			if (item.Commit() != null)
			{
				item.Rollback();
				return false;
			}

			item.CleanUp();
			return true;
		}

		/// <summary>
		/// Copies the delegate first so that a handler removed between the null check and the call
		/// cannot cause a null invocation.
		/// </summary>
		internal void OnProgressInternal(object sender, ProgressEventArgs e)
		{
			var handler = ProgressEvent;
			if (handler != null)
				handler(sender, e);
		}

		#endregion
	}
}
