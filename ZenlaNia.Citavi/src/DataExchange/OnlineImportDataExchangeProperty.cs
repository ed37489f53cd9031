/*
 * Describes an online search to import from: whether it is a simple search, its search terms and
 * the ids of the transformers to query. LoadDetails reads these from XML, and Reset returns the
 * query to an empty simple search. The two ToString forms build a label from Name, from the
 * transformer, or from the search terms rendered with the transformer's search attributes. Dummy
 * and CreateDummyQuery supply a query with a single any-field term.
 */
using System;
using System.Xml;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DataExchange
{
  public class OnlineImportDataExchangeProperty : DataExchangeProperty
  {
    #region Constructors

    [JsonConstructor]
    public OnlineImportDataExchangeProperty()
    {
    }

    #endregion
    #region Fields

    /// <summary>
    /// Simple search is the default, matching the DefaultValue(true) on IsSimpleSearch.
    /// </summary>
    private bool _isSimpleSearch = true;
    private SearchTermCollection _searchTerms;

    #endregion
    #region Public Properties

    /// <summary>
    /// The credentials are left out of JSON.
    /// </summary>
    [JsonIgnore]
    public string Username { get; set; }
    [JsonIgnore]
    public string Group { get; set; }
    [JsonIgnore]
    public string Password { get; set; }
    [DefaultValue(true)]
    public bool IsSimpleSearch
    {
      get { return _isSimpleSearch; }
      set { _isSimpleSearch = value; }
    }

    public SearchTermCollection SearchTerms
    {
      // Never returns null. An empty collection is created on the first read, and again after
      // SearchTerms has been set to null.
      get
      {
        if (_searchTerms == null)
          _searchTerms = new SearchTermCollection();
        return _searchTerms;
      }
      set
      {
        _searchTerms = value;
      }
    }

    #endregion
    #region Public Methods

    public override DataExchangeProperty Clone()
    {
      // The search terms are cloned, while Transformer is shared with the copy. The transformer
      // ids are copied into the new instance's own list.
      var r = new OnlineImportDataExchangeProperty
      {
        ProjectName = ProjectName,
        IsSimpleSearch = IsSimpleSearch,
        SearchTerms = SearchTerms.Clone(),
        BibliographyEntry = BibliographyEntry,
        Name = this.Name,
        Transformer = Transformer
      };
      r.TransformerIdList.AddRange(TransformerIdList);
      return r;
    }

    protected override void LoadDetails(XmlReader r)
    {
      while (r.ReadToElement())
      {
        switch (r.Name)
        {
          // The XML element IsBasicSearch maps to IsSimpleSearch.
          case "IsBasicSearch":
            IsSimpleSearch = r.ReadElementContentAsBoolean();
            break;
          case "SearchTerms":
            using (var rr = r.ReadSubtree())
            {
              SearchTerms = new SearchTermCollection(rr);
            }
            break;
          case "TransformerList":
            using (var rr = r.ReadSubtree())
            {
              // After one Id has been read, the reader may already stand on the next Id element,
              // and ReadToFollowing would then skip it. The first check catches that case.
              while ((rr.NodeType == XmlNodeType.Element && rr.Name == "Id") || rr.ReadToFollowing("Id"))
              {
                TransformerIdList.Add(new Guid(rr.ReadElementContentAsString()));
              }
              // Ids are added to the list as it stands. TransformerId is set only when the list
              // holds exactly one id, so several ids leave it unchanged.
              if (TransformerIdList.Count == 1)
                this.TransformerId = TransformerIdList[0];
            }
            break;
        }
      }
    }

    public void Reset()
    {
      IsSimpleSearch = true;
      SearchTerms.Clear();
      TransformerIdList.Clear();
    }

    /// <summary>
    /// With includeLabel set this is the same as ToString(). Otherwise it gives the trimmed query
    /// text without the label format.
    /// </summary>
    public string ToString(bool includeLabel)
    {
      if (includeLabel)
        return ToString();
      if (!string.IsNullOrEmpty(Name))
        return Name;
      if (Transformer == null)
        return "Unknown";
      // Like ToString(), this checks OnlineImportSettings for null.
      if (Transformer.OnlineImportSettings == null)
        return Transformer.Name;
      var attrs = Transformer.OnlineImportSettings.QuerySettings.SearchAttributes;
      var searchString = SearchTerms.ToPlainQueryString(attrs).Trim();

      return searchString;
    }

    public override string ToString()
    {
      if (!string.IsNullOrEmpty(Name))
        return Name;
      if (Transformer == null)
        return "Unknown";
      if (Transformer.OnlineImportSettings == null)
        return Transformer.Name;
      var attrs = Transformer.OnlineImportSettings.QuerySettings.SearchAttributes;
      var searchString = SearchTerms.ToPlainQueryString(attrs);

      // Wraps the plain query text in the online import label from the resources.
      return string.Format(ZenlaNia.Resources.Strings.ImportQuery_DisplayName_Online,
        searchString);
    }
    #endregion
    #region Static Properties

    private static OnlineImportDataExchangeProperty _dummy;
    /// <summary>
    /// Created on first read, after which the same instance goes to every caller, so a change made
    /// through it is seen by all of them.
    /// </summary>
    public static OnlineImportDataExchangeProperty Dummy
    {
      get
      {
        if (_dummy == null)
        {
          _dummy = new OnlineImportDataExchangeProperty();
          _dummy._searchTerms = new SearchTermCollection();
          _dummy._searchTerms.Add(new SearchTerm
          {
            SearchAttributeType = SearchAttributeType.AnyField,
            Text = "ABCD2910DS"
          });
        }
        return _dummy;
      }
    }
    /// <summary>
    /// Unlike Dummy, this returns a new instance on each call, which the caller may change freely.
    /// </summary>
    public static OnlineImportDataExchangeProperty CreateDummyQuery()
    {
      var r = new OnlineImportDataExchangeProperty
      {
        _searchTerms = new SearchTermCollection()
      };
      r._searchTerms.Add(new SearchTerm
      {
        SearchAttributeType = SearchAttributeType.AnyField,
        Text = "ABCD2910DS"
      });
      return r;
    }

    #endregion
  }
}
