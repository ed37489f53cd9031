/*
 * Wraps a WordPublication as a Word-format citation document. It exposes that publication as the
 * base Publication and supplies its Word placeholders as plain placeholders.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
  internal class WordCitationDocument : CitationDocument
  {
    internal WordCitationDocument(WordPublication publication) => WordPublication = publication;
    public WordPublication WordPublication { get; private set; }
    
    public override DocumentFileFormat FileFormat => DocumentFileFormat.Word;
    public override Publication Publication => WordPublication;

    internal override IEnumerable<Placeholder> GetPlaceholders() => WordPublication.WordPlaceholders.Cast<Placeholder>();
  }
}
