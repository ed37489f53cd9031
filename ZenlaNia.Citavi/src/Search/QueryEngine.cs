/*
 * Runs a query tree over a set of entities and returns the ones that match, or reports which
 * properties of one entity matched. Both entry points swap the class's static match options for
 * the given settings and put the old values back in a finally block, so any code reading those
 * options sees the temporary values until then. CollectAsync groups the candidates by runtime type
 * and walks the tree. Each boolean node gets a hit dictionary, and each leaf query adds, filters
 * or excludes entities in the newest dictionary through a type-specific collector.
 * CollectResultsAsync then merges the results of nested boolean nodes according to each clause's
 * prohibited or required flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
namespace ZenlaNia.Citavi.Search
{
	public static partial class QueryEngine
	{
		/// <summary>
		/// Matches optional whitespace, one of &gt;, &lt; or =, an optional second =, optional
		/// whitespace, and then captures everything after it as Value. ExplicitCapture keeps only
		/// the three named groups. For example, "&gt;= 2010" gives RelationalOperator1 "&gt;",
		/// RelationalOperator2 "=" and Value "2010". For "&lt;&gt;x" the second character is not =,
		/// so RelationalOperator2 stays empty and Value is "&gt;x".
		/// </summary>
		public static Regex RelationalOperatorRegex = new Regex("^\\s*(?<RelationalOperator1>>|<|=)\\s*(?<RelationalOperator2>=)?\\s*(?<Value>.*)", RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture);

		/// <summary>
		/// Process-wide match option read by SearchTextMatchType, and swapped in and out by the
		/// settings overloads.
		/// </summary>
		private static bool _matchCase;

		/// <summary>
		/// Starts as true, unlike the other two flags, so a fresh process matches equivalent
		/// characters.
		/// </summary>
		private static bool _matchEquivalentCharacters = true;

		private static bool _matchWholeWord;

		public static bool IgnoreBibTeXKey
		{
			get;
			set;
		}

		public static bool IgnoreCitationKey
		{
			get;
			set;
		}

		public static bool MatchCase
		{
			get
			{
				return _matchCase;
			}
			set
			{
				_matchCase = value;
			}
		}

		public static bool MatchEquivalentCharacters
		{
			get
			{
				return _matchEquivalentCharacters;
			}
			set
			{
				_matchEquivalentCharacters = value;
			}
		}

		public static bool MatchWholeWord
		{
			get
			{
				return _matchWholeWord;
			}
			set
			{
				_matchWholeWord = value;
			}
		}

		public static QueryEngineSettings Settings { get; internal set; }

		/// <summary>
		/// ORs one flag into the result for each enabled option. With only the initial values set,
		/// the result is MatchEquivalentCharacters alone. With MatchCase and MatchWholeWord on and
		/// equivalents off, it is MatchCase | MatchWholeWord.
		/// </summary>
		public static SearchTextMatchType SearchTextMatchType
		{
			get
			{
				SearchTextMatchType searchTextMatchType = SearchTextMatchType.None;
				if (_matchCase)
				{
					searchTextMatchType |= SearchTextMatchType.MatchCase;
				}
				if (_matchEquivalentCharacters)
				{
					searchTextMatchType |= SearchTextMatchType.MatchEquivalentCharacters;
				}
				if (_matchWholeWord)
				{
					searchTextMatchType |= SearchTextMatchType.MatchWholeWord;
				}
				return searchTextMatchType;
			}
		}

		/// <summary>
		/// Copies the five options from settings into the static properties. settings must not be
		/// null, because it is dereferenced for every option.
		/// </summary>
		private static void ApplySettings(QuerySettings settings)
		{
			IgnoreBibTeXKey = settings.IgnoreBibTeXKey;
			IgnoreCitationKey = settings.IgnoreCitationKey;
			MatchCase = settings.MatchCase;
			MatchEquivalentCharacters = settings.MatchEquivalentCharacters;
			MatchWholeWord = settings.MatchWholeWord;
		}

		/// <summary>
		/// A null or empty input returns an empty list without touching settings. Otherwise the
		/// defaults come from the engine of the first entity's project, so all entities are
		/// expected to belong to that engine.
		/// </summary>
		public static async Task<List<ICitaviEntity>> CollectAsync(IEnumerable<ICitaviEntity> citaviEntities, Query query, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			List<ICitaviEntity> result;
			if (citaviEntities == null || !citaviEntities.Any())
			{
				result = new List<ICitaviEntity>();
			}
			else
			{
				QuerySettings defaultSettings = QueryEngine.GetDefaultSettings(citaviEntities.First().Project.Engine);
				result = await QueryEngine.CollectAsync(citaviEntities, query, defaultSettings, progress, cancellationToken);
			}
			return result;
		}

		/// <summary>
		/// When settings is null, the current static options are used unchanged and nothing is
		/// restored afterwards.
		/// </summary>
		public static async Task<List<ICitaviEntity>> CollectAsync(IEnumerable<ICitaviEntity> citaviEntities, Query query, QuerySettings settings, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			QuerySettings currentSettings = null;
			List<ICitaviEntity> result;
			try
			{
				if (settings != null)
				{
					// Takes the snapshot before applying the new options, so the finally block can
					// restore the caller's values even if collection throws or is cancelled.
					currentSettings = StoreSettings();
					ApplySettings(settings);
				}
				List<BooleanQueryHits> booleanQueryHitList = new List<BooleanQueryHits>();
				// Each leaf collector looks up its candidates in these type-keyed lists instead of
				// scanning every entity again.
				Dictionary<Type, List<ICitaviEntity>> typedLists = QueryEngine.GetTypedLists(citaviEntities);
				cancellationToken.ThrowIfCancellationRequested();
				await QueryEngine.CollectHitsAsync(booleanQueryHitList, typedLists, query, progress, cancellationToken);
				cancellationToken.ThrowIfCancellationRequested();
				// A single entry with a null BooleanQuery exists only when the top query is a
				// leaf, so its hits are already the final answer. In every other case the first
				// entry belongs to the top query, and that makes the cast to BooleanQuery below
				// valid.
				if (booleanQueryHitList.Count == 1 && booleanQueryHitList[0].BooleanQuery == null)
				{
					result = new List<ICitaviEntity>(booleanQueryHitList[0].Hits.Values);
				}
				else
				{
					result = await QueryEngine.CollectResultsAsync(citaviEntities, (BooleanQuery)query, booleanQueryHitList, progress, cancellationToken);
				}
			}
			finally
			{
				if (settings != null)
				{
					ApplySettings(currentSettings);
				}
			}
			return result;
		}

		public static async Task<List<T>> CollectAsync<T>(IEnumerable<T> collection, Query query, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken) where T : CitaviEntity
		{
			List<T> result;
			if (collection == null || !collection.Any())
			{
				result = new List<T>();
			}
			else
			{
				QuerySettings defaultSettings = QueryEngine.GetDefaultSettings(collection.First().Project.Engine);
				result = await QueryEngine.CollectAsync<T>(collection, query, defaultSettings, progress, cancellationToken);
			}
			return result;
		}

		/// <summary>
		/// Adds entities related to each reference or knowledge item to the candidate set, searches
		/// all of them, and returns only the items of type T. For references, settings must not be
		/// null, because its Query flags are read there.
		/// </summary>
		public static async Task<List<T>> CollectAsync<T>(IEnumerable<T> collection, Query query, QuerySettings settings, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken) where T : CitaviEntity
		{
			List<ICitaviEntity> citaviEntities = collection.Cast<ICitaviEntity>().ToList();
			if (typeof(T) == typeof(Reference))
			{
				IEnumerable<Reference> references = collection.Cast<Reference>();
				// Collects the distinct property descriptors that any term in the query can look
				// at, taking both null/exists properties and text/number/date properties. The type
				// checks below use this set.
				IEnumerable<ICitaviPropertyDescriptor> propertyDescriptors = (from termQuery in query.GetTermQueries().SelectMany((TermQuery termQuery) => termQuery.Term.VirtualSearchField.NullExistsProperties.Concat(termQuery.Term.VirtualSearchField.TextNumberDateProperties), (TermQuery termQuery, ICitaviPropertyDescriptor propertyDescriptor) => propertyDescriptor)
				select termQuery).Distinct();
				// True when at least one descriptor belongs to Person. In that case every person
				// list of the references is added, whichever reference property the query names.
				bool propertyDescriptorAllCompatible = propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(Person));
				if (settings.QueryPersons && (propertyDescriptorAllCompatible || propertyDescriptors.Contains(ReferencePropertyDescriptor.Authors)))
				{
					// Each person group is added only when QueryPersons is on and either a Person
					// descriptor is in the query or the matching reference property is named. The
					// other groups follow the same rule with their own flag and type.
					citaviEntities.AddRange(references.SelectMany((Reference item) => item.Authors));
				}
				if (settings.QueryPersons && (propertyDescriptorAllCompatible || propertyDescriptors.Contains(ReferencePropertyDescriptor.Collaborators)))
				{
					citaviEntities.AddRange(references.SelectMany((Reference item) => item.Collaborators));
				}
				if (settings.QueryPersons && (propertyDescriptorAllCompatible || propertyDescriptors.Contains(ReferencePropertyDescriptor.Editors)))
				{
					citaviEntities.AddRange(references.SelectMany((Reference item) => item.Editors));
				}
				if (settings.QueryPersons && (propertyDescriptorAllCompatible || propertyDescriptors.Contains(ReferencePropertyDescriptor.Organizations)))
				{
					citaviEntities.AddRange(references.SelectMany((Reference item) => item.Organizations));
				}
				if (settings.QueryPersons && (propertyDescriptorAllCompatible || propertyDescriptors.Contains(ReferencePropertyDescriptor.OthersInvolved)))
				{
					citaviEntities.AddRange(references.SelectMany((Reference item) => item.OthersInvolved));
				}
				if (settings.QueryPersons && (propertyDescriptorAllCompatible || propertyDescriptors.Contains(ReferencePropertyDescriptor.Translators)))
				{
					citaviEntities.AddRange(references.SelectMany((Reference item) => item.Translators));
				}
				if (settings.QueryKeywords && (propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(Keyword)) || propertyDescriptors.Contains(ReferencePropertyDescriptor.Keywords)))
				{
					citaviEntities.AddRange(references.SelectMany((Reference item) => item.Keywords));
				}
				if (settings.QueryCategories && (propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(Category)) || propertyDescriptors.Contains(ReferencePropertyDescriptor.Categories)))
				{
					citaviEntities.AddRange(references.SelectMany((Reference item) => item.Categories));
				}
				if (settings.QueryKnowledgeItems && (propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(KnowledgeItem)) || propertyDescriptors.Contains(ReferencePropertyDescriptor.Quotations) || propertyDescriptors.Contains(ReferencePropertyDescriptor.QuotationPageRange) || propertyDescriptors.Contains(ReferencePropertyDescriptor.QuotationsFiltered)))
				{
					// Any of four descriptors (knowledge-item type, Quotations, QuotationPageRange
					// or QuotationsFiltered) brings in each reference's QuotationsFiltered.
					citaviEntities.AddRange(references.SelectMany((Reference item) => item.QuotationsFiltered));
				}
				if (settings.QueryPeriodicals && (propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(Periodical)) || propertyDescriptors.Contains(ReferencePropertyDescriptor.Periodical)))
				{
					// Null periodicals are filtered out first, so only real Periodical entities
					// reach the candidate list. The same is done for series titles below.
					citaviEntities.AddRange((from reference in references
					where reference.Periodical != null
					select reference).Select((Reference reference) => reference.Periodical));
				}
				if (settings.QuerySeriesTitles && (propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(SeriesTitle)) || propertyDescriptors.Contains(ReferencePropertyDescriptor.SeriesTitle)))
				{
					citaviEntities.AddRange((from reference in references
					where reference.SeriesTitle != null
					select reference).Select((Reference reference) => reference.SeriesTitle));
				}
				if (settings.QueryTaskItems && (propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(TaskItem)) || propertyDescriptors.Contains(ReferencePropertyDescriptor.Tasks)))
				{
					citaviEntities.AddRange(references.SelectMany((Reference item) => item.Tasks));
				}
				if (settings.QueryLocations && (propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(Location)) || propertyDescriptors.Contains(ReferencePropertyDescriptor.Locations)))
				{
					IEnumerable<Location> locations = references.SelectMany((Reference item) => item.Locations);
					citaviEntities.AddRange(locations);
					// Libraries are reached only through locations. They are added only when the
					// location branch ran, QueryLibraries is on, and a Library descriptor is in
					// the query. Naming no specific reference property is enough on its own.
					if (settings.QueryLibraries && propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(Library)))
					{
						citaviEntities.AddRange((from location in locations
						where location.Library != null
						select location).Select((Location location) => location.Library));
					}
				}
				if (settings.QueryPublishers && (propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(Publisher)) || propertyDescriptors.Contains(ReferencePropertyDescriptor.Publishers)))
				{
					citaviEntities.AddRange(references.SelectMany((Reference item) => item.Publishers));
				}
			}
			else if (typeof(T) == typeof(KnowledgeItem))
			{
				IEnumerable<KnowledgeItem> knowledgeItems = collection.Cast<KnowledgeItem>();
				IEnumerable<ICitaviPropertyDescriptor> propertyDescriptors = (from termQuery in query.GetTermQueries().SelectMany((TermQuery termQuery) => termQuery.Term.VirtualSearchField.NullExistsProperties.Concat(termQuery.Term.VirtualSearchField.TextNumberDateProperties), (TermQuery termQuery, ICitaviPropertyDescriptor propertyDescriptor) => propertyDescriptor)
				select termQuery).Distinct();
				if (propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(Category)) || propertyDescriptors.Contains(KnowledgeItemPropertyDescriptor.Categories))
				{
					citaviEntities.AddRange(knowledgeItems.SelectMany((KnowledgeItem item) => item.Categories));
				}
				if (propertyDescriptors.Any((ICitaviPropertyDescriptor item) => item.ComponentType == typeof(Keyword)) || propertyDescriptors.Contains(KnowledgeItemPropertyDescriptor.Keywords))
				{
					citaviEntities.AddRange(knowledgeItems.SelectMany((KnowledgeItem item) => item.Keywords));
				}
			}
			// Removes entities added more than once, such as an author shared by several
			// references, so each is grouped and checked only once.
			citaviEntities = citaviEntities.Distinct().ToList();
			// Related entities that end up in the result fail the `as T` conversion and become
			// null, and the next line removes them. The returned list therefore holds only items
			// of type T.
			List<T> hits = (await QueryEngine.CollectAsync(citaviEntities, query, settings, progress, cancellationToken)).ConvertAll((ICitaviEntity item) => item as T);
			hits.RemoveAll((T item) => item == null);
			return hits;
		}

		/// <summary>
		/// Walks the tree depth first. Each boolean node adds its own entry to the list before its
		/// clauses are visited, so the list runs in pre-order. For A AND (B OR C), the list becomes
		/// [root, sub]. A fills the root's dictionary because the root is the last entry when A is
		/// visited, and B and C fill the subquery's dictionary.
		/// </summary>
		private static async Task CollectHitsAsync(List<BooleanQueryHits> booleanQueryHitList, Dictionary<Type, List<ICitaviEntity>> typedLists, Query query, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			if (query.QueryType == QueryType.Boolean)
			{
				BooleanQuery booleanQuery = (BooleanQuery)query;
				BooleanQueryHits currentBooleanQueryHits = new BooleanQueryHits(booleanQuery);
				booleanQueryHitList.Add(currentBooleanQueryHits);
				cancellationToken.ThrowIfCancellationRequested();
				foreach (BooleanClause clause in booleanQuery.Clauses)
				{
					await QueryEngine.CollectHitsAsync(booleanQueryHitList, typedLists, clause.Query, progress, cancellationToken);
					cancellationToken.ThrowIfCancellationRequested();
				}
			}
			else
			{
				// When the top query is a leaf there is no boolean entry yet, so a null-keyed
				// entry is created to hold its hits.
				if (!booleanQueryHitList.Any())
				{
					BooleanQueryHits booleanQueryHits = new BooleanQueryHits(null);
					booleanQueryHitList.Add(booleanQueryHits);
					cancellationToken.ThrowIfCancellationRequested();
				}
				await QueryEngine.CollectHitsAsync(booleanQueryHitList[booleanQueryHitList.Count - 1].Hits, typedLists, query, progress, cancellationToken);
			}
		}

		/// <summary>
		/// Handles one leaf query against a shared hit dictionary keyed by entity Id. There are
		/// three cases. A required clause that is not first in its parent filters the existing
		/// hits. A clause that is not prohibited adds matching candidates. A prohibited clause
		/// removes matches. For A AND B, A is first, so it collects, and then B, being required and
		/// second, filters what A found.
		/// </summary>
		private static async Task CollectHitsAsync(Dictionary<Guid, ICitaviEntity> hits, Dictionary<Type, List<ICitaviEntity>> typedLists, Query query, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			// A required first clause gets false here, so it collects like an optional one.
			// Filtering an empty set would otherwise always leave nothing.
			bool ensureRequired = query.Clause.Required && query.Clause.Clauses.IndexOf(query.Clause) != 0;
			cancellationToken.ThrowIfCancellationRequested();
			switch (query.QueryType)
			{
			case QueryType.DateTime:
			{
				DateTimeQuery dateTimeQuery = (DateTimeQuery)query;
				if (ensureRequired)
				{
					// Filtering an empty dictionary cannot change it, so the collector is skipped.
					if (hits.Any())
					{
						await DateTimeQueryCollector.EnsureRequiredAsync(hits, dateTimeQuery, progress, cancellationToken);
					}
				}
				else if (!dateTimeQuery.Clause.Prohibited)
				{
					await DateTimeQueryCollector.CollectOptionalAsync(hits, typedLists, dateTimeQuery, progress, cancellationToken);
				}
				else
				{
					// A prohibited first clause has nothing to subtract from. So every entity
					// whose type owns one of the term's properties is loaded first, and NOT x then
					// means all such entities except those matching x. Indexing by Id keeps an
					// entity from appearing twice.
					if (dateTimeQuery.Clause.Clauses.IndexOf(dateTimeQuery.Clause) == 0)
					{
						foreach (ICitaviPropertyDescriptor propertyDescriptor in dateTimeQuery.DateTimeTerm.VirtualSearchField.TextNumberDateProperties)
						{
							List<ICitaviEntity> items;
							if (typedLists.TryGetValue(propertyDescriptor.ComponentType, out items))
							{
								foreach (ICitaviEntity item in items)
								{
									hits[item.Id] = item;
								}
							}
							cancellationToken.ThrowIfCancellationRequested();
						}
					}
					if (hits.Any())
					{
						await DateTimeQueryCollector.ExcludeProhibitedAsync(hits, dateTimeQuery, progress, cancellationToken);
					}
				}
				break;
			}
			case QueryType.Exists:
			{
				ExistsQuery existsQuery = (ExistsQuery)query;
				if (ensureRequired)
				{
					if (hits.Any())
					{
						await ExistsQueryCollector.EnsureRequiredAsync(hits, existsQuery, cancellationToken);
					}
				}
				else if (!existsQuery.Clause.Prohibited)
				{
					await ExistsQueryCollector.CollectOptionalAsync(hits, typedLists, existsQuery, cancellationToken);
				}
				else
				{
					if (existsQuery.Clause.Clauses.IndexOf(existsQuery.Clause) == 0)
					{
						// Exists and Null terms seed from their null/exists properties. Text,
						// number and date terms seed from their text/number/date properties.
						foreach (ICitaviPropertyDescriptor propertyDescriptor2 in existsQuery.ExistsTerm.VirtualSearchField.NullExistsProperties)
						{
							List<ICitaviEntity> items2;
							if (typedLists.TryGetValue(propertyDescriptor2.ComponentType, out items2))
							{
								foreach (ICitaviEntity item2 in items2)
								{
									hits[item2.Id] = item2;
								}
							}
							cancellationToken.ThrowIfCancellationRequested();
						}
					}
					if (hits.Any())
					{
						await ExistsQueryCollector.ExcludeProhibitedAsync(hits, existsQuery, cancellationToken);
					}
				}
				break;
			}
			case QueryType.Null:
			{
				NullQuery nullQuery = (NullQuery)query;
				if (ensureRequired)
				{
					if (hits.Any())
					{
						await NullQueryCollector.EnsureRequiredAsync(hits, nullQuery, cancellationToken);
					}
				}
				else if (!nullQuery.Clause.Prohibited)
				{
					await NullQueryCollector.CollectOptionalAsync(hits, typedLists, nullQuery, cancellationToken);
				}
				else
				{
					if (nullQuery.Clause.Clauses.IndexOf(nullQuery.Clause) == 0)
					{
						foreach (ICitaviPropertyDescriptor propertyDescriptor3 in nullQuery.NullTerm.VirtualSearchField.NullExistsProperties)
						{
							List<ICitaviEntity> items3;
							if (typedLists.TryGetValue(propertyDescriptor3.ComponentType, out items3))
							{
								foreach (ICitaviEntity item3 in items3)
								{
									hits[item3.Id] = item3;
								}
							}
						}
						// Unlike the other branches, here cancellation is checked once after all
						// descriptors instead of once per descriptor.
						cancellationToken.ThrowIfCancellationRequested();
					}
					if (hits.Any())
					{
						await NullQueryCollector.ExcludeProhibitedAsync(hits, nullQuery, cancellationToken);
					}
				}
				break;
			}
			case QueryType.Number:
			{
				NumberQuery numberQuery = (NumberQuery)query;
				// A new category-hierarchy info object is made for each leaf, so nothing cached in
				// it carries over to the next clause.
				NumberQueryCollector.CategoryHierarchyNumberSearchInfo categoryHierarchyNumberSearchInfo = new NumberQueryCollector.CategoryHierarchyNumberSearchInfo();
				if (ensureRequired)
				{
					if (hits.Any())
					{
						await NumberQueryCollector.EnsureRequiredAsync(hits, numberQuery, categoryHierarchyNumberSearchInfo, progress, cancellationToken);
					}
				}
				else if (!numberQuery.Clause.Prohibited)
				{
					await NumberQueryCollector.CollectOptionalAsync(hits, typedLists, numberQuery, categoryHierarchyNumberSearchInfo, progress, cancellationToken);
				}
				else
				{
					if (numberQuery.Clause.Clauses.IndexOf(numberQuery.Clause) == 0)
					{
						foreach (ICitaviPropertyDescriptor propertyDescriptor4 in numberQuery.NumberTerm.VirtualSearchField.TextNumberDateProperties)
						{
							List<ICitaviEntity> items4;
							if (typedLists.TryGetValue(propertyDescriptor4.ComponentType, out items4))
							{
								foreach (ICitaviEntity item4 in items4)
								{
									hits[item4.Id] = item4;
								}
							}
							cancellationToken.ThrowIfCancellationRequested();
						}
					}
					if (hits.Any())
					{
						await NumberQueryCollector.ExcludeProhibitedAsync(hits, numberQuery, categoryHierarchyNumberSearchInfo, progress, cancellationToken);
					}
				}
				break;
			}
			case QueryType.Text:
			{
				TextQuery textQuery = (TextQuery)query;
				TextQueryCollector.CategoryHierarchyTextSearchInfo categoryHierarchyTextSearchInfo = new TextQueryCollector.CategoryHierarchyTextSearchInfo();
				if (ensureRequired)
				{
					if (hits.Any())
					{
						await TextQueryCollector.EnsureRequiredAsync(hits, textQuery, categoryHierarchyTextSearchInfo, progress, cancellationToken);
					}
				}
				else if (!textQuery.Clause.Prohibited)
				{
					await TextQueryCollector.CollectOptionalAsync(hits, typedLists, textQuery, categoryHierarchyTextSearchInfo, progress, cancellationToken);
				}
				else
				{
					if (textQuery.Clause.Clauses.IndexOf(textQuery.Clause) == 0)
					{
						foreach (ICitaviPropertyDescriptor propertyDescriptor5 in textQuery.TextTerm.VirtualSearchField.TextNumberDateProperties)
						{
							List<ICitaviEntity> items5;
							if (typedLists.TryGetValue(propertyDescriptor5.ComponentType, out items5))
							{
								foreach (ICitaviEntity item5 in items5)
								{
									hits[item5.Id] = item5;
								}
							}
							cancellationToken.ThrowIfCancellationRequested();
						}
					}
					if (hits.Any())
					{
						await TextQueryCollector.ExcludeProhibitedAsync(hits, textQuery, categoryHierarchyTextSearchInfo, progress, cancellationToken);
					}
				}
				break;
			}
			}
		}

		/// <summary>
		/// Builds the result of one boolean node from its own hit dictionary, then merges in each
		/// nested boolean clause. A prohibited clause removes that clause's items, a required
		/// clause keeps only the items both share, and any other clause adds the ones not already
		/// present. The Contains calls scan the lists linearly.
		/// </summary>
		private static async Task<List<ICitaviEntity>> CollectResultsAsync(IEnumerable<ICitaviEntity> items, BooleanQuery booleanQuery, List<BooleanQueryHits> booleanQueryHitList, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			List<ICitaviEntity> results;
			// Finds the entry that CollectHitsAsync created for this exact node, whose dictionary
			// holds the hits of its leaf clauses.
			BooleanQueryHits booleanQueryHits = booleanQueryHitList.Find((BooleanQueryHits findBooleanQueryHits) => findBooleanQueryHits.BooleanQuery == booleanQuery);
			// When the first clause is a prohibited subquery, the start is every item, so that
			// removing the subquery's results leaves the complement. Starting from an empty
			// dictionary would leave nothing to remove from.
			if (booleanQuery.Clauses[0].Query.QueryType == QueryType.Boolean && booleanQuery.Clauses[0].Query.Clause.Prohibited)
			{
				results = new List<ICitaviEntity>(items);
			}
			else
			{
				results = new List<ICitaviEntity>(booleanQueryHits.Hits.Values);
			}
			foreach (BooleanClause clause in booleanQuery.Clauses)
			{
				List<ICitaviEntity> subQueryResults;
				if (clause.Query.QueryType == QueryType.Boolean)
				{
					BooleanQuery subQuery = (BooleanQuery)clause.Query;
					subQueryResults = await QueryEngine.CollectResultsAsync(items, subQuery, booleanQueryHitList, progress, cancellationToken);
					if (subQuery.Clause.Prohibited)
					{
                        results.RemoveAll(item => subQueryResults.Contains(item));
					}
					else if (subQuery.Clause.Required)
					{
                        results.RemoveAll(item => !subQueryResults.Contains(item));
					}
					else
					{
						results.AddRange(subQueryResults.FindAll(item => !results.Contains(item)));
					}
				}
				// For a clause marked as a restriction, each current result is checked again
				// against the whole node with the current static options, and any item with no
				// property hit is dropped.
				if (clause.Query.TreatAsRestrictionOfPreviousQuery)
				{
					// Removal is done after the loop, because changing results while enumerating
					// it would throw.
					List<ICitaviEntity> removeList = new List<ICitaviEntity>();
					foreach (ICitaviEntity item in results)
					{
						PropertyHitCollection propertyHitCollection = await QueryEngine.GetPropertyHitsAsync(item, booleanQuery, progress, cancellationToken);
						if (propertyHitCollection.Count == 0)
						{
							removeList.Add(item);
						}
					}
                    results.RemoveAll(item => removeList.Contains(item));
				}
			}
			return results;
		}

		/// <summary>
		/// Keys are exact runtime types, so a lookup by a base type finds nothing. The Select is an
		/// identity projection. Empty input gives an empty dictionary.
		/// </summary>
		internal static Dictionary<Type, List<ICitaviEntity>> GetTypedLists(IEnumerable<ICitaviEntity> items)
		{
            return items.GroupBy(item => item.GetType())
                   .Select(grp => grp)
                   .ToDictionary(grp => grp.Key,
                                 grp => grp.ToList());
        }

		/// <summary>
		/// The BibTeX key and the citation key are ignored when the engine has the matching feature
		/// turned off. MatchEquivalentCharacters copies the current static value instead of a fixed
		/// default. The QueryPersons-style flags are not set here and keep whatever QuerySettings
		/// gives them.
		/// </summary>
		public static QuerySettings GetDefaultSettings(CitaviEngine engine)
		{
			return new QuerySettings
			{
				IgnoreBibTeXKey = !engine.Settings.BibTeXCitationKey.IsTeXEnabled,
				IgnoreCitationKey = !engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled,
				MatchCase = false,
				MatchEquivalentCharacters = QueryEngine.MatchEquivalentCharacters,
				MatchWholeWord = false
			};
		}

		/// <summary>
		/// Passes null settings, so the current static options are used and nothing is swapped.
		/// </summary>
		public static Task<PropertyHitCollection> GetPropertyHitsAsync(ICitaviEntity item, Query query, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			return QueryEngine.GetPropertyHitsAsync(item, query, null, progress, cancellationToken);
		}

		/// <summary>
		/// Uses the same snapshot, apply and restore steps as CollectAsync. Hits from all clauses
		/// are merged into one string-keyed dictionary, so a key reported by several clauses keeps
		/// one PropertyHit. The collection then receives the dictionary's values in enumeration
		/// order.
		/// </summary>
		public static async Task<PropertyHitCollection> GetPropertyHitsAsync(ICitaviEntity item, Query query, QuerySettings settings, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			QuerySettings currentSettings = null;
			PropertyHitCollection result;
			try
			{
				if (settings != null)
				{
					currentSettings = StoreSettings();
					ApplySettings(settings);
				}
				Dictionary<string, PropertyHit> hits = new Dictionary<string, PropertyHit>();
				await QueryEngine.GetPropertyHitsAsync(hits, item, query, progress, cancellationToken);
				PropertyHitCollection propertyHitCollection = new PropertyHitCollection(item);
				foreach (PropertyHit item2 in hits.Values)
				{
					propertyHitCollection.InnerItems.Add(item2);
				}
				result = propertyHitCollection;
			}
			finally
			{
				if (settings != null)
				{
					ApplySettings(currentSettings);
				}
			}
			return result;
		}

		/// <summary>
		/// Boolean nodes recurse into every clause. Each leaf passes its own clause's Prohibited
		/// flag to its collector, and Number and Text leaves get a fresh hierarchy info object, as
		/// in CollectHitsAsync.
		/// </summary>
		private static async Task GetPropertyHitsAsync(Dictionary<string, PropertyHit> hits, ICitaviEntity item, Query query, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			switch (query.QueryType)
			{
			case QueryType.Boolean:
			{
				BooleanQuery booleanQuery = (BooleanQuery)query;
				foreach (BooleanClause clause in booleanQuery.Clauses)
				{
					await QueryEngine.GetPropertyHitsAsync(hits, item, clause.Query, progress, cancellationToken);
				}
				break;
			}
			case QueryType.DateTime:
			{
				DateTimeQuery dateTimeQuery = (DateTimeQuery)query;
				await DateTimeQueryPropertyHitCollector.CollectAsync(hits, item, dateTimeQuery, dateTimeQuery.Clause.Prohibited, progress, cancellationToken);
				break;
			}
			case QueryType.Exists:
			{
				ExistsQuery existsQuery = (ExistsQuery)query;
				await ExistsQueryPropertyHitCollector.CollectAsync(hits, item, existsQuery, existsQuery.Clause.Prohibited);
				break;
			}
			case QueryType.Null:
			{
				NullQuery nullQuery = (NullQuery)query;
				await NullQueryPropertyHitCollector.CollectAsync(hits, item, nullQuery, nullQuery.Clause.Prohibited);
				break;
			}
			case QueryType.Number:
			{
				NumberQuery numberQuery = (NumberQuery)query;
				NumberQueryCollector.CategoryHierarchyNumberSearchInfo categoryHierarchyNumberSearchInfo = new NumberQueryCollector.CategoryHierarchyNumberSearchInfo();
				await NumberQueryPropertyHitCollector.CollectAsync(hits, item, numberQuery, numberQuery.Clause.Prohibited, categoryHierarchyNumberSearchInfo, progress, cancellationToken);
				break;
			}
			case QueryType.Text:
			{
				TextQuery textQuery = (TextQuery)query;
				TextQueryCollector.CategoryHierarchyTextSearchInfo categoryHierarchyTextSearchInfo = new TextQueryCollector.CategoryHierarchyTextSearchInfo();
				await TextQueryPropertyHitCollector.CollectAsync(hits, item, textQuery, textQuery.Clause.Prohibited, categoryHierarchyTextSearchInfo, progress, cancellationToken);
				break;
			}
			}
		}

		/// <summary>
		/// Captures only the five options that ApplySettings writes. The per-type Query flags are
		/// not static state here, so there is nothing for them to restore.
		/// </summary>
		private static QuerySettings StoreSettings()
		{
			return new QuerySettings
			{
				IgnoreBibTeXKey = QueryEngine.IgnoreBibTeXKey,
				IgnoreCitationKey = QueryEngine.IgnoreCitationKey,
				MatchCase = QueryEngine.MatchCase,
				MatchEquivalentCharacters = QueryEngine.MatchEquivalentCharacters,
				MatchWholeWord = QueryEngine.MatchWholeWord
			};
		}

		/// <summary>
		/// Pairs a boolean node with the hits its leaf clauses collect. The node is null when the
		/// top query is a single leaf. Keying by Guid means an entity added by several clauses is
		/// stored once, and a later add replaces the earlier reference.
		/// </summary>
		private class BooleanQueryHits
		{
			private readonly BooleanQuery _booleanQuery;

			private readonly Dictionary<Guid, ICitaviEntity> _hits;

			public BooleanQuery BooleanQuery
			{
				get
				{
					return _booleanQuery;
				}
			}

			public Dictionary<Guid, ICitaviEntity> Hits
			{
				get
				{
					return _hits;
				}
			}

			public BooleanQueryHits(BooleanQuery booleanQuery)
			{
				_booleanQuery = booleanQuery;
				_hits = new Dictionary<Guid, ICitaviEntity>();
			}
		}
	}
}
