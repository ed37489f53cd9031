using System;
using System.Threading;
using System.Threading.Tasks;
using Azure;
using Azure.Data.Tables;
using Azure.Storage.Blobs;
using Azure.Storage.Queues;

namespace ZenlaNia.Azure.Storage
{
    /// <summary>
    /// Create-if-missing helpers that report whether this call created the resource.
    /// </summary>
    public static class StorageExtensions
    {
        /// <inheritdoc cref="TableClient.CreateIfNotExistsAsync"/>
        /// <returns>Returns true if table was created; false if table already exists.</returns>
        public static async Task<Boolean> CreateIfNotExistsWithCheckAsync(this global::Azure.Data.Tables.TableClient tableClient)
        {
            try
            {
                // True is returned when the create succeeds. A 409 Conflict, whether reported in the
                // response or thrown, counts as already existing, and every other failure propagates.
                var tableCreated = await tableClient.CreateIfNotExistsAsync();
                return tableCreated != null && tableCreated.GetRawResponse().Status != 409;
            }
            catch (RequestFailedException e)
            {
                const int CONFLICT = 409;
                if (e.Status == CONFLICT)
                {
                    return false;
                }
                throw;
            }
        }

        /// <inheritdoc cref="QueueClient.CreateIfNotExistsAsync(System.Collections.Generic.IDictionary{String, String},CancellationToken)"/>
        /// <returns>Returns true if queue was created; false if queue already exists.</returns>
        public static async Task<Boolean> CreateIfNotExistsWithCheckAsync(this global::Azure.Storage.Queues.QueueClient queueClient)
        {
            try
            {
                // The existence check and the create are separate requests.
                var queueExists = await queueClient.ExistsAsync();
                if (queueExists)
                {
                    return false;
                }

                var queueCreated = await queueClient.CreateIfNotExistsAsync();
                // A null response from CreateIfNotExistsAsync maps to false.
                return queueCreated != null;
            }
            catch (Exception ex)
            {
                // The error is written to the console and then rethrown unchanged.
                Console.WriteLine($"An error occurred while checking or creating the queue: {ex.Message}");
                throw;
            }
        }

        /// <inheritdoc cref="BlobContainerClient.CreateIfNotExistsAsync"/>
        /// <returns>Returns true if blob container was created; false if blob container already exists.</returns>
        public static async Task<Boolean> CreateIfNotExistsWithCheckAsync(this global::Azure.Storage.Blobs.BlobContainerClient blobContainer)
        {
            // Returns false when the container is already there and skips the create request.
            var blobContainerExists = await blobContainer.ExistsAsync();
            if (blobContainerExists)
            {
                return false;
            }

            var createStatus = await blobContainer.CreateIfNotExistsAsync();
            // False only when the create reports no container info.
            return createStatus?.Value != null;
        }

        /// <inheritdoc cref="BlobContainerClient.CreateIfNotExistsAsync"/>
        /// <returns>Returns true if blob container was created; false if blob container already exists.</returns>
        public static async Task<Boolean> CreateIfNotExistsWithCheckAsync(this global::Azure.Storage.Blobs.BlobContainerClient blobContainer, CancellationToken cancellationToken)
        {
            // Same as the overload above, but the token is passed to both requests.
            var blobContainerExists = await blobContainer.ExistsAsync(cancellationToken);
            if (blobContainerExists)
            {
                return false;
            }

            var createStatus = await blobContainer.CreateIfNotExistsAsync(
                cancellationToken: cancellationToken);
            return createStatus?.Value != null;
        }
    }
}
