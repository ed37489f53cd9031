/*
 * Turns user search text into regular expressions and tests strings or entity property values
 * against them. A single criterion becomes one regex, while an array of criteria becomes a list of
 * regexes that must all match. CreatePattern builds the pattern in a fixed order: it escapes regex
 * symbols, expands configured equivalent characters into alternation groups, turns '?' into a
 * one-character wildcard, allows an optional hyphen after each character, expands '*', and then
 * adds word boundaries and anchors. CreateRegex applies case and newline options to that pattern
 * and falls back to a regex with an empty pattern if building fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
namespace ZenlaNia.Citavi.Search
{
    /// <summary>
    /// Provides regex based string searching with <see cref="SearchTextMatchType"/> and <see cref="SearchTextMatchPositionType"/>
    /// </summary>
    public class FindString
    {
        /// <summary>
        /// Set only by the single-criterion constructors. It stays null when the array constructor
        /// is used, and IsMatch and Matches test for that to choose their mode.
        /// </summary>
        Regex _regex;
        #region SymbolsArray
        /// <summary>
        /// Each symbol is escaped with a leading backslash, in the listed order. The backslash
        /// comes first so that backslashes added for later symbols are not escaped again. '*', '?'
        /// and '-' are not listed, so the wildcard and hyphen steps can still find them.
        /// </summary>
        static string[] RegexSymbols = { @"\", ".", "+", "@", "#", "^", "[", "]", "$", "<", ">", "(", ")", "|", "{", "}", ":" };
        #endregion

        /// <summary>
        /// Defaults to equivalent-character matching without MatchCase, so the regex ignores case
        /// and matches anywhere in the text.
        /// </summary>
        public FindString(string criteria)
            : this(criteria, SearchTextMatchType.MatchEquivalentCharacters, SearchTextMatchPositionType.Contains)
        {

        }
        public FindString(string criteria, SearchTextMatchType matchType)
            : this(criteria, matchType, SearchTextMatchPositionType.Contains)
        {

        }
        #region ImproveSearch AND
        /// <summary>
        /// Filled only by the array constructor. When it has entries, IsMatch requires every regex
        /// in it to match.
        /// </summary>
        List<Regex> _regexList = new List<Regex>();
        #endregion
        public FindString(string criteria, SearchTextMatchType matchType, SearchTextMatchPositionType matchPositionType)
        {
            _regex = CreateRegex(criteria, matchType, matchPositionType);
        }

        /// <summary>
        /// ImproveSearch: And search
        /// </summary>
        public FindString(string[] criteriaList)
        {
            // Each criterion gets its own case-insensitive, equivalent-character, contains regex,
            // so the words may appear in any order in the text.
            foreach (var criteria in criteriaList)
            {
				_regexList.Add(CreateRegex(criteria, SearchTextMatchType.MatchEquivalentCharacters, SearchTextMatchPositionType.Contains));
            }
        }
        /// <summary>
        /// The steps must run in this order. Escaping before the equivalent expansion keeps the
        /// inserted '(', '|' and ')' as regex syntax, and '?' must become '.' before the hyphen
        /// step inserts its own "-?" quantifiers.
        /// </summary>
        public static string CreatePattern(string criteria, SearchTextMatchType matchType, SearchTextMatchPositionType matchPositionType)
        {
            StringBuilder patternBuilder;

            // With MatchCase the criteria keep their case. Each destination is therefore looked
            // for twice, once in lower case and once with a capitalized first letter, and its
            // sources are written in the same case.
            if ((matchType & SearchTextMatchType.MatchCase) == SearchTextMatchType.MatchCase)
            {
                patternBuilder = new StringBuilder(criteria);
                foreach (string symbol in RegexSymbols)
                    patternBuilder = patternBuilder.Replace(symbol, @"\" + symbol);

                if ((matchType & SearchTextMatchType.MatchEquivalentCharacters) == SearchTextMatchType.MatchEquivalentCharacters)
                {
                    // Replaces each occurrence of a configured destination with a group listing
                    // the destination and its non-empty sources; for example, destination "ae"
                    // with source "ä" turns "ae" into "(ae|ä)". Only the first destination found
                    // at a position is used, and the length check keeps Substring inside the
                    // builder.
                    for (int pos = 0; pos < patternBuilder.Length; pos++)
                    {
                        foreach (string destination in QueryEngine.Settings.EquivalentCharacterPairs.GetDestinations())
                        {
                            string equivalentDestinationString = destination.ToLower();
                            if (patternBuilder.Length >= pos + equivalentDestinationString.Length && String.CompareOrdinal(patternBuilder.ToString().Substring(pos, equivalentDestinationString.Length), equivalentDestinationString) == 0)
                            {
                                patternBuilder.Remove(pos, equivalentDestinationString.Length);
                                StringBuilder equivalentExpressionBuilder = new StringBuilder("(");
                                equivalentExpressionBuilder.Append(equivalentDestinationString);
                                foreach (EquivalentCharactersPair equivalentCharInfo in QueryEngine.Settings.EquivalentCharacterPairs.GetPairsByDestination(destination))
                                {
                                    if (!string.IsNullOrEmpty(equivalentCharInfo.Source))
                                    {
                                        equivalentExpressionBuilder.Append("|");
                                        equivalentExpressionBuilder.Append(equivalentCharInfo.Source.ToLower());
                                    }
                                }
                                equivalentExpressionBuilder.Append(")");
                                patternBuilder.Insert(pos, equivalentExpressionBuilder);
                                // Places pos so that the loop's increment lands on the group's
                                // closing parenthesis, and the group's letters are not expanded
                                // again: for "(ae|ä)" inserted at 0, pos = 0 + 6 - 2 = 4, then 5
                                // after the increment.
                                pos = pos + equivalentExpressionBuilder.Length - equivalentDestinationString.Length;
                                break;
                            }

                            // Catches a destination that starts a capitalized word in the
                            // criteria, such as "Ae" for destination "ae".
                            string upperDestinationString = destination.Substring(0, 1).ToUpper() + destination.Substring(1);
                            if (patternBuilder.Length >= pos + upperDestinationString.Length && String.CompareOrdinal(patternBuilder.ToString().Substring(pos, upperDestinationString.Length), upperDestinationString) == 0)
                            {
                                patternBuilder.Remove(pos, upperDestinationString.Length);
                                StringBuilder equivalentExpressionBuilder = new StringBuilder("(");
                                equivalentExpressionBuilder.Append(upperDestinationString);
                                foreach (EquivalentCharactersPair equivalentCharInfo in QueryEngine.Settings.EquivalentCharacterPairs.GetPairsByDestination(destination))
                                {
                                    if (!string.IsNullOrEmpty(equivalentCharInfo.Source))
                                    {
                                        equivalentExpressionBuilder.Append("|");
                                        equivalentExpressionBuilder.Append(equivalentCharInfo.Source.Substring(0, 1).ToUpper() + equivalentCharInfo.Source.Substring(1));
                                    }
                                }
                                equivalentExpressionBuilder.Append(")");
                                patternBuilder.Insert(pos, equivalentExpressionBuilder);
                                pos = pos + equivalentExpressionBuilder.Length - upperDestinationString.Length;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without MatchCase the criteria are lowered and compared to destinations ignoring
                // case. The final regex uses IgnoreCase, so the case of the inserted alternatives
                // does not matter.
                patternBuilder = new StringBuilder(criteria.ToLower());
                foreach (string symbol in RegexSymbols)
                    patternBuilder = patternBuilder.Replace(symbol, @"\" + symbol);

                if ((matchType & SearchTextMatchType.MatchEquivalentCharacters) == SearchTextMatchType.MatchEquivalentCharacters)
                {
                    for (int pos = 0; pos < patternBuilder.Length; pos++)
                    {
                        foreach (string destination in QueryEngine.Settings.EquivalentCharacterPairs.GetDestinations())
                        {
                            if (patternBuilder.Length >= pos + destination.Length && destination.Equals(patternBuilder.ToString().Substring(pos, destination.Length), StringComparison.OrdinalIgnoreCase))
                            {
                                patternBuilder.Remove(pos, destination.Length);
                                StringBuilder equivalentExpressionBuilder = new StringBuilder("(");
                                equivalentExpressionBuilder.Append(destination);
                                foreach (EquivalentCharactersPair equivalentCharInfo in QueryEngine.Settings.EquivalentCharacterPairs.GetPairsByDestination(destination))
                                {
                                    if (!string.IsNullOrEmpty(equivalentCharInfo.Source))
                                    {
                                        equivalentExpressionBuilder.Append("|");
                                        equivalentExpressionBuilder.Append(equivalentCharInfo.Source);
                                    }
                                }
                                equivalentExpressionBuilder.Append(")");
                                patternBuilder.Insert(pos, equivalentExpressionBuilder);
                                pos = pos + equivalentExpressionBuilder.Length - destination.Length;
                                break;
                            }
                        }
                    }
                }
            }

            //Regex can only use '?' for single character matches. 
            //All '?' symbols in original FindString must be changed to '.' for single character matches.
            int index = patternBuilder.ToString().IndexOf('?');
            while (index != -1)
            {
                //Don't change '?' symbols that need to be preserved.
                if (index != 0 && patternBuilder.ToString()[index - 1] == '\\')
                {
                    // A "\?" typed by the user was doubled to "\\?" by the escaping step. Removing
                    // one backslash leaves "\?", a literal question mark, and the search resumes
                    // at the same index because the text shifted left.
                    patternBuilder.Remove(index - 1, 1);
                    index = patternBuilder.ToString().IndexOf('?', index);
                }
                else
                {
                    patternBuilder[index] = '.';
                    index = patternBuilder.ToString().IndexOf('?', index + 1);
                }
            }

            // Kept so the pattern can be restored without hyphens if the next step throws.
            StringBuilder backupPatternBuilder = new StringBuilder(patternBuilder.ToString());

            try
            {
                // Inserts "-?" after each character or group so that hyphens in the text may
                // appear between letters. For example, "ab" becomes "a-?b" with pos on the
                // inserted '?', and then "a-?b-?".
                for (int pos = 0; pos < patternBuilder.Length; pos++)
                {
                    char currentChar = patternBuilder[pos];
                    switch (currentChar)
                    {
                        // A backslash or a '-' makes the loop skip the next character, so an
                        // escaped symbol gets no "-?" after it.
                        case '-':
                        case '\\':
                            pos++;
                            break;
                        // An unescaped '*' also skips the character after it, so that character
                        // gets no "-?".
                        case '*':
                        case '?':
                            if (pos != 0 && patternBuilder[pos - 1] != '\\')
                                pos++;
                            break;
                        // An equivalent group gets one "-?" after its closing parenthesis rather
                        // than one after each letter inside it. If no ')' follows, indexing past
                        // the end throws, and the catch restores the backup pattern.
                        case '(':
                            int insertPos = pos + 1;
                            while (patternBuilder[insertPos] != ')')
                            {
                                insertPos++;
                            }
                            patternBuilder.Insert(insertPos + 1, @"-?");
                            pos = insertPos + 2;
                            break;
                        default:
                            patternBuilder.Insert(pos + 1, @"-?");
                            pos = pos + 2;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationInsights.Telemetry.TrackException(ex);
                patternBuilder = backupPatternBuilder;
            }

            // Runs after the hyphen step so that the inserted ".*" and "[^\s]*" are not split by
            // "-?".
            index = patternBuilder.ToString().IndexOf('*');
            while (index != -1)
            {
                //Don't change '*' symbols that need to be preserved.
                if (index != 0 && patternBuilder.ToString()[index - 1] == '\\')
                {
                    patternBuilder.Remove(index - 1, 1);
                    index = patternBuilder.ToString().IndexOf('*', index);
                }
                //'*' symbols match to all characters or none.
                else
                {
                    // A '*' at the very end becomes "[^\s]*", so a trailing wildcard only extends
                    // to the end of the word; for example, "ab*" becomes "a-?b-?[^\s]*". Anywhere
                    // else it becomes ".*", which with Singleline also crosses spaces and line
                    // breaks. The search then continues after the 6 or 2 inserted characters.
                    patternBuilder.Remove(index, 1);
                    if (patternBuilder.Length == index)
                    {
                        patternBuilder.Insert(index, @"[^\s]*");
                        index = patternBuilder.ToString().IndexOf('*', index + 6);
                    }
                    else
                    {
                        patternBuilder.Insert(index, @".*");
                        index = patternBuilder.ToString().IndexOf('*', index + 2);
                    }
                }
            }

            // \b is added only at an end where the original criteria has a word character. For
            // example, "c++" gets a leading \b but no trailing one. An empty criteria throws here,
            // and CreateRegex catches that.
            if ((matchType & SearchTextMatchType.MatchWholeWord) == SearchTextMatchType.MatchWholeWord)
            {
                Regex matchesNonWordCharsRegex = new Regex(@"\w");
                if (matchesNonWordCharsRegex.IsMatch(criteria[0].ToString()))
                {
                    patternBuilder.Insert(0, @"\b");
                }
                if (matchesNonWordCharsRegex.IsMatch(criteria[criteria.Length - 1].ToString()))
                {
                    patternBuilder.Append(@"\b");
                }
            }

            // Anchors are added after the word boundaries, so '^' ends up in front of any leading
            // \b. Contains adds no anchor.
            switch (matchPositionType)
            {
                case SearchTextMatchPositionType.EndsWith:
                    patternBuilder.Append('$');
                    break;
                case SearchTextMatchPositionType.Equals:
                    patternBuilder.Insert(0, '^');
                    patternBuilder.Append('$');
                    break;
                case SearchTextMatchPositionType.StartsWith:
                    patternBuilder.Insert(0, '^');
                    break;
                case SearchTextMatchPositionType.Contains:
                    break;
            }

            return patternBuilder.ToString();
        }

        /// <summary>
        /// Without MatchCase the regex ignores case, and Singleline lets the '.' produced from '?'
        /// and '*' also match line breaks. Any exception, including one from CreatePattern, is sent
        /// to telemetry, and a regex with an empty pattern is returned instead.
        /// </summary>
        public static Regex CreateRegex(string criteria, SearchTextMatchType matchType, SearchTextMatchPositionType matchPositionType)
        {
            try
            {
                if ((matchType & SearchTextMatchType.MatchCase) == SearchTextMatchType.MatchCase)
                {
                    return new Regex(CreatePattern(criteria, matchType, matchPositionType), RegexOptions.Singleline | RegexOptions.Compiled);
                }
                else
                {
                    return new Regex(CreatePattern(criteria, matchType, matchPositionType), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
                }
            }
            catch (Exception ex)
            {
                ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Error, ApplicationInsights.ExceptionFlow.Tool);
                return new Regex("");
            }
        }
        public bool IsMatch(string text)
        {
            //
            // Old-style search when there are no FindStrings in the list
            //
            if (!_regexList.Any())
            {
                // Reached only when the array constructor was given no criteria, since CreateRegex
                // always returns a regex. In that case every text matches.
                if (_regex == null)
                    return true;
                return _regex.IsMatch(text);
            }
            //
            // Use per-word FindStrings
            //
            else
            {
                // Every list regex must match, and the loop stops at the first one that does not.
                bool isMatch = true;

                foreach (var regex in _regexList)
                {
                    if (!regex.IsMatch(text))
                    {
                        isMatch = false;
                        break;
                    }
                }

                return isMatch;
            }
        }
        public bool IsMatch(ICitaviEntity item, Metadata.ICitaviPropertyDescriptor property)
        {
            // A null property value never matches. Any other value is compared through its
            // ToString text.
            object value = property.GetValue(item);
            if (value == null)
                return false;

            return IsMatch(value.ToString());
        }
        /// <summary>
        /// Uses the single regex, or when built from a list of criteria, matches of any of them.
        /// </summary>
        public MatchCollection Matches(string text)
        {
            // For list-built instances, the patterns are joined as non-capturing alternatives so
            // that matches of any criterion are returned. This combined regex always ignores case.
            if (_regex == null)
                return new Regex(string.Join("|", _regexList.Select(r => "(?:" + r.ToString() + ")")), RegexOptions.IgnoreCase | RegexOptions.Singleline).Matches(text);
            return _regex.Matches(text);
        }
    }
}
