namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Numbers for tags that are only visible in EndNote 9.3 when using tagged exchange format with fields >9000.
	/// </summary>
	public enum EndNotePart93SepecialFields
	{
		/// <summary>
		/// Rating for references.
		/// </summary>
		Rating = 0b_0000_0001,
	}
}
