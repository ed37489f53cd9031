namespace ZenlaNia.Citavi.Shell
{
    // This defines the search result group in which to put the result.
    internal enum SearchResultGroupType
    {
        /// <summary>
        /// Values follow declaration order, which is alphabetical. A new group type inserted in
        /// that order renumbers the members after it.
        /// </summary>
        Categories,
        EntityLinks,
        Groups,
        Keywords,
        KnowledgeItems,
        Libraries,
        Locations,
        Periodicals,
        Persons,
        Publishers,
        References,
        SeriesTitles,
        TaskItems,
    }
}
