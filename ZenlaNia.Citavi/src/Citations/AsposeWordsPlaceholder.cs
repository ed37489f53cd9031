/*
 * Adapts one Aspose.Words run, held by an AsposeWordsPlaceholderEntry, to the Placeholder
 * abstraction so citations can be written straight into a Word document model. Each placeholder
 * wraps exactly one entry. Its position properties are either fixed values or read from the
 * document tree, and setters that have no meaning here throw. Emit first asks GetPrintingEntries
 * whether the entry should print, which depends on the style's merge rule and on the
 * CitationManager's in-text and footnote lookups, then writes the citation's text units at the
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Citations;

internal class AsposeWordsPlaceholder : Placeholder
{
    #region Constructors

    internal AsposeWordsPlaceholder( AsposeWordsPlaceholderEntry entry ) => AsposeWordsEntry = entry;

    #endregion

    #region Properties

    public AsposeWordsPlaceholderEntry AsposeWordsEntry { get; private set; }

    public override int FootnoteIndex
    {
      get
      {
        try
        {
          // The number is the 1-based position among true footnotes only, since endnotes are
          // filtered out. For example, a run in the third footnote of the document gives IndexOf
          // 2, so the result is 3. A run outside any footnote, a run in an endnote, or any
          // exception all yield -1.
          if ( AsposeWordsEntry.Run.GetAncestor( NodeType.Footnote ) is Footnote footnote && footnote.FootnoteType == FootnoteType.Footnote )
          {
            var footnotes = footnote.Document.GetChildNodes( NodeType.Footnote, true ).Cast<Footnote>().Where( item => item.FootnoteType == FootnoteType.Footnote ).ToList();
            return footnotes.IndexOf( footnote ) + 1;
          }

          return -1;
        }
        catch (Exception exception)
        {
          Telemetry.TrackException(exception);
          return -1;
        }
      }
      set => throw new NotSupportedException();
    }

    public override string FootnoteReference
    {
      // This is the index as text, so a run outside a footnote gives "-1".
      get => FootnoteIndex.ToString();
      set => throw new NotSupportedException();
    }

    public override bool IsEndOfFootnote { get; set; }

    public override bool IsInsideBrackets => false;

    public override bool IsInsideParentheses => false;

    public override bool IsInsideSlashes => false;

    public override bool IsPartOfCaption { get; }

    public override bool IsReady => true;

    /// <summary>
    /// These position values are always reported as -1, and setting them throws.
    /// </summary>
    public override int PageInPublication { get => -1; set => throw new NotImplementedException(); }

    public override int ParagraphRangeStart { get => -1; set => throw new NotImplementedException(); }

    public override Publication Publication => AsposeWordsEntry.AsposeWordsPublication;

    public override StoryRangeType StoryRangeType => AsposeWordsEntry.StoryRangeType;

    #endregion

    #region Methods

    /// <summary>
    /// Each early exit leaves the run unchanged: the entry was merged away, no citation was found,
    /// or the citation produced no text units.
    /// </summary>
    internal override void Emit()
    {
      if ( !GetPrintingEntries().Any() )
        return;

      var citation = AsposeWordsEntry.GetCitation();
      if ( citation == null )
        return;

      var textUnits = citation.GetTextUnits();
      if ( !textUnits.Any() )
        return;

      // The builder's cursor may sit anywhere after earlier writes, so it must be moved to this
      // run before emitting.
      AsposeWordsEntry.DocumentBuilder.MoveTo( AsposeWordsEntry.Run );
      AsposeWordsEntry.DocumentBuilder.Emit( textUnits );
    }

    public override IEnumerable<PlaceholderEntry> GetEntries() => new List<PlaceholderEntry> { AsposeWordsEntry };

    /// <summary>
    /// The returned collection holds either this single entry or nothing. If it is empty, Emit
    /// writes nothing.
    /// </summary>
    public override PlaceholderEntryCollection GetPrintingEntries()
    {
      //inside bibliography-only composite citations we just return our entry
      if ( AsposeWordsEntry.BibOnly ) return new PlaceholderEntryCollection( this ) { AsposeWordsEntry };

      var entries = new PlaceholderEntryCollection( this );

      //single citations or citation styles that don't merge non-recurring references
      //from composite bibliography citations don't have to cross-check placeholders
      if ( !Publication.CitationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations )
      {
        entries.Add( AsposeWordsEntry );
        return entries;
      }

      //try to find in-text-citations with the placeholder entry
      if ( CitationManager.InTextCitations.TryGetCitation( AsposeWordsEntry, out var citation ) )
      {
        // The entry is left out when its citation was merged as a non-recurring reference into a
        // composite bibliography citation.
        if ( !citation.IsMergedAsNonrecurringReferenceInCompositeBibliographyCitation )
        {
          entries.Add( AsposeWordsEntry );
        }
        return entries;
      }

      //try to find footnote-citations with the placeholder entry
      if ( CitationManager.FootnoteCitations.TryGetCitation( AsposeWordsEntry, out var fnCitation ) )
      {
        if ( !fnCitation.IsMergedAsNonrecurringReferenceInCompositeBibliographyCitation )
        {
          entries.Add( AsposeWordsEntry );
        }
        return entries;
      }

      //if we end up here, something is wrong, but in order to produce valid output,
      //we still should add our entry
      entries.Add( AsposeWordsEntry );
      return entries;
    }

    internal override bool NeedsCharacterCasingForFootnoteCitation( AutoFirstLetterCapitalization autoFirstLetterCapitalization ) =>
      false;

    internal override bool NeedsCharacterCasingForInTextCitation() =>
      false;

    #endregion

    /// <summary>
    /// With only one entry there is nothing to sort, so both overloads do nothing.
    /// </summary>
    internal override void SortEntries( CitationStyle citationStyle )
    {
    }

    internal override void SortEntries( Comparer<PlaceholderEntry> comparer )
    {
    }
  }
