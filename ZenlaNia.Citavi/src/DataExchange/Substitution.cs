using System;
using System.Text.RegularExpressions;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Defines a substitution by pattern and replaceBy
    /// </summary>
    public class Substitution
    {
        #region Variables

        string _pattern = string.Empty;
        string _replaceBy = string.Empty;

        #endregion

        #region Constructors

        public Substitution()
        {
        }

        internal Substitution(XmlReader reader)
        {
            // Attributes are read by position. pattern must come first and replaceBy second, as
            // Save writes them. A missing second attribute leaves replaceBy as the element's name,
            // not the stored value.
            reader.MoveToFirstAttribute();
            _pattern = reader.Value;
            reader.MoveToNextAttribute();
            _replaceBy = reader.Value;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the regex pattern.
        /// </summary>
        /// <value>The pattern.</value>
        public string Pattern
        {
            get
            {
                if(_pattern == "\\n")
                    return "\n";
                return _pattern;
            }
            set { _pattern = value; }
        }

        /// <summary>
        /// Gets or sets the pattern that is used to replace the <see cref="Pattern"/> with. 
        /// </summary>
        /// <value>The pattern to replace with.</value>
        public string ReplaceBy
        {
            get { return _replaceBy; }
            set { _replaceBy = value; }
        }
        #endregion

        #region Methods

        internal Substitution Clone()
        {
            return new Substitution() { _pattern = _pattern, _replaceBy = _replaceBy };
        }

        /// <summary>
        /// Replaces the given input string using the Regex pattern and replacements specified in the substitution element
        /// </summary>
        /// <param name="input">The input string.</param>
        public void DoReplace(ref string input)
        {
            if (string.IsNullOrEmpty(Pattern))
                return;

            try
            {
                // "?" acts as a placeholder and is never applied.
                if (Pattern == "?")
                    return;

                // The literal text "\r\n" is replaced by a real CR LF. Other values pass to Regex
                // as replacement strings, so $1 and similar still work.
                if (_replaceBy == "\\r\\n")
                {
                    input = Regex.Replace(input, Pattern, "\r\n", RegexOptions.Multiline).Trim();
                }
                else
                {
                    // The result is trimmed after every substitution, so leading and trailing
                    // whitespace never survives.
                    input = Regex.Replace(input, Pattern, this._replaceBy, RegexOptions.Multiline).Trim();
                }
            }
            catch (Exception E)
            {
                // An invalid pattern is logged and the input is left unchanged.
                Telemetry.TrackException(E, SeverityLevel.Warning, ExceptionFlow.Continue);
                return;
            }
        }

        internal void Save(XmlWriterSafe writer)
        {
            // Substitutions with an empty pattern are dropped when saving.
            if (string.IsNullOrEmpty(_pattern))
                return;
            writer.WriteStartElement("Substitution");
            writer.WriteAttributeString("pattern", _pattern);
            writer.WriteAttributeString("replaceBy", _replaceBy);
            writer.WriteEndElement();
        }
        #endregion
    }
}
