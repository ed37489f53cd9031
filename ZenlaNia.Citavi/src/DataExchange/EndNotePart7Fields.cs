namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Numbers for tags that are only visible in EndNoteX/EndNoteX1/EndNoteX2 when using tagged exchange format with fields >700.
	/// </summary>
	public enum EndNotePart7Fields
	{
		/// <summary>
		/// Base is 0x3F and covers only the six fields defined here.
		/// </summary>
		Base = 0b_0011_1111,
		None = 0b_0000_0000,

		/// <summary>
		/// One bit per field, combined bitwise.
		/// </summary>
		NameOfDatabase			= 0b_0000_0001,
		DatabaseProvider		= 0b_0000_0010,
		ResearchNotes			= 0b_0000_0100,
      Language				= 0b_0000_1000,
      AccessDate			= 0b_0001_0000,
      LastModificationDate	= 0b_0010_0000,
   }
}
