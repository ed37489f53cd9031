using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Report of a legacy-data migration.
	/// Lists which projects, citation styles, settings files, and backups were
	/// copied, plus any errors encountered.
	/// </summary>
	public class MigrationReport
	{
		#region Properties

		/// <summary>Path to the legacy installation that was migrated.</summary>
		public string SourcePath { get; set; }

		/// <summary>Path of the migration target.</summary>
		public string DestinationPath { get; set; }

		/// <summary>Detected version of the legacy installation.</summary>
		public int? LegacyVersion { get; set; }

		/// <summary>Number of projects.</summary>
		public int? ProjectCount { get; set; }

		/// <summary>Account status at the source.</summary>
		public string AccountStatus { get; set; }

		/// <summary>Account email at the source (if recorded).</summary>
		public string AccountEmail { get; set; }

		/// <summary>License status at the source (if recorded).</summary>
		public string LicenseStatus { get; set; }

		/// <summary>List of project file paths copied to the target.</summary>
		public List<string> ProjectsCopied { get; set; }

		/// <summary>List of custom citation style files copied.</summary>
		public List<string> CitationStylesCopied { get; set; }

		/// <summary>List of settings files copied.</summary>
		public List<string> SettingsFilesCopied { get; set; }

		/// <summary>List of backup files copied.</summary>
		public List<string> BackupsCopied { get; set; }

		/// <summary>True when errors occurred during the migration.</summary>
		public bool HasErrors { get; set; }

		/// <summary>Error strings accumulated during the run.</summary>
		public List<string> Errors { get; set; }
		#endregion
	}
}
