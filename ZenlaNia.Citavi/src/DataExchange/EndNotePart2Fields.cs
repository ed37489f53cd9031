namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Numbers for tags that are visible in EndNote8/EndNoteX/EndNoteX1/EndNoteX2 when using tagged exchange format with fields >101 and &lt;=200.
	/// </summary>
	public enum EndNotePart2Fields
	{
		/// <summary>
		/// Base is 0xFF and covers all eight field bits.
		/// </summary>
		Base = 0b_1111_1111,
		None = 0b_0000_0000,

		/// <summary>
		/// Each field takes one bit, so a set of fields is their bitwise OR.
		/// </summary>
		Volume = 0b_0000_0001,
		Number = 0b_0000_0010,
		NumberOfVolumes = 0b_0000_0100,
		Editors = 0b_0000_1000,
		PlaceOfPublication = 0b_0001_0000,
		Publisher = 0b_0010_0000,
		Collaborators = 0b_0100_0000,
		Edition = 0b_1000_0000,
	}
}
