/*
 * Turns records from a transformer's fetcher into Reference objects of the project. There are
 * three paths: a full import (ImportAsync), a preview that counts with StartAsync and then reads
 * one record at a time with GetReferenceAsync, and a lookup of one bibliography entry against
 * several online transformers (ImportBibliographyEntry). The transformer's mapping turns each
 * record into field-type/value items, and SetValueAsync applies them one by one to a new
 * Reference, creating a parent reference on the first parent field. Persons, locations,
 * quotations, tasks and private collection items are collected in working buffers and turned into
 * objects when a field of the same kind repeats, or when ValidateReference and
 * ValidateParentReference finish the record. AddReference then files import IDs, adds the parent
 * before the child and calls Reset; after all records, CreateRelations links children to parents
 * by import ID.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Settings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Processes records strictly one after another: the fields below hold the state of the record
    /// being built, so building calls on one instance must not interleave.
    /// </summary>
    public class Importer : ImportSession
    {
        /// <summary>
        /// Maps a Language text to the LanguageCode a reference held after that text was set, so
        /// later records with the same language text reuse the code; filled in the Language case of
        /// SetValueAsync.
        /// </summary>
        Dictionary<string, string> _language_languageCode = new Dictionary<string, string>();
        /// <summary>
        /// Raw name text to parsed Person, shared by all records of the session and used only when
        /// names are not kept as full names; DisposeFetcher clears it.
        /// </summary>
        Dictionary<string, Person> _personParseCache = new Dictionary<string, Person>();
        /// <summary>
        /// Trimmed keyword text to Keyword instance, so the same text yields the same Keyword
        /// object in every record; DisposeFetcher clears it.
        /// </summary>
        Dictionary<string, Keyword> _parsedKeywordsCache = new Dictionary<string, Keyword>();

        /// <summary>
        /// Container of the record being built, created by the first parent field in SetValueAsync;
        /// set to null before each record and by Reset.
        /// </summary>
        Reference _parentReference;
        /// <summary>
        /// Source of the records. It is null with the bibliography-entry constructor until
        /// ImportBibliographyEntry creates one, and null again after DisposeFetcher, which makes a
        /// later ImportAsync report an error.
        /// </summary>
        IFetcher _fetcher;
        /// <summary>
        /// Supplies mapping, field editing settings, id and name; ImportBibliographyEntry replaces
        /// it for each transformer it tries.
        /// </summary>
        Transformer _transformer;
        /// <summary>
        /// Optional project whose periodicals seed _journalLookup; when it is null the lookup stays
        /// empty.
        /// </summary>
        Project _sourceProject;
        /// <summary>
        /// Result set kept by StartAsync for later GetReferenceAsync and GetImportFieldValueAsync
        /// calls; both return null until StartAsync has set it.
        /// </summary>
        IFetchResultSet _resultSet;

        #region Variables-FieldMapping

        /// <summary>
        /// Import ID of the current record, from an ImportID field or generated in AddReference;
        /// empty means none has been assigned yet.
        /// </summary>
        string _importID = string.Empty;
        /// <summary>
        /// Reference type of the current record, which the mapping's Matches can change through its
        /// ref argument; seeded with the mapping default before each record.
        /// </summary>
        ImportReferenceType _importReferenceType = ImportReferenceType.None;
        /// <summary>
        /// Parent type read from a ParentReferenceReferenceType field and applied in
        /// ValidateParentReference; None means the data gave none.
        /// </summary>
        ImportReferenceType _importParentReferenceType = ImportReferenceType.None;
        /// <summary>
        /// Parent import ID seen before the record's own ImportID; it waits here until the ImportID
        /// field or AddReference can file the relation.
        /// </summary>
        string _parentReferenceID = string.Empty;

        /// <summary>
        /// Import ID to Reference for every record added in this session; CreateRelations looks up
        /// both ends of each relation here.
        /// </summary>
        Hashtable _referencesTable = new Hashtable();
        /// <summary>
        /// Child import ID to parent import ID. Hashtable.Add throws on a repeated child ID; the
        /// SetValueAsync cases that add here catch and log that.
        /// </summary>
        Hashtable _relationsTable = new Hashtable();
        /// <summary>
        /// Filled in the ImportID case with keys of the form "ownID:otherID" pointing to the
        /// current reference.
        /// </summary>
        Hashtable _reviewsTable = new Hashtable();
        /// <summary>
        /// Pending ID for _reviewsTable, used and cleared when the record's ImportID arrives.
        /// </summary>
        string _reviewingReferenceID = string.Empty;

        /// <summary>
        /// Buffers for items made of several fields. A Prepare method fills one buffer; a repeated
        /// field of the same kind, or the final flush in ValidateReference, turns the buffer into a
        /// real object and empties it.
        /// </summary>
        Proxy.AssetProxy _workingPrivateCollectionItem = new Proxy.AssetProxy();
        Proxy.LocationProxy _workingLocation = new Proxy.LocationProxy();
        /// <summary>
        /// Same buffering as _workingLocation, but for the parent's library location; flushed when
        /// ValidateParentReference keeps a new parent.
        /// </summary>
        Proxy.LocationProxy _workingParentLocation = new Proxy.LocationProxy();

        /// <summary>
        /// Start and end page are held separately and joined in ValidateReference, because the two
        /// fields can arrive in either order.
        /// </summary>
        string _pageStart = string.Empty;
        string _pageEnd = string.Empty;

        /// <summary>
        /// Parent page bounds, joined in ValidateParentReference and cleared by Reset.
        /// </summary>
        string _parentPageStart = string.Empty;
        string _parentPageEnd = string.Empty;

        /// <summary>
        /// Person buffers for the reference and for its parent; PreparePerson and
        /// PrepareParentPerson flush them when a name part repeats.
        /// </summary>
        Proxy.PersonProxy _workingPerson = new Proxy.PersonProxy();
        Proxy.PersonProxy _workingParentPerson = new Proxy.PersonProxy();

        /// <summary>
        /// Quotation buffer, flushed by PrepareQuotation on a repeated field or at the end of
        /// ValidateReference.
        /// </summary>
        Proxy.QuotationProxy _workingQuotation = new Proxy.QuotationProxy();

        /// <summary>
        /// Series editor names that arrived before the series title; applied as soon as the
        /// SeriesTitle field creates the series.
        /// </summary>
        string _seriesTitleEditorFullName = string.Empty;
        string _parentSeriesTitleEditorFullName = string.Empty;

        /// <summary>
        /// Task buffer, flushed by PrepareAddTask on a repeated field or by ValidateReference.
        /// </summary>
        Proxy.TaskProxy _workingTask = new Proxy.TaskProxy();



        /// <summary>
        /// Last electronic location added by LocationElectronic, so that a following
        /// LocationElectronicNotes field can set its notes; Reset clears it.
        /// </summary>
        Location _tempElectronicLocation;
        /// <summary>
        /// Built by BuildPeriodicalLookup on the first periodical field. Keys are digit-only ISSNs
        /// and lowercase names and abbreviations.
        /// </summary>
        Dictionary<string, Periodical> _journalLookup;
        /// <summary>
        /// Person parser settings per role, built on the first ParsePersonString call and kept for
        /// the importer's lifetime.
        /// </summary>
        Dictionary<PersonRole, PersonTextParserSettings> _personTextParserSettings;
        /// <summary>
        /// Keyword splitter built by KeywordRegex on first use from the transformer's
        /// KeywordSplitter.
        /// </summary>
        Regex _keywordRegex;

        #endregion

        #region Constructors

        /// <summary>
        /// Used for file and online imports. The fetcher supplies the transformer, the importer's
        /// name and the exchange properties; sourceProject, when given, feeds the periodical
        /// lookup.
        /// </summary>
        public Importer(IFetcher fetcher, Project sourceProject = null)
        {
            _fetcher = fetcher;
            _transformer = fetcher.Transformer;
            Name = _transformer.Name;
            this.DataExchangeProperty = fetcher.DataExchangeProperty;
            _sourceProject = sourceProject;
        }

        /// <summary>
        /// Used for bibliography-entry lookups. No fetcher or transformer is set here:
        /// ImportBibliographyEntry takes transformers from the repository and builds fetchers with
        /// the engine. Without a fetcher, the regular ImportAsync path reports an error and
        /// StartAsync returns 0.
        /// </summary>
        public Importer(DataExchangeProperty property, ITransformerRepository transformers, CitaviEngine engine, Project sourceProject = null)
        {
            this.DataExchangeProperty = property;
            Transformers = transformers;
            Engine = engine;
            _sourceProject = sourceProject;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Needed by ImportBibliographyEntry for the favorite lists in the settings and for
        /// creating fetchers.
        /// </summary>
        CitaviEngine Engine { get; set; }

        /// <summary>
        /// Repository that ImportBibliographyEntry asks for transformers by ID.
        /// </summary>
        ITransformerRepository Transformers { get; set; }

        public string SourceProjectAttachementFolderPath { get; set; }

        public string SourceProjectCoverFolderPath { get; set; }

        #endregion

        #region Methods-Import

        /// <summary>
        /// Disposes the fetcher only on explicit disposal, then lets the base class release its own
        /// state.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeFetcher();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposes the fetcher, drops the reference to it and clears the person and keyword
        /// caches. Exceptions are logged as critical and swallowed, so Dispose and the finally
        /// block of ImportAsync do not throw from here.
        /// </summary>
        void DisposeFetcher()
        {
            try
            {
                if (_fetcher != null)
                {
                    _fetcher.Dispose();
                }
                // With the field null, a second ImportAsync on the same instance finds no fetcher
                // and ends with ProgressStatus.Error.
                _fetcher = null;
                _personParseCache.Clear();
                _parsedKeywordsCache.Clear();
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Critical);
            }
        }

        /// <summary>
        /// Returns the values the mapping produces for one field type of the record at
        /// referenceIndex, without building a reference. Returns null when StartAsync has not
        /// stored a result set or the record does not exist, and the values gathered so far
        /// (usually none) when an exception was logged. It overwrites _importReferenceType as a
        /// side effect.
        /// </summary>
        public async Task<IEnumerable<string>> GetImportFieldValueAsync(ImportFieldType fieldType, int referenceIndex, CancellationToken token)
        {
            var list = new List<string>();
            try
            {
                if (_resultSet == null)
                    return null;

                // OnlineAddress and LocationElectronic count as one field here. Example: asking
                // for OnlineAddress on a record mapped to one OnlineAddress and one
                // LocationElectronic URL returns both URLs.
                var fieldSet = new List<ImportFieldType> { fieldType };
                if (fieldType == ImportFieldType.OnlineAddress)
                    fieldSet.Add(ImportFieldType.LocationElectronic);
                if (fieldType == ImportFieldType.LocationElectronic)
                    fieldSet.Add(ImportFieldType.OnlineAddress);

                // Matches reads the type and may change it through the ref argument, so the
                // mapping default goes in first.
                _importReferenceType = _transformer.Mapping.ReferenceTypeMapping.DefaultReferenceType;
                var record = await _resultSet.GetRecordAsync(referenceIndex, token);
                if (record == null)
                    return null;

                var importItems = _transformer.Mapping.Matches(record, ref _importReferenceType);
                list.AddRange(importItems.Where(importItem => fieldSet.Contains(importItem.FieldType)).Select(importItem => importItem.Value));
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
            return list;
        }

        public Task<Reference> GetReferenceAsync(int index)
        {
            // Same as the overload below, without cancellation.
            return GetReferenceAsync(index, CancellationToken.None);
        }

        /// <summary>
        /// Builds a preview reference from the record at index in the result set that StartAsync
        /// loaded. The reference is created for Project but is not added to References and gets no
        /// import ID. Returns null without a result set or record; if an exception is logged after
        /// the reference was created, the partly filled reference is returned.
        /// </summary>
        public async Task<Reference> GetReferenceAsync(int index, CancellationToken token)
        {
            Reference reference = null;
            try
            {
                if (_resultSet == null)
                    return null;

                // Clears buffers and the parent left from the previous preview, so values of an
                // earlier record do not leak into this one.
                Reset();
                _importReferenceType = _transformer.Mapping.ReferenceTypeMapping.DefaultReferenceType;
                var record = await _resultSet.GetRecordAsync(index, token);
                if (record == null)
                    return null;

                var importItems = _transformer.Mapping.Matches(record, ref _importReferenceType);
                // A mapping that recognised no type falls back to the mapping default rather than
                // keeping None.
                if (_importReferenceType == ImportReferenceType.None)
                {
                    _importReferenceType = _transformer.Mapping.ReferenceTypeMapping.DefaultReferenceType;
                }

                reference = new Reference(this.Project);
                reference._valueData.SourceOfBibliographicInformation = _transformer.Name;
                // Must be null before SetValueAsync, so the first parent field of this record
                // creates a new parent.
                _parentReference = null;

                foreach (var importItem in importItems)
                {
                    await SetValueAsync(reference, importItem.FieldType, importItem.Value);
                }

                // Flushes buffered persons, locations, quotations and tasks and settles type and
                // pages. Its result is ignored here, so a preview appears even when the content
                // check fails.
                ValidateReference(reference);

                // The parent is completed and linked only when a parent field was seen and the
                // child's final type can have parents.
                if (_parentReference != null && reference.ReferenceType.GetAllowedParents().Any())
                {
                    ValidateParentReference(reference);
                }

                // ValidateReference also builds a short title, but it returns before that step for
                // an ISBN merge and on an exception, so the check is repeated here.
                if (string.IsNullOrEmpty(reference.ShortTitle))
                {
                    reference.ShortTitle = reference.BuildAutoShortTitle();
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
            return reference;
        }

        public async Task<IEnumerable<Reference>> ImportAsync()
        {
            // Imports without cancellation or progress reporting.
            return await ImportAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Imports every record from the fetcher into References and returns them; a set
        /// BibliographyEntry switches to ImportBibliographyEntry instead. Each record is matched,
        /// filled by SetValueAsync and passed to AddReference, and CreateRelations links parents
        /// and children at the end. The finally block runs EndImport and DisposeFetcher on every
        /// exit past the fetcher check, so one instance can run this path only once. The attribute
        /// lets the catch blocks see corrupted-state exceptions on .NET Framework.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public override async Task<IEnumerable<Reference>> ImportAsync(CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
        {
            // The bibliography path calls EndImport itself, in its own finally, and returns before
            // the try below, so DisposeFetcher does not run for it.
            if (this.DataExchangeProperty.BibliographyEntry != null)
            {
                await ImportBibliographyEntry(null);
                return References;
            }

            var recordsCount = 0;
            try
            {
                // A fetcher exists only with the first constructor and only until an earlier
                // import disposed it.
                if (_fetcher == null)
                {
                    OnProgress(new ProgressEventArgs(this, ProgressStatus.Error));
                    return Enumerable.Empty<Reference>();
                }

                var progressEventArgs = new ProgressEventArgs(this, ProgressStatus.Initializing);

                // Only the first progress text differs between online and file imports; other
                // transformer types keep the current text.
                switch (this.DataExchangeProperty.TransformerType)
                {
                    case TransformerType.OnlineImport:
                        ProgressText = ZenlaNia.Resources.Strings.ImportProgressCancel;
                        break;
                    case TransformerType.FileImport:
                        ProgressText = ZenlaNia.Resources.Strings.ImportProgressStarting;
                        break;
                }
                OnProgress(progressEventArgs);

                Telemetry.TrackTrace("Import", SeverityLevel.Error, new("DisplayName", _transformer.Name), new("Id", _transformer.Id));

                IFetchResultSet resultSet;
                // The fetch runs inside a telemetry operation; the result count and transformer
                // name are attached when a result set comes back.
                using (var operation = Telemetry.StartOperation("ImportFetchAsync"))
                {
                    resultSet = await _fetcher.FetchAsync(cancellationToken).ConfigureAwait(false);
                    if (resultSet != null)
                    {
                        operation.Telemetry.Properties["ResultSet"] = resultSet.Count.ToString();
                        operation.Telemetry.Properties["Transformer"] = _transformer.Name;
                    }
                }

                // The WorldCat transformer is capped: with 2500 records found, only the first 1000
                // are read. -1 means no cap, which applies to every other transformer.
                var maxResultsCount = _transformer.Id == Transformer.WorldCatTransformerId ? 1000 : -1;

                if (resultSet != null)
                {
                    recordsCount = resultSet.Count;
                    Telemetry.TrackTrace("Records found", SeverityLevel.Verbose, new("Count", recordsCount), new("Transformer", _transformer.Name));

                    if (maxResultsCount != -1 && recordsCount > maxResultsCount)
                    {
                        Telemetry.TrackTrace("Records found", SeverityLevel.Verbose, new("Transformer.DisplayName", _transformer.Name), new("MaxResultsCount", maxResultsCount));
                        recordsCount = maxResultsCount;
                    }

                    // Reports the total so progress can be measured against the number of records
                    // that will be read.
                    OnProgress(recordsCount);

                    // Sorting and change notifications of the reference list and the project's
                    // persons and keywords are switched off for the bulk insert.
                    References.AutoSort = false;
                    this.Project.Persons.SuspendNotification();
                    this.Project.Keywords.SuspendNotification();
                    this.Project.Keywords.AutoSort = false;
                    this.Project.Persons.AutoSort = false;

                    // Counts failing records in a row; each success sets it back to 0. On the 11th
                    // failure in a row the exception is rethrown to the outer catch, which ends
                    // the whole import. Example: 10 bad records, 1 good one and 10 more bad ones
                    // keep the import going.
                    var exceptionCounter = 0;
                    using (Telemetry.StartOperation("ImportCreateReferences"))
                    {
                        for (var i = 0; i < recordsCount; i++)
                        {
                            // Each record starts from the mapping default, because Matches may
                            // have changed the type while reading the previous record.
                            _importReferenceType = _transformer.Mapping.ReferenceTypeMapping.DefaultReferenceType;
                            try
                            {
                                var record = await resultSet.GetRecordAsync(i, cancellationToken).ConfigureAwait(false);

                                // Cancellation is checked once the record has arrived and again
                                // after its fields are applied. Returning still runs the finally
                                // block; references added so far stay in References, but the
                                // caller gets an empty sequence.
                                if (CancelRequested || cancellationToken.IsCancellationRequested)
                                {
                                    Telemetry.TrackTrace("Cacelling", SeverityLevel.Verbose, new("Transformer", _transformer.Name));
                                    OnProgress(ProgressStatus.Cancel);
                                    return Enumerable.Empty<Reference>();
                                }

                                var importItems = _transformer.Mapping.Matches(record, ref _importReferenceType);
                                // Records that give no mapped items are skipped and do not count
                                // as failures.
                                if (importItems == null || importItems.Count == 0)
                                    continue;

                                if (_importReferenceType == ImportReferenceType.None)
                                {
                                    _importReferenceType = _transformer.Mapping.ReferenceTypeMapping.DefaultReferenceType;
                                }

                                // The reference is created for the project but joins References
                                // only through AddReference.
                                var reference = new Reference(this.Project);
                                // Sorting and notifications on the new reference stay off while
                                // fields arrive; notification is resumed after AddReference.
                                reference._keywords.AutoSort = false;
                                reference.SuspendPropertyChangeNotification();
                                reference._authors.AutoSort = false;
                                reference.SourceOfBibliographicInformation = _transformer.Name;
                                // Set to null so that the first parent field of this record
                                // creates a new parent instead of reusing the previous record's.
                                _parentReference = null;

                                foreach (var importItem in importItems)
                                {
                                    // ReferenceType items were already used by Matches through its
                                    // ref argument, so they are not applied again.
                                    if (importItem.FieldType != ImportFieldType.ReferenceType)
                                    {
                                        await SetValueAsync(reference, importItem.FieldType, importItem.Value);
                                    }
                                }

                                if (CancelRequested || cancellationToken.IsCancellationRequested)
                                {
                                    Telemetry.TrackTrace("Cacelling", SeverityLevel.Verbose, new("Transformer", _transformer.Name));
                                    OnProgress(ProgressStatus.Cancel);
                                    return Enumerable.Empty<Reference>();
                                }

                                // AddReference flushes buffers, validates, files import IDs, may
                                // add a parent and ends with Reset. A reference that fails
                                // validation or merges into an existing book is not added.
                                AddReference(reference, false);
                                reference.ResumePropertyChangeNotification();
                                exceptionCounter = 0;
                            }
                            catch (Exception ex)
                            {
                                exceptionCounter++;
                                Telemetry.TrackException(ex);
                                if (exceptionCounter > 10)
                                    throw;
                            }
                        }
                    }
                }

                // Runs only after all records, because a child's ParentReferenceID may name a
                // record that comes later in the data.
                CreateRelations();
            }
            catch (Exception ex)
            {
                // The failure is stored in Exception and reported, together with the number of
                // references imported before it.
                this.Exception = ex;
                Telemetry.TrackException(ex);
                OnProgress(References.Count);
                OnProgress(ProgressStatus.Error);
            }
            finally
            {
                // Runs after success, error and cancellation alike; the fetcher cannot be used
                // again afterwards.
                EndImport();
                DisposeFetcher();
            }
            return References;
        }

        /// <summary>
        /// Looks up one bibliography entry by asking online transformers until one returns a record
        /// that the entry accepts. The top-level call passes null and works on
        /// DataExchangeProperty; while nothing matches, the method calls itself with each next
        /// property that the entry's GetNextDataExchangeProperty offers. Only the top-level call
        /// runs the final block, which adds a fallback reference when nothing matched, sets Found,
        /// disposes kept fetchers and calls EndImport.
        /// </summary>
        async Task ImportBibliographyEntry(DataExchangeProperty dataExchangeProperty)
        {
            // A null argument marks the outermost call, the only one that finishes the import in
            // the finally block.
            var isInitRequest = dataExchangeProperty == null;
            // Holds fetchers whose result the entry rejected, so the same transformer can reuse
            // its fetcher within this call.
            var fetcherDictionary = new Dictionary<Transformer, IFetcher>();
            try
            {
                if (dataExchangeProperty != null)
                {
                    this.DataExchangeProperty = dataExchangeProperty;
                }

                // The property is used as an online property; its search terms decide which
                // transformers are tried.
                var onlineProperty = this.DataExchangeProperty as OnlineImportDataExchangeProperty;
                var transformerIds = new List<Guid>();

                // The first matching term wins: an ISBN uses the ISBN favorites in stored order, a
                // PubMed ID uses only PubMed, a DOI tries CrossRef, PubMed and DataCite in that
                // order, and otherwise every checked bibliography favorite is used.
                if (onlineProperty.SearchTerms[SearchAttributeType.ISBN] != null)
                {
                    transformerIds.AddRange(Engine.Settings.DataExchange.OnlineTransformerIsbnFavorites.Select(item => item.Id));
                }
                else if (onlineProperty.SearchTerms[SearchAttributeType.PubMedId] != null)
                {
                    transformerIds.Add(Transformer.PubMedOnlineImportTransformerId);
                }
                else if (onlineProperty.SearchTerms[SearchAttributeType.Doi] != null)
                {
                    transformerIds.Add(Transformer.CrossRefTransformerId);
                    transformerIds.Add(Transformer.PubMedOnlineImportTransformerId);
                    transformerIds.Add(Transformer.DataCiteTransformerId);
                }
                else
                {
                    foreach (DataExchangeFavorite favorite in Engine.Settings.DataExchange.BibliographyTransformerFavorites)
                    {
                        if (favorite.Checked)
                        {
                            transformerIds.Add(favorite.Id);
                        }
                    }
                }

                foreach (var transformerId in transformerIds)
                {
                    Transformer activeTransformer;
                    // The CrossRef transformer comes from the fetcher class itself, not from the
                    // repository.
                    if (transformerId == Transformer.CrossRefTransformerId)
                    {
                        activeTransformer = CrossRefFetcher.CrossRefTransformer;
                    }
                    else
                    {
                        activeTransformer = await Transformers.GetByIdAsync(transformerId, default);
                    }

                    // A transformer ID the repository cannot resolve is skipped.
                    if (activeTransformer == null)
                        continue;

                    // Cancellation is checked once per transformer, before any query is sent.
                    if (CancelRequested)
                    {
                        OnProgress(ProgressStatus.Cancel);
                        return;
                    }

                    // The chosen transformer becomes current for mapping and naming, and Reset
                    // clears buffers left from the previous attempt.
                    this.DataExchangeProperty.Transformer = activeTransformer;
                    _transformer = activeTransformer;
                    Name = _transformer.Name;
                    Reset();

                    // A fetcher kept from an earlier rejected attempt with the same transformer is
                    // reused with the new property instead of building another.
                    if (fetcherDictionary.ContainsKey(activeTransformer))
                    {
                        _fetcher = fetcherDictionary[activeTransformer];
                        _fetcher.DataExchangeProperty = dataExchangeProperty;
                    }
                    else
                    {
                        // For PubMed, the entry text is first searched for a PubMed ID. When one
                        // is found, the query is replaced by a property that searches that ID
                        // through the Custom1 attribute and keeps the entry.
                        if (_transformer.Id == Transformer.PubMedOnlineImportTransformerId)
                        {
                            var pubMedId = (await PubMedClient.SearchPubMedId(this.DataExchangeProperty.BibliographyEntry.Content)).Item1;
                            if (!string.IsNullOrEmpty(pubMedId))
                            {
                                var pubMedProperty = new OnlineImportDataExchangeProperty();
                                pubMedProperty.BibliographyEntry = this.DataExchangeProperty.BibliographyEntry;
                                pubMedProperty.SearchTerms.Add(new SearchTerm(pubMedId, SearchAttributeType.Custom1));
                                this.DataExchangeProperty = pubMedProperty;
                            }
                        }

                        // Each search term is translated to the transformer's own search
                        // attribute, on a clone of the property. If any term has no counterpart,
                        // this transformer is skipped. Example: a property with ISBN and Title
                        // terms is skipped for a transformer that defines only Title.
                        var fetcherProperty = this.DataExchangeProperty.Clone() as OnlineImportDataExchangeProperty;
                        var allSearchAttributesSupported = true;
                        foreach (var searchTerm in fetcherProperty.SearchTerms.ToList())
                        {
                            var searchAttribute = _transformer.OnlineImportSettings.QuerySettings.SearchAttributes[searchTerm.SearchAttributeType];
                            if (searchAttribute == null)
                            {
                                allSearchAttributesSupported = false;
                                break;
                            }
                            searchTerm.SearchAttributeType = searchAttribute.SearchAttributeType;
                            searchTerm.SearchAttribute = searchAttribute;
                        }

                        if (!allSearchAttributesSupported)
                            continue;

                        _fetcher = new FetcherFactory().Create(_transformer, fetcherProperty, Engine);
                        // A null fetcher from the factory skips this transformer.
                        if (_fetcher == null)
                            continue;
                    }

                    try
                    {
                        Reference reference = null;
                        var recordIndex = 0;

                        // Paired with the call in finally, so the transformer's parallel mode is
                        // switched off again even when fetching fails.
                        activeTransformer.TryParallelWorking(true, CancellationToken.None);
                        OnProgress(ProgressStatus.Initializing);

                        var resultSet = await _fetcher.FetchAsync(default);
                        if (resultSet != null && resultSet.Count > 0)
                        {
                            _importReferenceType = _transformer.Mapping.ReferenceTypeMapping.DefaultReferenceType;
                            // Only the first record of the result set is considered.
                            var record = await resultSet.GetRecordAsync(recordIndex, default);
                            var importItems = _transformer.Mapping.Matches(record, ref _importReferenceType);

                            reference = new Reference(this.Project);
                            reference.SourceOfBibliographicInformation = _transformer.Name;

                            // Returning here still runs both finally blocks.
                            if (CancelRequested)
                                return;

                            foreach (var importItem in importItems)
                            {
                                await SetValueAsync(reference, importItem.FieldType, importItem.Value);
                            }

                            // The entry decides whether the fetched reference is the cited work. A
                            // rejected result is not added; its fetcher is kept for reuse, and the
                            // parent created by its fields is dropped.
                            if (!this.DataExchangeProperty.BibliographyEntry.Validate(reference))
                            {
                                if (_fetcher != null && !fetcherDictionary.ContainsKey(activeTransformer))
                                {
                                    fetcherDictionary.Add(activeTransformer, _fetcher);
                                }
                                _parentReference = null;
                            }
                            else
                            {
                                // An accepted result gets the entry's URL as online address and
                                // the raw entry text as notes before it is added.
                                if (!string.IsNullOrEmpty(this.DataExchangeProperty.BibliographyEntry.Url))
                                {
                                    await SetValueAsync(reference, ImportFieldType.OnlineAddress, this.DataExchangeProperty.BibliographyEntry.Url);
                                }
                                OnProgress();
                                reference.Notes = this.DataExchangeProperty.BibliographyEntry.Content;
                                AddReference(reference, false);
                            }
                        }

                        if (CancelRequested)
                        {
                            OnProgress(ProgressStatus.Cancel);
                            return;
                        }

                        // Stops at the first transformer that produced a reference; later
                        // transformers and next properties are not tried.
                        if (References.Count > 0)
                        {
                            OnProgress(References.Count);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors of one transformer are logged and swallowed so the next
                        // transformer is still tried.
                        Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat, new("activeTransformer", activeTransformer.Name));
                    }
                    finally
                    {
                        activeTransformer.TryParallelWorking(false, CancellationToken.None);
                    }
                }

                // Nothing matched with this property, so the entry's next alternative query is
                // tried, recursively, until the entry offers none.
                var nextDataExchangeProperty = this.DataExchangeProperty.BibliographyEntry.GetNextDataExchangeProperty();
                if (nextDataExchangeProperty != null)
                {
                    await ImportBibliographyEntry(nextDataExchangeProperty);
                }
            }
            finally
            {
                // Only the outermost call finishes the import; recursive calls pass a property and
                // skip this block.
                if (isInitRequest)
                {
                    // Fallback when nothing matched and nothing was cancelled: the entry's own
                    // fields become a minimal reference, and an ISBN makes it a Book. It is added
                    // with ignoreCheck so validation cannot reject it, and Found is set to false.
                    if (!References.Any() && this.DataExchangeProperty != null && !CancelRequested)
                    {
                        var entry = this.DataExchangeProperty.BibliographyEntry;
                        var reference = new Reference(this.Project);

                        if (!string.IsNullOrEmpty(entry.Isbn))
                        {
                            reference.ReferenceType = ReferenceType.Book;
                            reference.Isbn = entry.Isbn;
                        }
                        if (!string.IsNullOrEmpty(entry.Url))
                        {
                            reference.OnlineAddress = entry.Url;
                        }
                        if (!string.IsNullOrEmpty(entry.Year))
                        {
                            reference.Year = entry.Year;
                        }
                        if (!string.IsNullOrEmpty(entry.PubMedId))
                        {
                            reference.PubMedId = entry.PubMedId;
                        }
                        if (!string.IsNullOrEmpty(entry.Doi))
                        {
                            reference.Doi = entry.Doi;
                        }
                        if (!string.IsNullOrEmpty(entry.PageRange))
                        {
                            reference.PageRange = (PageRange)entry.PageRange;
                        }
                        if (!string.IsNullOrEmpty(entry.Volume))
                        {
                            reference.Volume = entry.Volume;
                        }

                        entry.Found = false;
                        reference.Notes = entry.Content;
                        AddReference(reference, true);
                        OnProgress(0);
                    }
                    else
                    {
                        // Reached when at least one reference was added, or when the import was
                        // cancelled.
                        this.DataExchangeProperty.BibliographyEntry.Found = true;
                    }

                    // Kept fetchers from this call are disposed before the import ends.
                    foreach (var pair in fetcherDictionary)
                    {
                        pair.Value.Dispose();
                    }

                    EndImport();
                }
            }
        }

        public Task<int> StartAsync()
        {
            // Starts without cancellation.
            return StartAsync(CancellationToken.None);
        }

        /// <summary>
        /// Prepares the preview: fetches the result set and returns how many records
        /// GetReferenceAsync may read, with WorldCat capped at 1000. Returns 0 when the fetch
        /// returns null or throws; a thrown exception is kept in Exception. Unlike ImportAsync,
        /// this leaves the fetcher alive for later reads.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public async Task<int> StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                Reset();
                // The property is filled only when the fetcher has none, so a property set on the
                // fetcher beforehand wins.
                if (_fetcher.DataExchangeProperty == null)
                {
                    _fetcher.DataExchangeProperty = this.DataExchangeProperty;
                }

                // Stored in the field so later GetReferenceAsync calls can read from it.
                _resultSet = await _fetcher.FetchAsync(cancellationToken);

                var maxResultsCount = _transformer.Id == Transformer.WorldCatTransformerId ? 1000 : -1;

                if (_resultSet != null)
                {
                    var count = _resultSet.Count;
                    Telemetry.TrackTrace("Records found", SeverityLevel.Verbose, new("Count", count), new("Transformer", _transformer.Name));
                    if (maxResultsCount != -1 && count > maxResultsCount)
                    {
                        count = maxResultsCount;
                    }
                    return count;
                }
            }
            catch (Exception ex)
            {
                this.Exception = ex;
                Telemetry.TrackException(ex);
            }
            return 0;
        }

        /// <summary>
        /// Turns one RIS text into a reference with the given transformer, or with the engine's RIS
        /// transformer when none is given. Returns null when no transformer is found or the text
        /// yields no record. The result comes from GetReferenceAsync, so it is created for project
        /// but not added to any reference list here.
        /// </summary>
        internal static async Task<Reference> ImportReferenceFromRISAsync(Project project, string risText, Transformer transformer = null)
        {
            var engine = project.Engine;
            if (transformer == null)
            {
                transformer = await engine.TransformerManager.GetByIdAsync(Transformer.RISTransformerId);
                if (transformer == null)
                {
                    Telemetry.TrackTrace("RIS Transformer not found", SeverityLevel.Error);
                    return null;
                }
            }

            // The RIS text is handed over as the property's Content.
            var property = new FileImportDataExchangeProperty { Content = risText };

            // Both objects are disposed on return; disposing the importer also disposes the
            // fetcher through DisposeFetcher.
            using (var fetcher = new FetcherFactory().Create(transformer, property, engine))
            using (var importer = new Importer(fetcher, project))
            {
                // StartAsync loads the result set that GetReferenceAsync then reads; a count of 0
                // covers no records and a failed fetch.
                if (await importer.StartAsync() == 0)
                    return null;

                return await importer.GetReferenceAsync(0);
            }
        }

        #endregion

        #region Methods-FieldMapping

        /// <summary>
        /// Finishes the current record and adds it, and possibly its parent, to References. Import
        /// IDs come first: every record gets an entry in _referencesTable, with a generated GUID
        /// when the data had no ImportID, and a pending ParentReferenceID is filed under that ID.
        /// ignoreCheck adds the child without running ValidateReference. Reset runs last and clears
        /// per-record state for the next record.
        /// </summary>
        void AddReference(Reference reference, bool ignoreCheck = false)
        {

            // Example: a record with ParentReferenceID "P1" but no ImportID gets a GUID, the
            // relation GUID to "P1" and a table entry, so CreateRelations can still attach it. The
            // next check then sees a non-empty ID and does nothing.
            if (_parentReferenceID.Length > 0 && _importID.Length == 0)
            {
                _importID = Guid.NewGuid().ToString();
                _relationsTable.Add(_importID, _parentReferenceID);
                _referencesTable.Add(_importID, reference);
            }
            if (_importID.Length == 0)
            {
                // Records without any import ID still get one, so each added reference can be
                // found as a parent by CreateRelations.
                _importID = Guid.NewGuid().ToString();
                _referencesTable.Add(_importID, reference);
            }

            // The parent is validated and added before the child, so parents come before their
            // children in References. True comes only for a new parent with identifying content;
            // attaching to an existing parent returns false and adds nothing.
            if (ValidateParentReference(reference))
            {
                _parentReference.SourceOfBibliographicInformation = _transformer.Name;
                base.References.Add(_parentReference);
            }

            // ValidateReference also flushes the buffers. False means no identifying content, a
            // merge into an existing book with the same ISBN, or an error, and the reference is
            // then dropped.
            if (ignoreCheck || ValidateReference(reference))
            {
                base.References.Add(reference);
                base.OnProgress();
            }
            this.Reset();
        }

        /// <summary>
        /// Links children to parents after the import, using the child-to-parent import IDs in
        /// _relationsTable. Relations whose parent ID never appeared are ignored. If the parent's
        /// type cannot hold the child's type, the parent becomes BookEdited and its authors become
        /// editors before linking. An exception stops the remaining links and is logged.
        /// </summary>
        void CreateRelations()
        {
            if (_relationsTable.Count == 0)
                return;
            try
            {
                Reference parentReference = null;
                Reference childReference = null;
                foreach (string sourceId in _relationsTable.Keys)
                {
                    // Only the parent needs a lookup: each relation is added together with a table
                    // entry for the child under the same ID.
                    if (_referencesTable.ContainsKey(_relationsTable[sourceId]))
                    {
                        childReference = (Reference)_referencesTable[sourceId];
                        parentReference = (Reference)_referencesTable[_relationsTable[sourceId]];

                        if (parentReference.ReferenceType.AllowedChildren.Contains(childReference.ReferenceType))
                        {
                            childReference.ParentReference = parentReference;
                        }
                        else
                        {
                            // Turns the parent into an edited book so it can hold the child; its
                            // authors move to Editors because that type has editors.
                            parentReference.ReferenceType = ReferenceType.BookEdited;
                            parentReference.Editors.AddItemRange(parentReference.Authors);
                            parentReference.Authors.Clear();

                            childReference.ParentReference = parentReference;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// A parent field is any field type whose enum name contains "ParentReference", such as
        /// ParentReferenceTitle. ParentReferenceID is excluded because it names a parent record by
        /// ID and must not create a parent object.
        /// </summary>
        bool IsParentFieldType(ImportFieldType fieldType)
        {
            if (fieldType == ImportFieldType.ParentReferenceID)
                return false;

            return (fieldType.ToString().IndexOf("ParentReference") != -1);
        }

        /// <summary>
        /// Turns the buffered location into a Location whose library is built from the buffered
        /// name. When the mapping requires a library pattern and no library name was buffered, no
        /// location is created.
        /// </summary>
        void AddLocation(Reference reference)
        {
            if (!_workingLocation.IsValid)
                return;

            Library library = null;
            Location location = null;

            if (_workingLocation.Library.Length > 0)
            {
                library = new Library(this.Project, _workingLocation.Library);
            }

            if (library == null && _transformer.Mapping.LibraryHasRequiredPattern)
                return;

            // Notes are set alongside the call number; the buffer is emptied once the location is
            // added.
            location = new Location(reference, library, _workingLocation.CallNumber)
            {
                Notes = _workingLocation.Notes
            };

            reference.Locations.Add(location);

            _workingLocation.SetEmpty();
        }

        /// <summary>
        /// Buffers one location field. A repeated call number or library means a new location
        /// begins, so the buffered one is added first; notes never start a new location. One
        /// transformer, identified by a fixed ID, instead appends a repeated call number to the
        /// buffered one while no library is known. Example: call numbers "A" then "B" give "AB" for
        /// that transformer, while for others "A" is flushed through AddLocation first.
        /// </summary>
        void PrepareLocation(Reference reference, ImportFieldType importFieldType, string value)
        {
            if (importFieldType != ImportFieldType.LocationNotes)
            {
                var workingValue = _workingLocation.GetValue(importFieldType);
                if (!string.IsNullOrEmpty(workingValue))
                {
                    if (importFieldType == ImportFieldType.LocationCallNumber)
                        if (_transformer.Id == new Guid("5fb9465a-e25b-4941-a8fb-1a97bf142413"))
                        {
                            if (string.IsNullOrEmpty(_workingLocation.Library))
                            {
                                _workingLocation.CallNumber += value;
                                return;
                            }
                        }
                    AddLocation(reference);
                }
            }
            _workingLocation.SetValue(importFieldType, value);
        }

        /// <summary>
        /// Parent counterpart of AddLocation. A library text with two capital letters joined only
        /// by word characters or dots, such as "UB" or "ETH", is stored as an abbreviation; other
        /// text such as "City library" becomes the library name. The location is created with
        /// library type and gets the buffered call number and notes.
        /// </summary>
        void AddParentLocation(Reference reference)
        {
            if (!_workingParentLocation.IsValid)
                return;

            Library library = null;
            Location location = null;

            if (_workingParentLocation.Library.Length > 0)
                if (library == null)
                {
                    if (Regex.IsMatch(_workingParentLocation.Library, @"[A-Z](\w|\.)*?[A-Z]"))
                    {
                        library = new Library(this.Project)
                        {
                            Abbreviation = _workingParentLocation.Library
                        };
                    }
                    else
                        library = new Library(this.Project, _workingParentLocation.Library);
                }
            // With a required library pattern and no library, the parent location is dropped.
            if (library == null && _transformer.Mapping.LibraryHasRequiredPattern)
                return;

            location = new Location(reference, LocationType.Library, (string)null, string.Empty);

            if (library != null)
                location._library = library;

            location.CallNumber = _workingParentLocation.CallNumber;
            location.Notes = _workingParentLocation.Notes;

            reference.Locations.Add(location);

            _workingParentLocation.SetEmpty();
        }

        /// <summary>
        /// Parent counterpart of PrepareLocation: a repeated call number or library flushes the
        /// buffered parent location, notes do not.
        /// </summary>
        void PrepareParentLocation(Reference reference, ImportFieldType importFieldType, string value)
        {
            if (importFieldType != ImportFieldType.ParentReferenceLocationNotes)
            {
                var workingValue = _workingParentLocation.GetValue(importFieldType);
                if (!string.IsNullOrEmpty(workingValue))
                {
                    AddParentLocation(reference);
                }
            }
            _workingParentLocation.SetValue(importFieldType, value);
        }

        /// <summary>
        /// Indexes the source project's periodicals by every identifier a record may carry. ISSNs
        /// keep only digits ("1234-5678" becomes "12345678"), and names and abbreviations are
        /// lowercased, the same way PreparePeriodical builds its keys. When two periodicals share a
        /// key, the first keeps it. Without a source project the lookup is empty, so every lookup
        /// misses.
        /// </summary>
        void BuildPeriodicalLookup()
        {
            _journalLookup = new Dictionary<string, Periodical>();

            if(_sourceProject == null)
                return;

            foreach (Periodical j in _sourceProject.Periodicals)
            {
                string issn = Regex.Replace(j.Issn, @"\D", string.Empty);
                string eissn = Regex.Replace(j.Eissn, @"\D", string.Empty);

                string name = j.Name.ToLowerInvariant();
                string standardAbbreviation = j.StandardAbbreviation.ToLowerInvariant();
                string userAbbreviation1 = j.UserAbbreviation1.ToLowerInvariant();
                string userAbbreviation2 = j.UserAbbreviation2.ToLowerInvariant();

                if (!string.IsNullOrEmpty(issn) && !_journalLookup.ContainsKey(issn))
                    _journalLookup.Add(issn, j);

                if (!string.IsNullOrEmpty(eissn) && !_journalLookup.ContainsKey(eissn))
                    _journalLookup.Add(eissn, j);

                if (!string.IsNullOrEmpty(name) && !_journalLookup.ContainsKey(name))
                    _journalLookup.Add(name, j);

                if (!string.IsNullOrEmpty(standardAbbreviation) && !_journalLookup.ContainsKey(standardAbbreviation))
                    _journalLookup.Add(standardAbbreviation, j);

                if (!string.IsNullOrEmpty(userAbbreviation1) && !_journalLookup.ContainsKey(userAbbreviation1))
                    _journalLookup.Add(userAbbreviation1, j);

                if (!string.IsNullOrEmpty(userAbbreviation2) && !_journalLookup.ContainsKey(userAbbreviation2))
                    _journalLookup.Add(userAbbreviation2, j);
            }
        }

        /// <summary>
        /// Maps parent periodical field types onto the plain ones and applies them to the given
        /// reference, which SetValueAsync passes as the parent.
        /// </summary>
        void PrepareParentReferencePeriodical(Reference reference, ImportFieldType importFieldType, string value)
        {
            switch (importFieldType)
            {
                case ImportFieldType.ParentReferencePeriodicalIssn:
                    PreparePeriodical(reference, ImportFieldType.PeriodicalIssn, value);
                    break;
                case ImportFieldType.ParentReferencePeriodicalEIssn:
                    PreparePeriodical(reference, ImportFieldType.PeriodicalEIssn, value);
                    break;
                case ImportFieldType.ParentReferencePeriodicalName:
                    PreparePeriodical(reference, ImportFieldType.PeriodicalName, value);
                    break;
                case ImportFieldType.ParentReferencePeriodicalNotes:
                    PreparePeriodical(reference, ImportFieldType.PeriodicalNotes, value);
                    break;
                case ImportFieldType.ParentReferencePeriodicalStandardAbbreviation:
                    PreparePeriodical(reference, ImportFieldType.PeriodicalStandardAbbreviation, value);
                    break;
                case ImportFieldType.ParentReferencePeriodicalUserAbbreviation1:
                    PreparePeriodical(reference, ImportFieldType.PeriodicalUserAbbreviation1, value);
                    break;
                case ImportFieldType.ParentReferencePeriodicalUserAbbreviation2:
                    PreparePeriodical(reference, ImportFieldType.PeriodicalUserAbbreviation2, value);
                    break;
                case ImportFieldType.ParentReferencePeriodicalPagination:
                    PreparePeriodical(reference, ImportFieldType.PeriodicalPagination, value);
                    break;
            }
        }

        /// <summary>
        /// Applies one periodical field and prefers reusing a periodical: first one already
        /// attached to a reference imported in this session, then a source-project periodical from
        /// the lookup, and only then the value is written into the record's own periodical.
        /// Replacing the periodical discards what earlier fields of this record had written into
        /// the previous instance.
        /// </summary>
        void PreparePeriodical(Reference reference, ImportFieldType importFieldType, string value)
        {
            if (reference.Periodical == null)
                reference.Periodical = new Periodical(this.Project);

            // The lookup is built once, on the first periodical field of the session.
            if (_journalLookup == null)
                BuildPeriodicalLookup();

            switch (importFieldType)
            {
                case ImportFieldType.PeriodicalIssn:
                case ImportFieldType.PeriodicalEIssn:
                    // Reuse needs an exact text match on Issn or Eissn of an imported periodical;
                    // the digit-only form is used only for the source-project lookup. Example:
                    // "1234-5678" reuses an imported periodical with Issn "1234-5678" but not one
                    // stored as "12345678".
                    foreach (var importedReference in References)
                    {
                        if (importedReference.Periodical != null && (importedReference.Periodical.Issn == value || importedReference.Periodical.Eissn == value))
                        {
                            reference.Periodical = importedReference.Periodical;
                            return;
                        }
                    }
                    string parsedIssn = Regex.Replace(value, @"\D", string.Empty);
                    if (_journalLookup.ContainsKey(parsedIssn))
                    {
                        // A lookup hit is cloned for this project rather than attached directly.
                        reference.Periodical = _journalLookup[parsedIssn].Clone(this.Project);
                        break;
                    }
                    if (importFieldType == ImportFieldType.PeriodicalEIssn)
                        reference.Periodical.Eissn = value;
                    else
                        reference.Periodical.Issn = value;
                    break;
                case ImportFieldType.PeriodicalName:
                    // The first name wins; later name fields of the same record are ignored.
                    // Imported periodicals are compared ignoring case, the lookup by the lowercase
                    // name.
                    if (string.IsNullOrEmpty(reference.Periodical.Name))
                    {
                        foreach (var importedReference in References)
                        {
                            if (importedReference.Periodical != null && string.Equals(importedReference.Periodical.Name, value, StringComparison.InvariantCultureIgnoreCase))
                            {
                                reference.Periodical = importedReference.Periodical;
                                return;
                            }
                        }

                        string name = value.ToLowerInvariant();

                        if (_journalLookup.ContainsKey(name))
                        {
                            reference.Periodical = _journalLookup[name].Clone(this.Project);
                            break;
                        }
                        reference.Periodical.Name = value;
                    }
                    break;
                case ImportFieldType.PeriodicalNotes:
                    // Notes collect, one per line.
                    if (reference.Periodical.Notes.Length == 0)
                        reference.Periodical.Notes = value;
                    else
                        reference.Periodical.Notes += "\n" + value;
                    break;
                case ImportFieldType.PeriodicalPagination:
                    // The value must be a Pagination member name or number; anything else is
                    // ignored.
                    if (Enum.TryParse(value, out Pagination result))
                        reference.Periodical.Pagination = result;
                    break;
                case ImportFieldType.PeriodicalStandardAbbreviation:
                    // Abbreviations use only the source-project lookup, not periodicals already
                    // imported in this session; the first value wins.
                    if (string.IsNullOrEmpty(reference.Periodical.StandardAbbreviation))
                    {
                        string abbreviation = value.ToLowerInvariant();

                        if (_journalLookup.ContainsKey(abbreviation))
                        {
                            reference.Periodical = _journalLookup[abbreviation].Clone(this.Project);
                            break;
                        }
                        reference.Periodical.StandardAbbreviation = value;
                    }
                    break;
                case ImportFieldType.PeriodicalUserAbbreviation1:
                    if (string.IsNullOrEmpty(reference.Periodical.UserAbbreviation1))
                    {
                        string abbreviation = value.ToLowerInvariant();

                        if (_journalLookup.ContainsKey(abbreviation))
                        {
                            reference.Periodical = _journalLookup[abbreviation].Clone(this.Project);
                            break;
                        }
                        reference.Periodical.UserAbbreviation1 = value;
                    }
                    break;
                case ImportFieldType.PeriodicalUserAbbreviation2:
                    if (string.IsNullOrEmpty(reference.Periodical.UserAbbreviation2))
                    {
                        string abbreviation = value.ToLowerInvariant();

                        if (_journalLookup.ContainsKey(abbreviation))
                        {
                            reference.Periodical = _journalLookup[abbreviation].Clone(this.Project);
                            break;
                        }
                        reference.Periodical.UserAbbreviation2 = value;
                    }
                    break;
            }
        }

        /// <summary>
        /// Turns the buffered person into a Person in the buffered role and adds it unless that
        /// list already holds a person with the same key. The buffer is emptied and the role set
        /// back to Author even when the buffer was not valid, so a half-filled person is discarded.
        /// </summary>
        void AddPerson(Reference reference)
        {
            if (_workingPerson.IsValid)
            {
                var person = new Person(this.Project)
                {
                    FirstName = _workingPerson.FirstName,
                    LastName = _workingPerson.LastName,
                    MiddleName = _workingPerson.MiddleName,
                    Suffix = _workingPerson.Suffix,
                    Prefix = _workingPerson.Prefix,
                    Title = _workingPerson.Title,
                    Notes = _workingPerson.Notes,
                    Abbreviation = _workingPerson.Abbreviation
                };
                if (_workingPerson.PersonRole == PersonRole.Author)
                {
                    if (reference.Authors.FindKey(person.Key) == null)
                    {
                        reference.Authors.Add(person);
                    }
                }
                else if (_workingPerson.PersonRole == PersonRole.Collaborator)
                {
                    if (reference.Collaborators.FindKey(person.Key) == null)
                    {
                        reference.Collaborators.Add(person);
                    }
                }
                else if (_workingPerson.PersonRole == PersonRole.Editor)
                {
                    if (reference.Editors.FindKey(person.Key) == null)
                    {
                        reference.Editors.Add(person);
                    }
                }
                else if (_workingPerson.PersonRole == PersonRole.OthersInvolved)
                {
                    if (reference.OthersInvolved.FindKey(person.Key) == null)
                    {
                        reference.OthersInvolved.Add(person);
                    }
                }
                else if (_workingPerson.PersonRole == PersonRole.Translator)
                {
                    if (reference.Translators.FindKey(person.Key) == null)
                    {
                        reference.Translators.Add(person);
                    }
                }
            }
            // Clearing each part here is what lets the next name part start a fresh person.
            _workingPerson.Abbreviation = string.Empty;
            _workingPerson.FirstName = string.Empty;
            _workingPerson.LastName = string.Empty;
            _workingPerson.MiddleName = string.Empty;
            _workingPerson.Notes = string.Empty;
            _workingPerson.PersonRole = PersonRole.Author;
            _workingPerson.Prefix = string.Empty;
            _workingPerson.Suffix = string.Empty;
            _workingPerson.Title = string.Empty;

        }

        /// <summary>
        /// Buffers one name part. When that part is already filled, a new person begins and the
        /// buffered one is flushed first. Example: LastName "Smith", FirstName "Ann", LastName
        /// "Lee" adds Ann Smith on the second LastName, and Lee waits for the next repeat or
        /// ValidateReference. The role of the latest part applies to the buffer.
        /// </summary>
        void PreparePerson(Reference reference, ImportFieldType importFieldType, PersonRole personRole, string value)
        {
            var workingValue = _workingPerson.GetValue(importFieldType);
            if (!string.IsNullOrEmpty(workingValue))
            {
                AddPerson(reference);
            }
            _workingPerson.PersonRole = personRole;
            _workingPerson.SetValue(importFieldType, value);
        }

        /// <summary>
        /// Parent counterpart of AddPerson, called from PrepareParentPerson and once from
        /// ValidateParentReference when a new parent is kept.
        /// </summary>
        void AddParentPerson(Reference reference)
        {
            if (_workingParentPerson.IsValid)
            {
                var person = new Person(this.Project)
                {
                    FirstName = _workingParentPerson.FirstName,
                    LastName = _workingParentPerson.LastName,
                    MiddleName = _workingParentPerson.MiddleName,
                    Suffix = _workingParentPerson.Suffix,
                    Prefix = _workingParentPerson.Prefix,
                    Title = _workingParentPerson.Title,
                    Notes = _workingParentPerson.Notes,
                    Abbreviation = _workingParentPerson.Abbreviation
                };
                if (_workingParentPerson.PersonRole == PersonRole.Author)
                {
                    if (reference.Authors.FindKey(person.Key) == null)
                    {
                        reference.Authors.Add(person);
                    }
                }
                else if (_workingParentPerson.PersonRole == PersonRole.Collaborator)
                {
                    if (reference.Collaborators.FindKey(person.Key) == null)
                    {
                        reference.Collaborators.Add(person);
                    }
                }
                else if (_workingParentPerson.PersonRole == PersonRole.Editor)
                {
                    if (reference.Editors.FindKey(person.Key) == null)
                    {
                        reference.Editors.Add(person);
                    }
                }
                else if (_workingParentPerson.PersonRole == PersonRole.OthersInvolved)
                {
                    if (reference.OthersInvolved.FindKey(person.Key) == null)
                    {
                        reference.OthersInvolved.Add(person);
                    }
                }
                else if (_workingParentPerson.PersonRole == PersonRole.Translator)
                {
                    if (reference.Translators.FindKey(person.Key) == null)
                    {
                        reference.Translators.Add(person);
                    }
                }
            }
            _workingParentPerson.FirstName = string.Empty;
            _workingParentPerson.LastName = string.Empty;
            _workingParentPerson.MiddleName = string.Empty;
            _workingParentPerson.Notes = string.Empty;
            _workingParentPerson.PersonRole = PersonRole.Author;
            _workingParentPerson.Prefix = string.Empty;
            _workingParentPerson.Suffix = string.Empty;
            _workingParentPerson.Title = string.Empty;
            _workingParentPerson.Abbreviation = string.Empty;
        }

        /// <summary>
        /// Same flush-on-repeat buffering as PreparePerson, for the parent reference.
        /// </summary>
        void PrepareParentPerson(Reference reference, ImportFieldType importFieldType, PersonRole personRole, string value)
        {
            var workingValue = _workingParentPerson.GetValue(importFieldType);
            if (!string.IsNullOrEmpty(workingValue))
            {
                AddParentPerson(reference);
            }
            _workingParentPerson.PersonRole = personRole;
            _workingParentPerson.SetValue(importFieldType, value);
        }

        /// <summary>
        /// Parses a joined name text for one role. Settings are resolved once per importer: a file
        /// import with its own parser settings whose sequence is not None uses that one instance
        /// for all six roles; otherwise each role gets the transformer's settings. Afterwards the
        /// dictionary covers every role that callers pass here.
        /// </summary>
        IEnumerable<Person> ParsePersonString(string personString, PersonRole personRole)
        {
            if(_personTextParserSettings == null)
            {
                _personTextParserSettings = new Dictionary<PersonRole, PersonTextParserSettings>();
                if (DataExchangeProperty.TransformerType == TransformerType.FileImport && ((FileImportDataExchangeProperty)DataExchangeProperty).PersonTextParserSettings != null && ((FileImportDataExchangeProperty)DataExchangeProperty).PersonTextParserSettings.Sequence != PersonNameSequence.None)
                {
                    PersonTextParserSettings specialSettings = ((FileImportDataExchangeProperty)DataExchangeProperty).PersonTextParserSettings.Clone();
                    _personTextParserSettings.Add(PersonRole.Author, specialSettings);
                    _personTextParserSettings.Add(PersonRole.Editor, specialSettings);
                    _personTextParserSettings.Add(PersonRole.Collaborator, specialSettings);
                    _personTextParserSettings.Add(PersonRole.Organization, specialSettings);
                    _personTextParserSettings.Add(PersonRole.OthersInvolved, specialSettings);
                    _personTextParserSettings.Add(PersonRole.Translator, specialSettings);
                }

                //If a person text parser setting is not cachted, get it from the transformer
                if (!_personTextParserSettings.ContainsKey(PersonRole.Author))
                    _personTextParserSettings.Add(PersonRole.Author, _transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author).Clone());
                if (!_personTextParserSettings.ContainsKey(PersonRole.Collaborator))
                    _personTextParserSettings.Add(PersonRole.Collaborator, _transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Collaborator).Clone());
                if (!_personTextParserSettings.ContainsKey(PersonRole.Editor))
                    _personTextParserSettings.Add(PersonRole.Editor, _transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Editor).Clone());
                if (!_personTextParserSettings.ContainsKey(PersonRole.Organization))
                    _personTextParserSettings.Add(PersonRole.Organization, _transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Organization).Clone());
                if (!_personTextParserSettings.ContainsKey(PersonRole.OthersInvolved))
                    _personTextParserSettings.Add(PersonRole.OthersInvolved, _transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.OthersInvolved).Clone());
                if (!_personTextParserSettings.ContainsKey(PersonRole.Translator))
                    _personTextParserSettings.Add(PersonRole.Translator, _transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Translator).Clone());
            }

            return ParseJoinedPersonNamesWithCache(personString, _personTextParserSettings[personRole], this.Project);
        }

        /// <summary>
        /// Splits the text with the settings' regex, trims the parts, drops blank ones and turns
        /// each into a Person. With KeepAsFullName a part becomes the project person with that full
        /// name, or else an organization. Otherwise a part is parsed as one name, replaced by a
        /// project person with the same full name, and cached by its raw text. A cache hit is added
        /// without the duplicate check; the callers' key check keeps duplicates off the reference.
        /// </summary>
        List<Person> ParseJoinedPersonNamesWithCache(string text, PersonTextParserSettings settings, Project project)
        {
            if (project == null) throw new ArgumentNullException(nameof(project));
            // Without settings, the Semicolon_LastNameFirstnameWithComma settings are used.
            if (settings == null) settings = PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma.Clone();

            IEnumerable<string> fullNames = settings.Regex.Split(text).Where(s => !string.IsNullOrEmpty(s.Trim())).Select(s => s.Trim());
            List<Person> people = new List<Person>();

            if (settings.Sequence == PersonNameSequence.KeepAsFullName)
            {
                foreach (string fullName in fullNames)
                {
                    var person = project.Persons.FindFullName(fullName);

                    if (person == null)
                    {
                        person = PersonTextParser.ParseOrganization(fullName, project);
                    }

                    // Unless AllowDuplicates is on, a second part with the same full name in one
                    // text is dropped.
                    if (settings.AllowDuplicates || people.FindFullName(person.FullName) == null)
                    {
                        people.Add(person);
                    }
                }
            }
            else
            {
                foreach (string member in fullNames)
                {
                    if (_personParseCache.ContainsKey(member))
                    {
                        var p = _personParseCache[member];
                        people.Add(p);
                    }
                    else
                    {
                        // The organization check flag is written into the settings object on each
                        // parse, true for online imports.
                        settings.IgnoredOrganizationCheck = DataExchangeProperty.TransformerType == TransformerType.OnlineImport;

                        var person = PersonTextParser.ParseSinglePersonName(member, settings, project);

                        if (person != null && !string.IsNullOrEmpty(person.FullName))
                        {
                            var foundPerson = project.Persons.FindFullName(person.FullName);
                            if (foundPerson != null)
                            {
                                person = foundPerson;
                            }
                            // A person dropped as a duplicate is not cached, so the same raw text
                            // is parsed again next time.
                            if (settings.AllowDuplicates || people.FindFullName(person.FullName) == null)
                            {
                                people.Add(person);
                                _personParseCache.Add(member, person);
                            }
                        }
                    }
                }
            }
            return people;
        }

        /// <summary>
        /// Builds the keyword splitter once from the transformer's KeywordSplitter pattern, or ";"
        /// when none is set, and keeps it for the importer's lifetime.
        /// </summary>
        Regex KeywordRegex
        {
            get
            {
                if (_keywordRegex == null)
                {
                    if (string.IsNullOrEmpty(_transformer.FieldEditing.KeywordSplitter))
                    {
                        _keywordRegex = new Regex(";");
                    }
                    else
                    {
                        _keywordRegex = new Regex(_transformer.FieldEditing.KeywordSplitter);
                    }
                }

                return _keywordRegex;
            }
        }

        /// <summary>
        /// Splits keyword text, trims each part and skips blanks. Each distinct text maps to one
        /// cached Keyword for the session, and duplicates by key within one text are dropped.
        /// Example: "a; b; a" yields two keywords.
        /// </summary>
        IEnumerable<Keyword> ParseKeywords(string text)
        {
            var keywords = new List<Keyword>();

            foreach (var keywordString in KeywordRegex.Split(text))
            {
                var trimmedKeyword = keywordString.Trim();
                if (!string.IsNullOrEmpty(trimmedKeyword))
                {
                    Keyword k;
                    if (_parsedKeywordsCache.ContainsKey(trimmedKeyword))
                    {
                        k = _parsedKeywordsCache[trimmedKeyword];
                    }
                    else
                    {
                        k = new Keyword(this.Project, trimmedKeyword);
                        _parsedKeywordsCache.Add(trimmedKeyword, k);
                    }

                    if (keywords.FindKey(k.Key) == null)
                        keywords.Add(k);
                }
            }
            return keywords;
        }

        /// <summary>
        /// Turns the buffered quotation into a KnowledgeItem on the reference. Plain text wins over
        /// RTF, and RTF is used only if it passes the RTF check. The core statement is the buffered
        /// caption or an auto-built one. Each buffered category text is split on ';' into new
        /// Category objects. The buffer is emptied whether or not it was valid; errors are logged.
        /// </summary>
        void AddQuotation(Reference reference)
        {
            try
            {


                if (_workingQuotation.IsValid)
                {
                    var quotation = new KnowledgeItem(reference);

                    quotation.PageRange = _workingQuotation.PageRange;

                    if (!string.IsNullOrEmpty(_workingQuotation.Text))
                    {
                        quotation.Text = _workingQuotation.Text;
                    }
                    else if (RtfUtility.IsRtf(_workingQuotation.TextRtf))
                    {
                        quotation.TextRtf = _workingQuotation.TextRtf;
                    }

                    // The auto-built core statement is used when no caption came with the
                    // quotation.
                    quotation.CoreStatement = string.IsNullOrEmpty(_workingQuotation.Caption) ? quotation.BuildAutoCoreStatement() : _workingQuotation.Caption;

                    foreach (var cat in _workingQuotation.Categories)
                    {
                        var cats = from item in cat.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                                   where !string.IsNullOrEmpty(item.Trim())
                                   select new Category(this.Project, item.Trim());
                        quotation.Categories.AddRange(cats);

                    }
                    reference.Quotations.Add(quotation);
                }
                _workingQuotation.Caption = string.Empty;
                _workingQuotation.Categories.Clear();
                _workingQuotation.PageRange = PageRange.Empty;
                _workingQuotation.Text = string.Empty;
                _workingQuotation.TextRtf = string.Empty;
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        void PrepareQuotation(Reference reference, ImportFieldType importFieldType, string value)
        {
            if (importFieldType != ImportFieldType.QuotationCategory)
            {
                // Categories can repeat within one quotation; any other repeated field flushes the
                // buffered quotation first.
                if (_workingQuotation.GetValue(importFieldType) != string.Empty)
                {
                    AddQuotation(reference);
                }
            }
            _workingQuotation.SetValue(importFieldType, value);
        }

        /// <summary>
        /// Adds the buffered private collection item as a PrivateCollection location with its
        /// address and call number. Buffered notes are appended to any notes the location already
        /// has, separated by a line break.
        /// </summary>
        void AddPrivateCollectionItem(Reference reference)
        {
            if (_workingPrivateCollectionItem.IsValid)
            {
                var location =
                    reference.Locations.Add(LocationType.PrivateCollection, _workingPrivateCollectionItem.Address, _workingPrivateCollectionItem.CallNumber);

                if (!string.IsNullOrEmpty(_workingPrivateCollectionItem.Notes))
                {
                    if (string.IsNullOrEmpty(location.Notes))
                    {
                        location.Notes = _workingPrivateCollectionItem.Notes;
                    }
                    else
                    {
                        location.Notes = location.Notes + "\r\n" + _workingPrivateCollectionItem.Notes;
                    }
                }
            }
            _workingPrivateCollectionItem.SetEmpty();
        }

        /// <summary>
        /// Buffers one private collection field; a repeated address or call number starts a new
        /// item, notes do not.
        /// </summary>
        void PreparePrivateCollectionItem(Reference reference, ImportFieldType importFieldType, string value)
        {
            var workingValue = _workingPrivateCollectionItem.GetValue(importFieldType);
            if (importFieldType != ImportFieldType.PrivateCollectionItemNotes)
            {
                if (workingValue.Length > 0)
                {
                    AddPrivateCollectionItem(reference);
                }
            }
            _workingPrivateCollectionItem.SetValue(importFieldType, value);
        }

        /// <summary>
        /// Applies one mapped value to the reference or to its parent. Fields in the property's
        /// Omit list and blank values are ignored. Parent fields create the parent on first use:
        /// its type follows the record's contribution type, such as ConferenceProceedings for
        /// ContributionInConferenceProceedings, and BookEdited for anything else. Any exception is
        /// logged as critical and swallowed, so one bad field does not stop the record.
        /// </summary>
        async Task SetValueAsync(Reference reference, ImportFieldType specificFieldKind, string value)
        {
            try
            {
                if (DataExchangeProperty?.Omit.Contains(specificFieldKind) ?? false)
                    return;

                if (string.IsNullOrWhiteSpace(value))
                    return;

                // Must run before the switch, because every parent case below writes to
                // _parentReference.
                if (IsParentFieldType(specificFieldKind))
                {
                    if (_parentReference == null)
                    {
                        switch (_importReferenceType)
                        {
                            case ImportReferenceType.ContributionInCollectedWorks:
                                _parentReference = new Reference(this.Project, ReferenceType.CollectedWorks);
                                break;
                            case ImportReferenceType.ContributionInConferenceProceedings:
                                _parentReference = new Reference(this.Project, ReferenceType.ConferenceProceedings);
                                break;
                            case ImportReferenceType.ContributionInSpecialIssue:
                                _parentReference = new Reference(this.Project, ReferenceType.SpecialIssue);
                                break;
                        }
                    }
                    if (_parentReference == null)
                        _parentReference = new Reference(this.Project, ReferenceType.BookEdited);
                }





                switch (specificFieldKind)
                {
                    #region None Parent Fields
                    case ImportFieldType.Abstract:
                        // HTML line and paragraph tags become line breaks, and a second abstract
                        // is appended after a blank line.
                        value = value.Replace("<br>", "\r\n");
                        value = value.Replace("<p>", "\r\n");
                        if (string.IsNullOrEmpty(reference.Abstract.Text))
                        {
                            reference.Abstract.Text = value;
                        }
                        else
                        {
                            reference.Abstract.Text += "\r\n\r\n" + value;
                        }
                        break;
                    case ImportFieldType.AbstractRtf:
                        // Invalid RTF throws on assignment; the error is logged and the record
                        // goes on.
                        try
                        {
                            reference.Abstract.TextRtf = value;
                        }
                        catch(Exception ex)
                        {
                            Telemetry.TrackException(ex);
                        }
                        break;
                    case ImportFieldType.AccessDate:
                        reference.AccessDate = value;
                        break;
                    case ImportFieldType.Additions:
                        reference.Additions = value;
                        break;
                    case ImportFieldType.Affiliation:
                        if (reference.Affiliation.Length == 0)
                            reference.Affiliation = value;
                        else
                            reference.Affiliation += "\r\n" + value;
                        break;
                    case ImportFieldType.ArxivId:
                        reference.ArxivId = value;
                        break;
                    case ImportFieldType.BibTeXKey:
                        // The key is cleaned by the BibTeXKey descriptor before it is set.
                        value = Metadata.ReferencePropertyDescriptor.BibTeXKey.Clean(value);
                        reference.SetBibTeXKey(value, false);
                        break;
                    case ImportFieldType.Categories:
                        // Categories separated by ';' reuse a project category of the same name or
                        // add a new one to the project. Example: "Biology;Physics" attaches two
                        // categories.
                        if (value.Trim().Length > 0)
                        {
                            var cats = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var catSTring in cats)
                            {
                                var category = this.Project.Categories.FindName(catSTring);

                                if (category != null)
                                {
                                    reference.Categories.Add(category);
                                }
                                else
                                {
                                    reference.Categories.Add(this.Project.Categories.Add(catSTring));
                                }
                            }
                        }
                        break;
                    case ImportFieldType.CitationKey:
                        value = Metadata.ReferencePropertyDescriptor.CitationKey.Clean(value);
                        // Marked Manual before the key is set.
                        reference.CitationKeyUpdateType = UpdateType.Manual;
                        reference.SetCitationKey(value, false);
                        break;
                    case ImportFieldType.CoverFilePath:
                        var coverFileSource = value;
                        // A readable image becomes the cover; if loading fails, the path is kept
                        // as an electronic location instead.
                        if (File.Exists(coverFileSource))
                        {
                            try
                            {
                                reference.SetCoverFromBitmap(new Bitmap(coverFileSource));
                            }
                            catch (Exception ex)
                            {
                                reference.Locations.Add(LocationType.ElectronicAddress, coverFileSource, string.Empty);
                                Telemetry.TrackException(ex);
                            }
                        }
                        break;
                    case ImportFieldType.CreatedBy:
                        string createdBy = string.Empty;
                        DateTime createdOn = DateTime.MinValue;
                        try
                        {
                            // The text before the first comma is the creator. When the whole value
                            // also parses as a date, creator and creation time are both set;
                            // otherwise, or on error, the raw value becomes CreatedBy.
                            createdBy = Regex.Match(value, @"(?<INITIAL>^.+?),", RegexOptions.Multiline).Groups["INITIAL"].Value;
                            if (DateTimeInformation.TryParse(value, out createdOn))
                            {
                                reference.CreatedBy = createdBy;
                                reference.CreatedOn = createdOn.TrimToSecond();
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex);
                        }

                        reference.CreatedBy = value;
                        break;
                    case ImportFieldType.Date:
                        reference.Date = value;
                        break;
                    case ImportFieldType.Date2:
                        reference.Date2 = value;
                        break;
                    case ImportFieldType.Doi:
                        // The DOI is URL-decoded and kept only if it matches the DOI import
                        // pattern. Example: "10.1000%2Fabc" becomes "10.1000/abc".
                        var decodedDoi = HttpUtility.UrlDecode(value);
                        if (ReferenceIdentifierSupport.DoiImportRegex.IsMatch(decodedDoi))
                            reference.Doi = decodedDoi;
                        break;
                    case ImportFieldType.DownloadPdf:
                        try
                        {
                            // The type is set from the import type before the attachment is added.
                            ValidateReferenceType(reference);
                            var tempFilePath = Path2.GetTempFileName("pdf", false);

                            // Inline data: the text after the 7-character "base64:" prefix is
                            // padded with '=' to a multiple of 4 before decoding. Example: 10
                            // characters give mod4 = 2, so "==" is added for 12. The bytes are
                            // written to a temp PDF that is moved into the project.
                            if (value.StartsWith("base64:"))
                            {
                                var base64 = value.Substring(7).Trim();
                                int mod4 = base64.Length % 4;
                                if (mod4 > 0)
                                {
                                    base64 += new string('=', 4 - mod4);
                                }
                                using (var dataStream = new MemoryStream(Convert.FromBase64String(base64)))
                                using (var destStream = File.Create(tempFilePath))
                                    dataStream.CopyTo(destStream);

                                reference.Locations.Add(tempFilePath, AttachmentAction.Move, AttachmentNaming.Auto);
                            }
                            else
                            {
                                // Otherwise the value is a URL: the OpenURL helper searches it for
                                // a PDF link, and a successful download whose file exists is
                                // attached with renaming.
                                OpenUrlManager.Initialize();
                                OpenUrlFullTextHelper helper = new OpenUrlFullTextHelper();
                                var pdfLink = await helper.FindPdfLinkAsync(new OpenUrlResolveResultInfo { URL = value }, CancellationToken.None);
                                if (pdfLink != null)
                                {
                                    if (helper.DownloadPdf(pdfLink, tempFilePath, CancellationToken.None) && File.Exists(tempFilePath))
                                    {
                                        reference.Locations.Add(tempFilePath, AttachmentAction.Move, AttachmentNaming.Rename);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex, SeverityLevel.Critical);
                        }
                        break;
                    case ImportFieldType.Edition:
                        reference.Edition = value;
                        break;
                    case ImportFieldType.CustomField1:
                        // Custom fields collect repeated values joined with "; ".
                        if (!string.IsNullOrEmpty(reference.CustomField1))
                            reference.CustomField1 += "; " + value;
                        else
                            reference.CustomField1 = value;
                        break;
                    case ImportFieldType.CustomField2:
                        if (!string.IsNullOrEmpty(reference.CustomField2))
                            reference.CustomField2 += "; " + value;
                        else
                            reference.CustomField2 = value;
                        break;
                    case ImportFieldType.CustomField3:
                        if (!string.IsNullOrEmpty(reference.CustomField3))
                            reference.CustomField3 += "; " + value;
                        else
                            reference.CustomField3 = value;
                        break;
                    case ImportFieldType.CustomField4:
                        if (!string.IsNullOrEmpty(reference.CustomField4))
                            reference.CustomField4 += "; " + value;
                        else
                            reference.CustomField4 = value;
                        break;
                    case ImportFieldType.CustomField5:
                        if (!string.IsNullOrEmpty(reference.CustomField5))
                            reference.CustomField5 += "; " + value;
                        else
                            reference.CustomField5 = value;
                        break;
                    case ImportFieldType.CustomField6:
                        if (!string.IsNullOrEmpty(reference.CustomField6))
                            reference.CustomField6 += "; " + value;
                        else
                            reference.CustomField6 = value;
                        break;
                    case ImportFieldType.CustomField7:
                        if (!string.IsNullOrEmpty(reference.CustomField7))
                            reference.CustomField7 += "; " + value;
                        else
                            reference.CustomField7 = value;
                        break;
                    case ImportFieldType.CustomField8:
                        if (!string.IsNullOrEmpty(reference.CustomField8))
                            reference.CustomField8 += "; " + value;
                        else
                            reference.CustomField8 = value;
                        break;
                    case ImportFieldType.CustomField9:
                        if (!string.IsNullOrEmpty(reference.CustomField9))
                            reference.CustomField9 += "; " + value;
                        else
                            reference.CustomField9 = value;
                        break;
                    case ImportFieldType.Evaluation:
                        reference.Evaluation.Text = value;
                        break;
                    case ImportFieldType.FileLink:
                        var filePath = value;

                        #region BibTeX file links
                        // BibTeX file fields can hold "description:C:/path/file.pdf:type" triples;
                        // the regex takes a drive path up to the next colon. Example:
                        // ":C:/docs/a.pdf:PDF" yields "C:/docs/a.pdf". When several match, the
                        // last one is used.
                        if (_transformer.Id == Transformer.BibTeXImportTransformerId)
                        {
                            bool fileMatched = false;
                            MatchCollection fileMatches = Regex.Matches(value, @"(?<LINK>\w:/.+?):");
                            foreach (Match fileMatch in fileMatches)
                            {

                                string fileGrp = fileMatch.Groups["LINK"].Value;
                                if (!string.IsNullOrEmpty(fileGrp))
                                {
                                    filePath = fileGrp;
                                    fileMatched = true;
                                }
                            }
                            // Without a drive path, doubled backslashes are collapsed and the
                            // value is taken as an absolute URI or, if relative, resolved against
                            // the folder of the imported file.
                            if (!fileMatched)
                            {
                                value = value.Replace("\\\\", "\\");
                                if (Uri.TryCreate(value, UriKind.Absolute, out var absoluteLink))
                                {
                                    filePath = absoluteLink.ToString();
                                }
                                if (Uri.TryCreate(value, UriKind.Relative, out var relativeLink))
                                {
                                    if (DataExchangeProperty is FileImportDataExchangeProperty)
                                    {
                                        var importSourceFile = ((FileImportDataExchangeProperty)DataExchangeProperty).FileName;
                                        if (!string.IsNullOrEmpty(importSourceFile))
                                            filePath = Path.Combine(Path.GetDirectoryName(importSourceFile), relativeLink.ToString());
                                    }
                                }
                            }
                        }
                        #endregion

                        // The fetcher's transformer file settings decide how the file is attached;
                        // without them only an electronic address location is stored.
                        if (_fetcher.Transformer.FileImportSettings != null)
                        {
                            reference.Locations.Add(filePath, _fetcher.Transformer.FileImportSettings.AttachmentAction, _fetcher.Transformer.FileImportSettings.AttachmentNaming);
                        }
                        else
                        {
                            reference.Locations.Add(LocationType.ElectronicAddress, filePath, string.Empty);
                        }
                        break;
                    case ImportFieldType.Isbn:
                        // The first ISBN wins; later ones are ignored.
                        if (string.IsNullOrEmpty(reference.Isbn))
                        {
                            reference.Isbn = value;
                        }
                        break;
                    case ImportFieldType.Keywords:
                        // Keywords are parsed through the session cache and added only when the
                        // reference has no keyword with the same key.
                        foreach (var keyword in ParseKeywords(value))
                        {
                            if (reference._keywords.FindKey(keyword.Key) == null)
                            {
                                reference._keywords.AddItem(keyword);
                            }
                        }
                        break;
                    case ImportFieldType.Language:
                        // A second language is appended with ';'. For the first one, the
                        // LanguageCode the reference holds after Language is set is cached by
                        // language text, and a cached text reuses that code.
                        if (!string.IsNullOrEmpty(reference.Language))
                        {
                            reference.Language += ";" + value;
                        }
                        else
                        {
                            if (_language_languageCode.ContainsKey(value))
                            {
                               reference.LanguageCode = _language_languageCode[value];
                               reference.Language = value;
                            }
                            else
                            {
                                reference.Language  = value;
                                _language_languageCode[value] = reference.LanguageCode;
                            }
                        }
                        break;
                    case ImportFieldType.LocationCallNumber:
                    case ImportFieldType.LocationLibrary:
                    case ImportFieldType.LocationNotes:
                        PrepareLocation(reference, specificFieldKind, value);
                        break;
                    case ImportFieldType.LocationElectronic:
                        //IEEE is returning "http://doi.org/"

                        value = value.Replace("http://doi.org/", "https://dx.doi.org/");
                        // Both doi.org forms are rewritten to the dx.doi.org form before the
                        // duplicate check, so http and https variants of one address count as the
                        // same.
                        value = value.Replace("https://doi.org/", "https://dx.doi.org/");

                        if (reference.Locations.Any(item => (string)item.Address == value))
                            break;

                        if (_transformer.Id == Transformer.BibTeXImportTransformerId)
                        {
                            value = value.Replace("\\\\", "\\");

                            //Local links exported from Mendeley as \\localhost\... cannot be imported.
                            //The backslashes need to be replaced with a single backslash. 
                        }
                        //Notes-Parsing for DOIs
                        if (value.StartsWith("10.") && string.IsNullOrEmpty(reference.Doi))
                        {
                            // A bare DOI starting with "10." fills Doi when it is empty; anything
                            // else becomes an electronic location.
                            reference.Doi = value;
                        }
                        else
                        {

                            // Kept so that the next LocationElectronicNotes value lands on this
                            // location.
                            _tempElectronicLocation = reference.Locations.Add(LocationType.ElectronicAddress, value, string.Empty);
                        }
                        break;
                    case ImportFieldType.LocationElectronicNotes:
                        // Notes without a preceding electronic location are dropped. The markers
                        // "Abstract" and "TableOfContents" are replaced by the localized field
                        // names.
                        if (_tempElectronicLocation == null)
                            break;

                        switch (value)
                        {
                            case "Abstract":
                                _tempElectronicLocation.Notes = Metadata.ReferencePropertyDescriptor.Abstract.GetNameLocalized(false);
                                break;
                            case "TableOfContents":
                                _tempElectronicLocation.Notes = Metadata.ReferencePropertyDescriptor.TableOfContents.GetNameLocalized(false);
                                break;
                            default:
                                _tempElectronicLocation.Notes = value;
                                break;
                        }
                        break;
                    case ImportFieldType.ModifiedBy:
                        reference.ModifiedBy = value;
                        break;
                    case ImportFieldType.Notes:
                        // Notes collect, one per line.
                        if (reference.Notes.Length == 0)
                            reference.Notes = value;
                        else
                            reference.Notes += "\r\n" + value;
                        break;
                    case ImportFieldType.Number:
                        if (value.Trim().Length > 0)
                        {
                            reference.Number = value;
                        }
                        break;
                    case ImportFieldType.PageCount:
                        reference.PageCount = value;
                        break;
                    case ImportFieldType.NumberOfVolumes:
                        reference.NumberOfVolumes = value;
                        break;
                    case ImportFieldType.ImportID:
                        try
                        {
                            // Registers the record under its ImportID and files any pending parent
                            // ID and pending _reviewsTable ID now that the record's own ID is
                            // known. A repeated ImportID is logged and the record keeps no ID of
                            // its own, so AddReference gives it a generated one.
                            if (!this._referencesTable.ContainsKey(value))
                            {
                                this._referencesTable.Add(value, reference);
                                this._importID = value;
                                if (_parentReferenceID.Length > 0)
                                {
                                    this._relationsTable.Add(value, _parentReferenceID);
                                    _parentReferenceID = string.Empty;
                                }
                                if (_reviewingReferenceID.Length > 0)
                                {
                                    // Entries are keyed as "ownID:otherID".
                                    this._reviewsTable.Add(value + ":" + _reviewingReferenceID, reference);
                                    _reviewingReferenceID = string.Empty;
                                }
                            }
                            else
                            {
                                Telemetry.TrackTrace("ImportID already exists", SeverityLevel.Error, new("Value", value));
                            }
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex);
                        }
                        break;
                    case ImportFieldType.PeriodicalIssn:
                    case ImportFieldType.PeriodicalName:
                    case ImportFieldType.PeriodicalNotes:
                    case ImportFieldType.PeriodicalStandardAbbreviation:
                    case ImportFieldType.PeriodicalUserAbbreviation1:
                    case ImportFieldType.PeriodicalUserAbbreviation2:
                    case ImportFieldType.PeriodicalEIssn:
                        PreparePeriodical(reference, specificFieldKind, value);
                        break;
                    case ImportFieldType.OriginalPublication:
                        reference.OriginalPublication = value;
                        break;
                    case ImportFieldType.OnlineAddress:

                        #region check for duplicate
                        // The duplicate check runs on the raw value, before the doi.org rewrite
                        // below.
                        if (reference.Locations.Any(item => (string)item.Address == value))
                        {
                            break;
                        }
                        #endregion

                        //IEEE is returning "http://doi.org/"
                        value = value.Replace("http://doi.org/", "https://dx.doi.org/");
                        value = value.Replace("https://doi.org/", "https://dx.doi.org/");

                        #region local file URI
                        if (value.StartsWith("file:///"))
                        {
                            try
                            {

                                if (Uri.TryCreate(value, UriKind.Absolute, out var localFileUri))
                                {
                                    reference.Locations.Add(LocationType.ElectronicAddress, localFileUri.GetLocalPathSafe(), string.Empty);
                                }
                                else
                                {
                                    value = value.Substring(8);
                                    if (value.Trim().Length > 0)
                                    {
                                        reference.Locations.Add(LocationType.ElectronicAddress, value, string.Empty);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Telemetry.TrackException(ex);
                                value = value.Substring(8);
                                if (value.Trim().Length > 0)
                                {
                                    reference.Locations.Add(LocationType.ElectronicAddress, value, string.Empty);
                                }
                            }
                        }
                        else
                        if (value.StartsWith("file://"))
                        {
                            value = value.Substring(7);
                            if (value.Trim().Length > 0)
                            {
                                reference.Locations.Add(LocationType.ElectronicAddress, value, string.Empty);
                            }
                        }
                        #endregion

                        else
                        {
                            // Other addresses: an "info:" prefix is dropped, and a trailing
                            // "[doi]" marker turns the value into the "doi:" form, e.g.
                            // "10.1000/abc[doi]" becomes "doi:10.1000/abc".
                            if (value.StartsWith("info:"))
                            {
                                value = value.Substring(5);
                            }
                            else if (value.EndsWith("[doi]"))
                            {
                                value = $"doi:{value.Remove(value.Length - 5)}";
                            }

                            // The first address becomes OnlineAddress; later ones and WorldCat
                            // OCLC links become extra electronic locations. A dx.doi.org URL fills
                            // Doi with the DOI group of the import pattern instead.
                            if (!string.IsNullOrEmpty(reference.OnlineAddress) || Regex.IsMatch(value, @"www.worldcat.org/oclc/\d+"))
                            {
                                reference.Locations.Add(LocationType.ElectronicAddress, value, string.Empty);
                            }
                            else
                            if (value.Contains("dx.doi.org/"))
                            {
                                reference.Doi = ReferenceIdentifierSupport.DoiImportRegex.Match(value).Groups["DOI"].Value;
                            }
                            else
                            {
                                reference.OnlineAddress = value;
                            }
                        }
                        break;
                    case ImportFieldType.ParallelTitle:
                        reference.ParallelTitle = value;
                        break;
                    case ImportFieldType.PrivateCollectionItemCallNumber:
                    case ImportFieldType.PrivateCollectionItemLocation:
                    case ImportFieldType.PrivateCollectionItemNotes:
                        PreparePrivateCollectionItem(reference, specificFieldKind, value);
                        break;
                    case ImportFieldType.Publishers:
                        // Publishers parsed from the value are added to those already on the
                        // reference.
                        reference.Publishers.AddRange(PublisherTextParser.Parse(value, this.Project));
                        break;
                    case ImportFieldType.ParentReferenceID:
                        try
                        {
                            // If the record's ImportID came first, the relation is filed now;
                            // otherwise the parent ID waits in _parentReferenceID for the ImportID
                            // field or AddReference. After the ImportID, a second parent ID for
                            // the same record makes Hashtable.Add throw; that is logged and the
                            // first relation stays.
                            if (_importID.Length > 0)
                            {
                                _relationsTable.Add(_importID, value);
                            }
                            else
                            {
                                _parentReferenceID = value;
                            }
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex);
                        }
                        break;
                    case ImportFieldType.EndPage:
                        // Pages wait until ValidateReference joins them.
                        _pageEnd = value;
                        break;
                    case ImportFieldType.StartPage:
                        _pageStart = value;
                        break;
                    case ImportFieldType.PageRange:
                        // "p." and "P." markers are removed; types without a page range field keep
                        // the value as page count. Example: "p.12-19" becomes "12-19".
                        value = value.Replace("p.", string.Empty);
                        value = value.Replace("P.", string.Empty);
                        if (reference.HasCoreField(ReferenceTypeCoreFieldId.PageRange))
                        {
                            reference.PageRange = reference.PageRange.Update(value);
                        }
                        else
                        {
                            reference.PageCount = value;
                        }
                        break;
                    case ImportFieldType.PageRangeNumberingType:
                        // The value must name a NumberingType member; it updates the existing page
                        // range.
                        if (Enum.TryParse<NumberingType>(value, out var numberingType))
                        {
                            reference._valueData.PageRange = reference._valueData.PageRange.Update(numberingType);
                        }
                        break;
                    case ImportFieldType.AuthorsFullName:
                        // A full-name text can hold several people; each parsed person is added if
                        // its key is not on the list yet. The other roles below work the same way.
                        foreach (Person person in ParsePersonString(value, PersonRole.Author))
                        {
                            if (reference._authors.FindKey(person.Key) == null)
                            {
                                reference._authors.Add(person);
                            }
                        }
                        break;
                    case ImportFieldType.AuthorsFirstName:
                    case ImportFieldType.AuthorsLastName:
                    case ImportFieldType.AuthorsMiddleName:
                    case ImportFieldType.AuthorsNotes:
                    case ImportFieldType.AuthorsPrefix:
                    case ImportFieldType.AuthorsSuffix:
                    case ImportFieldType.AuthorsTitle:
                    case ImportFieldType.AuthorsAbbreviation:
                        // Name parts go through the person buffer; see PreparePerson.
                        PreparePerson(reference, specificFieldKind, PersonRole.Author, value);
                        break;
                    case ImportFieldType.EditorsFullName:
                        foreach (Person person in ParsePersonString(value, PersonRole.Editor))
                        {
                            if (reference.Editors.FindKey(person.Key) == null)
                            {
                                reference.Editors.Add(person);
                            }
                        }
                        break;
                    case ImportFieldType.EditorsFirstName:
                    case ImportFieldType.EditorsLastName:
                    case ImportFieldType.EditorsMiddleName:
                    case ImportFieldType.EditorsNotes:
                    case ImportFieldType.EditorsPrefix:
                    case ImportFieldType.EditorsSuffix:
                    case ImportFieldType.EditorsTitle:
                    case ImportFieldType.EditorsAbbreviation:
                        PreparePerson(reference, specificFieldKind, PersonRole.Editor, value);
                        break;
                    case ImportFieldType.CollaboratorsFullName:
                        foreach (Person person in ParsePersonString(value, PersonRole.Collaborator))
                        {
                            if (reference.Collaborators.FindKey(person.Key) == null)
                            {
                                reference.Collaborators.Add(person);
                            }
                        }
                        break;
                    case ImportFieldType.CollaboratorsFirstName:
                    case ImportFieldType.CollaboratorsLastName:
                    case ImportFieldType.CollaboratorsMiddleName:
                    case ImportFieldType.CollaboratorsNotes:
                    case ImportFieldType.CollaboratorsPrefix:
                    case ImportFieldType.CollaboratorsSuffix:
                    case ImportFieldType.CollaboratorsTitle:
                    case ImportFieldType.CollaboratorsAbbreviation:
                        PreparePerson(reference, specificFieldKind, PersonRole.Collaborator, value);
                        break;
                    case ImportFieldType.Organizations:
                        // Each organization value becomes one Person, without splitting.
                        reference.Organizations.Add(new Person(this.Project, value));
                        break;
                    case ImportFieldType.OthersInvolvedFullName:
                        foreach (Person person in ParsePersonString(value, PersonRole.OthersInvolved))
                        {
                            if (reference.OthersInvolved.FindKey(person.Key) == null)
                            {
                                reference.OthersInvolved.Add(person);
                            }
                        }
                        break;
                    case ImportFieldType.OthersInvolvedFirstName:
                    case ImportFieldType.OthersInvolvedLastName:
                    case ImportFieldType.OthersInvolvedMiddleName:
                    case ImportFieldType.OthersInvolvedNotes:
                    case ImportFieldType.OthersInvolvedPrefix:
                    case ImportFieldType.OthersInvolvedSuffix:
                    case ImportFieldType.OthersInvolvedTitle:
                    case ImportFieldType.OthersInvolvedAbbreviation:
                        PreparePerson(reference, specificFieldKind, PersonRole.OthersInvolved, value);
                        break;
                    case ImportFieldType.TranslatorsFullName:
                        foreach (Person person in ParsePersonString(value, PersonRole.Translator))
                        {
                            if (reference.Translators.FindKey(person.Key) == null)
                            {
                                reference.Translators.Add(person);
                            }
                        }
                        break;
                    case ImportFieldType.TranslatorsFirstName:
                    case ImportFieldType.TranslatorsLastName:
                    case ImportFieldType.TranslatorsMiddleName:
                    case ImportFieldType.TranslatorsNotes:
                    case ImportFieldType.TranslatorsPrefix:
                    case ImportFieldType.TranslatorsSuffix:
                    case ImportFieldType.TranslatorsTitle:
                    case ImportFieldType.TranslatorsAbbreviation:
                        PreparePerson(reference, specificFieldKind, PersonRole.Translator, value);
                        break;
                    case ImportFieldType.PlaceOfPublication:
                        // Different places are appended with "; " unless the new value equals the
                        // whole current text. Example: "Berlin", "Berlin", "Paris", "Berlin" gives
                        // "Berlin; Paris; Berlin".
                        if (!string.IsNullOrEmpty(reference.PlaceOfPublication))
                        {
                            if (reference.PlaceOfPublication != value)
                                reference.PlaceOfPublication += "; " + value;
                        }
                        else
                        {
                            reference.PlaceOfPublication = value;
                        }
                        break;
                    case ImportFieldType.Price:
                        reference.Price = value;
                        break;
                    case ImportFieldType.PubMedId:
                        reference.PubMedId = value;
                        break;
                    case ImportFieldType.PmcId:
                        reference.PmcId = value;
                        break;
                    case ImportFieldType.QuotationCategory:
                    case ImportFieldType.QuotationCoreStatement:
                    case ImportFieldType.QuotationPageRange:
                    case ImportFieldType.QuotationText:
                    case ImportFieldType.QuotationTextRtf:
                        PrepareQuotation(reference, specificFieldKind, value);
                        break;
                    case ImportFieldType.Rating:
                        try
                        {

                            // Non-numeric or out-of-range ratings are ignored.
                            if (short.TryParse(value, out var r))
                            {
                                reference.Rating = r;
                            }
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex);
                        }

                        break;
                    case ImportFieldType.StorageMedium:
                        reference.StorageMedium = value;
                        break;
                    case ImportFieldType.SeriesTitle:
                        if (value.Length > 0)
                        {
                            // A semicolon splits "series; volume": "Studies; 12" gives the series
                            // "Studies" and the volume " 12", the untrimmed text after the first
                            // semicolon. Editors buffered before the series existed are added now.
                            if (value.IndexOf(";") != -1)
                            {
                                var seriesTitle = Regex.Match(value, @"^(?<ST>.+?);", RegexOptions.Multiline).Groups["ST"].Value;
                                var volume = Regex.Match(value, @"^.+?;(?<VL>.+)", RegexOptions.Multiline).Groups["VL"].Value;
                                reference.SeriesTitle = new Citavi.SeriesTitle(this.Project, seriesTitle);
                                reference.Volume = volume;
                            }
                            else
                            {
                                reference.SeriesTitle = new Citavi.SeriesTitle(this.Project, value);
                            }

                            if (_seriesTitleEditorFullName.Trim().Length > 0)
                            {
                                reference.SeriesTitle.Editors.AddRange(ParsePersonString(_seriesTitleEditorFullName, PersonRole.Editor));
                                _seriesTitleEditorFullName = string.Empty;
                            }
                        }
                        break;
                    case ImportFieldType.SeriesTitleEditorsFullName:
                        // Editor names that arrive before the series title are buffered; only the
                        // last such value is kept.
                        if (reference.SeriesTitle != null)
                            reference.SeriesTitle.Editors.AddRange(ParsePersonString(value, PersonRole.Editor));
                        else
                            _seriesTitleEditorFullName = value;
                        break;
                    case ImportFieldType.ShortTitle:
                        // Marked Manual before the title is set.
                        reference.ShortTitleUpdateType = UpdateType.Manual;
                        reference.ShortTitle = value;
                        break;
                    case ImportFieldType.SpecificField1:
                        reference.SpecificField1 = value;
                        break;
                    case ImportFieldType.SpecificField2:
                        reference.SpecificField2 = value;
                        break;
                    case ImportFieldType.SpecificField3:
                        reference.SpecificField3 = value;
                        break;
                    case ImportFieldType.SpecificField4:
                        reference.SpecificField4 = value;
                        break;
                    case ImportFieldType.SpecificField5:
                        reference.SpecificField5 = value;
                        break;
                    case ImportFieldType.SpecificField6:
                        reference.SpecificField6 = value;
                        break;
                    case ImportFieldType.SpecificField7:
                        reference.SpecificField7 = value;
                        break;
                    case ImportFieldType.SetLabel1:
                        // Only "true" or "false", in any case, change the label.
                        if (bool.TryParse(value, out var b1))
                        {
                            reference.HasLabel1 = b1;
                        }
                        break;
                    case ImportFieldType.SetLabel2:
                        if (bool.TryParse(value, out var b2))
                        {
                            reference.HasLabel2 = b2;
                        }
                        break;
                    case ImportFieldType.TaskDueDate:
                    case ImportFieldType.TaskImportance:
                    case ImportFieldType.TaskNotes:
                    case ImportFieldType.TaskState:
                    case ImportFieldType.TaskType:
                        // Task fields go through the task buffer; see PrepareAddTask.
                        PrepareAddTask(specificFieldKind, value, reference);
                        break;
                    case ImportFieldType.TextLinks:
                        reference.TextLinks = value;
                        break;
                    case ImportFieldType.TitleInOtherLanguages:
                        reference.TitleInOtherLanguages = value;
                        break;
                    case ImportFieldType.TranslatedTitle:
                        // The first translated title fills TranslatedTitle and the second
                        // TitleInOtherLanguages; after that each one overwrites TranslatedTitle.
                        if (!string.IsNullOrEmpty(reference.TranslatedTitle) && string.IsNullOrEmpty(reference.TitleInOtherLanguages))
                            reference.TitleInOtherLanguages = value;
                        else
                            reference.TranslatedTitle = value;
                        break;
                    case ImportFieldType.Title:
                        // Repeated Title fields spill over: the first goes to Title, the second to
                        // Subtitle, the third to TitleSupplement, and later ones are appended with
                        // " / ". Example: "A", "B", "C", "D" give Title A, Subtitle B and
                        // supplement "C / D".
                        if (reference.Title.Length == 0)
                            reference.Title = value;
                        else if (reference.Subtitle.Length == 0)
                            reference.Subtitle = value;
                        else if (reference.TitleSupplement.Length > 0)
                            reference.TitleSupplement += " / " + value;
                        else
                            reference.TitleSupplement = value;
                        break;
                    case ImportFieldType.TitleTagged:
                        reference.TitleTagged = value;
                        break;
                    case ImportFieldType.Subtitle:
                        // Repeated subtitles are joined with " / ".
                        if (reference.Subtitle.Length == 0)
                            reference.Subtitle = value;
                        else
                            reference.Subtitle += " / " + value;
                        break;
                    case ImportFieldType.SubtitleTagged:
                        reference.SubtitleTagged = value;
                        break;
                    case ImportFieldType.SourceOfBibliographicInformation:
                        reference.SourceOfBibliographicInformation = value;
                        break;
                    case ImportFieldType.TitleSupplement:
                        if (reference.TitleSupplement.Length == 0)
                            reference.TitleSupplement = value;
                        else
                            reference.TitleSupplement += " / " + value;
                        break;
                    case ImportFieldType.TitleSupplementTagged:
                        reference.TitleSupplementTagged = value;
                        break;
                    case ImportFieldType.TableOfContents:
                        // Table of contents parts collect, one per line.
                        if (!string.IsNullOrEmpty(reference.TableOfContents.Text))
                            reference.TableOfContents.Text += "\r\n" + value;
                        else
                            reference.TableOfContents.Text = value;
                        break;
                    case ImportFieldType.TableOfContentsRtf:
                        try
                        {
                            reference.TableOfContents.TextRtf = value;
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex);
                        }
                        break;
                    case ImportFieldType.UniformTitle:
                        // Repeated uniform titles are joined with "; ".
                        if (reference.UniformTitle.Length == 0)
                            reference.UniformTitle = value;
                        else
                            reference.UniformTitle += "; " + value;
                        break;
                    case ImportFieldType.Volume:
                        reference.Volume = value;
                        break;
                    case ImportFieldType.Year:
                        reference.Year = value;
                        break;
                    #endregion
                    #region Parent Reference Fields
                    case ImportFieldType.ParentReferenceAbstract:
                        // The parent cases below write to the parent created above and mostly
                        // mirror the child cases; parent abstracts are joined by a single newline.
                        if (_parentReference.Abstract.Text.Length == 0)
                            _parentReference.Abstract.Text = value;
                        else
                            _parentReference.Abstract.Text += "\n" + value;
                        break;
                    case ImportFieldType.ParentReferenceAbstractRtf:
                        try
                        {
                            _parentReference.Abstract.TextRtf = value;
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex);
                        }
                        break;
                    case ImportFieldType.ParentReferenceAccessDate:
                        _parentReference.AccessDate = value;
                        break;
                    case ImportFieldType.ParentReferenceAffiliation:
                        if (_parentReference.Affiliation.Length == 0)
                            _parentReference.Affiliation = value;
                        else
                            _parentReference.Affiliation += "\r\n" + value;
                        break;
                    case ImportFieldType.ParentReferenceArxivId:
                        _parentReference.ArxivId = value;
                        break;
                    case ImportFieldType.ParentReferenceNotes:
                        if (_parentReference.Notes.Length == 0)
                            _parentReference.Notes = value;
                        else
                            _parentReference.Notes += "\r\n" + value;
                        break;
                    case ImportFieldType.ParentReferenceAdditions:
                        _parentReference.Additions = value;
                        break;
                    case ImportFieldType.ParentReferenceBibTeXKey:
                        _parentReference.BibTeXKey = value;
                        break;
                    case ImportFieldType.ParentReferenceCreatedBy:
                        string parentCreatedBy = string.Empty;
                        DateTime parentCreatedOn = DateTime.MinValue;
                        try
                        {
                            parentCreatedBy = Regex.Match(value, @"(?<INITIAL>^.+?),", RegexOptions.Multiline).Groups["INITIAL"].Value;
                            
                            if (DateTimeInformation.TryParse(value, out parentCreatedOn))
                            {
                                _parentReference.CreatedOn = parentCreatedOn.TrimToSecond();
                                _parentReference.CreatedBy = parentCreatedBy;
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex);
                        }
                        _parentReference.CreatedBy = value;
                        break;
                    case ImportFieldType.ParentReferenceDate:
                        _parentReference.Date = value;
                        break;
                    case ImportFieldType.ParentReferenceDate2:
                        _parentReference.Date2 = value;
                        break;
                    case ImportFieldType.ParentReferenceDoi:
                        _parentReference.Doi = value;
                        break;
                    case ImportFieldType.ParentReferencePmcId:
                        _parentReference.PmcId = value;
                        break;
                    case ImportFieldType.ParentReferenceEdition:
                        _parentReference.Edition = value;
                        break;
                    case ImportFieldType.ParentReferenceCustomField1:
                        if (!string.IsNullOrEmpty(_parentReference.CustomField1))
                            _parentReference.CustomField1 += "; " + value;
                        else
                            _parentReference.CustomField1 = value;
                        break;
                    case ImportFieldType.ParentReferenceCustomField2:
                        if (!string.IsNullOrEmpty(_parentReference.CustomField2))
                            _parentReference.CustomField2 += "; " + value;
                        else
                            _parentReference.CustomField2 = value;
                        break;
                    case ImportFieldType.ParentReferenceCustomField3:
                        if (!string.IsNullOrEmpty(_parentReference.CustomField3))
                            _parentReference.CustomField3 += "; " + value;
                        else
                            _parentReference.CustomField3 = value;
                        break;
                    case ImportFieldType.ParentReferenceCustomField4:
                        if (!string.IsNullOrEmpty(_parentReference.CustomField4))
                            _parentReference.CustomField4 += "; " + value;
                        else
                            _parentReference.CustomField4 = value;
                        break;
                    case ImportFieldType.ParentReferenceCustomField5:
                        if (!string.IsNullOrEmpty(_parentReference.CustomField5))
                            _parentReference.CustomField5 += "; " + value;
                        else
                            _parentReference.CustomField5 = value;
                        break;
                    case ImportFieldType.ParentReferenceCustomField6:
                        if (!string.IsNullOrEmpty(_parentReference.CustomField6))
                            _parentReference.CustomField6 += "; " + value;
                        else
                            _parentReference.CustomField6 = value;
                        break;
                    case ImportFieldType.ParentReferenceCustomField7:
                        if (!string.IsNullOrEmpty(_parentReference.CustomField7))
                            _parentReference.CustomField7 += "; " + value;
                        else
                            _parentReference.CustomField7 = value;
                        break;
                    case ImportFieldType.ParentReferenceCustomField8:
                        if (!string.IsNullOrEmpty(_parentReference.CustomField8))
                            _parentReference.CustomField8 += "; " + value;
                        else
                            _parentReference.CustomField8 = value;
                        break;
                    case ImportFieldType.ParentReferenceCustomField9:
                        if (!string.IsNullOrEmpty(_parentReference.CustomField9))
                            _parentReference.CustomField9 += "; " + value;
                        else
                            _parentReference.CustomField9 = value;
                        break;
                    case ImportFieldType.ParentReferenceEvaluation:
                        _parentReference.Evaluation.Text = value;
                        break;
                    case ImportFieldType.ParentReferenceFileLink:
                        _parentReference.Locations.Add(LocationType.ElectronicAddress, value, string.Empty);
                        break;
                    case ImportFieldType.ParentReferenceIsbn:
                        _parentReference.Isbn = value;
                        break;
                    case ImportFieldType.ParentReferenceKeywords:
                        if (value.Trim().Length > 0)
                        {
                            // Parent keywords use the transformer's splitter when one is set,
                            // otherwise the parser's default, and bypass the session keyword
                            // cache.
                            var keywords = _transformer.FieldEditing.KeywordSplitter.Length > 0
                            ? KeywordTextParser.Parse(value, _transformer.FieldEditing.KeywordSplitter, this.Project)
                            : KeywordTextParser.Parse(value, this.Project);

                            _parentReference.Keywords.AddRange(keywords);
                        }
                        break;
                    case ImportFieldType.ParentReferenceLanguage:
                        _parentReference.Language = value;
                        break;
                    case ImportFieldType.ParentReferenceLocationCallNumber:
                    case ImportFieldType.ParentReferenceLocationLibrary:
                    case ImportFieldType.ParentReferenceLocationNotes:
                        // Parent location parts go through the parent location buffer.
                        PrepareParentLocation(_parentReference, specificFieldKind, value);
                        break;
                    case ImportFieldType.ParentReferenceModifiedBy:
                        _parentReference.ModifiedBy = value;
                        break;
                    case ImportFieldType.ParentReferenceNumber:
                        _parentReference.Number = value;
                        break;
                    case ImportFieldType.ParentReferencePageCount:
                        _parentReference.PageCount = value;
                        break;
                    case ImportFieldType.ParentReferenceNumberOfVolumes:
                        _parentReference.NumberOfVolumes = value;
                        break;
                    case ImportFieldType.ParentReferenceOriginalPublication:
                        _parentReference.OriginalPublication = value;
                        break;
                    case ImportFieldType.ParentReferenceOnlineAddress:
                        // With a parent online address already set, the value becomes an extra
                        // location; otherwise it becomes the parent's online address unless it is
                        // a dx.doi.org URL.
                        value = value.Replace("http://doi.org/", "https://dx.doi.org/");
                        value = value.Replace("https://doi.org/", "https://dx.doi.org/");
                        if (!string.IsNullOrEmpty(_parentReference.OnlineAddress))
                        {
                            _parentReference.Locations.Add(LocationType.ElectronicAddress, value, string.Empty);
                        }
                        else
                        {
                            if (value.Contains("dx.doi.org/"))
                            {
                                reference.Doi = ReferenceIdentifierSupport.DoiImportRegex.Match(value).Groups["DOI"].Value;
                            }
                            else
                            {
                                _parentReference.OnlineAddress = value;
                            }
                        }
                        break;
                    case ImportFieldType.ParentReferencePeriodicalIssn:
                    case ImportFieldType.ParentReferencePeriodicalName:
                    case ImportFieldType.ParentReferencePeriodicalNotes:
                    case ImportFieldType.ParentReferencePeriodicalStandardAbbreviation:
                    case ImportFieldType.ParentReferencePeriodicalUserAbbreviation1:
                    case ImportFieldType.ParentReferencePeriodicalUserAbbreviation2:
                    case ImportFieldType.ParentReferencePeriodicalEIssn:
                        PrepareParentReferencePeriodical(_parentReference, specificFieldKind, value);
                        break;
                    case ImportFieldType.ParentReferenceParallelTitle:
                        _parentReference.ParallelTitle = value;
                        break;
                    case ImportFieldType.ParentReferencePublishers:
                        _parentReference.Publishers.AddRange(PublisherTextParser.Parse(value, this.Project));
                        break;
                    case ImportFieldType.ParentReferenceEndPage:
                        _pageEnd = value;
                        break;
                    case ImportFieldType.ParentReferenceStartPage:
                        _pageStart = value;
                        break;
                    case ImportFieldType.ParentReferencePageRange:
                        value = value.Replace("p.", string.Empty);
                        value = value.Replace("P.", string.Empty);
                        if (_parentReference.HasCoreField(ReferenceTypeCoreFieldId.PageRange))
                        {
                            _parentReference.PageRange = _parentReference.PageRange.Update(value);
                        }
                        else
                        {
                            _parentReference.PageCount = value;
                        }
                        break;
                    case ImportFieldType.ParentReferenceAuthorsFullName:
                        // For the four contribution types, the people named for the container are
                        // stored as editors; for every other type, as authors.
                        if (_importReferenceType == ImportReferenceType.ContributionInBookEdited   				// Editors, not Authors
                         || _importReferenceType == ImportReferenceType.ContributionInCollectedWorks			// Editors, not Authors
                         || _importReferenceType == ImportReferenceType.ContributionInConferenceProceedings		// Editors, not Authors
                         || _importReferenceType == ImportReferenceType.ContributionInSpecialIssue)				// Editors, not Authors
                                _parentReference.Editors.AddRange(ParsePersonString(value, PersonRole.Editor));
                            else
                                _parentReference.Authors.AddRange(ParsePersonString(value, PersonRole.Author));
                        break;
                    case ImportFieldType.ParentReferenceAuthorsFirstName:
                    case ImportFieldType.ParentReferenceAuthorsLastName:
                    case ImportFieldType.ParentReferenceAuthorsMiddleName:
                    case ImportFieldType.ParentReferenceAuthorsNotes:
                    case ImportFieldType.ParentReferenceAuthorsPrefix:
                    case ImportFieldType.ParentReferenceAuthorsSuffix:
                    case ImportFieldType.ParentReferenceAuthorsTitle:
                    case ImportFieldType.ParentReferenceAuthorsAbbreviation:
                        // Parent name parts go through the parent person buffer; see
                        // PrepareParentPerson.
                        PrepareParentPerson(_parentReference, specificFieldKind, PersonRole.Author, value);
                        break;
                    case ImportFieldType.ParentReferenceEditorsFullName:
                        _parentReference.Editors.AddRange(ParsePersonString(value, PersonRole.Editor));
                        break;
                    case ImportFieldType.ParentReferenceEditorsFirstName:
                    case ImportFieldType.ParentReferenceEditorsLastName:
                    case ImportFieldType.ParentReferenceEditorsMiddleName:
                    case ImportFieldType.ParentReferenceEditorsNotes:
                    case ImportFieldType.ParentReferenceEditorsPrefix:
                    case ImportFieldType.ParentReferenceEditorsSuffix:
                    case ImportFieldType.ParentReferenceEditorsTitle:
                    case ImportFieldType.ParentReferenceEditorsAbbreviation:
                        PrepareParentPerson(_parentReference, specificFieldKind, PersonRole.Editor, value);
                        break;
                    case ImportFieldType.ParentReferenceCollaboratorsFullName:
                        _parentReference.Collaborators.AddRange(ParsePersonString(value, PersonRole.Collaborator));
                        break;
                    case ImportFieldType.ParentReferenceCollaboratorsFirstName:
                    case ImportFieldType.ParentReferenceCollaboratorsLastName:
                    case ImportFieldType.ParentReferenceCollaboratorsMiddleName:
                    case ImportFieldType.ParentReferenceCollaboratorsNotes:
                    case ImportFieldType.ParentReferenceCollaboratorsPrefix:
                    case ImportFieldType.ParentReferenceCollaboratorsSuffix:
                    case ImportFieldType.ParentReferenceCollaboratorsTitle:
                    case ImportFieldType.ParentReferenceCollaboratorsAbbreviation:
                        PrepareParentPerson(_parentReference, specificFieldKind, PersonRole.Collaborator, value);
                        break;
                    case ImportFieldType.ParentReferenceOrganizations:
                        _parentReference.Organizations.Add(new Person(this.Project, value));
                        break;
                    case ImportFieldType.ParentReferenceOthersInvolvedFullName:
                        _parentReference.OthersInvolved.AddRange(ParsePersonString(value, PersonRole.OthersInvolved));
                        break;
                    case ImportFieldType.ParentReferenceOthersInvolvedFirstName:
                    case ImportFieldType.ParentReferenceOthersInvolvedLastName:
                    case ImportFieldType.ParentReferenceOthersInvolvedMiddleName:
                    case ImportFieldType.ParentReferenceOthersInvolvedNotes:
                    case ImportFieldType.ParentReferenceOthersInvolvedPrefix:
                    case ImportFieldType.ParentReferenceOthersInvolvedSuffix:
                    case ImportFieldType.ParentReferenceOthersInvolvedTitle:
                    case ImportFieldType.ParentReferenceOthersInvolvedAbbreviation:
                        PrepareParentPerson(_parentReference, specificFieldKind, PersonRole.OthersInvolved, value);
                        break;
                    case ImportFieldType.ParentReferenceTranslatorsFullName:
                        _parentReference.Translators.AddRange(ParsePersonString(value, PersonRole.Translator));
                        break;
                    case ImportFieldType.ParentReferenceTranslatorsFirstName:
                    case ImportFieldType.ParentReferenceTranslatorsLastName:
                    case ImportFieldType.ParentReferenceTranslatorsMiddleName:
                    case ImportFieldType.ParentReferenceTranslatorsNotes:
                    case ImportFieldType.ParentReferenceTranslatorsPrefix:
                    case ImportFieldType.ParentReferenceTranslatorsSuffix:
                    case ImportFieldType.ParentReferenceTranslatorsTitle:
                    case ImportFieldType.ParentReferenceTranslatorsAbbreviation:
                        PrepareParentPerson(_parentReference, specificFieldKind, PersonRole.Translator, value);
                        break;
                    case ImportFieldType.ParentReferencePlaceOfPublication:
                        if (!string.IsNullOrEmpty(_parentReference.PlaceOfPublication))
                        {
                            if (_parentReference.PlaceOfPublication != value)
                                _parentReference.PlaceOfPublication += "; " + value;
                        }
                        else
                        {
                            _parentReference.PlaceOfPublication = value;
                        }
                        break;
                    case ImportFieldType.ParentReferencePrice:
                        _parentReference.Price = value;
                        break;
                    case ImportFieldType.ParentReferenceReferenceType:
                        // Only remembered here; ValidateParentReference applies it unless a
                        // contribution type sets the parent type.
                        _importParentReferenceType = _transformer.Mapping.ReferenceTypeMapping.Match(value);
                        break;
                    case ImportFieldType.ParentReferenceStorageMedium:
                        _parentReference.StorageMedium = value;
                        break;
                    case ImportFieldType.ParentReferenceSeriesTitle:
                        if (value.Length > 0)
                        {
                            // Same as the child series title, without the semicolon split.
                            _parentReference.SeriesTitle = new Citavi.SeriesTitle(this.Project, value);

                            if (_parentSeriesTitleEditorFullName.Trim().Length > 0)
                            {
                                _parentReference.SeriesTitle.Editors.AddRange(ParsePersonString(_parentSeriesTitleEditorFullName, PersonRole.Editor));
                                _parentSeriesTitleEditorFullName = string.Empty;
                            }
                        }
                        break;
                    case ImportFieldType.ParentReferenceSeriesTitleEditorsFullName:
                        if (_parentReference.SeriesTitle != null)
                            _parentReference.SeriesTitle.Editors.AddRange(ParsePersonString(value, PersonRole.Editor));
                        else
                            _parentSeriesTitleEditorFullName = value;
                        break;
                    case ImportFieldType.ParentReferenceShortTitle:
                        _parentReference.ShortTitle = value;
                        _parentReference.ShortTitleUpdateType = UpdateType.Manual;
                        break;
                    case ImportFieldType.ParentReferenceSpecificField1:
                        _parentReference.SpecificField1 = value;
                        break;
                    case ImportFieldType.ParentReferenceSpecificField2:
                        _parentReference.SpecificField2 = value;
                        break;
                    case ImportFieldType.ParentReferenceSpecificField3:
                        _parentReference.SpecificField3 = value;
                        break;
                    case ImportFieldType.ParentReferenceSpecificField4:
                        _parentReference.SpecificField4 = value;
                        break;
                    case ImportFieldType.ParentReferenceSpecificField5:
                        _parentReference.SpecificField5 = value;
                        break;
                    case ImportFieldType.ParentReferenceSpecificField6:
                        _parentReference.SpecificField6 = value;
                        break;
                    case ImportFieldType.ParentReferenceSpecificField7:
                        _parentReference.SpecificField7 = value;
                        break;
                    case ImportFieldType.ParentReferenceTitleInOtherLanguages:
                        _parentReference.TitleInOtherLanguages = value;
                        break;
                    case ImportFieldType.ParentReferenceTranslatedTitle:
                        _parentReference.TranslatedTitle = value;
                        break;
                    case ImportFieldType.ParentReferenceTextLinks:
                        _parentReference.TextLinks = value;
                        break;
                    case ImportFieldType.ParentReferenceTitle:
                        // A repeated identical parent title is ignored and a different one is
                        // joined with " : ". Example: "Proceedings", "Proceedings", "Vol. 2" give
                        // "Proceedings : Vol. 2".
                        if (_parentReference.Title.Length == 0)
                            _parentReference.Title = value;
                        else if (_parentReference.Title == value)
                            break;
                        else
                            _parentReference.Title += " : " + value;
                        break;
                    case ImportFieldType.ParentReferenceSubtitle:
                        if (_parentReference.Subtitle.Length == 0)
                            _parentReference.Subtitle = value;
                        else
                            _parentReference.Subtitle += " / " + value;
                        break;
                    case ImportFieldType.ParentReferenceSourceOfBibliographicInformation:
                        _parentReference.SourceOfBibliographicInformation = value;
                        break;
                    case ImportFieldType.ParentReferenceTitleSupplement:
                        if (_parentReference.TitleSupplement.Length == 0)
                            _parentReference.TitleSupplement = value;
                        else
                            _parentReference.TitleSupplement += " / " + value;
                        break;
                    case ImportFieldType.ParentReferenceTableOfContents:
                        if (!string.IsNullOrEmpty(_parentReference.TableOfContents.Text))
                            _parentReference.TableOfContents.Text += "\r\n" + value;
                        else
                            _parentReference.TableOfContents.Text = value;
                        break;
                    case ImportFieldType.ParentReferenceTableOfContentsRtf:
                        try
                        {
                            _parentReference.TableOfContents.TextRtf = value;
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex);
                        }
                        break;
                    case ImportFieldType.ParentReferenceCitationKey:
                        _parentReference.CitationKey = value;
                        _parentReference.CitationKeyUpdateType = UpdateType.Manual;
                        break;
                    case ImportFieldType.ParentReferenceUniformTitle:
                        if (_parentReference.UniformTitle.Length == 0)
                            _parentReference.UniformTitle = value;
                        else
                            _parentReference.UniformTitle += "; " + value;
                        break;
                    case ImportFieldType.ParentReferenceVolume:
                        _parentReference.Volume = value;
                        break;
                    case ImportFieldType.ParentReferenceYear:
                        _parentReference.Year = value;
                        break;
                    #endregion
                    case ImportFieldType.ReferenceType:
                        // The type is handled by the mapping's Matches through its ref argument,
                        // so nothing is set here.
                        break;
                    default:
                        // Unknown field types are logged; None is ignored quietly.
                        if (specificFieldKind != ImportFieldType.None)
                        {
                            Telemetry.TrackTrace("ImportFieldType not supported", SeverityLevel.Error, new("SpecificFieldKind", specificFieldKind));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Critical);
            }
        }

        /// <summary>
        /// Clears per-record state: import and parent IDs, location and person buffers, pending
        /// series editors, pages, the parent and its type, the remembered electronic location and
        /// Exception. Quotation, task and private collection buffers are not cleared here;
        /// ValidateReference empties them by flushing.
        /// </summary>
        internal void Reset()
        {
            this.Exception = null;
            _importID = string.Empty;
            _parentReferenceID = string.Empty;
            _workingLocation.SetEmpty();
            _workingParentLocation.SetEmpty();
            _workingPerson.SetEmpty();
            _workingParentPerson.SetEmpty();
            _seriesTitleEditorFullName = string.Empty;
            _pageEnd = string.Empty;
            _pageStart = string.Empty;
            _parentReference = null;
            _parentPageEnd = string.Empty;
            _parentPageStart = string.Empty;
            _parentSeriesTitleEditorFullName = string.Empty;
            _importParentReferenceType = ImportReferenceType.None;
            _tempElectronicLocation = null;
        }

        /// <summary>
        /// Buffers one task field; a repeated field starts a new task, so the buffered one is added
        /// first.
        /// </summary>
        void PrepareAddTask(ImportFieldType importFieldType, string value, Reference reference)
        {
            var workingValue = _workingTask.GetValue(importFieldType);
            if (workingValue != string.Empty)
            {
                AddTask(reference);
            }
            _workingTask.SetValue(importFieldType, value);
       }

        /// <summary>
        /// Turns the buffered task into a TaskItem of the buffered type. Importance and state are
        /// copied only when set, the due date only when DateTime.TryParse accepts it in the current
        /// culture, and notes only when non-blank after trimming. The buffer is emptied afterwards,
        /// also after an error.
        /// </summary>
        void AddTask(Reference reference)
        {

            try
            {
                if (_workingTask.IsValid)
                {

                    var task = new TaskItem(reference, _workingTask.Type);
                    if (_workingTask.Importance.HasValue)
                    {
                        task.Importance = _workingTask.Importance.Value;
                    }

                    var dueDate = _workingTask.DueDate.Trim();
                    if (!string.IsNullOrEmpty(dueDate))
                    {

                        if (DateTime.TryParse(dueDate, out var date))
                        {
                            task.DueDate = date;
                        }
                    }
                    if (_workingTask.State.HasValue)
                    {
                        task.State = _workingTask.State.Value;
                    }
                    dueDate = _workingTask.Notes.Trim();
                    if (!string.IsNullOrEmpty(dueDate))
                    {
                        task.Notes = dueDate;

                    }

                    reference.Tasks.Add(task);
                    
                }

            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);

            }
            _workingTask.DueDate = string.Empty;
            _workingTask.Importance = null;
            _workingTask.Notes = string.Empty;
            _workingTask.State = null;
            _workingTask.Type = string.Empty;

        }

        #endregion

        #region Methods-Validate

        /// <summary>
        /// Applies ValidatePersonName to everyone in the five person lists.
        /// </summary>
        void ValidatePersonNames(Reference reference)
        {
            foreach (Person person in reference.Authors)
            {
                ValidatePersonName(person);
            }
            foreach (Person person in reference.Collaborators)
            {
                ValidatePersonName(person);
            }
            foreach (Person person in reference.Editors)
            {
                ValidatePersonName(person);
            }
            foreach (Person person in reference.OthersInvolved)
            {
                ValidatePersonName(person);
            }
            foreach (Person person in reference.Translators)
            {
                ValidatePersonName(person);
            }
        }

        /// <summary>
        /// Lowercases each name part and puts it in title case of the current culture. Example:
        /// "McDONALD" becomes "Mcdonald" and "ANN" becomes "Ann".
        /// </summary>
        void ValidatePersonName(Person person)
        {
            if (!string.IsNullOrEmpty(person.FirstName))
                person.FirstName = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(person.FirstName.ToLowerInvariant());

            if (!string.IsNullOrEmpty(person.LastName))
                person.LastName = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(person.LastName.ToLowerInvariant());

            if (!string.IsNullOrEmpty(person.MiddleName))
                person.MiddleName = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(person.MiddleName.ToLowerInvariant());
        }

        /// <summary>
        /// Finishes the child reference and decides whether it is kept. It orders title and
        /// subtitle, sets the type, flushes every working buffer, joins pages, capitalizes subtitle
        /// and supplement, adjusts Book types and person roles, takes a DOI from the notes, drops
        /// locations that repeat the DOI or PubMed address, and merges into an existing book with
        /// the same ISBN. Returns false for a merge or an exception and true for transformers whose
        /// BuiltIn is false; otherwise identifying content is required.
        /// </summary>
        bool ValidateReference(Reference reference)
        {
            try
            {
                // Holds the negation of BuiltIn; the early return near the end reads it.
                bool builtin = !this._transformer.BuiltIn;

                #region Clean Title Strings
                //If there's a doubt where title and subtitle should go, title is more important. 
                if (reference.Title.Length == 0 && reference.Subtitle.Length > 0)
                {
                    reference.Title = reference.Subtitle;
                    reference.Subtitle = string.Empty;
                }
                #endregion

                #region Reference Type
                // The type comes before the flushes and the page step, which read HasCoreField of
                // the final type.
                ValidateReferenceType(reference);
                #endregion

                #region Workspaces
                // Flushing here adds the last buffered item of each kind, which no later repeat
                // would flush.
                AddPrivateCollectionItem(reference);
                #endregion

                #region Locations
                AddLocation(reference);
                #endregion

                #region Persons
                AddPerson(reference);
                #endregion

                #region Quotations
                AddQuotation(reference);
                #endregion

                #region Tasks
                AddTask(reference);
                #endregion

                #region Pages
                // Pages: a lone end page is treated as the start. Example: start 12 and end 19
                // give "12-19"; only end 19 gives "19". The result goes into the page range when
                // the type has one, otherwise into the page count.
                if (!string.IsNullOrEmpty(_pageStart) || !string.IsNullOrEmpty(_pageEnd))
                {
                    if (string.IsNullOrEmpty(_pageStart))
                    {
                        _pageStart = _pageEnd;
                        _pageEnd = string.Empty;
                    }
                    if (reference.HasCoreField(ReferenceTypeCoreFieldId.PageRange))
                    {
                        reference._valueData.PageRange = reference._valueData.PageRange.Update(string.IsNullOrEmpty(_pageEnd) ? _pageStart : _pageStart + "-" + _pageEnd);
                    }
                    else
                    {
                        reference.PageCount = (string.IsNullOrEmpty(_pageEnd) ? _pageStart : string.Format("{0}-{1}", _pageStart, _pageEnd));
                    }
                }
                #endregion

                #region Title Cleaning
                // A lowercase first letter of the subtitle, and below of the supplement, is
                // uppercased and the rest left as is. Example: "a study" becomes "A study".
                if (reference.Subtitle.Length > 0 && char.IsLower(reference.Subtitle[0]))
                {
                    try
                    {
                        char firstCaracter = char.ToUpper(reference.Subtitle[0]);
                        string remainingString = reference.Subtitle.Remove(0, 1);
                        reference.Subtitle = remainingString.Insert(0, firstCaracter.ToString());
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                    }
                }

                if (reference.TitleSupplement.Length > 0 && char.IsLower(reference.TitleSupplement[0]))
                {
                    try
                    {
                        char firstCaracter = char.ToUpper(reference.TitleSupplement[0]);
                        string remainingString = reference.TitleSupplement.Remove(0, 1);
                        reference.TitleSupplement = remainingString.Insert(0, firstCaracter.ToString());
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                    }
                }
                #endregion

                #region Special Cases

                // A Book with authors and editors becomes CollectedWorks; the second and third
                // branches together turn any Book with editors but no authors into BookEdited.
                if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Book)
                {
                    if (reference.Authors.Any() && reference.Editors.Any())
                    {
                        reference.ReferenceType = ReferenceType.CollectedWorks;
                    }
                    else if (!reference.Organizations.Any() && reference.Editors.Count > 0)
                    {
                        reference.ReferenceType = ReferenceType.BookEdited;
                    }
                    else if (!reference.Authors.Any() && reference.Editors.Count > 0)
                    {
                        reference.ReferenceType = ReferenceType.BookEdited;
                    }
                }

                #endregion
                #region Add Editors to Reference Type that does not allow editors, etc.
                // Roles move to what the type supports: editors become authors when the type has
                // no editors field, then authors become editors when it has no authors field. For
                // a type with neither field, everyone ends up in Editors.
                if (!reference.HasCoreField(ReferenceTypeCoreFieldId.Editors) && reference.Editors.Count > 0)
                {
                    foreach (Person person in reference.Editors)
                    {
                        if (!reference.Authors.ContainsKey(person.Key))
                        {
                            reference.Authors.Add(person);
                        }
                    }
                    reference.Editors.Clear();
                }
                if (!reference.HasCoreField(ReferenceTypeCoreFieldId.Authors) && reference.Authors.Count > 0)
                {
                    foreach (Person person in reference.Authors)
                    {
                        if (!reference.Editors.ContainsKey(person.Key))
                        {
                            reference.Editors.Add(person);
                        }
                    }
                    reference.Authors.Clear();
                }
                #endregion

                #region Parse Doi from Notes if empty
                if (string.IsNullOrEmpty(reference.Doi) && !string.IsNullOrEmpty(reference.Notes))
                {
                    //Sometimes a DOI occurs as "doi: 10.1016/j.learninstruc.2014.07.001"
                    var microPatchedNotes = reference.Notes.TrimEnd('.'); // Also strip a dot at the end in case that it comes from a sentence.
                    // Only runs while Doi is empty; the first DOI-like match in the notes is
                    // taken.
                    Match doiMatch = ReferenceIdentifierSupport.DoiImportLargeTextRegex.Match(microPatchedNotes);
                    if (doiMatch.Success)
                    {
                        reference.Doi = doiMatch.Value;
                    }
                }
                #endregion

                #region Remove Duplicates of DOIs and PubMed-IDs from location list if they are same as online location
                // Locations that do not mirror the online address and equal the http dx.doi.org
                // URL of the DOI, or the ncbi PubMed URL of the PubMed ID, are removed. The list
                // is copied first because locations are removed while iterating.
                foreach (var location in reference.Locations.Where(i => i.MirrorsReferenceOnlineAddress == null).ToList())
                {
                    if (!string.IsNullOrEmpty(reference.Doi) && "http://dx.doi.org/" + reference.Doi == (string)location.Address)
                    {
                        reference.Locations.Remove(location);
                    }
                    else if (!string.IsNullOrEmpty(reference.PubMedId) && "http://www.ncbi.nlm.nih.gov/pubmed/" + reference.PubMedId == (string)location.Address)
                    {
                        reference.Locations.Remove(location);
                    }
                }
                #endregion

                #region Find existing books based on ISBN for child references, automerge
                // Container types, those allowing children, with a valid ISBN are merged into an
                // already imported reference with the same ISBN or a matching key. The existing
                // one takes the new content and the new reference is dropped by returning false.
                if (reference.ReferenceType.AllowedChildren.Count > 0)
                {
                    if (reference.Isbn.IsValid)
                    {
                        var book = References.FindIsbn(reference.Isbn);
                        if (book == null)
                        {
                            book = (from r in References
                                    from key in BuildReferenceKeys(reference) // id must be the first item for only-id-searching first
                                    from key2 in BuildReferenceKeys(r)
                                    where key == key2
                                    select r).FirstOrDefault();
                        }
                        if (book != null)
                        {
                            book.ReplaceContentByEditItem(reference, out bool itemChanged);
                            if (itemChanged)
                            {
                                // The existing reference is told to refresh only when its content
                                // actually changed.
                                book.RaiseReset();
                            }
                            return false;
                        }
                    }
                }
                #endregion

                #region Build ShortTitle
                // A short title is built when the data gave none.
                if (string.IsNullOrEmpty(reference.ShortTitle))
                {
                    reference.ShortTitle = reference.BuildAutoShortTitle();
                }
                #endregion

                #region Validate built-in or file import reference object
                // Transformers whose BuiltIn is false are accepted without the content check
                // below.
                if (builtin) { return true; }
                #endregion
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                return false;
            }
            // Kept only with some identifying content: title, subtitle, a person or organization,
            // year, ISBN or DOI.
            return !string.IsNullOrEmpty(reference.Title) || !string.IsNullOrEmpty(reference.Subtitle) || reference.AuthorsOrEditorsOrOrganizations.Any() || !string.IsNullOrEmpty(reference.Year) || !string.IsNullOrEmpty(reference.Isbn) || !string.IsNullOrEmpty(reference.Doi);
        }

        /// <summary>
        /// Completes the current record's parent and links the child. If a reference imported in
        /// this session matches the parent's keys and can hold children, the child is attached to
        /// it and false is returned, so the new parent is not added. Otherwise the parent buffers
        /// are flushed, the parent type is chosen, and the child's editors, place, publishers and
        /// series move to the parent. Returns false without a parent or on error.
        /// </summary>
        bool ValidateParentReference(Reference childReference)
        {
            try
            {
                if (_parentReference == null)
                    return false;

                #region Pages
                // Parent pages are joined like the child's; the page-count form drops a dangling
                // hyphen, e.g. "5-" becomes "5".
                if (!string.IsNullOrEmpty(_parentPageEnd) || !string.IsNullOrEmpty(_parentPageStart))
                {
                    if (_parentReference != null)
                    {
                        if (_parentReference.HasCoreField(ReferenceTypeCoreFieldId.PageRange))
                        {
                            _parentReference.PageRange = _parentReference.PageRange.Update($"{_parentPageStart}-{_parentPageEnd}");
                        }
                        else
                        {
                            _parentReference.PageCount = $"{_parentPageStart}-{_parentPageEnd}".Trim('-');
                        }
                    }
                }
                #endregion

                #region Merge Periodical
                // A periodical without a name is dropped from the parent.
                if (_parentReference.Periodical != null && _parentReference.Periodical.Name.Trim().Length == 0)
                {
                    _parentReference.Periodical = null;
                }
                #endregion

                if (_parentReference != null)
                {
                    #region Try to find parent reference, automerge
                    // Only references that can hold children qualify as an existing parent.
                    var existingParentReference = (from r in References
                                                   from key in BuildReferenceKeys(_parentReference) // id must be the first item for only-id-searching first
                                                   from key2 in BuildReferenceKeys(r)
                                                   where key == key2 && r.ReferenceType.AllowedChildren.Any()
                                                   select r).FirstOrDefault();
                    #endregion

                    #region Add, etc.
                    if (existingParentReference != null)
                    {
                        // A child whose type cannot have parents becomes a Contribution before
                        // linking.
                        if (!childReference.ReferenceType.GetAllowedParents().Any())
                        {
                            childReference.ReferenceType = ReferenceType.Contribution;
                        }

                        childReference.ParentReference = existingParentReference;

                        #region Move possible child references to the existing parent reference

                        //If the child reference has child references, change the parent of the child references.                        
                        // Store these references in a list, because they will be removed from the reference collection...
                        List<Reference> stalledParentReferences = new List<Reference>();
                        IEnumerable<string> parentReferenceKeys = BuildReferenceKeys(existingParentReference);
                        foreach (var importedReference in References)
                        {
                            if (importedReference.ParentReference != null            // is not null
                                && importedReference.ParentReference != existingParentReference // is not identical to the found one
                                && BuildReferenceKeys(importedReference.ParentReference) == parentReferenceKeys)    // has the same attributes
                            {
                                if (!stalledParentReferences.Contains(importedReference.ParentReference))
                                    stalledParentReferences.Add(importedReference.ParentReference);
                                importedReference.ParentReference = existingParentReference;
                            }
                        }

                        // ... and remove them to do not pollute the reference view.
                        foreach (var stalledReference in stalledParentReferences)
                            References.Remove(stalledReference);

                        #endregion
                        // False keeps AddReference from adding the new parent, since the child now
                        // hangs on the existing one.
                        return false;
                    }
                    else
                    {
                        // The last buffered parent person and location are flushed only when the
                        // new parent is kept.
                        AddParentPerson(_parentReference);
                        AddParentLocation(_parentReference);

                        #region Specificially set Reference Type
                        // An explicit parent type from the data is used unless the record is one
                        // of the four contribution types, which set the parent type themselves.
                        // The import type name is parsed as the ReferenceTypeId of the same name,
                        // and a type that cannot hold children falls back to BookEdited.
                        if (_importParentReferenceType != ImportReferenceType.None && _importReferenceType != ImportReferenceType.ContributionInBookEdited && _importReferenceType != ImportReferenceType.ContributionInCollectedWorks && _importReferenceType != ImportReferenceType.ContributionInConferenceProceedings && _importReferenceType != ImportReferenceType.ContributionInSpecialIssue)
                        {
                            _parentReference.ReferenceType = ReferenceType.GetReferenceType((ReferenceTypeId)Enum.Parse(typeof(ReferenceTypeId), _importParentReferenceType.ToString()));

                            //if the parent reference does not allow any children, set the parent reference type to 'Edited Book'
                            if (!_parentReference.ReferenceType.AllowedChildren.Any())
                            {
                                _parentReference.ReferenceType = ReferenceType.GetReferenceType(ReferenceTypeId.BookEdited);
                            }
                        }
                        else if (_importReferenceType == ImportReferenceType.ContributionInBookEdited)
                        {
                            _parentReference.ReferenceType = ReferenceType.GetReferenceType(ReferenceTypeId.BookEdited);
                        }
                        else if (_importReferenceType == ImportReferenceType.ContributionInCollectedWorks)
                        {
                            _parentReference.ReferenceType = ReferenceType.GetReferenceType(ReferenceTypeId.CollectedWorks);
                        }
                        else if (_importReferenceType == ImportReferenceType.ContributionInConferenceProceedings)
                        {
                            _parentReference.ReferenceType = ReferenceType.GetReferenceType(ReferenceTypeId.ConferenceProceedings);
                        }
                        else if (_importReferenceType == ImportReferenceType.ContributionInSpecialIssue)
                        {
                            _parentReference.ReferenceType = ReferenceType.SpecialIssue;
                        }
                        #endregion

                        // The child must be able to have a parent and the parent to have children;
                        // otherwise the parent takes the first parent type allowed for the child.
                        if (!childReference.ReferenceType.GetAllowedParents().Any())
                        {
                            childReference.ReferenceType = ReferenceType.Contribution;
                        }

                        //make sure the parent reference can contain the child references
                        if (!_parentReference.ReferenceType.AllowedChildren.Any())
                        {
                            _parentReference.ReferenceType = childReference.ReferenceType.GetAllowedParents().First();
                        }

                        // The child's editors move to the parent; the role step below then adapts
                        // them to the parent's type.
                        childReference.ParentReference = this._parentReference;
                        _parentReference.Editors.AddRange(childReference.Editors);
                        childReference.Editors.Clear();

                        #region Add Person to Reference Type that does not allow Editors, Authors, etc.

                        //*******************
                        //Wir haben eine Child Referenz und eine Parent Referenz  
                        //*******************
                        if (!_parentReference.HasCoreField(ReferenceTypeCoreFieldId.Editors) && _parentReference.Editors.Count > 0)
                        {
                            foreach (Person person in _parentReference.Editors)
                            {
                                if (!_parentReference.Authors.ContainsKey(person.Key))
                                {
                                    _parentReference.Authors.Add(person);
                                }
                            }
                            _parentReference.Editors.Clear();
                        }
                        if (!_parentReference.HasCoreField(ReferenceTypeCoreFieldId.Authors) && _parentReference.Authors.Count > 0)
                        {
                            foreach (Person person in _parentReference.Authors)
                            {
                                if (!_parentReference.Editors.ContainsKey(person.Key))
                                {
                                    _parentReference.Editors.Add(person);
                                }
                            }
                            _parentReference.Authors.Clear();
                        }
                        #endregion


                        #region PlaceOfPublication
                        // Place, publishers and series move from child to parent and are cleared
                        // on the child.
                        if (childReference.PlaceOfPublication.Length > 0)
                        {
                            _parentReference.PlaceOfPublication = childReference.PlaceOfPublication;
                            childReference.PlaceOfPublication = string.Empty;
                        }
                        #endregion

                        #region Publisher
                        if (childReference.Publishers.Count > 0)
                        {
                            _parentReference.Publishers.AddRange(childReference.Publishers);
                            childReference.Publishers.Clear();
                        }
                        #endregion

                        #region SeriesTitle
                        if (childReference.SeriesTitle != null)
                        {
                            _parentReference.SeriesTitle = childReference.SeriesTitle;
                            childReference.SeriesTitle = null;
                        }
                        #endregion
                    }
                    #endregion
                }

                #region Merge Source of Bibliographic Information for Parent Reference
                // The parent inherits the child's source only when it has none.
                if (!string.IsNullOrEmpty(childReference.SourceOfBibliographicInformation) && string.IsNullOrEmpty(_parentReference.SourceOfBibliographicInformation))
                {
                    _parentReference.SourceOfBibliographicInformation = childReference.SourceOfBibliographicInformation;
                }
                #endregion

                // Counts as a real parent only with a title, person or organization, year, ISBN or
                // DOI.
                return !string.IsNullOrEmpty(_parentReference.Title) || _parentReference.AuthorsOrEditorsOrOrganizations.Any() || !string.IsNullOrEmpty(_parentReference.Year) || !string.IsNullOrEmpty(_parentReference.Isbn) || !string.IsNullOrEmpty(_parentReference.Doi);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                return false;
            }
        }

        /// <summary>
        /// Sets the reference type from _importReferenceType. The four contribution types give
        /// Contribution. Other values map by name to the ReferenceTypeId of the same name, with
        /// None first changed to Unknown, which also changes the field. A periodical on a type
        /// without a periodical field forces JournalArticle, and an InternetDocument with an ISBN
        /// becomes a Book.
        /// </summary>
        void ValidateReferenceType(Reference reference)
        {
            if (_importReferenceType == ImportReferenceType.ContributionInBookEdited || _importReferenceType == ImportReferenceType.ContributionInCollectedWorks || _importReferenceType == ImportReferenceType.ContributionInConferenceProceedings || _importReferenceType == ImportReferenceType.ContributionInSpecialIssue)
            {
                reference.ReferenceType = ReferenceType.GetReferenceType(ReferenceTypeId.Contribution);
            }
            else
            {
                if (_importReferenceType == ImportReferenceType.None)
                {
                    _importReferenceType = ImportReferenceType.Unknown;
                }
                // Enum.Parse throws when an import type has no ReferenceTypeId of the same name;
                // the callers catch it.
                var newReferenceType = ReferenceType.GetReferenceType((ReferenceTypeId)Enum.Parse(typeof(ReferenceTypeId), _importReferenceType.ToString()));

                if (reference.Periodical != null && !newReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Periodical))
                {
                    newReferenceType = ReferenceType.JournalArticle;
                }

                reference.ReferenceType = newReferenceType;
            }

            #region Special Cases
            if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.InternetDocument && !
                                    string.IsNullOrEmpty(reference.Isbn))// If the reference type Internet Document and there is an ISBN, then we change the reference type
            {
                reference.ReferenceType = ReferenceType.Book;
            }
            #endregion
        }



        #endregion

    }
}
