namespace ZenlaNia.Azure.Storage
{
    /// <summary>
    /// The shared access signatures of a cloud project, as the web API hands them out: the blob
    /// container of its files and the tables of its project and per-user settings.
    /// </summary>
    public class AzureProjectAccess
    {
        #region Properties

        public AzureBlobAccess Container { get; set; }

        public AzureTableAccess ProjectSettings { get; set; }

        public AzureTableAccess ProjectUserSettings { get; set; }

        #endregion
    }
}
