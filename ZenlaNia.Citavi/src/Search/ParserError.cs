namespace ZenlaNia.Citavi.Search
{
	/// <summary>
	/// Why the query parser refused a query.
	/// </summary>
	public enum ParserError
	{
		UnexpectedEnd,
		UnexpectedToken,
		InvalidParentheses,
		InvalidQuotationMarks,
		UnknownField
	}
}
