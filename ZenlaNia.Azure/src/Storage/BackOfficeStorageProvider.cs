using System;
using System.Configuration;
using Azure.Data.Tables;
using Azure.Storage.Blobs;

namespace ZenlaNia.Azure.Storage
{
    /// <summary>
    /// Provides blob and table service clients for the back office storage account.
    /// </summary>
    public static class BackOfficeStorageProvider
    {
        /// <summary>
        /// Guards every write to the fields below. The getters check _initialized without the lock
        /// first.
        /// </summary>
        private static readonly object _lock = new object();
        private static BlobServiceClient _blobClient;
        private static TableServiceClient _tableClient;
        private static bool _initialized;

        /// <summary>
        /// Gets the initialized blob service client.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when the provider has not been initialized.</exception>
        public static BlobServiceClient BlobClient
        {
            // Double-checked: the unlocked test skips the lock once initialized, and the locked
            // test stops two threads from both loading configuration.
            get
            {
                if (!_initialized)
                {
                    lock (_lock)
                    {
                        if (!_initialized)
                        {
                            TryInitializeFromConfiguration();
                        }
                    }
                }

                // If configuration had no usable setting, _initialized stays false. Every access
                // then retries configuration and throws here.
                if (_blobClient == null)
                    throw new InvalidOperationException(
                        "BackOfficeStorageProvider has not been initialized. Call Initialize() with a connection string " +
                        "or set 'BackOffice6StorageConnectionString' in configuration.");

                return _blobClient;
            }
        }

        /// <summary>
        /// Gets the initialized table service client.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when the provider has not been initialized.</exception>
        public static TableServiceClient TableClient
        {
            get
            {
                if (!_initialized)
                {
                    lock (_lock)
                    {
                        if (!_initialized)
                        {
                            TryInitializeFromConfiguration();
                        }
                    }
                }

                // After Initialize(BlobServiceClient) alone, _initialized is true but this is
                // still null. The getter then throws without trying configuration.
                if (_tableClient == null)
                    throw new InvalidOperationException(
                        "BackOfficeStorageProvider has not been initialized. Call Initialize() with a connection string " +
                        "or set 'BackOffice6StorageConnectionString' in configuration.");

                return _tableClient;
            }
        }

        /// <summary>
        /// Initializes the provider with a connection string.
        /// </summary>
        /// <param name="connectionString">The storage account connection string.</param>
        public static void Initialize(string connectionString)
        {
            // Whitespace-only strings are rejected as well as null and empty ones.
            if (string.IsNullOrWhiteSpace(connectionString))
                throw new ArgumentException("Connection string cannot be null or empty.", nameof(connectionString));

            // Replaces any clients set earlier, including ones loaded from configuration.
            lock (_lock)
            {
                _blobClient = new BlobServiceClient(connectionString);
                _tableClient = new TableServiceClient(connectionString);
                _initialized = true;
            }
        }

        /// <summary>
        /// Initializes the provider with pre-created blob service client.
        /// </summary>
        /// <param name="blobClient">The blob service client.</param>
        public static void Initialize(BlobServiceClient blobClient)
        {
            if (blobClient == null)
                throw new ArgumentNullException(nameof(blobClient));

            lock (_lock)
            {
                // _tableClient is left as it was, yet _initialized becomes true, so configuration
                // is not read again.
                _blobClient = blobClient;
                _initialized = true;
            }
        }

        /// <summary>
        /// Initializes the provider with pre-created blob and table service clients.
        /// Use this when you need custom client configuration.
        /// </summary>
        /// <param name="blobClient">The blob service client.</param>
        /// <param name="tableClient">The table service client.</param>
        public static void Initialize(BlobServiceClient blobClient, TableServiceClient tableClient)
        {
            if (blobClient == null)
                throw new ArgumentNullException(nameof(blobClient));
            if (tableClient == null)
                throw new ArgumentNullException(nameof(tableClient));

            lock (_lock)
            {
                _blobClient = blobClient;
                _tableClient = tableClient;
                _initialized = true;
            }
        }

        /// <summary>
        /// Tries to initialize from the BackOffice6StorageConnectionString app setting.
        /// </summary>
        private static void TryInitializeFromConfiguration()
        {
            // Called under _lock from the getters. Any error reading configuration or building
            // clients is swallowed, and the getter then throws InvalidOperationException.
            try
            {
                var connectionString = ConfigurationManager.AppSettings["BackOffice6StorageConnectionString"];
                if (!string.IsNullOrWhiteSpace(connectionString))
                {
                    _blobClient = new BlobServiceClient(connectionString);
                    _tableClient = new TableServiceClient(connectionString);
                    _initialized = true;
                }
            }
            catch
            {
                // Ignore configuration errors - will throw later when client is accessed
            }
        }

        /// <summary>
        /// Resets the provider.
        /// </summary>
        public static void Reset()
        {
            // After a reset, the next getter access reads configuration again.
            lock (_lock)
            {
                _blobClient = null;
                _tableClient = null;
                _initialized = false;
            }
        }

        /// <summary>
        /// Gets whether the provider has been initialized.
        /// </summary>
        public static bool IsInitialized => _initialized && _blobClient != null;
    }
}
