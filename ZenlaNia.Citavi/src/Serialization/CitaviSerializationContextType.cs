namespace ZenlaNia.Citavi.Serialization
{
    /// <summary>
    /// The purpose a serialization runs for. CitaviJsonConfig and CitaviContractResolver know the
    /// first five; the names callers pass beside them are those five under the name of the job
    /// (database columns, cloud, entity graphs, Word add-in). The last four are never passed, only
    /// compared against.
    /// </summary>
    public enum CitaviSerializationContextType
    {
        Entities,
        DesktopCloud,
        OnlineSearch,
        Database,
        WordAddIn,

        // Database columns
        Persistence_Consistency = Database,
        Reference_WriteToDb = Database,
        DatabaseEntity = Database,
        Csv = Database,

        // Cloud
        Cloud = DesktopCloud,
        CloudEntity = DesktopCloud,
        CloudOffline = DesktopCloud,
        MultiUser = DesktopCloud,
        Csn = DesktopCloud,

        // Entity graphs
        Compact = Entities,
        SerializeEverything = Entities,
        ProjectStorage = Entities,
        ClipboardData = Entities,

        // Word add-in
        Wai = WordAddIn,
        WordPlaceholder = WordAddIn,

        // Compared against only
        Citavi = 5,
        MetaDataDecode,
        SaveOperation,
        UncProjectExport
    }
}
