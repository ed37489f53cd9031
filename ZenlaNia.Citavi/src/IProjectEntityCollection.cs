/*
 * Internal contract exposing only a typed project collection for self-referencing T.
 */
namespace ZenlaNia.Citavi
{
	internal interface IProjectEntityCollection<T> where T : CitaviEntity, IProjectEntity<T>
	{
		CitaviEntityCollection<T> ProjectCollection { get; }
	}
}
