namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Where the conversion of a version 5 database stands.
    /// </summary>
    public enum ConvertionState
    {
        Default,
        Converting,
        Converted,
        Error
    }
}
