/*
 * Event data naming which ProjectSettingsType changed; the value is fixed at construction and
 * exposed read-only.
 */
using System;
namespace ZenlaNia.Citavi
{
	public class ProjectSettingsEventArgs : EventArgs
	{
		#region Fields

		private ProjectSettingsType _projectSettingsType;

		#endregion

		#region Init

		public ProjectSettingsEventArgs(ProjectSettingsType projectSettingsType)
		{
			_projectSettingsType = projectSettingsType;
		}

		#endregion

		#region Properties

		public ProjectSettingsType ProjectSettingsType
		{
			get { return _projectSettingsType; }
		}

		#endregion
	}
}
