using System.IO;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// A local project file as seen before (or beside) opening it: its state from
	/// <see cref="DesktopProjectConfiguration"/> and its team part.
	/// </summary>
	public class ProjectInfo
	{
		#region Fields

		ProjectTeamInfo _team;

		#endregion

		#region Constructors

		/// <summary>
		/// Evaluates the file (version, permission, licence) as opening it would.
		/// </summary>
		public ProjectInfo(CitaviEngine engine, string filePath)
			: this(Task.Run(() => DesktopProjectConfiguration.OpenAsync(engine, filePath)).GetAwaiter().GetResult())
		{
		}

		internal ProjectInfo(DesktopProjectConfiguration configuration)
		{
			Configuration = configuration;
		}

		#endregion

		#region Properties

		public DesktopProjectConfiguration Configuration { get; }

		public SQLiteProjectInfo Database => Configuration?.SQLiteProjectInfo;

		public string ErrorMessage => Configuration?.ErrorMessage;

		public bool FileExists => !string.IsNullOrEmpty(FilePath) && File.Exists(FilePath);

		public string FilePath => Database?.FilePath;

		public bool HasInvalidMacFilePath => Database?.HasInvalidMacFilePath == true;

		public bool IsTeamProject => Team.IsTeamProject;

		public ProjectTeamInfo Team => _team ?? (_team = new ProjectTeamInfo(FileExists ? FilePath : null));

		#endregion
	}
}
