/*
 * Declares the handler signatures for progress, project category, project save, project settings
 * and settings events, each taking the sender and its own event-args type.
 */
namespace ZenlaNia.Citavi
{
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

	public delegate void ProjectCategoriesEventHandler(object sender, ProjectCategoriesEventArgs e);

	public delegate void ProjectSaveEventHandler(object sender, ProjectSaveEventArgs e);

	public delegate void ProjectSettingsEventHandler(object sender, ProjectSettingsEventArgs e);

	public delegate void SettingsEventHandler(object sender, SettingsEventArgs e);
}
