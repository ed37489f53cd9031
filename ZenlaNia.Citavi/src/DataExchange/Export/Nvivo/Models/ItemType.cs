namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    /// <summary>
    /// The NVivo item types (Item.TypeId) of the sources the export writes; the numbers are
    /// NVivo's business object type codes (<see cref="BusinessObjectType"/>).
    /// </summary>
    public enum ItemType
    {
        /// <summary>A text (rich text document) source: a reference exported with its knowledge items.</summary>
        TextSource = BusinessObjectType.Document,

        /// <summary>A memo: the text of a reference's knowledge items kept beside its PDF source.</summary>
        SourceElement = BusinessObjectType.Memo,

        /// <summary>A PDF source: a reference's PDF with its quotations.</summary>
        PDFSource = BusinessObjectType.Pdf
    }
}
