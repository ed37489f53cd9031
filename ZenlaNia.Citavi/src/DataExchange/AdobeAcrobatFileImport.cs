/*
 * Builds a bibliographic reference from a PDF file, stream or open document, and runs batch
 * imports over several files. ImportReferenceAsync(document) tries its sources in order: an
 * embedded RIS record, a DOI entry in the document Info dictionary, a citation line for one named
 * author organization, and then identifiers taken from the first five pages and from the file
 * name, which are looked up through online transformers. After that, empty fields are filled from
 * PDF metadata and a cover image is taken from page 1. FileImportOptions is shared state: the path
 * overload replaces it before the stream overload reads its Stream. Errors are sent to telemetry
 * and turned into null or a bare journal article.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;


using ZenlaNia.Citavi;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;
using ZenlaNia.Pdf.Analysis;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
    public class AdobeAcrobatFileImport : ImportSession
    {
        #region Fields

        /// <summary>
        /// One token source is made from this value at the start of each document import, and both
        /// text-parser runs share it, so together they get 30 seconds measured from that moment.
        /// </summary>
        readonly TimeSpan PDFPARSERTIMEOUT = TimeSpan.FromSeconds(30);

        /// <summary>
        /// May be null; it is handed to ReferenceIdentifierSupport when that helper is first
        /// created.
        /// </summary>
        private Project _sourceProject;

        /// <summary>
        /// Static, so it affects every instance. When false, Title and Url identifiers are dropped
        /// before the web search, leaving only direct identifiers such as DOI, ISBN and PubMed ids.
        /// </summary>
        public static bool AllowTitleLookup { get; set; } = true;

        private static Guid _id;
        /// <summary>
        /// Public Id 
        /// </summary>
        public static Guid Id => _id;

        /// <summary>
        /// The static constructor sets the GUID once; Id only exposes it.
        /// </summary>
        static AdobeAcrobatFileImport() => _id = new Guid("FACF60BD-23C4-4d82-9B33-D635011B0BC1");
        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of <see cref="AdobeAcrobatFileImport"/> with a <see cref="FileImportDataExchangeProperty"/> instance
        /// </summary>
        /// <param name="dataExchangeProperty"></param>
        /// <param name="transformers"></param>
        /// <param name="sourceProject"></param>
        public AdobeAcrobatFileImport(FileImportDataExchangeProperty dataExchangeProperty, ITransformerRepository transformers, Project sourceProject = null)
        {
            Transformers = transformers;
            DataExchangeProperty = dataExchangeProperty;
            _sourceProject = sourceProject;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="AdobeAcrobatFileImport"/> 
        /// </summary>
        public AdobeAcrobatFileImport(ITransformerRepository transformers, Project sourceProject = null)
        {
            // DataExchangeProperty is not set here, so FileImportOptions stays null until a caller
            // assigns it or the path overload of ImportReferenceAsync replaces it. ImportAsync and
            // the parameterless ImportReferenceAsync read it, so it must be set before either is
            // called.
            Transformers = transformers;
            _sourceProject = sourceProject;
        }
        /// <summary>
        /// The getter is null whenever DataExchangeProperty holds some other kind of property
        /// object.
        /// </summary>
        private FileImportDataExchangeProperty FileImportOptions
        {
            get => DataExchangeProperty as FileImportDataExchangeProperty;
            set => DataExchangeProperty = value;
        }

        private ITransformerRepository Transformers { get; set; }


        ReferenceIdentifierSupport _referenceIdentifierSupport;

        /// <summary>
        /// Created on first use with the source project, then reused for the file-name regexes
        /// below.
        /// </summary>
        private ReferenceIdentifierSupport ReferenceIdentifierSupport => LazyInitializer.EnsureInitialized(ref _referenceIdentifierSupport, () => new ReferenceIdentifierSupport(this._sourceProject));

        /// <summary>
        /// Info dictionary key read by GetDocMetadata, whose key match ignores case.
        /// </summary>
        const string IEEEArticleIDMetadata = "IEEE Article ID";

        const string DOIMetadata = "doi";


        #endregion

        /// <summary>
        /// Maps a parsed identifier type to the search field used for lookup. For example,
        /// PubMedCentralId and OpenLibraryIdentifier both give Custom1, while ORCID and any
        /// unlisted type give AnyField. A Title is later turned into a Doi search once CrossRef
        /// returns a DOI for it.
        /// </summary>
        private static SearchAttributeType ConvertToSearchAttribute(DocumentIdentifierType documentIdentifierType)
        {
            switch (documentIdentifierType)
            {
                case DocumentIdentifierType.OpenLibraryIdentifier:
                    return SearchAttributeType.Custom1;
                case DocumentIdentifierType.Doi:
                    return SearchAttributeType.Doi;

                case DocumentIdentifierType.ISBN:
                    return SearchAttributeType.ISBN;

                case DocumentIdentifierType.PubMedId:
                    return SearchAttributeType.PubMedId;

                case DocumentIdentifierType.PubMedCentralId:
                    return SearchAttributeType.Custom1;
                case DocumentIdentifierType.ORCID:
                    return SearchAttributeType.AnyField;
                case DocumentIdentifierType.Title:
                    return SearchAttributeType.Title;

                default:
                    return SearchAttributeType.AnyField;
            }
        }

        /// <summary>
        /// Chooses which search result to accept for an identifier, and returns null for an empty
        /// result set. For DOI and ORCID, a result is accepted only if its Doi equals the
        /// identifier key, ignoring case. For Title, the result's title must pass the fuzzy
        /// comparison in IsReferenceMatch. ISBN, PubMed and OpenLibrary identifiers take the first
        /// result as it is, and unlisted types give null.
        /// </summary>
        private static Reference FirstOrDefaultMatch(IEnumerable<Reference> references, DocumentIdentifierResult identifier, string documentText)
        {
            if (!references.Any())
                return null;
            switch (identifier.Type)
            {
                case DocumentIdentifierType.ISBN:
                    return references.FirstOrDefault();
                case DocumentIdentifierType.Doi:
                    return references.FirstOrDefault(r => r.Doi.Equals(identifier.Key, StringComparison.OrdinalIgnoreCase));
                case DocumentIdentifierType.ORCID:
                    return references.FirstOrDefault(r => r.Doi.Equals(identifier.Key, StringComparison.OrdinalIgnoreCase));
                case DocumentIdentifierType.PubMedId:
                    return references.FirstOrDefault();
                case DocumentIdentifierType.PubMedCentralId:
                    return references.FirstOrDefault();
                case DocumentIdentifierType.Title:
                    return references.FirstOrDefault(reference => IsReferenceMatch(reference, identifier, documentText));
                case DocumentIdentifierType.OpenLibraryIdentifier:
                    return references.FirstOrDefault();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets up a full-text parse of only the given pages that also extracts the listed
        /// identifier kinds. When the token fires, Run can end with OperationCanceledException,
        /// which the caller catches.
        /// </summary>
        private ZenlaNia.Pdf.Analysis.DocumentParserResult GetDocumentText(CancellationToken token, ZenlaNia.Pdf.Document document, params int[] pages)
        {
            ZenlaNia.Pdf.Analysis.DocumentParser documentParser = new ZenlaNia.Pdf.Analysis.DocumentParser(document);
            documentParser.ParseType = ParseType.AllText;
            documentParser.ExtractIdentifier = true;
            documentParser.DocumentIdentifierTyp = DocumentIdentifierType.Url | DocumentIdentifierType.Doi | DocumentIdentifierType.ISBN | DocumentIdentifierType.PubMedId | DocumentIdentifierType.ORCID | DocumentIdentifierType.PubMedCentralId | DocumentIdentifierType.Title | DocumentIdentifierType.OpenLibraryIdentifier;
            documentParser.MaxSearchIteration = 2;
            return documentParser.Run(token, pages);
        }

        /// <summary>
        /// Walks the trailer's Info dictionary and keeps each entry whose key matches a requested
        /// name, ignoring case. The result is keyed by the key as spelled in the PDF, not by the
        /// requested name. Any exception is logged, and the entries gathered so far are returned,
        /// so a broken dictionary yields an empty or partial result.
        /// </summary>
        private Dictionary<string, string> GetDocMetadata(ZenlaNia.Pdf.Document doc, params string[] metadataNames)
        {
            var result = new Dictionary<string, string>();
            try
            {
                var trailer = doc?.GetTrailer();
                var dict = trailer?.FindObj("Info");
                var i = dict?.GetDictIterator();
                if (i != null)
                {
                    while (i.HasNext())
                    {
                        var key1 = i.Key();
                        var name = key1?.GetName();
                        if (metadataNames.Any(m => string.Equals(name, m, StringComparison.OrdinalIgnoreCase)))
                        {
                            result[name] = i.Value()?.GetAsPDFText();
                        }
                        // The iterator only advances here, so this call must stay on every path
                        // through the loop.
                        i.Next();
                    }
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            return result;
        }

        /// <summary>
        /// Produces the lookup transformers for each flag set in the value, in a fixed order;
        /// callers stop at the first one that finds a reference. ISBN yields two ids, Library of
        /// Congress first and then K10Plus. Url yields nothing, so a Url identifier on its own is
        /// never searched. A value with both Title and ORCID set yields CrossRefMetaData twice.
        /// </summary>
        private static IEnumerable<Guid> GetTransformerIdsFromIdentifierType(DocumentIdentifierType documentIdentifierType)
        {
            if (documentIdentifierType.HasFlag(DocumentIdentifierType.Title))
            {
                yield return Transformer.CrossRefMetaData;
            }
            if (documentIdentifierType.HasFlag(DocumentIdentifierType.ORCID))
            {
                yield return Transformer.CrossRefMetaData;
            }
            if (documentIdentifierType.HasFlag(DocumentIdentifierType.Doi))
            {
                yield return Transformer.CrossRefTransformerId;
            }
            if (documentIdentifierType.HasFlag(DocumentIdentifierType.ISBN))
            {
                yield return Transformer.LoCTransformerId;
                yield return Transformer.K10PlusTransformerId;
            }
            if (documentIdentifierType.HasFlag(DocumentIdentifierType.PubMedId))
            {
                yield return Transformer.PubMedOnlineImportTransformerId;
            }
            if (documentIdentifierType.HasFlag(DocumentIdentifierType.PubMedCentralId))
            {
                yield return Transformer.PubMedCentralOnlineImportTransformerId;
            }
            if (documentIdentifierType.HasFlag(DocumentIdentifierType.OpenLibraryIdentifier))
            {
                yield return Transformer.ArxivTransformerId;
            }
        }
        #region File Import methods

        [HandleProcessCorruptedStateExceptions]
        public async Task<Reference> ImportReferenceAsync(string path, AttachmentAction action = AttachmentAction.Copy, AttachmentNaming naming = AttachmentNaming.Auto, CancellationToken cancellationToken = default)
        {

            // Replaces any earlier options, including Args and Stream, with new options for this
            // one file.
            FileImportOptions = new FileImportDataExchangeProperty();
            FileImportOptions.FileName = path;
            FileImportOptions.AttachmentAction = action;
            FileImportOptions.AttachmentNaming = naming;
            using (FileStream fs = File.OpenRead(path))
            {
                // The stream is valid only inside this using block, so the nested import must
                // finish before the file closes.
                FileImportOptions.Stream = fs;
                Reference reference = await ImportReferenceAsync(cancellationToken);
                // If nothing could be imported, the result is an empty journal article titled with
                // the file name. The file location is added in every case.
                if (reference == null)
                {
                    reference = new Reference(Project, ReferenceType.JournalArticle);
                    reference.Title = Path.GetFileNameWithoutExtension(path);
                }

                reference.Locations.Add(path, action, naming);
                return reference;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public async Task<(Reference Reference, IEnumerable<Annotation> Annotations)> ImportReferenceAndAddAnnotationsAsync(ZenlaNia.Pdf.Document document, CancellationToken cancellationToken = default)
        {
            Reference reference = await ImportReferenceAsync(document, cancellationToken);
            // Annotations are converted after the reference import, so the caller must keep the
            // document open until this returns.
            var annotations = document.ConvertAnnotations(Project);
            return (reference, annotations);
        }

        [HandleProcessCorruptedStateExceptions]
        public async Task<Reference> ImportReferenceAsync(ZenlaNia.Pdf.Document document, CancellationToken cancellationToken = default)
        {
            Reference reference = null;
            try
            {
                // If the document cannot be enabled, the result is null, unlike an exception,
                // which yields an empty journal article.
                if (!document.Enable())
                    return null;
                var pdfMetadata = document.GetMetadata();
                // The 30-second timer starts here, before RIS or DOI lookups run, so those lookups
                // also use up part of the parser budget.
                var parserCancellationTokenSource = new CancellationTokenSource(PDFPARSERTIMEOUT);
                var ignoreProperties = new List<ReferencePropertyId>();
                var ris = pdfMetadata.Ris;
                // An embedded RIS record wins. The reference is returned at once, skipping the
                // metadata fill and cover steps below.
                if (!string.IsNullOrEmpty(ris))
                {
                    var risTransformer = await Transformers.GetByIdAsync(Transformer.RISTransformerId, cancellationToken);
                    reference = await Importer.ImportReferenceFromRISAsync(Project, ris, risTransformer);
                    if (reference != null)
                    {
                        // Drops file-URI locations taken from the RIS record; the path overload
                        // adds the real file location afterwards.
                        reference.Locations.RemoveAll(loc => loc.LocationType == LocationType.ElectronicAddress && loc.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri);
                        return reference;
                    }
                }
                if (reference == null)
                {
                    // Only the first matching Info entry is used. Its DOI is tried against the DOI
                    // transformer, and a result is kept only if its Doi equals this value.
                    var meta = GetDocMetadata(document, new[] { DOIMetadata });
                    if (meta.Any())
                    {
                        var doiEntry = meta.First();
                        var doi = doiEntry.Value;
                        if (!string.IsNullOrEmpty(doi))
                        {
                            var transformerGuids = GetTransformerIdsFromIdentifierType(DocumentIdentifierType.Doi);
                            var d_result = new DocumentIdentifierResult();
                            d_result.Key = doi;
                            d_result.Type = DocumentIdentifierType.Doi;

                            foreach (var transformerGuid in transformerGuids)
                            {
                                reference = await SearchViaDatabaseAsync(transformerGuid, doi, SearchAttributeType.Doi, d_result, string.Empty, cancellationToken);
                                if (reference != null)
                                    break;
                            }
                        }
                    }
                }

                // This branch runs even when a reference was already found, and it replaces that
                // reference whenever the citation pattern matches.
                if (pdfMetadata.Authors.Any(a => a.Contains("Canadian Institute for Health Information")))
                {
                    try
                    {
                        var parser = new ZenlaNia.Pdf.Analysis.DocumentParser(document);
                        parser.ParseType = ParseType.AllText;
                        var result = parser.Run(parserCancellationTokenSource.Token, 2);
                        var text = result.GetDocumentAsPlainText();
                        if (!string.IsNullOrEmpty(text))
                        {
                            // Takes the line that follows the "How to cite this document:" line.
                            // The pattern expects CRLF line endings, so text with bare LF yields
                            // an empty string here.
                            var tranS = Regex.Match(text, "How to cite this document:\r\n(?<CITE>.+?)\r\n").Groups["CITE"].Value;
                            if (!string.IsNullOrEmpty(tranS))
                            {
                                // Trace for "A. B: C. D: E; F.": ORG "A", TITLE " B: C", PP " D",
                                // PUB " E", YEAR " F". The groups are not trimmed, so their
                                // leading spaces are kept.
                                var pattern = @"(?<ORG>.+?)\.(?<TITLE>.+?)\.(?<PP>.+?):(?<PUB>.+?);(?<YEAR>.+)\.";
                                var m = Regex.Match(tranS, pattern);
                                if (m.Success)
                                {
                                    // Stops the later fill from adding persons from PDF metadata
                                    // to this organization-authored work.
                                    ignoreProperties.Add(ReferencePropertyId.Authors);
                                    reference = new Reference(Project, ReferenceType.UnpublishedWork);
                                    if (!string.IsNullOrEmpty(m.Groups["ORG"].Value))
                                    {
                                        reference.Organizations.Add(m.Groups["ORG"].Value);
                                    }
                                    if (!string.IsNullOrEmpty(m.Groups["TITLE"].Value))
                                    {
                                        var title = m.Groups["TITLE"].Value;
                                        // Splits at the first colon, so " B: C" gives Title " B"
                                        // and Subtitle " C".
                                        if (title.Contains(":"))
                                        {
                                            reference.Title = title.Substring(0, title.IndexOf(":"));
                                            reference.Subtitle = title.Substring(title.IndexOf(":") + 1);
                                        }
                                        else
                                        {
                                            reference.Title = title;
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(m.Groups["PP"].Value))
                                    {
                                        reference.PlaceOfPublication = m.Groups["PP"].Value;
                                    }
                                    if (!string.IsNullOrEmpty(m.Groups["PUB"].Value))
                                    {
                                        reference.Publishers.Add(m.Groups["PUB"].Value);
                                    }
                                    reference.Date = m.Groups["YEAR"].Value;
                                    // Without RegexOptions.Multiline, $ matches only at the end of
                                    // the text. A match therefore needs "(PDF)" later on the same
                                    // line, or the ISBN on the final line; otherwise Isbn is set
                                    // to an empty string.
                                    reference.Isbn = Regex.Match(text, @"ISBN (?<VAL>.+)(\(PDF\)|$)").Groups["VAL"].Value;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged. Any reference assigned before the failure is
                        // kept, even if some of its fields are still empty.
                        Telemetry.TrackException(ex, SeverityLevel.Error);
                    }
                }
                if (reference == null)
                {
                    ZenlaNia.Pdf.Analysis.DocumentParserResult parserResult;
                    try
                    {
                        // Only the first five pages are parsed for identifiers, within whatever is
                        // left of the shared timeout.
                        parserResult = GetDocumentText(parserCancellationTokenSource.Token, document, new int[] { 1, 2, 3, 4, 5 });
                    }
                    catch (OperationCanceledException)
                    {
                        // After a timeout, an empty parser result lets the file-name checks and
                        // the lookup go on without text identifiers.
                        parserResult = new DocumentParserResult();
                        Telemetry.TrackTrace("GetDocumentText exceeded timeout", SeverityLevel.Warning);

                    }

                    var metaData = GetDocMetadata(document, new[] { IEEEArticleIDMetadata });
                    // The IEEE id is used only when the text gave no DOI. The lookup uses the
                    // exact key spelling, because the dictionary keys keep the document's own
                    // casing.
                    if (!parserResult.Identifiers.Any(d => d.Type == DocumentIdentifierType.Doi) && metaData.ContainsKey(IEEEArticleIDMetadata))
                    {
                        var doi = await IEEEClient.GetDoi(metaData[IEEEArticleIDMetadata]);
                        if (!string.IsNullOrEmpty(doi))
                        {
                            parserResult.Identifiers.Add(new DocumentIdentifierResult { Type = DocumentIdentifierType.Doi, Key = doi });

                        }
                    }
                    // A null FileName gives a null name here, which becomes an empty string.
                    var docName = Path.GetFileNameWithoutExtension(FileImportOptions?.FileName) ?? string.Empty;
                    // Decoding twice also undoes double encoding. For example, "10.1000%252Fabc"
                    // becomes "10.1000%2Fabc" and then "10.1000/abc".
                    docName = System.Web.HttpUtility.UrlDecode(docName);
                    docName = System.Web.HttpUtility.UrlDecode(docName);

                    // A DOI in the file name takes priority: any DOIs and ISBNs found in the text
                    // are removed, and the matched DOI becomes the only one.
                    if (ReferenceIdentifierSupport.DoiImportLargeTextRegex.IsMatch(docName))
                    {
                        var m = ReferenceIdentifierSupport.DoiImportRegex.Match(docName);
                        parserResult.Identifiers.RemoveAll(item => item.Type == DocumentIdentifierType.ISBN);
                        parserResult.Identifiers.RemoveAll(item => item.Type == DocumentIdentifierType.Doi);
                        parserResult.Identifiers.Add(new DocumentIdentifierResult { Type = DocumentIdentifierType.Doi, Key = m.Value });

                    }
                    else if (ReferenceIdentifierSupport.IsbnRegex.IsMatch(docName))
                    {
                        // An ISBN in the file name is used only if it validates and sits at the
                        // start or end of the name; when it is used, text-found ISBNs and DOIs are
                        // dropped.
                        var m = ReferenceIdentifierSupport.IsbnRegex.Match(docName);

                        if (Isbn.IsValidIsbn(m.Value))
                        {
                            bool ignoreIsbn = false;
                            // A name such as "<isbn>_2" or "<isbn>-3", with the ISBN followed by a
                            // separator and a digit, is not treated as that ISBN.
                            if (Regex.IsMatch(docName, @"^" + Regex.Escape(m.Value) + @"[-_]\d"))
                            {
                                ignoreIsbn = true;
                            }
                            if (ignoreIsbn == false && (docName.StartsWith(m.Value) || docName.EndsWith(m.Value) || docName.StartsWith(m.Value + "_")))
                            {
                                parserResult.Identifiers.RemoveAll(item => item.Type == DocumentIdentifierType.ISBN);
                                parserResult.Identifiers.RemoveAll(item => item.Type == DocumentIdentifierType.Doi);
                                parserResult.Identifiers.Add(new DocumentIdentifierResult { Type = DocumentIdentifierType.ISBN, Key = m.Value });
                            }


                        }
                    }
                    else if (Regex.IsMatch(docName, @"(PMID\d+)"))
                    {
                        // "PMID12345" gives the key "12345". Unlike the branches above, this adds
                        // to the text identifiers without removing any, so those found earlier are
                        // searched first.
                        var m = Regex.Match(docName, @"(PMID(?<PMID>\d+))");
                        var pmid = m.Groups["PMID"].Value;
                        parserResult.Identifiers.Add(new DocumentIdentifierResult { Type = DocumentIdentifierType.PubMedId, Key = pmid });
                    }

                    reference = await ImportSingleReferenceViaWebSearchAsync(parserResult, cancellationToken);
                }

                // On cancellation, the reference is returned without the metadata fill or the
                // cover.
                if (CancelRequested)
                    return reference;

                if (reference == null)
                    reference = new Reference(Project, ReferenceType.JournalArticle);
                // Each step below fills a field only where it is still empty, except keywords,
                // which are appended, and ShortTitle, which is always rebuilt.
                if (string.IsNullOrEmpty(reference.TableOfContents.Text))
                    reference.TableOfContents.Text = document.GetTableOfContentAsPlainText();
                if (string.IsNullOrEmpty(reference.PageCount.ToString()))
                    reference.PageCount = document.GetPageCount().ToString();
                if (!reference.Authors.Any() && pdfMetadata.Authors.Any() && !ignoreProperties.Contains(ReferencePropertyId.Authors))
                {
                    var settings = new PersonTextParserSettings();
                    settings.Sequence = PersonNameSequence.FirstnameLastname;
                    settings.Splitter = ";";

                    // The spaces are counted across all author names joined together, and this
                    // count picks the parser. For "First M. Last" the count is 2, and parts[1] is
                    // "M.", which is short and ends with a dot, so the first-name-last-name
                    // settings apply. More spaces, or a middle part without a dot, use the default
                    // parsing.
                    int whiteSpaceCount = 0;
                    var authorText = string.Join(";", pdfMetadata.Authors);
                    foreach (var c in authorText.ToCharArray())
                    {
                        if (c == ' ')
                        {
                            whiteSpaceCount++;
                        }
                    }

                    try
                    {
                        if (whiteSpaceCount < 2)
                        {
                            reference.Authors.AddRange(PersonTextParser.ParseJoinedPersonNames(authorText, settings, Project));
                        }

                        else if (whiteSpaceCount == 2)
                        {
                            var parts = authorText.Split(new char[] { ' ' });
                            if (parts[1].Length < 4 && parts[1].EndsWith("."))
                            {

                                reference.Authors.AddRange(PersonTextParser.ParseJoinedPersonNames(authorText, settings, Project));
                            }
                            else
                            {
                                reference.Authors.AddRange(PersonTextParser.ParseJoinedPersonNames(authorText, Project));
                            }
                        }
                        else
                        {
                            reference.Authors.AddRange(PersonTextParser.ParseJoinedPersonNames(authorText, Project));
                        }
                    }
                    catch (Exception ex)
                    {
                        // If parsing with settings throws, it is logged and the names are parsed
                        // again with the defaults.
                        Telemetry.TrackException(ex, SeverityLevel.Warning);
                        reference.Authors.AddRange(PersonTextParser.ParseJoinedPersonNames(authorText, Project));
                    }
                }
                if (!string.IsNullOrEmpty(pdfMetadata.Subject) && string.IsNullOrEmpty(reference.Abstract.Text))
                {
                    // The PDF Subject field is used as the abstract only when the lookup gave
                    // none.
                    reference.Abstract.Text = pdfMetadata.Subject;
                }
                if (pdfMetadata.Keywords.Any())
                    reference.Keywords.AddRange(pdfMetadata.Keywords.Select(k => new Keyword(Project, k)).ToList());
                if (string.IsNullOrEmpty(reference.Title))
                    reference.Title = !string.IsNullOrEmpty(pdfMetadata.Title) ? pdfMetadata.Title : Path.GetFileNameWithoutExtension(FileImportOptions.FileName);
                reference.ShortTitle = reference.BuildAutoShortTitle();
                try
                {
                    // The cover comes from an image of page 1. A failure is only logged and does
                    // not discard the reference.
                    reference.SetCoverFromBitmap(document.GetImage(1));
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex, SeverityLevel.Warning);

                }
            }
            catch (Exception ex)
            {
                // Any exception that reaches this point still yields at least an empty journal
                // article, keeping whatever was built before the failure.
                if (reference == null)
                    reference = new Reference(Project, ReferenceType.JournalArticle);

                Telemetry.TrackException(ex, SeverityLevel.Warning);
            }
            return reference;
        }

        [HandleProcessCorruptedStateExceptions]
        public async Task<Reference> ImportReferenceAsync(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                // Reads the stream from the current options and disposes the document after the
                // import. Failures in opening or parsing the document are logged and give null.
                using (ZenlaNia.Pdf.Document document = new ZenlaNia.Pdf.Document(FileImportOptions.Stream))
                {
                    return await ImportReferenceAsync(document, cancellationToken);
                }

            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning);
            }

            return null;
        }

        [HandleProcessCorruptedStateExceptions]
        private async Task<Reference> ImportSingleReferenceViaWebSearchAsync(ZenlaNia.Pdf.Analysis.DocumentParserResult documentParserResult,
            CancellationToken token)
        {
            // Search order: direct identifiers first, in parser order, then Title and Url entries,
            // which need slower lookups.
            var itemsToSearch = documentParserResult.Identifiers
                .Where(i => i.Type != DocumentIdentifierType.Title && i.Type != DocumentIdentifierType.Url)
                .ToList();
            itemsToSearch.AddRange(
                documentParserResult.Identifiers
                    .Where(i => i.Type == DocumentIdentifierType.Title || i.Type == DocumentIdentifierType.Url)
                    .ToList());
            if (!AllowTitleLookup)
                itemsToSearch.RemoveAll(o => o.Type == DocumentIdentifierType.Title || o.Type == DocumentIdentifierType.Url);
            Reference reference = null;
            foreach (var identifier in itemsToSearch)
            {
                if (CancelRequested)
                    return null;
                // The loop stops at the first identifier that yields a reference, so identifiers
                // earlier in the list take priority.
                SearchAttributeType searchAttributType = AdobeAcrobatFileImport.ConvertToSearchAttribute(identifier.Type);

                if (searchAttributType == SearchAttributeType.Doi)
                {
                    // Replaces the en dash, em dash and horizontal bar with a hyphen. It then
                    // strips one trailing "]" and then one trailing ">", so "…abc>]" becomes
                    // "…abc". The identifier object itself is changed, so the later DOI equality
                    // check compares against the cleaned key.
                    identifier.Key = identifier.Key.Replace('–', '-');
                    identifier.Key = identifier.Key.Replace('—', '-');
                    identifier.Key = identifier.Key.Replace('―', '-');
                    if (identifier.Key.EndsWith("]"))
                    {
                        identifier.Key = identifier.Key.Substring(0, identifier.Key.Length - 1);
                    }

                    if (identifier.Key.EndsWith(">"))
                    {
                        identifier.Key = identifier.Key.Substring(0, identifier.Key.Length - 1);
                    }
                }

                string searchTerm = identifier.Key;

                // A title is first resolved to a DOI through CrossRef, using the first Url
                // identifier as a hint. If no DOI comes back, this identifier is skipped.
                if (identifier.Type == DocumentIdentifierType.Title)
                {
                    string title = identifier.Key;
                    var urlIdentifier = documentParserResult.Identifiers.FirstOrDefault(i => i.Type == DocumentIdentifierType.Url);
                    string url = null;
                    if (urlIdentifier != null)
                    {
                        url = urlIdentifier.Key;
                    }
                    var fetcher = new CrossRefFetcher();
                    var parsedDoi = await fetcher.FetchDoiByTitleAsync(title, url, token);
                    if (string.IsNullOrEmpty(parsedDoi))
                        continue;
                    // Only the search switches to DOI. The identifier keeps its Title type and
                    // key, so FirstOrDefaultMatch still compares titles.
                    searchAttributType = SearchAttributeType.Doi;
                    searchTerm = parsedDoi;
                }


                // The transformers come from the identifier's own type, so a Url identifier
                // produces no search at all.
                var transformerGuids = AdobeAcrobatFileImport.GetTransformerIdsFromIdentifierType(identifier.Type);
                string documentText = documentParserResult.GetDocumentTextFromPage(identifier.PageNumber).ContentAsPlainText;

                foreach (var transformerGuid in transformerGuids)
                {
                    reference = await SearchViaDatabaseAsync(transformerGuid, searchTerm, searchAttributType, identifier, documentText, token);
                    if (reference != null)
                        break;
                }
                if (reference != null)
                    break;
            }
            return reference;
        }

        /// <summary>
        /// True when every last name among authors, editors and organizations occurs in the input
        /// text. A reference with no persons passes.
        /// </summary>
        private static bool IsAuthorsMatch(Reference reference, DocumentIdentifierResult identifier, string input)
        {
            return reference.AuthorsOrEditorsOrOrganizations.Select(per => per.LastName).All(
            lastName => input.Contains(lastName));
        }

        /// <summary>
        /// Strips Strings.Duplicate, lowercases, and removes non-word characters from both names;
        /// for example "The Title!" becomes "thetitle". The names match when GetLevenshteinDistance
        /// returns at least 0.9.
        /// </summary>
        static bool IsLevenShteinMatch(string name1, string name2)
        {
            if (name1.Contains(Strings.Duplicate))
                name1 = name1.Replace(Strings.Duplicate, string.Empty);
            name1 = Regex.Replace(name1.ToLowerInvariant(), @"\W", string.Empty);
            if (name2.Contains(Strings.Duplicate))
                name2 = name2.Replace(Strings.Duplicate, string.Empty);
            name2 = Regex.Replace(name2.ToLowerInvariant(), @"\W", string.Empty);
            return name1.GetLevenshteinDistance(name2) >= 0.9;
        }

        /// <summary>
        /// A reference without a title never matches. Otherwise the result depends only on the
        /// title comparison; documentText does not take part.
        /// </summary>
        private static bool IsReferenceMatch(Reference reference, DocumentIdentifierResult identifier, string documentText)
        {
            if (string.IsNullOrEmpty(reference.Title))
                return false;

            if (!IsLevenShteinMatch(reference.Title, identifier.Key))
                return false;

            return true;
        }

        /// <summary>
        /// searchText must be non-empty, because every branch below reads the single term added
        /// here through ElementAt(0). The branch is chosen by the search field: DOI goes through
        /// FetchDoiAsync and ignores transformerId, and PubMed ids always use the PubMed
        /// transformer. ISBN uses the given transformer, and any other field runs a general
        /// fetcher, keeping at most maxResultCount non-null results.
        /// </summary>
        private async Task<IEnumerable<Reference>> SearchIdentifierInDatabaseAsync(Guid transformerId, string searchText, SearchAttributeType searchAttributType, int maxResultCount, CancellationToken cancellationToken = default(CancellationToken))
        {
            var dataExchangeProperty = new OnlineImportDataExchangeProperty();
            if (!string.IsNullOrEmpty(searchText))
                dataExchangeProperty.SearchTerms.Add(new SearchTerm { SearchAttributeType = searchAttributType, Text = searchText });

            var results = new List<Reference>();

            if (dataExchangeProperty.SearchTerms.ElementAt(0).SearchAttributeType == SearchAttributeType.Doi)
            {
                Reference result = await new ReferenceIdentifierSupport().FetchDoiAsync(Transformers, dataExchangeProperty.SearchTerms.ElementAt(0).Text, cancellationToken);
                results.AddIfNotNull(result);
                return results;
            }
            else if (dataExchangeProperty.SearchTerms.ElementAt(0).SearchAttributeType == SearchAttributeType.PubMedId)
            {
                var transformer = await Transformers.GetByIdAsync(Transformer.PubMedOnlineImportTransformerId, cancellationToken);
                Reference result = await new ReferenceIdentifierSupport().FetchAsync(transformer, dataExchangeProperty.SearchTerms.ElementAt(0).Text, SearchAttributeType.Custom1, cancellationToken);
                results.AddIfNotNull(result);
                return results;
            }
            else if (dataExchangeProperty.SearchTerms.ElementAt(0).SearchAttributeType == SearchAttributeType.ISBN)
            {
                var transformer = await Transformers.GetByIdAsync(transformerId, cancellationToken);
                Reference result = await new ReferenceIdentifierSupport().FetchIsbnAsync(null, transformer, dataExchangeProperty.SearchTerms.ElementAt(0).Text, true, cancellationToken);
                results.AddIfNotNull(result);
                return results;
            }
            else
            {
                var transformer = await Transformers.GetByIdAsync(transformerId, cancellationToken);
                // An unknown transformer id gives an empty result instead of an exception.
                if (transformer == null) return Enumerable.Empty<Reference>();
                var fetcher = new FetcherFactory().Create(transformer, dataExchangeProperty);
                using (var importer = new Importer(fetcher, null))
                {
                    var resultCount = await importer.StartAsync(cancellationToken);
                    // The hit count is capped at maxResultCount, so only the first hits in fetcher
                    // order are fetched.
                    if (resultCount > maxResultCount) resultCount = maxResultCount;
                    for (int i = 0; i < resultCount; i++)
                    {
                        var entry = await importer.GetReferenceAsync(i, cancellationToken);
                        if (entry != null)
                            results.Add(entry);
                    }
                }
            }
            return results;
        }


        private async Task<Reference> SearchViaDatabaseAsync(Guid transformerId, string searchTerm, SearchAttributeType searchAttributType, DocumentIdentifierResult identifier, string documentText, CancellationToken token)
        {
            // Only one result is requested, so for AnyField, Title or Custom1 searches only the
            // top hit is checked by FirstOrDefaultMatch.
            var result = await SearchIdentifierInDatabaseAsync(transformerId, searchTerm, searchAttributType, 1, token);
            return FirstOrDefaultMatch(result, identifier, documentText);
        }

        /// <summary>
        /// With a stream in the options, one reference is imported from it. Otherwise each Args
        /// entry, converted with ToString, or else the single FileName, is imported as a file with
        /// a location added. Progress is first given the file count and then advanced once per
        /// file. The finally block clears Name and calls EndImport on every exit, including early
        /// returns. After an error or cancellation the method returns an empty sequence, even
        /// though References may already hold earlier imports.
        /// </summary>
        public override async Task<IEnumerable<Reference>> ImportAsync(CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
        {
            try
            {
                if (FileImportOptions.Stream != null)
                {
                    Reference referece = await ImportReferenceAsync(cancellationToken);
                    if (referece == null)
                        return Enumerable.Empty<Reference>();
                    return new List<Reference>() { referece };
                }
                var filenames = new List<string>();
                if (FileImportOptions.Args == null)
                    filenames.Add(FileImportOptions.FileName);
                else
                    foreach (var o in FileImportOptions.Args)
                        filenames.Add(o.ToString());
                // The total must be reported before the loop, so the per-file OnProgress calls can
                // be counted against it.
                OnProgress(filenames.Count);
                foreach (var filename in filenames)
                {
                    // Name shows the file currently being processed; it is cleared in finally.
                    Name = Path.GetFileNameWithoutExtension(filename);
                    if (CancelRequested || cancellationToken.IsCancellationRequested)
                        return Enumerable.Empty<Reference>();
                    Reference reference = await ImportReferenceAsync(filename,
                        FileImportOptions.AttachmentAction,
                        FileImportOptions.AttachmentNaming, cancellationToken);
                    if (reference != null)
                        References.Add(reference);
                    OnProgress();
                }
                return References;
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error);
                OnProgress(ProgressStatus.Error);
            }
            finally
            {
                Name = string.Empty;
                EndImport();
            }
            return Enumerable.Empty<Reference>();
        }
        [HandleProcessCorruptedStateExceptions]
        public static bool SetCoverFromPdf(Reference reference, string pdfFilePath)
        {
            try
            {
                using (FileStream fsSource = File.OpenRead(pdfFilePath))
                {
                    SetCoverFromPdf(reference, fsSource);
                }
                return true;
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Error);
            }
            return false;
        }

        [HandleProcessCorruptedStateExceptions]
        public static bool SetCoverFromPdf(Reference reference, Stream pdfDocumentStream)
        {
            try
            {
                using (ZenlaNia.Pdf.Document pdfDocument = new ZenlaNia.Pdf.Document(pdfDocumentStream))
                {
                    try
                    {
                        var image = pdfDocument.GetImage(1);
                        reference.SetCoverFromBitmap(image);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Error);
            }
            return false;
        }
        #endregion
    }
}
