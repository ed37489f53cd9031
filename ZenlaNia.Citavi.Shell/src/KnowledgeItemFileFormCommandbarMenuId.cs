/*
 * Menus of the knowledge item file form, including the menu for a new knowledge item.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KnowledgeItemFileFormCommandbarMenuId
	{
		File,
		Edit,
		NewKnowledgeItem,
		Help,
		Window
	}
}
