/*
 * Builds OpenURL query strings for a reference against a resolver base URL. The query is the base
 * URL, a sid parameter and one fragment per OpenUrlMetaTag from a list set up on first use. In the
 * default 0.1 form, every "rft." is removed from the result. The Url property supplies a default
 * and rewrites one outdated resolver host.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using ApplicationInsights = ZenlaNia.ApplicationInsights;
using NUglify;
using System.Linq;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.DataExchange
{
  public class OpenUrl
  {
    #region Fields

    string _url;
    List<OpenUrlMetaTag> _metaTags = new List<OpenUrlMetaTag>();

    #endregion

    #region Constructors

    public OpenUrl()
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// The culture (e.g. "de-DE") of the resolver's library, by which resolver lists are grouped.
    /// </summary>
    public string Culture { get; set; }

    /// <summary>
    /// The resolver's name as shown in lists, e.g. the library's name.
    /// </summary>
    public string DisplayName { get; set; }

    public Guid Id { get; set; }

    /// <summary>
    /// The getter writes its result back to _url, so an empty value, or a URL containing the host
    /// checked below, is permanently replaced by the built-in default.
    /// </summary>
    public string Url
    {
      get
      {
        if (string.IsNullOrWhiteSpace(_url))
        {
          _url = "https://www.digibib.net/openurl";
        }
        else if (_url.Contains("worldcatlibraries.org"))
        {
          // Automatic migration: worldcatlibraries.org → digibib.net
          ApplicationInsights.Telemetry.TrackTrace("OpenURL automatic migration: worldcatlibraries.org → digibib.net", ApplicationInsights.SeverityLevel.Verbose, ("OldUrl", _url));
          _url = "https://www.digibib.net/openurl";
        }
        return _url;
      }
      set
      {
        _url = value;
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The order of this list is the order of the parameters in the URL.
    /// </summary>
    private void InitializeMetaTags()
    {
      _metaTags = new List<OpenUrlMetaTag>();
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Aulast));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Volume));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Date));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Isbn));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Issue));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Pages));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Spage));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Epage));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.jtitle));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Title));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Atitle));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Issn));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Doi));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.PMID));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Genre));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Applnumber));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Applcc));
      _metaTags.Add(new OpenUrlMetaTag(OpenUrlMetaTagType.Prioritydate));
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Always builds the 0.1 form.
    /// </summary>
    public string ToString(Reference reference, string sid)
    {
      return ToString(reference, Url, false, sid);
    }

    public string ToString(Reference reference, bool openUrlVersion10 = false)
    {
      return ToString(reference, Url, openUrlVersion10, null);
    }

    internal string ToString(Reference reference, string url, bool openUrlVersion10, string sid = null)
    {
      var openUrlString = new StringBuilder(url);

      // With an empty url no "?" is added, so the result starts with "sid=".
      if(!string.IsNullOrEmpty(url))
        openUrlString.Append("?");

      // A null or empty sid becomes the built-in source id.
      if (string.IsNullOrEmpty(sid))
        sid = "ZenlaNiaSoftware:Citavi";

      openUrlString.AppendFormat("sid={0}", sid);

      if (_metaTags == null || _metaTags.Count == 0)
        InitializeMetaTags();

      // Tags without a value return an empty string and so are absent from the URL; double quotes
      // are stripped from every fragment.
      foreach (OpenUrlMetaTag metaTag in _metaTags)
        openUrlString.Append(metaTag.ToString(reference, openUrlVersion10).Replace("\"", string.Empty));
      var returnString = string.Empty;
      // In the 0.1 form "&rft.volume=12" becomes "&volume=12". DOI and PMID fragments use
      // "rft_id", which does not contain "rft.", so they keep their prefix.
      if (openUrlVersion10)
        returnString = openUrlString.ToString();
      else
        returnString = openUrlString.ToString().Replace("rft.", string.Empty);

      // Each result is traced at verbose level before it is returned.
      ApplicationInsights.Telemetry.TrackTrace("OpenUrl", ApplicationInsights.SeverityLevel.Verbose, ("OpenUrl", returnString));

      return returnString;
    }

    #endregion
  }
}
