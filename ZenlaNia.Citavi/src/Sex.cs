namespace ZenlaNia.Citavi
{
	/// <summary>
	/// A person's sex, inferred from the first name or set by hand. Stored by its number in the
	/// Person table (default 0), so the numbers must not change.
	/// </summary>
	public enum Sex
	{
		None = 0,
		Female = 1,
		Male = 2,
		Neutral = 3,
		Unknown = 4,
		MaleAndUnknown = 5,

		NotSet = None,
		Undefined = None,
		Neither = Neutral
	}
}
