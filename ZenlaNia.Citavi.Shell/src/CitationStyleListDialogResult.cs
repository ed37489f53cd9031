/*
 * Results of the citation style list dialog: none, change, edit, new or select.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum CitationStyleListDialogResult
	{
		None,
		Change,
		Edit,
		New,
		Select
	}
}
