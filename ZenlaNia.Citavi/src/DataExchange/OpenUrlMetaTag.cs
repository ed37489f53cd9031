/*
 * Renders one OpenURL key/value fragment for a reference, selected by an OpenUrlMetaTagType.
 * ToString reads the matching reference field and may rename the key. It returns
 * "&rft.<key>=<value>" with the lowercased enum name as key and a URL-encoded value, or an info:
 * identifier for DOI and PubMed ids; an empty value yields an empty string.
 */
using System.Linq;
using System.Web;

namespace ZenlaNia.Citavi.DataExchange
{
  internal class OpenUrlMetaTag
  {
    internal OpenUrlMetaTag(OpenUrlMetaTagType metaTagType)
    {
      MetaTagType = metaTagType;
    }

    OpenUrlMetaTagType MetaTagType { get; set; }

    #region internal methods

    internal string ToString(Reference reference, bool openUrlVersion10)
    {
      var value = string.Empty;
      var metaTag = MetaTagType.ToString();
      switch (MetaTagType)
      {
        case OpenUrlMetaTagType.Artnum:
          value = reference.Number;
          break;
        // Patent-only tags return an empty string for any other reference type.
        case OpenUrlMetaTagType.Applnumber:
          if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Patent)
            return string.Empty;
          value = reference.SpecificField5;
          break;
        case OpenUrlMetaTagType.Applcc:
          if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Patent)
            return string.Empty;
          value = reference.SpecificField4;
          break;
        // Only the first entry of the authors, editors and organizations list is used.
        case OpenUrlMetaTagType.Aulast:
          if (reference.AuthorsOrEditorsOrOrganizations.Any())
            value = reference.AuthorsOrEditorsOrOrganizations[0].LastName;
          break;
        case OpenUrlMetaTagType.Aufirst:
          if (reference.AuthorsOrEditorsOrOrganizations.Any())
            value = reference.AuthorsOrEditorsOrOrganizations[0].FirstName;
          break;
        case OpenUrlMetaTagType.Atitle:
          value = reference.Title;
          break;
        case OpenUrlMetaTagType.Date:
          var date = reference.DateForSorting;
          if (date != null)
          {
            // A date other than January 1 is sent in full, e.g. 2019-03-05 stays "2019-03-05",
            // while 2019-01-01 sends only "2019".
            if (date.Value.Month != 1 || date.Value.Day != 1)
              value = date.Value.ToString("yyyy-MM-dd");
            else // For backward compatibility send only the year if the complete date is only a YearResolved
              value = date.Value.Year.ToString();
          }
          else
            value = reference.YearResolved;
          break;
        case OpenUrlMetaTagType.Eissn:
          if (reference.Periodical != null)
            value = reference.Periodical.Issn;
          break;
        case OpenUrlMetaTagType.Epage:
          // The end page is sent only when the page range's text is non-empty.
          value = string.IsNullOrEmpty(reference.PageRange.ToString()) ? string.Empty : reference.PageRange.EndPage.ToString();
          break;
        // Reference types not listed here get no genre tag.
        case OpenUrlMetaTagType.Genre:
          switch (reference.ReferenceType.ReferenceTypeId)
          {
            case ReferenceTypeId.JournalArticle:
            case ReferenceTypeId.NewspaperArticle:
              value = "article";
              break;
            case ReferenceTypeId.Patent:
              value = "patent";
              break;
            case ReferenceTypeId.Thesis:
              value = "dissertation";
              break;
            case ReferenceTypeId.Book:
            case ReferenceTypeId.BookEdited:
            case ReferenceTypeId.CollectedWorks:
              value = "book";
              break;
          }
          break;
        // Falls back to the periodical's EISSN when it has no ISSN.
        case OpenUrlMetaTagType.Issn:
          if (reference.Periodical != null)
          {
            value = reference.Periodical.Issn;
            if (string.IsNullOrEmpty(value))
              value = reference.Periodical.Eissn;
          }
          break;
        case OpenUrlMetaTagType.Isbn:
          // Keeps only digits and x or X, so "978-3-16-148410-0" gives "9783161484100". If nothing
          // remains, the parent reference's ISBN is used as stored.
          value = System.Text.RegularExpressions.Regex.Replace(reference.Isbn.InputString, @"[^\dx]", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (string.IsNullOrEmpty(value) && reference.ParentReference != null && !string.IsNullOrWhiteSpace(reference.ParentReference.Isbn))
            value = reference.ParentReference.Isbn;
          break;
        case OpenUrlMetaTagType.Issue:
          // For patents the key becomes "number"; in every case the value is the reference number.
          if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Patent)
          {
            value = reference.Number;
            metaTag = "number";
          }
          value = reference.Number;
          break;
        // The key stays "jtitle" in the 1.0 form and becomes "title" in the 0.1 form.
        case OpenUrlMetaTagType.jtitle:
          if (reference.Periodical != null)
          {
            value = reference.Periodical.Name;
            if (!openUrlVersion10)
              metaTag = "title";
          }
          break;
        // Gives "start-end", or whichever page is present alone, e.g. start 12 and end 34 give
        // "12-34".
        case OpenUrlMetaTagType.Pages:
          var pages = "";
          if (!string.IsNullOrEmpty(reference.PageRange.StartPage.PrettyString))
          {
            pages = reference.PageRange.StartPage.PrettyString;
          }
          if (!string.IsNullOrEmpty(reference.PageRange.EndPage.PrettyString))
          {
            if (pages == "")
            {
              pages = reference.PageRange.EndPage.PrettyString;
            }
            else
            {
              pages = pages + "-" + reference.PageRange.EndPage.PrettyString;
            }
          }
          value = pages;
          break;
        case OpenUrlMetaTagType.Prioritydate:
          if (reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Patent)
            return string.Empty;
          value = reference.SpecificField6;
          break;
        case OpenUrlMetaTagType.Spage:
          value = string.IsNullOrEmpty(reference.PageRange.StartPage.ToString()) ? string.Empty : reference.PageRange.StartPage.ToString();
          break;
        case OpenUrlMetaTagType.Stitle:
          if (reference.Periodical != null)
            value = reference.Periodical.StandardAbbreviation;
          break;
        // Sends the parent reference's title; the reference's own title goes out under Atitle.
        case OpenUrlMetaTagType.Title:
          if (reference.ParentReference != null)
            value = reference.ParentReference.Title;
          break;
        case OpenUrlMetaTagType.Volume:
          value = reference.Volume;
          break;
        case OpenUrlMetaTagType.Doi:
          value = reference.Doi;
          break;
        case OpenUrlMetaTagType.PMID:
          value = reference.PubMedId;
          break;
      }
      // An empty value drops the tag entirely, so no bare "&key=" appears.
      if (string.IsNullOrEmpty(value))
        return string.Empty;

      // HttpUtility.UrlEncode escapes '/' as well, e.g. DOI "10.1000/xyz" gives
      // "&rft_id=info:doi/10.1000%2fxyz".
      if (MetaTagType == OpenUrlMetaTagType.PMID)
      {
        return $"&rft_id=info:pmid/{HttpUtility.UrlEncode(value)}";
      }
      else if (MetaTagType == OpenUrlMetaTagType.Doi)
      {
        return $"&rft_id=info:doi/{HttpUtility.UrlEncode(value)}";
      }
      else
      { 
        // The key is the lowercased enum name, e.g. Spage with page 5 gives "&rft.spage=5"; the
        // OpenUrl caller strips "rft." for the 0.1 form.
        return $"&rft.{metaTag.ToLower()}={HttpUtility.UrlEncode(value)}";
      }
    }

    #endregion internal methods
  }
}
