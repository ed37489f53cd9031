using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
    /// <summary>
    /// Rendered preview strings of a citation style, one per kind of citation.
    /// </summary>
    [DataContract]
    public class CitationStylePreviewInfo
    {
        /// <summary>
        /// Gets or sets the book citation preview.
        /// </summary>
        /// <value>
        /// The book citation preview.
        /// </value>
        [DataMember]
        public string BookCitationPreview { get; set; }

        /// <summary>
        /// Gets or sets the contribution citation preview.
        /// </summary>
        /// <value>
        /// The contribution citation preview.
        /// </value>
        [DataMember]
        public string ContributionCitationPreview { get; set; }

        /// <summary>
        /// Gets or sets the footnote citation preview.
        /// </summary>
        /// <value>
        /// The footnote citation preview.
        /// </value>
        [DataMember]
        public string FootnoteCitationPreview { get; set; }

        /// <summary>
        /// Gets or sets the in text citation preview.
        /// </summary>
        /// <value>
        /// The in text citation preview.
        /// </value>
        [DataMember]
        public string InTextCitationPreview { get; set; }

        /// <summary>
        /// Gets or sets the journal article citation preview.
        /// </summary>
        /// <value>
        /// The journal article citation preview.
        /// </value>
        [DataMember]
        public string JournalArticleCitationPreview { get; set; }
    }
}
