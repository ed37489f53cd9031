/*
 * Identifies the menus of the reference editor locations; NewLocation is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorLocationsCommandbarMenuId
	{
		NewLocation
	}
}
