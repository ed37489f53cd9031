/*
 * Extracts reference identifiers (DOI, ISBN, URN, arXiv, PMC, PubMed ID) from text or files using
 * regular expressions, and fetches bibliographic references for such identifiers through
 * online-import transformers. FindReferenceAsync dispatches on the identifier type to
 * FetchIsbnAsync, FetchDoiAsync, FetchUrnAsync or FetchAsync. Each of these builds an
 * OnlineImportDataExchangeProperty query, gets a fetcher from FetcherFactory and runs an Importer
 * bound to the SourceProject given at construction. Fetch failures are sent to telemetry and
 * become a null result instead of an exception; FindReferenceAsync, FetchDoiAsync and FetchAsync
 * let OperationCanceledException through. FindLocations calls the ISBN fetch synchronously to
 * collect library holdings for an existing reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Holds no state other than the project handed to every Importer it creates, so one instance
	/// can serve many lookups for the same project.
	/// </summary>
	public class ReferenceIdentifierSupport
    {
        #region Fields

        /// <summary>
        /// The identifier types a lookup can fetch a reference for (see FindReferenceAsync).
        /// </summary>
        public static readonly ReferenceIdentifierType RelevanteTypeForLookUp = ReferenceIdentifierType.All;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves SourceProject null, which every Importer created by the fetch methods then
        /// receives.
        /// </summary>
        public ReferenceIdentifierSupport() : this(null) { }

        public ReferenceIdentifierSupport(Project sourceProject)
        {
            SourceProject = sourceProject;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Passed as the target project to each Importer. It is only set by the constructor.
        /// </summary>
        private Project SourceProject { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the other ISBN form, used as an alternate search term: a 10-character ISBN
        /// (hyphens not counted) becomes its 13-digit form, and a 13-character one becomes its
        /// 10-digit form. Other lengths pass through unchanged. Hyphens are then stripped if the
        /// transformer does not accept them.
        /// </summary>
        private string ConvertAndParseISBNForRequest(Transformer transformer, string isbn)
        {
            try
            {
                // The length test ignores hyphens, so "3-16-148410-X" counts as 10 characters and
                // is converted to ISBN-13.
                if (isbn.Replace("-", string.Empty).Length == 10)
                    isbn = new Isbn(isbn).Isbn13;
                else if (isbn.Replace("-", string.Empty).Length == 13)
                    isbn = new Isbn(isbn).Isbn10;

                if (!transformer.OnlineImportSettings.QuerySettings.AcceptIsbnHyphen)
                    isbn = isbn.Replace("-", string.Empty);

                return isbn;
            }
            catch (Exception ex)
            {
                // A parse failure is logged, and the value is returned as it stood before the
                // failing conversion, so callers always get a usable string.
                ApplicationInsights.Telemetry.TrackException(ex);
                return isbn;
            }
        }

        /// <summary>
        /// Queries each transformer in turn for the reference's ISBN and records one
        /// LookupLocationsResult per transformer queried in item.LookupLocationResultList. Each
        /// result holds the library locations found, or null when nothing was found. This blocks on
        /// the async ISBN fetch.
        /// </summary>
        public void FindLocations(IList<Transformer> transformers, LookupLocationsItem item, bool stopAfterFirstHit)
        {
            foreach (var transformer in transformers)
            {
                // Null entries in the list are skipped without adding a result.
                if (transformer == null)
                    continue;

                var isbn = item.Reference.Isbn;
                // Without an ISBN nothing can be looked up, so the method leaves at the first
                // non-null transformer without adding a result or setting Checked.
                if (string.IsNullOrEmpty(isbn))
                    return;

                var reference = AsyncHelper.RunSync(() => this.FetchIsbnAsync(item.Reference.Project.Engine, transformer, isbn));
                // Marked as checked once a query has run, whether or not it produced a hit.
                item.Checked = true;

                if (reference == null || !reference.Locations.Any())
                {
                    // A null result list tells the caller that this transformer was queried but
                    // gave nothing.
                    item.LookupLocationResultList.Add(new LookupLocationsResult(null, transformer.Name));
                    continue;
                }

                // Stays true only if every library location returned already exists on the
                // reference by full name. It is also true when no library location came back at
                // all.
                var onlyDuplicates = true;
                var result = new ReferenceLocationCollection(reference);
                foreach (var location in reference.Locations)
                {
                    // Only library holdings are collected. Other location types, such as URLs, are
                    // ignored.
                    if (location.LocationType != LocationType.Library)
                        continue;

                    if (item.Reference.Locations.FindFullName(location.FullName) == null)
                        onlyDuplicates = false;

                    result.Add(location);
                }

                item.LookupLocationResultList.Add(new LookupLocationsResult(result, transformer.Name) { OnlyDuplicates = onlyDuplicates });

                // With stopAfterFirstHit, the loop ends after the first transformer that supplied
                // at least one library location. A transformer that returned only non-library
                // locations does not count as a hit.
                if (result.Count > 0 && stopAfterFirstHit)
                    return;
            }
        }

        /// <summary>
        /// Searches the internet for the provided <paramref name="referenceIdentifier"/>.
        /// </summary>
        /// <param name="project">The project to use for the search.</param>
        /// <param name="referenceIdentifier">The identifier for which to search.</param>
        /// <param name="cancellationToken"></param>
        /// <returns>A <see cref="Reference"/> which contains the search result(s); otherwise <see langword="null"/>.</returns>
        public Task<Reference> FindReferenceAsync(Project project, ReferenceIdentifier referenceIdentifier, CancellationToken cancellationToken)
        {
            // Takes the project's own transformer manager and delegates to the next overload.
            return FindReferenceAsync(project.Engine.TransformerManager, project, referenceIdentifier, cancellationToken);
        }

        /// <summary>
        /// Searches the internet for the provided <paramref name="referenceIdentifier"/>.
        /// </summary>
        /// <param name="transformerManager">The transformer manager to use for the search.</param>
        /// <param name="project">The project to use for the search.</param>
        /// <param name="referenceIdentifier">The identifier for which to search.</param>
        /// <param name="cancellationToken"></param>
        /// <returns>A <see cref="Reference"/> which contains the search result(s); otherwise <see langword="null"/>.</returns>
        public Task<Reference> FindReferenceAsync(ITransformerRepository transformerManager, Project project, ReferenceIdentifier referenceIdentifier, CancellationToken cancellationToken)
        {
            var engine = project.Engine;
            // Uses the ISBN favorites from the engine's data-exchange settings as the transformers
            // to try first for ISBN lookups.
            return FindReferenceAsync(transformerManager, engine.Settings.DataExchange.OnlineTransformerIsbnFavorites, project, referenceIdentifier, cancellationToken);
        }
        /// <summary>
		/// Searches the internet for the provided <paramref name="referenceIdentifier"/>.
		/// </summary>
        /// <param name="transformerManager">The transformer manager to use for the search.</param>
        /// <param name="isbnTransformers">The transformers used for ISBN search.</param>
        /// <param name="project">The project to use for the search.</param>
        /// <param name="referenceIdentifier">The identifier for which to search.</param>
        /// <param name="cancellationToken"></param>
        /// <returns>A <see cref="Reference"/> which contains the search result(s); otherwise <see langword="null"/>.</returns>
		public async Task<Reference> FindReferenceAsync(ITransformerRepository transformerManager, IEnumerable<DataExchangeFavorite> isbnTransformers, Project project, ReferenceIdentifier referenceIdentifier, CancellationToken cancellationToken)
        {
            // Picks a strategy by referenceIdentifier.Type using exact equality, so a combined
            // flag value such as All matches no branch and returns null. A null or empty
            // identifier also yields null without touching the project.
            try
            {
                if (referenceIdentifier == null)
                    return null;

                if (string.IsNullOrEmpty(referenceIdentifier.Value))
                    return null;

                Reference reference = null;

                var engine = project.Engine;

                // For an ISBN, the favorite transformers are tried in order and the first non-null
                // reference wins. Only if none succeeds are the fallback ids from the repository
                // settings tried.
                if (referenceIdentifier.Type == ReferenceIdentifierType.Isbn)
                {
                    foreach (var favorite in isbnTransformers)
                    {
                        var transformer = await transformerManager.GetByIdAsync(favorite.Id, cancellationToken);
                        // A favorite whose transformer is no longer available is skipped.
                        if (transformer == null)
                            continue;

                        reference = await this.FetchIsbnAsync(engine, transformer, referenceIdentifier.Value, token: cancellationToken);
                        if (reference != null)
                        {
                            // The found reference gets the ISBN exactly as the caller gave it, not
                            // the form the transformer returned.
                            reference.Isbn = referenceIdentifier.Value;
                            break;
                        }
                    }

                    if (reference == null)
                    {
                        foreach (var id in transformerManager.Settings.IsbnFallback)
                        {
                            // Fallback ids already tried as favorites are skipped, so no
                            // transformer is queried twice.
                            if (isbnTransformers.Any(i => i.Id == id))
                                continue;

                            var transformer = await transformerManager.GetByIdAsync(id, cancellationToken);
                            if (transformer == null)
                                continue;

                            reference = await this.FetchIsbnAsync(engine, transformer, referenceIdentifier.Value);
                            if (reference != null)
                            {
                                reference.Isbn = referenceIdentifier.Value;
                                reference.Locations.RemoveAll(i => i.LocationType == LocationType.Library); // we need the library switchboard for this, so we have to remove it - otherwise we won't see an error message
                                break;
                            }
                        }
                    }
                }
                else if (referenceIdentifier.Type == ReferenceIdentifierType.Doi)
                {
                    // The DOI value is passed unchanged; FetchDoiAsync strips any doi.org URL
                    // prefix itself.
                    reference = await FetchDoiAsync(transformerManager, referenceIdentifier.Value, cancellationToken);

                    if (reference == null)
                        return null;

                    // Stores the DOI as given, which may still carry the URL prefix that was
                    // stripped only for the search.
                    reference.Doi = referenceIdentifier.Value;
                }
                else if (referenceIdentifier.Type == ReferenceIdentifierType.Urn)
                {
                    reference = await FetchUrnAsync(transformerManager, referenceIdentifier.Value, cancellationToken);

                    if (reference == null)
                        return null;
                }
                else if (referenceIdentifier.Type == ReferenceIdentifierType.Arxiv)
                {
                    // For arXiv, PubMed ID and PMC ID, one fixed transformer is queried through
                    // its Custom1 search attribute. A missing transformer leaves the result null.
                    var transformer = await transformerManager.GetByIdAsync(Transformer.ArxivTransformerId, cancellationToken);
                    if (transformer != null)
                        reference = await FetchAsync(transformer, referenceIdentifier.Value, SearchAttributeType.Custom1, cancellationToken);
                }
                else if (referenceIdentifier.Type == ReferenceIdentifierType.PubMedId)
                {
                    var transformer = await transformerManager.GetByIdAsync(Transformer.PubMedOnlineImportTransformerId, cancellationToken);
                    if (transformer != null)
                        reference = await FetchAsync(transformer, referenceIdentifier.Value, SearchAttributeType.Custom1, cancellationToken);
                }
                else if (referenceIdentifier.Type == ReferenceIdentifierType.PmcId)
                {
                    var transformer = await transformerManager.GetByIdAsync(Transformer.PubMedCentralOnlineImportTransformerId, cancellationToken);
                    if (transformer != null)
                        reference = await FetchAsync(transformer, referenceIdentifier.Value, SearchAttributeType.Custom1, cancellationToken);
                }

                // Cancellation requested while a fetch swallowed errors is still reported to the
                // caller here.
                cancellationToken.ThrowIfCancellationRequested();

                return reference;
            }
            catch (Exception ex) when (ex.GetType() != typeof(OperationCanceledException))
            {
                // The filter compares the exact type, so only OperationCanceledException itself
                // propagates. Any other exception is logged and the method returns null.
                ApplicationInsights.Telemetry.TrackException(ex);
            }

            return null;
        }

        /// <summary>
        /// Tries three sources in order and stops at the first hit: the PubMed transformer searched
        /// by DOI, then CrossRef, then the DataCite transformer.
        /// </summary>
        public async Task<Reference> FetchDoiAsync(ITransformerRepository transformerManager, string doi, CancellationToken cancellationToken = default)
        {
            Reference reference = null;
            try
            {
                // Only these two exact URL prefixes are stripped. Other forms, such as
                // "doi:10.1000/x", are searched as given.
                if (doi.StartsWith("http://dx.doi.org/"))
                    doi = doi.Replace("http://dx.doi.org/", string.Empty);
                if (doi.StartsWith("https://doi.org/"))
                    doi = doi.Replace("https://doi.org/", string.Empty);

                // PubMed is the preferred way to import from a DOI
                var pubmed = await transformerManager.GetByIdAsync(Transformer.PubMedOnlineImportTransformerId, cancellationToken);
                // FetchAsync only returns a reference when exactly one record matched, so an
                // ambiguous PubMed answer falls through to CrossRef.
                if (pubmed != null)
                    reference = await FetchAsync(pubmed, doi, SearchAttributeType.Doi, cancellationToken);
                if (reference != null)
                    return reference;

                // If the transformer didn't work, try CrossRef and then DataCite.
                var query = new OnlineImportDataExchangeProperty();
				// The search attribute is built here rather than taken from a transformer's
				// settings, because CrossRef is reached through its own fetcher rather than a
				// configured query setting.
				query.SearchTerms.Add(new SearchTerm() { SearchAttribute = new SearchAttribute(SearchAttributeType.Doi, string.Empty), Text = doi });

                var fetcher = new FetcherFactory().Create(CrossRefFetcher.CrossRefTransformer, query);
                var importer = new Importer(fetcher, SourceProject)
                {
                    DataExchangeProperty = query
                };

                int portion = await importer.StartAsync(cancellationToken);
                // Stops before trying DataCite if the caller cancelled during the CrossRef
                // request.
                cancellationToken.ThrowIfCancellationRequested();

                if (portion > 0)
                {
                    // Unlike FetchAsync, any number of hits is accepted, and the first one is
                    // taken.
                    reference = await importer.GetReferenceAsync(0, cancellationToken);
                }
                else
                {
                    var transformer = await transformerManager.GetByIdAsync(Transformer.DataCiteTransformerId, cancellationToken);

                    // DataCite reuses the same query object, so it searches the same DOI term.
                    fetcher = new FetcherFactory().Create(transformer, query);
                    importer = new Importer(fetcher, SourceProject)
                    {
                        DataExchangeProperty = query
                    };

                    if (await importer.StartAsync(cancellationToken) > 0)
                        reference = await importer.GetReferenceAsync(0, cancellationToken);
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OperationCanceledException))
            {
                ApplicationInsights.Telemetry.TrackException(ex);
            }

            // Runs after the catch so a cancellation is still raised even when a fetch error was
            // logged.
            cancellationToken.ThrowIfCancellationRequested();
            return reference;
        }

        /// <summary>
        /// Runs one query against a transformer using the given search attribute and returns a
        /// reference only when exactly one record matches. Zero or several matches give null.
        /// Errors other than cancellation are logged and give null.
        /// </summary>
        public async Task<Reference> FetchAsync(Transformer transformer, string term, SearchAttributeType searchAttributeType, CancellationToken cancellationToken)
        {
            Reference reference = null;
            try
            {
                var query = new OnlineImportDataExchangeProperty();
				// The indexer picks the transformer's own configured attribute for the requested
				// search type, so each transformer maps Custom1, Doi, etc. to its own query field.
				query.SearchTerms.Add(new SearchTerm() { SearchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[searchAttributeType], Text = term });

                var fetcher = new FetcherFactory().Create(transformer, query);
                var importer = new Importer(fetcher, SourceProject)
                {
                    DataExchangeProperty = query
                };

                var count = await importer.StartAsync(cancellationToken);
                
                if (count == 1)
                {
                    reference = await importer.GetReferenceAsync(0, cancellationToken);
                    // HACK: Fixes an issue where Citavi and the regular PubMed web API are not in sync. 
                    // PubMed might return an error but the data might be actually available within Citavi.
                }
                else if(count == 0 && transformer.Id == Transformer.PubMedOnlineImportTransformerId && searchAttributeType == SearchAttributeType.Custom1)
                {
                    // A PubMed ID lookup that found nothing is retried once after a one-second
                    // pause, reusing the same importer and query.
                    await Task.Delay(1000);
                    count = await importer.StartAsync(cancellationToken);
                    if (count == 1)
                        reference = await importer.GetReferenceAsync(0, cancellationToken);
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OperationCanceledException))
            {
                ApplicationInsights.Telemetry.TrackException(ex);
            }

            return reference;
        }

        /// <summary>
        /// Synchronous wrapper that blocks on FetchIsbnAsync with no cancellation.
        /// </summary>
        [Obsolete]
        public Reference FetchIsbn(CitaviEngine engine, Transformer transformer, string isbn, bool cacheImporter = true)
        {
            return AsyncHelper.RunSync(() => this.FetchIsbnAsync(engine, transformer, isbn, cacheImporter, CancellationToken.None));
        }

        /// <summary>
        /// Searches a transformer for an ISBN in up to two passes. The first pass uses the ISBN as
        /// given; if that yields nothing, a second pass uses the converted 10/13 form. When the
        /// transformer supports OR queries, both forms go into one request and only one pass runs.
        /// </summary>
        public async Task<Reference> FetchIsbnAsync(CitaviEngine engine, Transformer transformer, string isbn, bool cacheImporter = true, CancellationToken token = default)
        {
            Reference reference = null;
            try
            {
                // Controls the loop. It is cleared either when the OR-query path puts both forms
                // into the first request, or after a first pass that found nothing.
                bool firstSearch = true;
                // Kept so the second pass converts the caller's ISBN rather than the
                // hyphen-stripped copy.
                var originalIsbn = isbn;

                var query = new OnlineImportDataExchangeProperty();
                var isbnTerm = new SearchTerm();
				query.SearchTerms.Add(isbnTerm);
                // This term object stays in the query for both passes. Only its Text changes, so
                // the second pass replaces rather than adds the ISBN.
                isbnTerm.SearchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[SearchAttributeType.ISBN];

                while (true)
                {
                    IFetcher fetcher;

                    if (firstSearch)
                    {
                        if (!transformer.OnlineImportSettings.QuerySettings.AcceptIsbnHyphen)
                            isbn = isbn.Replace("-", string.Empty);

                        isbnTerm.Text = isbn;

                        // The OR form is used only when the transformer defines an OR operator, is
                        // not a PICA database, and treats ISBN as a real search field rather than
                        // a limiter. Setting firstSearch to false here makes the loop stop after
                        // this single combined request.
                        if (!string.IsNullOrEmpty(transformer.OnlineImportSettings.QuerySettings.SearchAttributes.OrValue) && transformer.OnlineImportSettings.DatabaseType != "PICA" && !isbnTerm.SearchAttribute.IsLimiter)
                        {
                            var orWithIsbn = new SearchTerm() { SearchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[SearchAttributeType.ISBN], Operator = SearchTermOperator.Or };
                            orWithIsbn.Text = ConvertAndParseISBNForRequest(transformer, isbn);
                            query.SearchTerms.Add(orWithIsbn);
                            firstSearch = false;
                        }
                    }
                    else //second time search with the converted ISBN
                    {
                        // Second pass: replaces the search text with the other ISBN form, e.g. a
                        // 13-digit input is searched again as its 10-digit form.
                        isbn = this.ConvertAndParseISBNForRequest(transformer, originalIsbn);
	                    isbnTerm.Text = isbn;
                    }

					fetcher = new FetcherFactory().Create(transformer, query, engine);
                    var importer = new Importer(fetcher, SourceProject)
                    {
						DataExchangeProperty = query
                    };

                    // Results are compared by their ISBN-13 form, so a record listing the 10-digit
                    // form of the same book still counts as a match.
                    var isbn_obj = new Isbn(isbn);
                    int count = await importer.StartAsync(token);

                    if (count > 0)
                    {
                        // Walks the results until one has the searched ISBN. If none matches,
                        // reference keeps the last record fetched. That record counts as a hit, so
                        // the second pass does not run.
                        for (int i = 0; i < count; i++)
                        {
                            reference = await importer.GetReferenceAsync(i, token);
                            if (reference != null && reference.Isbn.Isbn13 == isbn_obj.Isbn13)
                            {
                                break;
                            }
                        }
                    }
                    // The loop ends when a reference was found or the second (or combined) pass is
                    // done, so at most two requests are made.
                    if (reference != null || !firstSearch)
                    {
                        break;
                    }
                    firstSearch = false;
                }
            }
            catch (Exception ex)
            {
                // Every exception, cancellation included, is logged, and the method returns
                // whatever reference had been found up to that point.
                ApplicationInsights.Telemetry.TrackException(ex);
            }

            return reference;
        }

        /// <summary>
        /// Looks up a URN through one transformer chosen from the URN text and returns the first
        /// record found, or null.
        /// </summary>
        public async Task<Reference> FetchUrnAsync(ITransformerRepository transformerManager, string urn, CancellationToken cancellationToken)
        {
            Reference reference = null;
            try
            {
                var query = new OnlineImportDataExchangeProperty();
                var searchTerm = new SearchTerm();
                searchTerm.Text = urn;

                Transformer transformer;

                // HACK: GBV will return a boolean AND query to Primo if Custom14 is used.
                if (urn.Contains(":gbv:"))
                {
                    transformer = await transformerManager.GetByIdAsync(Transformer.GbvTransformerId, cancellationToken);
                    searchTerm.SearchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[SearchAttributeType.Custom1];
                }
                else
                {
                    // All other URNs go to the transformer with this fixed id, searched across any
                    // field.
                    transformer = await transformerManager.GetByIdAsync(new Guid("dcf29a56-80e0-40d0-9c4c-6da6e1dc3dc4"), cancellationToken);
                    searchTerm.SearchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[SearchAttributeType.AnyField];
                }

                query.SearchTerms.Add(searchTerm);

                var fetcher = new FetcherFactory().Create(transformer, query);
                var importer = new Importer(fetcher, SourceProject)
                {
                    DataExchangeProperty = query
                };

                // The first record is taken even when several match.
                if (await importer.StartAsync(cancellationToken) > 0)
                    reference = await importer.GetReferenceAsync(0, cancellationToken);
            }
            catch (Exception ex)
            {
                ApplicationInsights.Telemetry.TrackException(ex);
            }

            return reference;
        }

        /// <summary>
        /// Same flow as FetchUrnAsync, but always through the arXiv transformer's Custom1
        /// attribute, returning the first record found or null.
        /// </summary>
        public async Task<Reference> FetchArxivAsync(ITransformerRepository transformerManager, string arxivId, CancellationToken cancellationToken = default)
        {
            Reference reference = null;
            try
            {
                var query = new OnlineImportDataExchangeProperty();
                var searchTerm = new SearchTerm();
                searchTerm.Text = arxivId;

                var transformer = await transformerManager.GetByIdAsync(Transformer.ArxivTransformerId, cancellationToken);
                searchTerm.SearchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[SearchAttributeType.Custom1];

                query.SearchTerms.Add(searchTerm);

                var fetcher = new FetcherFactory().Create(transformer, query);
                var importer = new Importer(fetcher, SourceProject)
                {
                    DataExchangeProperty = query
                };

                if (await importer.StartAsync(cancellationToken) > 0)
                    reference = await importer.GetReferenceAsync(0, cancellationToken);
            }
            catch (Exception ex)
            {
                ApplicationInsights.Telemetry.TrackException(ex);
            }

            return reference;
        }

        /// <summary>
        /// Reads the first three pages of the file by default.
        /// </summary>
        public List<ReferenceIdentifier> FindIdentifierInFile(string path, ReferenceIdentifierType type, bool acceptPubMedIdNummersWithoutPMID = false)
        {
            return FindIdentifierInFile(path, 3, type, acceptPubMedIdNummersWithoutPMID);
        }

        public List<ReferenceIdentifier> FindIdentifierInFile(string path, int pageCount, ReferenceIdentifierType type, bool acceptPubMedIdNummersWithoutPMID = false)
        {
            // File text is treated as large text, which selects the looser DOI pattern, and
            // invalid ISBNs are dropped rather than flagged.
            return FindIdentifier(new FileImportSupport().ReadFile(path, pageCount), type, acceptPubMedIdNummersWithoutPMID, false, true);
        }

        /// <summary>
        /// Scans the input once for each identifier type whose flag is set in type. The order is
        /// DOI, ISBN, URN, arXiv, PMC, then PubMed. The result is a list of distinct identifiers in
        /// that order; empty or null input gives an empty list. Later types are deduplicated
        /// against everything found earlier, including other types.
        /// </summary>
        public List<ReferenceIdentifier> FindIdentifier(string input, ReferenceIdentifierType type, bool acceptPubMedIdNummersWithoutPMID = false, bool ignoredISBNCheck = false, bool isLargeText = false)
        {
            var identifier = new List<ReferenceIdentifier>();
			
            if (string.IsNullOrEmpty(input))
                return identifier;

            // Searching for a DOI
            if ((type & ReferenceIdentifierType.Doi) == ReferenceIdentifierType.Doi)
            {
                // Only tests whether the text is labelled with a "doi" prefix. That choice selects
                // the stricter labelled pattern; otherwise the bare-number pattern is used.
                Regex doiRegex = new Regex(@"(doi:?\s*)|(^http(s)?\\://(dx\\.)?doi\\.org/)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                // Large text uses a pattern that takes a "10." prefix, digits and a slash, then
                // lazily runs to the next whitespace, comma or end of text.
                foreach (Match match in (isLargeText ? DoiImportLargeTextRegex : doiRegex.IsMatch(input) ? DoiImportRegex : DoiNumberImportRegex).Matches(input))
                {
                    var doi = match.Groups["DOI"].Value;

                    // Trims one trailing ")" when the DOI has more closing than opening
                    // parentheses. "10.1000/abc)" becomes "10.1000/abc", while the balanced
                    // "10.1000/a(b)" is kept.
                    if (doi.EndsWith(")") && doi.Replace("(", "").Length > doi.Replace(")", "").Length)
                    {
                        doi = doi.Remove(doi.Length - 1);
                    }

                    var item = new ReferenceIdentifier();
					item.Type = ReferenceIdentifierType.Doi;
					item.Value = doi;
					
                    if (!identifier.Exists(linkItem => linkItem.Equals(item)))
                    {
                        identifier.Add(item);
                    }

                    // A trailing period might be sentence punctuation or part of the DOI, so both
                    // forms are added: "10.1000/x." also yields "10.1000/x".
                    if (item.Value.EndsWith("."))
                    {
                        var secondDoi = item.Value.Remove(item.Value.Length - 1);
						item = new ReferenceIdentifier();
						item.Type = ReferenceIdentifierType.Doi;
						item.Value = secondDoi;
						
						if (!identifier.Exists(linkItem => linkItem.Equals(item)))
                        {
                            identifier.Add(item);
                        }
                    }
                }
            }

            // Searching for an ISBN
            if ((type & ReferenceIdentifierType.Isbn) == ReferenceIdentifierType.Isbn)
            {
                // Overwrites input, so the URN, arXiv, PMC and PubMed scans below also see the
                // normalised dashes.
                input = Regex.Replace(input, "‐|–|—|―|‒", "-"); // convert all dashes to the dash - some dashes such as the emdash can not be represented by the \h metachar (might be a bug in .NET regex implementation)

                // Line breaks become "$" so the whitespace alternatives in IsbnRegex cannot join
                // digits across lines into one ISBN.
                foreach (Match match in IsbnRegex.Matches(input.Replace("\r", "$").Replace("\n", "$")))
                {
                    var item = new ReferenceIdentifier();
                    bool error = false;

                    // An ISBN whose checksum fails is dropped, unless ignoredISBNCheck is set;
                    // then it is kept and flagged in ISBNCheckFailed.
                    if (new Isbn(match.Groups["ISBN"].Value).IsValid == false)
                    {
                        if (ignoredISBNCheck)
                            error = true;
                        else
                            continue;
                    }   

                    item.ISBNCheckFailed = error;
					item.Type = ReferenceIdentifierType.Isbn;
					item.Value = match.Groups["ISBN"].Value;

                    // Skipped if any earlier identifier of any type contains this value, e.g.
                    // digits that are part of an already found DOI.
                    if (!identifier.Exists(r => r.Equals(item) || r.Value.IndexOf(item.Value) != -1))
                    {
                        identifier.Add(item);
                    }
                }
            }

            // Searching for an URN
            if ((type & ReferenceIdentifierType.Urn) == ReferenceIdentifierType.Urn)
            {
                foreach (Match match in URNRegex.Matches(input))
                {
					var item = new ReferenceIdentifier();
					item.Type = ReferenceIdentifierType.Urn;
					item.Value = match.Groups["URN"].Value;
					
                    // Check if value is stored in any group value, so we have to check those values too.
                    if (!identifier.Exists(linkItem => linkItem.Equals(item) || linkItem.Value.IndexOf(item.Value) >= 0))
                    {
                        identifier.Add(item);
                    }
                }
            }

            // Search for an arXiv ID
            if ((type & ReferenceIdentifierType.Arxiv) == ReferenceIdentifierType.Arxiv)
            {
                // Dashes are normalised again for arXiv ids such as old-style archive names.
                input = Regex.Replace(input, "‐|–|—|―|‒", "-"); // convert all dashes to the dash - some dashes such as the emdash can not be represented by the \h metachar (might be a bug in .NET regex implementation)

                // Matches new-style ids (two-digit year, month 01–12, dot, four or five digits,
                // optional version) with an optional "arxiv" label. Old-style "archive/number" ids
                // are matched only with the label.
                foreach (Match match in ArxivRegex.Matches(input))
                {
                    var id = match.Groups["ID"].Value;

                    // The ID group can be empty when the old-style alternative matched only its
                    // label, so such matches are skipped.
                    if (!string.IsNullOrEmpty(id))
                    {
						var item = new ReferenceIdentifier();
						item.Type = ReferenceIdentifierType.Arxiv;
						item.Value = id;

                        if (!identifier.Exists(linkItem => linkItem.Equals(item) || linkItem.Value.IndexOf(item.Value) >= 0))
                        {
                            identifier.Add(item);
                        }
                    }
                }
            }

            // Searching for an PMC ID
            if ((type & ReferenceIdentifierType.PmcId) == ReferenceIdentifierType.PmcId)
            {
                // The value keeps its "pmc" prefix, e.g. "PMC12345", and line breaks become "$" as
                // in the ISBN scan.
                foreach (Match match in PmcIdRegex.Matches(input.Replace("\r", "$").Replace("\n", "$")))
                {
                    var pmcid = match.Groups["PMC"].Value;

					var item = new ReferenceIdentifier();
					item.Type = ReferenceIdentifierType.PmcId;
					item.Value = pmcid;

                    if (!identifier.Exists(linkItem => linkItem.Equals(item) || linkItem.Value.IndexOf(item.Value) >= 0))
                    {
                        identifier.Add(item);
                    }
                }
            }

            // Searching for an PubMed ID
            if ((type & ReferenceIdentifierType.PubMedId) == ReferenceIdentifierType.PubMedId)
            {
                // Treat "pmid;" like "pmid:"
                input = input.Replace("pmid;", "pmid:");

                var matches = PubMedIdsRegex.Matches(input);
                // Without a labelled PMID and with no letters at all, each line made of non-digits
                // followed by a trailing number yields that number. So "12345\n67890" gives two
                // ids.
                if (matches.Count == 0 && !Regex.IsMatch(input, "[a-z]", RegexOptions.Singleline | RegexOptions.IgnoreCase))
                {
					matches = Regex.Matches(input, @"^\D*(?<PMID>\d+)(\r|\n|$)", RegexOptions.Multiline);
				}

                foreach (Match match in matches)
                {
                    var item = new ReferenceIdentifier();
					item.Type = ReferenceIdentifierType.PubMedId;
					item.Value = match.Groups["PMID"].Value;

                    // Adds the id unless an equal identifier without a failed ISBN check exists.
                    // An equal entry flagged as a failed ISBN does not block it.
                    if (!identifier.Exists(r => !r.ISBNCheckFailed && r.Equals(item)))
                    {
                        identifier.Add(item);
                    }
                }

                if (acceptPubMedIdNummersWithoutPMID)
                {
                    // Runs only when no identifier of any type was found, and then takes every
                    // line that consists only of digits.
                    if (!identifier.Any())
                    {
                        var lines = input.Split(new char[2] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                        foreach (var line in lines)
                        {
                            if (Regex.IsMatch(line, "^\\d+$"))
                            {
								var item = new ReferenceIdentifier();
								item.Type = ReferenceIdentifierType.PubMedId;
								item.Value = line;
								if (!identifier.Exists(r => !r.ISBNCheckFailed && r.Equals(item)))
                                {
                                    identifier.Add(item);
                                }
                            }
                        }
                    }
                }
            }

            return identifier;
        }
        #endregion

        #region ReferenceIdentifier-Regex

        /// <summary>
        /// Source: https://doi.org/
        /// </summary>
        public static Regex DoiImportLargeTextRegex = new(@"(doi:?\s*)?(?<DOI>10\.\d+\/.+?)(\s|,|$)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

		/// <summary>
		/// Accepts a "10.prefix/suffix" DOI, or a short form: "10/" or a word boundary followed by
		/// four to six word characters. The optional "doi" label is left out of the DOI group.
		/// </summary>
		public static Regex DoiImportRegex = new Regex(@"(doi:?\s*)?(?<DOI>(10\.\d+\/.+?)|(10\/|\b)\w{4,6})(\s|,|$)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
		/// <summary>
		/// Unlabelled form: "10." with at least four digits, optional dotted sub-prefixes, a slash,
		/// then non-space characters other than quotes, "&amp;", "&lt;" and "&gt;". The match ends
		/// at a word boundary.
		/// </summary>
		public static Regex DoiNumberImportRegex = new Regex(@"(?<DOI>(\b(10[.][0-9]{4,}(?:[.][0-9]+)*/(?:(?![""&\'<>])\S)+)\b))", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

		/// <summary>
        /// Source: http://commons.oreilly.com/wiki/index.php/Regular_Expressions_Cookbook/Validating_ISBNs
		/// 
		/// Checks for ISBN-10 and ISBN-13 without and with a leading hyphen.
		/// 
		/// </summary>
		public static Regex IsbnRegex = new Regex(@"(?<ISBN>(978\-|979\-)(\d|\-){11,13})|(?<ISBN>(978\s|979\s)(\d|\s){11,13})|(?<ISBN>(978|979)(\-){0,1}(\d|\s){10})|(?<ISBN>(\d|x|X){10})|(?<ISBN>(\d|\-|x|X){13})|(?<ISBN>(\(\d|\s|x|X){13})", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

        /// <summary>
        /// Needs a "pmid", "pubmedid" or "pubmed id" label, a dash, colon, equals sign or space,
        /// and then the digits.
        /// </summary>
        private static Regex PubMedIdsRegex = new Regex(@"(pmid|pubmedid|pubmed id)\s*(-|:|=|\s)\s*(?<PMID>\d+)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
		/// <summary>
		/// Matches any run of digits as a PubMed ID, without requiring a label.
		/// </summary>
		public static Regex PubMedIdRegex = new Regex(@"(?<PMID>\d+)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
		/// <summary>
		/// Takes the digits that follow the PubMed path of an NCBI web address.
		/// </summary>
		public static Regex PubMedUrlIdRegex = new Regex(@"www.ncbi.nlm.nih.gov/pubmed/(?<PMID>\d+)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        /// <summary>
        /// Source: http://arxiv.org/help/arxiv_identifier
        /// </summary>
        public static Regex ArxivRegex = new Regex(@"(arxiv\s*\:?\s*)?(?<ID>\d\d(01|02|03|04|05|06|07|08|09|10|11|12)\.\d{4,5}(v\d{1,3})?)" +
                                                   @"|(arxiv\s*\:?\s*)(?<ID>(?<archive>\w+){0,1}(?<subject>\.\w+){0,1}/\d+(v\d{1,3})?)", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Singleline | RegexOptions.CultureInvariant);

		/// <summary>
		/// http://www.doi.org/doi_handbook/2_Numbering.html#2.2
		/// </summary>
		public static Regex PIIRegex = new Regex(@"PII:(?<PII>.+?)(\s|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline);

        /// <summary>
        /// Case-insensitive "pmc" followed by digits. The captured value includes the prefix.
        /// </summary>
        public static Regex PmcIdRegex = new Regex(@"(?<PMC>pmc\d+)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        /// <summary>
        /// URN Regex - see http://announce.getty.edu/pipermail/svn-all/2014-February/000336.html
        /// </summary>
        public static Regex URNRegex = new Regex(@"(?!10\.\d+\/.+?)(?<URN>urn:(?<NID>.+?):.+?)(\s|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline);

		#endregion
	}
}
