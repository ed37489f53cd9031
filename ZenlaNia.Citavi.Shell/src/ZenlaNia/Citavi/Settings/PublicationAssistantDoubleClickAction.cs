/*
 * Actions for a double click in the publication assistant: copy, insert, insert as footnote, or
 * show.
 */
namespace ZenlaNia.Citavi.Settings
{
	public enum PublicationAssistantDoubleClickAction
	{
		Copy,
		Insert,
		InsertAsFootnote,
		Show
	}
}
