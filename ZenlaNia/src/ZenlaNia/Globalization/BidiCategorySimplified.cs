namespace ZenlaNia.Globalization
{
	/// <summary>
	/// The writing direction a piece of text takes in bidirectional layout.
	/// </summary>
	public enum BidiCategorySimplified
	{
		Neutral,
		LeftToRight,
		RightToLeft
	}
}
