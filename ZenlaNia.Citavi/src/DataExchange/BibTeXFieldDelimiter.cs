/*
 * BibTeX field delimiters; QuotesBraces is an alias of QuotesAndBraces, and both are 2.
 */
namespace ZenlaNia.Citavi.DataExchange
{
	public enum BibTeXFieldDelimiter
	{
		Braces = 0,
		Quotes = 1,
		QuotesAndBraces = 2,
		None = 3,
		QuotesBraces = QuotesAndBraces
	}
}
