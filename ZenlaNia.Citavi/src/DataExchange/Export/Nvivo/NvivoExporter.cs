/*
 * Exports a project's references into a freshly recreated per-project schema. The schema for the
 * project key is dropped and created again, fixed folders, categories, attributes and
 * per-reference list metadata are written, and then each reference becomes a source. RunAsync runs
 * in two phases: the first starts every folder, category, attribute, metadata, layout and
 * text-source write at once and awaits them together, and the second walks the references in
 * batches of twenty to build PDF sources and memos for those whose location has an address. The
 * memo id drawn for each reference in the first phase is kept in a dictionary and reused in the
 * second, so the layout row and the memo created later share one id. PDF bytes come from blobs in
 * the given container, and annotations are paired with knowledge items of the same reference
 * before they reach the source service.
 */
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Specialized;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Repositories;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo
{
    /// <summary>
    /// Holds no per-run state in fields; every collection used during an export is local to
    /// RunAsync, so the injected services are the only parts shared between runs.
    /// </summary>
    public class NvivoExporter : INvivoExporter
    {
        private readonly IFolderService _folderService;
        private readonly ISourceService _sourceService;
        private readonly INvivoSchemaService _nvivoSchemaService;
        private readonly ICategoryService _categoryService;
        private readonly IMetadataService _metadataService;

        /// <summary>
        /// Used once per run, to attach the property XML below to the Reference classification
        /// folder.
        /// </summary>
        private readonly IRepository<ExtendedItem> _extendedItemRepository;

        /// <summary>
        /// An XML Properties fragment with a single Property entry, stored as it stands as the
        /// Properties of the ExtendedItem for the Reference classification folder.
        /// </summary>
        private const string EXTENDED_REFERENCE_FOLDER_PROPERTIES = @"<Properties xmlns=""http://qsr.com.au/XMLSchema.xsd""><Property Key=""EndNoteReferenceType"" Value=""-1"" /></Properties>";

        public NvivoExporter(
            IFolderService folderService,
            ISourceService sourceService,
            ICategoryService categoryService,
            INvivoSchemaService nvivoSchemaService,
            IMetadataService metadataService,
            IRepository<ExtendedItem> extendedItemRepository
            )
        {
            _folderService = folderService;
            _sourceService = sourceService;
            _nvivoSchemaService = nvivoSchemaService;
            _categoryService = categoryService;
            _metadataService = metadataService;
            _extendedItemRepository = extendedItemRepository;
        }

        /// <summary>
        /// Precondition: each reference in project.References needs a distinct Id, because the memo
        /// dictionary is filled with Dictionary.Add, which throws on a repeated key. Returns true
        /// once both phases finish; failures of the schema, folder, category, attribute, metadata
        /// or layout writes surface as exceptions from the awaits rather than as a false result.
        /// </summary>
        public async Task<bool> RunAsync(Project project, BlobContainerClient projectContainer, IEnumerable<KnowledgeItem> knowledgeItems)
        {
            Telemetry.TrackTrace($"Common {project.Key}: Start NvivoExporter, References: {project.References.Count()}", SeverityLevel.Information);


            #region cleanup existing project schema
            // Dropping and then creating means every later write in this run lands in an empty
            // schema, so the fixed folder ids below can be inserted again on a re-export. Both
            // steps are awaited before any other task starts.
            await _nvivoSchemaService.DropSchemaAsync(project.Key);
            #endregion

            #region create schema
            await _nvivoSchemaService.CreateSchemaAsync(project.Key);
            #endregion

            #region define internal system folders

            // Collects the writes of the first phase; they all run at the same time and are
            // awaited together further down, so none of them can count on another in this list
            // having finished.
            var taskList = new List<Task>();

            #region define folders and its constant ids
            var folders = new List<Folder>();

            // The folder ids are fixed GUIDs, so every export of any project uses the same ids.
            // Only the child folders go into the list; the ids used as ParentId are not created
            // here.
            var fileReferenceParentsFolderId = new Guid("89288984-4637-42A8-8999-FCB8334BDA68");
            var fileReferenceFolderId = new Guid("AB7761CA-DF74-4CF1-BAFF-88FFA178A8E6");
            folders.Add(new Folder() { Id = fileReferenceFolderId, Name = "References", Description = string.Empty, ParentId = fileReferenceParentsFolderId, TypeId = 0 });

            var filesFolderId = new Guid("F1450EED-D162-4CC9-B45D-6724156F7220");
            var citaviFolderId = new Guid("42331E9D-E369-4ACA-AC1A-AADC29F7FAEC");
            folders.Add(new Folder() { Id = citaviFolderId, Name = "Citavi", Description = string.Empty, ParentId = filesFolderId, TypeId = 0 });

            // This folder id is later passed to CreatePdfSourceAsync as referenceMemosFolderId, so
            // the memos of references with PDF sources are created under it.
            var citaviMemosFolder = new Guid("EF83C078-9542-4F47-AADA-9BC43370ABA6");
            var memosFolderId = new Guid("873A1261-0A3E-4AAD-BA0B-ED541EB4D56F");
            folders.Add(new Folder() { Id = citaviMemosFolder, Name = "Reference Memos", Description = string.Empty, ParentId = memosFolderId, TypeId = 0 });


            var nodesFolderId = new Guid("72218145-56BB-4FFA-A6D5-348F5D4766F1");
            var referenceFileClassificationFolderId = new Guid("A2C9FE51-DE16-44F4-AE2E-BB3BF74D94B5");
            
            // This Reference folder is the classification id handed to the attribute, metadata,
            // layout, text-source and PDF-source calls; it is the one folder here with TypeId 51
            // instead of 0.
            folders.Add(new Folder() { Id = referenceFileClassificationFolderId, Name = "Reference", Description = string.Empty, ParentId = nodesFolderId, TypeId = 51 });

            #endregion

            // Started but not awaited here; it completes together with the other first-phase
            // writes at the shared WhenAll.
            taskList.Add(_folderService.CreateFolderRangeAsync(folders, project.Key));

            // Links the fixed property XML to the Reference classification folder through its id.
            var reference_nodes_extendedItem = new ExtendedItem
            {
                Item_Id = referenceFileClassificationFolderId,
                Properties = EXTENDED_REFERENCE_FOLDER_PROPERTIES
            };
            taskList.Add(_extendedItemRepository.CreateAsync(reference_nodes_extendedItem, project.Key));

            #endregion

            #region built-in categories and attributes
            // Categories are created under the Citavi folder; the whole project object is passed
            // along with its category list.
            taskList.Add(_categoryService.CreateAllCategoriesAsync(project.AllCategories, citaviFolderId, project));
            // The attributes are attached to the Reference classification folder, the same folder
            // the layout columns and list metadata refer to.
            taskList.Add(_metadataService.CreateAllAttributesAsync(referenceFileClassificationFolderId, project.Key));
            #endregion

            #region reference file nodes classification
            // One running position shared by reference rows and memo rows, so Id and OrderId form
            // a single gapless sequence 0, 1, 2 and so on across the whole layout.
            var index = 0;

            var categoryLayoutRows = new List<CategoryLayoutRow>();

            // One dictionary for the whole run, handed to every reference's metadata call below;
            // whatever the metadata service records in it under a (Guid, string) key is visible to
            // the calls made for the other references.
            var listValueAlreadyExisted = new Dictionary<(Guid, string), Guid>();

            // Maps each reference id to the memo id drawn for it in this loop. The batched PDF
            // phase looks the memo id up here, so the memo row in the layout and the memo created
            // later carry the same id.
            var referenceMemoIdDictionary = new Dictionary<Guid, Guid>();


            foreach (Reference reference in project.References)
            {
                // The same lookup is made again in the batched phase; the memo row chosen here and
                // the PDF source built there depend on both calls returning the same location for
                // the reference.
                var locationMatchWithShortTitle = _sourceService.GetLocationMatchWithShortTitle(reference);

                // A memo id is drawn for every reference, including those that get neither a memo
                // row nor a PDF source.
                var memoId = Guid.NewGuid();

                referenceMemoIdDictionary.Add(reference.Id, memoId);

                // Runs at the same time as the other first-phase tasks, with the memo id of this
                // reference passed along.
                taskList.Add(AssignListAttributeValueToSourceAsync(reference, project.Key, listValueAlreadyExisted, memoId));

                //Order Reference
                var categoryLayoutReferenceRow = new CategoryLayoutRow()
                {
                    Identifier = reference.Id,
                    Id = index,
                    OrderId = index,
                    Hidden = false,
                    Size = -1
                };
                
                // Incremented right after the reference row, so a memo row, if any, takes the next
                // position. Example: reference A with an addressed location gets row 0 and its
                // memo row 1, and reference B without one then gets row 2.
                index++;
                
                categoryLayoutRows.Add(categoryLayoutReferenceRow);

                // Order Memo
                if (locationMatchWithShortTitle != null && !string.IsNullOrEmpty(locationMatchWithShortTitle.Address.UriString))
                {
                    // A memo row is added under the same condition the batched phase uses to build
                    // a PDF source, so memo rows exist only for references that go through
                    // CreatePdfSourceAsync.
                    var categoryLayoutMemoRow = new CategoryLayoutRow()
                    {
                        Identifier = memoId,
                        Id = index,
                        OrderId = index,
                        Hidden = false,
                        Size = -1
                    };
                    index++;
                    categoryLayoutRows.Add(categoryLayoutMemoRow);
                }

                // create source without memo
                if (locationMatchWithShortTitle == null || string.IsNullOrEmpty(locationMatchWithShortTitle.Address.UriString))
                {
                    // Text sources are made here only for references without an addressed
                    // location; the others get their source in the batched phase, where a text
                    // source is still created if no PDF matches their location.
                    taskList.Add(_sourceService.CreateTextSourceAsync(reference, fileReferenceFolderId, referenceFileClassificationFolderId));
                }

            }
            #endregion

            #region assin categories order to node referece classification folder
            // Built only after the loop, so the row list already holds every reference and memo
            // row in index order.
            var categoryLayout = new CategoryLayout
            {
                ListColumns = _metadataService.CreateCategoryLayoutColumnAttributesAsync(),
                ListRows = categoryLayoutRows
            };

            taskList.Add(_categoryService.CreateCategoryLayoutAsync(referenceFileClassificationFolderId, categoryLayout, project.Key));



            #endregion

            // Waits for all first-phase writes, so the PDF phase starts only after folders,
            // categories, attributes, list metadata and the layout are written. If any of them
            // fails, WhenAll rethrows and the PDF phase does not run.
            await Task.WhenAll(taskList);

            // The same list is reused to collect the tasks of each batch.
            taskList.Clear();

            // At most 20 PDF sources are in flight at a time. Example with 45 references: the
            // passes take items 0 to 19, 20 to 39 and 40 to 44, then Skip(60) yields an empty list
            // and the loop ends, so the final pass is always empty.
            var numOfTaskEachPack = 20;
            var temIndex = 0;

            List<Reference> references;
            do
            {
                // Skip and Take walk project.References from its start on each pass, so its order
                // has to stay the same between passes for batches to neither overlap nor miss
                // references.
                references = project.References.Skip(temIndex).Take(numOfTaskEachPack).ToList();

                temIndex += numOfTaskEachPack;

                foreach (Reference reference in references )
                {
                    var locationMatchWithShortTitle = _sourceService.GetLocationMatchWithShortTitle(reference);

                    // A location with an empty address is not turned into a PDF source here.
                    // The text source above is created for it, as for a missing location.
                    if (locationMatchWithShortTitle != null && !string.IsNullOrEmpty(locationMatchWithShortTitle.Address.UriString))
                    {

                        // Pairs the annotations of the chosen location with the knowledge items
                        // that belong to this reference.
                        var annotationWithKnowledgeItems = GetAnnotationsByKnowledgeItems(reference, knowledgeItems, locationMatchWithShortTitle.Annotations);

                        // The memo id comes from the first-phase dictionary; the indexer throws if
                        // the reference id was not recorded there, which holds only while
                        // project.References yields the same references in both phases.
                        taskList.Add(CreatePdfSourceAsync(reference,
                            projectContainer,
                            locationMatchWithShortTitle,
                            fileReferenceFolderId,
                            referenceMemosFolderId: citaviMemosFolder,
                            referenceFileClassificationFolderId,
                            annotationWithKnowledgeItems,
                            knowledgeItems,
                            project.Key,
                            referenceMemoIdDictionary[reference.Id]));

                    }

                }


                // A batch in which no reference has an addressed location adds no task, so the
                // await is skipped; clearing afterwards leaves the next batch with only its own
                // tasks.
                if (taskList.Any())
                {
                    await Task.WhenAll(taskList);
                    taskList.Clear();
                }

            }

            while (references != null && references.Any());


            // Reached only after every batch has been awaited; PDF failures were already caught
            // per reference inside CreatePdfSourceAsync.
            return true;
        }

        #region private methods
        /// <summary>
        /// Builds a log text of the form "title [#id] &gt; full name": the reference's short title
        /// reduced to plain text, the reference id in brackets, then the location's full name.
        /// </summary>
        private static string LocationToMessageString(Location location)
        {
            var shortTitle = RtfUtility.HtmlToPlainTextNUglify(location.Reference.ShortTitle);

            return $"{shortTitle} [#{location.Reference.Id}] > {location.FullName}";
        }

        /// <summary>
        /// Builds PDF documents for every remote attachment of the reference and picks the one made
        /// from the given location. That one becomes the PDF source, while the memo is written at
        /// the same time with the other PDFs of the reference as remaining documents. Without a
        /// match, a text source is created instead, so the reference still gets a source.
        /// </summary>
        private async Task CreatePdfSourceAsync(Reference reference,
            BlobContainerClient projectContainer,
            Location location,
            Guid folderId,
            Guid referenceMemosFolderId,
            Guid referenceFileClassificationFolderId,
            List<AnnotationWithKnowledgeItem> annotationWithKnowledgeItems,
            IEnumerable<KnowledgeItem> knowledgeItems,
            string projectKey,
            Guid memoId)
        {
            Telemetry.TrackTrace($"Common {projectKey}: CreatePdfSourceAsync {reference.Id} S", SeverityLevel.Information);

            // Any exception from downloading, building or writing is recorded in telemetry and not
            // rethrown, so this task completes normally and the batch's Task.WhenAll still lets
            // the other references of the batch finish.
            try
            {

                var pdfDocuments = await produceAllPdfDocumentAsync(reference, projectContainer, knowledgeItems);

                // Matches on the location id that produceAllPdfDocumentAsync stamps on each
                // document. There is no match when the location's blob is missing, its file name
                // is not a .pdf, or it was filtered out by the attachment predicate.
                var mainPdfDocument = pdfDocuments.Where(pdf => pdf.LocationId == location.Id).FirstOrDefault();


                if (mainPdfDocument != null)
                {
                    var remainingPdfDocuments = pdfDocuments.Where(pdf => pdf.LocationId != location.Id).ToList();

                    Telemetry.TrackTrace($"Common {projectKey}: CreatePdfSourceAsync {reference.Id} doc", SeverityLevel.Information);
                    // The PDF source and the memo are written at the same time. The memo gets the
                    // main document plus all others; for example, a reference with three PDF
                    // locations gives one main and two remaining documents.
                    await Task.WhenAll(_sourceService.CreatePdfSourceAsync(mainPdfDocument, location.Reference, folderId, referenceFileClassificationFolderId, reference.Id), _sourceService.CreateMemoAsync(mainPdfDocument, remainingPdfDocuments, memoId, reference, referenceMemosFolderId, referenceFileClassificationFolderId));
                }
                else
                {
                    // Fallback for an addressed location that produced no PDF document, so the
                    // reference still appears as a text source.
                    await _sourceService.CreateTextSourceAsync(reference, folderId, referenceFileClassificationFolderId);
                }


            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            // Logged after a caught exception too, so each reference's S and E traces always come
            // as a pair.
            Telemetry.TrackTrace($"Common {projectKey}: CreatePdfSourceAsync {reference.Id} E", SeverityLevel.Information);

        }

        /// <summary>
        /// Returns one PdfDocument per remote attachment location whose blob exists and whose file
        /// name ends in .pdf; other locations are skipped without error, and the list is empty if
        /// none qualifies.
        /// </summary>
        private async Task<List<PdfDocument>> produceAllPdfDocumentAsync(Reference reference,
            BlobContainerClient projectContainer,
            IEnumerable<KnowledgeItem> knowledgeItems )
        {

            // Materialised once, and the loop awaits each blob check and download before moving on
            // to the next location.
            var locationsWithAttachmentsAndIsRemote = reference.Locations.Where(Predicates.CheckForAttachmentRemote()).ToList();

            var pdfDocuments = new List<PdfDocument>();

            foreach (var location in locationsWithAttachmentsAndIsRemote)
            {
                // The address UriString serves as the blob name inside the project container.
                var linkedResourceBlob = projectContainer.GetBlockBlobClient(location.Address.UriString);

                // Missing blobs are skipped, so a location without a stored file yields no
                // document instead of a failed download.
                if (await linkedResourceBlob.ExistsAsync())
                {
                    // Refreshes the address properties from the blob; this supplies the file name
                    // used by the extension test below.
                    location.Address.FetchAttributesFromBlob(linkedResourceBlob);

                    var fileName = location.Address.Properties.FileName;

                    // Annotations come from this location and are paired with knowledge items of
                    // the location's reference.
                    var annotationWithKnowledgeItems = GetAnnotationsByKnowledgeItems(location.Reference, knowledgeItems, location.Annotations);

                    // Lowercasing first makes the test case-insensitive, so "Paper.PDF" counts as
                    // a PDF, while "paper.docx" is skipped without being downloaded.
                    if (Path.GetExtension(fileName.ToLower()) == ".pdf")
                    {
                        // download pdf file
                        byte[] bytes;
                        using (var ms = new MemoryStream())
                        {
                            // Downloads the whole blob into memory; the stream is rewound next
                            // because writing into a MemoryStream leaves its position at the end.
                            await linkedResourceBlob.DownloadToAsync(ms);

                            ms.Position = 0;

                            using (var reader = new BinaryReader(ms))
                            {
                                // Reads the full stream length in one call, giving the complete
                                // file as a byte array.
                                bytes = reader.ReadBytes((int)reader.BaseStream.Length);
                            }
                        }


                        // The source service turns the bytes and the paired annotations into a
                        // document.
                        var pdfDocument = _sourceService.ProducePdfDocument(bytes, annotationWithKnowledgeItems);

                        // Stamped here so CreatePdfSourceAsync can tell the main document from the
                        // remaining ones.
                        pdfDocument.LocationId = location.Id;

                        pdfDocuments.Add(pdfDocument);
                    }
                }
            }

            return pdfDocuments;

        }

        #region List Attributes

        /// <summary>
        /// Builds one MetaData row per entry in ListAttributeDictionary, with the entry's value as
        /// attribute id and a value chosen by the entry's key and the reference type, then sends
        /// all rows in a single call. Keys listed as empty, keys that fall to default, and keys
        /// whose type condition fails keep the empty string, and some branches can leave null
        /// through ?. access.
        /// </summary>
        private async Task AssignListAttributeValueToSourceAsync(Reference reference, string projectKey, Dictionary<(Guid, string), Guid> listValueAlreadyExisted, Guid memoId)
        {
            var listMetaData = new List<MetaData>();

            foreach (var entry in Services.ListAttributes.ListAttributeDictionary)
            {
                // The empty string is the value for every key that no case fills.
                var val = "";

                switch (entry.Key)
                {
                    // These keys are always exported empty.
                    case "Secondary Author":
                    case "Accession Number":
                    case "File Attachments":
                    case "Added to Library":
                    case "Tertiary Author":
                    case "Reprint Edition":
                    case "Type of Work":
                    case "Subsidiary Author":
                    case "Database Provider":
                    case "Reviewed Item":
                    case "Label":
                    case "URL":
                    case "Figure":
                    case "Caption":
                        break;
                    case "Translated Title":
                        val = reference.TranslatedTitle;
                        break;
                    case "Name of Database":
                        val = reference.SourceOfBibliographicInformation;
                        break;
                    // Subtitle is exported for every type except statutes or regulations, patents
                    // and movies, which keep the empty value.
                    case "Secondary Title":
                        if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.StatuteOrRegulation &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Patent &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Movie
                            )
                        {
                            val = reference.Subtitle;
                        }
                        break;
                    case "Place Published":
                        if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ArchiveMaterial &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.NewsAgencyReport &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.InterviewMaterial &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.PersonalCommunication &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.PressRelease &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Manuscript &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Lecture
                            )
                        {
                            val = reference.PlaceOfPublication;
                        }
                        break;
                    // Lectures use the series title's full name, conference proceedings use
                    // SpecificField7, and all other types stay empty; a lecture without a series
                    // title yields null instead of an empty string.
                    case "Conference Name":
                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Lecture)
                        {
                            var seriesTitle = reference.SeriesTitle;
                            val = seriesTitle?.FullName;
                        }
                        else if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ConferenceProceedings)
                        {
                            val = reference.SpecificField7;
                        }
                        break;
                    // Contributions in legal commentary use Date2 and internet documents use Date;
                    // all other types stay empty.
                    case "Last Updated":
                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ContributionInLegalCommentary)
                        {
                            val = reference.Date2;
                        }
                        else if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.InternetDocument)
                        {
                            val = reference.Date;
                        }
                        break;
                    case "Organization":
                        // Names are joined with "; " after dropping empty ones, for example "A",
                        // "" and "B" give "A; B"; with no organizations the result is an empty
                        // string.
                        val = string.Join("; ", reference.Organizations.Where(o => !string.IsNullOrEmpty(o.FullName)).Select(o => o.FullName).ToList());
                        break;
                    case "Number of Volumes":
                        if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.JournalArticle &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.File
                            )
                        {
                            val = reference.NumberOfVolumes;
                        }
                        break;
                    // Translators are joined the same way, skipping empty names.
                    case "Translated Author":
                        val = string.Join("; ", reference.Translators.Where(t => !string.IsNullOrEmpty(t.FullName)).Select(a => a.FullName).ToList());
                        break;
                    case "Volume Number":
                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ArchiveMaterial ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Contribution
                            )
                        {
                            val = reference.Volume;
                        }
                        break;
                    // Title is left empty for the seven listed types and exported for all others.
                    case "Title":

                        if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.File &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ComputerProgram &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.InterviewMaterial &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.PersonalCommunication &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.CourtDecision &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.StatuteOrRegulation &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ContributionInLegalCommentary
                            )
                        {
                            val = reference.Title;
                        }
                        break;
                    // The page range is exported in its pretty string form.
                    case "Pages":
                        var pageRange = reference.PageRange;
                        val = pageRange.PrettyString;
                        break;
                    case "Dates":
                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ConferenceProceedings)
                        {
                            val = reference.SpecificField4;
                        }
                        break;
                    case "DOI":
                        val = reference.Doi;
                        break;
                    // Court decisions take the periodical's full name as author, contributions in
                    // legal commentary stay empty, and all other types join their author names;
                    // for legal commentary contributions the authors appear under Editor instead.
                    case "Author":
                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.CourtDecision)
                        {
                            var periodical = reference.Periodical;
                            val = periodical?.FullName;
                        }
                        else if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ContributionInLegalCommentary)
                            val = string.Join("; ", reference.Authors.Where(a => !string.IsNullOrEmpty(a.FullName)).Select(a => a.FullName).ToList());
                        break;
                    // Volume and Volume Number split the types: archive material and contributions
                    // export their volume under Volume Number, and those, together with the other
                    // listed types, leave Volume empty.
                    case "Volume":
                        if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ArchiveMaterial &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Contribution &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.AudioOrVideoDocument &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ContributionInLegalCommentary &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Book &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.BookEdited &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.CollectedWorks &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ConferenceProceedings &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.LegalCommentary &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Patent &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.RadioPlay &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Broadcast &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Standard
                            )
                        {
                            val = reference.Volume;
                        }
                        break;
                    // Number is exported only for the five listed types; newspaper articles export
                    // theirs under Edition.
                    case "Number":
                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.CourtDecision ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.SpecialIssue ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.StatuteOrRegulation ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.InternetDocument
                            )
                        {
                            val = reference.Number;
                        }
                        break;
                    case "Editor":
                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ContributionInLegalCommentary)
                        {
                            val = string.Join("; ", reference.Authors.Where(e => !string.IsNullOrEmpty(e.FullName)).Select(e => e.FullName).ToList());
                        }
                        else if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Patent)
                        {
                            val = string.Join("; ", reference.Editors.Where(e => !string.IsNullOrEmpty(e.FullName)).Select(e => e.FullName).ToList());
                        }
                        break;
                    // Newspaper articles put their number here, maps and standards stay empty, and
                    // all other types export the edition.
                    case "Edition":
                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.NewspaperArticle)
                        {
                            val = reference.Number;
                        }
                        else if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Map && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Standard)
                        {
                            val = reference.Edition;
                        }

                        break;
                    case "Section":
                        if  (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.CourtDecision)
                        {
                            val = reference.SpecificField1;
                        }
                        break;
                    case "Country":
                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Movie)
                        {
                            val = reference.SpecificField1;
                        }
                        break;
                    // The ISBN value is exported for every reference type.
                    case "ISBN/ISSN":
                        var isbn = reference.Isbn;
                        val = isbn.Value;
                        break;
                    // Unlike the other joined lists, publisher names are not filtered for empty
                    // ones, so an empty name still adds a "; " segment.
                    case "Publisher":

                        if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Movie &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.NewsAgencyReport)
                        {
                            val = string.Join("; ", reference.Publishers.Select(a => a.FullName).ToList());
                        }
                        break;
                    // The type's name, or null when the reference has no type.
                    case "Reference Type":
                        val = reference.ReferenceType?.Name;
                        break;
                    case "Tertiary Title":

                        if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ArchiveMaterial &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.CourtDecision &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Patent &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.PersonalCommunication &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ComputerProgram &&
                            reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.File
                            )
                        {
                            val = reference.TitleSupplement;
                        }
                        break;
                    case "Author Address":
                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.PressRelease)
                        {
                            val = reference.SpecificField2;
                        }
                        break;
                    // For every type but archive material, a year that DateTimeInformation can
                    // parse is reduced to its year number, and text it cannot parse is passed
                    // through unchanged.
                    case "Year":
                        if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ArchiveMaterial)
                        {
                            if (DateTimeInformation.TryParse(reference.Year, out var dateTime))
                            {
                                val = dateTime.Year.ToString();
                            }
                            else
                            {
                                val = reference.Year;
                            }
                        }
                        break;
                    // The empty branch leaves the eight listed types with the empty default; every
                    // other type exports Date.
                    case "Date":

                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.File ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Patent ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Thesis ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.StatuteOrRegulation ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.UnpublishedWork ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.CourtDecision ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ArchiveMaterial ||
                            reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.InternetDocument
                            )
                        {
                        }
                        else
                        {
                            val = reference.Date;
                        }

                        break;
                    case "Short Title":
                        val = reference.ShortTitle;
                        break;
                    case "Access Date":
                        val = reference.AccessDate;
                        break;
                    // Call numbers are gathered from all locations of the reference, not only the
                    // one used for the PDF source, and joined with "; ".
                    case "Call Number":
                        val = string.Join("; ", reference.Locations.Where(l => !string.IsNullOrEmpty(l.CallNumber)).Select(a => a.CallNumber).ToList());
                        break;
                    case "Affiliation":
                        val = reference.Affiliation;
                        break;
                    case "Custom 1":
                        val = reference.CustomField1;
                        break;
                    case "Custom 2":
                        val = reference.CustomField2;
                        break;
                    case "Custom 3":
                        val = reference.CustomField3;
                        break;
                    case "Custom 4":
                        val = reference.CustomField4;
                        break;
                    case "Custom 5":
                        val = reference.CustomField5;
                        break;
                    case "Custom 6":
                        val = reference.CustomField6;
                        break;
                    // Conference proceedings export SpecificField1 here in place of the seventh
                    // custom field.
                    case "Custom 7":
                        if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ConferenceProceedings)
                        {
                            val = reference.SpecificField1;
                        }
                        else
                        {
                            val = reference.CustomField7;
                        }
                        break;
                    case "Custom 8":
                        val = reference.CustomField8;
                        break;
                    case "Custom 9":
                        val = reference.CustomField9;
                        break;
                    // Keyword names are joined with "; ", skipping empty ones.
                    case "Keywords":
                        val = string.Join("; ", reference.Keywords.Where(k => !string.IsNullOrEmpty(k.FullName)).Select(a => a.FullName).ToList());
                        break;
                    case "Language":
                        val = reference.Language;
                        break;
                    // The page count is converted to a string by an explicit cast.
                    case "Page count":
                        val = (string)reference.PageCount;
                        break;
                    // Court decisions leave Periodical empty, since their periodical name is
                    // exported under Author.
                    case "Periodical":
                        if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.CourtDecision)
                        {
                            var periodical = reference.Periodical;
                            val = periodical?.FullName;
                        }
                        break;
                    case "Original Publication":
                        val = reference.OriginalPublication;
                        break;
                    // The parent reference's short title, or null when there is no parent.
                    case "In":
                        val = reference.ParentReference?.ShortTitle;
                        break;
                    default:
                        break;
                }

                // A row is added for every entry, filled or not, so the row count always equals
                // the number of entries in ListAttributeDictionary.
                listMetaData.Add(new MetaData()
                {
                    SourceId = reference.Id,
                    AttributeId = entry.Value,
                    AttributeValue = val
                });
            }

            // Every reference's call receives the same dictionary, together with this reference's
            // memo id.
            await _metadataService.AssignListAttributeValueToSourcesAsync(listMetaData, projectKey, listValueAlreadyExisted, memoId);
        }

        /// <summary>
        /// Pairs each annotation with the knowledge item of this reference that points at it
        /// through DataContractAnnotationId, counting only direct and indirect quotations, comments
        /// and summaries. Annotations without such an item are left out, and the result keeps the
        /// order of the annotations. Example: annotations X, Y and Z with quotations pointing at X
        /// and Z give two entries, X then Z.
        /// </summary>
        private List<AnnotationWithKnowledgeItem> GetAnnotationsByKnowledgeItems(Reference reference, IEnumerable<KnowledgeItem> knowledgeItems, IEnumerable<Annotation> annotations)
        {
            var annotationWithKnowledgeItems = new List<AnnotationWithKnowledgeItem>();

            // Filtering by reference and quotation type once, before the loop, means each
            // annotation is matched against this reduced list only.
            var knowledgeItemPdfToBeExported = knowledgeItems.Where(x => x.Reference.Id == reference.Id
                                    && (x.QuotationType == QuotationType.DirectQuotation || x.QuotationType == QuotationType.IndirectQuotation
                                    || x.QuotationType == QuotationType.Comment || x.QuotationType == QuotationType.Summary)).ToList();

            // With no qualifying knowledge item the annotations are not scanned and an empty list
            // is returned.
            if (knowledgeItemPdfToBeExported != null && knowledgeItemPdfToBeExported.Count >0)
            {
                foreach (var annotation in annotations)
                {
                    // If several knowledge items point at the same annotation, only the first in
                    // knowledgeItems order is used.
                    var knowLedgeItem = knowledgeItemPdfToBeExported.Where(x => x.DataContractAnnotationId == annotation.Id).FirstOrDefault();


                    if (knowLedgeItem != null)
                    {


                        // Categories come from the reference's own quotation that has the same id
                        // as the knowledge item, not from the knowledge item itself.
                        var referenceQuotation = reference.Quotations.Where(x => x.Id == knowLedgeItem.Id).FirstOrDefault();

                        var annotationWithKnowledgeItem = new AnnotationWithKnowledgeItem()
                        {
                            KnowledgeItemId = knowLedgeItem.Id.ToString(),
                            CoreStatement = knowLedgeItem.CoreStatement,
                            CoreStatementUpdateType = knowLedgeItem.CoreStatementUpdateType,
                            ReferenceId = reference.Id.ToString(),

                            Categories = referenceQuotation.Categories,
                            Annotation = annotation,
                            QuotationType = knowLedgeItem.QuotationType,
                        };


                        // One entry per matched annotation, so the list is never longer than the
                        // annotations passed in.
                        annotationWithKnowledgeItems.Add(annotationWithKnowledgeItem);
                    }

                }
            }

            return annotationWithKnowledgeItems;
        }
        #endregion

        #endregion
    }
}
