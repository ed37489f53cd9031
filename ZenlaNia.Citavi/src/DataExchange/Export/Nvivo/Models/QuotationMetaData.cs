/*
 * Describes one quotation: its knowledge item id, type, core statement and that statement's update
 * type, reference id, categories and the text range it covers.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class QuotationMetaData
    {
        public string KnowledgeItemId { get; set; }

        public QuotationType Type { get; set; }

        public string CoreStatement { get; set; }

        public UpdateType CoreStatementUpdateType { get; set; }

        public string ReferenceId { get; set; }

        public KnowledgeItemCategoryCollection Categories { get; set; }

        public PdfUtils.TextRange TextRange { get; set; }
    }
}
