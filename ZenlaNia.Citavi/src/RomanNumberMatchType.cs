namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Whether a <see cref="NumberStringComparer"/> reads Roman numerals: None reads none,
	/// ExactMatch reads a value as a Roman numeral only when the whole value is one ("IV", not
	/// "Vol. IV").
	/// </summary>
	public enum RomanNumberMatchType
	{
		None,
		ExactMatch
	}
}
