/*
 * Collects the settings for creating a project. Setting the project type or the connection string
 * first passes the resulting pair to Validate, then stores the new value.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class ProjectCreationOptions
	{
		// private fields
		private String _connectionString;
		private ProjectType _projectType;

		/// <summary>
		/// Defaults to true unless changed.
		/// </summary>
		private bool _addToKnownProjects = true;

		public ProjectCreationOptions()
		{
			
		}

		public bool AddToKnownProjects
		{
			get => _addToKnownProjects;
			set => _addToKnownProjects = value;
		}

		public String ConnectionString
		{
			get => _connectionString;
			set
			{
				Validate(ProjectType, value);
				_connectionString = value;
			}
		}

		public Azure.DataCenter? DataCenter { get; set; }

		public bool InitializeWithDemoData { get; set; }

		public String ProjectName { get; set; }

		public ProjectType ProjectType
		{
			get => _projectType;
			set
			{
				Validate(value, ConnectionString);
				_projectType = value;
			}
		}

		/// <summary>
		/// Only type, connection string and the known-projects flag appear in the text.
		/// </summary>
		public override string ToString()
		{
			return String.Format("ProjectType: {0}, ConnectionString: {1}, AddToKnownProjects: {2}", _projectType, _connectionString, _addToKnownProjects);
		}

		private static void Validate(ProjectType projectType, String connectionString)
		{
		}
	}
}
