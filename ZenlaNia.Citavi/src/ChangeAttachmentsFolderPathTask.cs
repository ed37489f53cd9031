/*
 * Runs a hidden background task that has a project's address collection change its attachments
 * folder path, using the directory given at construction. Only one such task may run in parallel,
 * and that limit applies per project.
 */
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    public class ChangeAttachmentsFolderPathTask : BackgroundTask
    {
        #region Overrides / Properties
        public override int AllowedNumberOfParallelTasks
        {
            get { return 1; }
        }

        public override AllowedNumberOfParallelTasksBehavior AllowedNumberOfParallelTasksBehavior
        {
            get { return AllowedNumberOfParallelTasksBehavior.ProjectSpecific; }
        }

        public override bool Hidden
        {
            get { return true; }
        }
        #endregion

        #region Properties
        public string SourceDirectory { get; private set; }
        #endregion
        #region Constructors
        public ChangeAttachmentsFolderPathTask(Project project, string sourceDirectory)
        {
            Project = project;
            SourceDirectory = sourceDirectory;

        }
        #endregion
        #region Overrides
        protected override async Task RunAsync()
        {
            // ConfigureAwait(false) lets the rest of the method resume on any thread, because
            // nothing after the await needs the original context.
            await Project.Addresses.ChangeAttachmentsFolderPath(SourceDirectory).ConfigureAwait(false);
        }
        #endregion
    }
}
