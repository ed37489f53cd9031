/*
 * Top-level menus of the publication assistant, File (0) through Help (6).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum PublicationAssistantCommandbarMenuId
    {
        File,
        View,
        Placeholders,
        KnowledgeItems,
        Citation,
        Window,
        Help
    }
}
