namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Numbers for tags that are visible in EndNote8/EndNoteX/EndNoteX1/EndNoteX2 when using tagged exchange format with fields >401 and &lt;=500.
	/// </summary>
	public enum EndNotePart5Fields
	{
		/// <summary>
		/// Base is 0xFF and covers all eight field bits.
		/// </summary>
		Base = 0b_1111_1111,
		None = 0b_0000_0000,

		/// <summary>
		/// One bit per field, combined bitwise.
		/// </summary>
		CallNumber		= 0b_0000_0001,
		ShortTitle		= 0b_0000_0010,
		Custom5			= 0b_0000_0100,
		Custom6			= 0b_0000_1000,
		Section			= 0b_0001_0000,
		OriginalPublication = 0b_0010_0000,
		ReprintEdition	= 0b_0100_0000,
		ReviewedItem	= 0b_1000_0000,
	}
}
