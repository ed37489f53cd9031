/*
 * Menu identifiers of the reference grid form, fifteen in all, numbered 0 to 14 in declaration
 * order.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum ReferenceGridFormCommandbarMenuId
    {
        BatchModify,
        Citation,
        CitationStyles,
        File,
        Edit,
        ExportReferences,
        Filter,
        Help,
        Label1,
        Label2,
        Lists,
        Print,
        References,
        View,
        Window
    }
}
