namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// The pages of the connection wizard, in their order; Error is shown when the final process fails.
    /// </summary>
    public enum WizardProcessSteps
    {
        Welcome,
        ServerConnection,
        Database,
        Error
    }

    /// <summary>
    /// Whether the wizard connects to an existing database or creates a new one.
    /// </summary>
    public enum WizardDatabaseState
    {
        Exist,
        New
    }

    /// <summary>
    /// Whether the SQL Server runs on this computer or on another one in the network.
    /// </summary>
    public enum WizardServerLocation
    {
        Local,
        Network
    }
}
