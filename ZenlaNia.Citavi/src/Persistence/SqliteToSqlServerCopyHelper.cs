/*
 * Copies a project database from SQLite into a new SQL Server schema, optionally rewrites ids,
 * copies the attachments folder and records its new location, then sets up full-text search.
 * RunAsync opens the destination inside a serializable transaction scope, creates the schema, then
 * opens the SQLite source in its own scope and calls RunAsyncPrivate. RunAsyncPrivate runs the
 * table inserts, the optional id script and the attachment copy, in that order. Every step shares
 * the single SourceCommand and DestinationCommand properties and overwrites their CommandText and
 * Parameters, so the steps must run one after another. Progress is reported as weighted steps, and
 * the per-table progress is folded into the insert step's share.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// Hidden from IntelliSense by EditorBrowsableState.Never but still public and usable. Each
	/// instance keeps its connections, commands and progress counters in members, so concurrent
	/// RunAsync calls on one instance would share them.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SqliteToSqlServerCopyHelper
	{
		#region Constructors

		/// <summary>
		/// Only stores the four values; nothing is validated or opened here. A null or empty
		/// attachments path on either side makes CopyAttachementsAsync return without copying files
		/// or touching ProjectSettings.
		/// </summary>
		public SqliteToSqlServerCopyHelper(string sourceConnectionString, string destinationConnectionString, string sourceAttachmentsFolderPath, string destinationAttachmentsFolderPath)
		{
			this.SourceConnectionString = sourceConnectionString;
			this.DestinationConnectionString = destinationConnectionString;
			this.SourceAttachmentsFolderPath = sourceAttachmentsFolderPath;
			this.DestinationAttachmentsFolderPath = destinationAttachmentsFolderPath;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// When true, RunAsyncPrivate runs the SqlServerDatabaseCreateNewIds script after all
		/// tables have been copied.
		/// </summary>
		public bool CreateNewIds { get; set; }

		/// <summary>
		/// Applied to both commands. In ADO.NET a timeout of 0 means no limit, so long inserts and
		/// scripts are never cut off by the command timeout.
		/// </summary>
		private int CommandTimeout
		{
			get
			{
				return 0;
			}
		}

		private string DestinationAttachmentsFolderPath { get; set; }

		/// <summary>
		/// Set and disposed by RunAsync's using blocks. DestinationCommand is created from it and
		/// reused by every step.
		/// </summary>
		private DbConnection DestinationConnection { get; set; }

		private string DestinationConnectionString { get; set; }

		/// <summary>
		/// Shared by schema creation, all inserts, the id script and the settings update. Each of
		/// these replaces CommandText and usually clears Parameters first, so parameters from the
		/// previous step do not carry over.
		/// </summary>
		private DbCommand DestinationCommand { get; set; }

		/// <summary>
		/// Taken from the Schema part of the destination connection string in RunAsync and
		/// substituted for the [Schema] placeholder in every destination statement.
		/// </summary>
		private string DestinationSchema { get; set; }

		private string SourceAttachmentsFolderPath { get; set; }

		private DbConnection SourceConnection { get; set; }

		private string SourceConnectionString { get; set; }

		/// <summary>
		/// Besides reading rows, a non-null value at the start of RunAsync makes it skip opening
		/// connections, creating the schema, the transaction scopes and the full-text setup, and
		/// run the steps directly.
		/// </summary>
		private DbCommand SourceCommand { get; set; }

		/// <summary>
		/// Substituted for [Schema] in source queries through ReplaceSchema and passed to
		/// GetSelectStatementFromFieldDescriptors.
		/// </summary>
		private string SourceSchema { get; set; }

		/// <summary>
		/// This and the next two values are passed unchanged to SqlServerProjectCreator in
		/// CreateSchemaAsync.
		/// </summary>
		public SqlServerSyntaxVersion SyntaxVersion { get; set; }

		public string UserName { get; set; }

		public string OwnerName { get; set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Returns early, with nothing written, when either path is empty or the source folder does
		/// not exist. The destination folder is created if it is missing before the copy.
		/// </summary>
		private async Task CopyAttachementsAsync(CancellationToken cancellationToken)
		{
			if (string.IsNullOrEmpty(SourceAttachmentsFolderPath) || string.IsNullOrEmpty(DestinationAttachmentsFolderPath))
				return;

			var sourceFolder = new DirectoryInfo(SourceAttachmentsFolderPath);
			if (!sourceFolder.Exists)
				return;

			var destinationFolder = new DirectoryInfo(DestinationAttachmentsFolderPath);

			if (!destinationFolder.Exists)
				destinationFolder.Create();

			// The outer progress handler and the token are passed straight through. No step weight
			// is set for this copy here.
			Path2.CopyTo(sourceFolder, destinationFolder, _progressHandler, cancellationToken);

			#region Write AttachmentsFolderPath to ProjectSettings

			// ProjectSettings has already been copied from the source by
			// InsertProjectSettingsAsync and may hold this key, so the row is deleted first. The
			// insert below then leaves one row that points at the destination folder's absolute
			// path.
			DestinationCommand.CommandText = PersistenceManager.ReplaceSchema("DELETE FROM [Schema].[ProjectSettings] WHERE [Key]='ProjectSettings_AttachmentsFolderPath_1'", DestinationSchema);
			await DestinationCommand.ExecuteNonQueryAsync(cancellationToken);

			var updateProjectSettings = new StringBuilder();
			updateProjectSettings.AppendFormat(PersistenceManager.ReplaceSchema("INSERT INTO [Schema].[ProjectSettings] ", DestinationSchema));
			updateProjectSettings.Append("([Key], [Value]) VALUES (@Key, @Value);");

			DestinationCommand.CommandText = updateProjectSettings.ToString();
			// Removes the parameters left by an earlier step before @Key and @Value are added. The
			// path is bound as a parameter value rather than concatenated into the SQL.
			DestinationCommand.Parameters.Clear();
			var parameter = DestinationCommand.CreateParameter();
			parameter.ParameterName = "@Key";
			parameter.Value = "ProjectSettings_AttachmentsFolderPath_1";
			DestinationCommand.Parameters.Add(parameter);
			parameter = DestinationCommand.CreateParameter();
			parameter.ParameterName = "@Value";
			parameter.Value = destinationFolder.FullName;
			DestinationCommand.Parameters.Add(parameter);
			await DestinationCommand.ExecuteNonQueryAsync(cancellationToken);

			#endregion Write AttachmentsFolderPath to ProjectSettings
		}

		/// <summary>
		/// Makes the id script the current weighted step. The insert step's weight moves into
		/// _previousStepsWeigh, so progress continues from where the inserts ended.
		/// </summary>
		private async Task CreateNewIdsAsync(CancellationToken cancellationToken)
		{
			#region Progress handler setup

			if (_progressHandler != null)
			{
				_progressText = Resources.Strings.LocalToDbServerCopyHelper_CreatingNewIds;
				_previousStepsWeigh += _currentStepWeigh;
				_currentStepWeigh = _createNewIdsWeigh;
			}

			#endregion Progress handler setup

			// Clears the parameters left by the last insert so that none are sent with the script
			// batches.
			DestinationCommand.Parameters.Clear();

			//split the GO statements
			var statements = SqlServerProjectCreator.GORegex.Split(new SqlScripts.SQL_Server.ConversionScripts.SqlServerDatabaseCreateNewIds(DestinationSchema).TransformText());
			// The percentage is the number of executed statements over all split segments,
			// including skipped blank ones. For example, with 20 segments the fifth executed
			// statement reports 5 * 100 / 20 = 25 through ReportProgress.
			var reportCounter = 0;

			foreach (var statement in statements)
			{
				// Cancellation is checked before every batch, so a cancel stops the script between
				// statements rather than inside one.
				cancellationToken.ThrowIfCancellationRequested();
				// Splitting on GO can leave empty or whitespace segments. These are skipped,
				// because an empty CommandText makes ExecuteNonQuery throw.
				if (!string.IsNullOrWhiteSpace(statement))
				{
					DestinationCommand.CommandText = statement;
					await DestinationCommand.ExecuteNonQueryAsync(cancellationToken);
					reportCounter++;
					ReportProgress(reportCounter * 100 / statements.Length);
				}
			}
		}

		/// <summary>
		/// Runs first in the pipeline and leaves _previousStepsWeigh at zero. The command is passed
		/// through an as cast, so a DestinationCommand that is not a SqlCommand reaches
		/// SqlServerProjectCreator as null.
		/// </summary>
		private async Task CreateSchemaAsync(CancellationToken cancellationToken)
		{
			var projectCreator = new SqlServerProjectCreator(DestinationCommand as Microsoft.Data.SqlClient.SqlCommand, DestinationSchema, UserName, OwnerName, SyntaxVersion);

			IProgress<int> createSchemaProgress = null;
			if (_progressHandler != null)
			{
				_progressText = StringUtility.FormatString(Resources.Strings.ProjectCloudUpload_CreateProjectStart, DestinationSchema);
				_currentStepWeigh = _createSchemaWeigh;
				// Progress<int> posts each report to the synchronization context captured here, so
				// percentages may arrive after the awaited call has returned.
				createSchemaProgress = new Progress<int>(i => ReportProgress(i));
			}

			await projectCreator.CreateAsync(createSchemaProgress, cancellationToken);
		}

		/// <summary>
		/// Copies a two-column key/value table, such as ProjectSettings or ProjectUserSettings, row
		/// by row with one reused parameterized insert. Only reader columns 0 and 1 are read, so
		/// the source table's first column must be the key and its second the value.
		/// </summary>
		private async Task InsertProjectSettingsAsync(string tableName, CancellationToken cancellationToken, IProgress<int> progressHandler)
		{
			#region Get count of tuples

			// Stays 1 when no progress is requested. This keeps the division below from dividing
			// by zero and saves the count query.
			var tupleCount = 1;

			if (progressHandler != null)
			{
				SourceCommand.CommandText = PersistenceManager.ReplaceSchema(StringUtility.FormatString("select count(*) from [Schema].[{0}]", tableName), SourceSchema);
				tupleCount = Convert.ToInt32(SourceCommand.ExecuteScalar());
			}

			#endregion Get count of tuples

			#region Define source query

			SourceCommand.CommandText = StringUtility.FormatString(PersistenceManager.ReplaceSchema("select * from [Schema].[{0}]", SourceSchema), tableName);

			#endregion Define source query

			#region Define destination query

			var insertCommand = new StringBuilder();


			// Generate the command text:
			//    INSERT INTO [Schema].[ProjectSettings] ([Key], [Value]) VALUES (@Key, @Value);
			insertCommand.AppendFormat(PersistenceManager.ReplaceSchema("INSERT INTO [Schema].[{0}] ", DestinationSchema), tableName);
			insertCommand.Append("([Key], [Value]) VALUES (@Key, @Value);");
			DestinationCommand.CommandText = insertCommand.ToString();
			DestinationCommand.Parameters.Clear();

			var parameter = DestinationCommand.CreateParameter();
			parameter.ParameterName = "@Key";
			DestinationCommand.Parameters.Add(parameter);
			parameter = DestinationCommand.CreateParameter();
			parameter.ParameterName = "@Value";
			DestinationCommand.Parameters.Add(parameter);

			#endregion Define destination query

			cancellationToken.ThrowIfCancellationRequested();
			// Source rows are read synchronously while each destination insert is awaited, so the
			// SQLite reader stays open for the whole table.
			using (var dataReader = SourceCommand.ExecuteReader())
			{
				var reportCounter = 0;
				var progressCounter = 0;

				while (dataReader.Read())
				{
					var key = dataReader[0];
					var value = dataReader[1];

					// The cache id setting is never copied. When progress is on, the expected
					// count drops by one, so the percentage is measured against the rows that are
					// actually inserted.
					if (key.ToString().Equals("ProjectSettings_CacheId_1", StringComparison.OrdinalIgnoreCase))
					{
						if (progressHandler != null)
							tupleCount--;

						continue;
					}

					DestinationCommand.Parameters[0].Value = key;
					DestinationCommand.Parameters[1].Value = value;
					await DestinationCommand.ExecuteNonQueryAsync(cancellationToken);
					reportCounter++;
					progressCounter++;

					// Progress and cancellation are checked once every 100 inserted rows. With 250
					// rows to insert, the reports are 40 at row 100 and 80 at row 200, and the
					// last 50 rows send no report from here.
					if (reportCounter == 100)
					{
						cancellationToken.ThrowIfCancellationRequested();
						reportCounter = 0;
						progressHandler.ReportSafe(progressCounter * 100 / tupleCount);
					}
				}
			}
		}

		/// <summary>
		/// Copies one table described by subset. The row count and the target table name come from
		/// CurrentInsertTableDescriptor, so the caller must first set that descriptor to the
		/// matching table.
		/// </summary>
		private async Task InsertTableAsync(CloudProjectSubset subset, CancellationToken cancellationToken, IProgress<int> progressHandler)
		{
			#region Get count of tuples

			var tupleCount = 1;

			if (progressHandler != null)
			{
				SourceCommand.CommandText = PersistenceManager.ReplaceSchema(StringUtility.FormatString("select count(*) from [Schema].[{0}]", CurrentInsertTableDescriptor.TableName), SourceSchema);
				tupleCount = Convert.ToInt32(SourceCommand.ExecuteScalar());
			}

			#endregion Get count of tuples

			#region Define source query

			// The column order of this select and of fieldDescriptors must agree, because reader
			// column i is bound to parameter i below.
			SourceCommand.CommandText = DbCommandHelper.GetSelectStatementFromFieldDescriptors(SourceSchema, subset, null);

			#endregion Define source query

			#region Define fieldDescriptors and FieldCount

			var fieldDescriptors = TableDescriptor.GetSubsetTableFieldDescriptors(subset, true, false).ToList();

			#endregion Define fieldDescriptors and FieldCount

			#region Define destination query

			var insertCommand = new StringBuilder();
			// Generate the command text:
			//    INSERT INTO [Schema]."[TableName]" ([Column1], [Column2]) VALUES (@Column1, @Column2);
			insertCommand.AppendFormat(PersistenceManager.ReplaceSchema("INSERT INTO [Schema]." + CurrentInsertTableDescriptor.TableName.ToString().QuoteName() + " (", DestinationSchema));
			insertCommand.Append(string.Join(", ", fieldDescriptors.Select(fieldDescriptor => fieldDescriptor.FieldName.ToString().QuoteName())));
			insertCommand.Append(") VALUES (");
			insertCommand.Append(string.Join(", ", fieldDescriptors.Select(fieldDescriptor => string.Format("@{0}", fieldDescriptor.FieldName))));
			insertCommand.Append(");");
			DestinationCommand.CommandText = insertCommand.ToString();
			DestinationCommand.Parameters.Clear();

			// A hard cast, so a command that is not a SqlClient command throws
			// InvalidCastException here. Each parameter is typed from the field's SqlDbType and
			// SqlDbLength instead of being inferred from its values.
			var sqlDBCommand = (Microsoft.Data.SqlClient.SqlCommand)DestinationCommand;
			foreach (var fieldDescriptor in fieldDescriptors)
			{
				sqlDBCommand.Parameters.Add(string.Format("@{0}", fieldDescriptor.FieldName), fieldDescriptor.SqlDbType, fieldDescriptor.SqlDbLength);
			}

			#endregion Define destination query

			cancellationToken.ThrowIfCancellationRequested();
			using (var dataReader = SourceCommand.ExecuteReader())
			{
				var reportCounter = 0;
				var progressCounter = 0;

				while (dataReader.Read())
				{
					// Reader values, including DBNull, are assigned unchanged to the parameters in
					// position order.
					for (var i = 0; i < fieldDescriptors.Count; i++)
						DestinationCommand.Parameters[i].Value = dataReader[i];
					await DestinationCommand.ExecuteNonQueryAsync(cancellationToken);
					reportCounter++;
					progressCounter++;

					// Uses the same batching as the settings copy: 1,000 rows report 10, 20, and
					// so on up to 100, once per hundred rows. This is the table's own percentage,
					// which ReportInsertProgress then scales.
					if (reportCounter == 100)
					{
						cancellationToken.ThrowIfCancellationRequested();
						reportCounter = 0;
						progressHandler.ReportSafe(progressCounter * 100 / tupleCount);
					}
				}
			}
		}

		/// <summary>
		/// Copies every table in a fixed order, with a cancellation check before each call.
		/// Assigning CurrentInsertTableDescriptor before each InsertTableAsync adds the previous
		/// table's ProgressWeigh to _overallInsertProgress and updates the progress text.
		/// </summary>
		private async Task InsertTablesAsync(CancellationToken cancellationToken)
		{
			#region Progress handler

			IProgress<int> insertProgress = null;

			if (_progressHandler != null)
			{
				// Closes the schema step: its weight moves into _previousStepsWeigh, and the
				// insert step takes over with _insertDataWeigh.
				_previousStepsWeigh += _currentStepWeigh;
				_currentStepWeigh = _insertDataWeigh;
				insertProgress = new System.Progress<int>(i => ReportInsertProgress(i));
			}

			#endregion Progress handler setup

			cancellationToken.ThrowIfCancellationRequested();
			// A table added to this list needs a matching case in the CurrentInsertTableDescriptor
			// setter, which throws NotImplementedException for unknown table names. Its descriptor
			// and its subset must refer to the same table.
			CurrentInsertTableDescriptor = TableDescriptor.Category;
			await InsertTableAsync(CloudProjectSubset.Category, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = CurrentInsertTableDescriptor = TableDescriptor.CategoryCategory;
			await InsertTableAsync(CloudProjectSubset.CategoryCategory, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.Group;
			await InsertTableAsync(CloudProjectSubset.GroupFull, cancellationToken, insertProgress).ConfigureAwait(false);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.Keyword;
			await InsertTableAsync(CloudProjectSubset.KeywordFull, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ImportGroup;
			await InsertTableAsync(CloudProjectSubset.ImportGroupFull, cancellationToken, insertProgress).ConfigureAwait(false);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.Library;
			await InsertTableAsync(CloudProjectSubset.LibraryFull, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.Periodical;
			await InsertTableAsync(CloudProjectSubset.PeriodicalFull, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.Person;
			await InsertTableAsync(CloudProjectSubset.PersonFull, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.Publisher;
			await InsertTableAsync(CloudProjectSubset.PublisherFull, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.SeriesTitle;
			await InsertTableAsync(CloudProjectSubset.SeriesTitleFull, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.SeriesTitleEditor;
			await InsertTableAsync(CloudProjectSubset.SeriesTitleEditor, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.Reference;
			await InsertTableAsync(CloudProjectSubset.ReferenceFullSQLite, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ReferenceAuthor;
			await InsertTableAsync(CloudProjectSubset.ReferenceAuthor, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ReferenceCategory;
			await InsertTableAsync(CloudProjectSubset.ReferenceCategory, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ReferenceCollaborator;
			await InsertTableAsync(CloudProjectSubset.ReferenceCollaborator, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ReferenceEditor;
			await InsertTableAsync(CloudProjectSubset.ReferenceEditor, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ReferenceGroup;
			await InsertTableAsync(CloudProjectSubset.ReferenceGroup, cancellationToken, insertProgress).ConfigureAwait(false);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ReferenceKeyword;
			await InsertTableAsync(CloudProjectSubset.ReferenceKeyword, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ReferenceOrganization;
			await InsertTableAsync(CloudProjectSubset.ReferenceOrganization, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ReferenceOthersInvolved;
			await InsertTableAsync(CloudProjectSubset.ReferenceOthersInvolved, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ReferencePublisher;
			await InsertTableAsync(CloudProjectSubset.ReferencePublisher, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ReferenceReference;
			await InsertTableAsync(CloudProjectSubset.ReferenceReference, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.ImportGroupReference;
			await InsertTableAsync(CloudProjectSubset.ImportGroupReference, cancellationToken, insertProgress).ConfigureAwait(false);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.KnowledgeItem;
			await InsertTableAsync(CloudProjectSubset.KnowledgeItemFullSQLite, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.KnowledgeItemCategory;
			await InsertTableAsync(CloudProjectSubset.KnowledgeItemCategory, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.KnowledgeItemGroup;
			await InsertTableAsync(CloudProjectSubset.KnowledgeItemGroup, cancellationToken, insertProgress).ConfigureAwait(false);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.KnowledgeItemKeyword;
			await InsertTableAsync(CloudProjectSubset.KnowledgeItemKeyword, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.Location;
			await InsertTableAsync(CloudProjectSubset.LocationFullSQLite, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.TaskItem;
			await InsertTableAsync(CloudProjectSubset.TaskItemFull, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.EntityLink;
			await InsertTableAsync(CloudProjectSubset.EntityLinkFullSQLite, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			CurrentInsertTableDescriptor = TableDescriptor.Annotation;
			await InsertTableAsync(CloudProjectSubset.AnnotationFull, cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			// The descriptor is not changed for the two settings tables. Their progress is
			// therefore scaled by the Annotation descriptor's ProgressWeigh and keeps the
			// Annotation text.
			await InsertProjectSettingsAsync("ProjectSettings", cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
			await InsertProjectSettingsAsync("ProjectUserSettings", cancellationToken, insertProgress);

			cancellationToken.ThrowIfCancellationRequested();
		}

		/// <summary>
		/// Maps a percentage of the current step onto the overall range and sends it together with
		/// _progressText. Does nothing when there is no handler.
		/// </summary>
		private void ReportProgress(int progress)
		{
			if (_progressHandler == null)
				return;

			// The weights are normalized once, on the first report, into shares of 100 of
			// overallWeigh. With the field defaults overallWeigh is 10 + 40 + 10 + 40 = 100, so
			// the scaling leaves them unchanged.
			if (!_isProgressCalculated)
			{
				_isProgressCalculated = true;

				if (CreateNewIds)
				{
					_createNewIdsWeigh = 10;
				}

				if (!string.IsNullOrEmpty(DestinationAttachmentsFolderPath))
				{
					_copyAttachmentsWeigh = 40;
				}

				var overallWeigh = _createNewIdsWeigh + _insertDataWeigh + _createNewIdsWeigh + _copyAttachmentsWeigh;
				_createSchemaWeigh = _createSchemaWeigh * 100 / overallWeigh;
				_insertDataWeigh = _insertDataWeigh * 100 / overallWeigh;
				_createNewIdsWeigh = _createNewIdsWeigh * 100 / overallWeigh;
				_copyAttachmentsWeigh = _copyAttachmentsWeigh * 100 / overallWeigh;
			}

			// Uses integer arithmetic. With a current step weight of 10 and 50 percent progress,
			// 100 / 10 = 10 and 50 / 10 = 5, so 5 is added to the total of the finished steps.
			var overallProgress = _previousStepsWeigh + progress / (100 / _currentStepWeigh);

			_progressHandler.ReportSafe(_progressText, overallProgress);
		}

		#endregion Methods

		#region InsertTables progress reporting stuff

		/// <summary>
		/// Set once ReportProgress has normalized the step weights.
		/// </summary>
		private bool _isProgressCalculated;

		/// <summary>
		/// Assigned at the start of RunAsync. When it is null, all progress calculation and the
		/// row-count queries are skipped.
		/// </summary>
		private IProgress<PercentageAndTextProgressInfo> _progressHandler;

		/// <summary>
		/// Sum of the weights of the steps already finished; it is the base of every overall
		/// percentage.
		/// </summary>
		private int _previousStepsWeigh;

		/// <summary>
		/// Weight of the step now running; ReportProgress divides 100 by it.
		/// </summary>
		private int _currentStepWeigh;

		/// <summary>
		/// Text sent with every report. It is set by each step and by the
		/// CurrentInsertTableDescriptor setter.
		/// </summary>
		private string _progressText;

		/// <summary>
		/// Sum of the ProgressWeigh values of the tables finished so far in the insert step.
		/// </summary>
		private int _overallInsertProgress;

		/// <summary>
		/// Default step weights, rescaled by ReportProgress on its first call.
		/// </summary>
		private int _createSchemaWeigh = 10;

		private int _insertDataWeigh = 40;

		private int _createNewIdsWeigh = 10;

		private int _copyAttachmentsWeigh = 40;

		/// <summary>
		/// Backing field. The setter below updates the progress total and text as a side effect.
		/// </summary>
		private TableDescriptor _currentInsertTableDescriptor;

		private TableDescriptor CurrentInsertTableDescriptor
		{
			get { return _currentInsertTableDescriptor; }
			// Adds the outgoing table's ProgressWeigh to _overallInsertProgress, so the first
			// assignment adds nothing. Link tables share their parent's label; for example,
			// ReferenceAuthor shows the References text. A null value throws at value.TableName.
			set
			{
				if (_currentInsertTableDescriptor != null)
				{
					_overallInsertProgress += _currentInsertTableDescriptor.ProgressWeigh;
				}

				_currentInsertTableDescriptor = value;

				var tableName = string.Empty;

				switch (value.TableName)
				{
					case TableDescriptorId.Annotation:
						tableName = Resources.Entities.Annotations;
						break;

					case TableDescriptorId.Category:
					case TableDescriptorId.CategoryCategory:
						tableName = Resources.Entities.Categories;
						break;

					case TableDescriptorId.EntityLink:
						tableName = Resources.Entities.EntityLinks;
						break;

					case TableDescriptorId.Group:
						tableName = Resources.Entities.Groups;
						break;

					case TableDescriptorId.ImportGroup:
					case TableDescriptorId.ImportGroupReference:
						tableName = Resources.Entities.ImportGroups;
						break;

					case TableDescriptorId.Keyword:
						tableName = Resources.Entities.Keywords;
						break;

					case TableDescriptorId.KnowledgeItem:
					case TableDescriptorId.KnowledgeItemCategory:
					case TableDescriptorId.KnowledgeItemGroup:
					case TableDescriptorId.KnowledgeItemKeyword:
						tableName = Resources.Entities.KnowledgeItems;
						break;

					case TableDescriptorId.Library:
						tableName = Resources.Entities.Libraries;
						break;

					case TableDescriptorId.Location:
						tableName = Resources.Entities.Locations;
						break;

					case TableDescriptorId.Periodical:
						tableName = Resources.Entities.Periodicals;
						break;

					case TableDescriptorId.Person:
						tableName = Resources.Entities.Persons;
						break;

					case TableDescriptorId.Publisher:
						tableName = Resources.Entities.Publishers;
						break;

					case TableDescriptorId.Reference:
					case TableDescriptorId.ReferenceAuthor:
					case TableDescriptorId.ReferenceCategory:
					case TableDescriptorId.ReferenceCollaborator:
					case TableDescriptorId.ReferenceEditor:
					case TableDescriptorId.ReferenceGroup:
					case TableDescriptorId.ReferenceKeyword:
					case TableDescriptorId.ReferenceOrganization:
					case TableDescriptorId.ReferenceOthersInvolved:
					case TableDescriptorId.ReferencePublisher:
					case TableDescriptorId.ReferenceReference:
						tableName = Resources.Entities.References;
						break;

					case TableDescriptorId.SeriesTitle:
					case TableDescriptorId.SeriesTitleEditor:
						tableName = Resources.Entities.SeriesTitles;
						break;

					case TableDescriptorId.TaskItem:
						tableName = Resources.Entities.TaskItems;
						break;

					// A table name without a case throws here, after the descriptor and the insert
					// total have already been updated.
					default:
						throw new NotImplementedException();
				}

				// Places the localized entity name into the inserting-data message.
				_progressText = StringUtility.FormatString(Resources.Strings.LocalToDbServerCopyHelper_InsertingTableData, tableName);
			}
		}

		/// <summary>
		/// For example, with 30 from finished tables, a table weight of 20 and the table at 50
		/// percent, 30 + 50 * 20 / 100 = 40 is passed to ReportProgress as the insert step's
		/// percentage.
		/// </summary>
		private void ReportInsertProgress(int percentage)
		{
			if (_progressHandler == null)
				return;

			// This scales a table's own percentage by that table's ProgressWeigh and adds the
			// weights of the tables already copied before passing it on as step progress.
			ReportProgress(_overallInsertProgress + percentage * _currentInsertTableDescriptor.ProgressWeigh / 100);
		}

		#endregion InsertTables progress reporting stuff

		/// <summary>
		/// Entry point. Stores the progress handler for the whole run, then either runs the steps
		/// on an existing SourceCommand or opens both databases itself.
		/// </summary>
		public async Task RunAsync(IProgress<PercentageAndTextProgressInfo> progressHandler, System.Threading.CancellationToken cancellationToken)
		{
			_progressHandler = progressHandler;

			#region from Local e.g. tests

			// When SourceCommand is already set, the steps use whatever commands and connections
			// are present. No schema is created, no transaction scope is opened here and full-text
			// search is not set up.
			if (SourceCommand != null)
			{
				await RunAsyncPrivate(cancellationToken, progressHandler);
			}

			#endregion from Local e.g. tests

			#region NOT from Local e.g. Citavi desktop app

			else
			{
				var builder = new Microsoft.Data.SqlClient.CitaviSqlConnectionStringBuilder(DestinationConnectionString);
				DestinationSchema = builder.Schema;
				// A serializable scope around schema creation and all inserts. It is completed
				// only after every step returns, so an exception leaves Complete uncalled and the
				// scope is disposed without completing.
				using (var destinationTransactionScope = GarretraTransaction.CreateTransactionScope(System.Data.DatabaseType.SqlServer, TransactionScopeOption.Required, System.Transactions.IsolationLevel.Serializable))
				{
					using (DestinationConnection = await GarretraSqlConnection.CreateAndOpenAsync(builder.ToString(false, PasswordHandling.Default), cancellationToken))
					{
						using (DestinationCommand = DestinationConnection.CreateCommand())
						{
							// Set before CreateSchemaAsync, so the schema scripts also run without
							// a time limit.
							DestinationCommand.CommandTimeout = CommandTimeout;
							await CreateSchemaAsync(cancellationToken);

							// RequiresNew gives the SQLite reads their own transaction instead of
							// joining the SQL Server one.
							using (var sourceTransactionScope = GarretraTransaction.CreateTransactionScope(System.Data.DatabaseType.SQLite, TransactionScopeOption.RequiresNew, System.Transactions.IsolationLevel.Serializable))
							{
								using (var sasConnection = await GarretraSQLiteConnection.CreateAndOpenAsync(SourceConnectionString, cancellationToken))
								{
									// The wrapper's Connection is used to create SourceCommand,
									// which every insert step reads through.
									SourceConnection = sasConnection.Connection;
									using (SourceCommand = SourceConnection.CreateCommand())
									{
										SourceCommand.CommandTimeout = CommandTimeout;
										await RunAsyncPrivate(cancellationToken, progressHandler);
									}
								}
								// The source scope is completed after its connection has been
								// disposed, while still inside the destination scope.
								sourceTransactionScope.Complete();
							}
						}
					}

					destinationTransactionScope.Complete();
				}

				// Full-text search is set up after the destination scope has completed and on a
				// fresh connection, so it runs outside the copy's transaction.
				using (var connection = await GarretraSqlConnection.CreateAndOpenAsync(builder.ToString(false, PasswordHandling.Default), cancellationToken))
				{
					await SqlServerProjectCreator.SetupFullTextSearchAsync(connection, DestinationSchema, cancellationToken);
				}
			}

			#endregion NOT from Local e.g. Citavi desktop app
		}

		/// <summary>
		/// Runs in a fixed order: tables first, then the optional id script, then attachments last.
		/// Because attachments come last, the AttachmentsFolderPath row written there replaces any
		/// value copied from the source ProjectSettings.
		/// </summary>
		private async Task RunAsyncPrivate(CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progressHandler)
		{
			await InsertTablesAsync(cancellationToken);

			if (CreateNewIds)
			{
				await CreateNewIdsAsync(cancellationToken);
			}

			await CopyAttachementsAsync(cancellationToken);
		}
	}
}
