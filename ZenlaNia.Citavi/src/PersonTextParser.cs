/*
 * Splits a joined or free-form text of names into Person objects for a Project, and decides for
 * each piece whether it is a person or an organization. The static constructor loads a list of
 * name particles from an embedded XML resource into three shared collections: a lookup dictionary
 * and two index-aligned lists. The particle helpers and ExtracNameParticles use those collections.
 * ParseJoinedPersonNames splits the text with the settings' regex and hands each piece to
 * ParseSinglePersonName or ParseOrganization, preferring persons the project already holds.
 * ParseSinglePersonName strips particles, splits the rest with or without a comma, then normalizes
 * initials and punctuation, passing state through the static fields _originalText and
 * _lastNameAddendum. A first-name table built on first use sets each person's Sex, and
 * CitaviEngine must be assigned before that first use for the user's own first-name file to be
 * included.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// All members and all state are static, so every caller shares the same particle tables, the
    /// same first-name table and the same per-parse fields.
    /// </summary>
    public static class PersonTextParser
    {
        #region Constructor

        /// <summary>
        /// Runs once before the first use of any member and fills _helperListText, _helperListType
        /// and _particlesDictionary from the resource, so the particle checks never see empty
        /// tables after that.
        /// </summary>
        static PersonTextParser()
        {
            using( StringReader sr = new(Properties.Resources.PersonNameParseHelpList) )
            {
                using( XmlReader reader = XmlReader.Create(sr) )
                {
                    // Each ReadToFollowing jumps to the next element named "Text" anywhere in the
                    // document, and the loop ends when there are none left.
                    while( reader.ReadToFollowing("Text") )
                    {
                        // Attribute names are not checked. The first attribute is taken as the
                        // particle text and the second as the name of a PersonNameParticleType, so
                        // the resource must keep that order.
                        reader.MoveToFirstAttribute();
                        string text = reader.ReadContentAsString();
                        reader.MoveToNextAttribute();
                        string x = reader.ReadContentAsString();
                        var type = PersonNameParticleType.Unknown;
                        x.TryParseEnum(out type);
                        // The text is padded with a space on each side so ExtracNameParticles
                        // finds it only as a whole word inside a name that ParseSinglePersonName
                        // also pads with spaces.
                        _helperListText.Add(" " + text + " ");
                        // The type is added at the same index as its text in _helperListText, and
                        // ExtracNameParticles relies on that alignment when it looks a type up by
                        // index.
                        _helperListType.Add(type);
                        // Dictionary.Add throws on a key that is already present, so each particle
                        // text may appear only once in the resource, compared case-sensitively.
                        _particlesDictionary.Add(text, type);
                    }
                }
            }
        }

        #endregion

        #region Constants

        //Names
        private static Dictionary<string, PersonNameParticleType> _particlesDictionary
            = new();

        /// <summary>
        /// Space-padded particle texts in resource order. ExtracNameParticles scans them in this
        /// order, so an earlier entry is found and removed before a later one.
        /// </summary>
        private static List<string> _helperListText
            = new();

        /// <summary>
        /// Parallel to _helperListText: the entry at index i is the type of the text at index i.
        /// </summary>
        private static List<PersonNameParticleType> _helperListType
            = new();

        #endregion

        #region Fields

        /// <summary>
        /// Holds the last-name addendum found by ExtracNameParticles during the current parse.
        /// ParseSinglePersonName puts it in front of LastName and then resets it to empty.
        /// </summary>
        private static string _lastNameAddendum = string.Empty;

        /// <summary>
        /// Trimmed input of the current ParseSinglePersonName call. ExtracNameParticles uses the
        /// positions of the titles in it to put them back in input order.
        /// </summary>
        private static string _originalText = string.Empty;

        private static CitaviEngine _citaviEngine;

        /// <summary>
        /// Built once, on the first access to Value, so a custom file changed later, or a
        /// CitaviEngine assigned later, has no effect. Lookups upper-case the name, so only
        /// upper-case keys can ever be found.
        /// </summary>
        private static Lazy<Dictionary<string, Sex>> _firstNameSex = new(() =>
        {
            var firstNameSex = new Dictionary<string, Sex>();

            // The resource is split on CRLF and empty lines are dropped. Each remaining line is
            // read as "name,code".
            foreach( string line in Properties.Resources.FirstNameSex.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries) )
            {
                string[] parts = line.Split(',');
                // The code letter M, F or N maps to a sex and anything else maps to Unknown.
                // Indexer assignment lets a later line with the same name overwrite an earlier
                // one.
                switch( parts[1] )
                {
                    case "M":
                        firstNameSex[parts[0]] = Sex.Male;
                        break;
                    case "F":
                        firstNameSex[parts[0]] = Sex.Female;
                        break;
                    case "N":
                        firstNameSex[parts[0]] = Sex.Neutral;
                        break;
                    default:
                        firstNameSex[parts[0]] = Sex.Unknown;
                        break;
                }
            }

            // The user's own file is read only if CitaviEngine was already set when the table was
            // first built.
            if( CitaviEngine != null )
            {
                // The file name "Firstnames.txt" is looked up in the user settings folder that the
                // engine configuration reports.
                string firstNamesPath = Path.Combine(CitaviEngine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserSettings, null), "Firstnames.txt");
                if( File.Exists(firstNamesPath) )
                {
                    Telemetry.TrackTrace("PersonTextParser > GetSexFromFirstName > Adding custom first names to internal dictionary", SeverityLevel.Verbose, ("Description", "Reading file"), ("firstnamesPath", firstNamesPath));

                    using( var reader = new StreamReader(firstNamesPath, Encoding.UTF8) )
                    {
                        string line;
                        while( (line = reader.ReadLine()) != null )
                        {
                            if( string.IsNullOrWhiteSpace(line) ) continue;

                            // Empty segments are dropped and the rest trimmed, so "Anna , F" gives
                            // ["Anna", "F"].
                            string[] parts = Array.ConvertAll(line.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), part => part.Trim());
                            // GetUpperBound(0) > 0 means at least two parts. A line with only a
                            // name is skipped, and parts after the second are ignored.
                            if( parts.GetUpperBound(0) > 0 )
                            {
                                // Here both the code letter and the name are upper-cased, so
                                // "anna,f" is stored as "ANNA" → Female. It overrides a resource
                                // entry with the same key.
                                switch( parts[1].ToUpperInvariant() )
                                {
                                    case "M":
                                        firstNameSex[parts[0].ToUpperInvariant()] = Sex.Male;
                                        break;
                                    case "F":
                                        firstNameSex[parts[0].ToUpperInvariant()] = Sex.Female;
                                        break;
                                    case "N":
                                        firstNameSex[parts[0].ToUpperInvariant()] = Sex.Neutral;
                                        break;
                                    default:
                                        firstNameSex[parts[0].ToUpperInvariant()] = Sex.Unknown;
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            return firstNameSex;
        });

        #endregion

        #region RegEx

        /// <summary>
        /// Used to delete every digit from raw text before splitting, e.g. "Doe 2001 and Roe"
        /// becomes "Doe  and Roe".
        /// </summary>
        private static readonly Regex _digitRegex = new(@"\d");

        /// <summary>
        /// Each comma, whole word "und" or "and" in any case, "&amp;" or line break is replaced by
        /// ";". A comma in raw text therefore always separates two persons, never a last name from
        /// a first name.
        /// </summary>
        private static readonly Regex _personSeperatorRegex = new(@"(,|\bund\b|\band\b|&|\r?\n)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        #endregion

        #region Properties

        /// <summary>
        /// The engine is used only to locate the user settings folder for the first-name file.
        /// </summary>
        internal static CitaviEngine CitaviEngine
        {
            get { return _citaviEngine; }
            set
            {
                // A second assignment is logged as a warning but still replaces the engine.
                if( _citaviEngine != null )
                    Telemetry.TrackTrace("PersonTextParser.CitaviEngine is set although it is not null", SeverityLevel.Warning);
                _citaviEngine = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs a space pass, then a hyphen pass, then the Mc and Mac fixes. For the single word
        /// "MCDONALD" the passes give "Mcdonald", "Mcdonald" and finally "McDonald".
        /// </summary>
        private static string Capitalize( string text )
        {
            text = Capitalize(text, " ");
            text = Capitalize(text, "-");
            text = CapitalizeSpecialCases(text, "Mc");
            text = CapitalizeSpecialCases(text, "Mac");
            return text;
        }

        /// <summary>
        /// Null or empty text is returned as it is. Splitting drops empty pieces, so repeated
        /// separators collapse to one: "A  B" with " " comes back as "A B". Each piece gets an
        /// upper-case first letter and a lower-cased rest, using the current culture.
        /// </summary>
        private static string Capitalize( string text, string separator )
        {
            if( string.IsNullOrEmpty(text) ) return text;
            string[] s = text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            for( int i = 0; i < s.Length; i++ )
                s.SetValue(s[i].Substring(0, 1).ToUpper() + s[i].Substring(1).ToLower(), i);
            return string.Join(separator, s);
        }

        /// <summary>
        /// Only "Mc" and "Mac" are handled, and any other value returns the text unchanged. After
        /// each case-sensitive occurrence, the following letter is upper-cased: "Macarthur" becomes
        /// "MacArthur", and "Mackenzie" becomes "MacKenzie" too.
        /// </summary>
        private static string CapitalizeSpecialCases( string text, string specialCase )
        {
            if( specialCase == "Mc" || specialCase == "Mac" )
            {
                int s = text.IndexOf(specialCase, StringComparison.Ordinal);
                // The bound s < Length - prefix length guarantees a character exists after the
                // prefix, so "Mac" at the very end is left alone.
                while( s != -1 && s < text.Length - specialCase.Length )
                {
                    if( char.IsLetter(text[s + specialCase.Length]) )
                    {
                        text = text.Substring(0, s) + specialCase + text[s + specialCase.Length].ToString().ToUpperInvariant() + text.Substring(s + specialCase.Length + 1);
                    }
                    // The replacement keeps the text length the same, so the search can safely
                    // continue right after the prefix.
                    s = text.IndexOf(specialCase, s + specialCase.Length, StringComparison.Ordinal);
                }
            }
            return text;
        }

        /// <summary>
        /// Removes angle brackets, collapses runs of spaces to one, and joins hyphens to their
        /// neighbours: "Anne  -  Marie" becomes "Anne-Marie".
        /// </summary>
        private static string CleanName( string name )
        {
            name = name.Replace("<", "").Replace(">", "");
            var replaceIndex = 0;
            while( name.IndexOf("  ") != -1 )
            {
                replaceIndex++;
                // Each Replace pass roughly halves every run of spaces, so 50 passes are more than
                // enough. The cap only bounds the loop.
                if( replaceIndex > 50 ) break;
                name = name.Replace("  ", " ");
            }
            name = name.Replace("- ", "-").Replace(" -", "-");
            return name;
        }

        /// <summary>
        /// Checks the particles of the allowed types (all types when null) as case-insensitive
        /// regexes built for each call. A key ending in "." gets only a leading \b, because a \b
        /// after the dot would need a following word character. Without that, "Inc." could not
        /// match at the end of "Foo Inc.".
        /// </summary>
        internal static bool ContainsParticle( this string text, PersonNameParticleType[] allowedTypes = null )
        {
            if( string.IsNullOrWhiteSpace(text) ) return false;
            foreach( var particle in _particlesDictionary )
            {
                if( allowedTypes == null || allowedTypes.Contains(particle.Value) )
                {
                    string pattern = Regex.Escape(particle.Key);
                    if( pattern.EndsWith(".") )
                        pattern = @"\b" + pattern;
                    else
                        pattern = @"\b" + pattern + @"\b";

                    if( Regex.Match(text, pattern, RegexOptions.IgnoreCase).Success ) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when a particle of an allowed type follows a space at the end, ignoring case.
        /// A text that consists of the particle alone does not count.
        /// </summary>
        internal static bool EndsWithParticle( this string text, PersonNameParticleType[] allowedTypes = null )
        {
            if( string.IsNullOrWhiteSpace(text) ) return false;
            foreach( var particle in _particlesDictionary )
            {
                if( allowedTypes == null || allowedTypes.Contains(particle.Value) )
                {
                    if( text.EndsWith(" " + particle.Key, StringComparison.OrdinalIgnoreCase) ) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines the sex based on the given name. Uses a public list of common names.
        /// </summary>
        /// <param name="firstName">Name of the person</param>
        public static Sex GetSexFromFirstName( string firstName )
        {
            // Null or empty names give Unknown without building the table.
            if( string.IsNullOrEmpty(firstName) ) return Sex.Unknown;
            Sex result = Sex.Unknown;
            // The first call here triggers the table build. The name is upper-cased, so "anna" and
            // "ANNA" hit the same entry.
            _firstNameSex.Value.TryGetValue(firstName.ToUpperInvariant(), out result);
            return result;
        }

        /// <summary>
        /// The checks run in a fixed order and the first one that decides wins. For example, with
        /// LastnameFirstnameWithComma, "Smith" (no comma) is an organization, while "Doe, Jane"
        /// passes every test and is treated as a person.
        /// </summary>
        internal static bool IsOrganization( string text, PersonTextParserSettings settings )
        {
            // Two or more commas cannot be a "last, first" pair, so the text is taken as an
            // organization.
            if( text.Count(c => c == ',') >= 2 ) return true;

            if( text.Count(c => c == ',') == 0 && settings.Sequence == PersonNameSequence.LastnameFirstnameWithComma )
                return true;

            // One comma plus a leading or trailing prefix or last-name addendum confirms a person.
            // This returns before the corporative check, so such a text is never treated as an
            // organization even if it has a corporative word.
            if( text.Count(c => c == ',') == 1 && settings.Sequence == PersonNameSequence.LastnameFirstnameWithComma && (text.StartsWithParticle(new[]
                                                                                                                                                   {
                                                                                                                                                       PersonNameParticleType.LastNameAddendum,
                                                                                                                                                       PersonNameParticleType.Prefix
                                                                                                                                                   }) || text.EndsWithParticle(new[]
                                                                                                                                                                               {
                                                                                                                                                                                   PersonNameParticleType.LastNameAddendum,
                                                                                                                                                                                   PersonNameParticleType.Prefix
                                                                                                                                                                               })) ) return false;

            // Any corporative particle anywhere in the text, matched as a word, marks an
            // organization.
            if( text.ContainsParticle(new[]
                                      {
                                          PersonNameParticleType.Corporative
                                      }) ) return true;

            // Regex.Split on a single \s counts every whitespace character, so "A  B" gives three
            // pieces. Five or more pieces count as an organization.
            if( Regex.Split(text, @"\s").Length > 4 )
                return true;
            else if( Regex.IsMatch(text, @"^.*\(.*\)$", RegexOptions.IgnoreCase) )
                return true;

            return false;
        }

        /// <summary>
        /// The text is trimmed and then looked up exactly. The dictionary uses the default
        /// comparer, so the case must match the resource.
        /// </summary>
        internal static bool IsParticle( this string text )
        {
            if( string.IsNullOrEmpty(text) ) return false;
            text = text.Trim();
            if( string.IsNullOrWhiteSpace(text) ) return false;
            return _particlesDictionary.ContainsKey(text);
        }

        /// <summary>
        /// Like IsParticle, but true only when the trimmed text is a key whose type is Prefix.
        /// </summary>
        internal static bool IsPrefix( this string text )
        {
            if( string.IsNullOrEmpty(text) ) return false;
            text = text.Trim();
            if( string.IsNullOrWhiteSpace(text) ) return false;
            var type = PersonNameParticleType.Unknown;
            _particlesDictionary.TryGetValue(text, out type);
            return type == PersonNameParticleType.Prefix;
        }

        /// <summary>
        /// '.' is not in the list, so the dot after an initial survives. The caller loops, removing
        /// one character per call.
        /// </summary>
        private static bool LastCharIsNeedlessPunctuation( string name )
        {
            if( String.IsNullOrEmpty(name) ) return false;
            switch( name[name.Length - 1] )
            {
                case '!':
                case ',':
                case '?':
                case ':':
                case '-':
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Null or empty counts as punctuation, and so does any text made only of characters such
        /// as '.', ',' or '-'. The caller then blanks the field. A space is not punctuation, so " "
        /// returns false.
        /// </summary>
        private static bool NameIsPunctuation( string name )
        {
            if( String.IsNullOrEmpty(name) ) return true;
            for( int i = 0; i < name.Length; i++ )
            {
                if( !Char.IsPunctuation(name[i]) ) return false;
            }
            return true;
        }

        /// <summary>
        /// Parses a string and returns a list of persons found in there from LastnameFirstnameWithComma sequence.
        /// </summary>
        /// <param name="text">A concatenated string containing multiple persons. Authors are splitted with ; by default</param>
        /// <param name="project">The targeted project.</param>
        /// <exception cref="ArgumentNullException">The parameter project is null.</exception>
        /// <returns>A List of persons found in the given text.</returns>
        public static List<Person> ParseJoinedPersonNames( string text, Project project )
        {
            // Uses the predefined semicolon settings with last name, comma, first name order.
            return ParseJoinedPersonNames(text, PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma, project);
        }
        /// <summary>
        /// Parses a string and returns a list of persons found in there from LastnameFirstnameWithComma sequence.
        /// </summary>
        /// <param name="text">A concatenated string containing multiple persons. Authors are splitted with ; by default</param>
        /// <param name="splitter">The character used to split the given text into single person names.</param>
        /// <param name="project">The targeted project.</param>
        /// <exception cref="ArgumentNullException">The parameter project is null.</exception>
        /// <returns>A List of persons found in the given text.</returns>
        public static List<Person> ParseJoinedPersonNames( string text, string splitter, Project project )
        {
            // Only the exact strings ";", "/" and "\r|;" map to predefined settings. Any other
            // splitter builds new settings with the LastnameFirstnameWithComma sequence.
            switch( splitter )
            {
                case ";":
                    return ParseJoinedPersonNames(text, PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma, project);
                case "/":
                    return ParseJoinedPersonNames(text, PersonTextParserSettings.Slash_LastNameFirstnameWithComma, project);
                case "\r|;":
                    return ParseJoinedPersonNames(text, PersonTextParserSettings.CarriageReturnOrSemicolon_LastNameFirstnameWithComma, project);
                default:
                    return ParseJoinedPersonNames(text, new PersonTextParserSettings(splitter, PersonNameSequence.LastnameFirstnameWithComma), project);
            }
        }
        /// <summary>
        /// Parses a string and returns a list of persons found in there.
        /// </summary>
        /// <param name="text">A concatenated string containing multiple persons. Authors are splitted with ; by default</param>
        /// <param name="settings">Possible settings for parsing.</param>
        /// <param name="project">The targeted project.</param>
        /// <exception cref="ArgumentNullException">The parameter project is null.</exception>
        /// <returns>A List of persons found in the given text.</returns>
        public static List<Person> ParseJoinedPersonNames( string text, PersonTextParserSettings settings, Project project )
        {
            if( project == null ) throw new ArgumentNullException("project");
            if( settings == null ) settings = PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma;

            // Pieces that are empty or all whitespace are dropped and the rest are trimmed. The
            // query is lazy and is enumerated once by the loop below.
            var people = settings.Regex.Split(text).Where(s => !String.IsNullOrEmpty(s.Trim())).Select(s => s.Trim());
            var list = new List<Person>();
            Person person;

            // With KeepAsFullName each piece stays whole. It is taken from the project if a person
            // with that full name exists, or else made by ParseOrganization, which can still split
            // off a short name in brackets.
            if( settings.Sequence == PersonNameSequence.KeepAsFullName )
            {
                foreach( var personName in people )
                {
                    var resultFromProject = project.Persons.FindFullName(personName);
                    person = resultFromProject ?? ParseOrganization(personName, project);
                    // Duplicates are judged by FullName within this result list only, and only
                    // when AllowDuplicates is false.
                    if( settings.AllowDuplicates || list.FindFullName(person.FullName) == null )
                        list.Add(person);
                }
            } else
            {
                foreach( var personName in people )
                {
                    // Can return null for an empty piece, or an organization when the piece looks
                    // like one. Null results and results with an empty FullName are skipped.
                    person = ParseSinglePersonName(personName, settings, project);
                    if( person != null && !String.IsNullOrEmpty(person.FullName) )
                    {
                        // A second lookup by the parsed FullName can find an existing project
                        // person that the raw piece itself did not match.
                        var resultFromProject = project.Persons.FindFullName(person.FullName);
                        if( resultFromProject != null ) person = resultFromProject;

                        if( settings.AllowDuplicates || list.FindFullName(person.FullName) == null )
                            list.Add(person);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Parses a raw text into a list of persons. Raw texts may contain more characters than the concatenated string
        /// of multiple persons. A common seperator is "and" e.g.: "Jane Doe and John Roe and Max Sample"
        /// </summary>
        /// <param name="project">The targeted project.</param>
        /// <param name="text">The raw text which possibly contains authors.</param>
        /// <returns>A List of persons.</returns>
        public static IEnumerable<Person> ParseRawTextInFirstNameLastNameSequence( Project project, string text )
        {
            text = _digitRegex.Replace(text, string.Empty);
            text = _personSeperatorRegex.Replace(text, ";");
            var settings = new PersonTextParserSettings(";", PersonNameSequence.FirstnameLastname);
            // Runs the semicolon-joined text with first-name-first order, so "Jane Doe and John
            // Roe" becomes two persons.
            var parseResult = ParseJoinedPersonNames(text, settings, project);

            foreach( Person person in parseResult )
            {
                // Persons that already belong to the project are left untouched. Only newly made
                // ones are re-cased.
                if( project.Persons.Contains(person) ) continue;
                // A field is re-cased only when it has no lower-case letter, so "DOE" becomes
                // "Doe" while "McDonald" stays. An empty field passes All and comes back empty
                // from Capitalize.
                if( person.FirstName.All(c => !char.IsLetter(c) || char.IsUpper(c)) )
                    person.FirstName = Capitalize(person.FirstName);
                if( person.MiddleName.All(c => !char.IsLetter(c) || char.IsUpper(c)) )
                    person.MiddleName = Capitalize(person.MiddleName);
                if( person.LastName.All(c => !char.IsLetter(c) || char.IsUpper(c)) )
                    person.LastName = Capitalize(person.LastName);
                if( person.Prefix.All(c => !char.IsLetter(c) || char.IsUpper(c)) )
                    person.Prefix = Capitalize(person.Prefix);
                if( person.Suffix.All(c => !char.IsLetter(c) || char.IsUpper(c)) )
                    person.Suffix = Capitalize(person.Suffix);
            }

            // Returns the same list whose persons were changed in place.
            return parseResult;
        }

        /// <summary>
        /// Parses a string and returns a Person object
        /// </summary>
        /// <param name="text">The string to be parsed</param>
        /// <param name="settings">The parser settings</param>
        /// <param name="project">The project</param>
        /// <returns>Person object</returns>
        public static Person ParseSinglePersonName( string text, PersonTextParserSettings settings, Project project )
        {
            if( project == null ) throw new ArgumentNullException("project", "Project must not be null.");
            // KeepAsFullName has no meaning for one name, so it is replaced by the default
            // settings, like null.
            if( settings == null )
                settings = PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma;
            else if( settings.Sequence == PersonNameSequence.KeepAsFullName )
                settings = PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma;

            var suffix = string.Empty;
            // Spaces and commas are trimmed at both ends: ", Doe, Jane," becomes "Doe, Jane". A
            // text made only of these returns null.
            text = text.Trim(' ', ',');
            if( String.IsNullOrEmpty(text) ) return null;

            // An exact full-name match in the project is returned as it is, skipping all parsing.
            var result = project.Persons.FindFullName(text);
            if( result != null ) return result;

            // Unless the settings turn the check off, organization-looking text is handed to
            // ParseOrganization.
            if( !settings.IgnoredOrganizationCheck && IsOrganization(text, settings) )
                return ParseOrganization(text, project); //Kein Name, sondern Organisation

            result = new Person(project);
            // _originalText must be set before ExtracNameParticles, which reads it to order the
            // titles.
            _originalText = text;
            // The padding lets the space-padded particle texts match at the very start and end of
            // the name.
            text = " " + text + " ";
            text = ExtracNameParticles(text, result);

            // With LastnameFirstnameWithoutComma, a comma goes before the first space.
            // ExtracNameParticles trimmed the start, so that space follows the first word: "Doe
            // Jane " becomes "Doe, Jane ".
            if( text.IndexOf(",") == -1 && settings.Sequence == PersonNameSequence.LastnameFirstnameWithoutComma )
                text = text.Insert(text.IndexOf(" "), ",");

            // With a comma, the part before it is the last name. Without one,
            // ParseNameWithoutComma treats the last word as the last name.
            if( text.IndexOf(",") != -1 ) //Parsing - Erster Lauf mit Komma
                ParseWithComma(CleanName(text), result);
            else
                ParseNameWithoutComma(CleanName(text), result);

            // Commas after the first stay inside the tokens, so they are removed here from every
            // name part.
            result.FirstName = result.FirstName.Replace(",", "");
            result.MiddleName = result.MiddleName.Replace(",", "");
            result.LastName = result.LastName.Replace(",", "");

            // Three capitals as a first name are read as initials: "JRR" gives FirstName "J" and
            // adds "R.R." to MiddleName. Step 501 then makes the first name "J.".
            if( result.FirstName.Length == 3 )
            {
                if( char.IsUpper(result.FirstName[0]) && char.IsUpper(result.FirstName[1]) && char.IsUpper(result.FirstName[2]) )
                {
                    result.MiddleName += result.FirstName.Substring(1, 1) + "." + result.FirstName.Substring(2, 1) + ".";
                    result.FirstName = result.FirstName.Substring(0, 1);
                }
            }
            else if( result.FirstName.Length == 2 )
            {
                // Two capitals are split the same way: "JR" gives "J" and "R". Steps 499 and 501
                // then add dots when the middle name was empty before, giving "J." and "R.".
                if( char.IsUpper(result.FirstName[0]) && char.IsUpper(result.FirstName[1]) )
                {
                    result.MiddleName += result.FirstName.Substring(1, 1);
                    result.FirstName = result.FirstName.Substring(0, 1);
                }
            }
            else if( Regex.IsMatch(result.FirstName, @"^[A-Z]\.[A-Z]\.$", RegexOptions.Multiline) )
            {
                // "J.R." is split into FirstName "J." and MiddleName "R.".
                Match match = Regex.Match(result.FirstName, @"^(?<FIRSTNAME>[A-Z]\.)(?<MIDDLENAME>[A-Z]\.)$", RegexOptions.Multiline);
                result.MiddleName += match.Groups["MIDDLENAME"].Value;
                result.FirstName = match.Groups["FIRSTNAME"].Value;
            }

            // Two adjacent capitals such as "AB" get a space between them. The dotting step below
            // turns "A B" into "A. B.".
            if( result.MiddleName.Length == 2 && char.IsUpper(result.MiddleName[0]) && char.IsUpper(result.MiddleName[1]) )
                result.MiddleName = result.MiddleName.Insert(1, " ");
            if( result.MiddleName.Length == 1 )
                result.MiddleName += ".";
            if( result.FirstName.Length == 1 )
                result.FirstName += ".";

            // An all-upper-case first name that contains a space, with no middle name, is read as
            // initials. "J R" becomes FirstName "J." and MiddleName "R. ", which the steps below
            // trim to "R.".
            if( String.IsNullOrEmpty(result.MiddleName) && result.FirstName.Length > 2 )
            {//Erkennung, das der MiddleName im FirstName steht
                bool uppercaseOnly = true;
                foreach( var c in result.FirstName.ToCharArray() )
                    if( Char.IsLower(c) )
                    {
                        uppercaseOnly = false;
                        break;
                    }

                if( uppercaseOnly && result.FirstName.IndexOf(" ") != -1 )
                {
                    var newFirstName = String.Empty;
                    for( int i = 0; i < result.FirstName.Length; i++ )
                    {
                        if( i == 0 )
                            newFirstName = result.FirstName[0] + ".";
                        else
                        {
                            if( Char.IsLetter( result.FirstName[i] ) )
                                result.MiddleName += result.FirstName[i] + ". ";
                        }
                    }

                    result.MiddleName.Trim();
                    result.FirstName = newFirstName;
                }
            }

            // Fields that hold only punctuation, such as "." or "-", are emptied.
            if( NameIsPunctuation(result.FirstName) ) result.FirstName = string.Empty;
            if( NameIsPunctuation(result.MiddleName) ) result.MiddleName = string.Empty;
            if( NameIsPunctuation(result.LastName) ) result.LastName = string.Empty;

            // Trailing '!', ',', '?', ':' and '-' are stripped one at a time until none remain:
            // "Doe-:" becomes "Doe".
            while( LastCharIsNeedlessPunctuation(result.FirstName) )
                result.FirstName = result.FirstName.Substring(0, result.FirstName.Length - 1);
            while( LastCharIsNeedlessPunctuation(result.MiddleName) )
                result.MiddleName = result.MiddleName.Substring(0, result.MiddleName.Length - 1);
            while( LastCharIsNeedlessPunctuation(result.LastName) )
                result.LastName = result.LastName.Substring(0, result.LastName.Length - 1);

            // Adds a dot after every single character that stands alone between spaces in the
            // middle name. For " A B " the inserts give " A. B. ", and the i++ skips the inserted
            // dot. "R.R." has no lone character and stays the same.
            if( result.MiddleName.Length > 1 )
            {
                var middleName = " " + result.MiddleName + " ";
                for( int i = 1; i < middleName.Length - 1; i++ )
                {
                    if( middleName[i + 1] == ' ' && middleName[i - 1] == ' ' )
                    {
                        middleName = middleName.Insert(i + 1, ".");
                        i++;
                    }
                }

                result.MiddleName = middleName.Trim();
            }

            // The addendum found during particle extraction goes in front of the last name. The
            // field is then cleared so the next parse starts empty.
            if( _lastNameAddendum.Length > 0 ) result.LastName = _lastNameAddendum + " " + result.LastName;
            _lastNameAddendum = string.Empty;
            // A blank last name is replaced with a placeholder text taken from the string
            // resources.
            if( string.IsNullOrEmpty(result.LastName.Trim()) )
                result.LastName = Resources.Strings.EmptyPersonLastName;
            if( !String.IsNullOrEmpty(suffix) )
                result.Suffix = suffix;

            // Sex is looked up only for a non-blank first name. An initial such as "J." simply
            // finds no entry.
            if (!string.IsNullOrWhiteSpace(result.FirstName))
            {
                result.Sex = GetSexFromFirstName(result.FirstName);
            }

            return result;
        }

        /// <summary>
        /// Turns text such as "World Health Organization (WHO)" into one Person. The longer part
        /// goes in the second constructor argument and the shorter part in the fifth. A bracketed
        /// group at the end is checked before one at the start, and round brackets before square
        /// ones.
        /// </summary>
        internal static Person ParseOrganization( string input, Project project )
        {
            // Each regex gets a one-second match timeout. A timeout is caught below and treated as
            // "no match".
            var timeout = TimeSpan.FromSeconds(1);
            // Balancing groups: "(?<Level>\()" pushes an opening bracket, "(?<-Level>\))" pops it,
            // and "(?(Level)(?!))" fails while any remain open. So "(a (b) c)" matches as one
            // group. The bracket regex works the same way with square brackets.
            Regex parenthesesRegex = new(@"\((?:[^()]|(?<Level>\()|(?<-Level>\)))+(?(Level)(?!))\)", RegexOptions.None, timeout);
            Regex brackettesRegex = new(@"\[(?:[^\[\]]|(?<Level>\[)|(?<-Level>\]))+(?(Level)(?!))\]", RegexOptions.None, timeout);

            var tempText = input.Trim();
            // The length of the trimmed text is used to test whether a group ends exactly at the
            // end of the text.
            var inputLength = tempText.Length;

            var parenthesesMatchState = false;
            IEnumerable<Match> parenthesesMatches = null;
            try
            {
                // Any() makes the regex run, so a timeout is raised inside this try.
                parenthesesMatches = parenthesesRegex.Matches(tempText).Cast<Match>();
                parenthesesMatchState = parenthesesMatches.Any();
            }
            catch( RegexMatchTimeoutException )
            {
                parenthesesMatchState = false;
            }

            var bracketsMatchState = false;
            IEnumerable<Match> brackettesMatches = null;
            try
            {
                brackettesMatches = brackettesRegex.Matches(tempText).Cast<Match>();
                bracketsMatchState = brackettesMatches.Any();
            }
            catch( RegexMatchTimeoutException )
            {
                bracketsMatchState = false;
            }

            if( parenthesesMatchState || bracketsMatchState )
            {
                // hier müssen wir überprüfen, ob wir die eingeschlossenen strings entfernen müssen
                // nur falls der ganze string geannt / gekürtzt werden soll
                var parenthesesmatch = parenthesesMatches.Where(m => m.Index > 0 && m.Index + m.Length == inputLength).FirstOrDefault();
                // This branch is for a group that starts after index 0 and ends at the end. For
                // "World Health Organization (WHO)", part1 is "World Health Organization" and
                // part2 is "WHO". Part1 is longer, so it goes second and "WHO" goes fifth.
                if( parenthesesmatch != null )
                {
                    string part1 = tempText.Substring(0, inputLength - parenthesesmatch.Length).Trim();
                    // The helper call removes the outer bracket pair, and Trim drops spaces inside
                    // it: "( WHO )" becomes "WHO".
                    string part2 = StringUtility.TrimParenthesesPair(parenthesesmatch.Value).Trim();

                    if( part1.Length < part2.Length ) // unser shortname immer der kürzere teil
                        return new Person(project, part2, string.Empty, string.Empty, part1, string.Empty, string.Empty);
                    else
                        return new Person(project, part1, string.Empty, string.Empty, part2, string.Empty, string.Empty);
                }

                var brackettesmatch = brackettesMatches.Where(m => m.Index > 0 && m.Index + m.Length == inputLength).FirstOrDefault();
                if( brackettesmatch != null )
                {
                    // Same split as for round brackets, for a trailing square-bracket group such
                    // as "Foo Bar [FB]".
                    string part1 = tempText.Substring(0, tempText.Length - brackettesmatch.Length).Trim();
                    string part2 = StringUtility.TrimBracketsPair(brackettesmatch.Value).Trim();

                    if( part1.Length < part2.Length ) // unser shortname immer der kürzere teil
                        return new Person(project, part2, string.Empty, string.Empty, part1, string.Empty, string.Empty);
                    else
                        return new Person(project, part1, string.Empty, string.Empty, part2, string.Empty, string.Empty);
                }

                // A group at index 0 that does not span the whole text, such as "(WHO) World
                // Health Organization", puts the name after the group. Part1 is not trimmed, so
                // its leading space counts in the length comparison.
                var parenthesesmatch2 = parenthesesMatches.Where(m => m.Index == 0 && m.Length < inputLength).FirstOrDefault();
                if( parenthesesmatch2 != null )
                {
                    string part1 = tempText.Substring(parenthesesmatch2.Length);
                    string part2 = StringUtility.TrimParenthesesPair(parenthesesmatch2.Value).Trim();

                    if( part1.Length < part2.Length ) // unser shortname immer der kürzere teil
                        return new Person(project, part2, string.Empty, string.Empty, part1, string.Empty, string.Empty);
                    else
                        return new Person(project, part1, string.Empty, string.Empty, part2, string.Empty, string.Empty);
                }

                var brackettesmatch2 = brackettesMatches.Where(m => m.Index == 0 && m.Length < inputLength).FirstOrDefault();
                if( brackettesmatch2 != null )
                {
                    string part1 = tempText.Substring(brackettesmatch2.Length);
                    string part2 = StringUtility.TrimBracketsPair(brackettesmatch2.Value).Trim();

                    if( part1.Length < part2.Length ) // unser shortname immer der kürzere teil
                        return new Person(project, part2, string.Empty, string.Empty, part1, string.Empty, string.Empty);
                    else
                        return new Person(project, part1, string.Empty, string.Empty, part2, string.Empty, string.Empty);
                }
            }// wenn weder brackets noch parenteses exitieren gibt es entweder keine oder nur für den ganzen String
            // Reached when there is no group, or only one that starts and ends the text like
            // "(WHO)". The whole trimmed text becomes the single name.
            return new Person(project, tempText); // when there are no parantheses or brackets the full string has to be the name
        }

        /// <summary>
        /// For each particle text in resource order, a case-insensitive substring check on the
        /// padded name chooses an action by type. A found particle is stored on the person and
        /// replaced by a space so the neighbouring words stay separated. Types not handled in the
        /// switch are left in the name.
        /// </summary>
        private static string ExtracNameParticles( string name, Person person )
        {
            foreach( string helperText in _helperListText )
            {
                if( name.ToLower().IndexOf(helperText.ToLower()) != -1 )
                {
                    // IndexOf finds the first list entry with this text, which gives its type
                    // through the parallel type list.
                    switch( _helperListType[_helperListText.IndexOf(helperText)] )
                    {
                        case PersonNameParticleType.LastNameAddendum:
                            // Only the last addendum found is kept, because each match overwrites
                            // the static field.
                            _lastNameAddendum = helperText.Trim();
                            // A space is appended before replacing so a particle that ends the
                            // name still has the trailing space its padded pattern needs.
                            name = Regex.Replace(name + " ", helperText, " ", RegexOptions.IgnoreCase);
                            break;
                        case PersonNameParticleType.Prefix:
                            // A prefix counts only at the very start or end of the padded name. In
                            // the middle it stays part of the name.
                            if( name.StartsWith(helperText, StringComparison.OrdinalIgnoreCase) || name.EndsWith(helperText, StringComparison.OrdinalIgnoreCase) )
                            {
                                if( String.IsNullOrEmpty(person.Prefix) )
                                    person.Prefix = helperText.Trim();
                                else
                                    person.Prefix = person.Prefix + " " + helperText.Trim();

                                // Dots are escaped so a dot in the prefix matches only a literal
                                // dot, not any character.
                                name = Regex.Replace(name + " ", helperText.Replace(".", @"\."), " ", RegexOptions.IgnoreCase);
                            }
                            break;
                        case PersonNameParticleType.Suffix:
                            // Suffixes are upper-cased and joined with spaces in the order they
                            // were found.
                            if( String.IsNullOrEmpty(person.Suffix) )
                                person.Suffix = helperText.ToUpper();
                            else
                                person.Suffix = person.Suffix + " " + helperText.ToUpper();

                            name = Regex.Replace(name + " ", helperText, " ", RegexOptions.IgnoreCase);
                            break;
                        case PersonNameParticleType.Title:
                            if( String.IsNullOrEmpty(person.Title) )
                                person.Title = helperText.Trim();
                            else
                                person.Title = person.Title + " " + helperText.Trim();

                            name = Regex.Replace(name + " ", helperText, " ", RegexOptions.IgnoreCase);
                            break;
                        default:
                            break;
                    }
                }
            }

            // Looks for an ordinal ending in "th" or "th.". The offset is taken from the untrimmed
            // length. For " Doe John 4th " (length 14), offSet is 11, which points at the 't'.
            int offSet = -1;
            if( name.TrimEnd().EndsWith("th") )
                offSet = name.Length - 3;
            else if( name.TrimEnd().EndsWith("th.") )
                offSet = name.Length - 4;

            int offSetMaster = 1;
            var numberFound = false;
            if( offSet != -1 && offSet != 1 )
            {
                numberFound = true;
                // This walks left over digits before "th". In the example, name[10] is '4', so
                // offSetMaster becomes 2. For " Smith ", name[3] is 'i', offSetMaster stays 1, and
                // no ordinal is found.
                while( Char.IsNumber(name, offSet - offSetMaster) )
                    offSetMaster++;
                if( offSetMaster == 1 )
                    numberFound = false;
            }

            if( numberFound )
            {
                // In the example, Substring(9, 4) is " 4th", so the suffix gains " 4th.", which
                // trims to "4th.". Remove(9, 4) leaves " Doe John ".
                person.Suffix = person.Suffix + name.Substring(offSet - offSetMaster, offSetMaster + 2) + ".";
                name = name.Remove(offSet - offSetMaster, offSetMaster + 2);
            }

            person.Suffix = person.Suffix.Trim();

            // The titles were gathered in resource order. They are re-sorted by the first
            // case-insensitive position of each title word in _originalText, so they read in input
            // order.
            if( !string.IsNullOrEmpty(person.Title) )
            {
                var titles = new ArrayList();
                var titleList = new SortedList();
                titles.AddRange(person.Title.Split(' '));
                foreach( string title in titles )
                {
                    if( String.IsNullOrEmpty(title.Trim()) == false )
                        titleList.Add(_originalText.ToLower().IndexOf(title.ToLower()), title);
                }
                person.Title = string.Empty;
                foreach( string title in titleList.Values )
                    person.Title = person.Title + title + " ";
            }

            person.LastName = person.LastName.TrimStart();
            person.Suffix = person.Suffix.Trim();
            person.Title = person.Title.Trim();
            person.Prefix = person.Prefix.Trim();

            // Only leading whitespace is removed. The split steps that follow drop the empty
            // pieces that the trailing padding produces.
            return name.TrimStart();
        }

        /// <summary>
        /// A one-character name, such as a lone ",", yields nothing. For "Doe, Jane Mary Ann " the
        /// result is LastName "Doe", FirstName "Jane" and MiddleName "Mary Ann".
        /// </summary>
        private static void ParseWithComma( string name, Person person )
        {
            if( name.Length == 1 ) return;

            // Only the first comma splits the name. Text before it is appended to LastName, and
            // later commas stay in the tokens until the caller strips them.
            person.LastName += name.Substring(0, name.IndexOf(",")).Trim();
            name = name.Remove(0, name.IndexOf(",") + 1);

            var names = System.Text.RegularExpressions.Regex.Split(name, @"\s");
            var i = 0;
            foreach( string namePart in names )
            {
                if( String.IsNullOrEmpty(namePart) ) continue;
                // Empty tokens from repeated whitespace are skipped before counting, so only real
                // words decide which part is first and which are middle names.
                if( i == 0 )
                    person.FirstName = namePart;
                else if( i == 1 )
                    person.MiddleName = namePart;
                else
                    person.MiddleName = person.MiddleName + " " + namePart;
                i++;
            }
        }

        private static void ParseNameWithoutComma( string name, Person person )
        {
            // Splitting on both space and dot drops the dots of initials: "J. R. Doe" gives ["J",
            // "R", "Doe"]. ParseSinglePersonName later turns the single letters back into "J." and
            // "R.".
            var nameParts = new List<string>(CleanName(name).Split(new[] { ' ', '.' }, StringSplitOptions.RemoveEmptyEntries));
            // "X und Y" is joined into one part. An "und" as the last part is left as it is.
            if( nameParts.Contains("und") )
            {
                // Only the first "und" is joined, and one at the very start is also left
                // unchanged.
                var position = nameParts.IndexOf("und");
                var part = String.Empty;
                if( position != 0 && position < nameParts.Count - 1 )
                {
                    part = nameParts[position - 1] + " und " + nameParts[position + 1];
                    nameParts.RemoveRange(position - 1, 3);
                    nameParts.Insert(position - 1, part);
                }
            }

            // One part becomes the last name. Two parts become first and last names. With more,
            // the first is the first name, the last is the last name and the rest form the middle
            // name: "Jane Mary Ann Doe" gives MiddleName "Mary Ann".
            if( !nameParts.Any() ) return;
            if( nameParts.Count == 1 ) person.LastName += nameParts[0];
            else if( nameParts.Count == 2 ) { person.FirstName = nameParts[0]; person.LastName += nameParts[1]; }
            else
            {
                person.LastName += nameParts[nameParts.Count - 1];
                nameParts.RemoveAt(nameParts.Count - 1);
                person.FirstName = nameParts[0];
                nameParts.RemoveAt(0);
                if( !nameParts.Any() ) return;

                person.MiddleName = nameParts[0];
                for( int i = 1; i < nameParts.Count; i++ )
                    person.MiddleName = person.MiddleName + " " + nameParts[i];
            }
        }

        /// <summary>
        /// True only when a particle of an allowed type, followed by a space, begins the text,
        /// ignoring case. A text that is just the particle does not count.
        /// </summary>
        internal static bool StartsWithParticle( this string text, PersonNameParticleType[] allowedTypes = null )
        {
            if( string.IsNullOrWhiteSpace(text) ) return false;
            foreach( var particle in _particlesDictionary )
            {
                if( allowedTypes == null || allowedTypes.Contains(particle.Value) )
                {
                    if( text.StartsWith(particle.Key + " ", StringComparison.OrdinalIgnoreCase) ) return true;
                }
            }
            return false;
        }

        #endregion
    }
}
