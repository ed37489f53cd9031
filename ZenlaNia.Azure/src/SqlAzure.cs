/*
 * Builds back-office SQL connection strings from two app settings and hands out SqlConnection
 * objects for them. Each setting may be plain or encrypted; it is decrypted if needed, given fixed
 * security, retry and timeout options plus a fixed server and catalog, then kept both as a
 * Microsoft.Data.SqlClient string and as an Entity Framework EDMX string for
 * System.Data.SqlClient. Everything is computed on first use and cached in one Lazy that all
 * public members read.
 */
using System;
using Microsoft.Data.SqlClient;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;
using ZenlaNia.Security;

namespace ZenlaNia.Azure
{
    public static class SqlAzure
    {

        #region Methods

        /// <summary>
        /// A value containing Server=, Data Source= or Initial Catalog= in any case counts as plain
        /// and is returned as is, as are null and empty. Otherwise certificate decryption is tried;
        /// an ApplicationException returns the input unchanged, while other exception types
        /// propagate.
        /// </summary>
        private static string DecryptConnectionStringWithFallback(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;

            if (connectionString.IndexOf("Server=", StringComparison.OrdinalIgnoreCase) >= 0 ||
                connectionString.IndexOf("Data Source=", StringComparison.OrdinalIgnoreCase) >= 0 ||
                connectionString.IndexOf("Initial Catalog=", StringComparison.OrdinalIgnoreCase) >= 0)
                return connectionString;

            try
            {
                return SecurityUtility.DecryptWithCertificate(connectionString, KnownCertificate.BackOffice);
            }
            catch (ApplicationException)
            {
                return connectionString;
            }
        }

        private sealed class BackOfficeConnectionStrings
        {
            public string Reader { get; set; }
            public string ReaderEdmx { get; set; }
            public string Writer { get; set; }
            public string WriterEdmx { get; set; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Rebuilds the string by hand for System.Data.SqlClient, copying only these nine settings;
        /// any other keyword set on the builder is dropped.
        /// </summary>
        private static string ToSystemDataSqlClientConnectionString(SqlConnectionStringBuilder source)
        {
            return $"Data Source={source.DataSource};Initial Catalog={source.InitialCatalog};User ID={source.UserID};Password={source.Password};Encrypt={source.Encrypt};TrustServerCertificate={source.TrustServerCertificate};ConnectRetryCount={source.ConnectRetryCount};ConnectRetryInterval={source.ConnectRetryInterval};Connect Timeout={source.ConnectTimeout}";
        }

        /// <summary>
        /// Whatever the input said, encryption is forced on with certificate validation, plus 3
        /// reconnect attempts 5 seconds apart and a 30-second connect timeout.
        /// </summary>
        private static SqlConnectionStringBuilder BuildDefaultConnectionStringSettings(string connectionString)
        {
            var csb = new SqlConnectionStringBuilder(connectionString);
            csb.Encrypt = true;
            csb.TrustServerCertificate = false;
            csb.ConnectRetryCount = 3;
            csb.ConnectRetryInterval = 5;
            csb.ConnectTimeout = 30;
            return csb;
        }
        /// <summary>
        /// With PublicationOnly, concurrent first callers may each run this factory but only one
        /// result is stored, and a thrown exception is not cached, so the next access retries. A
        /// missing or empty setting leaves its pair of strings null.
        /// </summary>
        private static Lazy<BackOfficeConnectionStrings> _backOfficeConnectionStrings = new Lazy<BackOfficeConnectionStrings>(() =>
        {
            var connectionStrings = new BackOfficeConnectionStrings();

            var readerConnectionString = ConfigurationManager.AppSettings["BackOfficeReaderConnectionString"];
            if (!string.IsNullOrEmpty(readerConnectionString))
            {
                var csb = BuildDefaultConnectionStringSettings(DecryptConnectionStringWithFallback(readerConnectionString));

                // The server and catalog from the setting are overwritten, so only its credentials
                // and remaining keywords take effect.
                csb.DataSource = "backoffice-db.example,1433";
                csb.InitialCatalog = "CitaviBackOffice5DB";

                connectionStrings.Reader = csb.ConnectionString;
                var systemDataSqlClient = ToSystemDataSqlClientConnectionString(csb);
                // Points Entity Framework at the embedded csdl, ssdl and msl resources and quotes
                // the rebuilt string as the provider connection string.
                connectionStrings.ReaderEdmx = $"metadata=res://*/Data.CitaviResourceEntities.csdl|res://*/Data.CitaviResourceEntities.ssdl|res://*/Data.CitaviResourceEntities.msl;provider=System.Data.SqlClient;provider connection string=\"{systemDataSqlClient}\"";
            }

            var writerConnectionString = ConfigurationManager.AppSettings["BackOfficeWriterConnectionString"];
            if (!string.IsNullOrEmpty(writerConnectionString))
            {
                var csb = BuildDefaultConnectionStringSettings(DecryptConnectionStringWithFallback(writerConnectionString));

                csb.DataSource = "backoffice-db.example,1433";
                csb.InitialCatalog = "CitaviBackOffice5DB";

                connectionStrings.Writer = csb.ConnectionString;
                var systemDataSqlClient = ToSystemDataSqlClientConnectionString(csb);
                connectionStrings.WriterEdmx = $"metadata=res://*/Data.CitaviResourceEntities.csdl|res://*/Data.CitaviResourceEntities.ssdl|res://*/Data.CitaviResourceEntities.msl;provider=System.Data.SqlClient;provider connection string=\"{systemDataSqlClient}\"";
            }

            return connectionStrings;
        }, System.Threading.LazyThreadSafetyMode.PublicationOnly);

        public static string BackOfficeReaderConnectionString => _backOfficeConnectionStrings.Value.Reader;

        public static string BackOfficeReaderEDMXConnectionString => _backOfficeConnectionStrings.Value.ReaderEdmx;

        public static string BackOfficeWriterConnectionString => _backOfficeConnectionStrings.Value.Writer;

        public static string BackOfficeWriterEDMXConnectionString => _backOfficeConnectionStrings.Value.WriterEdmx;

        #endregion

        #region Methods

        /// <summary>
        /// Returns a new, unopened connection that the caller owns and must dispose; it relies on
        /// the reader setting having been present.
        /// </summary>
        public static SqlConnection GetBackOfficeReaderConnection() => new SqlConnection(BackOfficeReaderConnectionString);

        public static SqlConnection GetBackOfficeWriterConnection() => new SqlConnection(BackOfficeWriterConnectionString);

        #endregion

    }
}
