namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// 0 to 10 mirror CitaviEntityPropertyId; entity-specific members start at 100 in alphabetical order.
    /// </summary>
    public enum TaskItemPropertyId
    {
        Id = 0,
        CreatedBy = 1,
        CreatedOn = 3,
        EntityLinks = 4,
        FullName = 5,
        IsBound = 6,
        ModifiedBy = 7,
        ModifiedOn = 9,
        Project = 10,
        AssignedOn = 100,
        AssignedTo,
        DueDate,
        Importance,
        Name,
        Notes,
        Reference,
        State
    }
}
