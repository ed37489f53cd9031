/*
 * Contracts for entities tied to a reference at an index; the generic form adds a typed
 * ReferenceSubCollection for self-referencing T.
 */
namespace ZenlaNia.Citavi
{
	public interface IReferenceSubEntity : ICitaviEntity
	{
		int Index { get; }
		Reference Reference { get; }
	}

	public interface IReferenceSubEntity<T> : ICitaviEntity<T>, ICitaviEntity, IReferenceSubEntity where T : CitaviEntity, IReferenceSubEntity<T>
	{
		CitaviEntityCollection<T> ReferenceSubCollection { get; }
	}
}
