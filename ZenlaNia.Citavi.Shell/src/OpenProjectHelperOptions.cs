/*
 * Two settable flags for opening a project; both default to false.
 */
namespace ZenlaNia.Citavi.Shell
{
	public class OpenProjectHelperOptions
	{
		public bool ForListImport { get; set; }
		private bool _removeFromRecentProjectsIfMissing;
		public bool RemoveFromRecentProjectsIfMissing { get => _removeFromRecentProjectsIfMissing; set => _removeFromRecentProjectsIfMissing = value; }
	}
}
