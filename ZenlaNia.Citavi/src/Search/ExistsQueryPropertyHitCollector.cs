/*
 * Records which properties of an entity, or of the entities reachable from it, hold a non-empty
 * value for an exists query. The public CollectAsync routes each NullExistsProperties descriptor
 * to the entity that owns it, in the same way as the null-query collector. The private
 * CollectAsync then reads the value and adds a Match.Empty marker to the PropertyHit keyed by
 * property plus entity id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using I18N = ZenlaNia.Resources.InterfaceText;
using IMG = ZenlaNia.Resources.Images;

namespace ZenlaNia.Citavi.Search
{
	internal static class ExistsQueryPropertyHitCollector
	{
		//Similar to NullQueryPropertyHitCollector
		public async static Task CollectAsync(Dictionary<string, PropertyHit> hits, ICitaviEntity item, ExistsQuery existsQuery, bool collectProhibited)
		{
			foreach(Metadata.ICitaviPropertyDescriptor property in existsQuery.ExistsTerm.VirtualSearchField.NullExistsProperties)
			{
				if(property.ComponentType == item.GetType())
				{
					await CollectAsync(hits, item, collectProhibited, property);
					continue;
				}
				if (property.ComponentType == typeof(Reference))
				{
					// A KnowledgeItem without a Reference is skipped for Reference-level
					// properties.
					if (item is KnowledgeItem ki && ki.Reference != null)
						await CollectAsync(hits, ki.Reference, collectProhibited, property);
					continue;
				}
				if (item is Reference reference)
				{
					if (property.ComponentType == typeof(Location))
					{
						foreach (var location in reference.Locations)
							await CollectAsync(hits, location, collectProhibited, property);
						continue;
					}
					if (property.ComponentType == typeof(KnowledgeItem))
					{
						foreach (var knowledgeItem in reference.QuotationsFiltered)
							await CollectAsync(hits, knowledgeItem, collectProhibited, property);
						continue;
					}
					if (property.ComponentType == typeof(TaskItem))
					{
						foreach (var taskItem in reference.Tasks)
							await CollectAsync(hits, taskItem, collectProhibited, property);
						continue;
					}
				}
			}	
		}

		/// <summary>
		/// No text span is highlighted for this query kind, so every recorded match is Match.Empty.
		/// An existing hit for the key is reused, and a new one is stored only once it holds a
		/// match.
		/// </summary>
		private async static Task CollectAsync(	Dictionary<string, PropertyHit> hits,
													ICitaviEntity item,
													bool collectProhibited,
													Metadata.ICitaviPropertyDescriptor property)
		{
			if (!hits.TryGetValue(property + item.Id.ToString(), out var propertyHit))
				propertyHit = new PropertyHit(item, property);

			// A null or empty value fails the test and is marked only when collectProhibited is
			// set. Any other string, including one made only of whitespace, counts as existing.
			switch ((await property.GetValueAsStringAsync(item)))
			{
				case "":
				case null:
					if(collectProhibited)
						propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
					break;
				default:
					propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
					break;
			}

			if (propertyHit.RegexMatches.Any())
			{
				if(!hits.ContainsKey(property + item.Id.ToString()))
					hits.Add(property + item.Id.ToString(), propertyHit);
			}
		}
	}
}
