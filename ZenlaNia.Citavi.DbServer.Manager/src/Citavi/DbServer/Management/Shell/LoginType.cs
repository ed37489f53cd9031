namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// How a user signs in to SQL Server: as a Windows (directory) account or with an SQL login.
    /// </summary>
    public enum LoginType
    {
        ActiveDirectory,
        SQL
    }
}
