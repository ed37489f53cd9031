/*
 * Things a new knowledge item form inherits, with an explicit value set for each member.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KnowledgeItemFormInheritType
	{
		None = 0,
		ActiveCategory = 1,
		ActiveKeyword = 2,
		ActiveGroup = 4,
		CommentOnQuotation = 3
	}
}
