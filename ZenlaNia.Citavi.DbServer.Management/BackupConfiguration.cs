using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The databases to back up, shared by the DbServer manager, which edits them, and the backup
	/// program, which runs them. The file is named by the appSetting "BackupConfigurationFile"
	/// (relative to the program's folder); without it, the machine-wide application data folder holds it.
	/// </summary>
	[Serializable]
	public class BackupConfiguration
	{
		#region Constants

		public const string FilePathSettingName = "BackupConfigurationFile";

		#endregion

		#region Properties

		public List<DatabaseBackupInfo> Databases { get; set; } = new List<DatabaseBackupInfo>();

		public static string FilePath
		{
			get
			{
				var setting = ConfigurationManager.AppSettings[FilePathSettingName];
				if (string.IsNullOrWhiteSpace(setting))
					return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZenlaNia", "DbServer", "BackupConfiguration.xml");

				return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Environment.ExpandEnvironmentVariables(setting));
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Reads the configuration; a missing file gives an empty one.
		/// </summary>
		public static BackupConfiguration Load()
		{
			var path = FilePath;
			if (!File.Exists(path))
				return new BackupConfiguration();

			using (var stream = File.OpenRead(path))
			{
				return (BackupConfiguration)new XmlSerializer(typeof(BackupConfiguration)).Deserialize(stream);
			}
		}

		public void Save()
		{
			var path = FilePath;
			System.IO.Directory.CreateDirectory(Path.GetDirectoryName(path));

			using (var stream = File.Create(path))
			{
				new XmlSerializer(typeof(BackupConfiguration)).Serialize(stream, this);
			}
		}

		#endregion
	}
}
