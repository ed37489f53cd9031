/*
 * Splits a query string into tokens in one forward pass over a CharReader. Lex keeps calling
 * GetNextToken until input ends, then closes the list with an Eof token. GetNextToken skips
 * whitespace, turns parentheses and a colon into single-character tokens, reads a double-quoted
 * run as one token and hands anything else to ReadTerm. ReadTerm collects a term up to its
 * delimiter, pushes the delimiter back for the next call and classifies the term, where the order
 * of its checks decides which token type wins.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.Search
{
    internal class Lexer
    {
        #region Variables

        private CharReader _reader;
        private TokenCollection _tokens;
        private bool _parseColonsAsFieldDelimiter = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Only this constructor can switch off colon delimiting; the assignment runs after the
        /// chained constructor, and the TextReader constructor keeps the default true.
        /// </summary>
        public Lexer(string queryString, bool parseColonsAsFieldDelimiter) : this(new StringReader(queryString)) => _parseColonsAsFieldDelimiter = parseColonsAsFieldDelimiter;
        public Lexer(TextReader source)
        {
            _tokens = new TokenCollection();
            _reader = new CharReader(source);
        }

        #endregion

        #region Properties

        public TokenCollection Tokens => _tokens;

        #endregion

        #region Methods

        private Token GetNextToken()
        {
            while (!_reader.Eos())
            {
                var c = _reader.GetNext();

                // Skip whitespaces.
                if (char.IsWhiteSpace(c)) continue;

                switch (c)
                {
                    case '(':
                        return new Token(c.ToString(), TokenType.LeftParenthesis);
                    case ')':
                        return new Token(c.ToString(), TokenType.RightParenthesis);
                    case ':':
                        return new Token(c.ToString(), TokenType.Colon);
                    case '"':
                        return ReadQuoted(c);
                    default:
                        return ReadTerm(c);
                }
            }

            // A null return tells Lex that input has ended.
            return null;
        }

        public TokenCollection Lex()
        {
            var token = GetNextToken();
            while (true)
            {
                if (token is null)
                    break;
                _tokens.Add(token);
                token = GetNextToken();
            }

            _tokens.Add(new Token(TokenType.Eof));
            return _tokens;
        }

        /// <summary>
        /// Called on a backslash: a following quote or backslash is consumed and returned, so a
        /// backslash before a quote yields the quote. Any other character is left unread and the
        /// backslash itself is returned.
        /// </summary>
        private char ReadEscape(char c)
        {
            if (_reader.Eos()) return c;

            var d = _reader.Peek();
            switch (d)
            {
                case '"':
                    return _reader.GetNext();
                case '\\':
                    return _reader.GetNext();
                default:
                    return c;
            }
        }

        /// <summary>
        /// Reads consecutive digits from the current position; returns an empty string when the
        /// next character is not a digit or input has ended.
        /// </summary>
        private string ReadIntegerNumber()
        {
            var number = "";

            while (!_reader.Eos() && char.IsDigit(_reader.Peek()))
                number += _reader.GetNext();

            return number;
        }

        private Token ReadQuoted(char c)
        {
            // The token text keeps both the opening and the closing quote; reaching the end of
            // input first raises a ParserException.
            var currentToken = new StringBuilder(c.ToString());

            while (!_reader.Eos())
            {
                c = _reader.GetNext();
                switch (c)
                {
                    case '"':
                        currentToken.Append(c);
                        return new Token(currentToken.ToString(), TokenType.Quoted);
                    case '\\':
                        currentToken.Append(ReadEscape(c));
                        break;
                    default:
                        currentToken.Append(c);
                        break;
                }
            }

            throw new ParserException("Unterminated string!", ParserError.InvalidQuotationMarks);
        }

        private Token ReadTerm(char c)
        {
            var end = false;
            var currentToken = new StringBuilder();

            while (true)
            {
                switch (c)
                {
                    case '\\':
                        currentToken.Append(ReadEscape(c));
                        break;

                    // A space ends the term unless the text so far ends in <, > or =. So >= 5
                    // stays one term: after >= the space is appended, then 5, and the next space
                    // ends it. Ending pushes the space back for GetNextToken to skip.
                    case ' ':
                    case '\u00A0': // Non-breaking space, as used e.g. after labels.
                        var text = currentToken.ToString().Trim();
                        if (string.IsNullOrEmpty(text))
                        {
                            _reader.UnGet();
                            end = true;
                            break;
                        }

                        switch (text[text.Length - 1])
                        {
                            // Keep reading after <, > and =, as they are
                            // operators and do not form a distinct term.
                            case '<':
                            case '>':
                            case '=':
                                currentToken.Append(c);
                                break;
                            default:
                                _reader.UnGet();
                                end = true;
                                break;
                        }

                        break;

                    // These characters end the term and are pushed back, so a parenthesis still
                    // becomes its own token.
                    case '\t':
                    case '\n':
                    case '(':
                    case ')':
                        _reader.UnGet();
                        end = true;
                        break;

                    case ':':
                        // The colon stays inside the term when colon delimiting is off or the term
                        // begins with RX_. Otherwise it is pushed back and GetNextToken emits a
                        // Colon token, separating field name from value.
                        if (!_parseColonsAsFieldDelimiter || currentToken.Length >= 3 && currentToken[0] == 'R' && currentToken[1] == 'X' && currentToken[2] == '_')
                        {
                            currentToken.Append(c);
                            break;
                        }

                        _reader.UnGet();
                        end = true;

                        break;

                    case '"':
                        // An embedded quoted run is appended with its quotes, so the term keeps
                        // them.
                        currentToken.Append(ReadQuoted(c).Value);
                        break;

                    default:
                        currentToken.Append(c);
                        break;
                }

                if (end) break;
                if (_reader.Eos()) break;
                c = _reader.GetNext();
            }

            var term = currentToken.ToString().Trim();
            // Keywords must match the whole trimmed term in exact case, so lowercase and/or stay
            // ordinary terms.
            switch (term)
            {
                case "AND":
                    return new Token(term, TokenType.And);
                case "OR":
                    return new Token(term, TokenType.Or);
                case "NOT":
                    return new Token(term, TokenType.Not);
                case "*":
                    return new Token(term, TokenType.ExistsTerm);
                case "!":
                    return new Token(term, TokenType.NullTerm);
            }

            var match = QueryEngine.RelationalOperatorRegex.Match(term);

            var relationalOperator = RelationalOperator.None;

            if(match.Success)
            {
                // The operator is built from two regex groups joined together; = and == both mean
                // Equals, and any other combination leaves None.
                switch (match.Groups["RelationalOperator1"].Value + match.Groups["RelationalOperator2"].Value)
                {
                    case "=":
                    case "==":
                        relationalOperator = RelationalOperator.Equals;
                        break;
                    case ">":
                        relationalOperator = RelationalOperator.GreaterThan;
                        break;
                    case ">=":
                        relationalOperator = RelationalOperator.GreaterThanOrEqual;
                        break;
                    case "<":
                        relationalOperator = RelationalOperator.LessThan;

                        break;
                    case "<=":
                        relationalOperator = RelationalOperator.LessThanOrEqual;
                        break;
                }
            }
            var value = !match.Success ? term : match.Groups["Value"].Value.Trim();

            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
            {
                var quotedToken = new Token(value, TokenType.Quoted);
                quotedToken.SetRelationalOperator(relationalOperator);
                return quotedToken;
            }

            // An @ value naming a DateTimeVariable in any letter case is resolved to a date here
            // and keeps the operator.
            if (value.StartsWith("@") && Enum.TryParse(value.Substring(1), true, out DateTimeVariable variable))
            {
                var parsedDateTime = DateTimeUtility.ParseVariable(value);
                return new Token(value, parsedDateTime, relationalOperator, variable);
            }

            // ISBN is tested before Guid, number and date, so a valid all-digit ISBN becomes an
            // Isbn token rather than a number; this token carries no operator.
            if (Isbn.IsValidIsbn(value))
                return new Token(new Isbn(value).Value, TokenType.Isbn);

            // Guid
            if (Guid.TryParse(value, out var guid))
                return new Token(guid.ToString(), guid);

            // Try to parse a number.
            if (Decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, NumberFormatInfo.CurrentInfo, out var number))
                return new Token(term, number, relationalOperator);

            // Try to parse a DateTime.
            if (DateTimeInformation.TryParseExact(value, out var dateTime))
                return new Token(term, dateTime, relationalOperator);

            // Any other term.
            return new Token(term, value, relationalOperator);
        }

        #endregion
    }
}
