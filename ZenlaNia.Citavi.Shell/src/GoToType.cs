/*
 * Kinds of target a go-to command navigates to, such as a category or a person.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum GoToType
	{
		Category,
		Group,
		Keyword,
		Library,
		Periodical,
		Person,
		Publisher,
		ReferenceGridColumns,
		ReferenceType,
		SeriesTitle
	}
}
