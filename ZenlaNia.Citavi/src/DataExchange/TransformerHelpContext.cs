/*
 * Holds the help text for an online search transformer and renders it as RTF for display. An
 * instance has one of three types. Formatted holds ready-made RTF per two-letter language name.
 * Fragment holds wildcard and truncation symbols plus optional custom RTF per language, which
 * Format turns into an options list through Aspose.Words. The parameterless constructor gives
 * None. The XmlReader constructor and Save read and write the same element layout, and ToString
 * picks the text for the current UI language, falls back to "en", and caches it in _rtf.
 * CreateOnlineTransformerListHelpContext merges several transformers' help contexts into one list
 * that shows only what they all have in common.
 */
using Aspose.Words;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    [Serializable()]
    [System.Runtime.Serialization.DataContract()]
    public class TransformerHelpContext
    {
        #region Fields

        /// <summary>
        /// Maps a two-letter language name to RTF text. For a Formatted instance each value is the
        /// complete help text; for a Fragment instance each value is a custom footer appended below
        /// the generated options list. Keys come from XML element names or AddHelpContext, and a
        /// later entry with the same key overwrites the earlier one.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonIgnore]
        Dictionary<string, string> _formattedHelpContextList = new Dictionary<string, string>();
        /// <summary>
        /// Backing field of HelpContextEx; the rendering methods in this class do not read it.
        /// </summary>
        HelpContext _helpContext;

        /// <summary>
        /// The left, middle, right and multiple truncation symbols only decide availability: Format
        /// greys out an option whose symbol is null or empty and never prints the symbol itself.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        string LeftTruncationSymbol { get; set; }
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        string MiddleTruncationSymbol { get; set; }
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        string MultipleTruncation { get; set; }

        /// <summary>
        /// The three wildcard symbols are printed verbatim in red, each followed by its
        /// description; when all three are null or empty, Format omits the whole wildcard block and
        /// its rule line.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        string ReplacesMultipleSymbol { get; set; }

        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        string ReplacesOneOrNoSymbol { get; set; }
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        string ReplacesOneOrMultipleSymbol { get; set; }
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        string RightTruncationSymbol { get; set; }
        /// <summary>
        /// Set by ApplyOnlineQuerySettings; Format lists the NOT, OR and groups options only when
        /// their flag is true, and leaves them out entirely otherwise.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        bool SupportBooleanOperator_NOT { get; set; }
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        bool SupportBooleanOperator_OR { get; set; }
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        bool SupportGroups { get; set; }

        /// <summary>
        /// Unlike the NOT, OR and groups options, the year option is always listed by Format,
        /// greyed out when this flag is false.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonProperty(DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore)]
        bool SupportYearRequest { get; set; }
        /// <summary>
        /// Read from a SupportStringSearch element of a Fragment XML and copied by Clone, but it
        /// has no DataMember attribute and Save does not write it.
        /// </summary>
        bool SupportStringRequest { get; set; }

        /// <summary>
        /// Fallback language looked up whenever the current UI language has no entry in the
        /// dictionary.
        /// </summary>
        string _defaultCultureInfo = "en";
        /// <summary>
        /// Cached output: set by Format or LoadFromXml, returned by ToString and cleared by Reset.
        /// </summary>
        string _rtf = string.Empty;
        /// <summary>
        /// The field initializer gives Formatted, which the parameterless constructor replaces with
        /// None.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Newtonsoft.Json.JsonIgnore]
        TransformerHelpContextType _transformerHelpContextType = TransformerHelpContextType.Formatted;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty None instance; for it Format does nothing, so ToString returns whatever
        /// _rtf holds, which is empty until LoadFromXml sets it.
        /// </summary>
        internal TransformerHelpContext()
        {
            _transformerHelpContextType = TransformerHelpContextType.None;
        }

        /// <summary>
        /// Expects the reader on the help context element. A type attribute of "fragment" selects
        /// the Fragment layout; any other value, or a missing attribute (MoveToAttribute then
        /// leaves the reader on the element, whose Value is empty), selects Formatted.
        /// </summary>
        internal TransformerHelpContext(XmlReader reader)
        {
            reader.MoveToAttribute("type");
            if (reader.Value == "fragment")
            {
                // Moves back from the attribute to the element, because ReadSubtree has to start
                // on an element to cover all of its children.
                reader.MoveToElement();
                _transformerHelpContextType = TransformerHelpContextType.Fragment;
                using (XmlReader xmlReader = reader.ReadSubtree())
                {
                    // The first Read puts the subtree reader on the outer element itself, so the
                    // loop below only visits its descendants.
                    xmlReader.Read();
                    while (xmlReader.Read())
                    {
                        if (xmlReader.NodeType == XmlNodeType.Element)
                        {
                            switch (xmlReader.Name)
                            {
                                case "MiddleTruncation":
                                    // ReadString returns the element's text content; trimming
                                    // keeps indentation and line breaks around the symbol out of
                                    // the stored value.
                                    this.MiddleTruncationSymbol = xmlReader.ReadString().Trim();
                                    break;
                                case "LeftTruncation":
                                    this.LeftTruncationSymbol = xmlReader.ReadString().Trim();
                                    break;
                                case "RightTruncation":
                                    this.RightTruncationSymbol = xmlReader.ReadString().Trim();
                                    break;
                                case nameof(MultipleTruncation):
                                    this.MultipleTruncation = xmlReader.ReadString().Trim();
                                    break;
                                case nameof(ReplacesMultipleSymbol):
                                    this.ReplacesMultipleSymbol = xmlReader.ReadString().Trim();
                                    break;
                                case nameof(ReplacesOneOrMultipleSymbol):
                                    this.ReplacesOneOrMultipleSymbol = xmlReader.ReadString().Trim();
                                    break;
                                case nameof(ReplacesOneOrNoSymbol):
                                    this.ReplacesOneOrNoSymbol = xmlReader.ReadString().Trim();
                                    break;
                                case "SupportStringSearch":
                                    // XmlConvert.ToBoolean accepts only true, false, 1 or 0 after
                                    // trimming and throws FormatException for anything else.
                                    this.SupportStringRequest = XmlConvert.ToBoolean(xmlReader.ReadString().Trim());
                                    break;
                                case "Custom":
                                    // Each child of Custom names a language, and the CDATA inside
                                    // it becomes that language's footer RTF. For example,
                                    // <Custom><de><![CDATA[x]]></de></Custom> stores x under "de".
                                    // A CDATA that comes before any child element is ignored,
                                    // because the key is still empty then.
                                    using (XmlReader customReader = xmlReader.ReadSubtree())
                                    {
                                        customReader.Read();
                                        string helpContextKey = string.Empty;
                                        while (customReader.Read())
                                        {
                                            if (customReader.NodeType == XmlNodeType.Element)
                                            {
                                                helpContextKey = customReader.Name;
                                            }
                                            else if (customReader.NodeType == XmlNodeType.CDATA && !string.IsNullOrEmpty(helpContextKey))
                                            {
                                                this._formattedHelpContextList[helpContextKey] = customReader.Value;
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                reader.MoveToElement();
                _transformerHelpContextType = TransformerHelpContextType.Formatted;
                using (XmlReader formattedReader = reader.ReadSubtree())
                {
                    formattedReader.Read();
                    // Each element met becomes the current key, and each CDATA section is stored
                    // under the most recent element name; only a CDATA that comes before every
                    // element goes to "en". For example, a bare CDATA followed by
                    // <de><![CDATA[y]]></de> gives the entries "en" and "de".
                    string helpContextKey = string.Empty;
                    while (formattedReader.Read())
                    {
                        if (formattedReader.NodeType == XmlNodeType.Element)
                        {
                            helpContextKey = formattedReader.Name;
                        }
                        else if (formattedReader.NodeType == XmlNodeType.CDATA && !string.IsNullOrEmpty(helpContextKey))
                        {
                            this._formattedHelpContextList[helpContextKey] = formattedReader.Value;
                        }
                        else if (formattedReader.NodeType == XmlNodeType.CDATA)
                        {
                            this._formattedHelpContextList["en"] = formattedReader.Value;
                        }
                    }
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="HelpContext">HelpContext</see> that should be transformed.
        /// </summary>
        public HelpContext HelpContextEx
        {
            get => _helpContext;
            internal set => _helpContext = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Switching the type changes which data Format renders and which layout Save writes; the
        /// symbols and the dictionary themselves stay as they are.
        /// </summary>
        internal TransformerHelpContextType HelpContextType
        {
            get
            {
                return _transformerHelpContextType;
            }
            set
            {
                _transformerHelpContextType = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a language depending help context to the transformer.
        /// </summary>
        /// <param name="twoLetterISOLanguageName"></param>
        /// <param name="helpContextRtf">The help context to add.</param>
        public void AddHelpContext(string twoLetterISOLanguageName, string helpContextRtf)
        {
            // Adds or replaces the text for that language after trimming it; a null helpContextRtf
            // throws, because Trim is called on it.
            this._formattedHelpContextList[twoLetterISOLanguageName] = helpContextRtf.Trim();
        }

        /// <summary>
        /// Derives the option flags from the query settings. NOT and OR count as supported when
        /// their operator strings are non-empty, a null SupportGroups counts as false, and year
        /// requests are supported when any search attribute has the DateOfPublication type. Symbols
        /// and language texts are not touched.
        /// </summary>
        internal void ApplyOnlineQuerySettings(TransformerOnlineQuerySettings onlineQuerySettings)
        {
            SupportBooleanOperator_NOT = !string.IsNullOrEmpty(onlineQuerySettings.SearchAttributes.NotValue);
            SupportBooleanOperator_OR = !string.IsNullOrEmpty(onlineQuerySettings.SearchAttributes.OrValue);
            SupportGroups = onlineQuerySettings.SearchAttributes.SupportGroups ?? false;
            SupportYearRequest = onlineQuerySettings.SearchAttributes.Any(item => item.SearchAttributeType == SearchAttributeType.DateOfPublication);
        }

        /// <summary>
        /// Writes one option line. An available option gets a black bullet and black text, and an
        /// unavailable one gets no bullet and grey text. In available text, '|' separates plain and
        /// highlighted parts, and the segments at odd positions after splitting are red. For
        /// example, "Use |*| at the end" splits into "Use ", "*" and " at the end", so only * is
        /// red. Unavailable text is written with the pipes removed.
        /// </summary>
        private static void AppendSearchOption(DocumentBuilder builder, string text, bool available)
        {
            if (available)
            {
                builder.Font.Color = KnownColors.FontBlack;
                builder.Write("●");
            }
            // The font is set after the bullet, so the bullet uses the builder's current font, and
            // the rest of the line uses the configured RTF default font, or Segoe UI when none is
            // set.
            builder.Font.Name = Environment.DefaultFontForRtf?.Name ?? "Segoe UI";
            builder.Font.Color = available ? KnownColors.FontBlack : KnownColors.FontGray;
            builder.Write(" ");
            if (available && text.IndexOf("|") != -1)
            {
                int index = 0;
                foreach (string item in text.Split('|'))
                {
                    if (index % 2 == 1)
                    {
                        builder.Font.Color = KnownColors.TitleRed;
                        builder.Write(item);
                    }
                    else
                    {
                        builder.Font.Color = KnownColors.FontBlack;
                        builder.Write(item);
                    }
                    index++;
                }
            }
            else
            {
                builder.Write(text.Replace("|", string.Empty));
            }
            builder.Writeln();
        }

        /// <summary>
        /// Builds one RTF options list for several transformers from each transformer's
        /// OnlineImportSettings.HelpContext and QuerySettings. Any exception, for example from a
        /// null settings object or operator string, is sent to telemetry, and the method then
        /// returns an empty string.
        /// </summary>
        public static string CreateOnlineTransformerListHelpContext(List<Transformer> transformerList, bool simpleSearch)
        {
            try
            {
                // Each symbol variable has three states. string.Empty means no transformer has
                // been seen yet, a symbol means every transformer so far uses exactly that symbol,
                // and null means they disagree or one lacks it; once null it stays null. For
                // example, "*", "*", "?" gives "*" after two transformers and null after the
                // third, and "*" followed by an empty symbol gives null.
                string firstLeftTruncationSymbol = string.Empty;
                string firstMiddleTruncationSymbol = string.Empty;
                string firstMultipleTruncation = string.Empty;
                string firstReplacesMultipleSymbol = string.Empty;
                string firstReplacesOneOrMultipleSymbol = string.Empty;
                string firstReplacesOneOrNoSymbol = string.Empty;
                string firstRightTruncationSymbol = string.Empty;

                // Feature flags start true and are cleared by the first transformer that lacks the
                // feature, so the list offers a feature only if every transformer supports it.
                // With an empty list all flags stay true and every symbol stays empty, so the
                // truncation lines come out greyed.
                bool supportBooleanOperator_NOT = true;
                bool supportBooleanOperator_OR = true;
                bool supportGroups = true;
                bool supportYearRequest = true;
                bool supportStringSearch = true;

                // Get common options
                foreach (Transformer transformer in transformerList)
                {
                    TransformerHelpContext transformerHelpContext = transformer.OnlineImportSettings.HelpContext;

                    // LeftTruncationSymbol
                    if (string.IsNullOrEmpty(transformerHelpContext.LeftTruncationSymbol) && firstLeftTruncationSymbol != null)
                    {
                        firstLeftTruncationSymbol = null;
                    }
                    else if (firstLeftTruncationSymbol == string.Empty)
                    {
                        firstLeftTruncationSymbol = transformerHelpContext.LeftTruncationSymbol;
                    }
                    else if (transformerHelpContext.LeftTruncationSymbol != firstLeftTruncationSymbol)
                    {
                        firstLeftTruncationSymbol = null;
                    }
                    // MiddleTruncationSymbol
                    if (string.IsNullOrEmpty(transformerHelpContext.MiddleTruncationSymbol) && firstMiddleTruncationSymbol != null)
                    {
                        firstMiddleTruncationSymbol = null;
                    }
                    else if (firstMiddleTruncationSymbol == string.Empty)
                    {
                        firstMiddleTruncationSymbol = transformerHelpContext.MiddleTruncationSymbol;
                    }
                    else if (transformerHelpContext.MiddleTruncationSymbol != firstMiddleTruncationSymbol)
                    {
                        firstMiddleTruncationSymbol = null;
                    }
                    // MultipleTruncation
                    if (string.IsNullOrEmpty(transformerHelpContext.MultipleTruncation) && firstMultipleTruncation != null)
                    {
                        firstMultipleTruncation = null;
                    }
                    else if (firstMultipleTruncation == string.Empty)
                    {
                        firstMultipleTruncation = transformerHelpContext.MultipleTruncation;
                    }
                    else if (transformerHelpContext.MultipleTruncation != firstMultipleTruncation)
                    {
                        firstMultipleTruncation = null;
                    }
                    // ReplacesMultipleSymbol
                    if (string.IsNullOrEmpty(transformerHelpContext.ReplacesMultipleSymbol) && firstReplacesMultipleSymbol != null)
                    {
                        firstReplacesMultipleSymbol = null;
                    }
                    else if (firstReplacesMultipleSymbol == string.Empty)
                    {
                        firstReplacesMultipleSymbol = transformerHelpContext.ReplacesMultipleSymbol;
                    }
                    else if (transformerHelpContext.ReplacesMultipleSymbol != firstReplacesMultipleSymbol)
                    {
                        firstReplacesMultipleSymbol = null;
                    }
                    // ReplacesOneOrNoSymbol
                    if (string.IsNullOrEmpty(transformerHelpContext.ReplacesOneOrNoSymbol) && firstReplacesOneOrNoSymbol != null)
                    {
                        firstReplacesOneOrNoSymbol = null;
                    }
                    else if (firstReplacesOneOrNoSymbol == string.Empty)
                    {
                        firstReplacesOneOrNoSymbol = transformerHelpContext.ReplacesOneOrNoSymbol;
                    }
                    else if (transformerHelpContext.ReplacesOneOrNoSymbol != firstReplacesOneOrNoSymbol)
                    {
                        firstReplacesOneOrNoSymbol = null;
                    }
                    // ReplacesOneOrMultipleSymbol
                    if (string.IsNullOrEmpty(transformerHelpContext.ReplacesOneOrMultipleSymbol) && firstReplacesOneOrMultipleSymbol != null)
                    {
                        firstReplacesOneOrMultipleSymbol = null;
                    }
                    else if (firstReplacesOneOrMultipleSymbol == string.Empty)
                    {
                        firstReplacesOneOrMultipleSymbol = transformerHelpContext.ReplacesOneOrMultipleSymbol;
                    }
                    else if (transformerHelpContext.ReplacesOneOrMultipleSymbol != firstReplacesOneOrMultipleSymbol)
                    {
                        firstReplacesOneOrMultipleSymbol = null;
                    }
                    // RightTruncationSymbol
                    if (string.IsNullOrEmpty(transformerHelpContext.RightTruncationSymbol) && firstRightTruncationSymbol != null)
                    {
                        firstRightTruncationSymbol = null;
                    }
                    else if (firstRightTruncationSymbol == string.Empty)
                    {
                        firstRightTruncationSymbol = transformerHelpContext.RightTruncationSymbol;
                    }
                    else if (transformerHelpContext.RightTruncationSymbol != firstRightTruncationSymbol)
                    {
                        firstRightTruncationSymbol = null;
                    }
                    // In a simple search, boolean operators and groups are never offered, whatever
                    // the transformers support.
                    if (!simpleSearch)
                    {
                        // An empty OR or NOT string marks the operator as unsupported. Here only
                        // an explicit false clears groups, while a null SupportGroups leaves the
                        // flag as it is.
                        if (transformer.OnlineImportSettings.QuerySettings.SearchAttributes.OrValue.Length == 0)
                        {
                            supportBooleanOperator_OR = false;
                        }

                        if (transformer.OnlineImportSettings.QuerySettings.SearchAttributes.NotValue.Length == 0)
                        {
                            supportBooleanOperator_NOT = false;
                        }

                        if (transformer.OnlineImportSettings.QuerySettings.SearchAttributes.SupportGroups == false)
                        {
                            supportGroups = false;
                        }
                    }
                    else
                    {
                        supportBooleanOperator_OR = false;
                        supportGroups = false;
                        supportBooleanOperator_NOT = false;
                    }

                    // Once the flag is false it is not recomputed, so a later transformer cannot
                    // switch it back on.
                    if (supportYearRequest)
                    {
                        supportYearRequest = transformer.OnlineImportSettings.QuerySettings.SearchAttributes.Contains(SearchAttributeType.DateOfPublication);
                    }
                    if(supportStringSearch)
                    {
                        supportStringSearch = transformerHelpContext.SupportStringRequest;
                    }
                }

                // The custom footer is used only when exactly one transformer is given; with
                // several, every footer is dropped and only the merged options are shown.
                return Format((transformerList.Count == 1) ? transformerList[0].OnlineImportSettings.HelpContext.GetCustomHelpTextFragment() : null, firstMiddleTruncationSymbol, firstMultipleTruncation, firstReplacesMultipleSymbol, firstReplacesOneOrMultipleSymbol, firstReplacesOneOrNoSymbol, firstLeftTruncationSymbol, firstRightTruncationSymbol, supportBooleanOperator_NOT, supportBooleanOperator_OR, supportGroups, supportYearRequest, supportStringSearch);
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception);
            }
            return string.Empty;
        }

        /// <summary>
        /// Creates a copy of the current <see cref="TransformerHelpContext">TransformerHelpContext</see> instance.
        /// </summary>
        /// <returns>The copy of the current  <see cref="TransformerHelpContext">TransformerHelpContext</see> instance.</returns>
        internal TransformerHelpContext Clone()
        {
            TransformerHelpContext transformerHelpContext = new TransformerHelpContext();

            // A formatted instance copies only its language texts, while the other types copy the
            // symbols and any custom footer texts. The type is copied afterwards because the new
            // instance starts as None.
            if (_transformerHelpContextType == TransformerHelpContextType.Formatted)
            {
                foreach (KeyValuePair<string, string> helpContext in _formattedHelpContextList)
                {
                    // Add on the new, empty dictionary cannot meet a duplicate key, since the
                    // source keys are already unique.
                    transformerHelpContext._formattedHelpContextList.Add(helpContext.Key, helpContext.Value);
                }
            }
            else
            {
                transformerHelpContext.LeftTruncationSymbol = LeftTruncationSymbol;
                transformerHelpContext.MiddleTruncationSymbol = MiddleTruncationSymbol;
                transformerHelpContext.MultipleTruncation = MultipleTruncation;
                transformerHelpContext.ReplacesMultipleSymbol = ReplacesMultipleSymbol;
                transformerHelpContext.ReplacesOneOrMultipleSymbol = ReplacesOneOrMultipleSymbol;
                transformerHelpContext.ReplacesOneOrNoSymbol = ReplacesOneOrNoSymbol;
                transformerHelpContext.RightTruncationSymbol = RightTruncationSymbol;
                foreach (KeyValuePair<string, string> helpContext in _formattedHelpContextList)
                {
                    transformerHelpContext._formattedHelpContextList[helpContext.Key] = helpContext.Value;
                }
            }
            transformerHelpContext._transformerHelpContextType = _transformerHelpContextType;
            // The flags are copied for every type, but _rtf and HelpContextEx are not, so the
            // clone starts with empty cached text and no HelpContext.
            transformerHelpContext.SupportYearRequest = SupportYearRequest;
            transformerHelpContext.SupportBooleanOperator_NOT = SupportBooleanOperator_NOT;
            transformerHelpContext.SupportBooleanOperator_OR = SupportBooleanOperator_OR;
            transformerHelpContext.SupportGroups = SupportGroups;
            transformerHelpContext.SupportStringRequest = SupportStringRequest;
            return transformerHelpContext;
        }

        /// <summary>
        /// Renders the options list with Aspose.Words in this order: a red title and a grey rule,
        /// the wildcard block, the four truncation lines, the supported operator and group lines,
        /// the year line, another rule, and finally the custom RTF footer if given. The document is
        /// saved as RTF into memory and returned as a string.
        /// </summary>
        static string Format(string customRtfString, string middleTruncationSymbol, string multipleTruncation, string replacesMultipleSymbol,
                             string replacesOneOrMultipleSymbol, string replacesOneOrNoSymbol, string leftTruncationSymbol, string rightTruncationSymbol,
                             bool supportBooleanOperator_NOT, bool supportBooleanOperator_OR, bool supportGroups, bool supportYearRequest, bool supportStringSearch)
        {
            DocumentBuilder builder = new DocumentBuilder(RtfUtility.CreateDocument(false));

            builder.Font.Color = KnownColors.FontBlack;
            builder.Font.Name = Environment.DefaultFontForRtf?.Name ?? "Segoe UI";
            builder.Font.Color = KnownColors.TitleRed;
            builder.Writeln(Strings.TransformerHelpContext_OnlineSearchOptions);
            builder.Font.Color = KnownColors.FontGray;
            builder.Writeln("――――――――――――");
            builder.Font.Color = KnownColors.FontBlack;

            // Truncations
            if (!(string.IsNullOrEmpty(replacesOneOrNoSymbol) && string.IsNullOrEmpty(replacesMultipleSymbol) && string.IsNullOrEmpty(replacesOneOrMultipleSymbol)))
            {
                // Replaces one or no character
                if (!string.IsNullOrEmpty(replacesOneOrNoSymbol))
                {
                    // Each wildcard symbol that is set is printed in red, followed by its
                    // description in black; the block and its closing rule appear only when at
                    // least one of the three symbols is set.
                    builder.Font.Color = KnownColors.TitleRed;
                    builder.Write(replacesOneOrNoSymbol);
                    builder.Font.Color = KnownColors.FontBlack;
                    builder.Writeln(" " + Strings.TransformerHelpContext_ReplacesOneOrNo_2);
                }
                // Replaces many or no characters
                if (!string.IsNullOrEmpty(replacesMultipleSymbol))
                {
                    builder.Font.Color = KnownColors.TitleRed;
                    builder.Write(replacesMultipleSymbol);
                    builder.Font.Color = KnownColors.FontBlack;
                    builder.Writeln(" " + Strings.TransformerHelpContext_ReplacesManyOrNo_2);
                }
                // Replaces one or many characters
                if (!string.IsNullOrEmpty(replacesOneOrMultipleSymbol))
                {
                    builder.Font.Color = KnownColors.TitleRed;
                    builder.Write(replacesOneOrMultipleSymbol);
                    builder.Font.Color = KnownColors.FontBlack;
                    builder.Writeln(" " + Strings.TransformerHelpContext_ReplacesManyOrOne);
                }

                builder.Font.Color = KnownColors.FontGray;
                builder.Writeln("――――――――――――");
                builder.Font.Color = KnownColors.FontBlack;
            }

            // Truncation
            AppendSearchOption(builder, Strings.TransformerHelpContext_RightTruncation, !string.IsNullOrEmpty(rightTruncationSymbol));

            // Left Truncation
            AppendSearchOption(builder, Strings.TransformerHelpContext_LeftTruncation, !string.IsNullOrEmpty(leftTruncationSymbol));

            // Middle Truncation
            AppendSearchOption(builder, Strings.TransformerHelpContext_MiddleTruncation, !string.IsNullOrEmpty(middleTruncationSymbol));

            // Multiple Truncation
            AppendSearchOption(builder, Strings.TransformerHelpContext_MultipleTruncation, !string.IsNullOrEmpty(multipleTruncation));

            // NOT Request
            if (supportBooleanOperator_NOT)
            {
                // The NOT, OR and groups lines are only written when supported and then always in
                // the available style, while the truncation and year lines are always written and
                // greyed out when unavailable.
                AppendSearchOption(builder, Strings.TransformerHelpContext_NOTRequestNotSupported, supportBooleanOperator_NOT);
            }

            // OR Request
            if (supportBooleanOperator_OR)
            {
                AppendSearchOption(builder, Strings.TransformerHelpContext_ORRequestNotSupported, supportBooleanOperator_OR);
            }

            // Div Group Request
            if (supportGroups)
            {
                AppendSearchOption(builder, Strings.TransformerHelpContext_GroupsNotSupported, supportGroups);
            }

            // Year Request
            AppendSearchOption(builder, Strings.TransformerHelpContext_YearRequestSupported, supportYearRequest);

            builder.Font.Color = KnownColors.FontGray;
            builder.Writeln("――――――――――――");
            builder.Font.Color = KnownColors.FontBlack;

            // Footer
            if (!string.IsNullOrEmpty(customRtfString))
            {
                // The custom text is parsed as RTF and merged into the document at the builder's
                // position, after the closing rule, followed by a line break.
                builder.InsertRtf(customRtfString);
                builder.Writeln();
            }

            string result = string.Empty;
            using (MemoryStream stream = new MemoryStream())
            {
                builder.Document.Save(stream, SaveFormat.Rtf);
                // The saved bytes are turned into a string with Encoding.Default, which depends on
                // the runtime and the system settings.
                result = Encoding.Default.GetString(stream.ToArray());
            }

            // If the saved text has a line break between the opening brace and \rtf1, it is
            // removed, so the header reads {\rtf1 without a break.
            result = result.Replace("{\r\n\\rtf1", "{\\rtf1");
            return result;
        }

        /// <summary>
        /// Processes the the properties and creates the help context.
        /// </summary>
        void Format()
        {
            try
            {

                // Rebuilds _rtf on every call according to the type. None leaves _rtf untouched,
                // so text that LoadFromXml put on a None instance survives ToString.
                switch (_transformerHelpContextType)
                {
                    case TransformerHelpContextType.None:
                        break;
                    case TransformerHelpContextType.Fragment:

                        // The footer is looked up by the current UI language's two-letter name,
                        // then by "en"; if neither is present, the list is rendered without a
                        // footer. For example, the UI culture de-CH looks up "de".
                        string customRtfString = null;
                        if (_formattedHelpContextList.ContainsKey(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName))
                        {
                            customRtfString = _formattedHelpContextList[System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName];
                        }
                        else if (_defaultCultureInfo != null && _formattedHelpContextList.ContainsKey(_defaultCultureInfo))
                        {
                            customRtfString = _formattedHelpContextList[_defaultCultureInfo];
                        }
                        _rtf = Format(customRtfString, MiddleTruncationSymbol, MultipleTruncation, ReplacesMultipleSymbol, ReplacesOneOrMultipleSymbol, ReplacesOneOrNoSymbol, LeftTruncationSymbol, RightTruncationSymbol, SupportBooleanOperator_NOT, SupportBooleanOperator_OR, SupportGroups, SupportYearRequest, SupportStringRequest);
                        break;
                    case TransformerHelpContextType.Formatted:

                        // Uses the same language lookup as Fragment. If neither the UI language
                        // nor "en" has an entry, the first key the dictionary enumerates is used,
                        // and with an empty dictionary the loop does nothing and _rtf keeps its
                        // previous value.
                        if (_formattedHelpContextList.TryGetValue(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName, out string exactCultureMatch)
                            || (_defaultCultureInfo != null && _formattedHelpContextList.TryGetValue(_defaultCultureInfo, out exactCultureMatch)))
                        {
                            _rtf = exactCultureMatch;
                        }
                        else
                        {
                            foreach (string helpContextCultureName in _formattedHelpContextList.Keys)
                            {
                                _rtf = _formattedHelpContextList[helpContextCultureName];
                                break;
                            }
                        }
                        if (!string.IsNullOrEmpty(_rtf))
                        {
                            _rtf = _rtf.Replace("red255\\green136\\blue17", "red225\\green0\\blue0");
                            _rtf = _rtf.Replace("red128\\green128\\blue128", "red0\\green0\\blue0");
                            _rtf = _rtf.Replace("\\u9658?", string.Empty);
                        }

                        break;
                }
            }
            catch (Exception exception)
            {
                // Exceptions are reported to telemetry and swallowed, so ToString still returns
                // whatever _rtf held when the failure happened.
                Telemetry.TrackException(exception);
            }
        }

        /// <summary>
        /// Loads the help text from the specified xml element.
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="helpContextElement">Xml element containing the help context.</param>
        internal void LoadFromXml(CitaviEngine engine, XmlElement helpContextElement)
        {
            // Fills the symbols or _rtf from an XmlElement without changing the type. A fragment
            // element must contain all seven symbol children, since a missing one makes the
            // indexer return null and InnerText throw; Custom footers and SupportStringSearch are
            // not read here. For other type values, the child named after the current UI language
            // is used, else the first child node, and an element without a type attribute gives
            // its whole inner text.
            if (helpContextElement.HasAttribute("type"))
            {
                if (helpContextElement.GetAttribute("type") == "fragment")
                {
                    MiddleTruncationSymbol = helpContextElement["MiddleTruncation"].InnerText;
                    LeftTruncationSymbol = helpContextElement["LeftTruncation"].InnerText;
                    ReplacesMultipleSymbol = helpContextElement["ReplacesMultipleSymbol"].InnerText;
                    MultipleTruncation = helpContextElement["MultipleTruncation"].InnerText;
                    ReplacesOneOrMultipleSymbol = helpContextElement["ReplacesOneOrMultipleSymbol"].InnerText;
                    ReplacesOneOrNoSymbol = helpContextElement["ReplacesOneOrNoSymbol"].InnerText;
                    RightTruncationSymbol = helpContextElement["RightTruncation"].InnerText;
                }
                else
                {
                    if (helpContextElement[System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName] != null)
                    {
                        _rtf = helpContextElement[System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName].InnerText;
                    }
                    else
                    {
                        if (helpContextElement.ChildNodes.Count > 0)
                        {
                            // Get the first available help context node, whatever it is and whatever its culture is.
                            _rtf = helpContextElement.ChildNodes[0].InnerText;
                        }
                    }
                }
            }
            else
            {
                this._rtf = helpContextElement.InnerText;
            }
        }

        /// <summary>
        /// Returns the dictionary text for the current UI language, else for "en", else null. For a
        /// Fragment this is the custom footer; for a Formatted instance it is the whole help text,
        /// since both types share the dictionary.
        /// </summary>
        string GetCustomHelpTextFragment()
        {
            if (_formattedHelpContextList.ContainsKey(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName))
            {
                return _formattedHelpContextList[System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName];
            }
            else if (_defaultCultureInfo != null && _formattedHelpContextList.ContainsKey(_defaultCultureInfo))
            {
                return _formattedHelpContextList[_defaultCultureInfo];
            }
            return null;
        }

        /// <summary>
        /// Updates the value of the help context. Used to update the help context if a language has been changed.
        /// </summary>
        internal void Reset()
        {
            // Clears only the cached text. The next ToString rebuilds it in the current UI
            // language for Fragment and Formatted instances, while a None instance then returns an
            // empty string.
            this._rtf = string.Empty;
        }

        /// <summary>
        /// Writes the layout the XmlReader constructor reads. A Fragment writes type="fragment",
        /// the seven symbols and, if any language texts exist, a Custom element with one CDATA
        /// child per language. Every other type, None included, is written as type="formatted" with
        /// one CDATA child per language, so a None instance reloads as Formatted. The support flags
        /// are not written.
        /// </summary>
        internal void Save(XmlWriterSafe writer, string elementName = "HelpContext")
        {
            writer.WriteStartElement(elementName);

            if (_transformerHelpContextType == TransformerHelpContextType.Fragment)
            {
                writer.WriteAttributeString("type", "fragment");
                // MiddleTruncation
                writer.WriteElementString("MiddleTruncation", MiddleTruncationSymbol);
                // LeftTruncation
                writer.WriteElementString("LeftTruncation", LeftTruncationSymbol);
                // RightTruncation
                writer.WriteElementString("RightTruncation", RightTruncationSymbol);
                // MultipleTruncation
                writer.WriteElementString("MultipleTruncation", MultipleTruncation);
                // ReplacesMultipleSymbol
                writer.WriteElementString("ReplacesMultipleSymbol", ReplacesMultipleSymbol);
                // ReplacesOneOrMultipleSymbol
                writer.WriteElementString("ReplacesOneOrMultipleSymbol", ReplacesOneOrMultipleSymbol);
                // ReplacesOneOrNoSymbol
                writer.WriteElementString("ReplacesOneOrNoSymbol", ReplacesOneOrNoSymbol);

                // Custom help context for online search options form
                if (_formattedHelpContextList.Count > 0)
                {
                    writer.WriteStartElement("Custom");
                    foreach (string cultureName in _formattedHelpContextList.Keys)
                    {
                        // Language names become element names, so they have to be valid XML names
                        // for the writer to accept them.
                        writer.WriteStartElement(cultureName);
                        writer.WriteCData(_formattedHelpContextList[cultureName]);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }
            else
            {
                writer.WriteAttributeString("type", "formatted");

                foreach (string cultureName in _formattedHelpContextList.Keys)
                {
                    writer.WriteStartElement(cultureName);
                    writer.WriteCData(_formattedHelpContextList[cultureName]);
                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns a RTF-formatted string containing various details about the transformer.
        /// </summary>
        /// <returns>A RTF-formatted string containing various details about the transformer.</returns>
        public override string ToString()
        {
            // Rendering runs on every call, so a change of the UI language shows up at the next
            // call without Reset.
            this.Format();
            return _rtf;
        }


        #endregion
    }
}
