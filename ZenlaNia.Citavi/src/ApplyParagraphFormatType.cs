namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Which paragraph formats of a document a text editor takes over: those of every paragraph, or
	/// the format of the first paragraph of the first section for the whole text.
	/// </summary>
	public enum ApplyParagraphFormatType
	{
		All,
		DocumentFirstSectionFirstParagraph
	}
}
