/*
 * Menus of the reference editor filter: Filter and FilterMore.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorFilterCommandbarMenuId
	{
		Filter,
		FilterMore
	}
}
