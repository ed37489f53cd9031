/*
 * Identifies the command bars of the reference editor electronic locations; Standard is the only
 * one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MainFormReferenceEditorElectronicLocationsCommandbarId
	{
		Standard
	}
}
