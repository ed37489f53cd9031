/*
 * Extends the typed entity contract with a typed project collection of T.
 */
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
	public interface IProjectEntity<T> : ICitaviEntity<T> where T : CitaviEntity, IProjectEntity<T>
	{
		CitaviEntityCollection<T> ProjectCollection { get; }
	}
}
