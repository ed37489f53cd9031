/*
 * Helpers the setup uses to reach a local SQL Server instance: building an integrated-security
 * connection string to master, probing whether the instance accepts connections, disabling or
 * renaming the sa login, and locating the instance's sqlservr.exe on disk. The connection helpers
 * open a fresh connection per call and turn any exception into false, so callers only see success
 * or failure.
 */
using Microsoft.Data.SqlClient;
using System;
using System.IO;
using System.Linq;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    internal static class SqlServer
    {
        #region Methods

        /// <summary>
        /// A successful Open is the whole test; any failure, such as a stopped service or rejected
        /// credentials, maps to false.
        /// </summary>
        public static bool IsRunning(string connectionString)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    connection.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool DisableSALogin(string connectionString)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    var command = connection.CreateCommand();
                    command.CommandText = $"ALTER LOGIN sa DISABLE";
                    command.ExecuteNonQuery();
                    connection.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool RenameSALogin(string connectionString)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    var command = connection.CreateCommand();
                    // Once sa is renamed, a later call fails because no login named sa remains, so
                    // it returns false.
                    command.CommandText = $"ALTER LOGIN sa WITH NAME = [sa_disabled]";
                    command.ExecuteNonQuery();
                    connection.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string CreateConnectionString(SetupParameters parameters)
        {
            // For machine PC1 and instance CITAVI the data source becomes PC1\CITAVI, which
            // connects with the current Windows account to the master database.
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder()
            {
                DataSource = $@"{Environment.MachineName}\{parameters.InstanceName}",
                IntegratedSecurity = true,
                InitialCatalog = "master"
            };

            return sqlConnectionStringBuilder.ConnectionString;
        }

        /// <summary>
        /// Tries C:\Program Files first and falls back to C:\Program Files (x86) only when nothing
        /// is found there.
        /// </summary>
        public static string SearchApplicationPathOfSqlServer(SetupParameters parameters, IProgress<string> progress)
        {
            var applicationPath = SearchApplication(@"C:\Program Files", parameters.InstanceName, progress);

            if (applicationPath != null)
            {
                return applicationPath;
            }

            return SearchApplication(@"C:\Program Files (x86)", parameters.InstanceName, progress);
        }

        private static string SearchApplication(string rootPath, string instanceName, IProgress<string> progress)
        {
            var sqlServerRootPath = Path.Combine(rootPath, "Microsoft SQL Server");
            // progress must be non-null; it receives the root here, then the instance folder and
            // the executable path as the search advances.
            progress.Report(sqlServerRootPath);

            if (!Directory.Exists(sqlServerRootPath))
            {
                return null;
            }

            // A folder such as MSSQL15.CITAVI matches the pattern. Stripping the root path and its
            // separator leaves the folder name, and the case-insensitive mssql prefix excludes
            // other folders ending in the instance name.
            var directories = Directory.EnumerateDirectories(sqlServerRootPath, $"*.{instanceName}").ToList();
            var sqlServerInstanceRootPath = directories.FirstOrDefault(x => x.Substring(sqlServerRootPath.Length + 1).ToLower().StartsWith("mssql"));

            if (sqlServerInstanceRootPath == null)
            {
                return null;
            }

            progress.Report(sqlServerInstanceRootPath);
            var sqlServerApplicationPath = Path.Combine(sqlServerInstanceRootPath, "MSSQL", "Binn", "sqlservr.exe");
            progress.Report(sqlServerApplicationPath);

            if (File.Exists(sqlServerApplicationPath))
            {
                return sqlServerApplicationPath;
            }

            return null;
        }

        #endregion Methods
    }
}
