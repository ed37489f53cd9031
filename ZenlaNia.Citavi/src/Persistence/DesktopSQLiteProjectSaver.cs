/*
 * Saves a project to an SQLite database, giving each operation its own transaction scope and a
 * fresh connection stored in the shared Connection property, which the multi-user manager is then
 * pointed at. A save first pulls other clients' changes, then stops if nothing is pending.
 * Otherwise it clones the change map twice, consolidates, writes the remaining changes, stamps the
 * change time and records the changeset. The scope is completed only once every step has finished.
 * Saving settings and the standalone multi-user refresh follow the same scope-and-connection
 * pattern.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
    class DesktopSQLiteProjectSaver : DesktopDbProjectSaver, IDbProjectSaver
    {
        #region Constructors

        public DesktopSQLiteProjectSaver(Project project)
            : base(project)
        { }

        #endregion

        #region Methods

        protected override async Task SaveChangesAsync(CancellationToken cancellationToken)
        {
            // Write permission gets Serializable isolation. Any other permission gets
            // ReadCommitted.
            var lockingLevel = this.Project.DesktopProjectConfiguration.Permissions.DbPermission == ProjectDbPermission.Write
                ? System.Transactions.IsolationLevel.Serializable
                : System.Transactions.IsolationLevel.ReadCommitted;

            // Assigning to Connection inside the using makes the open connection available to the
            // calls below, and the connection is disposed when the block ends.
            using (var transactionScope = GarretraTransaction.CreateTransactionScope(DatabaseType.SQLite, System.Transactions.TransactionScopeOption.Required, lockingLevel))
            using (Connection = await GarretraSQLiteConnection.CreateAndOpenAsync(this.Project.DesktopProjectConfiguration.ConnectionIdentifier, cancellationToken))
            {
                ((DesktopDbMultiUserManager)this.MultiUserManager).ExistingConnection = this.Connection;

                // Runs on the connection just handed over rather than opening its own.
                await this.MultiUserManager.ExecuteAsync(cancellationToken);
                this.PerformedSaveActions |= SaveActionType.MultiUserUpdate;

                // With nothing to save, the retry flag is cleared and the method returns before
                // Complete is called on the scope.
                if (!this.Project.PersistenceManager.ChangeMap.Any())
                {
                    this.Project.PersistenceManager.IsSaveRetry = false;
                    return;
                }

                // There are two separate copies. ChangesetMap keeps the map as it was, while
                // SaveMap is checked after consolidation to decide whether anything is written.
                this.ChangesetMap = ChangeMapUtility.Clone(this.Project.PersistenceManager.ChangeMap);
                this.SaveMap = ChangeMapUtility.Clone(this.Project.PersistenceManager.ChangeMap);

                await this.ConsolidateAsync(cancellationToken);

                if (this.SaveMap.Any())
                {
                    // The data is written before the change time is stamped and the changeset is
                    // recorded. The SQL Server saver records the changeset first.
                    await new SQLiteDbProjectSaver(this).ExecuteAsync(cancellationToken);

                    this.Project.ProjectSettings.SetLastChangeTime(DateTime.Now.TrimToSecond());
                    await this.Project.PersistenceManager.ChangesetManager.ExecuteAsync(this, cancellationToken);
                }

                // Reached only when every awaited step succeeded, so an exception skips it.
                transactionScope.Complete();
            }
        }

        protected override async Task UpdateMultiUserChangesAsync(CancellationToken cancellationToken)
        {
            using (var transactionScope = GarretraTransaction.CreateTransactionScope(DatabaseType.SQLite, System.Transactions.TransactionScopeOption.Required, System.Transactions.IsolationLevel.ReadCommitted))
            using (Connection = await GarretraSQLiteConnection.CreateAndOpenAsync(this.Project.DesktopProjectConfiguration.ConnectionIdentifier, cancellationToken))
            {
                ((DesktopDbMultiUserManager)this.MultiUserManager).ExistingConnection = this.Connection;
                await this.MultiUserManager.ExecuteAsync(cancellationToken);

                transactionScope.Complete();
            }
        }

        internal override void OnSaveException(Exception x, int retryCounter, out bool retrySave)
        {
            // Never asks for a retry, whatever the exception or retryCounter.
            retrySave = false;
        }

        protected override async Task SaveSettingsAsync(CancellationToken cancellationToken)
        {
            // Without write permission, settings are not saved and no connection or scope is
            // opened.
            if (this.Project.DesktopProjectConfiguration.Permissions.DbPermission != ProjectDbPermission.Write)
                return;

            using (var transactionScope = GarretraTransaction.CreateTransactionScope(DatabaseType.SQLite, System.Transactions.TransactionScopeOption.Required, System.Transactions.IsolationLevel.Unspecified))
            using (Connection = await GarretraSQLiteConnection.CreateAndOpenAsync(this.Project.DesktopProjectConfiguration.ConnectionIdentifier, cancellationToken))
            {
                await base.SaveSettingsAsync(cancellationToken);
                transactionScope.Complete();
            }
        }

        #endregion
    }
}
