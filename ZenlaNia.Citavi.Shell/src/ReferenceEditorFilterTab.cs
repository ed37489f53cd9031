/*
 * Filter tabs of the reference editor: categories, groups, keywords, import groups.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum ReferenceEditorFilterTab
    {
        Categories,
        Groups,
        Keywords,
        ImportGroups
    }
}
