/*
 * Builds node-reference records that tie each quotation's text range to node items and saves them
 * in one batch through the repository under the project key. A quotation yields one reference per
 * category, or a single reference to a fixed placeholder node when it has no categories.
 * CreateNodeReference fills the fields shared by both cases.
 */
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    public class NodeReferenceService : INodeReferenceService
    {
        #region Constants

        /// <summary>
        /// Node id used for quotations that have no categories.
        /// </summary>
        private const string NO_CATEGORY_GUID = "8edc8046-9961-4dda-af9e-3de7ecdc9334";

        #endregion

        #region Fields

        private readonly IRepository<NodeReference> _nodeReferenceRepository;

        #endregion

        #region Constructors

        public NodeReferenceService(IRepository<NodeReference> nodeReferenceRepository)
        {
            _nodeReferenceRepository = nodeReferenceRepository;
        }

        #endregion

        #region Methods

        public async Task<List<NodeReference>> CreateNodeReferencesAsync(List<QuotationMetaData> quotationMetaDataList, Guid sourceId, string projectKey)
        {
            var nodeReferences = new List<NodeReference>();
            foreach (var quotationMetaData in quotationMetaDataList)
            {
                // With null Categories, the null-conditional makes the comparison false, so null
                // and empty lists both fall to the placeholder branch. For example, three
                // categories yield three references sharing one text range, and none yields
                // exactly one.
                if (quotationMetaData.Categories?.Count > 0)
                {
                    // AddRange enumerates the Select at once, and each reference gets its own new
                    // Id.
                    nodeReferences.AddRange(quotationMetaData.Categories.Select(category => CreateNodeReference(category.Id, sourceId, quotationMetaData)));
                }
                else
                {
                    nodeReferences.Add(CreateNodeReference(new Guid(NO_CATEGORY_GUID), sourceId, quotationMetaData));
                }
            }
            // Every quotation contributes at least one reference, so the batch is empty only when
            // the input list is.
            return await _nodeReferenceRepository.CreateRangeAsync(nodeReferences, projectKey);
        }

        /// <summary>
        /// The Guid constructor throws if KnowledgeItemId is null or not GUID text. ReferenceTypeId
        /// and StartZ are 0, and both user fields get one fixed GUID.
        /// </summary>
        private NodeReference CreateNodeReference(Guid nodeItemId, Guid sourceId, QuotationMetaData quotationMetaData)
        {
            return new NodeReference
            {
                Id = Guid.NewGuid(),
                Knowledge_Item_Id = new Guid(quotationMetaData.KnowledgeItemId),
                Node_Item_Id = nodeItemId,
                Source_Item_Id = sourceId,
                ReferenceTypeId = 0,
                StartZ = 0,
                StartX = quotationMetaData.TextRange.StartPosition,
                LengthX = quotationMetaData.TextRange.Length,
                EndX = quotationMetaData.TextRange.EndPosition,
                CreatedDate = DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                CreatedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD"),
                ModifiedBy = new Guid("CF5BCB7A-F0DF-4B74-A7DA-6F168B329FBD")
            };
        }

        #endregion
    }
}
