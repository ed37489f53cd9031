/*
 * Lists why a project save can fail: suspended or overlapping saves, errors, license problems and
 * failed form validation.
 */
namespace ZenlaNia.Citavi.Shell
{
    internal enum ProjectSaveFailureReason
    {
        AutoSaveCalledWhileAutoSaveSuspended,
        Error,
        LicenseException,
        LicenseRestrictionWhileAutoSaving,
        LicenseRestrictionWhileUINotAllowed,
        LicenseRestrictionCancelledByUser,
        SaveCalledWhileSavingInProgress,
        FormValidationFailed
    }
}
