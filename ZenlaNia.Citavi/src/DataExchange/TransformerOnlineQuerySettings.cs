/*
 * Holds the settings that shape an online search query: whether ISBN hyphens are accepted, an
 * integer encoding, an optional format, the search attributes offered, an ordered list of regex
 * substitutions and whether records require a Sid. The XML constructor reads these from named
 * elements and then adds defaults: three search attributes when none were loaded, and a
 * substitution that deletes double quotes when none exists. CleanUpQuery runs the substitutions
 * over a query in list order, Save writes the settings under a QuerySettings element, and Clone
 * copies them deeply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Querry settings for the online search
    /// </summary>
    public class TransformerOnlineQuerySettings : MarshalByRefObject
    {
        #region Variables

        SearchAttributeCollection _searchAttributes;
        /// <summary>
        /// True unless an AcceptIsbnHyphenEx element says otherwise; the property has no setter, so
        /// only the XML constructor changes it.
        /// </summary>
        bool _acceptIsbnHyphen = true;
        /// <summary>
        /// Stays -1 when no Encoding element is read; Save always writes the value.
        /// </summary>
        int _encoding = -1;
        string _format;
        List<Substitution> _substitutions = new List<Substitution>();
        bool _recordRequireSid;

        #endregion

        #region Constructors

        public TransformerOnlineQuerySettings()
        {
            _searchAttributes = new SearchAttributeCollection();
        }

        internal TransformerOnlineQuerySettings(XmlReader reader)
        {
            // Walks every node of the reader; Convert.ToBoolean and Convert.ToInt32 throw on text
            // they cannot parse, which aborts the constructor.
            while (reader.Read())
            {
                var elementName = reader.Name;
                switch (elementName)
                {
                    case "AcceptIsbnHyphenEx":
                        _acceptIsbnHyphen = Convert.ToBoolean(reader.ReadString());
                        break;
                    case "Encoding":
                        _encoding = Convert.ToInt32(reader.ReadString());
                        break;
                    case "Format":
                        _format = reader.ReadString();
                        break;
                    case "Substitutions":
                        // Only Substitution elements of this subtree are kept, in document order,
                        // which is the order CleanUpQuery applies them in.
                        using (var substitutionsreader = reader.ReadSubtree())
                        {
                            while (substitutionsreader.ReadToElement())
                            {
                                if (substitutionsreader.Name == "Substitution")
                                {
                                    _substitutions.Add(new Substitution(substitutionsreader));
                                }
                            }
                        }
                        break;
                    case "SearchAttributes":
                        // The collection reads its own content from the reader.
                        _searchAttributes = new SearchAttributeCollection(reader);
                        break;
                    case "RecordRequireSid":
                        _recordRequireSid = Convert.ToBoolean(reader.ReadString());
                        break;
                    default:
                        break;
                }
            }

            // be save
            if (_searchAttributes == null ||
                _searchAttributes.Any() == false)
            {
                Telemetry.TrackTrace("Load QuerySettings: SearchAttributes == null",
                    SeverityLevel.Warning
                    );

                // Without a SearchAttributes element the field is still null here, so this
                // replaces a null or empty collection with AnyField, Title and Author and turns
                // group support off.
                _searchAttributes = new SearchAttributeCollection();
                _searchAttributes.Add(new SearchAttribute(SearchAttributeType.AnyField, "AnyField"));
                _searchAttributes.Add(new SearchAttribute(SearchAttributeType.Title, "Title"));
                _searchAttributes.Add(new SearchAttribute(SearchAttributeType.Author, "Author"));
                _searchAttributes.SupportGroups = false;
            }

            // The check goes through the Pattern getter; a missing quote rule is appended after
            // all loaded substitutions, and Save then writes it, so it persists.
            if (_substitutions.Any((item) => { return item.Pattern == "\""; }) == false)
            {
                _substitutions.Add(new Substitution() { Pattern = "\"", ReplaceBy = string.Empty });
            }
        }
        #endregion

        #region Properties

        public bool AcceptIsbnHyphen
        {
            get { return _acceptIsbnHyphen; }
        }

        public int Encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }

        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public SearchAttributeCollection SearchAttributes
        {
            get { return _searchAttributes; }
        }

        public List<Substitution> Substitutions
        {
            get { return _substitutions; }
        }
        public bool RecordRequireSid { get { return _recordRequireSid; } }
        #endregion

        #region Methods

        internal TransformerOnlineQuerySettings Clone()
        {
            // The parameterless constructor adds no quote rule, so the copied list matches this
            // one item for item; its empty attribute collection is replaced by a copy below.
            var querySettings = new TransformerOnlineQuerySettings();
            querySettings._acceptIsbnHyphen = _acceptIsbnHyphen;
            querySettings._encoding = _encoding;
            querySettings._searchAttributes = _searchAttributes.Clone();
            querySettings._format = _format;

            foreach (var substitution in _substitutions)
            {
                querySettings._substitutions.Add(substitution.Clone());
            }
            querySettings._recordRequireSid = _recordRequireSid;

            return querySettings;
        }

        public string CleanUpQuery(string query)
        {
            var cleaned = query;
            foreach (var substitution in _substitutions)
            {
                // Each substitution works on the output of the one before, ignoring case and with
                // Multiline; e.g. with only the quote rule, "deep learning" in double quotes
                // becomes deep learning. A pattern stored as the text backslash-n reaches the
                // regex as a line feed through the Pattern getter.
                cleaned = Regex.Replace(cleaned, substitution.Pattern, substitution.ReplaceBy, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            }
            return cleaned;
        }

        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("QuerySettings");
            // Written in lower case, which Convert.ToBoolean in the constructor reads back.
            writer.WriteElementString("AcceptIsbnHyphenEx", _acceptIsbnHyphen.ToString().ToLowerInvariant());
            writer.WriteElementString("Encoding", _encoding.ToString());
            // Omitted when null or empty, so on loading the field stays null.
            if (!string.IsNullOrEmpty(_format))
                writer.WriteElementString("Format", _format);
            _searchAttributes.Save(writer);

            writer.WriteStartElement("Substitutions");
            foreach (var substitution in _substitutions)
            {
                // Substitution.Save writes nothing for an empty pattern, so such entries are not
                // saved.
                substitution.Save(writer);
            }
            writer.WriteEndElement();// Substitutions

            writer.WriteElementString("RecordRequireSid", _recordRequireSid.ToString().ToLowerInvariant());

            writer.WriteEndElement();// QuerySettings
        }
        #endregion
    }
}
