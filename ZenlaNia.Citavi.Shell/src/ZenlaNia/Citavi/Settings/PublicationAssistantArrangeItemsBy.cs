/*
 * Ways the publication assistant arranges items, such as by category, keyword or title.
 */
namespace ZenlaNia.Citavi.Settings
{
	public enum PublicationAssistantArrangeItemsBy
	{
		Category,
		CoreStatement,
		Keyword,
		ShortTitle,
		Title
	}
}
