/*
 * Compares two references property by property and collects the descriptor of each checked
 * property whose values differ, and resolves localized display names for these descriptors.
 * GetDifferences runs a fixed sequence of checks: ordinal string comparisons for plain fields, an
 * optional cleaned comparison for text fields, count-then-position checks for lists, and
 * delegation to the other descriptor classes' GetDifferences for nested entities. The
 * GetNameLocalized overloads funnel into two routes. One is a culture-aware name taken from
 * resources or from a shared entity descriptor; the other, for custom fields, is the label stored
 * in the project settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Metadata
{
  public sealed partial class ReferencePropertyDescriptor : CitaviPropertyDescriptor<Reference>
  {
    #region Methods

    /// <summary>
    /// Builds the list of differing property descriptors in the order the checks below run, so
    /// callers get a stable order. Each check adds its own descriptor at most once, so the result
    /// holds no duplicates, and it is empty when every checked value matches. The comparison is not
    /// symmetric in cost: nested entities and the parent reference are compared recursively, so
    /// deep parent chains mean repeated full comparisons.
    /// </summary>
    public static List<ReferencePropertyDescriptor> GetDifferences(Reference x, Reference y, CheckReferenceDifferenceOptions options)
    {
      #region Invariant

      if (x == null) throw new ArgumentNullException(nameof(x));
      if (y == null) throw new ArgumentNullException(nameof(y));

      // A missing options object is replaced by a default-constructed one, so the rest of the
      // method can read options without null checks.
      if (options == null)
        options = new CheckReferenceDifferenceOptions();

      #endregion Invariant

      var result = new List<ReferencePropertyDescriptor>();

      #region Abstract

      // A text field counts as different if the strings still differ after Clean(false) on both
      // sides. When AllowCleaningOfControlChars is false, a raw ordinal difference also counts.
      // For example, two texts that differ only in characters Clean(false) removes are reported
      // when the option is false and ignored when it is true. The same pattern is used for every
      // cleaned text field below.
      if ((!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._abstract._valueData.TextText, y._abstract._valueData.TextText) != 0)
          || string.CompareOrdinal(x._abstract._valueData.TextText.Clean(false), y._abstract._valueData.TextText.Clean(false)) != 0)
        result.Add(Abstract);

      if ((!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._abstract._valueData.TextHtml, y._abstract._valueData.TextHtml) != 0)
          || string.CompareOrdinal(x._abstract._valueData.TextHtml.Clean(false), y._abstract._valueData.TextHtml.Clean(false)) != 0)
      {
        // When one side's HTML is null or empty, a difference is reported only if the other side
        // has real content according to HasHtmlContent. Empty HTML against HTML that
        // HasHtmlContent rejects is therefore treated as equal. When both sides are non-empty, any
        // difference that got past the comparison above is reported.
        if (string.IsNullOrEmpty(x._abstract._valueData.TextHtml))
        {
          if (y._abstract._valueData.TextHtml.HasHtmlContent())
            result.Add(AbstractHtml);
        }
        else if (string.IsNullOrEmpty(y._abstract._valueData.TextHtml))
        {
          if (x._abstract._valueData.TextHtml.HasHtmlContent())
            result.Add(AbstractHtml);
        }
        else
        {
          result.Add(AbstractHtml);
        }
      }

      // Text complexity is compared as a plain value, with no cleaning option involved.
      if (x._abstract.TextComplexity != y._abstract.TextComplexity)
        result.Add(AbstractComplexity);

      if ((!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._abstract._valueData.TextRtf, y._abstract._valueData.TextRtf) != 0)
          || string.CompareOrdinal(x._abstract._valueData.TextRtf.Clean(false), y._abstract._valueData.TextRtf.Clean(false)) != 0)
      {
        // RTF uses the same empty-side rule as HTML, but with HasRtfContent deciding whether the
        // non-empty side really holds content.
        if (string.IsNullOrEmpty(x._abstract._valueData.TextRtf))
        {
          if (y._abstract._valueData.TextRtf.HasRtfContent())
            result.Add(AbstractRtf);
        }
        else if (string.IsNullOrEmpty(y._abstract._valueData.TextRtf))
        {
          if (x._abstract._valueData.TextRtf.HasRtfContent())
            result.Add(AbstractRtf);
        }
        else
        {
          result.Add(AbstractRtf);
        }
      }

      // The recorded source text format is checked separately, so two abstracts with equal text
      // but a different format flag still count as differing.
      if (x._abstract._valueData.TextSourceTextFormat != y._abstract._valueData.TextSourceTextFormat)
        result.Add(AbstractSourceTextFormat);

      #endregion Abstract

      // Plain string fields use CompareOrdinal, which is case- and culture-sensitive at the
      // character level and treats null and empty as different values.
      if (string.CompareOrdinal(x._valueData.AccessDate, y._valueData.AccessDate) != 0)
        result.Add(AccessDate);

      if (string.CompareOrdinal(x._valueData.Additions, y._valueData.Additions) != 0)
        result.Add(Additions);

      if ((!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._valueData.Affiliation, y._valueData.Affiliation) != 0)
          || string.CompareOrdinal(x._valueData.Affiliation.Clean(false), y._valueData.Affiliation.Clean(false)) != 0)
        result.Add(Affiliation);

      if (string.CompareOrdinal(x._valueData.ArxivId, y._valueData.ArxivId) != 0)
        result.Add(ArxivId);

      #region Authors

      // Person lists are compared by count first. With equal counts, entries are paired by
      // position, so the same people in a different order count as a difference whenever a pair's
      // person details differ.
      if (x._authors.Count != y._authors.Count)
        result.Add(Authors);
      else
        for (int i = 0; i < x._authors.Count; i++)
        {
          var authorX = x._authors[i];
          var authorY = y._authors[i];

          // Pairs that == reports as equal skip the deep person comparison; only unequal pairs go
          // through PersonPropertyDescriptor.GetDifferences.
          if (authorX == authorY) continue;

          if (PersonPropertyDescriptor.GetDifferences(authorX, authorY).Any())
          {
            // One differing pair is enough to flag the whole list, so the loop stops here and
            // Authors is added only once.
            result.Add(Authors);
            break;
          }
        }

      #endregion Authors

      if (string.CompareOrdinal(x._valueData.BibTeXKey, y._valueData.BibTeXKey) != 0)
        result.Add(BibTeXKey);

      #region Categories

      // Unlike the person lists, categories are compared independently of order. Both sides are
      // copied with ToList and sorted, so the references' own category collections are never
      // reordered. Matching then relies on the categories' own sort order to line up corresponding
      // entries.
      if (x._categories.Count != y._categories.Count)
        result.Add(Categories);
      else
      {
        var xCategories = x._categories.ToList();
        xCategories.Sort();

        var yCategories = y._categories.ToList();
        yCategories.Sort();

        for (int i = 0; i < xCategories.Count; i++)
        {
          var xCategory = xCategories[i];
          var yCategory = yCategories[i];

          if (xCategory == yCategory) continue;

          if (CategoryPropertyDescriptor.GetDifferences(xCategory, yCategory).Any())
          {
            result.Add(Categories);
            break;
          }
        }
      }

      #endregion Categories

      if (string.CompareOrdinal(x._valueData.CitationKey, y.CitationKey) != 0)
        result.Add(CitationKey);

      if (x._valueData.CitationKeyUpdateType != y._valueData.CitationKeyUpdateType)
        result.Add(CitationKeyUpdateType);

      #region Collaborators

      if (x._collaborators.Count != y._collaborators.Count)
        result.Add(Collaborators);
      else
        for (int i = 0; i < x._collaborators.Count; i++)
        {
          var collaboratorX = x._collaborators[i];
          var collaboratorY = y._collaborators[i];

          if (collaboratorX == collaboratorY) continue;

          if (PersonPropertyDescriptor.GetDifferences(collaboratorX, collaboratorY).Any())
          {
            result.Add(Collaborators);
            break;
          }
        }

      #endregion Collaborators

      // The cover path is checked only in the Normal and Smart modes; any other mode value skips
      // the cover path comparison entirely.
      switch (options.LinkedResourceComparisonMode)
      {
        case LinkedResourceComparisonMode.Normal:
          // In Normal mode, two empty cover paths are treated as equal and skipped. Otherwise the
          // paths differ if only one side has a path, or if Equals reports a difference.
          if (!LinkedResource.IsNullOrEmpty(x._coverPath) || !LinkedResource.IsNullOrEmpty(y._coverPath))
            if (LinkedResource.IsNullOrEmpty(x._coverPath) || LinkedResource.IsNullOrEmpty(y._coverPath) || (!x._coverPath.Equals(y._coverPath)))
              result.Add(CoverPath);
          break;
        case LinkedResourceComparisonMode.Smart:
          // Smart mode leaves the whole equality decision, including empty and null paths, to
          // LinkedResource.IsEqualSmart.
          if (!LinkedResource.IsEqualSmart(x._coverPath, y._coverPath))
            result.Add(CoverPath);
          break;
      }

      // The nine custom fields are compared as raw ordinal strings, without the cleaning option.
      if (string.CompareOrdinal(x._valueData.CustomField1, y._valueData.CustomField1) != 0)
        result.Add(CustomField1);

      if (string.CompareOrdinal(x._valueData.CustomField2, y._valueData.CustomField2) != 0)
        result.Add(CustomField2);

      if (string.CompareOrdinal(x._valueData.CustomField3, y._valueData.CustomField3) != 0)
        result.Add(CustomField3);

      if (string.CompareOrdinal(x._valueData.CustomField4, y._valueData.CustomField4) != 0)
        result.Add(CustomField4);

      if (string.CompareOrdinal(x._valueData.CustomField5, y._valueData.CustomField5) != 0)
        result.Add(CustomField5);

      if (string.CompareOrdinal(x._valueData.CustomField6, y._valueData.CustomField6) != 0)
        result.Add(CustomField6);

      if (string.CompareOrdinal(x._valueData.CustomField7, y._valueData.CustomField7) != 0)
        result.Add(CustomField7);

      if (string.CompareOrdinal(x._valueData.CustomField8, y._valueData.CustomField8) != 0)
        result.Add(CustomField8);

      if (string.CompareOrdinal(x._valueData.CustomField9, y._valueData.CustomField9) != 0)
        result.Add(CustomField9);

      if (string.CompareOrdinal(x._valueData.Date, y._valueData.Date) != 0)
        result.Add(Date);

      if (string.CompareOrdinal(x._valueData.Date2, y._valueData.Date2) != 0)
        result.Add(Date2);

      if (string.CompareOrdinal(x._valueData.Doi, y._valueData.Doi) != 0)
        result.Add(Doi);

      if (string.CompareOrdinal(x._valueData.Edition, y._valueData.Edition) != 0)
        result.Add(Edition);

      #region Editors

      if (x._editors.Count != y._editors.Count)
        result.Add(Editors);
      else
        for (int i = 0; i < x._editors.Count; i++)
        {
          var editorX = x._editors[i];
          var editorY = y._editors[i];

          if (editorX == editorY) continue;

          if (PersonPropertyDescriptor.GetDifferences(editorX, editorY).Any())
          {
            result.Add(Editors);
            break;
          }
        }

      #endregion Editors

      #region Evaluation

      // Evaluation repeats the abstract's text, HTML, complexity, RTF and format checks field for
      // field, each with its own descriptor.
      if ((!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._evaluation._valueData.TextText, y._evaluation._valueData.TextText) != 0)
          || string.CompareOrdinal(x._evaluation._valueData.TextText.Clean(false), y._evaluation._valueData.TextText.Clean(false)) != 0)
        result.Add(Evaluation);

      if ((!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._evaluation._valueData.TextHtml, y._evaluation._valueData.TextHtml) != 0)
          || string.CompareOrdinal(x._evaluation._valueData.TextHtml.Clean(false), y._evaluation._valueData.TextHtml.Clean(false)) != 0)
      {
        if (string.IsNullOrEmpty(x._evaluation._valueData.TextHtml))
        {
          if (y._evaluation._valueData.TextHtml.HasHtmlContent())
            result.Add(EvaluationHtml);
        }
        else if (string.IsNullOrEmpty(y._evaluation._valueData.TextHtml))
        {
          if (x._evaluation._valueData.TextHtml.HasHtmlContent())
            result.Add(EvaluationHtml);
        }
        else
        {
          result.Add(EvaluationHtml);
        }
      }

      if (x.Evaluation.TextComplexity != y.Evaluation.TextComplexity)
        result.Add(EvaluationComplexity);

      if ((!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._evaluation._valueData.TextRtf, y._evaluation._valueData.TextRtf) != 0)
          || string.CompareOrdinal(x._evaluation._valueData.TextRtf.Clean(false), y._evaluation._valueData.TextRtf.Clean(false)) != 0)
      {
        if (string.IsNullOrEmpty(x._evaluation._valueData.TextRtf))
        {
          if (y._evaluation._valueData.TextRtf.HasRtfContent())
            result.Add(EvaluationRtf);
        }
        else if (string.IsNullOrEmpty(y._evaluation._valueData.TextRtf))
        {
          if (x._evaluation._valueData.TextRtf.HasRtfContent())
            result.Add(EvaluationRtf);
        }
        else
        {
          result.Add(EvaluationRtf);
        }
      }

      if (x.Evaluation.TextSourceTextFormat != y.Evaluation.TextSourceTextFormat)
        result.Add(EvaluationSourceTextFormat);

      #endregion Evaluation

      #region Groups

      // Groups follow the positional list rule, delegating pair checks to GroupPropertyDescriptor.
      if (x._groups.Count != y._groups.Count)
        result.Add(Groups);
      else
        for (int i = 0; i < x._groups.Count; i++)
        {
          var groupX = x._groups[i];
          var groupY = y._groups[i];

          if (groupX == groupY) continue;

          if (GroupPropertyDescriptor.GetDifferences(groupX, groupY).Any())
          {
            result.Add(Groups);
            break;
          }
        }

      #endregion Groups

      // The two label flags are booleans and are compared directly.
      if (x._valueData.HasLabel1 != y._valueData.HasLabel1)
        result.Add(HasLabel1);

      if (x._valueData.HasLabel2 != y._valueData.HasLabel2)
        result.Add(HasLabel2);

      // The ISBN is compared by its InputString, the text held in the ISBN value, using an ordinal
      // comparison.
      if (string.CompareOrdinal(x._valueData.Isbn.InputString, y._valueData.Isbn.InputString) != 0)
        result.Add(Isbn);

      #region Keywords

      // Keywords are matched by position, not sorted like categories, so reordering them counts as
      // a difference when the pairs differ.
      if (x._keywords.Count != y._keywords.Count)
        result.Add(Keywords);
      else
        for (int i = 0; i < x._keywords.Count; i++)
        {
          var keywordX = x._keywords[i];
          var keywordY = y._keywords[i];

          if (keywordX == keywordY) continue;

          if (KeywordPropertyDescriptor.GetDifferences(keywordX, keywordY).Any())
          {
            result.Add(Keywords);
            break;
          }
        }

      #endregion Keywords

      if (string.CompareOrdinal(x._valueData.Language, y._valueData.Language) != 0)
        result.Add(Language);

      #region Locations

      // Locations use the same positional rule, delegating to LocationPropertyDescriptor.
      if (x._locations.Count != y._locations.Count)
        result.Add(Locations);
      else
        for (int i = 0; i < x._locations.Count; i++)
        {
          var locationX = x._locations[i];
          var locationY = y._locations[i];

          if (locationX == locationY) continue;

          if (LocationPropertyDescriptor.GetDifferences(locationX, locationY).Any())
          {
            result.Add(Locations);
            break;
          }
        }

      #endregion Locations

      // Notes are the only top-level free-text field here that honours the cleaning option; the
      // fields around it are compared raw.
      if ((!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0)
          || string.CompareOrdinal(x._valueData.Notes.Clean(false), y._valueData.Notes.Clean(false)) != 0)
        result.Add(Notes);

      if (string.CompareOrdinal(x._valueData.Number, y._valueData.Number) != 0)
        result.Add(Number);

      if (string.CompareOrdinal(x._valueData.NumberOfVolumes, y._valueData.NumberOfVolumes) != 0)
        result.Add(NumberOfVolumes);

      if (string.CompareOrdinal(x._valueData.OnlineAddress, y._valueData.OnlineAddress) != 0)
        result.Add(OnlineAddress);

      #region Organizations

      // Organizations are compared with PersonPropertyDescriptor, the same pair check used for
      // authors and editors.
      if (x._organizations.Count != y._organizations.Count)
        result.Add(Organizations);
      else
        for (int i = 0; i < x._organizations.Count; i++)
        {
          var organizationX = x._organizations[i];
          var organizationY = y._organizations[i];

          if (organizationX == organizationY) continue;

          if (PersonPropertyDescriptor.GetDifferences(organizationX, organizationY).Any())
          {
            result.Add(Organizations);
            break;
          }
        }

      #endregion Organizations

      if (string.CompareOrdinal(x._valueData.OriginalCheckedBy, y._valueData.OriginalCheckedBy) != 0)
        result.Add(OriginalCheckedBy);

      if (string.CompareOrdinal(x._valueData.OriginalPublication, y._valueData.OriginalPublication) != 0)
        result.Add(OriginalPublication);

      #region OthersInvolved

      // Others involved use the positional person comparison as well.
      if (x._othersInvolved.Count != y._othersInvolved.Count)
        result.Add(OthersInvolved);
      else
        for (int i = 0; i < x._othersInvolved.Count; i++)
        {
          var personX = x._othersInvolved[i];
          var personY = y._othersInvolved[i];

          if (personX == personY) continue;

          if (PersonPropertyDescriptor.GetDifferences(personX, personY).Any())
          {
            result.Add(OthersInvolved);
            break;
          }
        }

      #endregion OthersInvolved

      // Page count and page range are read through public properties and compared with !=.
      if (x.PageCount != y.PageCount)
        result.Add(PageCount);

      if (x.PageRange != y.PageRange)
        result.Add(PageRange);

      if (string.CompareOrdinal(x._valueData.ParallelTitle, y._valueData.ParallelTitle) != 0)
        result.Add(ParallelTitle);

      #region ParentReference

      // The parent reference differs when exactly one side has one. When both have one and == does
      // not report them equal, the parents are compared deeply via GetDifferences, which does not
      // receive this call's options. Any difference found there flags ParentReference.
      if (x._parentReference == null && y._parentReference != null ||
          x._parentReference != null && y._parentReference == null ||
          (
            x._parentReference != null
            && y._parentReference != null
            && x._parentReference != y._parentReference
            && GetDifferences(x._parentReference, y._parentReference).Any()
          )
         )
        result.Add(ParentReference);

      #endregion ParentReference

      #region Periodical

      // The periodical uses the same three-way null rule as the parent reference, with the deep
      // check done by PeriodicalPropertyDescriptor.
      if (x._periodical == null && y._periodical != null ||
          x._periodical != null && y._periodical == null ||
          (x._periodical != null &&
           y._periodical != null &&
           x._periodical != y._periodical &&
           PeriodicalPropertyDescriptor.GetDifferences(x._periodical, y._periodical).Any())
         )
        result.Add(Periodical);

      #endregion Periodical

      if (string.CompareOrdinal(x._valueData.PlaceOfPublication, y._valueData.PlaceOfPublication) != 0)
        result.Add(PlaceOfPublication);

      if (string.CompareOrdinal(x._valueData.PmcId, y._valueData.PmcId) != 0)
        result.Add(PmcId);

      if (string.CompareOrdinal(x._valueData.Price, y._valueData.Price) != 0)
        result.Add(Price);

      #region Publishers

      // Publishers are matched by position, with pair checks done by PublisherPropertyDescriptor.
      if (x._publishers.Count != y._publishers.Count)
        result.Add(Publishers);
      else
        for (int i = 0; i < x._publishers.Count; i++)
        {
          var publisherX = x._publishers[i];
          var publisherY = y._publishers[i];

          if (publisherX == publisherY) continue;

          if (PublisherPropertyDescriptor.GetDifferences(publisherX, publisherY).Any())
          {
            result.Add(Publishers);
            break;
          }
        }

      #endregion Publishers

      if (string.CompareOrdinal(x._valueData.PubMedId, y._valueData.PubMedId) != 0)
        result.Add(PubMedId);

      #region Quotations

      // Quotation pairs are compared by KnowledgeItemPropertyDescriptor, which receives
      // AllowCleaningOfControlChars so that nested quotation text follows the same cleaning rule
      // as the reference's own text fields.
      if (x._quotations.Count != y._quotations.Count)
        result.Add(Quotations);
      else
        for (int i = 0; i < x._quotations.Count; i++)
        {
          var assignmentX = x._quotations[i];
          var assignmentY = y._quotations[i];

          if (assignmentX == assignmentY) continue;

          if (KnowledgeItemPropertyDescriptor.GetDifferences(assignmentX, assignmentY, options.AllowCleaningOfControlChars).Any())
          {
            result.Add(Quotations);
            break;
          }
        }

      #endregion Quotations

      #region QuotationsFiltered

      // The filtered quotation list is read through the QuotationsFiltered property and checked
      // separately. A reference can therefore report QuotationsFiltered even when Quotations
      // matches, or the reverse.
      if (x.QuotationsFiltered.Count != y.QuotationsFiltered.Count)
        result.Add(QuotationsFiltered);
      else
        for (int i = 0; i < x.QuotationsFiltered.Count; i++)
        {
          var assignmentX = x.QuotationsFiltered[i];
          var assignmentY = y.QuotationsFiltered[i];

          if (assignmentX == assignmentY) continue;

          if (KnowledgeItemPropertyDescriptor.GetDifferences(assignmentX, assignmentY, options.AllowCleaningOfControlChars).Any())
          {
            result.Add(QuotationsFiltered);
            break;
          }
        }

      #endregion QuotationsFiltered

      if (x._valueData.Rating != y._valueData.Rating)
        result.Add(Rating);

      // A change of reference type is reported as its own difference, independent of the fields
      // that depend on that type.
      if (x._referenceType != y._referenceType)
        result.Add(ReferenceType);

      #region SeriesTitle

      // The series title follows the same three-way null rule, with the deep check done by
      // SeriesTitlePropertyDescriptor.
      if (x._seriesTitle == null && y._seriesTitle != null ||
          x._seriesTitle != null && y._seriesTitle == null ||
          (x._seriesTitle != null &&
           y._seriesTitle != null &&
           x._seriesTitle != y._seriesTitle &&
           SeriesTitlePropertyDescriptor.GetDifferences(x._seriesTitle, y._seriesTitle).Any())
         )
        result.Add(SeriesTitle);

      #endregion SeriesTitle

      // The short title is read through the public ShortTitle property on both sides; its update
      // type is checked on the next test.
      if (string.CompareOrdinal(x.ShortTitle, y.ShortTitle) != 0)
        result.Add(ShortTitle);

      if (x._valueData.ShortTitleUpdateType != y._valueData.ShortTitleUpdateType)
        result.Add(ShortTitleUpdateType);

      if (string.CompareOrdinal(x._valueData.SourceOfBibliographicInformation, y._valueData.SourceOfBibliographicInformation) != 0)
        result.Add(SourceOfBibliographicInformation);

      // The seven specific fields are compared as raw ordinal strings.
      if (string.CompareOrdinal(x._valueData.SpecificField1, y._valueData.SpecificField1) != 0)
        result.Add(SpecificField1);

      if (string.CompareOrdinal(x._valueData.SpecificField2, y._valueData.SpecificField2) != 0)
        result.Add(SpecificField2);

      if (string.CompareOrdinal(x._valueData.SpecificField3, y._valueData.SpecificField3) != 0)
        result.Add(SpecificField3);

      if (string.CompareOrdinal(x._valueData.SpecificField4, y._valueData.SpecificField4) != 0)
        result.Add(SpecificField4);

      if (string.CompareOrdinal(x._valueData.SpecificField5, y._valueData.SpecificField5) != 0)
        result.Add(SpecificField5);

      if (string.CompareOrdinal(x._valueData.SpecificField6, y._valueData.SpecificField6) != 0)
        result.Add(SpecificField6);

      if (string.CompareOrdinal(x._valueData.SpecificField7, y._valueData.SpecificField7) != 0)
        result.Add(SpecificField7);

      // Static ids are compared with their own CompareTo, and any non-zero result counts as a
      // difference.
      if (x._valueData.StaticIds.CompareTo(y._valueData.StaticIds) != 0)
        result.Add(StaticIds);

      if (string.CompareOrdinal(x._valueData.StorageMedium, y._valueData.StorageMedium) != 0)
        result.Add(StorageMedium);

      if (string.CompareOrdinal(x._valueData.Subtitle, y._valueData.Subtitle) != 0)
        result.Add(Subtitle);

      if (string.CompareOrdinal(x._valueData.SubtitleTagged, y._valueData.SubtitleTagged) != 0)
        result.Add(SubtitleTagged);

      #region TableOfContents

      // The table of contents repeats the abstract's five checks with its own descriptors.
      if ((!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._tableOfContents._valueData.TextText, y._tableOfContents._valueData.TextText) != 0)
          || string.CompareOrdinal(x._tableOfContents._valueData.TextText.Clean(false), y._tableOfContents._valueData.TextText.Clean(false)) != 0)
        result.Add(TableOfContents);

      if ((!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._tableOfContents._valueData.TextHtml, y._tableOfContents._valueData.TextHtml) != 0)
          || string.CompareOrdinal(x._tableOfContents._valueData.TextHtml.Clean(false), y._tableOfContents._valueData.TextHtml.Clean(false)) != 0)
      {
        if (string.IsNullOrEmpty(x._tableOfContents._valueData.TextHtml))
        {
          if (y._tableOfContents._valueData.TextHtml.HasHtmlContent())
            result.Add(TableOfContentsHtml);
        }
        else if (string.IsNullOrEmpty(y._tableOfContents._valueData.TextHtml))
        {
          if (x._tableOfContents._valueData.TextHtml.HasHtmlContent())
            result.Add(TableOfContentsHtml);
        }
        else
        {
          result.Add(TableOfContentsHtml);
        }
      }

      if (x.TableOfContents.TextComplexity != y.TableOfContents.TextComplexity)
        result.Add(TableOfContentsComplexity);

      if ((!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._tableOfContents._valueData.TextRtf, y._tableOfContents._valueData.TextRtf) != 0)
          || string.CompareOrdinal(x._tableOfContents._valueData.TextRtf.Clean(false), y._tableOfContents._valueData.TextRtf.Clean(false)) != 0)
      {
        if (string.IsNullOrEmpty(x._tableOfContents._valueData.TextRtf))
        {
          if (y._tableOfContents._valueData.TextRtf.HasRtfContent())
            result.Add(TableOfContentsRtf);
        }
        else if (string.IsNullOrEmpty(y._tableOfContents._valueData.TextRtf))
        {
          if (x._tableOfContents._valueData.TextRtf.HasRtfContent())
            result.Add(TableOfContentsRtf);
        }
        else
        {
          result.Add(TableOfContentsRtf);
        }
      }

      if (x.TableOfContents.TextSourceTextFormat != y.TableOfContents.TextSourceTextFormat)
        result.Add(TableOfContentsSourceTextFormat);

      #endregion TableOfContents

      #region Tasks

      // Tasks are matched by position, with pair checks done by TaskItemPropertyDescriptor.
      if (x._tasks.Count != y._tasks.Count)
        result.Add(Tasks);
      else
        for (int i = 0; i < x._tasks.Count; i++)
        {
          var taskX = x._tasks[i];
          var taskY = y._tasks[i];

          if (taskX == taskY) continue;

          if (TaskItemPropertyDescriptor.GetDifferences(taskX, taskY).Any())
          {
            result.Add(Tasks);
            break;
          }
        }

      #endregion Tasks

      #region Translators

      // Translators use the positional person comparison.
      if (x._translators.Count != y._translators.Count)
        result.Add(Translators);
      else
        for (int i = 0; i < x._translators.Count; i++)
        {
          var personX = x._translators[i];
          var personY = y._translators[i];

          if (personX == personY) continue;

          if (PersonPropertyDescriptor.GetDifferences(personX, personY).Any())
          {
            result.Add(Translators);
            break;
          }
        }

      #endregion Translators

      // Year and YearResolved are checked separately, so two references with the same entered year
      // can still differ in the resolved value.
      if (string.CompareOrdinal(x._valueData.Year, y._valueData.Year) != 0)
        result.Add(Year);

      if (string.CompareOrdinal(x._valueData.YearResolved, y._valueData.YearResolved) != 0)
        result.Add(YearResolved);

      if (string.CompareOrdinal(x._valueData.TextLinks, y._valueData.TextLinks) != 0)
        result.Add(TextLinks);

      if (string.CompareOrdinal(x._valueData.Title, y._valueData.Title) != 0)
        result.Add(Title);

      // The tagged title variants are checked separately from the plain ones, so a difference only
      // in tagging still gets reported.
      if (string.CompareOrdinal(x._valueData.TitleTagged, y._valueData.TitleTagged) != 0)
        result.Add(TitleTagged);

      if (string.CompareOrdinal(x._valueData.TitleInOtherLanguages, y._valueData.TitleInOtherLanguages) != 0)
        result.Add(TitleInOtherLanguages);

      if (string.CompareOrdinal(x._valueData.TitleSupplement, y._valueData.TitleSupplement) != 0)
        result.Add(TitleSupplement);

      if (string.CompareOrdinal(x._valueData.TitleSupplementTagged, y._valueData.TitleSupplementTagged) != 0)
        result.Add(TitleSupplementTagged);

      if (string.CompareOrdinal(x._valueData.TranslatedTitle, y._valueData.TranslatedTitle) != 0)
        result.Add(TranslatedTitle);

      if (string.CompareOrdinal(x._valueData.UniformTitle, y._valueData.UniformTitle) != 0)
        result.Add(UniformTitle);

      if (string.CompareOrdinal(x._valueData.Volume, y._valueData.Volume) != 0)
        result.Add(Volume);

      // The list is returned in check order, from the abstract fields down to volume.
      return result;
    }

    /// <summary>
    /// The hash depends only on PropertyId, so any two descriptors with the same id hash alike.
    /// </summary>
    public override int GetHashCode()
      => PropertyId.GetHashCode();

    /// <summary>
    /// Convenience overload that passes a null culture, which the overload below reads as using the
    /// default resource lookup.
    /// </summary>
    public string GetNameLocalized(bool shortVersion = false)
    => GetNameLocalized(shortVersion, null);

    /// <summary>
    /// Resolves a name without a reference or project, so custom fields get their generic resource
    /// name here rather than a project label.
    /// </summary>
    public override string GetNameLocalized(bool shortVersion, CultureInfo culture = null)
    {
      // Ids below 100 are shared entity properties. The id is cast to CitaviEntityPropertyId and
      // the name comes from that shared descriptor, so these ids never use the Reference resource
      // keys below.
      if ((int)PropertyId < 100)
        return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetNameLocalized(shortVersion, culture);

      if (shortVersion)
        switch (PropertyId)
        {
          // Only these three ids have a dedicated short resource, under the key
          // Reference_<PropertyId>_Short. For example, OriginalCheckedBy with shortVersion true
          // looks up Reference_OriginalCheckedBy_Short.
          case ReferencePropertyId.OriginalCheckedBy:
          case ReferencePropertyId.SourceOfBibliographicInformation:
          case ReferencePropertyId.TitleInOtherLanguages:
            // With a null culture, ResourceManager.GetString uses the current UI culture;
            // otherwise the given culture is used.
            if (culture == null)
              return Entities.ResourceManager.GetString($"{nameof(Reference)}_{PropertyId.ToString()}_Short");
            else
              return Entities.ResourceManager.GetString($"{nameof(Reference)}_{PropertyId.ToString()}_Short", culture);
        }

      // Every other case, including short requests for ids without a short resource, falls back to
      // the regular property name from ResourceHelper.
      return culture == null
        ? ResourceHelper.GetPropertyName(nameof(Reference), PropertyId.ToString())
        : ResourceHelper.GetPropertyName(nameof(Reference), PropertyId.ToString(), culture);
    }

    /// <summary>
    /// Overload that forwards to the three-argument version with a null culture.
    /// </summary>
    public override string GetNameLocalized(Reference item, bool shortVersion = false)
      => GetNameLocalized(item, shortVersion, null);

    public string GetNameLocalized(Reference item, CultureInfo culture) => GetNameLocalized(item, false, culture);

    /// <summary>
    /// Prefers the most specific name available: generic when there is no reference, the project's
    /// label for custom fields, and otherwise a name tied to the reference's type.
    /// </summary>
    public string GetNameLocalized(Reference item, bool shortVersion = false, CultureInfo culture = null)
    {
      // Without a reference there is no project or reference type to consult, so the generic name
      // is returned.
      if (item == null)
        return GetNameLocalized(shortVersion, culture);

      if (IsCustomField)
      {
        // Custom field labels come from the project settings, indexed by this descriptor, so the
        // reference must belong to a project with settings. Both shortVersion and culture are
        // ignored on this route.
        return item.Project.ProjectSettings.CustomFields[this].LabelText;
      }

      // Non-custom fields go through the overload that takes the reference type, passing along the
      // short flag and the culture.
      return GetNameLocalized(item.ReferenceType, shortVersion, culture);
    }


    /// <summary>
    /// Project-level counterpart of the reference overload. It has no reference type to go on, so
    /// non-custom fields always get the generic name.
    /// </summary>
    public string GetNameLocalized(Project project, bool shortVersion = false, CultureInfo culture = null)
    {
      if (project == null)
        return GetNameLocalized(shortVersion, culture);

      if (IsCustomField)
      {
        // As in the reference overload, the project label replaces any localized name and ignores
        // shortVersion and culture.
        return project.ProjectSettings.CustomFields[this].LabelText;
      }

      return GetNameLocalized(shortVersion, culture);
    }

    /// <summary>
    /// Convenience overload for the reference-type route that always asks for the full name.
    /// </summary>
    public string GetNameLocalized(ReferenceType referenceType, CultureInfo culture) => GetNameLocalized(referenceType, false, culture);

    #endregion Methods
  }
}
