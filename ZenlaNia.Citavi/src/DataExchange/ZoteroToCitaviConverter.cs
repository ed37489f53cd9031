using System;
using System.Globalization;
using System.Text.RegularExpressions;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange;

/// <summary>
/// Maps Zotero item data transfer objects to Citavi reference properties.
/// </summary>
public static class ZoteroToCitaviConverter
{
  static readonly Regex _yearRegex = new Regex(@"\b(1[0-9]{3}|20[0-9]{2})\b", RegexOptions.Compiled);

  /// <summary>
  /// Maps a Zotero item type (e.g. "journalArticle", "bookSection") to a Citavi <see cref="ReferenceType"/>.
  /// </summary>
  /// <returns>The corresponding <see cref="ReferenceType"/>, or <see cref="ReferenceType.Unknown"/> if not recognized.</returns>
  public static ReferenceType MapReferenceType(string zoteroType)
  {
    if (string.IsNullOrWhiteSpace(zoteroType))
      return ReferenceType.Unknown;

    switch (zoteroType.ToLowerInvariant())
    {
      case "journalarticle":
        return ReferenceType.JournalArticle;
      case "book":
        return ReferenceType.Book;
      case "booksection":
      case "encyclopediaarticle":
      case "dictionaryentry":
        return ReferenceType.Contribution;
      case "conferencepaper":
        return ReferenceType.ConferenceProceedings;
      case "thesis":
        return ReferenceType.Thesis;
      case "webpage":
      case "blogpost":
      case "forumpost":
        return ReferenceType.InternetDocument;
      case "newspaperarticle":
      case "magazinearticle":
        return ReferenceType.NewspaperArticle;
      case "patent":
        return ReferenceType.Patent;
      case "report":
        return ReferenceType.UnpublishedWork;
      case "manuscript":
        return ReferenceType.Manuscript;
      case "case":
        return ReferenceType.CourtDecision;
      case "statute":
      case "bill":
        return ReferenceType.StatuteOrRegulation;
      case "film":
      case "tvbroadcast":
        return ReferenceType.Movie;
      case "videorecording":
      case "audiorecording":
      case "podcast":
      case "radiobroadcast":
        return ReferenceType.AudioOrVideoDocument;
      case "computerprogram":
        return ReferenceType.ComputerProgram;
      case "presentation":
      case "hearing":
        return ReferenceType.Lecture;
      case "letter":
      case "email":
        return ReferenceType.PersonalCommunication;
      case "interview":
        return ReferenceType.InterviewMaterial;
      case "map":
        return ReferenceType.Map;
      default:
        // Unrecognized types are logged with their original spelling so new values can be found
        // later; blank input returns Unknown without logging.
        Telemetry.TrackTrace("Unknown Zotero item type", SeverityLevel.Verbose, ("ItemType", zoteroType));
        return ReferenceType.Unknown;
    }
  }

  /// <summary>
  /// Maps a Zotero creator type to the role the person gets in the reference. Authors and
  /// program authors are authors, editors and series editors editors, translators translators,
  /// every other creator (contributor, reviewed author, …) a collaborator.
  /// </summary>
  public static PersonRole MapCreatorRole(string creatorType)
  {
    switch ((creatorType ?? string.Empty).ToLowerInvariant())
    {
      case "":
      case "author":
      case "programmer":
      case "inventor":
      case "director":
      case "presenter":
      case "interviewee":
        return PersonRole.Author;
      case "editor":
      case "serieseditor":
      case "bookauthor":
        return PersonRole.Editor;
      case "translator":
        return PersonRole.Translator;
      default:
        return PersonRole.Collaborator;
    }
  }

  /// <summary>
  /// Creates a Citavi Person from a Zotero creator: first and last name, or the single name
  /// field of a body or organization, which becomes the last name.
  /// </summary>
  /// <returns>A new Citavi Person, or null if the creator has no name.</returns>
  public static Person CreatePerson(Project project, ZoteroCreatorDto creator)
  {
    if (creator == null)
      return null;

    var lastName = (creator.LastName ?? creator.Name ?? string.Empty).Trim();
    if (lastName.Length == 0)
      return null;

    return new Person(project)
    {
      FirstName = (creator.FirstName ?? string.Empty).Trim(),
      LastName = lastName
    };
  }

  /// <summary>
  /// Parses a Zotero pages string ("1-10", "42") into a Citavi PageRange.
  /// </summary>
  public static PageRange ParsePageRange(string pagesString)
  {
    if (string.IsNullOrWhiteSpace(pagesString))
      return PageRange.Empty;

    return PageRange.Empty.Update(pagesString);
  }

  /// <summary>
  /// The year of a Zotero date, which is free text ("2019", "2019-05-03", "May 2019").
  /// </summary>
  /// <returns>The year, or an empty string when the date holds none.</returns>
  public static string ParseYear(string date)
  {
    if (string.IsNullOrWhiteSpace(date))
      return string.Empty;

    var match = _yearRegex.Match(date);
    return match.Success ? match.Value : string.Empty;
  }

  /// <summary>
  /// Reads a Zotero date such as the access date ("2019-05-03 12:30:00", "2019-05-03T12:30:00Z").
  /// </summary>
  /// <returns>The date, or null when it cannot be read.</returns>
  public static DateTime? ParseDate(string date)
  {
    if (string.IsNullOrWhiteSpace(date))
      return null;

    if (DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var result))
      return result;

    return null;
  }
}
