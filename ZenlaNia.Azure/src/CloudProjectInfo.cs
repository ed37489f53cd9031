namespace ZenlaNia.Azure
{
    /// <summary>
    /// The state of a cloud project as the web API's GetProjectInfo returns it: the save lock,
    /// the project's database, the NVivo sharing switch and the latest changeset.
    /// </summary>
    public class CloudProjectInfo
    {
        public string ProjectKey { get; set; }

        public string ProjectName { get; set; }

        /// <summary>
        /// Name of the project's database in the cloud.
        /// </summary>
        public string CloudDbName { get; set; }

        /// <summary>
        /// Another user holds the save lock; saving is disabled until it is released.
        /// </summary>
        public bool IsProjectSaveLocked { get; set; }

        /// <summary>
        /// Contact key of the user holding the save lock.
        /// </summary>
        public string ProjectSaveLockedBy { get; set; }

        public bool AllowShareWithNVivo { get; set; }

        /// <summary>
        /// Number of the latest changeset stored for the project.
        /// </summary>
        public long Changeset { get; set; }
    }
}
