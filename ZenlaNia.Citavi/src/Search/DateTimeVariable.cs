namespace ZenlaNia.Citavi.Search
{
	/// <summary>
	/// A date a query names by word instead of by value; None for a given date.
	/// </summary>
	public enum DateTimeVariable
	{
		None,
		CurrentDate
	}
}
