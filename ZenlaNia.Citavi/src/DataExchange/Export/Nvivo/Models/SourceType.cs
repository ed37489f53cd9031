namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    /// <summary>
    /// The content type of a source's stored object (Source.TypeId); the numbers are NVivo's
    /// content type codes (<see cref="SourceContentType"/>).
    /// </summary>
    public enum SourceType
    {
        /// <summary>Rich text.</summary>
        TEXT = SourceContentType.RichText,

        /// <summary>A PDF file.</summary>
        PDF = SourceContentType.PDF
    }
}
