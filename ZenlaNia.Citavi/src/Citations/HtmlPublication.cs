/*
 * Renders the citation manager's bibliography citations as HTML. The output has an optional h2
 * heading, then one paragraph per printable citation with inline CSS for hanging indentation and
 * spacing, an optional index number or list text, and the citation's text units.
 * CompositionOptions may be null, in which case encoding is on, indentation and spacing are kept,
 * and a wrapped document is returned. CitationManager must be set before ComposeBibliography is
 * called.
 */
using ZenlaNia.Citavi.Citations.Html;
using ZenlaNia.Citavi.Composition;

namespace ZenlaNia.Citavi.Citations;

internal class HtmlPublication
{
  #region Properties

  internal CitationManager CitationManager { get; set; }
  internal HtmlCompositionOptions CompositionOptions { get; set; }

  internal bool IncludeHeader { get; set; } = true;

  #endregion

  #region Methods

  internal string ComposeBibliography()
  {
    //make sure we use the current global bibliography
    var builder = new HtmlBuilder( CompositionOptions == null || CompositionOptions.EncodeHtml );
    var ruleSet = CitationManager.CitationStyle.BibliographyRuleSet;

    //if we have to insert the bibliography heading, we write it at first
    if ( IncludeHeader && ruleSet.InsertBibliographyHeading )
    {
      // The heading is written only when IncludeHeader, which defaults to true, and the rule set
      // both allow it.
      builder.EmitRawHtml( "<h2 style='margin-bottom: 30pt;'>" );
      builder.Emit( ruleSet.BibliographyHeading );
      builder.EmitRawHtml( "</h2>\r\n" );
    }

    //calculate indentation
    var twips = MeasurementUnit.Twips;
    // Both values are written with a pt unit. A positive hanging value h produces padding-left h
    // and text-indent -h, so the first line starts at the margin and the following lines are
    // indented.
    var hangingIndentationPoints = CompositionOptions?.IgnoreIndentationsAndSpacing == true
                                     ? 0
                                     : twips.ConvertValue( ruleSet.HangingIndentation, MeasurementUnitType.Point );
    var spacingAfterPoints = CompositionOptions?.IgnoreIndentationsAndSpacing == true
                               ? 0
                               : twips.ConvertValue( ruleSet.SpacingAfter, MeasurementUnitType.Point );

    // The loop runs by index because the ordered-list number is i + 1, the citation's 1-based
    // position in BibliographyCitations counted before NoBib citations are skipped.
    var citationsCount = CitationManager.BibliographyCitations.Count;
    for ( var i = 0; i < citationsCount; i++ )
    {
      var citation = CitationManager.BibliographyCitations[ i ];
      if ( citation.NoBib.GetValueOrDefault( false ) )
        continue;

      // When both values are zero, the paragraph gets an empty style attribute.
      builder.EmitRawHtml( "<p style='" );

      if ( hangingIndentationPoints != 0 )
      {
        builder.EmitRawHtml( "padding-left: " + hangingIndentationPoints + "pt ; text-indent: " + -hangingIndentationPoints + "pt; " );
      }

      if ( spacingAfterPoints != 0 )
      {
        builder.EmitRawHtml( "margin-bottom: " + spacingAfterPoints + "pt; " );
      }

      builder.EmitRawHtml( "'>\r\n" );

      switch ( ruleSet.ListFormat )
      {
        case CitationStyleListFormat.OrderedList:

          if ( !string.IsNullOrEmpty( ruleSet.MainIndexLeadingText ) )
          {
            //we print leading text and its formatting, if both are set
            builder.Emit( ruleSet.MainIndexLeadingTextFontStyle );
            // The affix texts are HTML-encoded, while the font styles and the number go through
            // Emit.
            builder.EmitEncodedHtml( ruleSet.MainIndexLeadingText );
          }

          builder.Emit( ruleSet.MainIndexFontStyle );

          builder.Emit( ruleSet.FillIndexNumberToMinimumLength( i + 1 ) );

          if ( !string.IsNullOrEmpty( ruleSet.MainIndexTrailingText ) )
          {
            //we print trailing text and its formatting, if both are set
            builder.Emit( ruleSet.MainIndexTrailingTextFontStyle );
            builder.EmitEncodedHtml( ruleSet.MainIndexTrailingText );
          }

          builder.EmitEncodedHtml( ruleSet.MainIndexSegregatingText );
          break;

        case CitationStyleListFormat.UnorderedList:
          if ( !string.IsNullOrEmpty( ruleSet.UnorderedListLeadingText ) )
          {
            builder.EmitEncodedHtml( ruleSet.UnorderedListLeadingText );
            builder.EmitEncodedHtml( ruleSet.UnorderedListSegregatingText );
          }
          break;
      }

      //if the citation produces anything, do we write it
      if ( citation.NoBib.GetValueOrDefault( false ) == false )
      {
        // EndSpan is called before the raw closing tag, so the paragraph closes after the
        // citation's inline formatting.
        builder.Emit( citation.GetTextUnits() );
        builder.EndSpan();
        builder.EmitRawHtml( "\r\n</p>\r\n" );
      }
    }

    // A fragment returns the raw markup unwrapped. A null CompositionOptions falls through to
    // Wrap.
    if ( CompositionOptions?.IsFragment == true )
      return builder.RawString;

    return builder.Wrap();
  }

  #endregion
}
