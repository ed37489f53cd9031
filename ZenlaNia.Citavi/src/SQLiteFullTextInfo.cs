/*
 * Locates and creates the full-text database that sits beside a SQLite project file. The paths and
 * the connection string are derived lazily from the project's file path and then cached, while
 * Exists checks the disk on each call. CreateAsync replaces any existing file with a new hidden
 * database and runs the setup script against it.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQLite;
using ZenlaNia.Logging;

namespace ZenlaNia.Citavi
{
    public class SQLiteFullTextInfo
    {
        private const string ProjectExtension = "_FTI";
        private SQLiteProjectInfo _projectInfo;
        private string _projectDirectory;
        private string _projectFileName;
        private string _projectFileNameWithoutExtensions;
        private string _filePath;
        private string _connectionString;

        public string ProjectFileDiretory => _projectDirectory ?? (_projectDirectory = Path.GetDirectoryName(_projectInfo.FilePath));
        public string ProjectFileName => _projectFileName ?? (_projectFileName = Path.GetFileName(_projectInfo.FilePath));
        public string ProjectFileNameWithoutExtension => _projectFileNameWithoutExtensions ?? (_projectFileNameWithoutExtensions = Path.GetFileNameWithoutExtension(_projectInfo.FilePath));
        /// <summary>
        /// For example, a project at D:\Work\Notes.db yields D:\Work\Notes_FTI.ctv5.
        /// </summary>
        public string FilePath => _filePath ?? (_filePath = Path.Combine(ProjectFileDiretory, ProjectFileNameWithoutExtension + ProjectExtension + ".ctv5"));
        public bool Exists => File.Exists(FilePath);
        public string ConnectionString => _connectionString ?? (_connectionString = SQLiteCSBuilder.Build(FilePath));
        public SQLiteFullTextInfo(SQLiteProjectInfo projectInfo) => _projectInfo = projectInfo;

        public async Task CreateAsync(CancellationToken cancellationToken)
        {
            // The check comes before any file is deleted, so a missing project leaves the disk
            // untouched.
            if (_projectInfo == null)
                throw new InvalidOperationException("The SQLiteProjectInfo is null");

            // first delete if exists
            if (Exists)
                File.Delete(FilePath);

            // now create the new file
            SQLiteConnection.CreateFile(FilePath);
            // The Hidden flag is added to the file's current attributes rather than replacing
            // them.
            File.SetAttributes(FilePath, File.GetAttributes(FilePath) | FileAttributes.Hidden);

            // The cancellation token is observed only while opening the connection and running the
            // script, so a cancelled call can leave the new hidden file in place.
            using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(ConnectionString, cancellationToken))
            using (var command = connection.CreateCommand())
            {
                command.CommandText = new SetupSQLiteFullTextSearch().TransformText();
                await command.ExecuteNonQueryAsync(cancellationToken);
            }
        }
    }
}
