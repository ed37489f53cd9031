/*
 * Turns quotation metadata whose core statement was set manually into annotation records, and
 * saves them through the injected annotation repository under the given project key. Each record
 * links the source item and the quotation's knowledge item and copies the quotation's text range.
 * The single and list methods fill identical fields. The list method gathers every qualifying
 * quotation and saves them in one batch call, while quotations with any other update type are
 * skipped.
 */
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Repositories;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    using Annotation = Models.Annotation;

    public class AnnotationService : IAnnotationService
    {
        #region Fields

        /// <summary>
        /// Injected repository that every write in this class goes through, always with the
        /// caller's project key.
        /// </summary>
        private readonly IRepository<Annotation> _annotationRepository;

        #endregion

        #region Constructors

        public AnnotationService(IRepository<Annotation> annotationRepository)
        {
            _annotationRepository = annotationRepository;
        }

        #endregion

        #region Methods

        public async Task<Annotation> CreateAnnotationAsync(QuotationMetaData quotationMetaData, System.Guid sourceId, string projectKey)
        {
            // When the update type is not Manual, this default-constructed Annotation is returned
            // unsaved, so callers get a non-null object rather than null.
            var annotation = new Annotation();
            if (quotationMetaData.CoreStatementUpdateType == UpdateType.Manual)
            {
                // The Guid constructor throws if KnowledgeItemId is null or not GUID text.
                // ReferenceTypeId and StartZ are always 0, and CreatedBy and ModifiedBy get the
                // same fixed GUID. The X fields copy the text range, so StartPosition 10 and
                // Length 5 give StartX 10 and LengthX 5, and EndX is whatever EndPosition reports.
                var newAnnotation = new Annotation
                {
                    Id = System.Guid.NewGuid(),
                    Knowledge_Item_Id = new System.Guid(quotationMetaData.KnowledgeItemId),
                    Item_Id = sourceId,
                    Text = quotationMetaData.CoreStatement,
                    ReferenceTypeId = 0,
                    StartZ = 0,
                    StartX = quotationMetaData.TextRange.StartPosition,
                    LengthX = quotationMetaData.TextRange.Length,
                    EndX = quotationMetaData.TextRange.EndPosition,
                    CreatedDate = System.DateTime.UtcNow,
                    ModifiedDate = System.DateTime.UtcNow,
                    CreatedBy = new System.Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                    ModifiedBy = new System.Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD")
                };
                // The instance the repository returns replaces the local default.
                annotation = await _annotationRepository.CreateAsync(newAnnotation, projectKey);
            }
            return annotation;
        }

        public async Task<List<Annotation>> CreateAnnotationsAsync(List<QuotationMetaData> quotationMetaDataList, System.Guid sourceId, string projectKey)
        {
            var annotationList = new List<Annotation>();
            // A null list throws here. An empty list, or one with no Manual entries, still reaches
            // CreateRangeAsync with an empty list.
            foreach (var quotationMetaData in quotationMetaDataList)
            {
                if (quotationMetaData.CoreStatementUpdateType == UpdateType.Manual)
                {
                    var annotation = new Annotation
                    {
                        Id = System.Guid.NewGuid(),
                        Knowledge_Item_Id = new System.Guid(quotationMetaData.KnowledgeItemId),
                        Item_Id = sourceId,
                        Text = quotationMetaData.CoreStatement,
                        ReferenceTypeId = 0,
                        StartZ = 0,
                        StartX = quotationMetaData.TextRange.StartPosition,
                        LengthX = quotationMetaData.TextRange.Length,
                        EndX = quotationMetaData.TextRange.EndPosition,
                        CreatedDate = System.DateTime.UtcNow,
                        ModifiedDate = System.DateTime.UtcNow,
                        CreatedBy = new System.Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                        ModifiedBy = new System.Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD")
                    };
                    annotationList.Add(annotation);
                }
            }
            // One batch write for all collected annotations; the result is whatever the repository
            // returns.
            return await _annotationRepository.CreateRangeAsync(annotationList, projectKey);
        }

        #endregion
    }
}
