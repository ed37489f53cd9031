namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// Columns of the SeriesTitle table: 0 to 4 are the shared audit columns, the table's own columns start at 100 in ordinal order.
    /// </summary>
    internal enum SeriesTitleTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        Name = 100,
        Notes,
        Protected,
        ReservedData,
        SortFullName,
        StandardAbbreviation,
        UniqueFullName,
        UserAbbreviation1,
        UserAbbreviation2
    }
}
