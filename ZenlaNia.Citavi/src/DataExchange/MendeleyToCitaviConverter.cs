using System;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange;

/// <summary>
/// Maps Mendeley catalog data transfer objects to Citavi reference properties.
/// </summary>
public static class MendeleyToCitaviConverter
{
  /// <summary>
  /// Maps a Mendeley document type string to a Citavi <see cref="ReferenceType"/>.
  /// </summary>
  /// <param name="mendeleyType">The Mendeley document type string (e.g. "journal", "book").</param>
  /// <returns>The corresponding <see cref="ReferenceType"/>, or <see cref="ReferenceType.Unknown"/> if not recognized.</returns>
  public static ReferenceType MapReferenceType(string mendeleyType)
  {
    if (string.IsNullOrWhiteSpace(mendeleyType))
      return ReferenceType.Unknown;

    // Matching is case-insensitive; several source types share one target, so the mapping cannot
    // be reversed.
    switch (mendeleyType.ToLowerInvariant())
    {
      case "journal":
      case "journal_article":
        return ReferenceType.JournalArticle;
      case "book":
        return ReferenceType.Book;
      case "chapter":
      case "book_section":
        return ReferenceType.Contribution;
      case "conference_proceedings":
        return ReferenceType.ConferenceProceedings;
      case "thesis":
        return ReferenceType.Thesis;
      case "webpage":
      case "web_page":
        return ReferenceType.InternetDocument;
      case "newspaper_article":
        return ReferenceType.NewspaperArticle;
      case "patent":
        return ReferenceType.Patent;
      case "report":
      case "working_paper":
        return ReferenceType.UnpublishedWork;
      case "magazine_article":
        return ReferenceType.NewspaperArticle;
      case "encyclopedia_article":
        return ReferenceType.Contribution;
      case "case":
        return ReferenceType.CourtDecision;
      case "statute":
      case "bill":
        return ReferenceType.StatuteOrRegulation;
      case "film":
      case "television_broadcast":
        return ReferenceType.Movie;
      case "computer_program":
        return ReferenceType.ComputerProgram;
      case "hearing":
        return ReferenceType.Lecture;
      default:
        // Unrecognized types are logged with their original spelling so new values can be found
        // later; blank input returns Unknown without logging.
        Telemetry.TrackTrace("Unknown Mendeley document type", SeverityLevel.Verbose, ("DocumentType", mendeleyType));
        return ReferenceType.Unknown;
    }
  }

  /// <summary>
  /// Creates a Citavi Person from Mendeley person data.
  /// </summary>
  /// <param name="project">The target Citavi project.</param>
  /// <param name="person">The Mendeley person data.</param>
  /// <returns>A new Citavi Person, or null if person data is invalid.</returns>
  public static Person CreatePerson(Project project, MendeleyPersonDto person)
  {
    if (person == null)
      return null;

    var firstName = person.FirstName ?? string.Empty;
    var lastName = person.LastName ?? string.Empty;

    // A person needs a last name; a first name alone is not enough and yields null.
    if (string.IsNullOrWhiteSpace(lastName))
      return null;

    return new Person(project)
    {
      FirstName = firstName.Trim(),
      LastName = lastName.Trim()
    };
  }

  /// <summary>
  /// Parses a Mendeley pages string into a Citavi PageRange.
  /// </summary>
  /// <param name="pagesString">Pages string from Mendeley (e.g. "1-10", "42").</param>
  /// <returns>A parsed PageRange.</returns>
  public static PageRange ParsePageRange(string pagesString)
  {
    if (string.IsNullOrWhiteSpace(pagesString))
      return PageRange.Empty;

    // The parsing is left to PageRange.Update, starting from an empty range.
    var range = PageRange.Empty;
    return range.Update(pagesString);
  }

  /// <summary>
  /// Extracts the year from a nullable integer.
  /// </summary>
  /// <param name="year">The year value.</param>
  /// <returns>The year or empty string.</returns>
  public static string ParseYear(int? year)
  {
    return year?.ToString() ?? string.Empty;
  }

  /// <summary>
  /// Creates a DateTime from year, month, day components.
  /// </summary>
  /// <param name="year">Year.</param>
  /// <param name="month">Month (1-12), optional.</param>
  /// <param name="day">Day (1-31), optional.</param>
  /// <returns>A DateTime, or null if year is not available.</returns>
  public static DateTime? ParseDate(int? year, int? month, int? day)
  {
    if (!year.HasValue)
      return null;

    try
    {
      var y = year.Value;
      // A missing month or day defaults to 1, so a year alone becomes 1 January of that year.
      var m = month ?? 1;
      var d = day ?? 1;
      // A month outside 1 to 12 is replaced by January rather than rejected, so a known year still
      // produces a date.
      if (m < 1 || m > 12)
        m = 1;
      // Clamping the month first lets DaysInMonth check the day against a real month; an
      // out-of-range day falls back to the first, so 2023, 2, 30 gives 1 February 2023.
      if (d < 1 || d > DateTime.DaysInMonth(y, m))
        d = 1;
      return new DateTime(y, m, d);
    }
    catch (ArgumentOutOfRangeException ex)
    {
      // The exception is swallowed and the raw inputs are logged, so one bad year yields a missing
      // date rather than a failed import.
      Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat,
        ("Year", year?.ToString() ?? "null"),
        ("Month", month?.ToString() ?? "null"),
        ("Day", day?.ToString() ?? "null"));
      return null;
    }
  }
}
