/*
 * The only property of a library composition row: its visibility.
 */
namespace ZenlaNia.Citavi.Composition
{
	internal enum LibraryCompositionRowPropertyId
	{
		Visible
	}
}
