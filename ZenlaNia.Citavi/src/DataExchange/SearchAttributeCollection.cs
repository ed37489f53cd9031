/*
 * Holds the search fields of one search target, with its and, or and not values and an optional
 * groups flag, read from and written to a SearchAttributes XML element. The reader constructor
 * takes the element's attributes, then builds a SearchAttribute from each child and keeps only the
 * valid ones; Save writes the same shape back. The two lists of fields without a SetValue are
 * cached on first read and not refreshed. GetAvailableSearchAttributes compares several
 * collections pairwise to choose fields for a combined search.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.DataExchange
{
  [Serializable]
  public class SearchAttributeCollection : List<SearchAttribute>
  {
    #region Variables

    string _andValue = string.Empty;
    string _notValue = string.Empty;
    string _orValue = string.Empty;
    /// <summary>
    /// Null when the XML has no supportGroups attribute; Save then omits it as well.
    /// </summary>
    bool? _supportGroups;
    List<SearchAttribute> _availableSearchAttributes;
    List<SearchAttributeType> _availableSearchAttributeTypes;

    #endregion

    public SearchAttributeCollection()
    { }

    /// <summary>
    /// Expects the reader on a SearchAttributes element. Unlike the SearchAttribute constructor,
    /// nothing is caught here, so a supportGroups value that isn't true or false throws to the
    /// caller.
    /// </summary>
    internal SearchAttributeCollection(XmlReader reader)
    {
      while (reader.MoveToNextAttribute())
      {
        switch (reader.Name)
        {
          case "andValue":
            _andValue = reader.Value;
            break;
          case "orValue":
            _orValue = reader.Value;
            break;
          case "notValue":
            _notValue = reader.Value;
            break;
          case "supportGroups":
            _supportGroups = Convert.ToBoolean(reader.Value);
            break;
        }

      }
      reader.MoveToElement();
      // The subtree reader keeps ReadToFollowing inside this element, and disposing it leaves the
      // outer reader on the element's end tag.
      using (XmlReader _reader = reader.ReadSubtree())
      {
        while (_reader.ReadToFollowing("SearchAttribute"))
        {
          var searchAttribute = new SearchAttribute(_reader);
          // Attributes of types that IsValid rejects, unparsable names mapped to None included,
          // are dropped without notice.
          if (searchAttribute.IsValid)
            Add(searchAttribute);
        }
      }
    }

    internal string AndValue
    {
      get { return _andValue; }
      set { _andValue = value; }
    }

    /// <summary>
    /// Built once from the items present at first access; later Add or Remove calls don't update
    /// it.
    /// </summary>
    public List<SearchAttribute> AvailableSearchAttributes
    {
      get
      {
        if (_availableSearchAttributes == null)
        {
          _availableSearchAttributes = new List<SearchAttribute>();
          foreach (var item in this)
            if (string.IsNullOrEmpty(item.SetValue))
              _availableSearchAttributes.Add(item);
        }

        return _availableSearchAttributes;
      }
    }

    internal string NotValue
    {
      get { return _notValue; }
      set { _notValue = value; }
    }
    internal string OrValue
    {
      get { return _orValue; }
      set { _orValue = value; }
    }

    /// <summary>
    /// Matches Name exactly and case-sensitively, then falls back to the AnyField entry, and
    /// returns null only if neither exists. Contains(string) ignores case, so it can be true while
    /// this indexer returns the AnyField entry.
    /// </summary>
    public SearchAttribute this[string name]
    {
      get
      {
        foreach (var atts in this)
          if (atts.Name == name)
            return atts;

        foreach (var atts in this)
          if (atts.Name == "AnyField")
            return atts;
        return null;
      }
    }

    /// <summary>
    /// Falls back to AnyField like the name indexer, but matches on the type.
    /// </summary>
    public SearchAttribute this[SearchAttributeType type]
    {
      get
      {
        foreach (var atts in this)
          if (atts.SearchAttributeType == type)
            return atts;

        foreach (var item in this)
          if (item.SearchAttributeType == SearchAttributeType.AnyField)
            return item;

        return null;
      }
    }

    /// <summary>
    /// Cached like AvailableSearchAttributes, keeping the types whose SetValue is empty.
    /// </summary>
    public List<SearchAttributeType> SearchAttributeTypes
    {
      get
      {
        if (_availableSearchAttributeTypes == null)
        {
          _availableSearchAttributeTypes = new List<SearchAttributeType>();
          foreach (var item in this)
          {
            if (item.SetValue.Length == 0)
              _availableSearchAttributeTypes.Add(item.SearchAttributeType);
          }
        }

        return _availableSearchAttributeTypes;
      }
    }

    public bool? SupportGroups
    {
      get { return _supportGroups; }
      set { _supportGroups = value; }
    }

    /// <summary>
    /// Clones each item. The cached lists aren't copied, so the clone builds its own on first
    /// access.
    /// </summary>
    internal SearchAttributeCollection Clone()
    {
      var newCollection = new SearchAttributeCollection();
      newCollection._andValue = _andValue;
      newCollection._notValue = _notValue;
      newCollection._orValue = _orValue;
      newCollection._supportGroups = _supportGroups;

      foreach (var item in this)
        newCollection.Add(item.Clone());

      return newCollection;
    }

    public bool Contains(string name)
    {
      foreach (var searchAttribute in this)
      {
        if (searchAttribute.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
          return true;
      }
      return false;
    }

    public bool Contains(SearchAttributeType type)
    {
      foreach (var searchAttribute in this)
        if (searchAttribute.SearchAttributeType == type)
          return true;

      return false;
    }

    /// <summary>
    /// With one collection, returns its items that have an empty SetValue and pass
    /// IsInOnlineSearchFieldSet, Custom types included. With several, each ordered pair of distinct
    /// collections is checked. An item of the second is added if the first has its type, no item of
    /// that type is already available or unsupported, and the type is neither Custom nor excluded.
    /// An item whose type the first lacks marks that type unsupported, and that object is removed
    /// if present. Example: A holding T and U and B holding T and V yields only B's T.
    /// </summary>
    public static SearchAttributeCollection GetAvailableSearchAttributes(List<SearchAttributeCollection> searchAttributeCollectionList)
    {
      var availableSearchAttributes = new SearchAttributeCollection();
      var notSupportedSearchAttributes = new SearchAttributeCollection();

      if (searchAttributeCollectionList.Count == 1)
      {
        foreach (var searchAttribute in searchAttributeCollectionList[0])
        {
          if (IsInOnlineSearchFieldSet(searchAttribute.SearchAttributeType) && string.IsNullOrEmpty(searchAttribute.SetValue))
            availableSearchAttributes.Add(searchAttribute);
        }

        return availableSearchAttributes;
      }


      foreach (var referenceCollection in searchAttributeCollectionList)
      {
        foreach (var searchAttributeCollection in searchAttributeCollectionList)
        {
          // Compares references, so the same collection object listed twice is never paired with
          // itself.
          if (referenceCollection != searchAttributeCollection)
          {
            foreach (var searchAttribute in searchAttributeCollection)
            {
              if (string.IsNullOrEmpty(searchAttribute.SetValue))
              {
                if (referenceCollection.Contains(searchAttribute.SearchAttributeType))
                {
                  if (!availableSearchAttributes.Contains(searchAttribute.SearchAttributeType) && !notSupportedSearchAttributes.Contains(searchAttribute.SearchAttributeType))
                    if (!searchAttribute.SearchAttributeType.ToString().StartsWith("Custom"))
                      if (IsInOnlineSearchFieldSet(searchAttribute.SearchAttributeType))
                        availableSearchAttributes.Add(searchAttribute);
                }
                else
                {
                  notSupportedSearchAttributes.Add(searchAttribute);
                  availableSearchAttributes.Remove(searchAttribute);
                }
              }
            }
          }
        }
      }

      return availableSearchAttributes;
    }

    /// <summary>
    /// Types listed here are left out of available search fields.
    /// </summary>
    internal static bool IsInOnlineSearchFieldSet(SearchAttributeType searchAttributeType)
    {
      switch (searchAttributeType)
      {
        case SearchAttributeType.ContentType:
        case SearchAttributeType.LocalNumber:
        case SearchAttributeType.LocalSubjectIndex:
        case SearchAttributeType.NumberDB:
        case SearchAttributeType.RecordType:
          return false;
        default:
          return true;
      }
    }

    internal void Save(XmlWriterSafe writer)
    {
      writer.WriteStartElement("SearchAttributes");

      writer.WriteAttributeString("andValue", _andValue);
      writer.WriteAttributeString("orValue", _orValue);
      writer.WriteAttributeString("notValue", _notValue);
      // bool.ToString writes True or False, which Convert.ToBoolean in the reader constructor
      // accepts.
      if (_supportGroups != null)
        writer.WriteAttributeString("supportGroups", _supportGroups.ToString());

      foreach (var searchAttribute in this)
        searchAttribute.Save(writer, "SearchAttribute");

      writer.WriteEndElement();
    }
  }
}
