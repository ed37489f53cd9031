/*
 * Holds an ordered list of search terms for an online import and turns it into a query string for
 * the target database. ToQueryString picks the route from the transformer's port and id: HTTP
 * queries are built in ToHttpQueryString, and Z39.50 queries go through a
 * SearchTermGroupCollection. Both routes first run PrepareSearchTerms, which merges limiter terms
 * into one range term. Load, Save and the IXmlSerializable members persist the terms as SearchTerm
 * child elements. ToHttpQueryString writes the resolved SearchAttribute back onto the terms it
 * iterates.
 */
using ZenlaNia.Citavi;
using System;
using System.Linq;
using System.Collections.Generic;
using ZenlaNia.Citavi.BackOffice;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
namespace ZenlaNia.Citavi.DataExchange
{
    [XmlRoot("SearchTerms", Namespace = "http://www.research-software.example/")]
    public sealed class SearchTermCollection : List<SearchTerm>, IXmlSerializable
    {
        #region Constructor
        public SearchTermCollection()
        {
        }

        /// <summary>
        /// Copies each info entry in order. Operator and SearchAttribute are cast straight to the
        /// enums, so their numeric values must match the enum members.
        /// </summary>
        public SearchTermCollection(List<OnlineSearchTermInfo> searchTermInfo)
        {
            foreach (var searchTerm in searchTermInfo)
            {
                this.Add(
                    new SearchTerm()
                    {
                        BeginGroup = searchTerm.BeginGroup,
                        EndGroup = searchTerm.EndGroup,
                        Operator = (SearchTermOperator)searchTerm.Operator,
                        SearchAttributeType = (SearchAttributeType)searchTerm.SearchAttribute,
                        Text = searchTerm.Text
                    });
            }
        }

        /// <summary>
        /// Chains to the empty constructor and then reads every SearchTerm element that follows the
        /// reader's current position.
        /// </summary>
        internal SearchTermCollection(XmlReader r) : this()
        {
            Load(r);
        }
        #endregion

        #region Indexers
        /// <summary>
        /// List.Find returns the first term with the given attribute type, or null if none matches.
        /// Later duplicates are never reached.
        /// </summary>
        public SearchTerm this[SearchAttributeType searchAttributeType]
        {
            get { return Find(delegate (SearchTerm searchTerm) { return searchTerm.SearchAttributeType == searchAttributeType; }); }
        }
        #endregion

        #region Methods

        #region Clone()
        /// <summary>
        /// Deep copy: each term is cloned, so editing the copy leaves this collection's terms
        /// unchanged.
        /// </summary>
        public SearchTermCollection Clone()
        {
            var result = new SearchTermCollection();
            foreach (var searchTerm in this)
                result.Add(searchTerm.Clone());

            return result;
        }
        #endregion

        #region CreateZ3950DummySearchTermQuery()
        /// <summary>
        /// Builds a one-term query over the AnyField attribute with fixed text and renders it
        /// through the Z39.50 path of the term itself, not through this collection.
        /// </summary>
        public static string CreateZ3950DummySearchTermQuery(Transformer transformer)
        {
            SearchTerm searchTerm = new SearchTerm();
            searchTerm.SearchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[SearchAttributeType.AnyField];
            searchTerm.Text = "ABCD2910DS";

            return searchTerm.ToZ3950QueryString(transformer);
        }

        /// <summary>
        /// Same as the Z39.50 variant, but rendered with the term's HTTP form.
        /// </summary>
        public static string CreateHttpDummySearchTermQuery(Transformer transformer)
        {
            SearchTerm searchTerm = new SearchTerm();
            searchTerm.SearchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[SearchAttributeType.AnyField];
            searchTerm.Text = "ABCD2910DS";

            return searchTerm.ToHttpQueryStringEx(transformer);
        }
        #endregion

        #region PrepareSearchTerms()
        /// <summary>
        /// Merges limiter terms into one range term. The first limiter is kept. The last one after
        /// it supplies the upper bound, and any limiters in between are dropped. Example: limiters
        /// with texts 1990, 1995 and 2000 give a single term "1990-2000" at the first limiter's
        /// position. A lone limiter stays unchanged. Limiter terms are clones, but non-limiter
        /// terms are the collection's own objects.
        /// </summary>
        private List<SearchTerm> PrepareSearchTerms(Transformer transformer)
        {
            try
            {
                var result = new List<SearchTerm>();
                SearchTerm lowerLimiterSearchTerm = null;
                SearchTerm obverseLimiterSearchTerm = null;
                foreach (var searchTerm in this)
                {
                    // Resolves the attribute definition for the term's type from the transformer
                    // settings.
                    var searchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[searchTerm.SearchAttributeType];
                    if (searchAttribute.IsLimiter)
                    {
                        #region Limiter Search Term
                        if (lowerLimiterSearchTerm == null)
                        {
                            lowerLimiterSearchTerm = searchTerm.Clone();
                            result.Add(lowerLimiterSearchTerm);
                        }
                        else if (obverseLimiterSearchTerm == null)
                        {
                            obverseLimiterSearchTerm = searchTerm.Clone();
                            result.Add(obverseLimiterSearchTerm);
                        }
                        else
                        {
                            // A third or later limiter replaces the current upper-bound clone, so
                            // only the last limiter's text survives.
                            var index = result.IndexOf(obverseLimiterSearchTerm);
                            result.RemoveAt(index);

                            obverseLimiterSearchTerm = searchTerm.Clone();
                            result.Add(obverseLimiterSearchTerm);
                        }
                        #endregion
                    }
                    else
                    {
                        #region Search Term
                        // Non-limiter terms are added as they are, without cloning.
                        result.Add(searchTerm);
                        #endregion
                    }
                }

                if (lowerLimiterSearchTerm != null &&
                    obverseLimiterSearchTerm != null)
                {
                    // The index is taken before removal so that the merged term goes back to its
                    // original slot, ahead of the other terms that followed it.
                    var index = result.IndexOf(lowerLimiterSearchTerm);

                    result.Remove(lowerLimiterSearchTerm);

                    lowerLimiterSearchTerm.Text = string.Format("{0}-{1}", lowerLimiterSearchTerm.Text, obverseLimiterSearchTerm.Text);

                    result.Insert(index, lowerLimiterSearchTerm);

                    result.Remove(obverseLimiterSearchTerm);
                }

                return result;
            }
            catch (Exception ex)
            {
                // On any failure the terms are returned unmerged, in their stored order, so query
                // building can still go on.
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
                return this.ToList();
            }
        }
        #endregion

        #region IsEmtpyQuery()
        /// <summary>
        /// True for an empty collection too, since the loop then never runs.
        /// </summary>
        public bool IsEmtpyQuery(Transformer transformer)
        {
            foreach (var searchTerm in this)
            {
                if (!searchTerm.IsEmptySearchTerm(transformer))
                    return false;
            }

            return true;
        }
        #endregion

        #region Load()
        /// <summary>
        /// Each SearchTerm element is read through its own subtree reader. Disposing that reader
        /// leaves the outer reader at the element's end, so the next ReadToFollowing finds the next
        /// sibling.
        /// </summary>
        internal void Load(XmlReader r)
        {
            while (r.ReadToFollowing("SearchTerm"))
            {
                using (XmlReader subTreeReader = r.ReadSubtree())
                    this.Add(new SearchTerm(subTreeReader));
            }
        }
        #endregion

        #region Save()
        /// <summary>
        /// Writes a wrapper element with the given name and one SearchTerm child per term, in list
        /// order.
        /// </summary>
        internal void Save(XmlWriterSafe w, string localName)
        {
            w.WriteStartElement(localName);

            foreach (var searchTerm in this)
            {
                searchTerm.Save(w, "SearchTerm");
            }

            w.WriteEndElement();
        }
        #endregion

        #region ToHttpQueryString()
        /// <summary>
        /// Two formats, chosen by the transformer's major version. Major 2 and up uses the prepared
        /// terms with configured operator words and optional groups. Lower versions use the raw
        /// terms with +/- prefixes.
        /// </summary>
        private string ToHttpQueryString(Transformer transformer)
        {
            var queryString = new StringBuilder();
            var i = 0;

            if (transformer.CitaviVersion.Major >= 2)
            {
                // A null setting means groups are not configured. For Aleph databases that is
                // treated as supported; otherwise parentheses are left out.
                var supportGroups = transformer.OnlineImportSettings.QuerySettings.SearchAttributes.SupportGroups;
                
                if (supportGroups == null &&
                    transformer.OnlineImportSettings.DatabaseType == "Aleph")
                {
                    supportGroups = true;
                }

                foreach (var searchTerm in PrepareSearchTerms(transformer))
                {
                    searchTerm.SearchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[searchTerm.SearchAttributeType];

                    #region Make Operator
                    // For PICA no operator is written here; ToPICAQueryString receives the index i
                    // instead. No operator goes before the first term.
                    if (transformer.OnlineImportSettings.DatabaseType != "PICA")
                    {
                        if (i > 0)
                        {
                            switch (searchTerm.Operator)
                            {
                                case SearchTermOperator.And:
                                    // An empty operator word falls back to a single space, which
                                    // joins the terms by spacing alone.
                                    if (transformer.OnlineImportSettings.QuerySettings.SearchAttributes.AndValue.Length > 0)
                                        queryString.AppendFormat(" {0} ", transformer.OnlineImportSettings.QuerySettings.SearchAttributes.AndValue);
                                    else
                                        queryString.AppendFormat(" ");
                                    break;

                                case SearchTermOperator.Not:
                                    if (transformer.OnlineImportSettings.QuerySettings.SearchAttributes.NotValue.Length > 0)
                                        queryString.AppendFormat(" {0} ", transformer.OnlineImportSettings.QuerySettings.SearchAttributes.NotValue);
                                    else
                                        queryString.AppendFormat(" ");
                                    break;

                                case SearchTermOperator.Or:
                                    if (transformer.OnlineImportSettings.QuerySettings.SearchAttributes.OrValue.Length > 0)
                                        queryString.AppendFormat(" {0} ", transformer.OnlineImportSettings.QuerySettings.SearchAttributes.OrValue);
                                    else
                                        queryString.AppendFormat(" ");
                                    break;
                            }
                        }
                    }
                    #endregion

                    #region Make Begin Group
                    if (supportGroups == true)
                    {
                        if (searchTerm.BeginGroup)
                            queryString.Append(" ( ");
                    }
                    #endregion

                    #region Make Expression
                    if (transformer.OnlineImportSettings.DatabaseType == "PICA")
                        queryString.Append(searchTerm.ToPICAQueryString(transformer, i));
                    else
                        queryString.Append(searchTerm.ToHttpQueryStringEx(transformer));
                    #endregion

                    #region Make End Group
                    if (supportGroups == true)
                    {
                        if (searchTerm.EndGroup)
                            queryString.Append(" ) ");
                    }
                    #endregion

                    ++i;
                }

                // After the terms, every attribute with a SetValue adds a fixed clause joined with
                // the AND word.
                foreach (var searchAttribute in transformer.OnlineImportSettings.QuerySettings.SearchAttributes)
                {
                    if (!string.IsNullOrEmpty(searchAttribute.SetValue))
                    {
                        var format = transformer.OnlineImportSettings.QuerySettings.Format;

                        if (string.IsNullOrEmpty(format))
                        {
                            format = "{0}=\"{1}\"";
                        }
                        else
                        {
                            // Turns the named placeholders into positional ones. For example,
                            // "{SearchAttribute}:{Term}" becomes "{0}:{1}", with {0} the attribute
                            // value and {1} the SetValue.
                            format = format.Replace("{Term}", "{1}");
                            format = format.Replace("{SearchAttribute}", "{0}");
                        }

                        // The AND word is appended even when it is empty, which leaves just
                        // spaces.
                        queryString.Append(" " + transformer.OnlineImportSettings.QuerySettings.SearchAttributes.AndValue);
                        queryString.AppendFormat(" " + format, searchAttribute.Value, searchAttribute.SetValue);
                    }
                }
            }
            else
            {
                // This branch skips PrepareSearchTerms, so limiters are not merged and groups are
                // ignored.
                foreach (var searchTerm in this)
                {
                    searchTerm.SearchAttribute = transformer.OnlineImportSettings.QuerySettings.SearchAttributes[searchTerm.SearchAttributeType];

                    if (i > 0)
                    {
                        // Every term after the first gets "-" for Not and "+" for any other
                        // operator.
                        if (searchTerm.Operator == SearchTermOperator.Not)
                            queryString.Append("-");
                        else
                            queryString.Append("+");
                    }

                    queryString.Append(searchTerm.ToHttpQueryString());

                    ++i;
                }
            }

            return queryString.ToString();
        }
        #endregion

        #region ToZ3950QueryString()
        /// <summary>
        /// The prepared terms go into a group collection, which renders the Z39.50 query.
        /// </summary>
        private string ToZ3950QueryString(Transformer transformer)
        {
            var searchTermGroupCollection = new SearchTermGroupCollection();
            searchTermGroupCollection.CreateGroup(PrepareSearchTerms(transformer));

            return searchTermGroupCollection.ToZ3950QueryString(transformer);
        }
        /// <summary>
        /// Uses the stored terms without limiter merging and needs only attribute definitions, not
        /// a transformer.
        /// </summary>
        public string ToPlainQueryString(SearchAttributeCollection searchAttributes)
        {
            var searchTermGroupCollection = new SearchTermGroupCollection();
            searchTermGroupCollection.CreateGroup(this);

            return searchTermGroupCollection.ToPlainQueryString(searchAttributes);
        }
        #endregion

        #region ToQueryString()
        /// <summary>
        /// Port 80 selects HTTP, as does port 443 for the single transformer with the id below.
        /// Every other port and transformer goes to Z39.50.
        /// </summary>
        public string ToQueryString(Transformer transformer)
        {
            if (transformer.OnlineImportSettings.Port == 80)
                return this.ToHttpQueryString(transformer);
            else if (transformer.Id.ToString() == "b7978129-4fcd-2075-a462-26bfed698a9f" && transformer.OnlineImportSettings.Port == 443)
                return this.ToHttpQueryString(transformer);
            else
                return this.ToZ3950QueryString(transformer);
        }
        #endregion
        #endregion
        #region IXmlSerializable members

        /// <summary>
        /// No schema is supplied; XmlSerializer relies on ReadXml and WriteXml.
        /// </summary>
        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads every SearchTerm element after the reader's current position into this list,
        /// appending to any terms already present.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader r)
        {
            Load(r);
        }

        /// <summary>
        /// Wraps the serializer's writer and writes a SearchTerms element holding the terms.
        /// </summary>
        void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter w)
        {
            var writer = XmlWriterSafe.Create(w);
            Save(writer, "SearchTerms");
        }
        #endregion
    }
}
