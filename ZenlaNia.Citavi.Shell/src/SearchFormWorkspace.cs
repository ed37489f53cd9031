/*
 * Search form workspaces: quick (0), extended (1) or saved searches (2).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum SearchFormWorkspace
    {
        Quick,
        Extended,
        SavedSearches
    }
}
