/*
 * Information tabs of the macro editor: none, property sheet, output or error list.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MacroEditorInfoTab
	{
		None,
		PropertySheet,
		Output,
		ErrorList
	}
}
