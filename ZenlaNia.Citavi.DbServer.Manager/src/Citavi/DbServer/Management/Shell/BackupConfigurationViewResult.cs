namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// How BackupConfigurationView was closed: without saving, saving, or saving and starting a backup.
    /// </summary>
    public enum BackupConfigurationViewResult
    {
        Cancel,
        Save,
        SaveAndRun
    }
}
