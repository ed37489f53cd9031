/*
 * Styles a preview control can take, naming its host form or smart repeater, or modes such as New,
 * Pinned and Readonly.
 */
namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public enum PreviewControlStyle
    {
        MainFormPreview,
        KnowledgeItemFileForm,
        KnowledgeItemPreviewSmartRepeater,
        QuotationSmartRepeater,
        AiAssistantPreview,
        New,
        Pinned,
        Readonly,
        Preview,
        ExternalForm,
        MainFormSmartRepeater,
        KnowledgeItemPreview,
        PdfAnnotationSmartRepeater,
        FloatingPreview,
        PdfOutlines,
        BookmarksPreview,
        TableOfContentsForm
    }
}
