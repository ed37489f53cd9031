using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Aspose.Words;
using ZenlaNia.Collections;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

internal sealed class AsposeWordsPublication : Publication
{
  #region Constructors

  /// <summary>
  /// The entries must not be empty when Format runs the bibliography, because the builder is taken
  /// from the first placeholder.
  /// </summary>
  internal AsposeWordsPublication( CitaviEngine engine, List<AsposeWordsPlaceholderEntry> entries, CitationStyle citationStyle )
    : base( engine )
  {
    var citationDocument = new AsposeWordsCitationDocument( this );
    AsposeWordsCitationDocument = citationDocument;

    //by setting the publication, the placeholder are added to the citation manger
    foreach ( var entry in entries )
      entry.AsposeWordsPublication = this;

    // Each entry's publication has to be set before this, since the placeholders return it as
    // their publication.
    AsposeWordsPlaceholders = entries.ConvertAll( item => item.AsposeWordsPlaceholder );
    CitationStyle = citationStyle;
  }

  #endregion

  #region Properties

  internal AsposeWordsCitationDocument AsposeWordsCitationDocument { get; private set; }
  public List<AsposeWordsPlaceholder> AsposeWordsPlaceholders { get; private set; }

  #endregion

  #region Methods

  /// <summary>
  /// Returns the existing style if one with this name is present, so repeated runs keep user edits
  /// and do not fail on duplicate names.
  /// </summary>
  private static Style CreateBibliographySubheadingStyle( DocumentBuilder builder, int level )
  {
    //first check if the style already exist
    var style = builder.Document.Styles[ $"Citavi {Strings.BibliographySubheading} {level}" ];
    if ( style != null )
      return style;

    style = builder.Document.Styles.Add( StyleType.Paragraph, $"Citavi {Strings.BibliographySubheading} {level}" );
    style.BaseStyleName = builder.Document.Styles[ StyleIdentifier.Normal ].Name;
    // The following paragraph switches to the bibliography style; it must exist by the time
    // subheadings are used.
    style.NextParagraphStyleName = $"Citavi {Strings.Bibliography}";
    style.ParagraphFormat.KeepWithNext = true;

    switch ( level )
    {
      case 1:
        // Sizes are rounded up from the Normal size, for example 11 pt × 1.3 = 14.3, which gives
        // 15 pt for level 1.
        style.Font.Size = Math.Ceiling( builder.Document.Styles[ StyleIdentifier.Normal ].Font.Size * 1.3f );
        style.Font.Bold = true;
        style.ParagraphFormat.SpaceBefore = Math.Ceiling( builder.Document.Styles[ StyleIdentifier.Normal ].ParagraphFormat.LineSpacing * 2 );
        style.ParagraphFormat.SpaceAfter = Math.Ceiling( builder.Document.Styles[ StyleIdentifier.Normal ].ParagraphFormat.LineSpacing * 1.2f );
        break;
      case 2:
        style.Font.Size = Math.Ceiling( builder.Document.Styles[ StyleIdentifier.Normal ].Font.Size * 1.1f );
        style.Font.Bold = true;
        style.ParagraphFormat.SpaceBefore = Math.Ceiling( builder.Document.Styles[ StyleIdentifier.Normal ].ParagraphFormat.LineSpacing * 1.5 );
        style.ParagraphFormat.SpaceAfter = Math.Ceiling( builder.Document.Styles[ StyleIdentifier.Normal ].ParagraphFormat.LineSpacing * 1.2f );
        break;
      case 3:
        style.Font.Bold = true;
        style.ParagraphFormat.SpaceBefore = Math.Ceiling( builder.Document.Styles[ StyleIdentifier.Normal ].ParagraphFormat.LineSpacing );
        style.ParagraphFormat.SpaceAfter = Math.Ceiling( builder.Document.Styles[ StyleIdentifier.Normal ].ParagraphFormat.LineSpacing * 0.5 );
        break;
      // Level 4 and below stay at normal size and are only italic, with space before and none
      // after.
      default:
        style.Font.Italic = true;
        style.ParagraphFormat.SpaceBefore = Math.Ceiling( builder.Document.Styles[ StyleIdentifier.Normal ].ParagraphFormat.LineSpacing );
        break;
    }

    return style;
  }

  /// <summary>
  /// Adds the style without checking for it first; callers must look it up before, because a
  /// duplicate name would fail.
  /// </summary>
  private static Style CreateBibliographyStyle( DocumentBuilder builder, CitationManager citationManager )
  {
    var style = builder.Document.Styles.Add( StyleType.Paragraph, $"Citavi {Strings.Bibliography}" );
    style.BaseStyleName = builder.Document.Styles[ StyleIdentifier.Normal ].Name;
    style.NextParagraphStyleName = style.Name;

    if ( citationManager.CitationStyle.BibliographyRuleSet.HangingIndentation > 0 )
    {
      //set HangingIndentation
      var hangingIndentationTwips =
        MeasurementUnit.Twips.ConvertValue( citationManager.CitationStyle.BibliographyRuleSet.HangingIndentation, MeasurementUnitType.Point );
      // A positive value gives a hanging indent: the whole paragraph moves right and the first
      // line goes back to the margin.
      style.ParagraphFormat.LeftIndent = hangingIndentationTwips;
      style.ParagraphFormat.FirstLineIndent = -hangingIndentationTwips;
    }
    else if ( citationManager.CitationStyle.BibliographyRuleSet.HangingIndentation < 0 )
    {
      //set FirstLineIndent
      var firstLineIndentTwips =
        MeasurementUnit.Twips.ConvertValue( citationManager.CitationStyle.BibliographyRuleSet.HangingIndentation, MeasurementUnitType.Point );
      // A negative value indents only the first line, by its absolute value.
      style.ParagraphFormat.FirstLineIndent = -firstLineIndentTwips;
    }

    //set SpaceAfter
    style.ParagraphFormat.SpaceAfter =
      citationManager.CitationStyle.BibliographyRuleSet.SpacingAfter == 0
        ? 0
        : MeasurementUnit.Twips.ConvertValue( citationManager.CitationStyle.BibliographyRuleSet.SpacingAfter, MeasurementUnitType.Point );

    return style;
  }

  /// <summary>
  /// With append false the builder writes at its current position and no heading is written, and
  /// grouping then starts with the heading flag still true.
  /// </summary>
  internal static void ComposeBibliography( DocumentBuilder builder, CitationManager citationManager, bool append = true,
                                           Action<IEnumerable<ITextUnit>> textUnitPostProcessor = null )
  {
    // This value tells the first group whether a heading precedes it, so it knows whether an extra
    // blank line is needed.
    var bibliographyHeadingInserted = true;
    if ( append )
    {
      //move to document end and insert page break
      builder.MoveToDocumentEnd();
      // The page break comes before formatting is cleared, so the heading starts a fresh page with
      // Normal formatting.
      builder.InsertBreak( BreakType.PageBreak );
      builder.Font.ClearFormatting();
      builder.ParagraphFormat.ClearFormatting();
      builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;

      //insert bibliography heading if the option is enabled
      if ( citationManager.CitationStyle.BibliographyRuleSet.InsertBibliographyHeading )
      {
        builder.Font.Size = Math.Ceiling( builder.Document.Styles[ StyleIdentifier.Normal ].Font.Size * 1.5 );
        builder.Font.Bold = true;
        builder.ParagraphFormat.KeepWithNext = true;
        builder.ParagraphFormat.SpaceAfter = Math.Ceiling( builder.Document.Styles[ StyleIdentifier.Normal ].ParagraphFormat.LineSpacing * 2 );
        builder.Write( citationManager.CitationStyle.BibliographyRuleSet.BibliographyHeading );
        builder.Font.ClearFormatting();
        // Font formatting is cleared before the paragraph mark, so the next paragraph does not
        // inherit the heading font.
        builder.Writeln();
        builder.ParagraphFormat.ClearFormatting();
      }
      else
      {
        //we have to remember that nothing was inserted.
        bibliographyHeadingInserted = false;
      }
    }

    //check if bibliography style was already defined
    var bibliographyStyle = builder.Document.Styles[ $"Citavi {Strings.Bibliography}" ];
    if ( bibliographyStyle == null )
    {
      bibliographyStyle = CreateBibliographyStyle( builder, citationManager );
    }

    //try use active grouping
    if ( citationManager.GroupingSet == null )
      citationManager.GroupingSet = citationManager.ProjectActiveBibliographyGroupingSet;

    // Subheading styles must exist before grouping, because ComposeGroupingResults looks them up
    // by name and level.
    if ( citationManager.GroupingSet != null && citationManager.GroupingResults != null )
    {
      //here we create bibliography subheading styles
      foreach ( var level in citationManager.GroupingResults.TraverseHierarchy( g => g.HasResults, g => g.Results ).Select( result => result.Level ).Distinct().OrderBy( level => level ) )
      {
        CreateBibliographySubheadingStyle( builder, level );
      }

      ComposeGroupingResults( citationManager, citationManager.GroupingResults, builder, bibliographyStyle, ref bibliographyHeadingInserted, textUnitPostProcessor );
    }
    else
    {
      //ATTENTION! We must clear the formatting here, because the input documents maybe have default formatting from their character
      //styles that are inherited from the base style. In bibliographies, these formattings conflict with these of the “Citavi Bibliography“ paragraph style,
      //so we clear the formatting and then assign the “Citavi Bibliography” style to be sure that we have valid formatting in each bibliography.
      builder.Font.ClearFormatting();
      builder.ParagraphFormat.ClearFormatting();
      builder.ParagraphFormat.Style = bibliographyStyle;

      ComposeBibliographyCitations( citationManager, citationManager.BibliographyCitations, builder, textUnitPostProcessor );
    }
  }

  private static void ComposeBibliographyCitations( CitationManager citationManager, IEnumerable<BibliographyCitation> citations, DocumentBuilder builder,
                                                   Action<IEnumerable<ITextUnit>> textUnitPostProcessor = null )
  {
    //some aliases to make the code more readable
    var ruleSet = citationManager.CitationStyle.BibliographyRuleSet;

    // The count lets the last citation go without a trailing paragraph break; skipped NoBib
    // citations still count towards it.
    var citationsCount = citations.Count();
    TextUnitCollection textUnits;
    var index = -1;

    foreach ( var citation in citations )
    {
      index++;
      if ( citation.NoBib.GetValueOrDefault( false ) )
        continue;

      //ATTENTION! This run separates the numbering and the bibliographic entry. Text formatting like emphasis did not
      // work if this run is missing!
      if ( builder.CurrentParagraph.Runs.Count == 0 )
      {
        var run = new Run( builder.Document );
        builder.CurrentParagraph.Runs.Add( run );
      }
      // Writing continues at the last run, so numbering and entry text stay in the same paragraph.
      builder.MoveTo( builder.CurrentParagraph.Runs[ builder.CurrentParagraph.Runs.Count - 1 ] );

      switch ( ruleSet.ListFormat )
      {
        case CitationStyleListFormat.OrderedList:
          // If the number comes back empty, only the segregating text is written.
          var currentNumber = NumeralSystemConverter.IntToString( citation.IndexInBibliography.MainIndex, ruleSet.MainIndexNumeralSystem,
                                                                  ruleSet.MainIndexMinimumLength, ruleSet.MainIndexFillMinimumLengthWith );

          if ( !string.IsNullOrEmpty( currentNumber ) )
          {
            if ( !string.IsNullOrEmpty( ruleSet.MainIndexLeadingText ) )
            {
              //we print leading text and its formatting, if both are set
              builder.Emit( ruleSet.MainIndexLeadingTextFontStyle );
              builder.Emit( ruleSet.MainIndexLeadingText );
            }

            builder.Emit( ruleSet.MainIndexFontStyle );
            builder.Emit( currentNumber );

            if ( !string.IsNullOrEmpty( ruleSet.MainIndexTrailingText ) )
            {
              //we print trailing text and its formatting, if both are set
              builder.Emit( ruleSet.MainIndexTrailingTextFontStyle );
              builder.Emit( ruleSet.MainIndexTrailingText );
            }
          }

          //ATTENTION: We have to clear the formatting here because of unwanted artifacts (bold segregating text in the
          // APA example)
          builder.Font.ClearFormatting();
          builder.Emit( ruleSet.MainIndexSegregatingText );
          break;

        case CitationStyleListFormat.UnorderedList:
          if ( !string.IsNullOrEmpty( ruleSet.UnorderedListLeadingText ) )
          {
            builder.Emit( ruleSet.UnorderedListLeadingText );
            builder.Emit( ruleSet.UnorderedListSegregatingText );
          }
          break;
      }

      // if we have more than one reference in a bibliography, we must nest them according to Citavi Guide 13
      if ( citation.HasMergedReferences )
      {
        // The first merged reference gets the identifier for index 0, and each later one is
        // prefixed with a space and its own identifier.
        var characterIdentifierString = Reference.GetCharIdentifier( 0 ) + ") ";
        builder.Emit( characterIdentifierString );
      }

      //here we continue with the main reference
      textUnits = citation.GetTextUnits();
      textUnitPostProcessor?.Invoke( textUnits );
      builder.Emit( textUnits );

      if ( citation.HasMergedReferences )
      {
        for ( var i = 1; i < citation.MergedReferences.Count; i++ )
        {
          var characterIdentifierString = " " + Reference.GetCharIdentifier( i ) + ") ";
          builder.Emit( characterIdentifierString );

          // Every further merged reference is formatted as its own bibliography citation and then
          // appended to the same paragraph.
          textUnits = new BibliographyCitation( citationManager, citation.MergedReferences[ i ], false ).GetTextUnits();
          textUnitPostProcessor?.Invoke( textUnits );
          builder.Emit( textUnits );
        }
      }

      // A NoBib citation in last place means the previous entry has already ended with a paragraph
      // break.
      if ( index < citationsCount - 1 )
        builder.Writeln();
    }
  }

  /// <summary>
  /// Walks the group tree depth-first; followsCaption is passed by ref so a group's state carries
  /// on to its siblings and children.
  /// </summary>
  private static void ComposeGroupingResults( CitationManager citationManager, List<BibliographyGroupingResult> results, DocumentBuilder builder,
                                             Style bibliographyStyle, ref bool followsCaption, Action<IEnumerable<ITextUnit>> textUnitPostProcessor = null )
  {
    foreach ( var result in results )
    {
      //if the group result has a caption, print bold caption
      if ( !string.IsNullOrEmpty( result.Caption ) )
      {
        var bibHeading = builder.Document.Styles[ $"Citavi {Strings.BibliographySubheading} {result.Level}" ];
        builder.ParagraphFormat.Style = bibHeading;
        builder.Write( result.Caption );
        builder.Font.ClearFormatting();
        builder.Writeln();
      }
      else
      {
        //if there could be no caption, we must print an additional line break to separate the
        //bibliography entries from the previous entries
        if ( !followsCaption )
          builder.Writeln();
      }

      var hasCitations = result.Citations.Any();
      // A group without citations leaves the next group directly after the caption, so no extra
      // blank line is added.
      followsCaption = !hasCitations;

      //if the group has citations print the refs
      if ( hasCitations )
      {
        builder.ParagraphFormat.Style = bibliographyStyle;
        ComposeBibliographyCitations( citationManager, result.Citations, builder, textUnitPostProcessor );
        builder.Font.ClearFormatting();
        builder.Writeln();
      }

      //if the group has results in its results, handle them recursivly
      if ( result.HasResults )
        ComposeGroupingResults( citationManager, result.Results, builder, bibliographyStyle, ref followsCaption, textUnitPostProcessor );
    }
  }

  internal override IEnumerable<CitationDocument> GetCitationDocuments() => new List<CitationDocument>() { AsposeWordsCitationDocument };

  public override void Format( BackgroundWorker backgroundWorker = null )
  {
    var currentCount = 0;
    var maximumCount = AsposeWordsPlaceholders.Count;

    if ( maximumCount == 0 )
      return;

    //make sure our citation manager was initialized properly
    RefreshCitationManagerInternal( backgroundWorker, null, null );

    //emit all placeholders
    foreach ( var placeholder in AsposeWordsPlaceholders )
    {
      placeholder.Emit();
      //report progress only if possible
      if ( backgroundWorker != null && backgroundWorker.WorkerReportsProgress )
      {
        currentCount++;
        // Progress as a percentage, for example 3 of 8 placeholders gives 37.5, reported as 37.
        var progress = currentCount / ( float )maximumCount * 100;
        backgroundWorker.ReportProgressSafe( (int)progress );
      }
    }

    //compose bibliography if there are non-recurring references
    if ( CitationManager.BibliographyCitations.Any() )
    {
      // The bibliography is appended with the first placeholder's builder; all entries are assumed
      // to share one document.
      ComposeBibliography( AsposeWordsPlaceholders[ 0 ].AsposeWordsEntry.DocumentBuilder, CitationManager );
    }
  }

  #endregion
}
