/*
 * Looks up full texts for a batch of references and records what it finds on each reference. For
 * each reference it tries a fixed order of sources: registered repositories, a PubMed Central id,
 * built-in repositories, arXiv, the configured OpenURL resolver through a transformer-backed
 * fetcher, JSTOR, and finally the back-office Resolve service or a DOI link. From the chosen
 * candidate it can download a PDF into the working attachment folder and add it as an attachment,
 * or add the URL as an electronic address, reporting progress throughout. Initialize fills the
 * static lookup info and built-in repositories, and the lists, cookies and proxy address are
 * static and shared by every instance. The public FindFullTextAsync runs up to five per-reference
 * lookups at once and uses a locked name set so that parallel downloads get distinct file names.
 */
using AngleSharp;
using AngleSharp.Html.Dom;
using GdPicture14;
using Newtonsoft.Json.Linq;
using ZenlaNia;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Logging;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// An instance holds only the resolver address. Every other setting lives in static members, so
    /// constructing a second manager also replaces EZProxyUrl for the first one.
    /// </summary>
    public class OpenUrlManager
    {
        #region Fields

        /// <summary>
        /// Filled by Initialize. These are consulted after the registered repositories, and only
        /// when the reference has no PmcId and no registered repository sets
        /// IgnoreOpenAccessResults.
        /// </summary>
        private static List<IFullTextRepository> _buildInFullTextRepos = new List<IFullTextRepository>();
        /// <summary>
        /// Registered repositories, tried first for every reference in the order they were added.
        /// AddFullTextRepository keeps their names unique.
        /// </summary>
        private static List<IFullTextRepository> _fullTextRepos = new List<IFullTextRepository>();
        /// <summary>
        /// Cached lookup info. Initialize fills it, or the LookupFullTextInfo getter fills it on
        /// first access.
        /// </summary>
        private static LookupFullTextInfo _lookupFullTextInfo;
        private OpenUrlFullTextHelper _openUrlFullTextSupport;
        /// <summary>
        /// Holds the working paths handed out during one batch, compared case-insensitively. Two
        /// concurrent lookups with the same short title therefore get different names even before
        /// either file exists on disk. The set is cleared when the batch ends.
        /// </summary>
        private readonly HashSet<string> _reservedPdfFileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Initialize sets this flag before it calls the service. After a failed call, a later
        /// Initialize therefore returns at once.
        /// </summary>
        private static bool _isInitialize;
        #endregion

        #region Properties


        /// <summary>
        /// Whether this is null decides several branches. An EZProxy-looking resolver URL is
        /// dropped when no cookies are set. A DOI link is used instead of the Resolve service when
        /// cookies are set. A DOI link is the last fallback when cookies are absent.
        /// </summary>
        public static List<Cookie> AuthenticationCookies { get; set; }

        public static bool RigthsFindLoggedIn { get; set; }

        /// <summary>
        /// Exposes the registered list itself rather than a snapshot, so later Add or Clear calls
        /// are visible through it.
        /// </summary>
        public static IEnumerable<IFullTextRepository> FullTextRepositories => _fullTextRepos;

        /// <summary>
        /// Set by the constructor. When it is non-empty, each per-reference helper gets IsEZProxy
        /// set.
        /// </summary>
        internal static string EZProxyUrl { get; set; }

        /// <summary>
        /// Loads the info from the DataExchange service on first access. If the call throws, it
        /// logs the exception and caches LookupFullTextInfo.Default, so the service is not asked
        /// again. A null answer stays null, so the next access asks again. Unlike Initialize, this
        /// getter does not replace null Providers or Blacklist lists.
        /// </summary>
        public static LookupFullTextInfo LookupFullTextInfo
        {
            get
            {
                if (_lookupFullTextInfo == null)
                {
                    try
                    {
                        var serviceManager = new ServiceManager(ControllerType.DataExchange);
                        _lookupFullTextInfo = serviceManager.Get<LookupFullTextInfo>("GetLookupFullTextInfo");
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                        _lookupFullTextInfo = LookupFullTextInfo.Default;
                    }
                }
                return _lookupFullTextInfo;
            }
        }

        /// <summary>
        /// Creates the helper on first access and returns the same instance afterwards. The
        /// per-reference lookup builds its own helper instead of using this one.
        /// </summary>
        private OpenUrlFullTextHelper FullTextSupport
        {
            get
            {
                if (_openUrlFullTextSupport == null)
                {
                    _openUrlFullTextSupport = new OpenUrlFullTextHelper();
                }
                return _openUrlFullTextSupport;
            }
        }
        /// <summary>
        /// Base address of the local OpenURL resolver. The reference query is appended after a
        /// question mark. An empty value keeps the transformer from being loaded, which skips the
        /// resolver step.
        /// </summary>
        private string OpenUrlResolverUrl { get; set; }

        #endregion

        #region Constructors


        /// <summary>
        /// Stores the resolver address on the instance. The proxy address is written to the static
        /// property shared by all instances.
        /// </summary>
        public OpenUrlManager(string openUrlResolverUrl, string ezProxyUrl)
        {
            OpenUrlResolverUrl = openUrlResolverUrl;
            EZProxyUrl = ezProxyUrl;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A repository whose Name is already registered is ignored, so the first one registered
        /// under a name stays.
        /// </summary>
        public static void AddFullTextRepository(IFullTextRepository repository)
        {
            if (_fullTextRepos.Any(repo => repo.Name == repository.Name))
                return;

            _fullTextRepos.Add(repository);
        }

        /// <summary>
        /// Removes only the registered repositories. The built-in ones added by Initialize remain.
        /// </summary>
        public static void ClearFullTextRepositories()
        {
            _fullTextRepos.Clear();
        }


        /// <summary>
        /// Runs the lookup for every reference and returns at once for an empty sequence. The
        /// resolver transformer is fetched once here and shared by all per-reference tasks. Each
        /// registered repository gets BeforeLookupStarts before any task starts, and a failure
        /// there is only logged. The process-wide connection settings are raised for the batch and
        /// restored in the finally block, together with clearing the file-name reservations.
        /// </summary>
        public async Task FindFullTextAsync(IEnumerable<Reference> references, string sourceAttachmentFolderPath, string workingAttachmentFolderPath, string sourceProjectIdentifier, ITransformerRepository transformerManager, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress)
        {
            if (!references.Any())
                return;
            Transformer transformer = null;
            // Without a resolver address or a transformer repository, transformer stays null and
            // the per-reference lookup skips the OpenURL resolver step.
            if (!string.IsNullOrEmpty(OpenUrlResolverUrl) && transformerManager != null)
            {
                transformer = await transformerManager.GetByIdAsync(Transformer.OpenUrlResolverTransformerId, token);
            }

            if (!string.IsNullOrEmpty(workingAttachmentFolderPath))
            {
                var workingAttachmentDirectory = new DirectoryInfo(workingAttachmentFolderPath);
            }

            // ServicePointManager settings apply to the whole process, so the old values are saved
            // here and restored in finally. Turning off Expect100Continue avoids waiting for a
            // 100-Continue reply. The limit of 100 allows many parallel connections per host while
            // up to five lookups download at the same time.
            var old = ServicePointManager.Expect100Continue;
            var oldLimit = ServicePointManager.DefaultConnectionLimit;
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 100;

            try
            {
                foreach (var repo in _fullTextRepos)
                {
                    try
                    {
                        repo.BeforeLookupStarts();
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                    }
                }

                var tasks = new List<Task>();
                foreach (var reference in references)
                {
                    // The private overload catches every exception itself, so none of these tasks
                    // faults and awaiting them cannot throw from a single failed reference.
                    var task = Task.Run(() => FindFullTextAsync(reference, sourceAttachmentFolderPath, workingAttachmentFolderPath, sourceProjectIdentifier, transformerManager, token, progress, transformer));
                    tasks.Add(task);
                    // Throttling: once five tasks are in flight, the loop waits for any one to
                    // finish and then drops all completed ones. For example, if two finish
                    // together the count falls to three, and two more start before the next wait.
                    // At most five lookups therefore run at once.
                    if (tasks.Count == 5)
                    {
                        await Task.WhenAny(tasks);
                        tasks.RemoveAll(t => t.IsCompleted);
                    }
                }

                // After cancellation the remaining tasks are not awaited. They check the token
                // themselves, and the method goes straight to the finally block.
                if (!token.IsCancellationRequested)
                {
                    await Task.WhenAll(tasks);
                    tasks.Clear();
                }
            }
            finally
            {
                // Restore previous setting
                lock (_reservedPdfFileNames)
                {
                    _reservedPdfFileNames.Clear();
                }
                ServicePointManager.DefaultConnectionLimit = oldLimit;
                ServicePointManager.Expect100Continue = old;
            }
        }

        /// <summary>
        /// Lookup for one reference. It picks either a single result from a repository or a list of
        /// candidates in results, and the BREAK label chooses the first candidate when no single
        /// result was set. It then optionally downloads a PDF and finally adds an attachment or URL
        /// location, reporting one final state per path. The inner catches report Cancelled or
        /// NotFound. The outer catch only logs, so the task never faults.
        /// </summary>
        private async Task FindFullTextAsync(Reference reference, string sourceAttachmentFolderPath, string workingAttachmentFolderPath, string sourceProjectIdentifier, ITransformerRepository transformerManager, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress, Transformer transformer)
        {
            try
            {
                if (token.IsCancellationRequested)
                    return;

                // Used both for finding a unique file name and for the equal-size check against
                // existing attachments.
                var attachmentsFolder = new DirectoryInfo(sourceAttachmentFolderPath);

                // An empty working folder means link lookup only: nothing is downloaded, and the
                // result is stored as a URL location.
                var downloadFullText = !string.IsNullOrEmpty(workingAttachmentFolderPath);

                #region Päckchen packen

                try
                {
                    IEnumerable<OpenUrlResolveResultInfo> results = null;
                    OpenUrlResolveResultInfo result = null;

                    // A fresh helper per reference carries the project identifier in its Bag, the
                    // transformer repository and the proxy flag. Concurrent lookups therefore do
                    // not share helper state.
                    OpenUrlFullTextHelper helper = new OpenUrlFullTextHelper();
                    helper.Bag["SourceProjectIdentifier"] = sourceProjectIdentifier;
                    helper.TransformerManager = transformerManager;
                    helper.IsEZProxy = !String.IsNullOrEmpty(EZProxyUrl);

                    token.ThrowIfCancellationRequested();

                    Environment.SendEvent(d =>
                    {
                        progress.ReportSafe(Strings.LookupFullText_Start, 10, LookupFullTextState.Progress, reference);
                    });

                    #region Lade Dokument von build-in RepositoryLinkResolver

                    // The first non-null result from any registered repository jumps straight to
                    // BREAK and skips every later source. An exception from one repository is
                    // logged as a warning, and the next repository is tried.
                    foreach (var repo in _fullTextRepos)
                    {
                        try
                        {
                            result = await repo.GetAsync(reference, helper, downloadFullText, token, progress);
                            if (result != null)
                                goto BREAK;
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex, SeverityLevel.Warning);
                        }
                    }

                    #endregion

                    #region PMC

                    // A known PmcId gives a single PubMed Central candidate marked as a direct PDF
                    // link. This skips the built-in repositories, arXiv, the resolver and the
                    // service, and continues at BREAK.
                    if (!String.IsNullOrEmpty(reference.PmcId))
                    {
                        results = new[] { new OpenUrlResolveResultInfo { URL = "https://pmc.ncbi.nlm.nih.gov/articles/" + reference.PmcId, Source = FullTextProvider.PubMedCentral, IsDirectPDFLink = true } };
                    }
                    else
                    {
                        // When a registered repository opts out of open-access results and none of
                        // them returned a result, the lookup ends as NotFound without trying any
                        // further source.
                        if (_fullTextRepos.Any(repo => repo.IgnoreOpenAccessResults))
                        {
                            Environment.SendEvent(d =>
                            {
                                progress.ReportSafe(Strings.LookupFullText_NotFound, 100, LookupFullTextState.NotFound, reference);
                            });
                            return;
                        }

                        #endregion

                        #region Lade Dokument von fest verbautem ResolveLinkResolver

                        // Built-in repositories follow the same first-hit rule as the registered
                        // ones, and their failures are logged as warnings.
                        foreach (var repo in _buildInFullTextRepos)
                        {
                            try
                            {
                                result = await repo.GetAsync(reference, helper, downloadFullText, token, progress);
                                if (result != null)
                                    goto BREAK;
                            }
                            catch (Exception ex)
                            {
                                Telemetry.TrackException(ex, SeverityLevel.Warning);
                            }
                        }

                        #endregion

                        #region Is it an Arxiv paper?

                        // A reference counts as arXiv when it has an ArxivId or any electronic
                        // address containing arxiv.org.
                        var isArxiv = !String.IsNullOrEmpty(reference.ArxivId) || reference.Locations.Where(i => i.LocationType == LocationType.ElectronicAddress && !String.IsNullOrEmpty(i.Address) && i.Address.ToString().Contains("arxiv.org")).Any();

                        // PmcId is known to be empty here, so only non-arXiv references try to
                        // derive a PMC id. A PubMed id is preferred. Otherwise the DOI is looked
                        // up, and a PubMed id found that way is written back to the reference even
                        // without a PMC id. The later PubMed fallbacks can then use it.
                        if (String.IsNullOrEmpty(reference.PmcId) && !isArxiv)
                        #endregion
                        {
                            #region PMC Id prüfen bzw. ermitteln

                            string pmcId = null;

                            if (!String.IsNullOrEmpty(reference.PubMedId))
                            {
                                pmcId = PubMedClient.GetPMCIdFromPubMedId(reference.PubMedId);
                            }
                            else if (!String.IsNullOrEmpty(reference.Doi))
                            {
                                var (pmid, pmcid) = PubMedClient.GetPubmedIdFromDOI(reference.Doi);
                                if (!string.IsNullOrEmpty(pmid))
                                    reference.PubMedId = pmid;
                                pmcId = pmcid;
                            }

                            // A derived PMC id is stored on the reference and then used exactly
                            // like a known PmcId.
                            if (!String.IsNullOrEmpty(pmcId))
                            {
                                reference.PmcId = pmcId;
                                results = new[] { new OpenUrlResolveResultInfo { URL = "https://pmc.ncbi.nlm.nih.gov/articles/" + reference.PmcId, Source = FullTextProvider.PubMedCentral, IsDirectPDFLink = true } };
                                goto BREAK;
                            }
                        }

                            #endregion PMC Id prüfen bzw. ermitteln

                        #region Arxiv.org parsen

                        // With an ArxivId, the abstract page is passed to GetPdfFromArxiv.
                        // Otherwise the first arXiv address is used directly when it ends with
                        // pdf, or resolved through the helper. For example, an address ending in a
                        // version suffix such as v2 is not a pdf ending, so it goes to
                        // GetPdfFromArxiv. An empty answer only logs a trace and falls through to
                        // the resolver.
                        if (isArxiv)
                        {
                            var pdfAddress = reference.Locations.Where(i => i.LocationType == LocationType.ElectronicAddress && !String.IsNullOrEmpty(i.Address) && i.Address.ToString().Contains("arxiv.org")).Select(i => i.Address).FirstOrDefault();
                            string pdfUrl;
                            if (!String.IsNullOrEmpty(reference.ArxivId))
                                pdfUrl = helper.GetPdfFromArxiv("https://arxiv.org/abs/" + reference.ArxivId);
                            else if (pdfAddress.ToString().EndsWith("pdf"))
                                pdfUrl = pdfAddress.ToString();
                            else
                                pdfUrl = helper.GetPdfFromArxiv(pdfAddress);
                            if (!String.IsNullOrEmpty(pdfUrl))
                            {
                                Telemetry.TrackTrace("Found Arixv.org-PDF", SeverityLevel.Debug, ("pdfUrl", pdfUrl));
                                result = new OpenUrlResolveResultInfo { URL = pdfUrl, IsDirectPDFLink = true };
                                results = new[] { result };
                                goto BREAK;
                            }
                            else
                            {
                                Telemetry.TrackTrace("No Arixv.org-PDF found", SeverityLevel.Debug);
                            }
                        }

                        #endregion

                        #region Lade Dokument via BackOffice LinkResolver

                        // The OpenURL query is built once and serves both the local resolver and
                        // the back-office Resolve call further down.
                        string query = new OpenUrl().ToString(reference, string.Empty, true);

                        if (transformer != null)
                        {
                            string openUrlQuery = OpenUrlResolverUrl + "?" + query;

                            // When the full resolver URL belongs to an EBSCO host or resolver, a
                            // direct PDF link is tried first. An empty link falls through to the
                            // generic fetcher.
                            if (EbscoHostClient.IsEbscoHostOrEbscoOpenUrlResolver(openUrlQuery))
                            {
                                var link = await new EbscoHostClient().GetPdfLinkAsync(openUrlQuery, transformerManager, token);
                                if (!String.IsNullOrEmpty(link))
                                {
                                    results = new[] { new OpenUrlResolveResultInfo { URL = link, Query = openUrlQuery, Source = FullTextProvider.EBSCO, IsDirectPDFLink = true } };
                                    goto BREAK;
                                }
                            }

                            // The fetcher runs the resolver query through the transformer, and
                            // only the first record is used, as a URL string.
                            using (IFetcher fetcher = new FetcherFactory().Create(transformer, new DataExchange.OnlineImportDataExchangeProperty()))
                            {
                                fetcher.Query = openUrlQuery;
                                var list = await fetcher.FetchAsync(token);
                                if (list != null && list.Count > 0)
                                {
                                    string url = await list.GetRecordAsync(0, token);
                                    // A proxied URL without authentication cookies is dropped.
                                    // Results stays null, so the JSTOR check and the later
                                    // fallbacks decide.
                                    if (url.ToLowerInvariant().Contains("ezproxy"))
                                    {
                                        if (AuthenticationCookies == null)
                                        {
                                            Telemetry.TrackTrace("Find FullText via OpenUrlResolver (ezProxy): AuthenticationCookies == null", SeverityLevel.Warning, ("url", url));
                                            goto SHORTCUT;
                                        }
                                    }
                                    // For an EBSCO host URL, a direct PDF link wins. Otherwise the
                                    // resolver URL is kept as a non-direct candidate, and the jump
                                    // to SHORTCUT skips the generic assignment and trace below.
                                    if (EbscoHostClient.IsEbscoHostUrl(url))
                                    {
                                        var link = await new EbscoHostClient().GetPdfLinkAsync(url, transformerManager, token);
                                        if (!String.IsNullOrEmpty(link))
                                        {
                                            results = new[] { new OpenUrlResolveResultInfo { URL = link, Query = fetcher.Query, Source = FullTextProvider.EBSCO, IsDirectPDFLink = true } };
                                            goto BREAK;
                                        }
                                        else
                                        {
                                            results = new[] { new OpenUrlResolveResultInfo { URL = url, Query = fetcher.Query, Source = FullTextProvider.LocalOpenUrlResolver } };
                                            goto SHORTCUT;
                                        }
                                    }
                                    // A generic resolver URL is not marked as a direct link, so
                                    // the download step later searches the page with
                                    // FindPdfLinkAsync.
                                    results = new[] { new OpenUrlResolveResultInfo { URL = url, Query = fetcher.Query, Source = FullTextProvider.LocalOpenUrlResolver } };
                                    Telemetry.TrackTrace("Find FullText via OpenUrlResolver", SeverityLevel.Debug, ("url", url));
                                }
                            }
                        }

                    // Reached either by falling through or by a jump from the resolver block. The
                    // JSTOR check after it runs in both cases.
                    SHORTCUT:

                        #endregion

                        token.ThrowIfCancellationRequested();

                        #region JSTOR Dummy

                        // A location matching a JSTOR stable-id address takes precedence: a
                        // non-null JSTOR result replaces any candidates found so far.
                        var jstorLocation = reference.Locations.FirstOrDefault(i => !String.IsNullOrEmpty(i.Address) && Regex.IsMatch(i.Address, @"www.jstor.org/stable/\d+"));
                        if (jstorLocation != null)
                        {
                            var resultInfo = helper.GetPdfFromJStor(jstorLocation.Address, downloadFullText, token);
                            if (resultInfo != null)
                                results = new[] { resultInfo };
                        }

                        #endregion

                        token.ThrowIfCancellationRequested();

                        #region Wurde in den bisherigen Resolvern ein Link gefunden?

                        // Runs only when no earlier step produced candidates. With a DOI and
                        // cookies set, the DOI link is the candidate. Otherwise the back-office
                        // Resolve service is asked with the same OpenURL query.
                        if (results == null)
                        {
                            if (!String.IsNullOrEmpty(reference.Doi) && AuthenticationCookies != null)
                            {
                                results = new[] { new OpenUrlResolveResultInfo { URL = "https://doi.org/" + reference.Doi } };
                            }
                            else
                            {
                                results = await new ServiceManager(ControllerType.OpenUrl).GetAsync<IEnumerable<OpenUrlResolveResultInfo>>("Resolve", token, query);
                                // google play wird für GetFulltext Link nicht verwendet,
                                if (results != null) results = results.Where(r => !r.URL.Contains("play.google.com"));
                            }
                        }

                        #endregion

                        token.ThrowIfCancellationRequested();

                        #region Einträge müssen jetzt sortiert und abgearbeitet werden

                        // When nothing was found and the reference has a DOI but no cookies, the
                        // DOI link becomes the single result. Without a DOI the lookup ends as
                        // NotFound. With DOI and cookies this branch cannot be reached with an
                        // empty list, because the DOI link was set as a candidate above.
                        if (results == null || !results.Any())
                        {
                            if (!String.IsNullOrEmpty(reference.Doi) && AuthenticationCookies == null)
                            {
                                result = new OpenUrlResolveResultInfo { URL = "https://doi.org/" + reference.Doi };
                            }
                            else
                            {
                                Environment.SendEvent(d =>
                                {
                                    progress.ReportSafe(Strings.LookupFullText_NotFound, 100, LookupFullTextState.NotFound, reference);
                                });
                                return;
                            }
                        }

                        #endregion
                    }

                // Every jump here comes with either result set or a non-empty results list, so
                // First does not fail. A result from a repository takes precedence over any
                // candidate list.
                BREAK:
                    if (result == null)
                    {
                        result = results.First();
                    }

                    // A bare DOI returned as the URL is turned into a doi.org link, so later steps
                    // can request it over HTTP.
                    if (result.URL.StartsWith("10."))
                    {
                        result.URL = "https://doi.org/" + result.URL;
                    }

                    token.ThrowIfCancellationRequested();
                    #endregion

                    #region PDF downloaden



                    bool pdfDownloaded = false;
                    bool pmcFailed = false;

                    string pdfFileName = null;

                    if (downloadFullText)
                    {
                        Environment.SendEvent(d =>
                        {
                            // Inside this branch downloadFullText is true, so the reported
                            // percentage is 40.
                            progress.ReportSafe(Strings.LookupFullText_Start, downloadFullText ? 40 : 60, LookupFullTextState.Progress, reference);
                        });

                        string url;

                        #region Determine URL

                        // JSTOR results and local files keep their URL as is. A direct link is
                        // checked with IsFullTextLink, which may rewrite url through its ref
                        // parameter, and the lookup ends as NotFound when the check fails. Other
                        // links are searched for a PDF link. If that finds nothing and the
                        // reference has a DOI, the search is repeated once on the DOI link. That
                        // retry also overwrites result.URL, which then becomes the stored link.
                        if (result.Source != FullTextProvider.JSTOR && !result.IsLocalFile)
                        {
                            if (result.IsDirectPDFLink)
                            {
                                url = result.URL;
                                if (!helper.IsFullTextLink(ref url, result, token))
                                {
                                    Environment.SendEvent(d =>
                                    {
                                        progress.ReportSafe(Strings.LookupFullText_NotFound, 100, LookupFullTextState.NotFound, reference);
                                    });
                                    return;
                                }
                            }
                            else
                            {
                                url = await helper.FindPdfLinkAsync(result, token);
                                if (String.IsNullOrEmpty(url) && !String.IsNullOrEmpty(reference.Doi) && !result.URL.ToLowerInvariant().Contains("doi.org"))
                                {
                                    result.URL = "https://doi.org/" + reference.Doi;
                                    url = await helper.FindPdfLinkAsync(result, token);
                                }
                            }
                        }
                        else
                        {
                            url = result.URL;
                        }



                        #endregion
                        token.ThrowIfCancellationRequested();
                        // A file name is reserved only when there is a URL to fetch, and it is
                        // reserved before the download so that parallel lookups cannot pick the
                        // same path.
                        if (!String.IsNullOrEmpty(url) & downloadFullText)
                        {
                            pdfFileName = GetWorkingPdfFileName(attachmentsFolder, workingAttachmentFolderPath, reference.ShortTitle);
                            Environment.SendEvent(d =>
                            {
                                progress.ReportSafe(Strings.LookupFullText_Downloading, 60, LookupFullTextState.Progress, reference);
                            });




                            // A local file is copied into the working folder when CopyLocalFile is
                            // set. Otherwise its absolute path is linked on the reference, and the
                            // lookup ends as PDFFound without a download.
                            if (result.IsLocalFile)
                            {
                                if (result.CopyLocalFile)
                                {
                                    File.Copy(result.URL, pdfFileName);
                                    pdfDownloaded = true;
                                }
                                else
                                {
                                    var linkedResource = new LinkedResource(LinkedResourceType.AbsoluteFileUri, result.URL, result.URL, null);
                                    reference.Locations.Add(LocationType.ElectronicAddress, linkedResource, "");
                                    Environment.SendEvent(d =>
                                    {
                                        progress.ReportSafe(Strings.LookupFullText_Found, 100, LookupFullTextState.PDFFound, reference);
                                    });
                                    return;
                                }
                            }
                            else
                            {
                                // When the result carries several URLs, the list overload of
                                // DownloadPdf is used. Otherwise the single resolved url is
                                // downloaded.
                                if (result.URLs != null && result.URLs.Any())
                                    pdfDownloaded = helper.DownloadPdf(result.URLs, pdfFileName, token, result);
                                else
                                    pdfDownloaded = helper.DownloadPdf(url, pdfFileName, token, result);
                            }
                        }

                        token.ThrowIfCancellationRequested();

                        // After a failed download, a reference with a PubMed id tries the PubMed
                        // linkout service. It reuses the reserved file name, or reserves one if no
                        // download was attempted.
                        if (!pdfDownloaded & downloadFullText)
                        {
                            #region Fallback
                            if (!String.IsNullOrEmpty(reference.PubMedId) && !pmcFailed)
                            {
                                if (String.IsNullOrEmpty(pdfFileName))
                                {
                                    pdfFileName = GetWorkingPdfFileName(attachmentsFolder, workingAttachmentFolderPath, reference.ShortTitle);
                                }
                                pdfDownloaded = await helper.FetchPubmedArticleLinkoutServiceAsync(reference.PubMedId, pdfFileName, token);
                            }
                            #endregion
                        }
                    }
                    #endregion

                    token.ThrowIfCancellationRequested();

                    #region Vollextlink korrigieren

                    // Operator precedence makes this read as: not downloading, or (download failed
                    // and a PubMed id exists). For results not from RightFind, a local file is
                    // linked and the lookup ends. With a PubMed id, a PMC online address found for
                    // it replaces the result as a non-direct PubMed link.
                    if (!downloadFullText || !pdfDownloaded && !String.IsNullOrEmpty(reference.PubMedId))
                    {
                        if (result.Source != FullTextProvider.RightFind)
                        {
                            if (result.IsLocalFile)
                            {
                                var localResource = new LinkedResource(LinkedResourceType.AbsoluteFileUri, result.URL, result.URL, null);
                                reference.Locations.Add(LocationType.ElectronicAddress, localResource, "");
                                Environment.SendEvent(d =>
                                {
                                    progress.ReportSafe(Strings.LookupFullText_Found, 100, LookupFullTextState.PDFFound, reference);
                                });
                                return;
                            }

                            if (!String.IsNullOrEmpty(reference.PubMedId))
                            {
                                var pmcOnlineAddress = helper.GetPMCPdfFromPubMedIdOnlineAddress(reference.PubMedId, token);
                                if (!String.IsNullOrEmpty(pmcOnlineAddress))
                                {
                                    result.IsDirectPDFLink = false;
                                    result.Source = FullTextProvider.PubMed;
                                    result.URL = pmcOnlineAddress;
                                }
                            }
                        }
                    }
                    #endregion

                    token.ThrowIfCancellationRequested();

                    #region Ergebnis verarbeiten

                    // A downloaded PDF is added as an attachment unless an equal-sized existing
                    // attachment is found, which is reported as AlreadyExists instead.
                    if (pdfDownloaded)
                    {

                        // Only the byte length is compared, so any existing attachment of the same
                        // size counts as the same file. That case is reported with the
                        // AlreadyExists text and the NotFound state.
                        foreach (var loc in reference.Locations)
                        {
                            if (loc.Address != null && loc.Address.LinkedResourceType == LinkedResourceType.AttachmentFile)
                            {
                                FileInfo orgFile = new FileInfo(Path.Combine(attachmentsFolder.FullName, loc.Address));
                                FileInfo wrkFile = new FileInfo(pdfFileName);
                                if (orgFile.Exists && orgFile.Length == wrkFile.Length)
                                {
                                    Environment.SendEvent(d =>
                                    {
                                        progress.ReportSafe(Strings.LookupFullText_PDFFound_AlreadyExists, 100, LookupFullTextState.NotFound, reference);
                                    });
                                    return;
                                }
                            }
                        }
                        // The attachment is added with the full working path and the bare file
                        // name.
                        var resource = new LinkedResource(LinkedResourceType.AttachmentFile, pdfFileName, Path.GetFileName(pdfFileName));
                        reference.Locations.Add(LocationType.ElectronicAddress, resource, "");

                        Environment.SendEvent(d =>
                        {
                            progress.ReportSafe(Strings.LookupFullText_Found, 100, LookupFullTextState.PDFFound, reference);
                        });
                        return;
                    }

                    #region Test for Shopping

                    string realUrl;
                    // A direct link is checked once more before being stored as a URL. If the
                    // check fails, the lookup ends as NotFound. The check here only decides
                    // whether to continue, and result.URL is stored as it is.
                    if (result.IsDirectPDFLink && result.Source != FullTextProvider.RightFind)
                    {
                        realUrl = result.URL;
                        if (!helper.IsFullTextLink(ref realUrl, result, token))
                        {
                            Environment.SendEvent(d =>
                            {
                                progress.ReportSafe(Strings.LookupFullText_NotFound, 100, LookupFullTextState.NotFound, reference);
                            });
                            return;
                        }
                    }
                    #endregion TEST FOR Shopping

                    token.ThrowIfCancellationRequested();

                    #region Resolve redirect if local open url resolver is redi

                    // Resolver URLs pointing at this host are replaced by their redirect target.
                    // When no redirect is found, the lookup ends as NotFound.
                    if (result.Source == FullTextProvider.LocalOpenUrlResolver && result.URL.Contains("redi-bw.de"))
                    {
                        var redirectUri = helper.GetRedirectUri(result.URL, token);
                        if (redirectUri == null)
                        {
                            Environment.SendEvent(d =>
                            {
                                progress.ReportSafe(Strings.LookupFullText_NotFound, 100, LookupFullTextState.NotFound, reference);
                            });
                            return;
                        }
                        result.URL = redirectUri.ToString();
                    }

                    #endregion

                    #region Prüfe, ob Link evtl schon vorhanden ist



                    bool exists = false;

                    // An address that is not an absolute URI makes this constructor throw, which
                    // the general catch reports as NotFound.
                    var resultUri = new Uri(result.URL);
                    // Duplicate check: the text of each location address is compared with the
                    // result URL, ignoring case.
                    foreach (var location in reference.Locations)
                    {
                        if (location.Address != null && string.Equals(location.Address.ToString(), result.URL, StringComparison.InvariantCultureIgnoreCase))
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (exists)
                    {
                        // After a failed download attempt, an existing link is still reported as
                        // URLFound. Otherwise the reference already has the link, which is
                        // reported as AlreadyExists with the NotFound state.
                        if (downloadFullText && !pdfDownloaded)
                        {
                            Environment.SendEvent(d =>
                            {
                                progress.ReportSafe(Strings.LookupFullText_UrlFound, 100, LookupFullTextState.URLFound, reference);
                            });
                            return;
                        }
                        else
                        {
                            progress.ReportSafe(Strings.LookupFullText_UrlFound_AlreadyExists, 100, LookupFullTextState.NotFound, reference);
                            return;
                        }
                    }
                    #endregion

                    // Adds the found link as a new electronic address and reports URLFound.
                    reference.Locations.Add(LocationType.ElectronicAddress, result.URL, "");

                    Environment.SendEvent(d =>
                    {
                        progress.ReportSafe(Strings.LookupFullText_UrlFound, 100, LookupFullTextState.URLFound, reference);
                    });

                    #endregion

                }
                catch (OperationCanceledException)
                {
                    // Covers every ThrowIfCancellationRequested above and cancellation raised
                    // inside awaited calls, reporting the reference as Cancelled.
                    Environment.SendEvent(d =>
                    {
                        progress.ReportSafe(Strings.LookupFullText_Canceled, 100, LookupFullTextState.Cancelled, reference);
                    });
                }
                catch (Exception ex)
                {
                    // Any other failure, including an invalid result URL, is reported as NotFound
                    // and logged together with the reference title.
                    Environment.SendEvent(d =>
                    {
                        progress.ReportSafe(Strings.LookupFullText_NotFound, 100, LookupFullTextState.NotFound, reference);
                    });

                    Telemetry.TrackException(ex, SeverityLevel.Error, ("Title", reference.Title));
                }
            }
            catch (Exception ex)
            {
                // A last-resort catch, for example for an exception thrown while reporting from
                // the inner catch blocks. It keeps the task from faulting.
                Telemetry.TrackException(ex);
            }

        }





        #endregion

        /// <summary>
        /// Serialized by the lock on the reservation set, because lookups run in parallel. The
        /// short title gives a valid file name, and Path2.GetUniqueFilePath picks a name in the
        /// attachments folder, which is then placed in the working folder. If another lookup in
        /// this batch already reserved that path, suffixes (1), (2) and so on are tried until one
        /// is free. For example, assuming the helper returns the name unchanged, a second reference
        /// titled Smith gets Smith (1).pdf.
        /// </summary>
        private string GetWorkingPdfFileName(DirectoryInfo attachmentsFolder, string workingAttachmentFolderPath, string shortTitle)
        {
            lock (_reservedPdfFileNames)
            {
                var fileName = Path2.GetValidFileName(shortTitle + ".pdf");
                for (int i = 1; ; i++)
                {
                    var candidate = Path.Combine(workingAttachmentFolderPath, Path.GetFileName(Path2.GetUniqueFilePath(attachmentsFolder, fileName)));
                    if (_reservedPdfFileNames.Add(candidate))
                        return candidate;
                    fileName = Path2.GetValidFileName(shortTitle + " (" + i + ").pdf");
                }
            }
        }

        /// <summary>
        /// One-shot setup of the lookup info and the built-in repositories. The flag is set before
        /// the service call, so a throwing call leaves the built-in list empty and a later
        /// Initialize does not retry it. A null answer or null lists are replaced so that callers
        /// can read Providers and Blacklist without null checks.
        /// </summary>
        public static void Initialize()
        {
            if (_isInitialize)
                return;

            try
            {
                _isInitialize = true;

                var serviceManager = new ServiceManager(ControllerType.DataExchange);
                _lookupFullTextInfo = serviceManager.Get<LookupFullTextInfo>("GetLookupFullTextInfo");
                if (_lookupFullTextInfo == null)
                {
                    _lookupFullTextInfo = LookupFullTextInfo.Default;
                }
                if (_lookupFullTextInfo.Providers == null)
                {
                    _lookupFullTextInfo.Providers = new List<FulltextProviderBlacklistInfo>();
                }
                if (_lookupFullTextInfo.Blacklist == null)
                {
                    _lookupFullTextInfo.Blacklist = new List<FulltextProviderBlacklistInfo>();
                }

                // Fest verbaute Link Resolver
                _buildInFullTextRepos.Add(new HALRepo());
                // The order of these two calls is the order in which the per-reference lookup
                // tries the built-in repositories.
                _buildInFullTextRepos.Add(new ElsevierRepo());
                
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                _lookupFullTextInfo = LookupFullTextInfo.Default;
            }
        }
    }
}
