namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// 0 to 10 mirror CitaviEntityPropertyId, Key is 20; entity-specific members start at 100 in alphabetical order.
    /// </summary>
    public enum PublisherPropertyId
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
        Key = 20,
        Name = 100,
        Notes,
        Protected,
        References
    }
}
