/*
 * Identifiers for commands a preview control can offer, spanning batch category, group and keyword
 * edits, clipboard and undo, placeholder insertion, annotation navigation and menus. Members take
 * implicit values from 0 in declaration order, so inserting one shifts every later value wherever
 * these are stored or compared as numbers.
 */
namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public enum PreviewCommand
    {
        BatchApplyGroups,
        BatchApplyKeywords,
        BatchAssignCategories,
        BatchRemoveCategories,
        BatchRemoveGroups,
        BatchRemoveKeywords,
        CitationPlaceholderMenu,
        Copy,
        CopyPlaceholder,
        Cut,
        Delete,
        EditItem,
        ExportFile,
        GoToNextAnnotation,
        GoToPreviousAnnotation,
        InsertPlaceholder,
        InsertPlaceholderAsFootnote,
        KnowledgeOrganizerPreviewContextMenu,
        MoreMenu,
        NewCommentOnQuotation,
        OpenAssignedReference,
        OpenAssignedReferenceInNewWindow,
        Paste,
        PdfContextMenu,
        QuoteAbstract,
        QuoteAbstractMenu,
        QuoteTableOfContents,
        Redo,
        ReferenceQuotationsPreviewContextMenu,
        Screenshot,
        ScriptErrorsSuppressed,
        SelectAll,
        TextMarkerRed,
        TextMarkerYellow,
        ToolsMenu,
        Undo,
        ViewMenu,
        Goback,
    }
}
