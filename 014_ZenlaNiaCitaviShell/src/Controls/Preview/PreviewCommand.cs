namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    /// <summary>
    /// Members are listed alphabetically except Goback, which is the last member. Values follow
    /// declaration order, so inserting a command renumbers every command after it.
    /// </summary>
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
        NewCommentOnQuotation,
        OpenAssignedReference,
        OpenAssignedReferenceInNewWindow,
        Paste,
        Redo,
        Screenshot,
        ScriptErrorsSuppressed,
        SelectAll,
        TextMarkerRed,
        TextMarkerYellow,
        Undo,
        Goback,
    }
}
