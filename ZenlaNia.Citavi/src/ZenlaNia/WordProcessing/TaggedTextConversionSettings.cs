namespace ZenlaNia.WordProcessing
{
	/// <summary>
	/// How TaggedTextUtility.ToTaggedText writes formatting: whether font family and size are
	/// kept, and whether span tags with CSS are written instead of the short tags.
	/// </summary>
	public class TaggedTextConversionSettings
	{
		public bool TagFontFamily { get; set; } = true;

		public bool TagFontSize { get; set; } = true;

		public bool UseCssStyleTags { get; set; }
	}
}
