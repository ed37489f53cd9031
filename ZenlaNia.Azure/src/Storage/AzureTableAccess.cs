using System;

namespace ZenlaNia.Azure.Storage
{
    public class AzureTableAccess : AzureStorageAccess
    {
        #region Constructor

        /// <summary>
        /// The table's URI and its shared access signature go to the base class.
        /// </summary>
        public AzureTableAccess(Uri uri, string sharedAccessSignature) : base(uri, sharedAccessSignature)
        {
        }

        #endregion
    }
}
