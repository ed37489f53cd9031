namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// Columns of the Publisher table: 0 to 4 are the shared audit columns, the table's own columns start at 100 in ordinal order.
    /// </summary>
    internal enum PublisherTableFieldId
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
        UniqueFullName
    }
}
