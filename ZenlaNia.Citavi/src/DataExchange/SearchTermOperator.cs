/*
 * Operators that join search terms; And is 0, and None sits between Not and Or.
 */
namespace ZenlaNia.Citavi.DataExchange
{
    public enum SearchTermOperator
    {
        And,
        Not,
        None,
        Or
    }
}
