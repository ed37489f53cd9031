/*
 * Command bars of the publication assistant: a menu (0) and a toolbar (1).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum PublicationAssistantCommandbarId
    {
        Menu,
        Toolbar
    }
}
