/*
 * Thin overloads that forward each call to a fuller QueryEngine overload of the same name, passing
 * null and CancellationToken.None as its last two arguments, so a search started here cannot be
 * cancelled.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace ZenlaNia.Citavi.Search
{
	public static partial class QueryEngine
	{
		// The desktop's filters and search windows query without progress or cancellation.
		public static Task<List<T>> CollectAsync<T>(IEnumerable<T> collection, Query query) where T : CitaviEntity
		{
			// Passes null for the settings as well, so this form gets whatever the fuller overload
			// does without settings.
			return QueryEngine.CollectAsync<T>(collection, query, null, CancellationToken.None);
		}

		public static Task<List<T>> CollectAsync<T>(IEnumerable<T> collection, Query query, QuerySettings settings) where T : CitaviEntity
		{
			return QueryEngine.CollectAsync<T>(collection, query, settings, null, CancellationToken.None);
		}

		/// <summary>
		/// Non-generic form for a mixed set of entities; the result stays typed as ICitaviEntity.
		/// </summary>
		public static Task<List<ICitaviEntity>> CollectAsync(IEnumerable<ICitaviEntity> citaviEntities, Query query, QuerySettings settings)
		{
			return QueryEngine.CollectAsync(citaviEntities, query, settings, null, CancellationToken.None);
		}

		public static Task<PropertyHitCollection> GetPropertyHitsAsync(ICitaviEntity item, Query query, QuerySettings settings)
		{
			return QueryEngine.GetPropertyHitsAsync(item, query, settings, null, CancellationToken.None);
		}
	}
}
