/*
 * Runs a project save through DesktopProjectSaver as a task that cannot be cancelled and never
 * queues as pending. Project and PerformedSaveActions are read from the saver. When the save
 * faults, EvaluateErrorInformation maps the exception to an error code.
 * ProjectCloseBehaviorWhenFaulted reads such codes from ErrorInfo to decide how closing a project
 * with a failed save behaves.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Persistence;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    public class SaveProjectBackgroundTask : BackgroundTask
    {
        internal DesktopProjectSaver _projectSaver;

        public override AllowedNumberOfParallelTasksBehavior AllowedNumberOfParallelTasksBehavior => AllowedNumberOfParallelTasksBehavior.ProjectSpecific;

        public override bool AllowPending => false;

        public bool ErrorWasHandled { get; set; } = false;

        public override bool IsCancelable => false;

        public override string LongName => Project.ShortName;

        public SaveActionType PerformedSaveActions => _projectSaver.PerformedSaveActions;

        public override Project Project => _projectSaver.Project;

        public override ProjectCloseBehaviorWhenFaulted ProjectCloseBehaviorWhenFaulted
        {
            get
            {
                // For DesktopCloud projects, a lost connection, a cloud save fault or a generic
                // save fault is ignored when closing. Every other case gives Custom, including all
                // non-cloud projects and a null ErrorInfo, because the ?. comparisons are then
                // false.
                if (Project.ProjectType == ProjectType.DesktopCloud && (ErrorInfo?.ErrorCode == BackgroundTaskErrorInfo.BackgroundTaskErrorCode.CloudSaveFaultedConnectionLost || ErrorInfo?.ErrorCode == BackgroundTaskErrorInfo.BackgroundTaskErrorCode.ProjectSaveFaulted || ErrorInfo?.ErrorCode == BackgroundTaskErrorInfo.BackgroundTaskErrorCode.CloudSaveFaulted))
                {
                    return ProjectCloseBehaviorWhenFaulted.Ignore;
                }

                return ProjectCloseBehaviorWhenFaulted.Custom;
            }
        }
        public override string ShortName => Resources.Strings.SaveProjectBackgroundTask_ShortName;

        public object Tag { get; set; }

        #region Constructors

        internal SaveProjectBackgroundTask(DesktopProjectSaver projectSaver) => _projectSaver = projectSaver;

        #endregion

        #region Methods

        protected override BackgroundTaskErrorInfo EvaluateErrorInformation()
        {
            // Task.Exception is an AggregateException, so its inner exception is the actual fault.
            // With no fault, the base evaluation is used.
            var exception = Task?.Exception?.InnerException;
            if (exception == null)
            {
                return base.EvaluateErrorInformation();
            }
            switch (exception)
            {
                case SQLiteException sqliteException:
                    // For the Unknown, NotFound and CantOpen codes, the file at
                    // ConnectionIdentifier is checked. A missing file gives SQLiteFileMissing, and
                    // an existing one falls through via goto default to the generic SQLite error.
                    switch ((SQLiteErrorCode)sqliteException.ErrorCode)
                    {
                        case SQLiteErrorCode.Unknown:
                        case SQLiteErrorCode.NotFound:
                        case SQLiteErrorCode.CantOpen:
                            if (!File.Exists(Project.DesktopProjectConfiguration.ConnectionIdentifier))
                            {
                                return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.SQLiteFileMissing, exception);
                            }
                            else
                            {
                                goto default;
                            }
                        case SQLiteErrorCode.Corrupt:
                            return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.SQLiteFileCorrupt, exception);
                        default:
                            return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.SQLiteError, exception);
                    }
                case SqlException sqlException:
                    return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.SQLServerError, exception);
                case CitaviWebApiException webEx:
                    // Status 413 gives WebApiRequestTooLarge. That code is not in the ignore list
                    // above, so even a cloud project closes with Custom behavior.
                    if (webEx?.StatusCode == HttpStatusCode.RequestEntityTooLarge)
                    {
                        return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.WebApiRequestTooLarge, exception);
                    }
                    return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.CloudSaveFaulted, exception);

                case CitaviWebJobException webJobEx:
                    return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.CloudSaveFaulted, exception);
                // A lost cloud connection gets its own code, which the close behavior above
                // ignores for cloud projects.
                case NotConnectedToCloudException connectEx:
                    return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.CloudSaveFaultedConnectionLost, exception);
                case FreeLicenseLimitationExceededException ex:
                    return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.FreeLicenseLimitationExceeded, exception);
                // Any other exception becomes ProjectSaveFaulted, which a cloud project also
                // ignores when closing.
                default:
                    return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.ProjectSaveFaulted, exception);
            }
        }

        protected override async Task RunAsync()
        {
            // The task's token is passed on, although IsCancelable is false for this task.
            await _projectSaver.SaveAsync(CancellationToken);
        }

        #endregion
    }
}
