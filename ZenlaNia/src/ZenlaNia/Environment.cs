using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;

namespace ZenlaNia
{
	/// <summary>
	/// The program's environment: version, fonts, services, folders and the marshalling of events to the UI thread.
	/// Inside the ZenlaNia namespaces this class stands in front of <see cref="System.Environment"/>, so the members of
	/// that class that the program uses are passed through here.
	/// </summary>
	public static class Environment
	{
		#region Fields

		static Version _informationalVersion;
		static string _informationalVersionText;
		static Font _defaultFont;
		static Font _defaultFontForRtf;

		#endregion

		#region Services

		/// <summary>
		/// The services registered at start-up.
		/// </summary>
		public static IServiceProvider ServiceProvider { get; private set; } = new ServiceCollection().BuildServiceProvider();

		/// <summary>
		/// Builds <see cref="ServiceProvider"/> from <paramref name="services"/>.
		/// </summary>
		public static void RegisterServices(IServiceCollection services)
		{
			if (services == null) throw new ArgumentNullException(nameof(services));
			ServiceProvider = services.BuildServiceProvider();
		}

		#endregion

		#region Version

		/// <summary>
		/// The program's version (from its informational version, else its assembly version).
		/// </summary>
		public static Version InformationalVersion
		{
			get
			{
				if (_informationalVersion == null) ReadVersion();
				return _informationalVersion;
			}
		}

		public static int DisplayVersionMajor => InformationalVersion.Major;

		/// <summary>
		/// The kind of build, from the suffix of the informational version ("-alpha", "-beta", "-preview", "-demo").
		/// </summary>
		public static BuildType Build
		{
			get
			{
				if (_informationalVersion == null) ReadVersion();
				var text = _informationalVersionText ?? string.Empty;
				foreach (var buildType in new[] { BuildType.Alpha, BuildType.Beta, BuildType.Preview, BuildType.Demo })
				{
					if (text.IndexOf(buildType.ToString(), StringComparison.OrdinalIgnoreCase) >= 0) return buildType;
				}
				return _informationalVersion.Major == 0 ? BuildType.Unknown : BuildType.Release;
			}
		}

		public static void ResetVersionCache()
		{
			_informationalVersion = null;
			_informationalVersionText = null;
		}

		static void ReadVersion()
		{
			var assembly = Assembly.GetEntryAssembly() ?? typeof(Environment).Assembly;
			_informationalVersionText = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
			var match = Regex.Match(_informationalVersionText ?? string.Empty, @"^\d+(\.\d+){1,3}");
			_informationalVersion = match.Success ? new Version(match.Value) : assembly.GetName().Version ?? new Version(0, 0);
		}

		#endregion

		#region State

		/// <summary>
		/// True while a designer hosts the code.
		/// </summary>
		public static bool DesignTime => System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime
			|| string.Equals(Process.GetCurrentProcess().ProcessName, "devenv", StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// Whether verbose log lines are written.
		/// </summary>
		public static bool VerboseLogging { get; set; }

		/// <summary>
		/// The date stored for "no date".
		/// </summary>
		public static readonly DateTime NullDate = new DateTime(1900, 1, 1);

		/// <summary>
		/// The kind of drive the program runs from (removable for an installation on a USB stick).
		/// </summary>
		public static DriveType DriveType
		{
			get
			{
				try
				{
					var root = Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory);
					return string.IsNullOrEmpty(root) ? DriveType.Unknown : new DriveInfo(root).DriveType;
				}
				catch (ArgumentException)
				{
					return DriveType.Unknown;
				}
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// The UI thread's context (set on that thread); events are raised there.
		/// </summary>
		public static WindowsFormsSynchronizationContext WindowsFormsSynchronizationContext
		{
			get => _windowsFormsSynchronizationContext;
			set
			{
				_windowsFormsSynchronizationContext = value;
				_uiThread = Thread.CurrentThread;
			}
		}
		static WindowsFormsSynchronizationContext _windowsFormsSynchronizationContext;
		static Thread _uiThread;

		/// <summary>
		/// Runs <paramref name="callback"/> on the UI thread and waits for it; without a UI context, on the UI thread, or once
		/// that thread has ended (where Mono's Send would wait for ever), it runs at once.
		/// </summary>
		public static void SendEvent(SendOrPostCallback callback)
		{
			var context = WindowsFormsSynchronizationContext;
			if (context == null || SynchronizationContext.Current == context || !_uiThread.IsAlive) callback(null);
			else context.Send(callback, null);
		}

		#endregion

		#region Fonts

		public static Font DefaultFont
		{
			get => _defaultFont ?? (_defaultFont = SystemFonts.MessageBoxFont ?? Control.DefaultFont);
			set => _defaultFont = value;
		}

		static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Font> DerivedFonts = new System.Collections.Concurrent.ConcurrentDictionary<string, Font>();

		/// <summary>
		/// A font derived from <see cref="DefaultFont"/>, made once per style and size and shared (callers must not dispose it).
		/// </summary>
		static Font Derive(System.Drawing.FontStyle style, float sizeFactor = 1f) =>
			DerivedFonts.GetOrAdd(DefaultFont.Name + "|" + DefaultFont.SizeInPoints + "|" + style + "|" + sizeFactor,
				key => new Font(DefaultFont.FontFamily, DefaultFont.SizeInPoints * sizeFactor, style));

		public static Font DefaultFontBold => Derive(System.Drawing.FontStyle.Bold);
		public static Font DefaultFontItalic => Derive(System.Drawing.FontStyle.Italic);
		public static Font DefaultFontBoldItalic => Derive(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
		public static Font DefaultFontUnderlined => Derive(System.Drawing.FontStyle.Underline);
		public static Font DefaultFontStrikeOut => Derive(System.Drawing.FontStyle.Strikeout);
		public static Font DefaultFontBoldStrikeOut => Derive(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Strikeout);
		public static Font DefaultFontItalicStrikeOut => Derive(System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Strikeout);
		public static Font DefaultFontBoldItalicStrikeOut => Derive(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Strikeout);
		public static Font DefaultTitleFont => Derive(System.Drawing.FontStyle.Bold, 1.5f);
		public static Font DefaultSubtitleFont => Derive(System.Drawing.FontStyle.Bold, 1.2f);

		/// <summary>
		/// The font new rich text starts with.
		/// </summary>
		public static Font DefaultFontForRtf
		{
			get => _defaultFontForRtf ?? (_defaultFontForRtf = CreateFont("Segoe UI", 9f));
			set => _defaultFontForRtf = value;
		}

		/// <summary>
		/// A regular font of <paramref name="familyName"/>, or of the default font's family when that family is not installed.
		/// </summary>
		public static Font CreateFont(string familyName, float emSize)
		{
			if (emSize <= 0) emSize = DefaultFont.SizeInPoints;
			return IsFontFamilyInstalled(familyName) ? new Font(familyName, emSize) : new Font(DefaultFont.FontFamily, emSize);
		}

		public static bool IsFontFamilyInstalled(string familyName)
		{
			if (string.IsNullOrEmpty(familyName)) return false;
			using (var fonts = new InstalledFontCollection())
			{
				return fonts.Families.Any(family => string.Equals(family.Name, familyName, StringComparison.OrdinalIgnoreCase));
			}
		}

		/// <summary>
		/// Twips (1/1440 inch) per screen pixel, vertically.
		/// </summary>
		public static int TwipsPerPixelY
		{
			get
			{
				try
				{
					using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
					{
						return (int)Math.Round(1440 / graphics.DpiY);
					}
				}
				catch (NotSupportedException)
				{
					// No screen to ask: the usual 96 pixels per inch.
					return 15;
				}
			}
		}

		/// <summary>
		/// Whether the desktop composes windows (Aero); false where that cannot be asked.
		/// </summary>
		public static bool IsAeroActive
		{
			get
			{
				if (System.Environment.OSVersion.Platform != PlatformID.Win32NT || System.Environment.OSVersion.Version.Major < 6) return false;
				try
				{
					return DwmIsCompositionEnabled(out var enabled) == 0 && enabled;
				}
				catch (DllNotFoundException)
				{
					return false;
				}
				catch (EntryPointNotFoundException)
				{
					return false;
				}
			}
		}

		[DllImport("dwmapi.dll")]
		static extern int DwmIsCompositionEnabled(out bool enabled);

		#endregion

		#region Environment variables

		const string CurrentDriveVariable = "%CurrentDrive%";

		static readonly string[] CollapsibleVariables = { "LOCALAPPDATA", "APPDATA", "ProgramData", "PUBLIC", "USERPROFILE", "ProgramFiles(x86)", "ProgramFiles", "SystemRoot", "TEMP" };

		/// <summary>
		/// Expands %variables% and %CurrentDrive% (the root of the drive the program runs from).
		/// </summary>
		public static string ExpandEnvironmentVariables(string path)
		{
			if (string.IsNullOrEmpty(path)) return path;
			if (path.IndexOf(CurrentDriveVariable, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				var root = Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory) ?? string.Empty;
				path = Regex.Replace(path, Regex.Escape(CurrentDriveVariable) + @"\\?", root.Replace("$", "$$"), RegexOptions.IgnoreCase);
			}
			return System.Environment.ExpandEnvironmentVariables(path);
		}

		/// <summary>
		/// Expands the variables in <paramref name="path"/>; <c>Success</c> is false when a variable remains unknown.
		/// </summary>
		public static (string ExpandedPath, bool Success) ExpandEnvironmentVariablesWithCheck(string path)
		{
			var expanded = ExpandEnvironmentVariables(path);
			var success = string.IsNullOrEmpty(expanded) || !Regex.IsMatch(expanded, @"%[^%\\/:*?""<>|]+%");
			return (expanded, success);
		}

		/// <summary>
		/// Puts variables in place of known folders at the start of <paramref name="path"/>, so that the path holds for other users and versions.
		/// </summary>
		public static string CollapseEnvironmentVariables(string path)
		{
			if (string.IsNullOrEmpty(path)) return path;
			foreach (var variable in CollapsibleVariables)
			{
				var value = System.Environment.GetEnvironmentVariable(variable);
				if (string.IsNullOrEmpty(value)) continue;
				value = value.TrimEnd('\\', '/');
				if (path.Equals(value, StringComparison.OrdinalIgnoreCase) || path.StartsWith(value + "\\", StringComparison.OrdinalIgnoreCase) || path.StartsWith(value + "/", StringComparison.OrdinalIgnoreCase))
				{
					return "%" + variable + "%" + path.Substring(value.Length);
				}
			}
			return path;
		}

		#endregion

		#region Folders and processes

		/// <summary>
		/// The folders that sync clients (OneDrive, Dropbox …) keep on this computer.
		/// </summary>
		public static Dictionary<SyncFolderType, string> GetInstalledSyncFolders()
		{
			var folders = new Dictionary<SyncFolderType, string>();
			void Add(SyncFolderType type, string folder)
			{
				if (!string.IsNullOrEmpty(folder) && !folders.ContainsKey(type) && Directory.Exists(folder)) folders.Add(type, folder);
			}

			Add(SyncFolderType.OneDrive, System.Environment.GetEnvironmentVariable("OneDriveConsumer") ?? System.Environment.GetEnvironmentVariable("OneDrive"));
			Add(SyncFolderType.OneDriveCommercial, System.Environment.GetEnvironmentVariable("OneDriveCommercial"));

			var userProfile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
			foreach (var infoFile in new[] { System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) }
				.Select(folder => Path.Combine(folder, "Dropbox", "info.json")).Where(File.Exists))
			{
				var match = Regex.Match(File.ReadAllText(infoFile), "\"path\"\\s*:\\s*\"(?<path>[^\"]+)\"");
				if (match.Success) Add(SyncFolderType.Dropbox, Regex.Unescape(match.Groups["path"].Value));
			}
			Add(SyncFolderType.GoogleDrive, Path.Combine(userProfile, "Google Drive"));
			Add(SyncFolderType.Box, Path.Combine(userProfile, "Box"));
			Add(SyncFolderType.ICloudDrive, Path.Combine(userProfile, "iCloudDrive"));
			return folders;
		}

		/// <summary>
		/// Opens a file or an address with the program the shell assigns to it.
		/// </summary>
		public static Process StartProcess(string fileName) => Process2.Start(fileName);

		#endregion

		#region System.Environment

		public static string NewLine => System.Environment.NewLine;

		public static string MachineName => System.Environment.MachineName;

		public static string UserName => System.Environment.UserName;

		public static string UserDomainName => System.Environment.UserDomainName;

		public static OperatingSystem OSVersion => System.Environment.OSVersion;

		public static bool Is64BitProcess => System.Environment.Is64BitProcess;

		public static int TickCount => System.Environment.TickCount;

		public static string CurrentDirectory
		{
			get => System.Environment.CurrentDirectory;
			set => System.Environment.CurrentDirectory = value;
		}

		public static string GetFolderPath(SpecialFolder folder) => System.Environment.GetFolderPath((System.Environment.SpecialFolder)folder);

		public static string GetFolderPath(System.Environment.SpecialFolder folder) => System.Environment.GetFolderPath(folder);

		/// <summary>
		/// The values of <see cref="System.Environment.SpecialFolder"/>, named here so that <c>Environment.SpecialFolder</c> works inside the ZenlaNia namespaces.
		/// </summary>
		public enum SpecialFolder
		{
			Desktop = 0,
			Programs = 2,
			MyDocuments = 5,
			Personal = 5,
			Favorites = 6,
			Startup = 7,
			Recent = 8,
			SendTo = 9,
			StartMenu = 11,
			MyMusic = 13,
			MyVideos = 14,
			DesktopDirectory = 16,
			MyComputer = 17,
			NetworkShortcuts = 19,
			Fonts = 20,
			Templates = 21,
			CommonStartMenu = 22,
			CommonPrograms = 23,
			CommonStartup = 24,
			CommonDesktopDirectory = 25,
			ApplicationData = 26,
			PrinterShortcuts = 27,
			LocalApplicationData = 28,
			InternetCache = 32,
			Cookies = 33,
			History = 34,
			CommonApplicationData = 35,
			Windows = 36,
			System = 37,
			ProgramFiles = 38,
			MyPictures = 39,
			UserProfile = 40,
			SystemX86 = 41,
			ProgramFilesX86 = 42,
			CommonProgramFiles = 43,
			CommonProgramFilesX86 = 44,
			CommonTemplates = 45,
			CommonDocuments = 46,
			CommonAdminTools = 47,
			AdminTools = 48,
			CommonMusic = 53,
			CommonPictures = 54,
			CommonVideos = 55,
			Resources = 56,
			LocalizedResources = 57,
			CommonOemLinks = 58,
			CDBurning = 59
		}

		#endregion
	}
}
