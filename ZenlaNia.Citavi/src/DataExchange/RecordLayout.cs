/*
 * Holds the record-level layout of an import transformer: the format, the code page text, the
 * regex that finds record tags, and the record, tag and subfield delimiters. The XML constructor
 * reads these from child elements, Save writes them back under a RecordLayout element, and Clone
 * copies them for the same Transformer. IsMatch checks an input text against the tag layout and
 * the record delimiter. EncodingResolved turns the code page text into an Encoding on first use
 * and caches it until Encoding is set again.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Reference type and referencetype mapping part of a tansformer
    /// </summary>
    public class RecordLayout
    {
        #region Variables

        public const string TABULAR_TAG_PREFIX = "£";
        /// <summary>
        /// Regex for a tabular record tag: at a line start, the prefix, one or more digits, then a
        /// colon; e.g. "£12:" matches while "£:" does not.
        /// </summary>
        public const string TABULAR_RECORD_TAG_LAYOUT = @"^" + TABULAR_TAG_PREFIX + @"\d+?:";
        /// <summary>
        /// Cache for EncodingResolved, where null means not yet resolved; the Encoding setter
        /// clears it, and Clone leaves it null so the copy resolves its own.
        /// </summary>
        internal Encoding _encodingResolved;
        /// <summary>
        /// Code page number kept as text; EncodingResolved parses it with Convert.ToInt32.
        /// </summary>
        string _encoding = "65001";
        ImportRecordFormat _format;
        string _recordTagLayout;
        string _recordDelimiter;
        string _resultsCountLayout;
        string _tagDelimiter;
        string _subfieldDelimiter;
        /// <summary>
        /// Set only by the XML constructor and copied by Clone; the RecordDelimiter setter leaves
        /// it unchanged, and Save does not write it because loading derives it again from
        /// RecordDelimiter.
        /// </summary>
        bool _recordDelimiterIsNewLine;

        #endregion

        #region Constructors

        public RecordLayout(Transformer transformer)
        {
            Transformer = transformer;
        }

        internal RecordLayout(XmlReader reader, Transformer transformer) : this(transformer)
        {
            // Reads every remaining node of the reader and keeps the text of known element names;
            // unknown elements are skipped, and a repeated element overwrites the earlier value.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "Format":
                            var format = reader.ReadString();
                            // DEPRECATED in Citavi 5
                            if (format == "Access")
                                format = "None";

                            // Enum.Parse throws for a name that is not an ImportRecordFormat
                            // member, so such a Format value makes the constructor fail.
                            _format = (ImportRecordFormat)Enum.Parse(typeof(ImportRecordFormat), format);
                            break;
                        case "Encoding":
                            _encoding = reader.ReadString();
                            break;
                        case "RecordTagLayout":
                            _recordTagLayout = reader.ReadString();
                            break;
                        case "RecordDelimiter":
                            _recordDelimiter = reader.ReadString().Trim();
                            // if the record delimiter goes over more lines, remove return characters and set the delimiter to new line
                            var recordDelimiterStripped = Regex.Replace(_recordDelimiter, @"\\r|\\n|\|", string.Empty).Trim();
                            if (recordDelimiterStripped.Length == 0)
                            {
                                _recordDelimiterIsNewLine = true;
                            }
                            break;
                        case "TagDelimiter":
                            var delimiter = reader.ReadString();
                            // A tab is kept as read because Trim would reduce it to an empty
                            // string.
                            if (delimiter == "\x9")  // tabulator
                                TagDelimiter = delimiter;
                            else
                                TagDelimiter = delimiter.Trim();
                            break;
                        case "SubfieldDelimiter":
                            _subfieldDelimiter = reader.ReadString().Trim();
                            break;
                        case "ResultsCountLayout":
                            _resultsCountLayout = reader.ReadString();
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        #endregion

        #region Properties


        /// <summary>
        /// Gets or sets the encoding used in the transformer.
        /// </summary>
        /// <returns>A <see cref="System.Text.Encoding"/> type specifying the encoding used of 
        /// the <see cref="Transformer"/>. The default is UTF-8.</returns>
        public string Encoding
        {
            get { return _encoding; }
            set
            {
                _encodingResolved = null;
                _encoding = value;
            }
        }

        public Encoding EncodingResolved
        {
            get
            {
                // The values "?" and "0" to "3" return UTF-8 without caching, so every read
                // repeats this check; any other text is parsed as a code page number.
                if (_encodingResolved == null)
                {
                    if (_encoding == "?" || _encoding == "0" || _encoding == "1" || _encoding == "2" || _encoding == "3")
                        return System.Text.Encoding.UTF8;
                    try
                    {
                        _encodingResolved = System.Text.Encoding.GetEncoding(Convert.ToInt32(_encoding));
                    }
                    catch (Exception e)
                    {
                        // Non-numeric text or an unknown code page falls back to UTF-8; the
                        // fallback is cached, so the exception is logged once per Encoding value.
                        _encodingResolved = System.Text.Encoding.UTF8;
                        Telemetry.TrackException(e, SeverityLevel.Error, ExceptionFlow.Continue);
                    }
                }
                return _encodingResolved;
            }
        }

        /// <summary>
        /// Gets or sets the format this transformer handles.
        /// </summary>
        /// <returns>An enumerator of type <see cref="ImportRecordFormat"/> specifying the type of format this transformer handles.</returns>
        public ImportRecordFormat Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public string RecordTagLayout
        {
            get { return _recordTagLayout; }
            set { _recordTagLayout = value; }
        }

        public string RecordDelimiter
        {
            get { return _recordDelimiter; }
            set { _recordDelimiter = value; }
        }

        bool RecordDelimiterIsNewLine
        {
            get { return _recordDelimiterIsNewLine; }
        }

        internal string ResultsCountLayout
        {
            get { return _resultsCountLayout; }
        }

        public string SubfieldDelimiter
        {
            get { return _subfieldDelimiter; }
            set { _subfieldDelimiter = value; }
        }

        public string TagDelimiter
        {
            get { return _tagDelimiter; }
            set { _tagDelimiter = value; }
        }

        internal Transformer Transformer
        {
            get;
            private set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Shares the same Transformer and copies every layout field but the resolved encoding,
        /// which the copy resolves lazily.
        /// </summary>
        internal RecordLayout Clone()
        {
            return new RecordLayout(Transformer)
            {
                _encoding = _encoding,
                _format = _format,
                _recordDelimiter = _recordDelimiter,
                _recordDelimiterIsNewLine = _recordDelimiterIsNewLine,
                _recordTagLayout = _recordTagLayout,
                _resultsCountLayout = _resultsCountLayout,
                _subfieldDelimiter = _subfieldDelimiter,
                _tagDelimiter = _tagDelimiter
            };
        }

        /// <summary>
        /// Checks if the transformer fits to a given input
        /// </summary>
        /// <param name="input">The input to check</param>
        public bool IsMatch(string input)
        {
            // Multiline makes ^ in the tag layout match at any line start, and the match ignores
            // case.
            bool tagLayoutMatches = Regex.IsMatch(input, _recordTagLayout, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            bool recordDelimiterMatches = false;
            // A delimiter without a leading ^ gets one, so e.g. "%%" must start some line of the
            // input to count.
            if (_recordDelimiter.StartsWith("^"))
            {
                recordDelimiterMatches = Regex.IsMatch(input, _recordDelimiter, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            }
            else
            {
                recordDelimiterMatches = Regex.IsMatch(input, "^" + _recordDelimiter, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            }
            // && binds tighter than ||: the delimiter counts as matched when it is blank and the
            // regex found nothing, or when loading flagged it as a line break, so in both cases
            // only the tag layout decides.
            if (recordDelimiterMatches == false && _recordDelimiter.Trim().Length == 0 || RecordDelimiterIsNewLine)
                recordDelimiterMatches = true;

            return tagLayoutMatches && recordDelimiterMatches;
        }

        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("RecordLayout");
            // Format is written by enum name, which the constructor parses back with Enum.Parse.
            writer.WriteElementString("Format", Format.ToString());
            writer.WriteElementString("Encoding", Encoding);
            writer.WriteElementString("RecordTagLayout", RecordTagLayout);
            writer.WriteElementString("RecordDelimiter", RecordDelimiter);
            // Omitted when empty; on loading an absent element leaves the field null.
            if (!string.IsNullOrEmpty(ResultsCountLayout))
                writer.WriteElementString("ResultsCountLayout", ResultsCountLayout);
            writer.WriteElementString("TagDelimiter", TagDelimiter);
            writer.WriteElementString("SubfieldDelimiter", SubfieldDelimiter);
            writer.WriteEndElement();
        }
        #endregion
    }
}
