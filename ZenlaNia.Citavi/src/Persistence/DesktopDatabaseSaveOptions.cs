namespace ZenlaNia.Citavi.Persistence
{
    /// <summary>
    /// Plain property bag with no validation; every flag defaults to false, so a new instance never
    /// forces a multi-user update, never retries and raises neither exception unless set.
    /// </summary>
    public class DesktopDatabaseSaveOptions
    {
        internal bool IsCloudCacheLoadingSaveTask { get; set; }

        public bool ForceMultiUserUpdate { get; set; } = false;

        public bool RetryIfFaulted { get; set; }

        /// <summary>
        /// User-specified object field, which can be used to identify the save task afterwards.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Throws <see cref="ProjectSaveDisabledByAnotherUserException"/> when save by another user is suspended while saving.
        /// </summary>
        public bool ThrowProjectSaveDisabledByAnotherUserException { get; set; }

        /// <summary>
        /// Throws <see cref="SaveTaskAlreadyRunningException"/> while a save task is already running.
        /// </summary>
        public bool ThrowSaveTaskAlreadyRunningException { get; set; }

        /// <summary>
        /// Defaults to Always, unlike the boolean options, which default to off.
        /// </summary>
        public UserSettingsSaveHandling UserSettingsHandling { get; set; } = UserSettingsSaveHandling.Always;
    }
}
