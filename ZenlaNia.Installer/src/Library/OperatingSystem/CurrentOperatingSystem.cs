/*
 * Exposes the current culture, a cached Windows version class derived from
 * System.Environment.OSVersion, a process-name check and a volume's free space.
 */
using Microsoft.Win32;

using System;
using System.Diagnostics;
using System.Globalization;
using System.Management;

using ZenlaNia.Installer.Definitions;

namespace ZenlaNia.Installer.Library.OperatingSystem
{
	/// <summary>
	/// Selected information about the operating system the installer runs on.
	/// </summary>
	static internal class CurrentOperatingSystem
	{
		/// <summary>
		/// Gets the current culture information.
		/// </summary>
		internal static CultureInfo CurrentCulture
		{
			get
			{
				return CultureInfo.CurrentCulture;
			}
		}

		/// <summary>
		/// Gets the operating system type
		/// </summary>
		internal static OSType OSType
		{
			get
			{
				try
				{
					// Unknown doubles as the not-yet-computed marker, so a version matching no
					// branch below, such as major 10, stays Unknown and is recomputed on every
					// read.
					if (_osType != OSType.Unknown)
						return _osType;

					Version ver = System.Environment.OSVersion.Version;

					// Minor 0 gives Vista; every other 6.x, for example 6.1 or 6.2, gives Win7.
					if (ver.Major == 6)
					{
						// Vista specifics
						if (ver.Minor == 0)
							_osType = OSType.Vista;
						else
							_osType = OSType.Win7;
					}
					else if (ver.Major == 5)
					{
						// Windows XP
						_osType = OSType.XP;
					}
					else if (ver.Major < 4)
					{
						_osType = OSType.WinNT;
					}
					else if (ver.Major == 4)
					{
						// Example: 4.90 gives WinMe, 4.10 gives Win98 and 4.0 gives Win95.
						if (ver.Minor >= 90)
						{
							// Windows ME
							_osType = OSType.WinMe;
						}
						else if (ver.Minor < 90 && ver.Minor > 0)
						{
							// Win 98
							_osType = OSType.Win98;
						}
						else
						{
							// Win 95
							_osType = OSType.Win95;
						}
					}
					return _osType;
				}
				catch (Exception ex)
				{
					Diagnostics.Trace(ex);
					return OSType.Unknown;
				}
			}
		}

		static OSType _osType = OSType.Unknown;

		/// <summary>
		/// True when at least one process has that name; GetProcessesByName expects the name
		/// without the .exe extension.
		/// </summary>
		internal static bool IsProcessRunning(string processName)
		{
			var processes = Process.GetProcessesByName(processName);
			return processes.Length > 0;
		}

		/// <summary>
		/// Returns the volume's total free bytes in gigabytes, rounded to two decimals.
		/// </summary>
		internal static double GetFreeDiskSpace(string driveLetter)
		{
			UInt64 fb = 0;
			UInt64 tnob = 0;
			UInt64 tnofb;

			Native.GetDiskFreeSpaceEx(driveLetter, out fb, out tnob, out tnofb);

			// The first division is integer arithmetic: 5,368,709,120 bytes gives 5,242,880 here,
			// then 5120, then 5.0 on the next line.
			double freeSize = tnofb / 1024;

			freeSize = Math.Round(freeSize / 1024 / 1024, 2);

			return freeSize;
		}
	}
}
