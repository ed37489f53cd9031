/*
 * Saves a project to SQL Server, wrapping each operation in a transaction scope with unspecified
 * isolation. Each operation also opens a fresh connection from the engine's connection string and
 * stores it in the shared Connection property. A save clears the retry flag, pulls other clients'
 * changes on that connection and stops if nothing is pending. Otherwise it writes the changeset
 * constraint, clones the change map and consolidates. If changes remain, it records the changeset,
 * writes the data, stamps the change time and runs full-text processing. The scope is completed
 * only after all of that succeeds.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

namespace ZenlaNia.Citavi.Persistence
{
    class DesktopSqlServerProjectSaver : DesktopDbProjectSaver, IDbProjectSaver
    {
        #region Constructors

        public DesktopSqlServerProjectSaver(Project project)
            : base(project)
        { }

        #endregion

        #region Methods

        protected override async Task SaveChangesAsync(CancellationToken cancellationToken)
        {
            using (var transactionScope = GarretraTransaction.CreateTransactionScope(DatabaseType.SqlServer, System.Transactions.TransactionScopeOption.Required, System.Transactions.IsolationLevel.Unspecified))
            using (Connection = await GarretraSqlConnection.CreateAndOpenAsync(this.Project.Engine.SqlServerInfo.ConnectionString, cancellationToken))
            {
                // Whichever way it entered, IsSaveRetry is false from here on.
                if (this.Project.PersistenceManager.IsSaveRetry)
                {
                    this.Project.PersistenceManager.IsSaveRetry = false;
                }

                // update changes of other multi user clients
                // additionally reads the changeset
                ((DesktopDbMultiUserManager) this.MultiUserManager).ExistingConnection = this.Connection;
                await this.MultiUserManager.ExecuteAsync(cancellationToken);
                this.PerformedSaveActions |= SaveActionType.MultiUserUpdate;

                // Project is unchanged.
                if (!this.Project.PersistenceManager.ChangeMap.Any())
                {
                    this.Project.PersistenceManager.IsSaveRetry = false;
                    return;
                }

                // Written on the save's connection, ahead of cloning and consolidation.
                await this.Project.PersistenceManager.ChangesetManager.WriteChangesetConstraintAsync(this.Connection, cancellationToken);

                // Save changeMap, because consolidation will normlaize the database and the logchanges are not tracked.
                this.ChangesetMap = ChangeMapUtility.Clone(this.Project.PersistenceManager.ChangeMap);
                // SaveMap is the copy whose remaining entries decide below whether anything is
                // written.
                this.SaveMap = ChangeMapUtility.Clone(this.Project.PersistenceManager.ChangeMap);
                await this.ConsolidateAsync(cancellationToken);


                // If consolidation leaves nothing, no changeset, data write or full-text update
                // happens, but the scope is still completed.
                if (this.SaveMap.Any())
                {
                    // Here the changeset is recorded before the data is written, the reverse of
                    // the SQLite saver's order.
                    await this.Project.PersistenceManager.ChangesetManager.ExecuteAsync(this, cancellationToken);
                    await new SqlServerDbProjectSaver(this).ExecuteAsync(cancellationToken);

                    this.Project.ProjectSettings.SetLastChangeTime(DateTime.Now.TrimToSecond());
                    // Full-text work follows the data write and the change-time stamp. It is given
                    // this saver but no cancellation token.
                    await new FullTextManager().ExecuteAsync(this);
                }

                // Skipped on any exception above, as well as on the early return for an unchanged
                // project.
                transactionScope.Complete();
            }
        }

        internal override void OnSaveException(Exception x, int retryCounter, out bool retrySave)
        {
            // Never requests a retry, regardless of the exception or retryCounter.
            retrySave = false;
        }

        protected override async Task UpdateMultiUserChangesAsync(CancellationToken cancellationToken)
        {
            using (var transactionScope = GarretraTransaction.CreateTransactionScope(DatabaseType.SqlServer, System.Transactions.TransactionScopeOption.Required, System.Transactions.IsolationLevel.Unspecified))
            using (Connection = await GarretraSqlConnection.CreateAndOpenAsync(this.Project.Engine.SqlServerInfo.ConnectionString, cancellationToken))
            {
                ((DesktopDbMultiUserManager) this.MultiUserManager).ExistingConnection = this.Connection;
                // Uses the same connection handoff as SaveChangesAsync, with nothing saved
                // afterwards.
                await this.MultiUserManager.ExecuteAsync(cancellationToken);

                transactionScope.Complete();
            }
        }

        protected override async Task SaveSettingsAsync(CancellationToken cancellationToken)
        {
            // Unlike the SQLite saver, no permission check precedes the settings save, so a
            // connection and scope are always opened.
            using (var transactionScope = GarretraTransaction.CreateTransactionScope(DatabaseType.SqlServer, System.Transactions.TransactionScopeOption.Required, System.Transactions.IsolationLevel.Unspecified))
            using (Connection = await GarretraSqlConnection.CreateAndOpenAsync(this.Project.Engine.SqlServerInfo.ConnectionString, cancellationToken))
            {
                await base.SaveSettingsAsync(cancellationToken);
                transactionScope.Complete();
            }
        }

        #endregion

    }
}
