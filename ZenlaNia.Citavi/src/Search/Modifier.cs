namespace ZenlaNia.Citavi.Search
{
	/// <summary>
	/// Whether a clause must match (+), must not match (- or NOT), or neither.
	/// </summary>
	public enum Modifier
	{
		None,
		Required,
		Not
	}
}
