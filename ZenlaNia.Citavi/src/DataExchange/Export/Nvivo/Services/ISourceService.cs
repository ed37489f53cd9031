/*
 * Declares how sources are built: PDF sources, text sources and memos from a reference and folder
 * ids. It also declares helpers that pick a reference's location and turn a byte buffer into a
 * PdfDocument.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    public interface ISourceService
    {
        Task<Models.Source> CreatePdfSourceAsync(Models.PdfDocument pdfDocument, Reference reference, Guid folderId, Guid referenceFileClassificationFolderId, Guid referenceId);
        Task<Models.Source> CreateTextSourceAsync(Reference reference, Guid folderId, Guid referenceFileClassificationFolderId);
        Task<Models.Source> CreateMemoAsync(Models.PdfDocument pdfDocument, List<Models.PdfDocument> ignorePdfs, Guid memoId, Reference reference, Guid referenceMemosFolderId, Guid referenceFileClassificationFolderId);
        Location GetLocationMatchWithShortTitle(Reference reference);
        /// <summary>
        /// Unlike the create methods, this runs synchronously, combining a raw byte buffer with
        /// pairs of annotations and knowledge items into one PdfDocument.
        /// </summary>
        Models.PdfDocument ProducePdfDocument(byte[] buffer, List<Models.AnnotationWithKnowledgeItem> annotationWithKnowledgeItems);
    }
}
