namespace ZenlaNia.Citavi.Search
{
	/// <summary>
	/// The kind of a query node. BooleanClause, DateTimeQuery and NumberQuery are other names for
	/// Boolean, DateTime and Number.
	/// </summary>
	public enum QueryType
	{
		Boolean,
		Text,
		Number,
		DateTime,
		Null,
		Exists,
		NegatedString,
		RegexSearch,

		BooleanClause = Boolean,
		NumberQuery = Number,
		DateTimeQuery = DateTime
	}
}
