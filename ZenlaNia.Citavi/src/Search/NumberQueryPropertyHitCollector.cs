/*
 * Tests the numbers found in an entity's searchable properties against a number query, and records
 * the matching text spans per property and entity. The public CollectAsync optionally runs
 * full-text search for Location and Reference items, then sends each TextNumberDateProperties
 * descriptor to its owning entity. The private CollectAsync parses the value as numbers, and also
 * as dates when the term is a year, then applies the relational operator. Category properties go
 * to CollectCategoryHierarchyMatches, which caches its classification lookup in a search-info
 * object shared across calls. SearchInExistingHitsAsync narrows an existing hit dictionary to the
 * current result.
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
	internal static class NumberQueryPropertyHitCollector
	{
		#region Async Aggregation Methods

		/// <summary>
		/// Tests one property of one entity. The hit for the key property plus entity id is reused
		/// if present, filled according to the operator, and stored only when it holds a match. The
		/// category search info is passed through to the ordered operators, so its cached lookup is
		/// shared between entities.
		/// </summary>
		private static async Task CollectAsync(	Dictionary<string,PropertyHit> hits,
													ICitaviEntity item,
													NumberQuery numberQuery,
													bool collectProhibited,
													Metadata.ICitaviPropertyDescriptor property,
													NumberQueryCollector.CategoryHierarchyNumberSearchInfo categoryHierarchyNumberSearchInfo)
		{
			var found = false;

			if (!hits.TryGetValue(property + item.Id.ToString(), out var propertyHit))
				propertyHit = new PropertyHit(item, property, numberQuery.NumberTerm.VirtualSearchField);

			string value = await property.GetValueAsStringAsync(item);

			// A null or empty value counts as a failure and is marked with Match.Empty only when
			// collectProhibited is set.
			if(string.IsNullOrEmpty(value))
			{
				if(collectProhibited)
					propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
			}
			else
			{
				// Each item can have multiple matches
				List<NumberMatch> matches = null;
				// Stays null unless the term is a year; every later use checks for null first.
				List<DateTimeMatch> yearMatches = null;

				// Note: Year numer queries should be collected like number (in an enclosing if block)
				// since $project >= 2000 should also collect number within a publication date e.g. 2000.1.
				// A publication date is parsed as a number AND as a year - so we would need 4 if-blocks
				// to check ...numberQuery.NumberTerm.RelationalOperator and ...numberQuery.NumberTerm.IsYear
				// Instead, both collections are iterated and the same checks are applied
				// only to the one that yielded results.

				if(numberQuery.NumberTerm.IsYear)
					yearMatches = DateTimeInformation.Matches(value);

				// Numbers are always parsed, even for year terms, because the == operator and the
				// number fallback in the other operators read this list.
				matches = NumberInformation.Matches(value);

				// No matches return no hit
				if(yearMatches != null && !yearMatches.Any() &&
					matches != null && !matches.Any())
				{
					// Reached only for year terms where neither parse found anything. For non-year
					// terms yearMatches is null, so this branch is skipped, and an empty number
					// list is handled by each operator's own not-found path, which adds the same
					// placeholder.
					if(collectProhibited)
						propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
				}
				else
				{
					// ISBN 10/13 checks
					if (value.Length == 10 || value.Length == 13)
					{
						// A 10- or 13-character Isbn value that passes Isbn.IsValidIsbn is
						// searched as text using the query's original string, instead of by
						// numeric comparison.
						if (property == Metadata.ReferencePropertyDescriptor.Isbn && Isbn.IsValidIsbn(value))
						{
							// Add a query using findstring. For example, 1234 will be found in 12,34,56,78 0000 1234
							await TextQueryPropertyHitCollector.CollectAsync(hits, item, 
								new TextQuery(new TextTerm("Isbn", null, numberQuery.Term.OriginalString)), collectProhibited, 
								null, null, CancellationToken.None);
							// Returning here skips the operator switch and the final storing of
							// propertyHit; any hit comes from the text collector, which writes
							// into the same dictionary.
							return;
						}
					}
					#region Iterate the found matches and apply the right operator
					// Any operator value not listed here adds nothing.
					switch (numberQuery.NumberTerm.RelationalOperator)
					{
						case RelationalOperator.Equals:
							#region ==

							// == ignores the year parse and needs a single number that spans the
							// whole value. For a query of 12, the value 12 is a hit; a value with
							// further numbers or leading text has more matches or a non-zero index
							// and fails.
							if (matches.Count == 1 &&
								matches[0].Match.Index == 0 &&
								matches[0].Match.Length == value.Length &&
								matches[0].Number == numberQuery.NumberTerm.Number)
							{
								propertyHit.RegexMatches.InnerItems.Add(matches[0].Match);
							}
							else if (collectProhibited)
							{
								propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}
							#endregion
							break;

						case RelationalOperator.GreaterThan:
							#region 1999 > 2000

							// Year terms compare the Year component of each parsed date with the
							// query number. Under a query of > 2000, a match for 1998 is rejected
							// and one for 2003 is recorded.
							if(yearMatches != null && yearMatches.Any())
							{
								foreach (var dateTimeMatch in yearMatches)
								{
									if (dateTimeMatch.DateTime.Year > numberQuery.NumberTerm.Number)
									{
										propertyHit.RegexMatches.InnerItems.Add(dateTimeMatch.Match);
										found = true;
									}
								}
								if (!found && collectProhibited)
									propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}
							else // Collect number
							{
								var matchFound = CollectCategoryHierarchyMatches(propertyHit,
									property,
									item,
									numberQuery,
									collectProhibited,
									categoryHierarchyNumberSearchInfo);

								// True means the hierarchy check took over a category property,
								// not that a match was added, so the plain numeric comparison is
								// skipped.
								if(matchFound)
									break;

								// Every number above the query number is recorded. For a value
								// holding 3, 7 and 12 and a query of > 5, the spans for 7 and 12
								// are added.
								foreach (var numberMatch in matches)
								{
									if (numberMatch.Number > numberQuery.NumberTerm.Number)
									{
										propertyHit.RegexMatches.InnerItems.Add(numberMatch.Match);
										found = true;
									}
								}

								if (!found && collectProhibited)
									propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}
							#endregion
							break;
						case RelationalOperator.GreaterThanOrEqual:
							#region 1999 >= 2000

							// Same as the > branch, but a year or number equal to the query number
							// also qualifies.
							if(yearMatches != null && yearMatches.Any())
							{
								foreach (var dateTimeMatch in yearMatches)
								{
									if (dateTimeMatch.DateTime.Year >= numberQuery.NumberTerm.Number)
									{
										propertyHit.RegexMatches.InnerItems.Add(dateTimeMatch.Match);
										found = true;
									}
								}
								if (!found && collectProhibited)
									propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}
							else // Collect number
							{
								var matchFound = CollectCategoryHierarchyMatches(propertyHit,
									property,
									item,
									numberQuery,
									collectProhibited,
									categoryHierarchyNumberSearchInfo);

								if(matchFound)
									break;

								foreach (var numberMatch in matches)
								{
									if (numberMatch.Number >= numberQuery.NumberTerm.Number)
									{
										propertyHit.RegexMatches.InnerItems.Add(numberMatch.Match);
										found = true;
									}
								}
								if (!found && collectProhibited)
									propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}
							#endregion
							break;
						case RelationalOperator.LessThan:
							#region 1999 < 2000

							// Same as the > branch, keeping years and numbers below the query
							// number.
							if(yearMatches != null && yearMatches.Any())
							{
								foreach (var dateTimeMatch in yearMatches)
								{
									if (dateTimeMatch.DateTime.Year < numberQuery.NumberTerm.Number)
									{
										propertyHit.RegexMatches.InnerItems.Add(dateTimeMatch.Match);
										found = true;
									}
								}
								if (!found && collectProhibited)
									propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}
							else // Collect number
							{
								var matchFound = CollectCategoryHierarchyMatches(propertyHit,
									property,
									item,
									numberQuery,
									collectProhibited,
									categoryHierarchyNumberSearchInfo);

								if(matchFound)
									break;

								foreach (var numberMatch in matches)
								{
									if (numberMatch.Number < numberQuery.NumberTerm.Number)
									{
										propertyHit.RegexMatches.InnerItems.Add(numberMatch.Match);
										found = true;
									}
								}
								if (!found && collectProhibited)
									propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}
							#endregion
							break;
						case RelationalOperator.LessThanOrEqual:
							#region 1999 =< 2000

							// Same as the > branch, keeping years and numbers below or equal to
							// the query number.
							if(yearMatches != null && yearMatches.Any())
							{
								foreach (var dateTimeMatch in yearMatches)
								{
									if (dateTimeMatch.DateTime.Year <= numberQuery.NumberTerm.Number)
									{
										propertyHit.RegexMatches.InnerItems.Add(dateTimeMatch.Match);
										found = true;
									}
								}
								if (!found && collectProhibited)
									propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}
							else // Collect number
							{
								var matchFound = CollectCategoryHierarchyMatches(propertyHit,
									property,
									item,
									numberQuery,
									collectProhibited,
									categoryHierarchyNumberSearchInfo);

								if(matchFound)
									break;

								foreach (var numberMatch in matches)
								{
									if (numberMatch.Number <= numberQuery.NumberTerm.Number)
									{
										propertyHit.RegexMatches.InnerItems.Add(numberMatch.Match);
										found = true;
									}
								}
								if (!found && collectProhibited)
									propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}
							#endregion
							break;
						case RelationalOperator.None:
							#region =

							// For year terms with parsed dates, the plain operator tests whether
							// the year equals the query number.
							if(yearMatches != null && yearMatches.Any())
							{
								foreach (var dateTimeMatch in yearMatches)
								{
									if (dateTimeMatch.DateTime.Year == numberQuery.NumberTerm.Number)
									{
										propertyHit.RegexMatches.InnerItems.Add(dateTimeMatch.Match);
										found = true;
									}
								}

								if(!found && collectProhibited)
									propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}
							else
							{
								// The value is parsed again with the second argument set to true
								// before the exact comparison, so this list can differ from the
								// one used by the other operators.
								matches = NumberInformation.Matches(value, true);

								foreach(var numberMatch in matches)
								{
									// Every number equal to the query number is recorded, so a
									// value holding that number twice yields two spans.
									if(numberMatch.Number == numberQuery.NumberTerm.Number)
									{
										propertyHit.RegexMatches.InnerItems.Add(numberMatch.Match);
										found = true;
									}
								}

								if(!found && collectProhibited)
									propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
							}

							#endregion
							break;
					}
					#endregion
				}
			}

			// As with other hits, the entry is added only when it has a match and is not already
			// in the dictionary.
			if(propertyHit.RegexMatches.Any())
			{
				if(!hits.ContainsKey(property + item.Id.ToString()))
					hits.Add(property + item.Id.ToString(), propertyHit);
			}
		}

        /// <summary>
        /// Entry point for one entity. Full-text search runs first for Location and Reference items
        /// when the query asks for it. Each property is then routed to the item itself, to a
        /// KnowledgeItem's Reference, or to a Reference's Locations, filtered quotations or Tasks,
        /// and continue ensures only one rule applies per property.
        /// </summary>
        public static async Task CollectAsync(Dictionary<string, PropertyHit> hits, 
                                                ICitaviEntity item, 
                                                NumberQuery numberQuery, 
                                                bool collectProhibited, 
                                                NumberQueryCollector.CategoryHierarchyNumberSearchInfo categoryHierarchyNumberSearchInfo,
                                                IProgress<PercentageAndTextProgressInfo> progress, 
                                                CancellationToken cancellationToken)
		{
            // Collect fulltext
            if (item is Location || item is Reference)
            {
                if (numberQuery.IsFullTextTermQuery(item.Project))
                {
                    await TextQueryPropertyHitCollector.CollectFullTextAsync(hits, item, numberQuery.NumberTerm.VirtualSearchField, numberQuery, collectProhibited, progress, cancellationToken);
                }
            }

            // Check if properties match
            foreach (Metadata.ICitaviPropertyDescriptor property in numberQuery.NumberTerm.VirtualSearchField.TextNumberDateProperties)
            {
                if (property.ComponentType == item.GetType())
                {
                    await CollectAsync(hits, item, numberQuery, collectProhibited, property, categoryHierarchyNumberSearchInfo);
                    continue;
                }

                if (property.ComponentType == typeof(Reference))
                {
                    if (item is KnowledgeItem ki && ki.Reference != null)
                    {
                        await CollectAsync(hits, ki.Reference, numberQuery, collectProhibited, property, categoryHierarchyNumberSearchInfo);
                    }
                    continue;
                }

                if (item is Reference reference)
                {
                    if (property.ComponentType == typeof(Location))
                    {
                        foreach (var location in reference.Locations)
                        {
                            await CollectAsync(hits, location, numberQuery, collectProhibited, property, categoryHierarchyNumberSearchInfo);
                        }
                        continue;
                    }

                    if (property.ComponentType == typeof(KnowledgeItem))
                    {
                        foreach (var knowledgeItem in reference.QuotationsFiltered)
                        {
                            await CollectAsync(hits, knowledgeItem, numberQuery, collectProhibited, property, categoryHierarchyNumberSearchInfo);
                        }
                        continue;
                    }

                    if (property.ComponentType == typeof(TaskItem))
                    {
                        foreach (var taskItem in reference.Tasks)
                        {
                            await CollectAsync(hits, taskItem, numberQuery, collectProhibited, property, categoryHierarchyNumberSearchInfo);
                        }
                        continue;
                    }
                }
            }
		}

		/// <summary>
		/// Decides category properties by their position in the category hierarchy instead of by
		/// plain number comparison. It returns true when it has taken over the property, so the
		/// caller skips numeric matching, and false otherwise. For the Categories property of a
		/// Reference or KnowledgeItem, it takes over only when the query number resolves to a
		/// classification. For a Category item under a CategoryPropertyDescriptor, it always takes
		/// over.
		/// </summary>
		private static bool CollectCategoryHierarchyMatches(PropertyHit propertyHit,
															Metadata.ICitaviPropertyDescriptor property,
															ICitaviEntity item,
															NumberQuery numberQuery,
															bool collectProhibited,
															NumberQueryCollector.CategoryHierarchyNumberSearchInfo categoryHierarchyNumberSearchInfo)
		{
			if(property == Metadata.ReferencePropertyDescriptor.Categories ||
				property == Metadata.KnowledgeItemPropertyDescriptor.Categories)
			{
				if(item is ICategorizable categorizable)
				{
					// The classification is looked up again only when the query number differs
					// from the cached one, so searching many entities with the same query performs
					// the lookup once.
					if(numberQuery.NumberTerm.Number != categoryHierarchyNumberSearchInfo.Number)
					{
						categoryHierarchyNumberSearchInfo.Number = numberQuery.NumberTerm.Number;
						categoryHierarchyNumberSearchInfo.Category = categorizable.Project.AllCategories.FindClassification(categoryHierarchyNumberSearchInfo.Number.ToString());
					}

					// When no classification exists for the number, the method falls through and
					// returns false, and the caller compares the numbers in the value instead.
					if(categoryHierarchyNumberSearchInfo.Category != null)
					{
						var hitfound = false;

						foreach(var category in categorizable.Categories)
						{
							// Each assigned category that stands in the requested relation to the
							// filter category adds its spans.
							if(TextQueryCollector.IsCategoryHierarchyMatch(categoryHierarchyNumberSearchInfo.Category, category, numberQuery.NumberTerm.RelationalOperator))
							{
								hitfound = true;

								// The category's full name is searched case-sensitively, as a
								// whole word, in the string form of the item's category list, and
								// each occurrence becomes a span.
								var findString = new FindString(category.FullName, SearchTextMatchType.MatchCase | SearchTextMatchType.MatchWholeWord);
								var matches = findString.Matches(categorizable.Categories.ToString());

								foreach(Match match in matches)
									propertyHit.RegexMatches.InnerItems.Add(match);
							}
						}

						// The placeholder is added only when no assigned category matched.
						if(!hitfound && collectProhibited)
							propertyHit.RegexMatches.InnerItems.Add(Match.Empty);

						return true;
					}
				}
			}
			else if(property is Metadata.CategoryPropertyDescriptor)
			{
				if(item is Category category)
				{
					// This path does not use the cache; the classification is looked up on every
					// call.
					var filterCategory = category.Project.AllCategories.FindClassification(numberQuery.NumberTerm.Number.ToString());

					if(filterCategory != null && TextQueryCollector.IsCategoryHierarchyMatch(filterCategory, category, numberQuery.NumberTerm.RelationalOperator))
					{
						// The recorded span is the result of AllRegex applied to the category's
						// full name.
						propertyHit.RegexMatches.InnerItems.Add(TextQueryPropertyHitCollector.AllRegex.Match(category.FullName));
					}

					// Returns true even when nothing was added, and this path writes no prohibited
					// placeholder.
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Narrows hits to the matches the query still produces for item. The query is re-run with
		/// collectProhibited set to false and the shared category search info, and the existing
		/// entries are pruned against that result.
		/// </summary>
		public static async Task SearchInExistingHitsAsync(Dictionary<string,PropertyHit> hits, ICitaviEntity item, NumberQuery numberQuery, NumberQueryCollector.CategoryHierarchyNumberSearchInfo categoryHierarchyNumberSearchInfo, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			Dictionary<string, PropertyHit> currentQueryHits = new Dictionary<string, PropertyHit>();

            await CollectAsync(currentQueryHits, item, numberQuery, false, categoryHierarchyNumberSearchInfo, progress, cancellationToken);

            // Delete current item and its matches
            List<string> removeUnusedPropertyHits = new List<string>();

            // Keys are collected before removal because a Dictionary cannot change while it is
            // being enumerated. Any key the re-run did not produce is dropped, whichever entity it
            // belongs to.
            foreach (string propertyHitKey in hits.Keys)
            {
                if (!currentQueryHits.ContainsKey(propertyHitKey))
                    removeUnusedPropertyHits.Add(propertyHitKey);
            }
            foreach (string propertyHitKey in removeUnusedPropertyHits)
                hits.Remove(propertyHitKey);

            removeUnusedPropertyHits.Clear();

            // Delete matches that are not in the current query results
            List<Match> removeUnusedMatches = new List<Match>();

            foreach (PropertyHit propertyHit in hits.Values)
            {
                removeUnusedMatches.Clear();

                // This lookup cannot miss, because the first pass removed every key missing from
                // currentQueryHits.
                PropertyHit currentQueryHit = currentQueryHits[propertyHit.Property.ToString() + propertyHit.Item.Id.ToString()];

                foreach (Match hitsMatch in propertyHit.RegexMatches)
                {
                    // Matches are compared by index and length, because the re-run produced new
                    // Match objects.
                    if (!currentQueryHit.RegexMatches.ContainsMatchAtPosition(hitsMatch.Index, hitsMatch.Length))
                        removeUnusedMatches.Add(hitsMatch);
                }
                foreach (Match removeMatch in removeUnusedMatches)
                    propertyHit.RegexMatches.InnerItems.Remove(removeMatch);

                if (!propertyHit.RegexMatches.Any())
                    removeUnusedPropertyHits.Add(propertyHit.Property.ToString() + propertyHit.Item.Id.ToString());
            }

            // Hits emptied by the previous pass are removed after enumerating hits.Values has
            // finished.
            foreach (string propertyHitKey in removeUnusedPropertyHits)
                hits.Remove(propertyHitKey);
		}
		#endregion
	}
}
