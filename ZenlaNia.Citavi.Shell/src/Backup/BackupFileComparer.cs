/*
 * Sorts backup files by the timestamp embedded at the end of their names, the 19 characters in
 * "yyyy-MM-dd HH-mm-ss" form just before the backup extension. Files whose timestamp slice does
 * not parse are placed after those that do.
 */
using ZenlaNia.Citavi;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace ZenlaNia.Citavi.Shell.Backup
{
	public class BackupFileComparer : IComparer<FileInfo>
	{
		#region Fields

		/// <summary>
		/// Shared instance, created lazily on first access to Default; the lazy creation is not
		/// synchronized.
		/// </summary>
		static BackupFileComparer _default;

		#endregion

		public BackupFileComparer()
		{
		}

		#region Properties

		public static BackupFileComparer Default
		{
			get
			{
				if (_default == null)
					_default = new BackupFileComparer();

				return _default;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Ascending by parsed timestamp, so the oldest backup comes first. A name shorter than 19
		/// characters plus the extension makes Substring throw.
		/// </summary>
		public int Compare(FileInfo x, FileInfo y)
		{
			var xInfo = x.Name.Substring(x.Name.Length - 19 - FileDialogFilters.CitaviBackupExtension.Length, 19);
			var yInfo = y.Name.Substring(y.Name.Length - 19 - FileDialogFilters.CitaviBackupExtension.Length, 19);

			var isXDate = DateTime.TryParseExact(xInfo, "yyyy-MM-dd HH-mm-ss", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var xDate);
			var isYDate = DateTime.TryParseExact(yInfo, "yyyy-MM-dd HH-mm-ss", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var yDate);

			// Dated x sorts before undated y (-1). An undated x returns 1 whatever y is.
			if (isXDate)
			{
				if (isYDate)
					return xDate.CompareTo(yDate);
				else
					return -1;
			}
			else
			{
				return 1;
			}
		}

		#endregion
	}
}
