/*
 * Finds where the date or time values in an entity's searchable properties satisfy a date-time
 * query, and records the matching text spans per property and entity. The public CollectAsync
 * first hands Location and Reference items to the full-text collector when the query asks for it.
 * It then routes each TextNumberDateProperties descriptor to the entity that owns it, and the
 * private CollectAsync parses that property's string value and applies the query's relational
 * operator. All results go into a dictionary passed in by the caller, keyed by the property's
 * string form plus the entity id, and extended in place. SearchInExistingHitsAsync reuses the same
 * collection to narrow an existing hit dictionary down to what the current query still matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using I18N = ZenlaNia.Resources.InterfaceText;
using IMG = ZenlaNia.Resources.Images;

namespace ZenlaNia.Citavi.Search
{
	internal static class DateTimeQueryPropertyHitCollector
	{
        #region Async Aggregation Methods

        /// <summary>
        /// Tests one property of one entity against the query. An existing hit for the same key is
        /// reused, so matches from several calls build up in one PropertyHit. A new hit is stored
        /// in the dictionary only at the end, and only if it holds at least one match, so a
        /// property that never matched leaves no entry.
        /// </summary>
        private static async Task CollectAsync(Dictionary<string, PropertyHit> hits, ICitaviEntity item, DateTimeQuery dateTimeQuery, bool collectProhibited, Metadata.ICitaviPropertyDescriptor property)
        {
			// Set by the ordered and plain operators when any match passes, and used to decide
			// whether the prohibited placeholder is added.
			var found = false;

			// The key is the property's string form followed by the entity id.
			// SearchInExistingHitsAsync rebuilds the same key from Property and Item, so the two
			// must stay in step.
			if(!hits.TryGetValue(property + item.Id.ToString(), out var propertyHit))
				propertyHit = new PropertyHit(item, property, dateTimeQuery.DateTimeTerm.VirtualSearchField);

            var value = await property.GetValueAsStringAsync(item);
			// A null or empty value adds nothing to the hit, not even the prohibited placeholder.
			if(!string.IsNullOrEmpty(value))
			{
				// Each item can have multiple matches
				// For example a booktitle has more "Matches" if the book title has multiple years in it
				List<DateTimeMatch> matches = DateTimeInformation.Matches(value);

				//No matches return no hit
				if(!matches.Any())
				{
					// Match.Empty records that the property was examined but failed, so with
					// collectProhibited an entity whose value holds no date still ends up with a
					// hit.
					if(collectProhibited)
						propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
				}
				else
				{
					#region Iterate the found matches and apply the right operator 
					// Any operator value not listed here falls through without adding a match.
					switch(dateTimeQuery.DateTimeTerm.RelationalOperator)
					{
						case RelationalOperator.Equals:
							#region ==

							// Equality is strict: the value must parse to exactly one date that
							// spans the whole string. For a 4-character value whose single match
							// has index 0 and length 4 and equals the query date, the test passes.
							// A 7-character value whose date match starts at index 3 fails,
							// because leading text is not allowed.
							if(matches.Count == 1 &&
							   matches[0].Match.Index == 0 &&
							   matches[0].Match.Length == value.Length &&
							   matches[0].DateTime == dateTimeQuery.DateTimeTerm.DateTime)
							{
								propertyHit.RegexMatches.InnerItems.Add(matches[0].Match);
							}
							else if(collectProhibited)
							{
								propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}
							#endregion
							break;
						case RelationalOperator.GreaterThan:
							#region 1999 > 2000
							
							// Every match above the query date is recorded, not just the first
							// one. With matches for 1999 and 2001 and a query of > 2000, only the
							// 2001 span is added.
							foreach(var dateTimeMatch in matches)
							{
								if(dateTimeMatch.DateTime > dateTimeQuery.DateTimeTerm.DateTime)
								{
									propertyHit.RegexMatches.InnerItems.Add(dateTimeMatch.Match);
									found = true;
								}
							}
							// The placeholder is added only when no match qualified, so one call
							// never mixes real spans with Match.Empty.
							if(!found && collectProhibited)
								propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							#endregion
							break;
						case RelationalOperator.GreaterThanOrEqual:
							#region 1999 >= 2000

							// Same pattern as the > branch, but a date equal to the query date
							// also qualifies.
							foreach(var dateTimeMatch in matches)
							{
								if(dateTimeMatch.DateTime >= dateTimeQuery.DateTimeTerm.DateTime)
								{
									propertyHit.RegexMatches.InnerItems.Add(dateTimeMatch.Match);
									found = true;
								}
							}
							if(!found && collectProhibited)
								propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							#endregion
							break;
						case RelationalOperator.LessThan:
							#region 1999 < 2000

							// Same pattern as the > branch, keeping dates earlier than the query
							// date.
							foreach(var dateTimeMatch in matches)
							{
								if(dateTimeMatch.DateTime < dateTimeQuery.DateTimeTerm.DateTime)
								{
									propertyHit.RegexMatches.InnerItems.Add(dateTimeMatch.Match);
									found = true;
								}
							}
							if(!found && collectProhibited)
								propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							#endregion
							break;
						case RelationalOperator.LessThanOrEqual:
							#region 1999 <= 2000

							// Same pattern as the > branch, keeping dates earlier than or equal to
							// the query date.
							foreach(var dateTimeMatch in matches)
							{
								if(dateTimeMatch.DateTime <= dateTimeQuery.DateTimeTerm.DateTime)
								{
									propertyHit.RegexMatches.InnerItems.Add(dateTimeMatch.Match);
									found = true;
								}
							}
							if(!found && collectProhibited)
								propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							#endregion
							break;
						case RelationalOperator.None:
							#region =

							// The plain term compares exact DateTime values, and also accepts any
							// match on the same calendar date carrying a time of day when the query itself has none.
							foreach(var dateTimeMatch in matches)
							{
								// Exact DateTime equality, including the time of day, is tested
								// first.
								if(dateTimeMatch.DateTime == dateTimeQuery.DateTimeTerm.DateTime)
								{
									propertyHit.RegexMatches.InnerItems.Add(dateTimeMatch.Match);
									found = true;
								}
								else if(dateTimeMatch.DateTime.TimeOfDay.TotalSeconds != 0)
								{
									// Example: a query for 2020-05-01 with no time and a match of
									// 2020-05-01 14:30 have different DateTime values but the same
									// Date, so the match counts. If the query carries a time, only
									// the exact comparison above applies.
									if(dateTimeQuery.DateTimeTerm.DateTime.TimeOfDay.TotalSeconds == 0 &&
									   dateTimeMatch.DateTime.Date == dateTimeQuery.DateTimeTerm.DateTime.Date)
									{
										propertyHit.RegexMatches.InnerItems.Add(dateTimeMatch.Match);
										found = true;
									}
								}
							}

							if(!found && collectProhibited)
								propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							#endregion
							break;
					}
					#endregion
				}
			}

			// TryGetValue at the start means a reused hit is already in the dictionary and was
			// updated in place, which is why the ContainsKey guard is needed before adding.
			if(propertyHit.RegexMatches.Any())
			{
				if(!hits.ContainsKey(property + item.Id.ToString()))
					hits.Add(property + item.Id.ToString(), propertyHit);
			}
        }

        /// <summary>
        /// Entry point for one entity. Each property branch ends in continue, so a property is
        /// handled by at most one rule: it is read on the item itself when the types match, on a
        /// KnowledgeItem's Reference, or on a Reference's Locations, filtered quotations or Tasks.
        /// Any other combination of property owner and item type is skipped.
        /// </summary>
        public static async Task CollectAsync(	Dictionary<string, PropertyHit> hits,
                                                ICitaviEntity item,
                                                DateTimeQuery dateTimeQuery,
                                                bool collectProhibited,
                                                IProgress<PercentageAndTextProgressInfo> progress,
                                                CancellationToken cancellationToken)
		{
            // Collect fulltext
            if (item is Location || item is Reference)
            {
                // Full-text search runs only for Location and Reference items, and only when the
                // query is a full-text term for the item's project.
                if (dateTimeQuery.IsFullTextTermQuery(item.Project))
                {
                    await TextQueryPropertyHitCollector.CollectFullTextAsync(hits, item, dateTimeQuery.DateTimeTerm.VirtualSearchField, dateTimeQuery, collectProhibited, progress, cancellationToken);
                }
            }
			
            // Check if properties match
            foreach (Metadata.ICitaviPropertyDescriptor property in dateTimeQuery.DateTimeTerm.VirtualSearchField.TextNumberDateProperties)
            {
                // This is an exact runtime type comparison, so only an item whose type is exactly
                // the property's ComponentType is tested directly.
                if (property.ComponentType == item.GetType())
                {
                    await CollectAsync(hits, item, dateTimeQuery, collectProhibited, property);
                    continue;
                }

                if (property.ComponentType == typeof(Reference))
                {
                    // A KnowledgeItem without a Reference contributes nothing for Reference-level
                    // properties.
                    if (item is KnowledgeItem ki && ki.Reference != null)
                    {
                        await CollectAsync(hits, ki.Reference, dateTimeQuery, collectProhibited, property);
                    }
                    continue;
                }

                if (item is Reference reference)
                {
                    if (property.ComponentType == typeof(Location))
                    {
                        foreach (var location in reference.Locations)
                        {
                            await CollectAsync(hits, location, dateTimeQuery, collectProhibited, property);
                        }
                        continue;
                    }

                    if (property.ComponentType == typeof(KnowledgeItem))
                    {
                        // KnowledgeItem properties are searched on QuotationsFiltered, not on
                        // every quotation of the reference.
                        foreach (var knowledgeItem in reference.QuotationsFiltered)
                        {
                            await CollectAsync(hits, knowledgeItem, dateTimeQuery, collectProhibited, property);
                        }
                        continue;
                    }

                    if (property.ComponentType == typeof(TaskItem))
                    {
                        foreach (var taskItem in reference.Tasks)
                        {
                            await CollectAsync(hits, taskItem, dateTimeQuery, collectProhibited, property);
                        }
                        continue;
                    }
                }
            }
		}

		/// <summary>
		/// Narrows hits to what the query still matches for item. The query is re-run into a fresh
		/// dictionary with collectProhibited set to false, so that result holds no prohibited
		/// placeholders.
		/// </summary>
		public static async Task SearchInExistingHitsAsync(Dictionary<string, PropertyHit> hits, ICitaviEntity item, DateTimeQuery dateTimeQuery, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
            Dictionary<string, PropertyHit> currentQueryHits = new Dictionary<string, PropertyHit>();

            await CollectAsync(currentQueryHits, item, dateTimeQuery, false, progress, cancellationToken);

            //Delete current item and its matches
            List<string> removeUnusedPropertyHits = new List<string>();

            // Keys are gathered first and removed afterwards, because a Dictionary cannot be
            // changed while its Keys are being enumerated. Every key that the re-run did not
            // produce is dropped, whichever entity it belongs to.
            foreach (string propertyHitKey in hits.Keys)
            {
                if (!currentQueryHits.ContainsKey(propertyHitKey))
                    removeUnusedPropertyHits.Add(propertyHitKey);
            }
            foreach (string propertyHitKey in removeUnusedPropertyHits)
                hits.Remove(propertyHitKey);

            removeUnusedPropertyHits.Clear();

            //Delete matches that are not in the current query results
            List<Match> removeUnusedMatches = new List<Match>();

            foreach (PropertyHit propertyHit in hits.Values)
            {
                removeUnusedMatches.Clear();

                // This lookup cannot miss: the first pass removed every key absent from
                // currentQueryHits, and the key is rebuilt in the same way as in CollectAsync.
                PropertyHit currentQueryHit = currentQueryHits[propertyHit.Property.ToString() + propertyHit.Item.Id.ToString()];

                foreach (Match hitsMatch in propertyHit.RegexMatches)
                {
                    // Matches are compared by index and length rather than by reference, because
                    // the re-run creates new Match objects.
                    if (!currentQueryHit.RegexMatches.ContainsMatchAtPosition(hitsMatch.Index, hitsMatch.Length))
                        removeUnusedMatches.Add(hitsMatch);
                }
                foreach (Match removeMatch in removeUnusedMatches)
                    propertyHit.RegexMatches.InnerItems.Remove(removeMatch);

                // A hit left with no matches is removed in a final pass, again outside the
                // enumeration of hits.Values.
                if (!propertyHit.RegexMatches.Any())
                    removeUnusedPropertyHits.Add(propertyHit.Property.ToString() + propertyHit.Item.Id.ToString());
            }

            foreach (string propertyHitKey in removeUnusedPropertyHits)
                hits.Remove(propertyHitKey);
		}
		#endregion
	}
}
