/*
 * Lets a filter decide whether to ignore a reference collection change, and reports through
 * handled.
 */
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Shell
{
	public interface IReferenceNavigationGridDisplayCollectionFilter
	{
		bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Reference> e, out bool handled);
	}
}
