namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Numbers for tags that are visible in all EndNote versions when using tagged exchange format with fields 10-100.
	/// </summary>
	public enum EndNotePart1Fields
	{
		/// <summary>
		/// Base masks bits 2 to 7, 0xFC, which covers Format to Subtitle and leaves out None1 and
		/// None2.
		/// </summary>
		Base = 0b_1111_1100,

		None = 0b_0000_0000,
		/// <summary>
		/// None1 and None2 fill bits 0 and 1, which lie outside Base.
		/// </summary>
		None1 = 0b_0000_0001,
		None2 = 0b_0000_0010,

		Format = 0b_0000_0100, // Bibliographic Format of this Reference. E.g.=Journal Article
		Authors = 0b_0000_1000,
		Year = 0b_0001_0000,
		Title = 0b_0010_0000,
		Pages = 0b_0100_0000,
		Subtitle = 0b_1000_0000,
	}
}
