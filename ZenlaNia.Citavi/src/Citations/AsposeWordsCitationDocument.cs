/*
 * Ties a citation document to an AsposeWordsPublication. The constructor stores the publication,
 * Publication exposes it through the base type, FileFormat reports AsposeWords, and
 * GetPlaceholders returns the publication's placeholders viewed as the base Placeholder type.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Provides methods to modify and work with a document that contains citations and bibliography.
    /// </summary>
    internal class AsposeWordsCitationDocument : CitationDocument
    {
        internal AsposeWordsCitationDocument(AsposeWordsPublication publication)
        {
            AsposeWordsPublication = publication;
        }

        #region Properties
        public AsposeWordsPublication AsposeWordsPublication { get; private set; }
        public override DocumentFileFormat FileFormat => DocumentFileFormat.AsposeWords;
        public override Publication Publication => AsposeWordsPublication;
        #endregion

        #region Methods
        internal override IEnumerable<Placeholder> GetPlaceholders()
        {
            // Cast is lazy, so the placeholders are read from the publication only when the result
            // is enumerated.
            return AsposeWordsPublication.AsposeWordsPlaceholders.Cast<Placeholder>();
        }
        #endregion
    }
}
