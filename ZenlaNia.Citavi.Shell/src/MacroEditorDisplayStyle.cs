/*
 * Display styles of the macro editor, by the kind of code being edited.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum MacroEditorDisplayStyle
	{
		Default,
		CustomMacroCitationComparer,
		CustomTemplateCondition,
		ComponentPartFilter,
		Editor,
		Standalone,
		Solution,
		IntelliPromptMethod,
		WordAddInMethod
	}
}
