/*
 * Task item fields a composer can sort by, numbered implicitly from 0 to 13 in the listed order.
 */
namespace ZenlaNia.Citavi.Composition
{
	public enum TaskItemCollectionComposerSortableField
	{
		AssignedTo,
		AssignedOn,
		Name,
		DueDate,
		CreatedBy,
		CreatedOn,
		HasPdfTaskItemLink,
		Importance,
		ModifiedBy,
		ModifiedOn,
		LibraryLocations,
		Notes,
		ShortTitle,
		State
	}
}
