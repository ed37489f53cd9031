/*
 * A single delimiter entry, a kind taken from RecordDelimiterType plus a text value, which can be
 * read from the attributes of a `DelimiterTag` element and copied.
 */
using System;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    [Serializable()]
    public class ExportRecordDelimiterTag
    {
        #region Variables
        private RecordDelimiterType _delimiterType;
        private string _value = string.Empty;
        #endregion

        public ExportRecordDelimiterTag()
        { }

        #region Constructors
        internal ExportRecordDelimiterTag(XmlReader reader)
        {
            // Enum.Parse throws when the attribute text is not a member name or number of
            // RecordDelimiterType, and the match is case-sensitive.
            reader.MoveToAttribute("type");
            this._delimiterType = (RecordDelimiterType)Enum.Parse(typeof(RecordDelimiterType), reader.Value);

            // The reader is left on an attribute; the caller's next Read still moves on to the
            // node after this element.
            reader.MoveToAttribute("value");
            this._value = reader.Value;
        }
        #endregion

        #region Properties
        public RecordDelimiterType DelimiterType
        {
            get { return this._delimiterType; }
            set { this._delimiterType = value; }
        }

        public string Value
        {
            get { return this._value; }
            set { this._value = value; }
        }
        #endregion

        /// <summary>
        /// Both fields are copied; the string is immutable, so sharing it does not link the two
        /// tags.
        /// </summary>
        internal ExportRecordDelimiterTag Clone()
        {
            return new ExportRecordDelimiterTag
            {
                _delimiterType = _delimiterType,
                _value = _value
            };
        }
    }
}
