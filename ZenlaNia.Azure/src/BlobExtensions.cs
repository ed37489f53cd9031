/*
 * Adds BlockBlobClient extensions that write blob metadata after passing every value through
 * StringUtility.EncodeToBase64, in a synchronous and an asynchronous form.
 */
using System;
using System.Collections.Generic;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Specialized;
using System.Threading.Tasks;
using System.Threading;

namespace ZenlaNia.Azure
{
    public static class BlobExtensions
    {
        #region Methods

        public static void SetMetadata(this BlockBlobClient blob, IDictionary<string, string> metadata)
        {
            var encodedMetadata = new Dictionary<string, string>();

            // Only values are encoded; keys are copied unchanged, and the caller's dictionary
            // itself is not modified.
            foreach (var pair in metadata)
                encodedMetadata[pair.Key] = StringUtility.EncodeToBase64(pair.Value);

            blob.SetMetadata(encodedMetadata);
        }
        public static Task SetMetadataAsync(this BlockBlobClient blob, IDictionary<string, string> metadata, CancellationToken cancellationToken)
        {
            var encodedMetadata = new Dictionary<string, string>();

            foreach (var pair in metadata)
                encodedMetadata[pair.Key] = StringUtility.EncodeToBase64(pair.Value);

            // Null request conditions mean the write is not tied to an ETag or lease check.
            return blob.SetMetadataAsync(encodedMetadata, null, cancellationToken);
        }

        #endregion
    }
}
