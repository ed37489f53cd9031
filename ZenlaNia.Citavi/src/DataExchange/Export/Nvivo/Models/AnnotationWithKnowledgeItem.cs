/*
 * Pairs an annotation with data from its knowledge item: id and reference id as strings, core
 * statement and its update type, quotation type and categories.
 */
namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class AnnotationWithKnowledgeItem
    {
        public string KnowledgeItemId { get; set; }

        public string CoreStatement { get; set; }

        public QuotationType QuotationType { get; set; }

        public UpdateType CoreStatementUpdateType { get; set; }

        public string ReferenceId { get; set; }

        public KnowledgeItemCategoryCollection Categories { get; set; }

        public Citavi.Annotation Annotation { get; set; }
    }
}
