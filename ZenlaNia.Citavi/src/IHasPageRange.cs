/*
 * Contract for items with a page range and a parent-document numbering flag.
 */
namespace ZenlaNia.Citavi
{
	public interface IHasPageRange
	{
		PageRange PageRange { get; }
		bool UseNumberingTypeOfParentDocument { get; }
	}
}
