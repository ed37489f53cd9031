namespace ZenlaNia
{
	/// <summary>
	/// What the numbers of a page range count: pages, columns, margin numbers, paragraphs or something else.
	/// </summary>
	public enum NumberingType
	{
		Page = 0,
		PageNumber = Page,
		Column = 1,
		ColumnNumber = Column,
		Margin = 2,
		MarginNumber = Margin,
		Paragraph = 3,
		ParagraphNumber = Paragraph,
		Other = 4,
		TwoColumn = 5,
		Arabic = 6,
		ArabicNumbering = Arabic,
		NonNumericalValue = 7,
		Unknown = 8
	}
}
