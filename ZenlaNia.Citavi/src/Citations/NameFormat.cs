namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Comments show output per value; Abbreviated and AbbreviatedCompact show the same sample.
	/// </summary>
	public enum NameFormat
	{
		//Doe, Jane
		Full = 0,

		//Doe, J.
		Abbreviated = 1,

		//Doe, J
		AbbreviatedNoPeriod = 2,

		//Doe, J.
		AbbreviatedCompact = 3,

		//Doe,J.
		Compact = 4,
		Initials = Abbreviated
	}
}
