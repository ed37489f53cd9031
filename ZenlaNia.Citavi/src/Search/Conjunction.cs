namespace ZenlaNia.Citavi.Search
{
	/// <summary>
	/// How a clause joins the one before it.
	/// </summary>
	public enum Conjunction
	{
		None,
		And,
		Or
	}
}
