/*
 * Loads a desktop project's full contents from its SQLite or SQL Server database inside one
 * transaction, so the data and the changeset number read with it come from the same state.
 * LoadAsync picks the isolation level from the project configuration and retries once with
 * Serializable when a Snapshot attempt aborts. LoadWithTransactionAsync opens the shared
 * Connection, reads the database changeset, loads settings and then every entity subset through
 * one batched query, and copies the changeset into PersistenceManager. The connection is closed in
 * a finally block whether loading succeeds or not.
 */
using ZenlaNia.ApplicationInsights;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

using System;
using System.Linq;

using IsolationLevel = System.Transactions.IsolationLevel;

namespace ZenlaNia.Citavi.Persistence;

internal class DesktopProjectLoader
{
    #region Constructor

    public DesktopProjectLoader(Project project) => Project = project;

    #endregion

    #region Properties

    public BackgroundWorker BackgroundWorker { get; set; }
    public Project Project { get; private set; }
    /// <summary>
    /// Changeset number read at the start of the last load; it is copied into
    /// PersistenceManager.Changeset only after the entities have loaded.
    /// </summary>
    internal long DbChangeset { get; set; }

    #endregion

    #region  Methods


    internal async Task LoadAsync(IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
    {
        IsolationLevel isolationLevel;
        DatabaseType databaseType;

        // SQLite with write permission loads under Serializable and read-only under ReadCommitted;
        // SQL Server tries Snapshot first.
        switch (Project.DesktopProjectConfiguration.ProjectType)
        {
            case ProjectType.DesktopSQLite:
                isolationLevel = Project.DesktopProjectConfiguration.Permissions.DbPermission == ProjectDbPermission.Write
                    ? IsolationLevel.Serializable
                    : IsolationLevel.ReadCommitted;
                databaseType = DatabaseType.Sqlite;
                break;
            case ProjectType.DesktopSqlServer:
                isolationLevel = IsolationLevel.Snapshot;
                databaseType = DatabaseType.SqlServer;
                break;
            default:
                throw new ProjectTypeNotImplementedException();
        }

        // Project.ProjectType must also be one of the two desktop types, otherwise
        // ProjectTypeNotImplementedException is thrown.
        switch (Project.ProjectType)
        {
            case ProjectType.DesktopSQLite:
            case ProjectType.DesktopSqlServer:
                {
                    try
                    {
                        await LoadWithTransactionAsync(databaseType, isolationLevel, progress, cancellationToken);
                    }
                    catch (TransactionAbortedException) when (isolationLevel == IsolationLevel.Snapshot)
                    {
                        // If snapshot isolation is not enabled in the DB, we fall back to Serializable
                        Telemetry.TrackTrace("Snapshot isolation not available, falling back to Serializable", SeverityLevel.Warning, ("Project", Project.DesktopProjectConfiguration.ConnectionIdentifier));
                        // There is only one retry: an abort under Serializable propagates to the
                        // caller.
                        isolationLevel = IsolationLevel.Serializable;
                        await LoadWithTransactionAsync(databaseType, isolationLevel, progress, cancellationToken);
                    }

                    break;
                }

            default:
                throw new ProjectTypeNotImplementedException();
        }
    }

    /// <summary>
    /// The scope is Required, so it joins an ambient transaction when one exists.
    /// </summary>
    private async Task LoadWithTransactionAsync(DatabaseType databaseType, IsolationLevel isolationLevel, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
    {
        using (var scope = GarretraTransaction.CreateTransactionScope(databaseType, TransactionScopeOption.Required, isolationLevel))
        {
            try
            {
                await OpenDbConnectionAsync(cancellationToken);
                // The changeset is read inside the same transaction as the entities, so it matches
                // the loaded data.
                DbChangeset = await ChangesetManager.GetDatabaseChangesetAsync(Project.PersistenceManager.DatabaseType, Connection, Project.PersistenceManager.Schema, cancellationToken);
                await LoadCoreAsync(progress, cancellationToken);
                Project.PersistenceManager.Changeset = DbChangeset;
                // Records this load as the time of the last multi-user check.
                Project.DesktopProjectConfiguration.LastMultiUserCheck = DateTime.Now;

                // Runs only when a static-ID fix is set on the configuration, and it uses the same
                // open connection and transaction.
                if (Project.DesktopProjectConfiguration._staticIdFix != null)
                {
                    await Project.DesktopProjectConfiguration.StaticIdFix.ExecuteForDatabase(Connection, cancellationToken);
                }

                // Without Complete, disposing the scope rolls the transaction back, which is what
                // happens when any earlier step throws.
                scope.Complete();
            }
            finally
            {
                // The connection is closed before the scope is disposed, on success and on failure
                // alike.
                CloseDbConnection();
            }
        }
    }

    #endregion

    #region Db

    /// <summary>
    /// Loads project settings first and then every entity subset, both over the connection opened
    /// by LoadWithTransactionAsync.
    /// </summary>
    private async Task LoadCoreAsync(IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
    {
        Telemetry.TrackTrace("Loading project from database (no cache)", SeverityLevel.Information, ("Project", Project.DesktopProjectConfiguration.ConnectionIdentifier));

        Telemetry.TrackTrace("Start loading");
        Telemetry.TrackTrace("Loading ProjectSettings");
        // A database-backed settings store borrows this connection only while settings load and is
        // detached in finally, so it never keeps a reference to the connection once it is closed.
        var dbStore = Project.ProjectSettings.Provider?.LocalStore as Citavi.Settings.CitaviDbSettingsStore;
        try
        {
            if (dbStore != null)
            {
                dbStore.Connection = Connection;
            }
            await Project.ProjectSettings.LoadAsync(cancellationToken);
        }
        finally
        {
            if (dbStore != null)
            {
                dbStore.Connection = null;
            }
        }

        var sb = new StringBuilder();

        // Materialised once, so the same ordered list builds the SQL batch and is handed to
        // ProjectLoader.
        var subsets = GetDesktopDbSubsets().ToArray();

        foreach (var subset in subsets)
        {
            // One SELECT per subset, all joined into a single batch whose result sets come back in
            // this list's order.
            sb.AppendLine($"{DbCommandHelper.GetSelectStatement(Project.PersistenceManager.Schema, subset, "", null)};");
        }

        using (var command = Connection.CreateCommand())
        {
            command.CommandText = sb.ToString();
            // Falls back to 1800 seconds when the setting is absent or not a number.
            command.CommandTimeout = int.TryParse(ConfigurationManager.AppSettings["SqlCommandTimeout"], out int timeout) ? timeout : 1800;
            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
            {
                var loader = new ProjectLoader(Project) { DataReader = reader };
                await loader.LoadAsync(cancellationToken, progress, subsets);
            }
        }
    }

    /// <summary>
    /// Fixed list of subsets; its order sets the order of the SELECT statements and therefore of
    /// the result sets the reader returns.
    /// </summary>
    private static IEnumerable<CloudProjectSubset> GetDesktopDbSubsets()
    {
        yield return CloudProjectSubset.Category;
        yield return CloudProjectSubset.GroupFull;
        yield return CloudProjectSubset.ImportGroupFull;
        yield return CloudProjectSubset.KeywordFull;
        yield return CloudProjectSubset.LibraryFull;
        yield return CloudProjectSubset.PeriodicalFull;
        yield return CloudProjectSubset.PersonFull;
        yield return CloudProjectSubset.PublisherFull;
        yield return CloudProjectSubset.SeriesTitleFull;
        yield return CloudProjectSubset.ReferenceFullSQLite;
        yield return CloudProjectSubset.ReferenceReference;
        yield return CloudProjectSubset.LocationFullSQLite;
        yield return CloudProjectSubset.AnnotationFull;
        yield return CloudProjectSubset.KnowledgeItemFullSQLite;
        yield return CloudProjectSubset.KnowledgeItemCategory;
        yield return CloudProjectSubset.KnowledgeItemGroup;
        yield return CloudProjectSubset.KnowledgeItemKeyword;
        yield return CloudProjectSubset.TaskItemFull;
        yield return CloudProjectSubset.ReferenceAuthor;
        yield return CloudProjectSubset.ReferenceCategory;
        yield return CloudProjectSubset.ReferenceCollaborator;
        yield return CloudProjectSubset.ReferenceEditor;
        yield return CloudProjectSubset.ReferenceOrganization;
        yield return CloudProjectSubset.ReferenceGroup;
        yield return CloudProjectSubset.ReferenceKeyword;
        yield return CloudProjectSubset.ReferenceOthersInvolved;
        yield return CloudProjectSubset.ReferencePublisher;
        yield return CloudProjectSubset.ReferenceTranslator;
        yield return CloudProjectSubset.SeriesTitleEditor;
        yield return CloudProjectSubset.ImportGroupReference;
        yield return CloudProjectSubset.EntityLinkFullSQLite;
    }

    #endregion

    #region Db Connection

    /// <summary>
    /// Null whenever no connection is open.
    /// </summary>
    protected DbConnection Connection { get; private set; }

    /// <summary>
    /// Resetting Connection to null makes a second call do nothing and lets OpenDbConnectionAsync
    /// open a fresh connection.
    /// </summary>
    protected void CloseDbConnection()
    {
        if (Connection != null)
        {
            Connection.Close();
            Connection.Dispose();
            Connection = null;
        }
    }

    public IDbConnection GetDbConnection() => Connection;

    /// <summary>
    /// Keeps an existing connection and creates one only when Connection is null.
    /// </summary>
    protected async Task OpenDbConnectionAsync(CancellationToken cancellationToken)
    {
        if (GetDbConnection() != null)
        {
            return;
        }

        Connection = await Project.PersistenceManager.CreateAndOpenConnectionAsync(cancellationToken);
    }

    #endregion
}
