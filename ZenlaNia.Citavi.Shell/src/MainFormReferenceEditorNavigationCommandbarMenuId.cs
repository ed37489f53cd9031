/*
 * Menus of the reference editor navigation, including batch modify, history, labels and sort.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorNavigationCommandbarMenuId
	{
		BatchModify,
		GoBackInHistory,
		Label1,
		Label2,
		Sort,
		Tools
	}
}
