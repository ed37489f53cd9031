namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Numbers for tags that are visible in EndNote8/EndNoteX/EndNoteX1/EndNoteX2 when using tagged exchange format with fields >501 and &lt;=600.
	/// </summary>
	public enum EndNotePart6Fields
	{
		/// <summary>
		/// Base is 0xFF and covers all eight field bits.
		/// </summary>
		Base = 0b_1111_1111,
		None = 0b_0000_0000,

		/// <summary>
		/// One bit per field, combined bitwise.
		/// </summary>
		AuthorAddress	= 0b_0000_0001,
		Image			= 0b_0000_0010,
		Caption			= 0b_0000_0100,
		Custom7			= 0b_0000_1000,
		ElectronicResourceNumber = 0b_0001_0000,
      LinkToPdf		= 0b_0010_0000,
      TranslatedAuthor = 0b_0100_0000,
      TranslatedTitle = 0b_1000_0000,
   }
}
