namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Success and AsyncStart come after all failure members, so an added member changes their
    /// numbers. AsyncStart means a save is still running, not a finished result. Two members cover
    /// the reference limit of free licenses, one for local projects and one for server projects.
    /// </summary>
    internal enum ProjectSaveFeedback
    {
        /// <summary>
        /// There are no unsaved changes.
        /// </summary>
        Empty,

        /// <summary>
        /// There are unsaved changes but autosave is not enabled.
        /// </summary>
        AutoSaveDisabled,

        /// <summary>
        /// Project save failed because project and client changeest don't match.
        /// </summary>
        ChangesetMismatch,

        /// <summary>
        /// An error occurred while saving the project.
        /// </summary>
        Error,
        
        /// <summary>
        /// Project save failed because it contains invalid data which the user should fix.
        /// </summary>
        FormValidationFailed,

        /// <summary>
        /// Save failed because free Citavi licenses can not have more than 100 references.
        /// </summary>
        LicenseLimitationExceededFreeLocalProject,

        /// <summary>
        /// Save failed because free Citavi licenses can not have more than 100 references.
        /// </summary>
        LicenseLimitationExceededFreeDBServerProject,
        
        /// <summary>
        /// The project was saved successfully.
        /// </summary>
        Success,

        /// <summary>
        /// The project is currently being saved. Another save-tasks should wait.
        /// </summary>
        AsyncStart
    }
}
