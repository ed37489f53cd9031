/*
 * Runs two upkeep tasks for desktop projects. AddAsProjectUserAsync registers the signed-in
 * account as a user of a cloud project when it is missing from the project's user list.
 * FetchFullTextExtractionResultsAsync retries full-text extraction for the locations of an SQL
 * Server project whose earlier extraction failed. Each task does nothing unless its project type
 * and state checks pass.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Methods

        #region Cloud Connectivity

        private async Task AddAsProjectUserAsync()
        {
            // Requires a DesktopCloud project, a Connected cloud connection, a loaded user list,
            // and no entry with the account's ContactKey. A null user list skips the call rather
            // than adding the user.
            if (Project?.ProjectType == ProjectType.DesktopCloud && AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected && (Project?.DesktopProjectConfiguration?.CloudProjectInfo?.UserInfos != null && !Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.Any(i => i.ContactKey == CitaviAccount.ContactKey)))
            {
                await Project.DesktopProjectConfiguration.CloudProjectInfo.AddAsProjectUser();    // Add current CitaviAccount as ProjectUser
            }
        }

        private async Task FetchFullTextExtractionResultsAsync(CancellationToken cancellationToken)
        {
            // Only SQL Server projects with full-text search enabled and at least one unextracted
            // text go further. Because of the && order, the database query runs only after the
            // cheaper checks pass.
            if (Project?.ProjectType == ProjectType.DesktopSqlServer
                && Project?.DesktopProjectConfiguration?.SqlServerProjectInfo?.IsFullTextSearchEnabled == true
                && await new Persistence.FullTextManager(Project).HasNotExtractedFullTextsAsync(cancellationToken))
            {
                // A project without read-write permission skips the retry without any message.
                if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
                {
                    var fullTextExtractionResults = await new Persistence.FullTextManager(Project).FetchFullTextExtractionResultsAsync(cancellationToken);
                    // Only Failed results are retried. The query is lazy and is evaluated only
                    // when it is enumerated.
                    var failedLocations = fullTextExtractionResults.Where(item => item.Result == Persistence.FullTextExtractionResult.Failed).Select(item => item.Location);
                    try
                    {
                        var manager = new Persistence.FullTextManager(Project);
                        // Cancelling ends quietly, while any other error is shown in a message box
                        // owned by this form.
                        await GenericProgressDialog.RunTask(this, manager.ExtractAsync, failedLocations, true, Strings.FullText_ExtractNotExtractedLocations, null, null);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(this, e.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
