/*
 * Identifies the command bars of the knowledge item text form, including special characters.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KnowledgeItemTextFormCommandbarId
	{
		Menu,
		Toolbar,
		SpecialChars
	}
}
