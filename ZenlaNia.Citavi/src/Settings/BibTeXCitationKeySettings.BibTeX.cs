/*
 * Holds the key-template, LaTeX command and TeX options of the citation-key settings, storing each
 * value by name through the base class's GetValue and SetValue. Collection properties are read
 * lazily: a cached field is filled from the stored value or, when none exists, from a new default
 * that is stored at once. Setters replace the cached collection's contents in place, so holders of
 * the old reference see the change. The two pattern builders turn the configured cite commands
 * into regular expressions, and LoadC4Settings fills the properties from an XML element stream.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.Settings
{
    [CitaviSettings(CloudSync = true)]
    public partial class BibTeXCitationKeySettings
    {
        [DataMember]
        [CitaviSettingsProperty(false)]
        public KeyTemplateCollection BibTeXKeyTemplates
        {
            get
            {
                // First access loads the stored collection. Only when nothing is stored is a new
                // collection built with true, reset and stored, and later reads return the same
                // cached instance.
                if (_bibTeXKeyTemplates == null)
                {
                    if ((_bibTeXKeyTemplates = GetValue<KeyTemplateCollection>("BibTeXKeyTemplates")) == null)
                    {
                        _bibTeXKeyTemplates = new KeyTemplateCollection(true);
                        _bibTeXKeyTemplates.Reset();
                        SetValue(_bibTeXKeyTemplates, "BibTeXKeyTemplates");
                    }
                }
                return _bibTeXKeyTemplates;
            }
            set
            {
                // With nothing cached, the value is stored and cached as given, so a set before
                // any get never looks at the stored value. Otherwise a different instance's
                // contents are copied into the cached one by Replace, and assigning the cached
                // instance itself does nothing.
                if (_bibTeXKeyTemplates == null)
                {
                    SetValue(value, "BibTeXKeyTemplates");
                    _bibTeXKeyTemplates = value;
                }
                else if (value != _bibTeXKeyTemplates)
                {
                    _bibTeXKeyTemplates.Replace(value);
                }
            }
        }
        /// <summary>
        /// Cache for BibTeXKeyTemplates; null until the first get or set.
        /// </summary>
        KeyTemplateCollection _bibTeXKeyTemplates;

        [DataMember]
        [CitaviSettingsProperty(false)]
        public KeyTemplateCollection CitationKeyTemplates
        {
            get
            {
                // Same lazy scheme as BibTeXKeyTemplates, but the default collection is built with
                // false.
                if (_citationKeyTemplates == null)
                {
                    if ((_citationKeyTemplates = GetValue<KeyTemplateCollection>("CitationKeyTemplates")) == null)
                    {
                        _citationKeyTemplates = new KeyTemplateCollection(false);
                        _citationKeyTemplates.Reset();
                        SetValue(_citationKeyTemplates, "CitationKeyTemplates");
                    }
                }
                return _citationKeyTemplates;
            }
            set
            {
                // Same in-place replacement rule as the BibTeXKeyTemplates setter.
                if (_citationKeyTemplates == null)
                {
                    SetValue(value, "CitationKeyTemplates");
                    _citationKeyTemplates = value;
                }
                else if (value != _citationKeyTemplates)
                {
                    _citationKeyTemplates.Replace(value);
                }
            }
        }
        KeyTemplateCollection _citationKeyTemplates;

        [DataMember]
        public bool IsCitationKeyEnabled
        {
            get { return GetValue<bool>("IsCitationKeyEnabled"); }
            set { SetValue(value, "IsCitationKeyEnabled"); }
        }

        [DataMember]
        public bool IsTeXEnabled
        {
            get { return GetValue<bool>("IsTeXEnabled"); }
            set { SetValue(value, "IsTeXEnabled"); }
        }

        [DataMember]
        public LaTeXCommandCollection LaTeXCiteCommands
        {
            get
            {
                // Without a stored collection, four default cite commands are created and stored
                // through SetValue at once.
                if (_laTeXCiteCommands == null)
                {
                    if ((_laTeXCiteCommands = GetValue<LaTeXCommandCollection>("LaTeXCiteCommands")) == null)
                    {
                        _laTeXCiteCommands = new LaTeXCommandCollection(TeXCommandType.CiteCommand)
                        {
                            new CiteCommand(@"\cite"),
                            new CiteCommand(@"\parencite"),
                            new CiteCommand(@"\supercite"),
                            new CiteCommand(@"\footcite")
                        };
                        SetValue(_laTeXCiteCommands, "LaTeXCiteCommands");
                    }
                }
                // Runs on every read, for stored collections too, so the getter never returns an
                // empty list: an emptied collection gets \cite back. There is no setter; callers
                // change this collection in place.
                if (_laTeXCiteCommands.Count() == 0)
                    _laTeXCiteCommands.Add(new CiteCommand(@"\cite"));
                return _laTeXCiteCommands;
            }
        }
        LaTeXCommandCollection _laTeXCiteCommands;

        [DataMember]
        [DefaultValue(200)]
        public int LaTeXFigureWidth
        {
            get { return GetValue<int>("LaTeXFigureWidth"); }
            set { SetValue(value, "LaTeXFigureWidth"); }
        }

        [DataMember]
        public LaTeXCommandCollection LaTeXQuoteCommands
        {
            get
            {
                if (_laTeXQuoteCommands == null)
                {
                    if ((_laTeXQuoteCommands = GetValue<LaTeXCommandCollection>("LaTeXQuoteCommands")) == null)
                    {
                        _laTeXQuoteCommands = new LaTeXCommandCollection(TeXCommandType.QuoteCommand);
                        SetValue(_laTeXQuoteCommands, "LaTeXQuoteCommands");
                    }
                }

                // A stored collection of another command type is discarded, and an empty quote
                // collection is stored in its place.
                if (_laTeXQuoteCommands.TeXCommandType != TeXCommandType.QuoteCommand)
                {
                    _laTeXQuoteCommands = new LaTeXCommandCollection(TeXCommandType.QuoteCommand);
                    SetValue(_laTeXQuoteCommands, "LaTeXQuoteCommands");
                }

                // An empty collection gets a single "quote" command, so the getter never returns
                // an empty list.
                if (_laTeXQuoteCommands.Count() == 0)
                {
                    _laTeXQuoteCommands.Add(new LaTeXQuoteCommand("quote"));
                }
                return _laTeXQuoteCommands;
            }
            set
            {
                // The setter doesn't check the command type; a collection of another type is
                // replaced on the next get.
                if (_laTeXQuoteCommands == null)
                {
                    _laTeXQuoteCommands = value;
                    SetValue(_laTeXQuoteCommands, "LaTeXQuoteCommands");
                }
                else if (value != _laTeXQuoteCommands)
                {
                    _laTeXQuoteCommands.Replace(value);
                }
            }
        }
        LaTeXCommandCollection _laTeXQuoteCommands;

        [DataMember]
        public bool UseLaTeXEncodingForKnowledgeItems
        {
            get { return GetValue<bool>("UseLaTeXEncodingForKnowledgeItems"); }
            set { SetValue(value, "UseLaTeXEncodingForKnowledgeItems"); }
        }

        [DataMember]
        [DefaultValue(true)]
        public bool OverrideImportedBibTeXKeys
        {
            get { return GetValue<bool>("OverrideImportedBibTeXKeys"); }
            set { SetValue(value, "OverrideImportedBibTeXKeys"); }
        }

        [DataMember]
        [DefaultValue(true)]
        public bool OverrideImportedCitationKeys
        {
            get { return GetValue<bool>("OverrideImportedCitationKeys"); }
            set { SetValue(value, "OverrideImportedCitationKeys"); }
        }

        [DataMember]
        public string TeXProjectFolder
        {
            get { return GetValue<string>("TeXProjectFolder"); }
            set { SetValue(value, "TeXProjectFolder"); }
        }


        /// <summary>
        /// Builds one alternation in which every branch is a CITE group: a generic branch for any
        /// command whose name ends in "cite", one for \blockcquote and one for each configured cite
        /// command. Every element must be a CiteCommand, or the cast throws.
        /// </summary>
        internal string GetCitePattern()
        {
            var sb = new StringBuilder(CreateCitePattern(@"\w*cite") + CreateCitePattern(@"blockcquote"));
            foreach (var cmd in LaTeXCiteCommands)
            {
                // Regex.Escape turns "\supercite" into "\\supercite". The escaped leading
                // backslash is removed because CreateCitePattern adds its own, leaving
                // "supercite".
                var key = Regex.Escape(((CiteCommand) cmd).CommandText);
                if (key.StartsWith(@"\\"))
                    key = key.Remove(0, 2);
                sb.Append(CreateCitePattern(key));
            }
            // Each branch ends in "|", so the last separator is trimmed off.
            return sb.ToString().TrimEnd('|');
        }

        /// <summary>
        /// After the command name, a branch accepts any letters or stars, as in \cite*, then an
        /// optional &lt;...&gt; part, then any number of {...} arguments, each preceded by any
        /// number of [...] arguments, all matched lazily. Example: "\parencite[see][12]{doe}"
        /// matches as a whole. All branches share the group name CITE, which .NET regex allows, so
        /// callers read every match from that one group.
        /// </summary>
        private string CreateCitePattern(string citeKey)
        {
            return @"(?<CITE>\\" + citeKey +
                   @"(\w|\*)*(\<.+?\>)?((\[.+?\])*\{.+?\})*)" +
                   "|";
        }

        /// <summary>
        /// Matches commands written as the word \backslash, one whitespace character and the
        /// command name, with zero, one or two [...] arguments before a {...} argument, plus a
        /// LatexCommand line with a quoted key. Unlike GetCitePattern there is no named group, and
        /// every added branch starts with "|", so nothing needs trimming.
        /// </summary>
        internal string GetLyXCitePattern()
        {
            var pattern = new StringBuilder(@"\\backslash\scite\{.+?\}" +
                                            @"|\\backslash\scite\[.+?\]\{.+?\}" +
                                            @"|\\backslash\sncite\[.+?\]\[.+?\]\{.+?\}" +
                                            @"|\\backslash\sncitep\{.+?\}" +
                                            @"|\\backslash\scitep\[.+?\]\{.+?\}" +
                                            @"|\\backslash\scitep\[.+?\]\[.+?\]\{.+?\}" + 
                                            @"|\\backslash\scitet\{.+?\}" +
                                            @"|\\backslash\scitet\[.+?\]\{.+?\}" +
                                            @"|\\backslash\scitet\[.+?\]\[.+?\]\{.+?\}" +
                                            @"|\\backslash\scitealt\*\{.+?\}" +
                                            @"|\\backslash\sccitealt\*\[.+?\]\{.+?\}" +
                                            @"|\\backslash\scitealt\*\[.+?\]\[.+?\]\{.+?\}" +
                                            @"|\\backslash\sciteauthor\{.+?\}" +
                                            @"|\\backslash\sciteauthor\[.+?\]\{.+?\}" +
                                            @"|\\backslash\sciteauthor\[.+?\]\[.+?\]\{.+?\}" +
                                            @"|\\backslash\sciteyear\{.+?\}" +
                                            @"|\\backslash\sciteyear\[.+?\]\{.+?\}" +
                                            @"|\\backslash\sciteyear\[.+?\]\[.+?\]\{.+?\}" +
                                            @"|\\backslash\sciteyearpar\{.+?\}" +
                                            @"|\\backslash\sciteyearpar\[.+?\]\{.+?\}" +
                                            @"|\\backslash\sciteyearpar\[.+?\]\[.+?\]\{.+?\}" +
                                            @"|LatexCommand\scite.+?key\s"".+?""");

            foreach (var cmd in LaTeXCiteCommands)
            {
                // Braces, square brackets and parentheses are escaped by hand so they match
                // literally, and then one leading backslash is dropped. "\footcite" becomes
                // "footcite" and adds branches for "\backslash footcite{...}" with no, one or two
                // [...] arguments.
                var key = ((CiteCommand) cmd).CommandText.Replace("{", "\\{");
                key = key.Replace("}", "\\}");
                key = key.Replace("[", "\\[");
                key = key.Replace("]", "\\]");
                key = key.Replace("(", "\\(");
                key = key.Replace(")", "\\)");
                if (key.StartsWith(@"\"))
                    key = key.Remove(0, 1);
                pattern.Append(@"|\\backslash\s" + key + @"\{.+?\}" +
                               @"|\\backslash\s" + key + @"\[.+?\]\{.+?\}" +
                               @"|\\backslash\s" + key + @"\[.+?\]\[.+?\]\{.+?\}");
            }

            return pattern.ToString();
        }

        /// <summary>
        /// Reads every element to the end of the reader and skips unknown names. A CitationKey or
        /// TeX element turns its feature on before its children are read, even when it is empty.
        /// Outside those two subtrees, the remaining names are matched at any depth.
        /// </summary>
        internal void LoadC4Settings(XmlReader r, System.Version version)
        {
            while (r.Read())
            {
                if (r.NodeType != XmlNodeType.Element) { continue; }
                switch (r.Name)
                {
                    case "CitationKey":
                        {
                            IsCitationKeyEnabled = true;
                            // Disposing the subtree reader leaves r on this element's end tag, so
                            // the outer loop resumes after the whole CitationKey element.
                            using( var s = r.ReadSubtree())
                            {
                                while (s.Read())
                                {
                                    if (s.NodeType != XmlNodeType.Element) { continue; }
                                    switch (s.Name)
                                    {
                                        case "CitationKeyTemplates":
                                            var citationKeyTemplate = new KeyTemplateCollection(false);
                                            // This subtree is taken from the inner reader s, as
                                            // in the TeX branch below.
                                            using( var cs = s.ReadSubtree())
                                                citationKeyTemplate.Load(cs);
                                            // Goes through the setter, so an already cached
                                            // collection keeps its identity and takes the loaded
                                            // entries through Replace.
                                            CitationKeyTemplates = citationKeyTemplate;
                                            break;
                                        case "OverrideImportedKeys":
                                            // Here this sets the citation-key flag, while the same
                                            // element name inside TeX sets
                                            // OverrideImportedBibTeXKeys.
                                            // ReadElementContentAsBoolean accepts true, false, 1
                                            // or 0 and throws on other text.
                                            OverrideImportedCitationKeys = s.ReadElementContentAsBoolean();
                                            break;
                                    }
                                }
                            }
                            break;
                        }
                    case "TeX":
                        {
                            IsTeXEnabled = true;
                            using( var s = r.ReadSubtree())
                            {
                                while (s.Read())
                                {
                                    if (s.NodeType != XmlNodeType.Element) { continue; }
                                    switch (s.Name)
                                    {
                                        case "BibTeXKeyTemplates":
                                            var keyTemplate = new KeyTemplateCollection(true);
                                            using( var ss = s.ReadSubtree())
                                                keyTemplate.Load(ss);
                                            BibTeXKeyTemplates = keyTemplate;
                                            break;
                                        case "LaTeXCiteCommand":
                                            // AddRangeString works on the collection the getter
                                            // returns, which already holds the stored or default
                                            // commands.
                                            LaTeXCiteCommands.AddRangeString(s.ReadElementContentAsString(), true);
                                            break;
                                        case "LaTeXFigureWidth":
                                            // Convert.ToInt32 throws FormatException when the
                                            // element text is not a whole number.
                                            LaTeXFigureWidth = Convert.ToInt32(s.ReadElementContentAsString());
                                            break;
                                        case "LaTeXProjectFolder":
                                            TeXProjectFolder = s.ReadElementContentAsString();
                                            break;
                                        case "LaTeXQuoteCommand":
                                            // The getter first ensures a quote-type collection
                                            // with at least one entry, and the parsed commands are
                                            // added to that collection.
                                            LaTeXQuoteCommands.AddRangeString(s.ReadElementContentAsString(), true);
                                            break;
                                        case "UseLaTeXEncodingForKnowledgeItems":
                                            UseLaTeXEncodingForKnowledgeItems = s.ReadElementContentAsBoolean();
                                            break;
                                        case "OverrideImportedKeys":
                                            OverrideImportedBibTeXKeys = s.ReadElementContentAsBoolean();
                                            break;
                                    }
                                }
                            }
                            break;
                        }
                    // These two names are also accepted directly, outside the CitationKey and TeX
                    // elements.
                    case "OverrideImportedBibTeXKeys":
                        OverrideImportedBibTeXKeys = r.ReadElementContentAsBoolean();
                        break;
                    case "OverrideImportedCitationKeys":
                        OverrideImportedCitationKeys = r.ReadElementContentAsBoolean();
                        break;
                }
            }
        }
    }
}
