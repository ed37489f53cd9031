/*
 * Records which properties of an entity, or of entities reachable from it, are null or empty. The
 * public CollectAsync walks NullExistsProperties and sends each property to the entity that owns
 * it: the item itself, a KnowledgeItem's Reference, or a Reference's Locations, filtered
 * quotations and Tasks. The private CollectAsync marks a hit with Match.Empty, using the inverse
 * of the test in the exists collector.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using I18N = ZenlaNia.Resources.InterfaceText;
using IMG = ZenlaNia.Resources.Images;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Search
{
	internal static class NullQueryPropertyHitCollector
	{
		public async static Task CollectAsync(Dictionary<string,PropertyHit> hits,ICitaviEntity item, NullQuery nullQuery, bool collectProhibited)
		{
			foreach (Metadata.ICitaviPropertyDescriptor property in nullQuery.NullTerm.VirtualSearchField.NullExistsProperties)
			{
				// Collect properties
				if (property.ComponentType == item.GetType())
				{
					await CollectAsync(hits, item, collectProhibited, property);
					continue;
				}
				// Collect values that need a reference
				if (property.ComponentType == typeof(Reference))
				{
					// A KnowledgeItem without a Reference contributes nothing for Reference-level
					// properties.
					if (item is KnowledgeItem ki && ki.Reference != null)
						await CollectAsync(hits, ki.Reference, collectProhibited, property);
					continue;
				}
				// Collect special properties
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
						// Only QuotationsFiltered is walked, not every quotation of the reference.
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
		/// Reuses any existing hit under the key property plus entity id, and adds the hit to the
		/// dictionary only when it ends up with a match.
		/// </summary>
		private async static Task CollectAsync(Dictionary<string, PropertyHit> hits, ICitaviEntity item, bool collectProhibited, Metadata.ICitaviPropertyDescriptor property)
		{
			if (!hits.TryGetValue(property + item.Id.ToString(), out var propertyHit))
				propertyHit = new PropertyHit(item, property);

			// A null or empty value is a hit. A non-empty value, including one made only of
			// whitespace, is recorded only as a prohibited placeholder.
			switch (await property.GetValueAsStringAsync(item))
			{
				case "":
				case null:
					propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
					break;
				default:
					if (collectProhibited)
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
