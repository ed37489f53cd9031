/*
 * Reference editor tabs, numbered Overview (0) through AdditionalInformation (5) in declaration
 * order.
 */
namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    public enum CitaviReferenceEditorTabPage
    {
        Overview,
        BibliographicInformation,
        Content,
        Quotations,
        TasksAndLocations,
        AdditionalInformation
    }
}
