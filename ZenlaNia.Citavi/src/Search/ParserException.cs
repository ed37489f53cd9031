/*
 * Thrown by the query parser, it carries a ParserError category plus whichever detail fits that
 * category: expected and found token types, an unknown field name, or the faulty token's span.
 * Each constructor sets the category, and any field it doesn't set keeps its default value.
 */
using System;

namespace ZenlaNia.Citavi.Search {
  public class ParserException : ApplicationException {
    private TokenType _expectedToken;
    private TokenType _foundToken;
    private ParserError _parserError;
    private string _unknownFieldName;

    public ParserException(string message, ParserError parserError) : base(message) {
      this._parserError = parserError;
    }

    /// <summary>
    /// An expected parenthesis maps to InvalidParentheses and the token is not recorded. Any other
    /// expected token is reported as UnexpectedEnd and kept in ExpectedToken.
    /// </summary>
    public ParserException(string message, TokenType expectedToken) : base(message) {
      switch (expectedToken) {
        case TokenType.LeftParenthesis:
        case TokenType.RightParenthesis:
          this._parserError = ParserError.InvalidParentheses;
          break;
        default:
          this._parserError = ParserError.UnexpectedEnd;
          this._expectedToken = expectedToken;
          break;
      }
    }

    /// <summary>
    /// Used when a token is present but of the wrong kind; the parser then also sets Start and End
    /// from that token.
    /// </summary>
    public ParserException(string message, TokenType expectedToken, TokenType foundToken) : base(message) {
      this._parserError = ParserError.UnexpectedToken;
      this._expectedToken = expectedToken;
      this._foundToken = foundToken;
    }

    /// <summary>
    /// Used when a field prefix names no known virtual search field; the name is reported as
    /// written, without its quotes.
    /// </summary>
    public ParserException(string message, string unknownFieldName) : base(message) {
      this._parserError = ParserError.UnknownField;
      this._unknownFieldName = unknownFieldName;
    }

    public TokenType ExpectedToken { get => this._expectedToken; }
    public TokenType FoundToken { get => this._foundToken; }
    public ParserError ParserError { get => this._parserError; }
    public string UnknownFieldName { get => this._unknownFieldName; }

    /// <summary>
    /// Where the faulty token starts and ends in the query text (both 0 when no token is at fault).
    /// </summary>
    public int Start { get; internal set; }
    public int End { get; internal set; }
  }
}
