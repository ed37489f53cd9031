/*
 * Which attachments an export takes in; SeveralAttachments aliases MainDocumentAttachments, so
 * both parse to value 1.
 */
namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    public enum SelectAttachmentSchemaPage_AttachmentSelectionOptions
    {
        AllAttachments,
        MainDocumentAttachments,
        UsedKnowledgeItemAttachments,
        SeveralAttachments = MainDocumentAttachments
    }
}
