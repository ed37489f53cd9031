/*
 * Menus of the knowledge item text form, covering formatting, tables, spell check, view and
 * window.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KnowledgeItemTextFormCommandbarMenuId
	{
		File,
		Edit,
		Format,
		FormatParagraphFlow,
		FormatTextColor,
		Help,
		NewKnowledgeItem,
		SpecialChars,
		SpellCheck,
		Table,
		TableInsert,
		TableDelete,
		TableSelect,
		View,
		Window
	}
}
