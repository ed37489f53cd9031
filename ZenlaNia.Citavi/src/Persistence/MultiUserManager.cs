/*
 * Base for multi-user managers, holding the project either directly or through a ProjectSaver;
 * when a saver is set, Project reads the saver's project and ignores the stored one.
 */
namespace ZenlaNia.Citavi.Persistence
{
	internal abstract class MultiUserManager
	{
		#region Public

		#region Properties

		#region ProjectSaver

		public ProjectSaver ProjectSaver { get; private set; }

		#endregion

		#region Project

		private Project _project;

		internal Project Project
		{
			get
			{
				if (ProjectSaver != null) return ProjectSaver.Project;
				return _project;
			}
			set { _project = value; }
		}

		#endregion

		#endregion

		#endregion

		#region Constructors

		internal MultiUserManager(Project project)
		{
			Project = project;
		}

		internal MultiUserManager(ProjectSaver projectSaver)
		{
			ProjectSaver = projectSaver;
		}

		#endregion
	}
}
