/*
 * Identifies the menus of the reference editor quotations; NewQuotationMenu is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorQuotationsCommandbarMenuId
	{
		NewQuotationMenu
	}
}
