/*
 * Holds the two ordered lists of delimiter tags that mark the start and end of an exported record,
 * and moves them to and from XML. The XmlReader constructor fills both lists from `Start` and
 * `End` elements. Save writes the same `Start`/`End`/`DelimiterTag` layout with `type` and `value`
 * attributes, so its output can be read back by that constructor. Clone gives an independent copy
 * whose tag objects are new. The public properties hand out the lists themselves, so callers edit
 * the delimiters in place.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    [Serializable()]
    public class ExportRecordDelimiter
    {
        #region Variables
        /// <summary>
        /// Kept in the order the tags were read or added; Save writes them back in that same order.
        /// </summary>
        private List<ExportRecordDelimiterTag> _startDelimiter = new List<ExportRecordDelimiterTag>();
        private List<ExportRecordDelimiterTag> _endDelimiter = new List<ExportRecordDelimiterTag>();
        #endregion


        public ExportRecordDelimiter()
        { }

        #region Constructors
        /// <summary>
        /// Reads until the given reader is exhausted, so every `Start` or `End` element from the
        /// current position to the end of the input is collected; elements with other names are
        /// skipped, and several `Start` blocks append to the same list.
        /// </summary>
        internal ExportRecordDelimiter(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string name = reader.Name;
                    switch (name)
                    {
                        case "Start":
                            // The subtree reader limits the search to this element's descendants,
                            // so `DelimiterTag` elements under `End` never land in the start list;
                            // disposing it leaves the outer reader on the `Start` end tag, and the
                            // outer loop resumes from there.
                            using (XmlReader subreader = reader.ReadSubtree())
                            {
                                while (subreader.Read())
                                {
                                    if (subreader.NodeType == XmlNodeType.Element && subreader.Name == "DelimiterTag")
                                    {
                                        _startDelimiter.Add(new ExportRecordDelimiterTag(subreader));
                                    }
                                }
                            }
                            break;

                        case "End":
                            using (XmlReader subreader = reader.ReadSubtree())
                            {
                                while (subreader.Read())
                                {
                                    if (subreader.NodeType == XmlNodeType.Element && subreader.Name == "DelimiterTag")
                                    {
                                        _endDelimiter.Add(new ExportRecordDelimiterTag(subreader));
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the live list rather than a copy, so adding or removing tags here changes what
        /// Save and Clone see.
        /// </summary>
        public List<ExportRecordDelimiterTag> EndDelimiter { get { return _endDelimiter; } }
        public List<ExportRecordDelimiterTag> StartDelimiter { get { return _startDelimiter; } }
        #endregion
        #region Methods
        /// <summary>
        /// Each tag is cloned, so editing a tag in the copy leaves this instance's tags untouched.
        /// </summary>
        internal ExportRecordDelimiter Clone()
        {
            ExportRecordDelimiter erd = new ExportRecordDelimiter();
            foreach (ExportRecordDelimiterTag erdd in this._endDelimiter)
            { erd._endDelimiter.Add(erdd.Clone()); }
            foreach (ExportRecordDelimiterTag erdd in this._startDelimiter)
            { erd._startDelimiter.Add(erdd.Clone()); }
            return erd;

        }

        /// <summary>
        /// `Start` and `End` are written even when their lists are empty, as elements with no
        /// children. The enum's name goes into `type`, which matches the Enum.Parse in the tag's
        /// reading constructor.
        /// </summary>
        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("ExportRecordDelimiter");

            writer.WriteStartElement("Start");
            foreach (ExportRecordDelimiterTag sd in this._startDelimiter)
            {
                writer.WriteStartElement("DelimiterTag");

                writer.WriteAttributeString("type", sd.DelimiterType.ToString());
                writer.WriteAttributeString("value", sd.Value);

                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("End");
            foreach (ExportRecordDelimiterTag ed in this._endDelimiter)
            {
                writer.WriteStartElement("DelimiterTag");

                writer.WriteAttributeString("type", ed.DelimiterType.ToString());
                writer.WriteAttributeString("value", ed.Value);

                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
        #endregion
    }
}
