/*
 * Holds one database's backup settings, kept as XML in the list of the backup configuration.
 */
using System;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The backup settings of one database, keyed by its connection string.
	/// </summary>
	[Serializable]
	public class DatabaseBackupInfo
	{
		#region Properties

		public string ConnectionString { get; set; } = string.Empty;

		public string Directory { get; set; }

		public bool RemoveOlderBackupFiles { get; set; }

		public int MaximumBackupGenerations { get; set; } = 5;

		public EmailNotificationType EmailNotification { get; set; }

		public EmailProvider EmailProvider { get; set; } = new EmailProvider();

		#endregion

		#region Methods

		public DatabaseBackupInfo Clone()
		{
			var clone = (DatabaseBackupInfo)MemberwiseClone();
			// MemberwiseClone shares the EmailProvider object, so it is copied as well, letting a
			// clone's mail settings be edited without touching the original.
			clone.EmailProvider = EmailProvider?.Clone();
			return clone;
		}

		#endregion
	}
}
