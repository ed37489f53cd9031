/*
 * Validates the text of an input box and returns whether the text is accepted.
 */
namespace ZenlaNia.Citavi.Shell
{
	public delegate bool InputBoxValidateEventHandler(string inputText);
}
