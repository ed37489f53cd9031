/*
 * Describes blob storage access by adding a container name, fixed at construction, to the URI and
 * shared access signature passed to the base class.
 */
using System;

namespace ZenlaNia.Azure.Storage
{
    public class AzureBlobAccess: AzureStorageAccess
    {
        #region Constructor

        public AzureBlobAccess(Uri uri, string sharedAccessSignature, string containerName) : base(uri, sharedAccessSignature)
        {
            ContainerName = containerName;
        }

        #endregion

        #region Properties

        public string ContainerName
        {
            get;
        }

        #endregion

    }
}
