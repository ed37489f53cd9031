namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// Columns of the TaskItem table: 0 to 4 are the shared audit columns, the table's own columns start at 100 in ordinal order.
    /// </summary>
    internal enum TaskItemTableFieldId
    {
        ID,
        CreatedBy,
        CreatedOn,
        ModifiedBy,
        ModifiedOn,
        AnnotationId = 100,
        AssignedOn,
        AssignedTo,
        DueDate,
        FileLink,
        Importance,
        Name,
        NameId,
        Notes,
        ReferenceID,
        ReservedData,
        State
    }
}
