namespace ZenlaNia.WordProcessing
{
	/// <summary>
	/// How much formatting a rich text holds: none (plain text), simple character formats, or more (tables, pictures, lists).
	/// </summary>
	public enum ComplexityLevel
	{
		None,
		Default = None,
		Simple,
		Low = Simple,
		Basic
	}
}
