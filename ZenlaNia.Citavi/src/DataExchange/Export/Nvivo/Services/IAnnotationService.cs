/*
 * Declares creation of annotations from quotation metadata against a source id and a project key.
 * One method handles a single quotation and the other a list, and both return the resulting
 * Annotation objects.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    public interface IAnnotationService
    {
        Task<Models.Annotation> CreateAnnotationAsync(Models.QuotationMetaData quotationMetaData, Guid source, string projectKey);
        Task<List<Models.Annotation>> CreateAnnotationsAsync(List<Models.QuotationMetaData> quotationMetaDataList, Guid sourceId, string projectKey);
    }
}
