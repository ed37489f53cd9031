/*
 * Identifies the command bars of the knowledge item file form: menu and toolbar.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KnowledgeItemFileFormCommandbarId
	{
		Menu,
		Toolbar
	}
}
