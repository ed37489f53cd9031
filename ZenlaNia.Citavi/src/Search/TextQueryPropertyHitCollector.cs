/*
 * Tests a text query against an entity's properties and records PropertyHits in a shared
 * dictionary, keyed by the property's string form followed by the item id. The public CollectAsync
 * first runs the full-text check for locations and references. It then walks the virtual search
 * field's text, number and date properties, evaluating each on the item itself or on its
 * reference, locations, quotations or tasks. The private CollectAsync evaluates one property,
 * using enum comparison, an ISBN shortcut, category hierarchy matching or regex and culture string
 * comparison, depending on the relational operator. When collectProhibited is set, values that
 * fail the condition record Match.Empty, so they still produce hits. SearchInExistingHitsAsync
 * narrows an earlier hit set to the matches the new query also finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Search
{
	internal static class TextQueryPropertyHitCollector
	{
		#region Methods

		/// <summary>
		/// An existing hit with the same key is reused, so matches from repeated calls accumulate
		/// on it. A new hit enters the dictionary only at the end, and only if it received a match.
		/// </summary>
		private static async Task CollectAsync(Dictionary<string, PropertyHit> hits, ICitaviEntity item, TextQuery textQuery, bool collectProhibited, ICitaviPropertyDescriptor property, TextQueryCollector.CategoryHierarchyTextSearchInfo categoryHierarchyTextSearchInfo)
		{
			if (!hits.TryGetValue(property + item.Id.ToString(), out var hit))
				hit = new PropertyHit(item, property, textQuery.TextTerm.VirtualSearchField);

			var value = await property.GetValueAsStringAsync(item);

			// Only when both the stored value and the query text are valid ISBNs is the stored
			// value rewritten into the Isbn's Value form before comparison.
			if (property.DataType == typeof(Isbn) && Isbn.IsValidIsbn(value) && Isbn.IsValidIsbn(textQuery.TextTerm.Text))
				// Because Isbn may return unformatted ISBN as Value
				value = new Isbn(value).Value;

			// Set when the enum or ISBN branch has already decided the outcome. The text
			// comparison below then does not run.
			var multiTryAnyway = false;
			if (textQuery.TextTerm.HasEnumValue)
			{
				try
				{
					// The reference type property holds a ReferenceType object, so its
					// ReferenceTypeId is compared. Other enum properties are converted to int
					// directly.
					var reftypeId = (property == ReferencePropertyDescriptor.ReferenceType) ? (int)((ReferenceType)property.GetValue(item)).ReferenceTypeId : Convert.ToInt32(property.GetValue(item)); 
					switch (textQuery.TextTerm.RelationalOperator)
					{
						case RelationalOperator.None:
						case RelationalOperator.Equals:
							if ( reftypeId == Convert.ToInt32(textQuery.TextTerm.EnumValue))
							{
								// ".*" matched against the value starts at index 0 and spans the
								// whole value, marking the entire field as hit.
								hit.RegexMatches.InnerItems.Add(Regex.Match(value, ".*"));
								multiTryAnyway = true;
							}
							else if (collectProhibited)
							{
								// Match.Empty records a failed condition, so a hit is still stored
								// for this value.
								hit.RegexMatches.InnerItems.Add(Match.Empty);
								multiTryAnyway = true;
							}
							break;
						case RelationalOperator.GreaterThan:
							if (reftypeId > Convert.ToInt32(textQuery.TextTerm.EnumValue))
							{ 
								hit.RegexMatches.InnerItems.Add(Regex.Match(value, ".*"));
								multiTryAnyway = true;
							}
							else if (collectProhibited)
							{
								hit.RegexMatches.InnerItems.Add(Match.Empty);
								multiTryAnyway = true;
							}
							break;
						case RelationalOperator.GreaterThanOrEqual:
							if (reftypeId >= Convert.ToInt32(textQuery.TextTerm.EnumValue))
							{
								hit.RegexMatches.InnerItems.Add(Regex.Match(value, ".*"));
								multiTryAnyway = true;
							}
							else if (collectProhibited)
							{
								hit.RegexMatches.InnerItems.Add(Match.Empty);
								multiTryAnyway = true;
							}
							break;
						case RelationalOperator.LessThan:
							if (reftypeId < Convert.ToInt32(textQuery.TextTerm.EnumValue))
							{
								hit.RegexMatches.InnerItems.Add(Regex.Match(value, ".*"));
								multiTryAnyway = true;
							}
							else if (collectProhibited)
							{
								hit.RegexMatches.InnerItems.Add(Match.Empty);
								multiTryAnyway = true;
							}
							break;
						case RelationalOperator.LessThanOrEqual:
							if (reftypeId <= Convert.ToInt32(textQuery.TextTerm.EnumValue))
							{
								hit.RegexMatches.InnerItems.Add(Regex.Match(value, ".*"));
								multiTryAnyway = true;
							}
							else if (collectProhibited)
							{
								hit.RegexMatches.InnerItems.Add(Match.Empty);
								multiTryAnyway = true;
							}
							break;
					}
				}
				catch (Exception e)
				{
					// A cast or conversion failure is tracked and swallowed. multiTryAnyway stays
					// false, so the text comparison below still runs.
					e.TrackException();
				}

			}

			if (!multiTryAnyway)
			{
				// With an unparsed regex, an empty value is still tested, since a pattern can
				// match empty text.
				if (textQuery.TextTerm.IsUnparsedRegex || !string.IsNullOrEmpty(value)) //Leere Felder ignorieren wir, außer wenn wir Regex direkt nutzen
				{
					//Weil die ISBN-Korrektur nicht funktioniert bei alternative ISBNs gibt es hier einen speziellen Check
					if (textQuery.TextTerm.VirtualSearchField.VirtualSearchFieldType == VirtualSearchFieldType.Isbn && textQuery.TokenType == TokenType.Isbn)
					{
						// When an ISBN field is searched with an ISBN token, every value reaching
						// this point counts as a whole-field match, whatever the query text.
						hit.RegexMatches.InnerItems.Add(Regex.Match(value, ".*"));
						multiTryAnyway = true;
					}

					if (!multiTryAnyway)
					{
						switch (textQuery.TextTerm.RelationalOperator)
						{
							case RelationalOperator.Equals:
								// Equals requires exactly one match spanning the whole value. For
								// example, if the regex finds "Berlin" at index 0 with length 6 in
								// the value "Berlin", that counts; in "Berlin 2" it does not.
								var matches = textQuery.TextTerm.Regex.Matches(value);
								if (matches.Count == 1
								 && matches[0].Index == 0
								 && matches[0].Length == value.Length)
									hit.RegexMatches.InnerItems.Add(matches[0]);
								else
								{
									if (collectProhibited)
										hit.RegexMatches.InnerItems.Add(Match.Empty);
								}
								break;
							case RelationalOperator.GreaterThan:
								// For category properties the hierarchy comparison takes over.
								// When it resolves the query, the string comparison is skipped.
								if (CollectCategoryHierarchyMatches(hit, property, item, textQuery, collectProhibited, categoryHierarchyTextSearchInfo))
									break;
								// Compares the whole value with the query text using
								// current-culture string order, so "10" sorts before "9".
								if (StringComparer.CurrentCulture.Compare(value, textQuery.TextTerm.Text) > 0)
									hit.RegexMatches.InnerItems.Add(AllRegex.Match(value));
								else
								{
									if (collectProhibited)
										hit.RegexMatches.InnerItems.Add(Match.Empty);
								}
								break;
							case RelationalOperator.GreaterThanOrEqual:
								if (CollectCategoryHierarchyMatches(hit, property, item, textQuery, collectProhibited, categoryHierarchyTextSearchInfo))
									break;
								if (StringComparer.CurrentCulture.Compare(value, textQuery.TextTerm.Text) >= 0)
									hit.RegexMatches.InnerItems.Add(AllRegex.Match(value));
								else
								{
									if (collectProhibited)
										hit.RegexMatches.InnerItems.Add(Match.Empty);
								}
								break;
							case RelationalOperator.LessThan:
								if (CollectCategoryHierarchyMatches(hit, property, item, textQuery, collectProhibited, categoryHierarchyTextSearchInfo))
									break;
								if (StringComparer.CurrentCulture.Compare(value, textQuery.TextTerm.Text) < 0)
									hit.RegexMatches.InnerItems.Add(AllRegex.Match(value));
								else
								{
									if (collectProhibited)
										hit.RegexMatches.InnerItems.Add(Match.Empty);
								}
								break;
							case RelationalOperator.LessThanOrEqual:
								if (CollectCategoryHierarchyMatches(hit, property, item, textQuery, collectProhibited, categoryHierarchyTextSearchInfo))
									break;
								if (StringComparer.CurrentCulture.Compare(value, textQuery.TextTerm.Text) <= 0)
									hit.RegexMatches.InnerItems.Add(AllRegex.Match(value));
								else
								{
									if (collectProhibited)
										hit.RegexMatches.InnerItems.Add(Match.Empty);
								}
								break;
							case RelationalOperator.None:
								if (!CollectCategoryHierarchyMatches(hit, property, item, textQuery, collectProhibited, categoryHierarchyTextSearchInfo))
								{
									// With no operator, every regex occurrence is kept separately,
									// so one value can contribute several matches.
									var regexMatches = textQuery.TextTerm.Regex.Matches(value).Cast<Match>();
									if (regexMatches.Any())
									{
										foreach (var match in regexMatches)
											hit.RegexMatches.InnerItems.Add(match);
									}
									else
									{
										if (collectProhibited)
											hit.RegexMatches.InnerItems.Add(Match.Empty);
									}
								}
								break;
						}
					}
				}

			}

			// Stores only hits with at least one entry, Match.Empty included. ContainsKey prevents
			// re-adding a hit that was taken from the dictionary.
			if(hit.RegexMatches.Any())
			{
				if (!hits.ContainsKey(property + item.Id.ToString()))
					hits.Add(property + item.Id.ToString(), hit);
			}
		}

		public static async Task CollectAsync(Dictionary<string, PropertyHit> hits, ICitaviEntity item, TextQuery textQuery, bool collectProhibited, TextQueryCollector.CategoryHierarchyTextSearchInfo categoryHierarchyTextSearchInfo, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			// Full-text search applies only to locations and references, and only when the query
			// counts as full-text for the item's project.
			if (item is Location || item is Reference)
			{
				if (textQuery.IsFullTextTermQuery(item.Project))
					await CollectFullTextAsync(hits, item, textQuery.TextTerm.VirtualSearchField, textQuery, collectProhibited, progress, cancellationToken);
			}

			// FullText is left out here because CollectFullTextAsync handles it.
			foreach (var property in textQuery.TextTerm.VirtualSearchField.TextNumberDateProperties.Except(
				new[] {LocationPropertyDescriptor.FullText}))
			{
				// A property of the item's own type is evaluated on the item. A Reference property
				// on a knowledge item is evaluated on its reference. Location, KnowledgeItem and
				// TaskItem properties on a reference are evaluated on each child, and each child
				// gets its own key.
				if (property.ComponentType == item.GetType())
					await CollectAsync(hits, item, textQuery, collectProhibited, property, categoryHierarchyTextSearchInfo);
				else if (property.ComponentType == typeof(Reference))
				{
					if (item is KnowledgeItem ki && ki.Reference != null)
						await CollectAsync(hits, ki.Reference, textQuery, collectProhibited, property, categoryHierarchyTextSearchInfo);
				}
				else if (item is Reference reference)
				{
					if (property.ComponentType == typeof(Location))
					{
						foreach (var location in reference.Locations)
							await CollectAsync(hits, location, textQuery, collectProhibited, property, categoryHierarchyTextSearchInfo);
					}
					else if (property.ComponentType == typeof(KnowledgeItem))
					{
						foreach (var quotation in reference.QuotationsFiltered)
							await CollectAsync(hits, quotation, textQuery, collectProhibited, property, categoryHierarchyTextSearchInfo);
					}
					else if (property.ComponentType == typeof(TaskItem))
					{
						foreach (var task in reference.Tasks)
							await CollectAsync(hits, task, textQuery, collectProhibited, property, categoryHierarchyTextSearchInfo);
					}
				}
			}
		}

		/// <summary>
		/// Matches from index 0 across the whole string. Comparisons use it to mark an entire value
		/// as hit.
		/// </summary>
		internal static readonly Regex AllRegex = new Regex(".*");

		/// <summary>
		/// Returns true when the query text resolved to a category and the hierarchy test decided
		/// the property. Returning false lets the caller fall back to text comparison.
		/// </summary>
		private static bool CollectCategoryHierarchyMatches(PropertyHit propertyHit, ICitaviPropertyDescriptor property, ICitaviEntity item, TextQuery textQuery, bool collectProhibited, TextQueryCollector.CategoryHierarchyTextSearchInfo categoryHierarchyTextSearchInfo)
		{
			if (property == ReferencePropertyDescriptor.Categories || property == KnowledgeItemPropertyDescriptor.Categories)
			{
				if (item is ICategorizable categorizable)
				{
					// The shared info object caches the lookup. The category is resolved again
					// only when the query text differs, by ordinal comparison, from the cached
					// text, so consecutive items searched with the same text reuse one lookup.
					if (!textQuery.TextTerm.Text.Equals(categoryHierarchyTextSearchInfo.Text, StringComparison.Ordinal))
					{
						categoryHierarchyTextSearchInfo.Text = textQuery.TextTerm.Text;
						var categoryTuple = TextQueryCollector.TryGetCategory(categorizable.Project, categoryHierarchyTextSearchInfo.Text);
						categoryHierarchyTextSearchInfo.Category = categoryTuple?.Item1;
						categoryHierarchyTextSearchInfo.HierarchyOperator = categoryTuple?.Item2;
					}
					if (categoryHierarchyTextSearchInfo.Category != null)
					{
						var multiTryAnyway = false;
						foreach (var category in categorizable.Categories)
						{
							if (TextQueryCollector.IsCategoryHierarchyMatch(categoryHierarchyTextSearchInfo.Category, category, textQuery.TextTerm.RelationalOperator, categoryHierarchyTextSearchInfo.HierarchyOperator))
							{
								multiTryAnyway = true;
								// Each matching category is located by full name, case-sensitive
								// and whole-word, in the string form of the item's category list.
								// Match positions therefore refer to that string.
								var regex = new FindString(category.FullName, SearchTextMatchType.MatchCase | SearchTextMatchType.MatchWholeWord);
								foreach (Match match in regex.Matches(categorizable.Categories.ToString()))
									propertyHit.RegexMatches.InnerItems.Add(match);
							}
						}
						if (!multiTryAnyway && collectProhibited) //wenn nichts gefunden wurde
							propertyHit.RegexMatches.InnerItems.Add(Match.Empty);
						// Returns true even when nothing matched, so the caller does not also run
						// a text comparison.
						return true;
					}
				}
			}
			else if (property is CategoryPropertyDescriptor)
			{
				if (item is Category category)
				{
					if (!textQuery.TextTerm.Text.Equals(categoryHierarchyTextSearchInfo.Text, StringComparison.Ordinal))
					{
						categoryHierarchyTextSearchInfo.Text = textQuery.TextTerm.Text;
						var categoryTuple = TextQueryCollector.TryGetCategory(category.Project, categoryHierarchyTextSearchInfo.Text);
						categoryHierarchyTextSearchInfo.Category = categoryTuple?.Item1;
						categoryHierarchyTextSearchInfo.HierarchyOperator = categoryTuple?.Item2;
					}
					if (categoryHierarchyTextSearchInfo.Category != null)
					{
						if (TextQueryCollector.IsCategoryHierarchyMatch(categoryHierarchyTextSearchInfo.Category, category, textQuery.TextTerm.RelationalOperator, categoryHierarchyTextSearchInfo.HierarchyOperator))
						{
							// A Category item is hit as a whole when its hierarchy matches.
							// Otherwise nothing is added, since collectProhibited is not consulted
							// here.
							propertyHit.RegexMatches.InnerItems.Add(AllRegex.Match(category.FullName));
						}
						return true;
					}
				}
			}

			return false;
		}

		internal static async Task CollectFullTextAsync(Dictionary<string, PropertyHit> hits, ICitaviEntity item, VirtualSearchField virtualSearchField, TermQuery termQuery, bool collectProhibited, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			// A null result ends the method without adding any hit.
			var ftHitLocations = await TextQueryCollector.GetFullTextLocationsAsync(item.Project, hits, termQuery, progress, cancellationToken);
			if (ftHitLocations == null)
				return;
			if (item is Location location)
			{
				if (!hits.ContainsKey(LocationPropertyDescriptor.FullText + location.Id.ToString()))
				{
					var hit = new PropertyHit(location, LocationPropertyDescriptor.FullText, virtualSearchField);
					hit.RegexMatches.InnerItems.Add(Match.Empty); //bei der Suche selber ist nur der Location ein Treffer in der Zeile, nicht der gar nicht gefundene TextTerm; (nicht wiederholen)
					// Locations found by full text are added in normal collection. Locations not
					// found are added only when collectProhibited is set.
					if (ftHitLocations.Contains(location))
					{
						if (!collectProhibited)
							hits.Add(LocationPropertyDescriptor.FullText + location.Id.ToString(), hit);
					}
					else
					{
						if (collectProhibited)
							hits.Add(LocationPropertyDescriptor.FullText + location.Id.ToString(), hit);
					}
				}
			}
			else if (item is Reference reference)
			{
				// Picks the reference's own locations that appear in the non-null full-text hit
				// list.
				foreach (var ftLocationReference in ftHitLocations.Where(ftLocation => ftLocation != null).
					 SelectMany(ftLocation => reference.Locations, (ftLocation, referenceLocation) => new { ftLocation, referenceLocation }).Where(a => a.ftLocation == a.referenceLocation).
					 Select(a => a.referenceLocation))
				{
					if (!hits.ContainsKey(LocationPropertyDescriptor.FullText + ftLocationReference.Id.ToString()))
					{
						var hit = new PropertyHit(ftLocationReference, LocationPropertyDescriptor.FullText, virtualSearchField);
						hit.RegexMatches.InnerItems.Add(Match.Empty);
						if (ftHitLocations.Contains(ftLocationReference))
						{
							if (!collectProhibited)
								hits.Add(LocationPropertyDescriptor.FullText + ftLocationReference.Id.ToString(), hit);
						}
						else
						{
							if (collectProhibited)
								hits.Add(LocationPropertyDescriptor.FullText + ftLocationReference.Id.ToString(), hit);
						}
					}
				}
			}
		}

		public static async Task SearchInExistingHitsAsync(Dictionary<string, PropertyHit> hits, ICitaviEntity item, TextQuery textQuery, TextQueryCollector.CategoryHierarchyTextSearchInfo categoryHierarchyTextSearchInfo, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			// Runs the query afresh with collectProhibited off into a separate dictionary, then
			// intersects the earlier hits with it.
			var currentQueryHits = new Dictionary<string, PropertyHit>();

			#region Suche auf aktuelle Hits beschränken.

			await CollectAsync(currentQueryHits, item, textQuery, false, categoryHierarchyTextSearchInfo, progress, cancellationToken);
			var keysToRemove = new List<string>();
			foreach (var hit in hits.Keys)
			{
				if (!currentQueryHits.ContainsKey(hit))
					keysToRemove.Add(hit);
			}
			// After this removal, every remaining key exists in currentQueryHits, so the lookup in
			// the loop below finds an entry.
			foreach (var key in keysToRemove)
				hits.Remove(key);//aus den vorherigen Hits die Einträge löschen, die von der aktuellen Suche nicht betroffen sind.
			keysToRemove.Clear();
			var resultsToRemove = new List<Match>();
			foreach (var hit in hits.Values)
			{
				resultsToRemove.Clear();
				var currentHit = currentQueryHits[hit.Property + hit.Item.Id.ToString()];
				foreach (var match in hit.RegexMatches)
				{
					// An earlier match survives only if the new query found a match with the same
					// index and length. For example, an old match at 5 with length 4 needs a new
					// match at 5 with length 4.
					if (!currentHit.RegexMatches.ContainsMatchAtPosition(match.Index, match.Length))
						resultsToRemove.Add(match); //aus einzelnen Hits die Unterhits löschen, die von der aktuellen Suche nicht betroffen sind.
				}
				foreach (var match in resultsToRemove)
					hit.RegexMatches.InnerItems.Remove(match);
				if (!hit.RegexMatches.Any())
					keysToRemove.Add(hit.Property + hit.Item.Id.ToString());
			}
			foreach (var key in keysToRemove)
				hits.Remove(key); //Bei Wegnahme der Results Einträge löschen, die nun leer sind.

			#endregion
		}

		#endregion
	}
}
