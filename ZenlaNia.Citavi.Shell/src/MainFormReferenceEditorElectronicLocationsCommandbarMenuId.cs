/*
 * Menus of the reference editor electronic locations: NewLocation and Tools.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorElectronicLocationsCommandbarMenuId
	{
		NewLocation,
		Tools
	}
}
