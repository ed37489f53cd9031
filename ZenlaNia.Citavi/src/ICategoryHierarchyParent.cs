/*
 * Contract for a category hierarchy node: child categories, classification, parent, owning
 * project, and bound state.
 */
namespace ZenlaNia.Citavi
{
	public interface ICategoryHierarchyParent
	{
		CategoryHierarchyCollection Categories { get; }
		string Classification { get; }
		bool IsBound { get; }
		ICategoryHierarchyParent Parent { get; }
		Project Project { get; }
	}
}
