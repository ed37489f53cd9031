namespace ZenlaNia.Citavi.Search
{
	/// <summary>
	/// The comparison of a number or date term (=, &gt;, &gt;=, &lt;, &lt;=). Some callers use the
	/// shorter names, which stand for the same comparisons.
	/// </summary>
	public enum RelationalOperator
	{
		None,
		Equals,
		GreaterThan,
		GreaterThanOrEqual,
		LessThan,
		LessThanOrEqual,

		Equal = Equals,
		Greater = GreaterThan,
		GreaterOrEqual = GreaterThanOrEqual,
		Lower = LessThan,
		LowerOrEqual = LessThanOrEqual
	}
}
