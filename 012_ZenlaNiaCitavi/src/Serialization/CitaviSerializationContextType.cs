namespace ZenlaNia.Citavi.Serialization
{
    /// <summary>
    /// The purpose a serialization runs for. CitaviContractResolver and CitaviDataMemberAttribute
    /// pick the data member rules of the first five; the others tag a run for the converters.
    /// </summary>
    public enum CitaviSerializationContextType
    {
        Entities,
        DesktopCloud,
        OnlineSearch,
        Database,
        WordAddIn,
        Citavi,
        ClipboardData,
        Cloud,
        CloudEntity,
        CloudOffline,
        Compact,
        Csn,
        Csv,
        DatabaseEntity,
        MetaDataDecode,
        MultiUser,
        Persistence_Consistency,
        ProjectStorage,
        Reference_WriteToDb,
        SaveOperation,
        SerializeEverything,
        UncProjectExport,
        Wai,
        WordPlaceholder
    }
}
