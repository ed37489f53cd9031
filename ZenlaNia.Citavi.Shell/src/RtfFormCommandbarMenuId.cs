/*
 * Menu identifiers of the Rtf form, fourteen in all, numbered 0 to 13 in declaration order.
 */
namespace ZenlaNia.Citavi.Shell
{
    public enum RtfFormCommandbarMenuId
    {
        File,
        Edit,
        Format,
        FormatParagraphFlow,
        FormatTextColor,
        Help,
        SpecialChars,
        SpellCheck,
        Table,
        TableInsert,
        TableDelete,
        TableSelect,
        View,
        Window
    }
}
