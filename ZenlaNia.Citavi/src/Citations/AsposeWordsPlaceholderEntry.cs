/*
 * Binds a reference or knowledge item to a run in an Aspose.Words document, together with the
 * DocumentBuilder used to write there and the story range the run lives in. The knowledge-item
 * constructor also copies the page range and picks a standard prefix and suffix for the item's
 * quotation type. The paired placeholder is created on demand, and it points back to this entry.
 */
using System.Linq;
using Aspose.Words;

namespace ZenlaNia.Citavi.Citations;

internal class AsposeWordsPlaceholderEntry : PlaceholderEntry
{
  #region Fields

  private AsposeWordsPlaceholder _asposeWordsPlaceholder;

  #endregion

  #region Constructors

  internal AsposeWordsPlaceholderEntry( DocumentBuilder documentBuilder, Run run, Reference reference, StoryRangeType storyRangeType )
  {
    DocumentBuilder = documentBuilder;
    Run = run;
    Reference = reference;
    StoryRangeType = storyRangeType;
  }

  internal AsposeWordsPlaceholderEntry( DocumentBuilder documentBuilder, Run run, KnowledgeItem knowledgeItem, StoryRangeType storyRangeType )
    : this( documentBuilder, run, knowledgeItem.Reference, storyRangeType )
  {
    if ( knowledgeItem.PageRange != PageRange.Empty )
      PageRange = knowledgeItem.PageRange;

    if ( knowledgeItem.QuotationType != QuotationType.None )
    {
      StandardAffixForQuotationTypeCollection prefixRuleSet = null;
      StandardAffixForQuotationTypeCollection suffixRuleSet = null;
      // The rule sets come from the knowledge item's project citation style. BodyText and Shape
      // use the in-text rules and Footnote uses the footnote rules. Any other story range type
      // leaves both null, so no prefix or suffix is applied.
      switch ( storyRangeType )
      {
        case StoryRangeType.BodyText:
        case StoryRangeType.Shape:
          prefixRuleSet = knowledgeItem.Project.ProjectUserSettings.CitationStyle.InTextCitationRuleSet.StandardPrefixForQuotationType;
          suffixRuleSet = knowledgeItem.Project.ProjectUserSettings.CitationStyle.InTextCitationRuleSet.StandardSuffixForQuotationType;
          break;
        case StoryRangeType.Footnote:
          prefixRuleSet = knowledgeItem.Project.ProjectUserSettings.CitationStyle.FootnoteRuleSet.StandardPrefixForQuotationType;
          suffixRuleSet = knowledgeItem.Project.ProjectUserSettings.CitationStyle.FootnoteRuleSet.StandardSuffixForQuotationType;
          break;
      }

      if ( prefixRuleSet != null )
      {
        // The first matching key wins. A null or empty value leaves Prefix as it was, and the
        // suffix branch below follows the same rule.
        var itemStandardPrefix = prefixRuleSet.Where( item => item.Key == knowledgeItem.QuotationType );
        if ( itemStandardPrefix.Any() )
        {
          if ( !string.IsNullOrEmpty( itemStandardPrefix.First().Value ) )
            Prefix = itemStandardPrefix.First().Value;
        }
      }
      if ( suffixRuleSet != null )
      {
        var itemStandardSuffix = suffixRuleSet.Where( item => item.Key == knowledgeItem.QuotationType );
        if ( itemStandardSuffix.Any() )
        {
          if ( !string.IsNullOrEmpty( itemStandardSuffix.First().Value ) )
            Suffix = itemStandardSuffix.First().Value;
        }
      }
    }
  }

  #endregion

  #region Properties

  public AsposeWordsPlaceholder AsposeWordsPlaceholder
  {
    get
    {
      // The placeholder is created on first access and then reused, so Placeholder and
      // AsposeWordsPlaceholder return the same instance.
      if ( _asposeWordsPlaceholder == null )
        _asposeWordsPlaceholder = new AsposeWordsPlaceholder( this );
      return _asposeWordsPlaceholder;
    }
  }

  /// <summary>
  /// AsposeWordsPublication's constructor assigns this. Until then, the placeholder's Publication
  /// is null.
  /// </summary>
  internal AsposeWordsPublication AsposeWordsPublication { get; set; }
  public DocumentBuilder DocumentBuilder { get; private set; }
  /// <summary>
  /// The index is always 0 because each placeholder holds only this one entry.
  /// </summary>
  public override int Index => 0;
  public override Placeholder Placeholder => AsposeWordsPlaceholder;
  public Run Run { get; private set; }

  public StoryRangeType StoryRangeType { get; private set; }

  #endregion
}
