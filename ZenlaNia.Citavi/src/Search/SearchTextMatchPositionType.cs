namespace ZenlaNia.Citavi.Search
{
	/// <summary>
	/// Where in a value the search text must stand.
	/// </summary>
	public enum SearchTextMatchPositionType
	{
		Contains,
		StartsWith,
		EndsWith,
		Equals
	}
}
