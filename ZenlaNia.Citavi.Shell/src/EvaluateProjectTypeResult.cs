
/*
 * Holds the result of a project type check; its setters are writable only inside this assembly.
 */
namespace ZenlaNia.Citavi.Shell
{
	public class EvaluateProjectTypeResult
	{
		public string ConnectionString { get; internal set; }
		public string FilePath { get; internal set; }
		public bool IsArchive { get; internal set; }
		public ProjectType ProjectType { get; internal set; }
	}
}
