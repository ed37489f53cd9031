/*
 * Turns a reference into export records: a PDF source built from an attachment, a text source
 * built from the reference's abstract and quotations, and a text memo whose quotations link back
 * into a PDF. ProducePdfDocument reads a PDF buffer with pdftron and returns plain text, page and
 * paragraph offsets, a PNG thumbnail and quotation metadata. The Create methods turn that data
 * into hex content and XML metadata fragments, store them as Source, Item, Role, ExtendedItem and
 * Link rows, and pass quotation metadata to the node reference and annotation services. Each
 * Create method starts all of its repository and service calls first and then awaits them together
 * with Task.WhenAll. A text document is built twice from the same quotation buckets: plain text,
 * whose character offsets feed the quotation metadata and links, and RTF bytes, which are stored
 * as the source content.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using NUglify.Helpers;
using pdftron.Common;
using pdftron.PDF;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.PdfUtils;
using Model = ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Repositories;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Utils;
using ZenlaNia.Citavi.DataExchange.HelperClasses;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    /// <summary>
    /// Holds only the injected repositories and services plus constants, so each Create call builds
    /// its own entities and lists and no state carries over between calls.
    /// </summary>
    public class SourceService : ISourceService
    {
        /// <summary>
        /// Each dependency is stored as given, and the repositories are later called concurrently
        /// within one Create call.
        /// </summary>
        public SourceService(
            IRepository<Model.Item> itemRepository,
            IRepository<Role> roleRepository,
            IRepository<Source> sourceRepository,
            IRepository<ExtendedItem> extendedItemRepository,
            IRepository<Link> linkRepository,
            INodeReferenceService nodeReferenceService,
            IAnnotationService annotationService)
        {
            this._itemRepository = itemRepository;
            this._roleRepository = roleRepository;
            this._sourceRepository = sourceRepository;
            this._extendedItemRepository = extendedItemRepository;
            this._nodeReferenceService = nodeReferenceService;
            this._annotationService = annotationService;
            _linkRepository = linkRepository;
        }

        #region PDF Source
        /// <summary>
        /// The Source row and the Item row both use referenceId as their id. The two Role rows
        /// place the item in folderId and assign it to the classification folder, and the
        /// ExtendedItem row holds the PDF checksum and password. pdfDocument is expected to come
        /// from ProducePdfDocument, so that Content, Paragraphs, Pages and QuotationMetaDatas are
        /// filled.
        /// </summary>
        public async Task<Source> CreatePdfSourceAsync(PdfDocument pdfDocument, Reference reference, Guid folderId, Guid referenceFileClassificationFolderId, Guid referenceId)
        {
            // Every repository and service call below receives this key, so all rows written for
            // one reference go into the reference's project.
            string projectKey = reference.Project.Key;
            // Content and thumbnail are stored as uppercase hex with no dashes. A null thumbnail
            // is stored as null, as in the text sources.
            var source = new Source
            {
                Item_Id = referenceId,
                TypeId = (int)SourceType.PDF,
                Object = BitConverter.ToString(pdfDocument.Content).Replace("-", ""),
                PlainText = pdfDocument.PlainText,
                LengthX = 0,
                MetaData = SerializeSourceMetaData(pdfDocument),
                Thumbnail = pdfDocument.Thumbnail != null ? BitConverter.ToString(pdfDocument.Thumbnail).Replace("-", "") : null
            };
            // The task is started here and only awaited at the end. Object is the whole PDF in
            // hex; for example, bytes 0x0A 0xFF become "0AFF".
            var sourceEntityTask = _sourceRepository.CreateAsync(source, projectKey);

            // The name comes from ConvertShortTitleToName. Both dates are UTC, and CreatedBy and
            // ModifiedBy use the same fixed id that every Item and Link built in this class uses.
            var itemEntity = new Model.Item
            {
                Id = referenceId,
                TypeId = (int)ItemType.PDFSource,
                Name = ConvertShortTitleToName(reference),
                Description = "",
                CreatedDate = DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                CreatedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                ModifiedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                InheritPermissions = true
            };
            var itemEntityTask = _itemRepository.CreateAsync(itemEntity, projectKey);

            // Both roles point at itemEntity.Id, which equals referenceId. The first makes
            // folderId contain the item, and the second assigns the item to the classification
            // folder.
            var list = new List<Role>();
            list.Add(new Role
            {
                Item1_Id = folderId,
                TypeId = (int)RoleType.Contains,
                Item2_Id = itemEntity.Id
            });
            list.Add(new Role
            {
                Item1_Id = itemEntity.Id,
                TypeId = (int)RoleType.IsAssignedTo,
                Item2_Id = referenceFileClassificationFolderId
            });
            var roleEntitiesTask = _roleRepository.CreateRangeAsync(list, projectKey);

            var extendedItemEntity = new ExtendedItem
            {
                Item_Id = itemEntity.Id,
                Properties = SerializeExtendedItemProperties(pdfDocument)
            };
            var extendedItemEntityTask = _extendedItemRepository.CreateAsync(extendedItemEntity, projectKey);

            // Only direct quotations are passed on. The annotation and node reference services
            // receive the same list instance and run at the same time.
            var quotationMetaDatas = pdfDocument.QuotationMetaDatas.Where(q => q.Type == QuotationType.DirectQuotation).ToList();
            var annotationTask = _annotationService.CreateAnnotationsAsync(quotationMetaDatas, referenceId, projectKey);

            var nodeReferencesTask = _nodeReferenceService.CreateNodeReferencesAsync(quotationMetaDatas, referenceId, projectKey);

            // Waits for all six tasks. If any of them fails, the exception surfaces after all of
            // them have finished, and this method does not undo rows that the other tasks have
            // already written.
            await Task.WhenAll(sourceEntityTask, itemEntityTask, roleEntitiesTask, extendedItemEntityTask, annotationTask, nodeReferencesTask);

            // Returns the locally built Source object rather than a value read back from the
            // repository.
            return source;
        }
        #endregion

        #region Memo
        /// <summary>
        /// Builds a text memo from the reference's quotations, leaving out those that ignorePdfs
        /// already carry. When memoId is not empty, direct quotations are left out, and each
        /// remaining quotation found in pdfDocument gets a Link from its position in the memo text
        /// to its text range in the PDF. The memo item sits in the memos folder, hangs under
        /// reference.Id as a source element, and is assigned to the classification folder.
        /// </summary>
        public async Task<Source> CreateMemoAsync(PdfDocument pdfDocument, List<PdfDocument> ignorePdfs, Guid memoId, Reference reference, Guid referenceMemosFolderId, Guid referenceFileClassificationFolderId)

        {
            string projectKey = reference.Project.Key;
            // ProduceTextDocumentAsync fills both lists through HandleQuotations; they are read
            // only after that call returns.
            var links = new List<Link>();
            var quotationMetaDatas = new List<QuotationMetaData>();

            // This call runs synchronously, so links and quotationMetaDatas are complete when the
            // tasks below receive them.
            var textDocument = ProduceTextDocumentAsync(reference, projectKey, pdfDocument, ignorePdfs, links, quotationMetaDatas, memoId);

            var tasks = new List<Task>();

            //Step 1: NodeReferences for quotation
            var nodeReferenceId = memoId != Guid.Empty ? memoId : reference.Id;
            // Node references attach to the memo when memoId is set and to the reference
            // otherwise. With an empty memoId, direct quotations are also kept and no links are
            // produced.
            tasks.Add(_nodeReferenceService.CreateNodeReferencesAsync(quotationMetaDatas, nodeReferenceId, projectKey));

            //Step2: Source
            var source = new Source
            {
                Item_Id = memoId,
                TypeId = (int)SourceType.TEXT,
                Object = BitConverter.ToString(textDocument.Content).Replace("-", ""),
                PlainText = textDocument.PlainText,
                LengthX = 0,
                MetaData = SerializeSourceMetaData(textDocument),
                Thumbnail = textDocument.Thumbnail != null ? BitConverter.ToString(textDocument.Thumbnail).Replace("-", "") : null
            };
            var sourceEntityTask = _sourceRepository.CreateAsync(source, projectKey);
            tasks.Add(sourceEntityTask);
            // links can be empty, for example when no metadata in pdfDocument matches a quotation,
            // and the range call is made anyway.
            tasks.Add(_linkRepository.CreateRangeAsync(links, projectKey));


            //Step3: Item
            var itemEntity = new Model.Item
            {
                Id = memoId,
                TypeId = (int)ItemType.SourceElement,
                Name = reference.FullName + " - Memo",
                Description = string.Empty,
                CreatedDate = DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                CreatedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                ModifiedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                InheritPermissions = true
            };
            // Unlike the PDF and text sources, the memo item is named from FullName plus " - Memo"
            // and has the SourceElement type.
            var itemEntityTask = _itemRepository.CreateAsync(itemEntity, projectKey);
            tasks.Add(itemEntityTask);
            //Step4: Role
            var list = new List<Role>();
            // Three roles: the memos folder contains the memo, the reference has the memo as a
            // source element, and the memo is assigned to the classification folder.
            list.Add(new Role
            {
                Item1_Id = referenceMemosFolderId,
                TypeId = (int)RoleType.Contains,
                Item2_Id = itemEntity.Id
            });

            // The HasSourceElement role starts at reference.Id, the same id that
            // CreateTextSourceAsync gives its item.
            list.Add(new Role
            {
                Item1_Id = reference.Id,
                TypeId = (int)RoleType.HasSourceElement,
                Item2_Id = itemEntity.Id
            });
            var uploadedFilesFolderRole = new Role
            {
                Item1_Id = itemEntity.Id,
                TypeId = (int)RoleType.IsAssignedTo,
                Item2_Id = referenceFileClassificationFolderId
            };
            list.Add(uploadedFilesFolderRole);
            var roleEntitiesTask = _roleRepository.CreateRangeAsync(list, projectKey);
            tasks.Add(roleEntitiesTask);

            //Step5: ExtendedItem
            ExtendedItem extendedItemEntity = new ExtendedItem()
            {
                Item_Id = itemEntity.Id,
                Properties = SerializeExtendedItemProperties(textDocument),
            };

            // For a text document the properties fragment is an empty Properties element.
            var extendedItemEntityTask = _extendedItemRepository.CreateAsync(extendedItemEntity, projectKey);

            tasks.Add(extendedItemEntityTask);

            // Every row and the node reference call are awaited together; the Source is returned
            // only after all of them succeed.
            await Task.WhenAll(tasks);
            return source;
        }
        #endregion

        #region Text Source
        /// <summary>
        /// Writes a reference without a PDF as a text source. All of its quotations are kept
        /// because no PDF or ignore list is passed. The null link list is safe to pass because
        /// HandleQuotations adds links only when pdfDocument is not null.
        /// </summary>
        public async Task<Source> CreateTextSourceAsync(Reference reference, Guid folderId, Guid referenceFileClassificationFolderId)
        {
            string projectKey = reference.Project.Key;
            var quotationMetaDataList = new List<QuotationMetaData>();
            // The null arguments mean no quotation filtering and no links, and memoId defaults to
            // Guid.Empty, so direct quotations are included.
            var textDocument = ProduceTextDocumentAsync(reference, projectKey, null, null, null, quotationMetaDataList);

            var tasks = new List<Task>();

            //Step 1: NodeReferences for quotation
            tasks.Add(_nodeReferenceService.CreateNodeReferencesAsync(quotationMetaDataList, reference.Id, projectKey));

            //Step2: Item
            var itemEntity = new Model.Item
            {
                Id = reference.Id,
                TypeId = (int)ItemType.TextSource,
                Name = ConvertShortTitleToName(reference),
                Description = "",
                CreatedDate = DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                CreatedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                ModifiedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                InheritPermissions = true
            };

            // The item id is reference.Id, which is also the anchor that memos use for their
            // HasSourceElement role.
            tasks.Add(_itemRepository.CreateAsync(itemEntity, projectKey));

            //Step3: Role
            var list = new List<Role>();
            // These are the same two roles as for a PDF source: folderId contains the item, and
            // the item is assigned to the classification folder.
            list.Add(new Role
            {
                Item1_Id = folderId,
                TypeId = (int)RoleType.Contains,
                Item2_Id = itemEntity.Id
            });
            list.Add(new Role
            {
                Item1_Id = itemEntity.Id,
                TypeId = (int)RoleType.IsAssignedTo,
                Item2_Id = referenceFileClassificationFolderId
            });
            var roleEntitiesTask = _roleRepository.CreateRangeAsync(list, projectKey);
            tasks.Add(roleEntitiesTask);

            //Step4: ExtendedItem
            var extendedItemEntity = new ExtendedItem
            {
                Item_Id = itemEntity.Id,
                Properties = SerializeExtendedItemProperties(textDocument),
            };

            var extendedItemEntityTask = _extendedItemRepository.CreateAsync(extendedItemEntity, projectKey);
            tasks.Add(extendedItemEntityTask);

            //Step 5: Source
            var source = new Source
            {
                Item_Id = itemEntity.Id,
                TypeId = (int)SourceType.TEXT,
                Object = BitConverter.ToString(textDocument.Content).Replace("-", ""),
                PlainText = textDocument.PlainText,
                LengthX = 0,
                MetaData = SerializeSourceMetaData(textDocument),
                Thumbnail = textDocument.Thumbnail != null ? BitConverter.ToString(textDocument.Thumbnail).Replace("-", "") : null
            };
            // Object is the hex form of the RTF bytes, while PlainText is the separately built
            // plain text that the quotation offsets refer to.
            var sourceEntityTask = _sourceRepository.CreateAsync(source, projectKey);
            tasks.Add(sourceEntityTask);

            await Task.WhenAll(tasks);
            return source;
        }
        #endregion

        #region Source

        /// <summary>
        /// Returns the short title when one is set. Otherwise it joins "Last, F." for every author
        /// that has both a first and a last name and appends the year; for example, Anna Mark and
        /// Ben Tom with year "2015" give "Mark, A.; Tom, B. 2015". If no author qualifies or the
        /// year is empty, a fixed placeholder is returned.
        /// </summary>
        private string ConvertShortTitleToName(Reference reference)
        {
            /*
            Thesis –> Mark, A. 2015
            Book –> Tom, A.; Frank, B.; Lewin, C.; George, D.; Sofia, E.; Annelis, F.; Klara, G.; Steven, H.; Christina, I.; Sorelle, J. 2016
            Encyclopedia, Edited Book –> Bill, Z. (Ed.); Carl, X. (Ed.); Dave, Y. (Ed.) 2016
            */
            string year = reference.Year;
            string shortTitle = reference.ShortTitle;
            if (!string.IsNullOrEmpty(shortTitle))
            {
                return shortTitle;
            }

            // Authors missing either name map to "" and are then filtered out. The query is lazy,
            // so Any and Join each evaluate it again.
            var authorNames = reference.AuthorsOrEditorsOrOrganizations.Select(a =>
            {
                return !string.IsNullOrEmpty(a.FirstName) && !string.IsNullOrEmpty(a.LastName) ? a.LastName + ", " + a.FirstName.Substring(0, 1) + "." : "";
            }).Where(name => !string.IsNullOrEmpty(name));
            if (!authorNames.Any() || string.IsNullOrEmpty(year))
            {
                return "[No short title!]";
            }
            else
            {
                string authorNamesString = string.Join("; ", authorNames);
                // When the year text parses as a date, only its year number is kept; otherwise the
                // text is used unchanged.
                if (DateTimeInformation.TryParse(year, out var date))
                {
                    year = date.Year.ToString();
                }

                return authorNamesString + " " + year;
            }
        }

        /// <summary>
        /// Sorts the reference's quotations into four type buckets. It then writes the plain text
        /// (online address, abstract, then the sections written by HandleQuotations) and,
        /// separately, the RTF content from the same buckets. Paragraphs stays empty and Thumbnail
        /// stays null, so the metadata serialized later has no paragraph entries and the source
        /// gets no thumbnail.
        /// </summary>
        private TextDocument ProduceTextDocumentAsync(Reference reference, string projectKey, PdfDocument pdfDocument, List<PdfDocument> ignorePdfs, List<Link> listLink, List<QuotationMetaData> quotationMetaDataList, Guid memoId = default)
        {
            // plainStr is shared with HandleQuotations, which reads its length for offsets.
            // Quotations are filtered only when both a PDF and a non-empty ignore list are given;
            // in that case a quotation is dropped if its id matches a KnowledgeItemId in any
            // ignored PDF's metadata.
            var plainStr = new StringBuilder();
            //Skip quotations which may contained in ignore pdfs
            var quotations = reference.Quotations.Cast<KnowledgeItem>().Where(q => pdfDocument == null || ignorePdfs == null || ignorePdfs.Count == 0 || !ignorePdfs.Any(i => i.QuotationMetaDatas.Any(m => q.Id == new Guid(m.KnowledgeItemId)))).ToList();

            // Quotations of any other type fall into no bucket and appear in neither text.
            // HandleQuotations and ProduceTextDocumentContent both switch on these exact key
            // strings, so renaming a key loses its RTF heading and sets its metadata type to None.
            var quotationDic = new Dictionary<string, List<KnowledgeItem>>
            {
                {"Comments", quotations.Where(s => s.QuotationType == QuotationType.Comment).ToList() },
                {"Direct Quotations", quotations.Where(s => s.QuotationType == QuotationType.DirectQuotation).ToList() },
                {"Indirect Quotations", quotations.Where(s => s.QuotationType == QuotationType.IndirectQuotation).ToList() },
                {"Summaries", quotations.Where(s => s.QuotationType == QuotationType.Summary).ToList() }
            };

            // The address is written only when it is not blank after trimming, and the untrimmed
            // value is the one written.
            if (!string.IsNullOrEmpty(reference.OnlineAddress.Trim()))
            {
                plainStr.AppendLine(reference.OnlineAddress).AppendLine();
            }
            // The Abstract heading is written even when the abstract is empty, which matches the
            // RTF output.
            plainStr.AppendLine("Abstract").AppendLine();
            if (!string.IsNullOrEmpty(reference.Abstract.Text))
            {
                plainStr.AppendLine(reference.Abstract.Text).AppendLine();
            }
            // Offsets recorded by HandleQuotations include everything appended above, so the order
            // of these appends fixes every quotation position.
            HandleQuotations(quotationDic, plainStr, pdfDocument, quotationMetaDataList, listLink, memoId);

            var textDocument = new TextDocument
            {
                Paragraphs = new List<TextParagraph>(),
                InputPosition = 0,
                PlainText = plainStr.ToString(),
                Content = ProduceTextDocumentContent(reference, quotationDic, memoId),
                Thumbnail = null
            };
            return textDocument;
        }

        /// <summary>
        /// Builds an RTF document that follows the plain text layout and returns it as UTF-8 bytes.
        /// Abstract, core statements and quotation texts pass through
        /// RtfHelper.ConvertSpecialCharsToRTFFormat, while the online address is inserted as given.
        /// </summary>
        private byte[] ProduceTextDocumentContent(Reference reference, Dictionary<string, List<KnowledgeItem>> quotationDic, Guid memoId = default)
        {
            var rtfStr = new StringBuilder();
            // \fs24 sets 12 pt because RTF font sizes are in half-points. The color table starts
            // with an empty entry, so \cf1 and \cf2 select the two colors defined after it.
            rtfStr.Append("{\\rtf1\\ansi{\\colortbl;\\red5\\green99\\blue193;\\red31\\green77\\blue120;}\\fs24");//color: une link #0563c1 and ul link #1f4d78
            // Every section heading below uses style 17 with \cf2.
            rtfStr.Append("{\\stylesheet{\\s17\\fs24\\cf2 Heading 3;}}");

            if (!string.IsNullOrEmpty(reference.OnlineAddress.Trim()))
            {
                // Replace runs over the whole builder. The placeholder appears twice in this
                // fragment, in the field instruction and in the visible text, so both become the
                // address.
                rtfStr.Append("{\\pard{\\field{\\*\\fldinst HYPERLINK \"ONLINE_ADDRESS\"}{\\fldrslt\\cf1\\ul ONLINE_ADDRESS}}\\par}\\line").Replace("ONLINE_ADDRESS", reference.OnlineAddress);
            }
            rtfStr.Append("{\\s17\\cf2Abstract\\par}").Append("\\line");
            if (!string.IsNullOrEmpty(reference.Abstract.Text))
            {
                rtfStr.Append(" ").Append(RtfHelper.ConvertSpecialCharsToRTFFormat(reference.Abstract.Text)).Append("\\par").Append("\\line");
            }
            // Walks the same dictionary as HandleQuotations, so the RTF sections and the
            // plain-text sections follow the same order.
            foreach (var pair in quotationDic)
            {
                switch (pair.Key)
                {
                    case "Comments":
                        rtfStr.Append("{\\s17\\cf2Comments\\par}");
                        break;
                    case "Direct Quotations":
                        // continue here moves to the next dictionary entry, so the heading, the
                        // line break and every item of this section are skipped.
                        if (memoId != Guid.Empty)
                        {
                            // Do not show direct quotations for references with memos
                            continue;
                        }
                        rtfStr.Append("{\\s17\\cf2Direct Quotations\\par}");
                        break;
                    case "Indirect Quotations":
                        rtfStr.Append("{\\s17\\cf2Indirect Quotations\\par}");
                        break;
                    case "Summaries":
                        rtfStr.Append("{\\s17\\cf2Summaries\\par}");
                        break;
                }
                rtfStr.Append("\\line");
                // Each quotation becomes two paragraphs: the core statement in bold, then the
                // quotation text followed by a line break.
                foreach (var item in pair.Value)
                {
                    rtfStr.Append("{\\pard ")
                            .Append(string.Format("\\b {0}\\b0", RtfHelper.ConvertSpecialCharsToRTFFormat(item.CoreStatement)))
                            .Append("\\par}");

                    rtfStr.Append("{\\pard ")
                            .Append(string.Format("{0}\\line", RtfHelper.ConvertSpecialCharsToRTFFormat(item.Text)))
                            .Append("\\par}");
                }
            }

            // The closing brace ends the document group that the {\rtf1 header opened.
            rtfStr.Append("\\par}");
            // The Create methods hex-encode these bytes into Source.Object.
            var rtfBytes = Encoding.UTF8.GetBytes(rtfStr.ToString());

            return rtfBytes;
        }

        /// <summary>
        /// Appends each section heading and its quotations to plainStr and records a
        /// QuotationMetaData for every quotation, with its TextRange starting where quotation.Text
        /// begins. For example, with a two-character newline, if plainStr holds 40 characters and
        /// the core statement is "Key idea", it reaches 50 before the text, so StartPosition is 50
        /// and Length is Text.Length.
        /// </summary>
        private void HandleQuotations(
            Dictionary<string, List<KnowledgeItem>> quotationDic,
            StringBuilder plainStr,
            PdfDocument pdfDocument,
            List<QuotationMetaData> quotationMetaDataList,
            List<Link> listLink,
            Guid memoId)
        {
            foreach (var pair in quotationDic)
            {
                // Stays None for any key outside the four cases.
                QuotationType quotationType = QuotationType.None;
                switch (pair.Key)
                {
                    case "Comments":
                        quotationType = QuotationType.Comment;
                        break;
                    case "Direct Quotations":
                        if (memoId != Guid.Empty)
                        {
                            // Do not show direct quotations for references with memos
                            continue;
                        }
                        quotationType = QuotationType.DirectQuotation;
                        break;
                    case "Indirect Quotations":
                        quotationType = QuotationType.IndirectQuotation;
                        break;
                    case "Summaries":
                        quotationType = QuotationType.Summary;
                        break;
                }
                // The heading is the key string itself, followed by a blank line, even for an
                // unknown key.
                plainStr.AppendLine(pair.Key).AppendLine();
                foreach (var quotation in pair.Value)
                {
                    //Annotation plain text
                    plainStr.AppendLine(quotation.CoreStatement);
                    //Memo links
                    if (pdfDocument != null && !quotation.Text.IsNullOrWhiteSpace() && memoId != Guid.Empty)
                    {
                        //Add link only if it is part of the memo
                        var list = pdfDocument.QuotationMetaDatas.Where(a => new Guid(a.KnowledgeItemId) == quotation.Id).Select(q => q.TextRange).
                                                Select(quotationMetadataRange => new Model.Link
                                                {
                                                    Id = Guid.NewGuid(),
                                                    Item1_Id = memoId,
                                                    Item2_Id = quotation.Reference.Id,
                                                    StartX1 = plainStr.Length,
                                                    LengthX1 = quotation.Text.Length,
                                                    EndX1 = plainStr.Length + quotation.Text.Length,
                                                    StartX2 = quotationMetadataRange.StartPosition,
                                                    LengthX2 = quotationMetadataRange.Length,
                                                    EndX2 = quotationMetadataRange.EndPosition,
                                                    ReferenceTypeId1 = 0,
                                                    ReferenceTypeId2 = 0,
                                                    CreatedDate = DateTime.UtcNow,
                                                    ModifiedDate = DateTime.UtcNow,
                                                    CreatedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                                                    ModifiedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD")
                                                });
                        // Adds one link per metadata entry in pdfDocument whose KnowledgeItemId
                        // matches the quotation. Side 1 spans the quotation text in the memo and
                        // side 2 the matching range in the PDF. The query is deferred, so
                        // plainStr.Length is read while AddRange enumerates, which is still before
                        // the text is appended below.
                        listLink.AddRange(list);
                    }
                    // Added for every quotation, even when its text is empty. StartPosition is
                    // read before the text is appended, so the range covers exactly the quotation
                    // text.
                    quotationMetaDataList.Add(
                        new QuotationMetaData
                        {
                            Type = quotationType,
                            TextRange = new TextRange
                            {
                                StartPosition = plainStr.Length,
                                Length = quotation.Text.Length
                            },
                            Categories = quotation.Categories,
                            KnowledgeItemId = quotation.Id.ToString()
                        });

                    // The text is followed by a blank line, so the next quotation's core statement
                    // starts after it.
                    plainStr.AppendLine(quotation.Text).AppendLine();
                }
            }
        }

        #endregion

        #region PDF
        /// <summary>
        /// Opens the buffer with pdftron and fills a PdfDocument. Content is the buffer, Thumbnail
        /// is a PNG of page 1 or null, and PlainText is the extracted text of all pages with
        /// separators. Pages records each page's length, cumulative offset and size, Paragraphs
        /// splits the text at line feeds, and QuotationMetaDatas comes from PdfHelper for the given
        /// annotations. Password is empty and Checksum is 0 for every document built here.
        /// </summary>
        public PdfDocument ProducePdfDocument(byte[] buffer, List<AnnotationWithKnowledgeItem> annotationWithKnowledgeItems)
        {
            var pdfDocument = new PdfDocument { Password = String.Empty, Checksum = 0 };
            // doc must stay open until GenerateQuotationMetaData runs at the end, which is why
            // that call sits inside this using block.
            using (var doc = new PDFDoc(buffer, buffer.Length))
            {
                pdfDocument.Content = buffer;
                // GetThumbnail catches its own errors, so a rendering failure leaves Thumbnail
                // null instead of stopping the extraction.
                pdfDocument.Thumbnail = this.GetThumbnail(doc);
                pdfDocument.Pages = new List<PdfPage>();
                var plainStringBuilder = new StringBuilder();

                var textExtractor = new TextExtractor();
                // Sum of the lengths of earlier pages. For example, pages of 1200 and 900
                // characters give offsets 0, 1200 and then 2100 for the third page.
                var totalOffset = 0;
                var pageIterator = doc.GetPageIterator();
                while (pageIterator.HasNext())
                {
                    var pageTextBuilder = new StringBuilder();
                    // One extractor is reused and restarted for each page; lines and words are
                    // read through it until the next Begin.
                    textExtractor.Begin(pageIterator.Current(), null, TEXT_EXTRACTOR_PROCESSING_FLAGS);
                    for (TextExtractor.Line currLine = textExtractor.GetFirstLine(); currLine.IsValid(); currLine = currLine.GetNextLine())
                    {
                        // Computed once per line, before the word loop, and used afterwards to
                        // choose the separators.
                        var nextLineExists = currLine.GetNextLine().IsValid();
                        for (TextExtractor.Word currWord = currLine.GetFirstWord(); currWord.IsValid(); currWord = currWord.GetNextWord())
                        {
                            var wordString = currWord.GetString();
                            var wordStringLength = currWord.GetStringLen();
                            // Example: a line ending in "inter-" followed by a line starting with
                            // "national" appends "inter" with no space. Because the end-of-line
                            // separator is empty, the next line continues it as "international ".
                            if (ShouldDehyphenate(currLine, currWord))
                            {
                                // If last word of line is such that the line ends with a hyphen,
                                // and a hyphen is the last character of the word, we just don't append the hyphen at
                                // the end of the word, so that that the current line merges with the next on de-serialization
                                pageTextBuilder.Append(wordString.Substring(0, wordStringLength - 1));
                                continue;
                            }

                            // Every other word, including the last word of a line, gets one
                            // trailing space, and that space is all that separates joined lines.
                            pageTextBuilder.Append(wordString);
                            pageTextBuilder.Append(CUSTOM_WORD_SEP);
                        }

                        if (nextLineExists)
                        {
                            pageTextBuilder.Append(CUSTOM_END_OF_LINE_SEP);
                        }

                        // A change of paragraph id between consecutive lines inserts CR LF. The
                        // last line of a page gets none here because the page separator follows.
                        if (nextLineExists && currLine.GetNextLine().GetParagraphID() != currLine.GetParagraphID())
                        {
                            pageTextBuilder.Append(CUSTOM_PARAGRAPH_SEP);
                        }
                    }

                    // Added after every page, including the last, so non-empty PlainText always
                    // ends with CR LF.
                    pageTextBuilder.Append(CUSTOM_PAGE_SEP);

                    var pageText = pageTextBuilder.ToString();
                    var currentBox = pageIterator.Current().GetBox(Page.Box.e_crop);
                    var currentDefaultMatrix = pageIterator.Current().GetDefaultMatrix();
                    // Default Matrix might contain rotations, so get outer bounding rectangle for rotated rect,
                    // which is the simple Left/Bottom/Right/Top construct obtained by Min/Max functions applied.
                    double newLeft = currentBox.x1, newRight = currentBox.x2,
                           newBottom = currentBox.y1, newTop = currentBox.y2;
                    currentDefaultMatrix.Mult(ref newLeft, ref newBottom);
                    currentDefaultMatrix.Mult(ref newRight, ref newTop);

                    // Length includes all separators, so each page's offset plus its length equals
                    // the next page's offset.
                    var pdfPage = new PdfPage
                    {
                        Length = pageText.Length,
                        TotalOffset = totalOffset,
                        Width = (int)Math.Max(newLeft, newRight),
                        Height = (int)Math.Max(newBottom, newTop),

                    };
                    plainStringBuilder.Append(pageText);
                    pdfDocument.Pages.Add(pdfPage);
                    totalOffset += pageText.Length;
                    pageIterator.Next();
                }
                // The extractor is disposed explicitly because it is not in a using block.
                textExtractor.Dispose();

                // remove control chars except for CR, LF, TAB
                for (int i = 0; i < plainStringBuilder.Length; ++i)
                {
                    char ch = plainStringBuilder[i];
                    // Each control character is replaced by one '~', so the text length stays the
                    // same and the page offsets and lengths computed above stay valid.
                    if (ch >= 0 && ch <= 0x1F && ch != '\r' && ch != '\n' && ch != '\t')
                        plainStringBuilder[i] = '~';
                }

                // PlainText is taken after the cleanup, and the paragraph scan below reads
                // plainStringBuilder, which holds the same characters.
                pdfDocument.PlainText = plainStringBuilder.ToString();
                pdfDocument.Paragraphs = new List<TextParagraph>();
                // Split plain text into paragraph objects separated by 
                // CARRIAGE RETURN, LINE FEED or CR LF
                var paragraph = new TextParagraph();
                paragraph.StartPosition = 0;
                int length = pdfDocument.PlainText.Length;
                for (int i = 0; i < length; ++i)
                {
                    if (plainStringBuilder[i] == '\n')
                    {
                        // The length includes the '\n'. For example, "ab \r\ncd \r\n" gives a
                        // paragraph at 0 with length 5 and one at 5 with length 5.
                        paragraph.Length = i - paragraph.StartPosition + 1;
                        pdfDocument.Paragraphs.Add(paragraph);
                        paragraph = new TextParagraph();
                        paragraph.StartPosition = i + 1;
                    }
                }

                // Catches text after the last line feed. Because every page ends with CR LF, this
                // normally adds nothing.
                if (paragraph.StartPosition < length)
                {
                    paragraph.Length = length - paragraph.StartPosition;
                    pdfDocument.Paragraphs.Add(paragraph);
                }

                // Metadata is generated from the open doc and the PlainText and Pages just filled.
                pdfDocument.QuotationMetaDatas = PdfHelper.GenerateQuotationMetaData(doc, pdfDocument, annotationWithKnowledgeItems, true);
            }

            return pdfDocument;
        }

        #region Utils methods
        /// <summary>
        /// Renders page 1 at 92 DPI, scales it so its longer side is 256 pixels, and encodes it as
        /// PNG. Any exception is sent to telemetry and gives null, which the Create methods store
        /// as a null thumbnail.
        /// </summary>
        private byte[] GetThumbnail(PDFDoc aPdfDoc)
        {
            try
            {
                Page page = aPdfDoc.GetPage(1);

                using (PDFDraw draw = new PDFDraw(92d))
                {
                    using (Bitmap bitmap = draw.GetBitmap(page))
                    {
                        return ImageToByteArray(GetThumbnail(bitmap, THUMBNAIL_MAX_DIMENSION));
                    }
                }
            }
            catch (Exception ex) 
            {
                Telemetry.TrackException(ex);
                return null;
            }
        }

        /// <summary>
        /// Both sides are scaled by the same ratio, so the longer side becomes aMaxDimension, and
        /// smaller images are enlarged. For example, 1000x2000 gives 128x256, and 100x50 gives
        /// 256x128.
        /// </summary>
        private Bitmap GetThumbnail(Image anImage, int aMaxDimension)
        {
            float ratio = Math.Min((float)aMaxDimension / anImage.Width, (float)aMaxDimension / anImage.Height);
            // The callback always returns false, so thumbnail creation is never aborted.
            Image.GetThumbnailImageAbort callback = () => { return false; };
            int thumbWidth = (int)(ratio * anImage.Width);
            int thumbHeight = (int)(ratio * anImage.Height);
            // Allocated at the target size so that it can serve as the canvas for the fallback
            // drawing.
            Bitmap thumb = new Bitmap(thumbWidth, thumbHeight);
            try
            {
                // On success the returned image replaces thumb.
                thumb = (Bitmap)anImage.GetThumbnailImage(thumbWidth, thumbHeight, callback, IntPtr.Zero);
            }
            catch
            {
                //If the built-in high quality resize doesn't work we will try .Net's resize functionality.
                try
                {
                    using (var graphics = Graphics.FromImage(thumb))
                    {
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                        graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        graphics.DrawImage(anImage, 0, 0, thumbWidth, thumbHeight);
                    }
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex);
                }
            }
            // If both attempts fail, the blank bitmap allocated above is returned.
            return thumb;
        }

        /// <summary>
        /// Encodes the image as PNG; these bytes become PdfDocument.Thumbnail and then hex in
        /// Source.Thumbnail.
        /// </summary>
        private byte[] ImageToByteArray(Image img)
        {
            using (var ms = new MemoryStream())
            {
                img.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Passes null so that the three-argument overload looks up the next line itself.
        /// </summary>
        private static bool ShouldDehyphenate(TextExtractor.Line aLine, TextExtractor.Word aWord)
        {
            return ShouldDehyphenate(aLine, aWord, null);
        }

        /// <summary>
        /// True only for the last word of a line that ends with a hyphen, when the word is longer
        /// than one character and the next line exists in the same paragraph. A lone "-" word, or a
        /// hyphen on the last line of a page, is kept.
        /// </summary>
        private static bool ShouldDehyphenate(TextExtractor.Line aLine, TextExtractor.Word aWord, TextExtractor.Line aNextLine)
        {
            // handle only the last word in the line
            if (aWord.GetNextWord().IsValid() || !aLine.EndsWithHyphen() || aWord.GetStringLen() <= 1) return false;
            if (aNextLine == null)
                aNextLine = aLine.GetNextLine();
            // handle only if both lines have the same ParagraphID (a new entry starts a new paragraph)
            return aNextLine.IsValid() && aNextLine.GetParagraphID() == aLine.GetParagraphID();
        }

        /// <summary>
        /// Writes two sibling elements, Paragraphs (Pos, Len, Style for each paragraph) and
        /// PdfPages (length, offset, width, height for each page). ConformanceLevel.Fragment allows
        /// more than one top-level element.
        /// </summary>
        private string SerializeSourceMetaData(PdfDocument pdfSource)
        {
            var stringBuilder = new StringBuilder();
            var xwSettings = new XmlWriterSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment
            };
            var xmlWriter = XmlWriter.Create(stringBuilder, xwSettings);
            xmlWriter.WriteStartElement(XML_ELEMENT_TAG_PARAGRAPHS, XML_NAMESPACE);
            if (pdfSource.Paragraphs != null)
                foreach (var pdfParagraph in pdfSource.Paragraphs)
                {
                    xmlWriter.WriteStartElement(XML_ELEMENT_TAG_PARAGRAPH, XML_NAMESPACE);
                    xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_START_POSITION, pdfParagraph.StartPosition.ToString());
                    xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_LENGTH, pdfParagraph.Length.ToString());
                    xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_TEXT_STYLE, pdfParagraph.TextStyleName);
                    xmlWriter.WriteEndElement();
                }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement(XML_ELEMENT_TAG_PDFPAGES, XML_NAMESPACE);
            if (pdfSource.Pages != null)
                foreach (var pdfPage in pdfSource.Pages)
                {
                    xmlWriter.WriteStartElement(XML_ELEMENT_TAG_PDFPAGE, XML_NAMESPACE);
                    xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_PDF_PAGE_LENGTH, pdfPage.Length.ToString());
                    xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_PDF_PAGE_OFFSET, pdfPage.TotalOffset.ToString());
                    xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_PDF_PAGE_WIDTH, pdfPage.Width.ToString());
                    xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_PDF_PAGE_HEIGHT, pdfPage.Height.ToString());
                    xmlWriter.WriteEndElement();
                }
            xmlWriter.WriteEndElement();

            // Close flushes buffered output into stringBuilder; reading it before Close could
            // return incomplete XML.
            xmlWriter.Close();
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Writes Paragraphs and a DisplaySettings element. For documents from
        /// ProduceTextDocumentAsync, Paragraphs is empty and InputPosition is 0.
        /// </summary>
        private static string SerializeSourceMetaData(TextDocument textDocument)
        {
            var stringBuilder = new StringBuilder();
            var xwSettings = new XmlWriterSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment
            };
            var xmlWriter = XmlWriter.Create(stringBuilder, xwSettings);
            xmlWriter.WriteStartElement(XML_ELEMENT_TAG_PARAGRAPHS, XML_NAMESPACE);
            if (textDocument.Paragraphs != null)
                foreach (var paragraph in textDocument.Paragraphs)
                {
                    xmlWriter.WriteStartElement(XML_ELEMENT_TAG_PARAGRAPH, XML_NAMESPACE);
                    xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_START_POSITION, paragraph.StartPosition.ToString());
                    xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_LENGTH, paragraph.Length.ToString());
                    xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_TEXT_STYLE, paragraph.TextStyleName);
                    xmlWriter.WriteEndElement();
                }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(XML_ELEMENT_TAG_DISPLAY_SETTINGS, XML_NAMESPACE);
            xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_INPUT_POSITION, textDocument.InputPosition.ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.Close();
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Writes Properties with two Property key/value pairs. For documents from
        /// ProducePdfDocument these are checksum "0" and an empty password.
        /// </summary>
        private static string SerializeExtendedItemProperties(PdfDocument pdfSource)
        {
            var stringBuilder = new StringBuilder();
            var xwSettings = new XmlWriterSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment
            };
            var xmlWriter = System.Xml.XmlWriter.Create((StringBuilder)stringBuilder, xwSettings);
            xmlWriter.WriteStartElement(XML_ELEMENT_TAG_PROPERTIES, XML_NAMESPACE);
            xmlWriter.WriteStartElement(XML_ELEMENT_TAG_PROPERTY, XML_NAMESPACE);
            xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_KEY, KEY_PDF_CHECKSUM);
            xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_VALUE, pdfSource.Checksum.ToString());
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement(XML_ELEMENT_TAG_PROPERTY, XML_NAMESPACE);
            xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_KEY, KEY_PDF_PASSWORD);
            xmlWriter.WriteAttributeString(XML_ATTRIBUTE_TAG_VALUE, pdfSource.Password);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.Close();
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Writes only an empty Properties element; the text document's content is not used.
        /// </summary>
        private string SerializeExtendedItemProperties(TextDocument textDocument)
        {
            var stringBuilder = new StringBuilder();
            var xwSettings = new XmlWriterSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment
            };
            var xmlWriter = XmlWriter.Create(stringBuilder, xwSettings);
            xmlWriter.WriteStartElement(XML_ELEMENT_TAG_PROPERTIES, XML_NAMESPACE);

            xmlWriter.WriteEndElement();
            xmlWriter.Close();
            return stringBuilder.ToString();
        }
        #endregion

        #endregion
        #region Util functions

        /// <summary>
        /// Chooses which attachment represents a reference, considering only the locations that the
        /// Predicates filter accepts. No candidates give null, and a single candidate is returned
        /// directly. Otherwise the locations are tried in list order, and the first one matching
        /// either test below wins; if none matches, the first location is returned.
        /// </summary>
        public Location GetLocationMatchWithShortTitle(Reference reference)
        {
            var locations = reference.Locations.Where(Predicates.CheckForAttachmentRemote()).ToList();
            // ToList never returns null, so in practice only the empty check decides this branch.
            if (locations == null || !locations.Any())
            {
                return null;
            }
            else if (locations.Count == 1)
            {
                return locations[0];
            }
            else
            {
                foreach (var location in locations)
                {
                    //Comparing full title with the file name for an exact match in case of multiple attachments for a reference
                    var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(location.FullName);
                    // This is an exact, case-insensitive match of the file name without extension
                    // against the full title.
                    if (string.Equals(fileNameWithoutExtension, reference.Title, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return location;
                    }

                    //For reference with multiple attachments, make sure that the file that has matched the title is included in NVivo project
                    //first, then comparing the file name with the short title to find an exact match
                    var shortTitleSplitArr = reference.ShortTitle.Split(new[] { " – " }, StringSplitOptions.None);
                    // If the short title contains " – ", the part after the first one is used,
                    // trimmed. For example, "Mark 2015 – Learning" gives "Learning", and a file
                    // "Learning notes.pdf" then matches.
                    var shortTitle = shortTitleSplitArr[0];
                    if (shortTitleSplitArr.Length > 1)
                    {
                        shortTitle = shortTitleSplitArr[1].Trim();
                    }
                    // This is a case-sensitive substring test, so it is looser than the title test
                    // above.
                    if (fileNameWithoutExtension.Contains(shortTitle))
                    {
                        return location;
                    }
                }
                return locations[0];
            }
        }
        #endregion
        #region Fields

        /// <summary>
        /// The item, role, source, extended item and link repositories each persist one row type,
        /// always with the project key passed in.
        /// </summary>
        private readonly IRepository<ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models.Item> _itemRepository;
        private readonly IRepository<ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models.Role> _roleRepository;
        private readonly IRepository<ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models.Source> _sourceRepository;
        private readonly IRepository<ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models.ExtendedItem> _extendedItemRepository;
        private readonly IRepository<ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models.Link> _linkRepository;
        private readonly INodeReferenceService _nodeReferenceService;
        private readonly IAnnotationService _annotationService;
        /// <summary>
        /// Longest side of a thumbnail in pixels.
        /// </summary>
        private const int THUMBNAIL_MAX_DIMENSION = 256;
        /// <summary>
        /// These are the processing flags passed to TextExtractor.Begin for every page.
        /// </summary>
        private const TextExtractor.ProcessingFlags TEXT_EXTRACTOR_PROCESSING_FLAGS = TextExtractor.ProcessingFlags.e_no_ligature_exp;
        /// <summary>
        /// Separators used while extracting PDF text. Words get a space and line ends add nothing,
        /// while paragraph changes and page ends add CR LF, which the paragraph split later detects
        /// through its '\n'.
        /// </summary>
        private const string CUSTOM_WORD_SEP = " ";
        private const string CUSTOM_END_OF_LINE_SEP = "";
        private const string CUSTOM_PARAGRAPH_SEP = "\r\n";
        private const string CUSTOM_PAGE_SEP = "\r\n";
        private const string XML_ELEMENT_TAG_PARAGRAPHS = "Paragraphs";
        /// <summary>
        /// Every element that the serializers in this class write goes into this namespace.
        /// </summary>
        protected const string XML_NAMESPACE = "http://qsr.com.au/XMLSchema.xsd";
        private const string XML_ELEMENT_TAG_PARAGRAPH = "Para";
        private const string XML_ATTRIBUTE_TAG_START_POSITION = "Pos";
        private const string XML_ATTRIBUTE_TAG_LENGTH = "Len";
        private const string XML_ATTRIBUTE_TAG_TEXT_STYLE = "Style";

        private const string XML_ELEMENT_TAG_PDFPAGE = "PdfPage";
        private const string XML_ELEMENT_TAG_PDFPAGES = "PdfPages";
        private const string XML_ATTRIBUTE_TAG_PDF_PAGE_OFFSET = "PageOffset";
        private const string XML_ATTRIBUTE_TAG_PDF_PAGE_LENGTH = "PageLength";
        private const string XML_ATTRIBUTE_TAG_PDF_PAGE_WIDTH = "PageWidth";
        private const string XML_ATTRIBUTE_TAG_PDF_PAGE_HEIGHT = "PageHeight";

        private const string XML_ELEMENT_TAG_PROPERTIES = "Properties";
        private const string XML_ELEMENT_TAG_PROPERTY = "Property";
        private const string XML_ATTRIBUTE_TAG_KEY = "Key";
        private const string XML_ATTRIBUTE_TAG_VALUE = "Value";
        private const string XML_ATTRIBUTE_TAG_TYPE = "Type";
        private const string XML_ATTRIBUTE_TAG_DATA_TYPE = "DataType";
        private const string XML_ATTRIBUTE_TAG_EXIF_IFD = "ExifIfd";
        private const string XML_ATTRIBUTE_TAG_ID = "ID";

        /// <summary>
        /// Property keys written by the PDF extended-item serializer.
        /// </summary>
        private const string KEY_PDF_CHECKSUM = "PDFChecksum";
        private const string KEY_PDF_PASSWORD = "PDFPassword";


        /// <summary>
        /// Element and attribute names for the text document's display settings.
        /// </summary>
        private const string XML_ELEMENT_TAG_DISPLAY_SETTINGS = "DisplaySettings";
        private const string XML_ATTRIBUTE_TAG_INPUT_POSITION = "InputPosition";

        private const string NO_CATEGORY_GUID = "8edc8046-9961-4dda-af9e-3de7ecdc9334";
        #endregion
    }
}
