/*
 * An internal help-context style for a transformer, with None as the zero default.
 */
namespace ZenlaNia.Citavi.DataExchange
{
    internal enum TransformerHelpContextType
    {
        None,
        Fragment,
        Formatted
    }
}
