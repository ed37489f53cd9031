/*
 * Lets a filter return a string for a reference and report through an out flag whether it handled
 * it.
 */
namespace ZenlaNia.Citavi
{
	public interface IReferenceStringPropertyFilter
	{
		string GetFilterResult(Reference reference, out bool handled);
	}
}
