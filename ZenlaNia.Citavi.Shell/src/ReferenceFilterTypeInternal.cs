namespace ZenlaNia.Citavi.Shell
{
    // These are the non-generic and non-user filters which are published with the application.
    // This enum exists mainly to be able to provide new filters without providing an update for all add-ins.
    internal enum ReferenceFilterTypeInternal
    {
        /// <summary>
        /// Other is 0, so an unset value reads as Other.
        /// </summary>
        Other,
        /// <summary>
        /// The numbers here differ from those in ReferenceFilterType. For example, Label1 is 7 here
        /// and 1 there, so map between the two types by name, not by cast.
        /// </summary>
        All,
        CitedReferences,
        ChildReferences,
        CopiedReferences,
        DuplicateReferences,
        ExcludeReferences,
        Label1,
        Label2,
        LookupLocationsReferences,
        Category,
        CategoryAndSubcategories,
        Group,
        ImportGroup,
        Keyword,
        LastImport,
        Library,
        MovedReferences,
        Periodical,
        Person,
        Publisher,
        ReferencesInPublication,
        Rating,
        ReferencesWithNoCategory,
        ReferencesWithNoKeyword,
        ReferencesWithNoGroup,
        ReferenceType,
        SavedSearch,
        SelectedReferences,
        SeriesTitle,
        Year
    }
}
