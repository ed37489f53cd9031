namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// Columns of the Person table: 0 to 4 are the shared audit columns, the table's own columns start at 100 in ordinal order.
    /// </summary>
    internal enum PersonTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        Abbreviation = 100,
        FirstName,
        LastName,
        LastNameForSorting,
        MiddleName,
        Notes,
        Prefix,
        Protected,
        ReservedData,
        Sex,
        SortFullName,
        Suffix,
        Title,
        UniqueFullName
    }
}
