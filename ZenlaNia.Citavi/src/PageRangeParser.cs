using ZenlaNia.ApplicationInsights;
using System;

namespace ZenlaNia.Citavi
{
    public class PageRangeParser
    {
        private bool _isNumber;
        private string _endPage = string.Empty;
        private string _startPage = string.Empty;
        private NumeralSystem _numeralSystem;

        /// <summary>
        /// Returns the end page
        /// </summary>
        public string EndPage
        {
            get { return _endPage; }
        }

        /// <summary>
        /// Returns if the page range is a number (Roman or Arabic numbers do count as a number) <br />
        /// If <c>false</c> then <see cref="StartPage"/> and <see cref="EndPage"/> do not contain valid values for a page range. <br />
        /// </summary>
        public bool IsNumber
        {
            get { return _isNumber; }
        }

        /// <summary>
        /// If <see cref="IsNumber"/> is true this returns the used NumeralSystem
        /// </summary>
        public NumeralSystem NumeralSystem
        {
            get { return _numeralSystem; }
        }

        /// <summary>
        /// Returns the start page
        /// </summary>
        public string StartPage
        {
            get { return _startPage; }
        }


        public PageRangeParser() { }


        public static string Join(string startPage, string endPage, NumeralSystem numeralSystem)
        {
            if (string.IsNullOrEmpty(startPage)) return string.Empty;
            string start = string.Empty;
            string end = string.Empty;
            switch (numeralSystem)
            {
                case NumeralSystem.RomanNumberCapital:
                    start = NumeralSystemConverter.ToRomanNumber(startPage, false);
                    end = NumeralSystemConverter.ToRomanNumber(endPage, false);
                    break;
                case NumeralSystem.RomanNumberLowercase:
                    start = NumeralSystemConverter.ToRomanNumber(startPage, true);
                    end = NumeralSystemConverter.ToRomanNumber(endPage, true);
                    break;
                default:
                    start = startPage;
                    end = endPage;
                    break;
            }
            if (string.IsNullOrEmpty(end))
                return start;
            return start + @"–" + end;
        }


        public void Split(string pageRange)
        {
            try
            {
                _endPage = string.Empty;
                _numeralSystem = default(NumeralSystem);
                _isNumber = false;
                string newPageRange = pageRange.Trim();
                if (string.IsNullOrEmpty(newPageRange))
                {
                    _startPage = pageRange;
                    return;
                }
                // Checks for: − ‐ - ‑ ‒ – — ―
                char[] chars = new char[] { '−', '‐', '-', '‑', '‒', '–', '—', '―' };
                // contains no dashes (only numbers)
                if (newPageRange.IndexOfAny(chars) == -1)
                {
                    // check if this is a Roman number
                    if (NumeralSystemConverter.IsRomanNumber(newPageRange))
                    {
                        if (NumeralSystemConverter.IsLowercaseRomanNumber(newPageRange))
                            _numeralSystem = NumeralSystem.RomanNumberLowercase;
                        else
                            _numeralSystem = NumeralSystem.RomanNumberCapital;
                        _startPage = NumeralSystemConverter.ToArabicNumber(newPageRange);
                        _isNumber = true;
                    }
                    else if (NumeralSystemConverter.IsArabicNumber(newPageRange))
                    {
                        _startPage = newPageRange;
                        _isNumber = true;
                    }
                    else
                    {
                        _startPage = pageRange;
                        _isNumber = false;
                    }
                    return;
                }

                string[] splitted = newPageRange.Split(chars);
                if (splitted.Length != 2)
                {
                    _startPage = pageRange;
                    _isNumber = false;
                    return;
                }
                string firstPart = splitted[0].Trim();
                string secondPart = splitted[1].Trim();
                // Both are Roman Numbers
                if (NumeralSystemConverter.IsRomanNumber(firstPart) && NumeralSystemConverter.IsRomanNumber(secondPart))
                {
                    if (NumeralSystemConverter.IsLowercaseRomanNumber(firstPart) && NumeralSystemConverter.IsLowercaseRomanNumber(secondPart))
                        _numeralSystem = NumeralSystem.RomanNumberLowercase;
                    else
                        _numeralSystem = NumeralSystem.RomanNumberCapital;
                    firstPart = NumeralSystemConverter.ToArabicNumber(firstPart);
                    secondPart = NumeralSystemConverter.ToArabicNumber(secondPart);
                    _isNumber = true;
                }
                else if (!NumeralSystemConverter.IsArabicNumber(firstPart) || !NumeralSystemConverter.IsArabicNumber(secondPart))
                {
                    _startPage = pageRange;
                    _isNumber = false;
                    return;
                }
                int iStartPage = Convert.ToInt32(firstPart);
                int iEndPage = Convert.ToInt32(secondPart);
                _isNumber = true;
                // Citavi format: if miss first number of EndPage take it from StartPage
                // (Citavi will join them if split also but it will show wrong)
                if (iEndPage > iStartPage)
                {
                    _startPage = firstPart;
                    _endPage = secondPart;
                    return;
                }
                // End page is smaller or equal same as StartPage
                // just set the StartPage the other stuff/documents might be wrong but this one is correct
                if (iEndPage == iStartPage || secondPart.Length == firstPart.Length)
                {
                    _startPage = firstPart;
                    _endPage = string.Empty;
                    return;
                }
                // Try to find the missing part
                string end = firstPart.Substring(0, firstPart.Length - secondPart.Length) + secondPart;
                // just return the original string since that is impossible to calculate a proper range
                // like 15-4
                if (Convert.ToInt32(end) <= iStartPage)
                {
                    _startPage = pageRange;
                    _isNumber = false;
                    return;
                }
                // default case like 154-58
                _startPage = firstPart;
                _endPage = end;
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning);
                _numeralSystem = NumeralSystem.Unknown;
                _startPage = pageRange;
                _endPage = string.Empty;
                _isNumber = false;
            }
        }
    }

    public class PersonTextParserSettings
    {
        #region ::Static::

        private static Lazy<PersonTextParserSettings> _carriageReturnOrCarriageReturnOrSemicolon_LastNameFirstnameWithComma = new Lazy<PersonTextParserSettings>(() => new PersonTextParserSettings
        {
            Splitter = "\r|;",
            Sequence = PersonNameSequence.LastnameFirstnameWithComma,
            _builtIn = true
        });

        private static Lazy<PersonTextParserSettings> _semicolon_LastNameFirstnameWithComma = new Lazy<PersonTextParserSettings>(() => new PersonTextParserSettings
        {
            Splitter = ";",
            Sequence = PersonNameSequence.LastnameFirstnameWithComma,
            _builtIn = true
        });

        private static Lazy<PersonTextParserSettings> _slash_LastNameFirstnameWithComma = new Lazy<PersonTextParserSettings>(() => new PersonTextParserSettings
        {
            Splitter = "/",
            Sequence = PersonNameSequence.LastnameFirstnameWithComma,
            _builtIn = true
        });

        private static Lazy<PersonTextParserSettings> semicolon_KeepAsFullName = new Lazy<PersonTextParserSettings>(() => new PersonTextParserSettings
        {
            Splitter = ";",
            Sequence = PersonNameSequence.KeepAsFullName,
            _builtIn = true
        });

        /// <summary>
        ///     (Built-In) Line Break or Semicolon (;) as Splitter and Lastname, Firstname as Sequence. Cannot be changed or modified.
        /// </summary>
        public static PersonTextParserSettings CarriageReturnOrSemicolon_LastNameFirstnameWithComma
        {
            get { return _carriageReturnOrCarriageReturnOrSemicolon_LastNameFirstnameWithComma.Value; }
        }

        /// <summary>
        ///     (Built-In) Semicolon (;) as Splitter and Lastname, Firstname as Sequence. Cannot be changed or modified.
        /// </summary>
        public static PersonTextParserSettings Semicolon_LastNameFirstnameWithComma
        {
            get { return _semicolon_LastNameFirstnameWithComma.Value; }
        }

        /// <summary>
        ///     (Built-In) Slash (/) as Splitter and Lastname, Firstname as Sequence. Cannot be changed or modified.
        /// </summary>
        public static PersonTextParserSettings Slash_LastNameFirstnameWithComma
        {
            get { return _slash_LastNameFirstnameWithComma.Value; }
        }

        /// <summary>
        ///     (Built-In) Semicolon (;) as Splitter and Fullname as Sequence. Cannot be changed or modified.
        /// </summary>
        public static PersonTextParserSettings Semicolon_KeepAsFullName
        {
            get { return semicolon_KeepAsFullName.Value; }
        }

        #endregion ::Static::

        #region ::Fields::

        private bool _builtIn;
        private System.Text.RegularExpressions.Regex _regex;
        private string _splitter;
        private PersonNameSequence _sequence;

        #endregion ::Fields::

        #region ::Constructors::

        public PersonTextParserSettings() : this(";", PersonNameSequence.LastnameFirstnameWithComma)
        {
        }


        public PersonTextParserSettings(string splitter, PersonNameSequence sequence)
        {
            _splitter = string.IsNullOrEmpty(splitter) ? ";" : splitter;
            _sequence = sequence;
        }


        internal PersonTextParserSettings(System.Xml.XmlReader r)
        {
            while (System.Xml.XmlReaderUtility.ReadToElement(r))
            {
                switch (r.Name)
                {
                    case "AllowDuplicates":
                        AllowDuplicates = r.ReadElementContentAsBoolean();
                        break;

                    case "Splitter":
                        Splitter = r.ReadElementContentAsString();
                        break;

                    case "Sequence":
                        _sequence = System.Xml.XmlReaderUtility.ReadEnum<PersonNameSequence>(r);
                        break;
                }
            }
        }

        #endregion ::Constructors::

        #region ::Properties::

        /// <summary>
        ///     Gets a <see cref="Boolean" /> indicating whether duplicate <see cref="Person" /> instances can be created.
        /// </summary>
        public Boolean AllowDuplicates { get; set; }

        /// <summary>
        ///     Gets a <see cref="Boolean" /> indicating whether the organizational check should be ignored.<br />
        ///     <c>Default is false.</c>
        /// </summary>
        public Boolean IgnoredOrganizationCheck { get; set; }
        
        /// <summary>
        ///     (internal) Returns the <see cref="System.Text.RegularExpressions.Regex" /> that is used to split the text.
        /// </summary>
        internal System.Text.RegularExpressions.Regex Regex
        {
            get
            {
                if (_regex == null) _regex = new System.Text.RegularExpressions.Regex(_splitter, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
                return _regex;
            }
        }


        /// <summary>
        ///     Gets the pattern used to split the text into person names.
        /// </summary>
        public string Splitter
        {
            get { return _splitter; }
            set
            {
                if (_builtIn)
                    throw new InvalidOperationException("Cannot change the value of a built-in setting.");

                value = string.IsNullOrEmpty(value) ? ";" : value;
                if (string.CompareOrdinal(value, _splitter) == 0)
                    return;

                _splitter = value;
                _regex = null;
            }
        }


        /// <summary>
        ///     Gets the <see cref="PersonNameSequence" /> used by the instance when parsing <see cref="string">strings</see>.
        /// </summary>
        public PersonNameSequence Sequence
        {
            get { return _sequence; }
            set
            {
                if (_builtIn)
                    throw new InvalidOperationException("Cannot change the value of a built-in setting.");

                if (value == _sequence)
                    return;

                _sequence = value;
            }
        }

        #endregion ::Properties::

        #region ::Methods::

        internal PersonTextParserSettings Clone()
        {
            return new PersonTextParserSettings(_splitter, _sequence);
        }


        internal void Save(System.Xml.XmlWriterSafe w, string localName)
        {
            w.WriteStartElement(localName);
            w.WriteElementString("AllowDuplicates", AllowDuplicates.ToString().ToLowerInvariant());
            w.WriteElementString("Sequence", _sequence.ToString());
            w.WriteElementString("Splitter", _splitter == null ? string.Empty : _splitter.ToString());
            w.WriteEndElement();
        }

        #endregion ::Methods::
    }
}
