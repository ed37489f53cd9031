namespace ZenlaNia.Citavi.Settings
{
    /// <summary>
    /// The administrator's rule for deleting the user settings at shutdown, read from the registry
    /// as a number; 0 (no rule) leaves it to the session.
    /// </summary>
    public enum DeleteUserSettingsOnShutdown
    {
        UserDecides = 0,
        Always = 1,
        Never = 2
    }
}
