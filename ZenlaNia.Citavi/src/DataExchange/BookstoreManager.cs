/*
 * Finds where a book can be ordered by asking bookstore entries from a ServiceManager set up for
 * the Bookstore controller type. The same manager also serves lookups by id, a count, the list of
 * cultures and filtered queries. FindBook goes through the given bookstore ids in order and
 * reports progress for each store it resolves. It tries ISBN-10 and then ISBN-13 with that store
 * and returns the first URL that a store yields. Every method shares the one ServiceManager
 * created in the constructor.
 */
using ZenlaNia.Citavi.BackOffice;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
  public class BookstoreManager
  {
    #region Constructors

    public BookstoreManager()
    {
      _serviceManager = new ServiceManager(ControllerType.Bookstore);
    }

    #endregion
    #region Fields

    private readonly ServiceManager _serviceManager;

    #endregion
    #region Public Methods

    public Uri FindBook(IEnumerable<Guid> bookstores, Isbn isbn, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken token)
    {
      int index = 0;
      // The percentage is index * 100 / total in integer arithmetic, so with three ids the second
      // reports 66. With no ids the loop never runs and nothing is divided.
      int total = bookstores.ToList().Count();
      foreach (var bookstore in bookstores.ToList())
      {
        token.ThrowIfCancellationRequested();
        index++;
        // Ids that resolve to no store are skipped without a progress report, but they still
        // advance index.
        var bookstoreInfo = _serviceManager.GetById<BookstoreInfo>(bookstore.ToString());
        if (bookstoreInfo != null)
        {
          progress.ReportSafe(StringUtility.FormatSmart(Resources.Strings.BookOrderProgress, bookstoreInfo.Name), index * 100 / total);
          try
          {
            string url;

            // ISBN-13 is tried only when the ISBN-10 search finds nothing at this store.
            if (bookstoreInfo.FindBook(isbn.Isbn10, out url))
              return new Uri(url);
            else if (bookstoreInfo.FindBook(isbn.Isbn13, out url))
              return new Uri(url);
          }
          catch (Exception ex)
          {
            // A store that throws is logged with its name, and the search goes on with the next
            // store.
            ApplicationInsights.Telemetry.TrackException(ex,
              ("bookstoreInfo.Name", bookstoreInfo.Name));
          }
        }
      }
      // Reached when no ids were given or no store returned a URL.
      return null;
    }

    public BookstoreInfo GetById(string id)
    {
      return _serviceManager.GetById<BookstoreInfo>(id);
    }

    public int GetCount()
    {
      return _serviceManager.GetCount();
    }

    public List<CitaviCultureInfo> GetCultures()
    {
      var result = new List<CitaviCultureInfo>();
      var cultures = _serviceManager.Get<IEnumerable<System.Globalization.CultureInfo>>("getCultures");
      // With no cultures the result is an empty list, without the "all cultures" entry.
      if (cultures == null)
        return result;

      result.AddRange(cultures.Select(culture => new CitaviCultureInfo { Culture = culture }));

      result.Sort();
      // The entry is inserted after sorting so that it stays first whatever the sort order is.
      result.Insert(0, new CitaviCultureInfo { DisplayName = Resources.Strings.AllCultures });
      return result;
    }

    public Task<IEnumerable<BookstoreInfo>> QueryBookstoresAsync(CancellationToken cancellationToken, string name = null, string culture = null, ConcentrationArea concentrationArea = ConcentrationArea.None)
    {
      return _serviceManager.RunQueryAsync<BookstoreInfo>(new BookstoreInfoQuery
      {
        Name = name,
        Culture = culture,
        ConcentrationArea = concentrationArea
      }, cancellationToken);
    }
    #endregion
  }
}
