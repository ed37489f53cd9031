/*
 * List formatting for a style: none, an ordered list, or an unordered list.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum CitationStyleListFormat
	{
		None,
		OrderedList,
		UnorderedList
	}
}
