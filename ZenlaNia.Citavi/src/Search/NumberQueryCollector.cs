/*
 * Evaluates one number search term against Citavi entities in three roles. CollectOptionalAsync
 * adds matching entities to a shared hits dictionary, EnsureRequiredAsync removes hits that do not
 * match, and ExcludeProhibitedAsync removes hits that do match. Each of the three first gathers
 * full-text location matches when the term is a full-text query. It then scans inside Task.Run and
 * sends every per-entity check through IsNumberMatchAsync. That method tries a category-hierarchy
 * comparison, an ISBN text lookup, a year comparison and a plain number comparison. A caller-owned
 * CategoryHierarchyNumberSearchInfo caches the classification resolved for the current query
 * number across all these calls.
 */
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Search
{
	/// <summary>
	/// Stateless apart from the CategoryHierarchyNumberSearchInfo instance that callers pass in and
	/// that IsCategoryHierarchyMatch mutates.
	/// </summary>
	internal static class NumberQueryCollector
	{
		#region Methods

		/// <summary>
		/// Adds to hits every entity from typedLists that matches on any of the virtual field's
		/// properties, keyed by Id so that each entity is added at most once.
		/// </summary>
		public static async Task CollectOptionalAsync(Dictionary<Guid, ICitaviEntity> hits, Dictionary<Type, List<ICitaviEntity>> typedLists, NumberQuery numberQuery, NumberQueryCollector.CategoryHierarchyNumberSearchInfo categoryHierarchyNumberSearchInfo, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			// The project is taken from the first entity of the first non-empty list; if all lists
			// are empty it is null, and full-text matching is skipped.
			var project = typedLists.Where(pair => pair.Value.Any()).Select(pair => pair.Value.First().Project).FirstOrDefault();
			List<Location> fullTextMatches = null;
			// The full-text search runs once up front, so IsNumberMatchAsync only has to test list
			// membership for each Location.
			if (project != null && numberQuery.IsFullTextTermQuery(project))
				fullTextMatches = await TextQueryCollector.GetFullTextLocationsAsync(project, typedLists, (TermQuery)numberQuery, progress, cancellationToken);
			// Only the property's component type decides which typed list is scanned; types with
			// no list are skipped.
			await Task.Run(async () =>
			{
				foreach (ZenlaNia.Citavi.Metadata.ICitaviPropertyDescriptor property in numberQuery.NumberTerm.VirtualSearchField.TextNumberDateProperties)
				{
					List<ICitaviEntity> citaviEntityList;
					if (typedLists.TryGetValue(property.ComponentType, out citaviEntityList))
					{
						foreach (ICitaviEntity citaviEntity in citaviEntityList)
						{
							cancellationToken.ThrowIfCancellationRequested();
							// Entities already in hits are not re-evaluated, which avoids both
							// repeated work and duplicate-key exceptions from Dictionary.Add.
							if (!hits.ContainsKey(citaviEntity.Id) && await NumberQueryCollector.IsNumberMatchAsync(numberQuery, citaviEntity, property, fullTextMatches, categoryHierarchyNumberSearchInfo))
							{
								hits.Add(citaviEntity.Id, citaviEntity);
								// A matching reference brings its filtered quotations into the
								// result, leaving out those that are already present.
								if (citaviEntity is Reference reference)
									hits.AddRange(reference.QuotationsFiltered.Where(quotation => ! hits.ContainsKey(quotation.Id)).Select(quotation => new KeyValuePair<Guid, ICitaviEntity>(quotation.Id, (ICitaviEntity)quotation)));
								// A matching sub-entity brings its parent reference along,
								// provided it has one and the reference is not yet a hit.
								if (citaviEntity is IReferenceSubEntity referenceSubEntity && referenceSubEntity.Reference != null && !hits.ContainsKey(referenceSubEntity.Reference.Id))
									hits.Add(referenceSubEntity.Reference.Id, referenceSubEntity.Reference);
							}
						}
					}
				}
			}, cancellationToken);
		}

		/// <summary>
		/// Keeps only hits that match on at least one property; for a Reference, a match in any of
		/// its locations, filtered quotations or tasks also counts.
		/// </summary>
		public static async Task EnsureRequiredAsync(Dictionary<Guid, ICitaviEntity> hits, NumberQuery numberQuery, NumberQueryCollector.CategoryHierarchyNumberSearchInfo categoryHierarchyNumberSearchInfo, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			// Removals are collected and applied after the loop, because a Dictionary cannot be
			// modified while it is being enumerated.
			List<ICitaviEntity> removeList = new List<ICitaviEntity>();
			bool found = false;
			// With empty hits the project is null and nothing is removed, because the loop has
			// nothing to visit.
			var project = hits.Select(pair => pair.Value.Project).FirstOrDefault();
			List<Location> fullTextMatches = null;
			if (project != null && numberQuery.IsFullTextTermQuery(project))
				fullTextMatches = await TextQueryCollector.GetFullTextLocationsAsync(project, hits, (TermQuery)numberQuery, progress, cancellationToken);
			await Task.Run(async () =>
			{
				foreach (ICitaviEntity value in hits.Values)
				{
					// The flag is reset for each entity; once set it stays true for the remaining
					// properties, so any single matching property is enough to keep the entity.
					found = false;
					foreach (ZenlaNia.Citavi.Metadata.ICitaviPropertyDescriptor property in numberQuery.NumberTerm.VirtualSearchField.TextNumberDateProperties)
					{
						cancellationToken.ThrowIfCancellationRequested();
						// The exact runtime type must equal the component type; a derived type
						// goes down the else branch instead.
						if (property.ComponentType == value.GetType())
						{
							if (! await NumberQueryCollector.IsNumberMatchAsync(numberQuery, value, property, fullTextMatches, categoryHierarchyNumberSearchInfo))
								continue;
							found = true;
							break;
						}
						else if (value is Reference)
						{
							// Properties that belong to a reference's sub-entities are checked on
							// those children, so a reference survives when, say, one of its
							// locations matches.
							Reference reference = (Reference)value;
							// Entities that are neither the property's type nor a Reference get no
							// check for that property and stay not-found.
							if (property.ComponentType == typeof(Location))
							{
								foreach (Location q in reference.Locations)
								{
									cancellationToken.ThrowIfCancellationRequested();
									if (await NumberQueryCollector.IsNumberMatchAsync(numberQuery, q, property, fullTextMatches, categoryHierarchyNumberSearchInfo))
									{
										found = true;
										break;
									}
								}
								// A `continue` here moves on to the next property, just as falling
								// through does; either way `found` carries the result.
								if (!found)
									continue;
							}
							else if (property.ComponentType == typeof(KnowledgeItem))
							{
								// Quotations are taken from QuotationsFiltered, the same set that
								// CollectOptionalAsync adds alongside a matching reference.
								foreach (KnowledgeItem q in reference.QuotationsFiltered)
								{
									cancellationToken.ThrowIfCancellationRequested();
									if (await NumberQueryCollector.IsNumberMatchAsync(numberQuery, q, property, fullTextMatches, categoryHierarchyNumberSearchInfo))
									{
										found = true;
										break;
									}
								}
								if (!found)
									continue;
							}
							else if (property.ComponentType == typeof(TaskItem))
							{
								foreach (TaskItem q in reference.Tasks)
								{
									cancellationToken.ThrowIfCancellationRequested();
									if (await NumberQueryCollector.IsNumberMatchAsync(numberQuery, q, property, fullTextMatches, categoryHierarchyNumberSearchInfo))
									{
										found = true;
										break;
									}
								}
							}
						}
					}
					// An entity that never matched, including one whose type matches none of the
					// properties, is marked for removal.
					if (!found)
						removeList.Add(value);
				}
				// Dictionary.Remove on a key that is already gone simply returns false.
				foreach (ICitaviEntity entity in removeList)
					hits.Remove(entity.Id);
			}, cancellationToken);
		}

		/// <summary>
		/// Mirror image of EnsureRequiredAsync: any hit that matches directly, or a Reference with
		/// a matching location, filtered quotation or task, is removed.
		/// </summary>
		public static async Task ExcludeProhibitedAsync(Dictionary<Guid, ICitaviEntity> hits, NumberQuery numberQuery, NumberQueryCollector.CategoryHierarchyNumberSearchInfo categoryHierarchyNumberSearchInfo, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			List<ICitaviEntity> removeList = new List<ICitaviEntity>();
			var project = hits.Select(pair => pair.Value.Project).FirstOrDefault();
			List<Location> fullTextMatches = null;
			if (project != null && numberQuery.IsFullTextTermQuery(project))
				fullTextMatches = await TextQueryCollector.GetFullTextLocationsAsync(project, hits, (TermQuery)numberQuery, progress, cancellationToken);
			await Task.Run(async () =>
			{
				foreach (ICitaviEntity value in hits.Values)
				{
					foreach (ZenlaNia.Citavi.Metadata.ICitaviPropertyDescriptor property in numberQuery.NumberTerm.VirtualSearchField.TextNumberDateProperties)
					{
						cancellationToken.ThrowIfCancellationRequested();
						// A direct match marks the entity and leaves the property loop, since one
						// match is enough to exclude it.
						if (property.ComponentType == value.GetType())
						{
							if (! await NumberQueryCollector.IsNumberMatchAsync(numberQuery, value, property, fullTextMatches, categoryHierarchyNumberSearchInfo))
								continue;
							removeList.Add(value);
							break;
						}
						else if (value is Reference)
						{
							Reference reference = (Reference)value;
							if (property.ComponentType == typeof(Location))
							{
								// After a child match the property loop still goes on, so the same
								// reference can be added to removeList more than once; the later
								// Remove calls tolerate that.
								foreach (Location q in reference.Locations)
								{
									cancellationToken.ThrowIfCancellationRequested();
									if (await NumberQueryCollector.IsNumberMatchAsync(numberQuery, q, property, fullTextMatches, categoryHierarchyNumberSearchInfo))
									{
										removeList.Add(value);
										break;
									}
								}
								continue;
							}
							if (property.ComponentType == typeof(KnowledgeItem))
							{
								foreach (KnowledgeItem q in reference.QuotationsFiltered)
								{
									cancellationToken.ThrowIfCancellationRequested();
									if (await NumberQueryCollector.IsNumberMatchAsync(numberQuery, q, property, fullTextMatches, categoryHierarchyNumberSearchInfo))
									{
										removeList.Add(value);
										break;
									}
								}
								continue;
							}
							if (property.ComponentType == typeof(TaskItem))
							{
								foreach (TaskItem q in reference.Tasks)
								{
									cancellationToken.ThrowIfCancellationRequested();
									if (await NumberQueryCollector.IsNumberMatchAsync(numberQuery, q, property, fullTextMatches, categoryHierarchyNumberSearchInfo))
									{
										removeList.Add(value);
										break;
									}
								}
								continue;
							}
							// A Reference whose property belongs to some other component type is
							// left alone for that property.
							continue;
						}
					}
				}
				// Removal is deferred until the enumeration of hits has finished.
				foreach (ICitaviEntity entity in removeList)
					hits.Remove(entity.Id);
			}, cancellationToken);
		}

		/// <summary>
		/// Returns true when the comparison was decided through the category hierarchy, with isHit
		/// holding the result. It returns false when the property is not a category property or no
		/// classification matches the number, so that the caller falls back to textual number
		/// parsing.
		/// </summary>
		private static bool IsCategoryHierarchyMatch(ZenlaNia.Citavi.Metadata.ICitaviPropertyDescriptor property, ICitaviEntity citaviEntity, NumberQuery numberQuery, NumberQueryCollector.CategoryHierarchyNumberSearchInfo categoryHierarchyNumberSearchInfo, out bool isHit)
		{
			isHit = false;
			// Applies to the Categories property of references and knowledge items; the entity
			// must also implement ICategorizable.
			if (property == ZenlaNia.Citavi.Metadata.ReferencePropertyDescriptor.Categories || property == ZenlaNia.Citavi.Metadata.KnowledgeItemPropertyDescriptor.Categories)
			{
				if (citaviEntity is ICategorizable categorizable)
				{
					// The classification lookup is cached by number, so FindClassification runs
					// only when the query number differs from the one stored last time.
					if (!numberQuery.NumberTerm.Number.Equals(categoryHierarchyNumberSearchInfo.Number))
					{
						categoryHierarchyNumberSearchInfo.Number = numberQuery.NumberTerm.Number;
						// The number is searched by its decimal string form, so 3.1 becomes "3.1".
						categoryHierarchyNumberSearchInfo.Category = categorizable.Project.AllCategories.FindClassification(numberQuery.NumberTerm.Number.ToString());
					}
					// Any one of the entity's categories standing in the requested hierarchy
					// relation to the classification makes it a hit.
					if (categoryHierarchyNumberSearchInfo.Category != null)
					{
						foreach (Category category1 in categorizable.Categories)
						{
							if (TextQueryCollector.IsCategoryHierarchyMatch(categoryHierarchyNumberSearchInfo.Category, category1, numberQuery.NumberTerm.RelationalOperator, null))
							{
								isHit = true;
								break;
							}
						}
						// Returning true even with isHit false tells the caller that the category
						// rules decided this case.
						return true;
					}
				}
			}
			else if (property is ZenlaNia.Citavi.Metadata.CategoryPropertyDescriptor && citaviEntity is Category category)
			{
				// A Category entity is compared directly, using the same cached lookup as above.
				if (!numberQuery.NumberTerm.Number.Equals(categoryHierarchyNumberSearchInfo.Number))
				{
					categoryHierarchyNumberSearchInfo.Number = numberQuery.NumberTerm.Number;
					categoryHierarchyNumberSearchInfo.Category = category.Project.AllCategories.FindClassification(numberQuery.NumberTerm.Number.ToString());
				}
				if (categoryHierarchyNumberSearchInfo.Category != null)
				{
					if (TextQueryCollector.IsCategoryHierarchyMatch(categoryHierarchyNumberSearchInfo.Category, category, numberQuery.NumberTerm.RelationalOperator, null))
						isHit = true;
					return true;
				}
			}
			// Reached for non-category properties and when no classification exists for the
			// number.
			return false;
		}

		/// <summary>
		/// Decides whether one entity's value for one property satisfies the number term. The
		/// relational operator selects a branch; each branch tries the category hierarchy first,
		/// then years when the term is a year, and then any numbers found in the value string.
		/// </summary>
		private static async Task<bool> IsNumberMatchAsync(NumberQuery numberQuery, ICitaviEntity citaviEntity, ZenlaNia.Citavi.Metadata.ICitaviPropertyDescriptor property, List<Location> fullTextMatches, NumberQueryCollector.CategoryHierarchyNumberSearchInfo categoryHierarchyNumberSearchInfo)
		{
			// Pairs of entity and property that the virtual field does not cover never match.
			if (!numberQuery.NumberTerm.VirtualSearchField.IsEntityMatch(citaviEntity, property))
				return false;
			// Full text only supports equality, answered by membership in the locations gathered
			// beforehand; a null list means no match.
			if (property == ZenlaNia.Citavi.Metadata.LocationPropertyDescriptor.FullText)
				return numberQuery.IsFullTextTermQuery(citaviEntity.Project) && fullTextMatches != null && numberQuery.NumberTerm.RelationalOperator == RelationalOperator.Equals && fullTextMatches.Contains(citaviEntity);
			bool found = false;
			// Null or empty values fall through with found false.
			string str = await property.GetValueAsStringAsync(citaviEntity);
			if (!string.IsNullOrEmpty(str))
			{
				// A 10- or 13-character valid ISBN is handed to a text query on the Isbn field
				// using the term's original string, instead of being compared numerically.
				if (str.Length == 10 || str.Length == 13)
				{
					if (property == ZenlaNia.Citavi.Metadata.ReferencePropertyDescriptor.Isbn && Isbn.IsValidIsbn(str))
					{
						TextQuery textQuery = new TextQuery(new TextTerm("Isbn", (string)null, numberQuery.Term.OriginalString, false));
						Dictionary<Guid, ICitaviEntity> hits = new Dictionary<Guid, ICitaviEntity>();
						Dictionary<Type, List<ICitaviEntity>> typedLists = new Dictionary<Type, List<ICitaviEntity>>();
						typedLists.Add(typeof(Reference), new List<ICitaviEntity>()
						{
							citaviEntity
						});
						// The text collector runs on a one-entity list without progress or
						// cancellation; the entity matched exactly when it ends up in the
						// temporary hits.
						await TextQueryCollector.CollectOptionalAsync(hits, typedLists, textQuery, null, null, CancellationToken.None);
						return hits.ContainsKey(citaviEntity.Id);
					}
				}
				switch (numberQuery.NumberTerm.RelationalOperator)
				{
					case RelationalOperator.Equals:
						// Without a category hit, equality needs exactly one number token that
						// starts at index 0 and covers the whole string, so "42" equals 42 but "42
						// pages" does not.
						if (NumberQueryCollector.IsCategoryHierarchyMatch(property, citaviEntity, numberQuery, categoryHierarchyNumberSearchInfo, out found) && found || (found = NumberInformation.Matches(str).Count == 1 && NumberInformation.Matches(str)[0].Match.Index == 0 && NumberInformation.Matches(str)[0].Match.Length == str.Length && NumberInformation.Matches(str)[0].Number == numberQuery.NumberTerm.Number))
							break;
						break;
					case RelationalOperator.GreaterThan:
						if (NumberQueryCollector.IsCategoryHierarchyMatch(property, citaviEntity, numberQuery, categoryHierarchyNumberSearchInfo, out found) && found)
							break;
						// For year terms the dates found in the value are compared by year; for
						// example, with ">2000" and "1999; 2005" the date 2005 makes a hit.
						List<DateTimeMatch> dateTimeMatchList1 = (List<DateTimeMatch>)null;
						if (numberQuery.NumberTerm.IsYear)
						{
							dateTimeMatchList1 = DateTimeInformation.Matches(str);
							found = dateTimeMatchList1.Any(m => (Decimal)m.DateTime.Year > numberQuery.NumberTerm.Number);
						}
						// When the first date is complete, not auto-completed, the year result is
						// final even if false; otherwise the test falls back to any number in the
						// string being greater.
						if (found || dateTimeMatchList1 != null && dateTimeMatchList1.Any() && !dateTimeMatchList1.First().MissingInformationWasAutoCompleted || (found = NumberInformation.Matches(str).Any(m => m.Number > numberQuery.NumberTerm.Number)))
							break;
						break;
					case RelationalOperator.GreaterThanOrEqual:
						if (NumberQueryCollector.IsCategoryHierarchyMatch(property, citaviEntity, numberQuery, categoryHierarchyNumberSearchInfo, out found) && found)
							break;
						List<DateTimeMatch> dateTimeMatchList2 = (List<DateTimeMatch>)null;
						if (numberQuery.NumberTerm.IsYear)
						{
							dateTimeMatchList2 = DateTimeInformation.Matches(str);
							found = dateTimeMatchList2.Any(m => (Decimal)m.DateTime.Year >= numberQuery.NumberTerm.Number);
						}
						if (found || dateTimeMatchList2 != null && dateTimeMatchList2.Any() && !dateTimeMatchList2.First().MissingInformationWasAutoCompleted || (found = NumberInformation.Matches(str).Any(m => m.Number >= numberQuery.NumberTerm.Number)))
							break;
						break;
					case RelationalOperator.LessThan:
						if (NumberQueryCollector.IsCategoryHierarchyMatch(property, citaviEntity, numberQuery, categoryHierarchyNumberSearchInfo, out found) && found)
							break;
						List<DateTimeMatch> dateTimeMatchList3 = (List<DateTimeMatch>)null;
						if (numberQuery.NumberTerm.IsYear)
						{
							dateTimeMatchList3 = DateTimeInformation.Matches(str);
							found = dateTimeMatchList3.Any(m => (Decimal)m.DateTime.Year < numberQuery.NumberTerm.Number);
						}
						if (found || dateTimeMatchList3 != null && dateTimeMatchList3.Any() && !dateTimeMatchList3.First().MissingInformationWasAutoCompleted || (found = NumberInformation.Matches(str).Any(m => m.Number < numberQuery.NumberTerm.Number)))
							break;
						break;
					case RelationalOperator.LessThanOrEqual:
						if (NumberQueryCollector.IsCategoryHierarchyMatch(property, citaviEntity, numberQuery, categoryHierarchyNumberSearchInfo, out found) && found)
							break;
						List<DateTimeMatch> dateTimeMatchList4 = (List<DateTimeMatch>)null;
						if (numberQuery.NumberTerm.IsYear)
						{
							dateTimeMatchList4 = DateTimeInformation.Matches(str);
							found = dateTimeMatchList4.Any(m => (Decimal)m.DateTime.Year <= numberQuery.NumberTerm.Number);
						}
						if (found || dateTimeMatchList4 != null && dateTimeMatchList4.Any() && !dateTimeMatchList4.First().MissingInformationWasAutoCompleted || (found = NumberInformation.Matches(str).Any(m => m.Number <= numberQuery.NumberTerm.Number)))
							break;
						break;
					case RelationalOperator.None:
						// With no operator, a category hit is taken first; otherwise a year equal
						// to the number, and after that an equal number among those found with the
						// extra true option.
						if (!NumberQueryCollector.IsCategoryHierarchyMatch(property, citaviEntity, numberQuery, categoryHierarchyNumberSearchInfo, out found) || !found)
						{
							List<DateTimeMatch> dateTimeMatchList5 = (List<DateTimeMatch>)null;
							if (numberQuery.NumberTerm.IsYear)
							{
								dateTimeMatchList5 = DateTimeInformation.Matches(str);
								found = dateTimeMatchList5.Any(m => (Decimal)m.DateTime.Year == numberQuery.NumberTerm.Number);
							}
							if (!found && (dateTimeMatchList5 == null || !dateTimeMatchList5.Any() || dateTimeMatchList5.First().MissingInformationWasAutoCompleted))
							{
								found = NumberInformation.Matches(str, true).Any(m => m.Number == numberQuery.NumberTerm.Number);
								break;
							}
							break;
						}
						break;
				}
			}
			// Only the Equals branch assigns found from the full-string test, while the comparison
			// branches may end with the year result alone.
			return found;
		}

		#endregion

		#region Classes

		/// <summary>
		/// A mutable cache that callers pass into every check; it pairs the last query number with
		/// the classification found for it, which may be null.
		/// </summary>
		internal class CategoryHierarchyNumberSearchInfo
		{
			#region Properties

			/// <summary>
			/// Starts at 0 and is compared with the query number to decide whether Category has to
			/// be looked up again.
			/// </summary>
			public decimal Number { get; set; }

			/// <summary>
			/// Null when no classification matched Number, which sends category properties to the
			/// textual comparison instead.
			/// </summary>
			public Category Category { get; set; }

			#endregion
		}

		#endregion
	}
}
