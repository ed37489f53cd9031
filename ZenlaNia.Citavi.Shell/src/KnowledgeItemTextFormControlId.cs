/*
 * Identifies controls of the knowledge item text form; TextEditor is the only one.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum KnowledgeItemTextFormControlId
	{
		TextEditor
	}
}
