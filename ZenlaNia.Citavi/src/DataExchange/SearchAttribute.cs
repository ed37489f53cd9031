/*
 * Describes one search field of a search target: its SearchAttributeType, a value, several
 * optional string attributes and per-culture display names. The XmlReader constructor fills the
 * fields from the attributes of the current element and from its DisplayName children. Save writes
 * the same attribute names back, so its output can be read again. DisplayName chooses the label:
 * from the translated names for types whose enum name starts with "Custom", and from resources
 * otherwise. ToString and CompareTo both use it, so sorting follows the displayed label.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml;

using Newtonsoft.Json;

namespace ZenlaNia.Citavi.DataExchange
{
  [Serializable]
  public class SearchAttribute : IComparable
  {

    #region Variables

    bool _isLimiter = false;
    /// <summary>
    /// Keyed by culture. DisplayName matches entries only by two-letter language code, and Save
    /// writes only that code.
    /// </summary>
    Dictionary<CultureInfo, string> _translatedDisplayName = new Dictionary<CultureInfo, string>();
    string _name = string.Empty;
    string _value = string.Empty;
    string _str = string.Empty;
    string _rel = string.Empty;
    string _pos = string.Empty;
    string _tru = string.Empty;
    string _com = string.Empty;
    /// <summary>
    /// Stays AnyField when an XML element has no name attribute.
    /// </summary>
    SearchAttributeType _searchAttributeType = SearchAttributeType.AnyField;
    string _setValue = string.Empty;
    string _setValueDateFormat = string.Empty;

    #endregion

    /// <summary>
    /// Used by Clone, which then sets every field itself.
    /// </summary>
    SearchAttribute()
    {
    }

    public SearchAttribute(SearchAttributeType type, string value)
    {
      // Name is set to the enum name, so lookups by name and the XML name attribute match the
      // type.
      _name = type.ToString();
      _searchAttributeType = type;
      _value = value;
    }

    /// <summary>
    /// Expects the reader on a SearchAttribute element. Any exception is sent to telemetry and
    /// swallowed, so fields read before the failure keep their values and the rest stay at their
    /// defaults.
    /// </summary>
    internal SearchAttribute(XmlReader reader)
    {
      try
      {
        while (reader.MoveToNextAttribute())
        {
          switch (reader.Name)
          {
            case "name":
              _name = reader.Value;

              try
              {
                // Maps this spelling onto the enum name PossessingInstitution, since Enum.Parse
                // cannot match a name containing a hyphen.
                if (_name == "Pocessing-Institution") _name = "PossessingInstitution";

                // Parsing ignores case. An empty or unknown name gives None, which IsValid
                // rejects, so the collection reader drops the attribute.
                if (string.IsNullOrEmpty(_name))
                  _searchAttributeType = SearchAttributeType.None;
                else
                  _searchAttributeType = (SearchAttributeType)Enum.Parse(typeof(SearchAttributeType), _name, true);
              }
              catch
              {
                _searchAttributeType = SearchAttributeType.None;
              }
              break;
            case "value":
              _value = reader.Value;
              break;
            case "setValue":
              _setValue = reader.Value;
              break;
            case "setValueDateFormat":
              _setValueDateFormat = reader.Value;
              break;
            case "isLimiter":
              // Text other than true or false throws here, and the outer catch then skips the
              // remaining attributes and the DisplayName children.
              _isLimiter = Convert.ToBoolean(reader.Value);
              break;
            case "str":
              _str = reader.Value;
              break;
            case "rel":
              _rel = reader.Value;
              break;
            case "pos":
              _pos = reader.Value;
              break;
            case "tru":
              _tru = reader.Value;
              break;
            case "com":
              _com = reader.Value;
              break;
          }
        }

        // Moves back from the last attribute to the element, so IsEmptyElement and ReadSubtree
        // refer to the element itself.
        reader.MoveToElement();
        if (!reader.IsEmptyElement)
          using(var readerChild = reader.ReadSubtree())
          {
            // The first attribute of each DisplayName is taken as the culture code whatever its
            // name; Save writes it as culture.
            while (readerChild.ReadToFollowing("DisplayName"))
            {
              readerChild.MoveToFirstAttribute();
              var culture = CultureInfo.GetCultureInfo(readerChild.Value);
              readerChild.MoveToElement();
              // A second DisplayName for the same culture makes Add throw, which ends the read
              // with the names gathered so far.
              _translatedDisplayName.Add(culture, readerChild.ReadString());
            }
          }
      }
      catch (Exception ex)
      {
        ApplicationInsights.Telemetry.TrackException(ex);
      }
    }

    public string DisplayName
    {
      get
      {
        if (_searchAttributeType.ToString().StartsWith("Custom"))
        {
          var searchCulture = Thread.CurrentThread.CurrentUICulture;

          // Compares only two-letter codes, so a UI culture of de-CH finds an entry stored for de.
          var culture = _translatedDisplayName.Keys.FirstOrDefault(item => item.TwoLetterISOLanguageName.Equals(searchCulture.TwoLetterISOLanguageName, StringComparison.Ordinal));
          if (culture != null)
            return _translatedDisplayName[culture];
          //Fallback to "en"
          searchCulture = CultureInfo.GetCultureInfo("en");

          // Reached only when no entry matches the UI language.
          if (_translatedDisplayName.TryGetValue(searchCulture, out var name))
            return name;

          // Should not happen.
          return "Custom";
        }

        return Resources.ResourceHelper.GetEnumName(_searchAttributeType);
      }
    }

    public bool IsLimiter
    {
      get { return _isLimiter; }
      set { _isLimiter = value; }

    }

    /// <summary>
    /// The listed types, None included, count as not valid. Every other type, AnyField and Custom
    /// types included, is valid.
    /// </summary>
    internal bool IsValid
    {
      get
      {
        switch (_searchAttributeType)
        {
          case SearchAttributeType.None:
          case SearchAttributeType.AuthorityFormatIdentifier:
          case SearchAttributeType.AuthorNameConference:
          case SearchAttributeType.AuthorNameCorporate:
          case SearchAttributeType.AuthorTitle:
          case SearchAttributeType.AuthorTitleSubject:
          case SearchAttributeType.BGFNumber:
          case SearchAttributeType.BibLevel:
          case SearchAttributeType.BNBCardNumber:
          case SearchAttributeType.CODEN:
          case SearchAttributeType.ConceptReference:
          case SearchAttributeType.ConceptText:
          case SearchAttributeType.DateAddedToDatabase:
          case SearchAttributeType.DateLastModified:
          case SearchAttributeType.DocID:
          case SearchAttributeType.GeographicClass:
          case SearchAttributeType.HostItem:
          case SearchAttributeType.IdentifierStandard:
          case SearchAttributeType.IndexedBy:
          case SearchAttributeType.LCCardNumber:
          case SearchAttributeType.MapScale:
          case SearchAttributeType.MicroformGeneration:
          case SearchAttributeType.MOSCallNumber:
          case SearchAttributeType.MusicKey:
          case SearchAttributeType.NALCallNumber:
          case SearchAttributeType.Name:
          case SearchAttributeType.NameAndTitle:
          case SearchAttributeType.NameGeographic:
          case SearchAttributeType.NLMCallNumber:
          case SearchAttributeType.NumberDB:
          case SearchAttributeType.NumberGovtPublication:
          case SearchAttributeType.NumberLocalCall:
          case SearchAttributeType.NumberNatlBibliography:
          case SearchAttributeType.NumberPublisherForMusic:
          case SearchAttributeType.RecordSource:
          case SearchAttributeType.RecordType:
          case SearchAttributeType.RelatedPeriodical:
          case SearchAttributeType.ReportNumber:
          case SearchAttributeType.ServerChoice:
          case SearchAttributeType.StockNumber:
          case SearchAttributeType.SubjectLCChildren:
          case SearchAttributeType.SubjectNamePersonal:
          case SearchAttributeType.SubjectSubdivision:
          case SearchAttributeType.ThematicNumber:
          case SearchAttributeType.TitleAddedTitlePage:
          case SearchAttributeType.TitleCaption:
          case SearchAttributeType.TitleCollective:
          case SearchAttributeType.TitleCover:
          case SearchAttributeType.TitleExpanded:
          case SearchAttributeType.TitleFormer:
          case SearchAttributeType.TitleKey:
          case SearchAttributeType.TitleOtherVariant:
          case SearchAttributeType.TitleRunning:
          case SearchAttributeType.TitleSpine:
            return false;
          default:
            return true;
        }
      }
    }

    /// <summary>
    /// Holds the XML text (after the spelling mapping) or the enum name. Because parsing ignores
    /// case, it may differ in case from SearchAttributeType.ToString().
    /// </summary>
    public string Name
    {
      get { return _name; }
    }

    /// <summary>
    /// Str, Rel, Pos, Tru and Com are kept as opaque strings, and Save omits each one when it is
    /// empty.
    /// </summary>
    public string Str
    {
      get { return _str; }
      set { _str = value; }
    }

    public string Rel
    {
      get { return _rel; }
      set { _rel = value; }
    }

    public string Pos
    {
      get { return _pos; }
      set { _pos = value; }
    }

    public string Tru
    {
      get { return _tru; }
      set { _tru = value; }
    }

    public string Com
    {
      get { return _com; }
      set { _com = value; }
    }

    public SearchAttributeType SearchAttributeType
    {
      get { return _searchAttributeType; }
    }

    /// <summary>
    /// A non-empty SetValue keeps the attribute out of the available lists in
    /// SearchAttributeCollection.
    /// </summary>
    public string SetValue
    {
      get { return _setValue; }
      set { _setValue = value; }
    }

    public string SetValueDateFormat
    {
      get { return _setValueDateFormat; }
    }

    /// <summary>
    /// Left out of JSON; XML carries these names as DisplayName children.
    /// </summary>
    [JsonIgnore]
    internal Dictionary<CultureInfo, string> TranslatedDisplayName
    {
      get { return _translatedDisplayName; }
      set { _translatedDisplayName = value; }
    }

    public string Value
    {
      get { return _value; }
    }

    /// <summary>
    /// Copies each field. The display names go into the clone's own dictionary, so adding to either
    /// one afterwards doesn't affect the other.
    /// </summary>
    internal SearchAttribute Clone()
    {
      var newSearchAttribute = new SearchAttribute();
      newSearchAttribute._com = _com;
      newSearchAttribute._isLimiter = _isLimiter;
      newSearchAttribute._name = _name;
      newSearchAttribute._pos = _pos;
      newSearchAttribute._rel = _rel;
      newSearchAttribute._searchAttributeType = _searchAttributeType;
      newSearchAttribute._setValue = _setValue;
      newSearchAttribute._setValueDateFormat = _setValueDateFormat;
      newSearchAttribute._str = _str;

      var keys = _translatedDisplayName.ToList();
      foreach (var item in keys)
        newSearchAttribute._translatedDisplayName.Add(item.Key, item.Value);

      newSearchAttribute._tru = _tru;
      newSearchAttribute._value = _value;

      return newSearchAttribute;
    }

    /// <summary>
    /// Writes an element named localName. Name and value are always written. The other attributes
    /// are written only when non-empty, or for isLimiter only when true, so the reader's defaults
    /// restore the omitted ones.
    /// </summary>
    internal void Save(XmlWriterSafe w, string localName)
    {
      w.WriteStartElement(localName);
      w.WriteAttributeString("name", _name);
      w.WriteAttributeString("value", _value);
      if (SetValue.Length > 0)
        w.WriteAttributeString("setValue", _setValue);

      if (SetValueDateFormat.Length > 0)
        w.WriteAttributeString("setValueDateFormat", _setValueDateFormat);

      if (IsLimiter)
        w.WriteAttributeString("isLimiter", "true");

      if (Str.Length > 0)
        w.WriteAttributeString("str", _str);

      if (Rel.Length > 0)
        w.WriteAttributeString("rel", _rel);

      if (Pos.Length > 0)
        w.WriteAttributeString("pos", _pos);

      if (Tru.Length > 0)
        w.WriteAttributeString("tru", _tru);

      if (Com.Length > 0)
        w.WriteAttributeString("com", _com);

      if (TranslatedDisplayName.Count > 0)
        foreach (var culture in TranslatedDisplayName.Keys)
        {
          w.WriteStartElement("DisplayName");
          // Only the two-letter code is written, so a key such as de-CH reads back as de.
          w.WriteAttributeString("culture", culture.TwoLetterISOLanguageName);
          w.WriteString(TranslatedDisplayName[culture]);
          w.WriteEndElement();
        }

      w.WriteEndElement();
    }
    public override string ToString()
    {
      return DisplayName;
    }

    public int CompareTo(object obj)
    {
      // Casts obj, so an argument that is not a SearchAttribute throws InvalidCastException.
      // string.CompareTo compares the labels culture-sensitively in the current culture.
      return DisplayName.CompareTo(((SearchAttribute)obj).DisplayName);
    }
  }
}
