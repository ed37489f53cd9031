/*
 * Publication assistant workspaces: References (0), the default, or Knowledge (1).
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum PublicationAssistantWorkspace
    {
        References,
        Knowledge
    }
}
