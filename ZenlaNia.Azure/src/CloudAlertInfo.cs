using System;
using System.Threading.Tasks;
using Azure;
using Newtonsoft.Json;
using ZenlaNia.Azure.Storage;

namespace ZenlaNia.Azure
{
    /// <summary>
    /// An alert about the cloud service, published as JSON in the back office storage. The desktop
    /// program shows it to users of the program versions and project type it names.
    /// </summary>
    public class CloudAlertInfo
    {
        #region Constants

        const string ContainerName = "alerts";
        const string BlobName = "cloudalert.json";

        #endregion

        #region Properties

        /// <summary>
        /// Internal alerts are meant for internal builds only.
        /// </summary>
        public bool Internal { get; set; }

        /// <summary>
        /// First program version the alert applies to; null for no lower bound.
        /// </summary>
        public Version VersionFrom { get; set; }

        /// <summary>
        /// Last program version the alert applies to; null for no upper bound.
        /// </summary>
        public Version VersionTo { get; set; }

        /// <summary>
        /// The project type (as number) the alert applies to; negative for all project types.
        /// </summary>
        public int ProjectType { get; set; } = -1;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the current alert, or null when none is published or the storage cannot be read.
        /// </summary>
        public static async Task<CloudAlertInfo> GetCloudAlertAsync()
        {
            try
            {
                var blob = BackOfficeStorageProvider.BlobClient.GetBlobContainerClient(ContainerName).GetBlobClient(BlobName);
                if (!(await blob.ExistsAsync()).Value) return null;

                var content = await blob.DownloadContentAsync();
                return JsonConvert.DeserializeObject<CloudAlertInfo>(content.Value.Content.ToString());
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is RequestFailedException || ex is JsonException)
            {
                return null;
            }
        }

        #endregion
    }
}
