/*
 * The three public kinds of citation: bibliography, footnote, and in-text.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum CitationType
	{
		Bibliography,
		Footnote,
		InText
	}
}
