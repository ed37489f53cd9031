/*
 * Lets a filter supply the display value of a column for a reference, and reports which columns it
 * filters.
 */
namespace ZenlaNia.Citavi.Shell
{
	public interface IReferenceNavigationGridDisplayItemFilter
	{
		string GetValue(Reference reference, ReferenceNavigationGridDisplayItemColumn column, out bool handled);

		bool Filters(ReferenceNavigationGridDisplayItemColumn column);
	}
}
