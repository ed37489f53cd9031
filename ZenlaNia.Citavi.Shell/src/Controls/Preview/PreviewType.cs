/*
 * Kinds of content or state a preview can show: viewers such as Pdf, Epub, browser, image and
 * media player, cloud attachment transfer states, entry pages, and error or empty states such as
 * FileNotFound and NoReferenceSelected.
 */
namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public enum PreviewType
    {
        /// <summary>
        /// Unknown is 0, so a field of this type that is never set reads as Unknown.
        /// </summary>
        Unknown,
        AttachmentAttaching,
        Browser,
        BrowserNavigating,
        CloudAttachmentDownload,
        CloudAttachmentError,
        CloudAttachmentUpload,
        CloudAttachmentProcessed,
        CloudAttachmentOffline,
        CreateLocationWindowOpen,
        Download,
        DownloadCredentialsInput,
        Epub,
        TextFile,
        Error,
        FileEntryPage,
        FileNotFound,
        FileTypeNotSupported,
        FootnoteEntryCitation,
        ImageViewer,
        ImageViewerEntryPage,
        KnowledgeItemHasNoFile,
        KnowledgeItems,
        LocationHasInvalidAddress,
        MediaPlayer,
        MediaPlayerEntryPage,
        NoReferenceSelected,
        NoPreview,
        Pdf,
        ReferenceAffiliation,
        ReferenceContent,
        ReferenceCover,
        ReferenceHasNoLocations,
        ReferenceQuotations,
        ReferenceNotes,
        TextEntryCitation,
        WindowsPreview,
        WindowsPreviewEntryPage
    }
}
