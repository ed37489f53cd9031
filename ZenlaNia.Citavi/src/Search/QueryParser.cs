/*
 * Turns query text into a Query tree. Parse lexes the text, then MatchQuery reads a run of
 * clauses, each made of an optional conjunction and modifier followed by either a parenthesised
 * group or a single term, optionally after a 'field:' prefix. The parse state lives in the
 * instance as the token stack and the current field, so one instance must not parse two texts at
 * once. Clauses joined implicitly or by AND become required, modifiers mark clauses as required or
 * negated, and a group holding one plain clause collapses to that clause's query.
 */
using System;
using System.Linq;

namespace ZenlaNia.Citavi.Search {
  /// <summary>
  /// Recursive-descent parser over lexer tokens; the current field starts at the default and is
  /// reset to the enclosing group's field before every following clause.
  /// </summary>
  public class QueryParser {
    #region Fields

    private string _currentField;
    private string _defaultField;
    private TokenCollection _tokens;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// The default field is fixed for the instance's lifetime, and each Parse call resets the
    /// current field to it.
    /// </summary>
    public QueryParser(string defaultField) {
      this._defaultField = this._currentField = defaultField;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Derives the clause flags. In 'a b', a is neither required nor negated, while b gets And by
    /// default and becomes required. In 'a OR b', neither clause is required. In 'a -b', b is
    /// negated and not required even though it is joined by And. In '+a', a is required.
    /// </summary>
    private BooleanClause AddClause(ClauseCollection clauses, Conjunction conjunction, Modifier modifier, Query query) {
      if (clauses.Any() && conjunction == Conjunction.None) {
        conjunction = Conjunction.And;
      }

      var markAsNot = false;
      var markAsRequired = false;

      if (modifier == Modifier.Not) {
        markAsNot = true;
      } else if (modifier == Modifier.Required) {
        markAsRequired = true;
      }

      if ((conjunction == Conjunction.And) && !markAsNot) {
        markAsRequired = true;
      }

      var clause = new BooleanClause(query, markAsRequired, markAsNot);
      clauses.Add(clause);
      return clause;
    }

    /// <summary>
    /// A text, GUID, ISBN or quoted token followed by a colon is a field name; otherwise the token
    /// is pushed back and read again as a term. A quoted field name is checked without its quotes
    /// but stored with them, and Term.VirtualSearchField strips them again.
    /// </summary>
    private Query MatchClause() {
      Query query;
      var token = this._tokens.Pop();
      if ((token.TokenType == TokenType.TextTerm) ||
          (token.TokenType == TokenType.Guid) ||
          (token.TokenType == TokenType.Isbn) ||
          (token.TokenType == TokenType.Quoted)) {
        if (this._tokens.Peek().TokenType == TokenType.Colon) {
          this.MatchToken(TokenType.Colon);
          string virtualSearchFieldTypeString;
          if (token.TokenType == TokenType.Quoted) {
            virtualSearchFieldTypeString = token.Value.Substring(1, token.Value.Length - 2);
          } else {
            virtualSearchFieldTypeString = token.Value;
          }

          if (VirtualSearchField.Exists(virtualSearchFieldTypeString)) {
            _currentField = token.Value;
          } else if (virtualSearchFieldTypeString.Equals("Online Adresse", StringComparison.OrdinalIgnoreCase)) {
            // This one alias written with a space is accepted, and the stored text has that
            // spelling replaced by the hyphenated field name.
            _currentField = token.Value.Replace("Online Adresse", "Online-Adresse");
          } else {
            // An unknown name ends parsing with an UnknownField error that carries the name.
            throw new ParserException($"Unknown field: \"{virtualSearchFieldTypeString}\"", virtualSearchFieldTypeString);
          }
        } else {
          this._tokens.Push(token);
        }
      } else {
        this._tokens.Push(token);
      }

      // A left parenthesis opens a nested group, whose group field is whatever field was just set
      // by a prefix; otherwise exactly one term is read.
      if (this._tokens.Peek().TokenType == TokenType.LeftParenthesis) {
        this.MatchToken(TokenType.LeftParenthesis);
        query = this.MatchQuery();
        this.MatchToken(TokenType.RightParenthesis);
      } else {
        query = this.MatchTerm();
      }
      return query;
    }

    /// <summary>
    /// Consumes the token only when it is And or Or; otherwise it returns None and leaves the stack
    /// untouched for the modifier and clause that follow.
    /// </summary>
    private Conjunction MatchConjunction() {
      switch (this._tokens.Peek().TokenType) {
        case TokenType.And:
          this._tokens.Pop();
          return Conjunction.And;

        case TokenType.Or:
          this._tokens.Pop();
          return Conjunction.Or;

        default:
          return Conjunction.None;
      }
    }

    /// <summary>
    /// Plus means required; Minus and Not both negate.
    /// </summary>
    private Modifier MatchModifier() {
      switch (this._tokens.Peek().TokenType) {
        case TokenType.Plus:
          this._tokens.Pop();
          return Modifier.Required;

        case TokenType.Minus:
        case TokenType.Not:
          this._tokens.Pop();
          return Modifier.Not;

        default:
          return Modifier.None;
      }
    }

    /// <summary>
    /// groupField captures the field in effect on entry, so in 'title:(a b)' both a and b use
    /// title, while a prefix on one clause does not carry over into the next.
    /// </summary>
    private Query MatchQuery() {
      var clauses = new ClauseCollection();
      Query firstClause = null;
      var groupField = this._currentField;

      var modifier = this.MatchModifier();
      var conjunction = Conjunction.None;
      var query = this.MatchClause();
      // SetClause must run before anything reads Clause on the query, such as
      // TreatAsRestrictionOfPreviousQuery.
      query.SetClause(this.AddClause(clauses, conjunction, modifier, query));
      // Only an unmodified first clause may later be returned bare; '-a' on its own stays wrapped
      // in a BooleanQuery so the negation is kept.
      if (modifier == Modifier.None) {
        firstClause = query;
      }

      while (true) {
        // The loop stops when the tokens run out, at Eof, which is consumed, or at a right
        // parenthesis, which is left for the MatchToken call in MatchClause.
        if (!this._tokens.Any()) {
          break;
        }

        if (this._tokens.Peek().TokenType == TokenType.Eof) {
          this.MatchToken(TokenType.Eof);
          break;
        }

        if (this._tokens.Peek().TokenType == TokenType.RightParenthesis) {
          break;
        }

        conjunction = this.MatchConjunction();
        modifier = this.MatchModifier();
        this._currentField = groupField;
        query = this.MatchClause();
        query.SetClause(this.AddClause(clauses, conjunction, modifier, query));
      }

      // A single plain clause collapses to its query, so 'a' yields a TextQuery rather than a
      // one-clause BooleanQuery, and the query still keeps the clause set on it.
      if ((clauses.Count == 1) && firstClause != null) {
        return firstClause;
      }

      var booleanQuery = new BooleanQuery();
      foreach (BooleanClause clause in clauses) {
        booleanQuery.Add(clause);
      }

      return booleanQuery;
    }

    /// <summary>
    /// Builds the leaf matching the token type, always with the current field. Any other token,
    /// such as a right parenthesis or Eof where a term was expected, raises an UnexpectedEnd error.
    /// </summary>
    private TermQuery MatchTerm() {
      Token token = null;
      TermQuery termQuery = null;

      token = this._tokens.Pop();

      switch (token.TokenType) {
        case TokenType.DateTimeTerm:
          termQuery = new DateTimeQuery(new DateTimeTerm(this._currentField, this._defaultField, token.RelationalOperator, token.DateTime,
                                                         token.DateTimeVariable, token.Value));
          break;

        case TokenType.ExistsTerm:
          termQuery = new ExistsQuery(new ExistsTerm(this._currentField, this._defaultField));
          break;

        case TokenType.Guid:
          // GUID and ISBN tokens become text queries tagged with their token type.
          termQuery = new TextQuery(new TextTerm(this._currentField, this._defaultField, token.RelationalOperator, token.Text, false)) { TokenType = TokenType.Guid };
          break;

        case TokenType.Isbn:
          termQuery = new TextQuery(new TextTerm(this._currentField, this._defaultField, token.RelationalOperator, token.Text, false)) { TokenType = TokenType.Isbn };
          break;

        case TokenType.NullTerm:
          termQuery = new NullQuery(new NullTerm(this._currentField, this._defaultField));
          break;

        case TokenType.NumberTerm:
          termQuery = new NumberQuery(new NumberTerm(this._currentField, this._defaultField, token.RelationalOperator, token.Number, token.Value));
          break;

        case TokenType.TextTerm:
          termQuery = new TextQuery(new TextTerm(this._currentField, this._defaultField, token.RelationalOperator, token.Text, false));
          break;

        case TokenType.Quoted:
          // The surrounding quote characters are cut from the text and the term is marked as
          // quoted, which TextQuery.ToString uses to add them back.
          termQuery = new TextQuery(new TextTerm(this._currentField, this._defaultField, token.RelationalOperator, token.Text.Substring(1, token.Text.Length - 2),
                                                 true));
          break;

        default:
          throw new ParserException("Unexpected end", TokenType.TextTerm);
      }
      return termQuery;
    }

    /// <summary>
    /// An empty stack is reported through the single-token constructor, and a token of the wrong
    /// type is reported with both types and its span in the text.
    /// </summary>
    private Token MatchToken(TokenType expectedType) {
      if (!this._tokens.Any()) {
        throw new ParserException("Error: UnExpected End of Program", expectedType);
      }

      var token = this._tokens.Pop();
      if (expectedType != token.TokenType) {
        throw new ParserException(string.Concat("Error: Unexpected Token:", token.TokenType, ", expected:", expectedType), expectedType, token.TokenType) { Start = token.Start, End = token.End };
      }

      return token;
    }

    public Query Parse(string queryString) {
      // The lexer's flag is true only when the default field is exactly "full" under an ordinal
      // comparison.
      var lexer = new Lexer(queryString, string.CompareOrdinal("full", this._defaultField) == 0);
      this._tokens = lexer.Lex();
      this._currentField = this._defaultField;
      return this.MatchQuery();
    }

    /// <summary>
    /// With clean true, the text is trimmed and every quote, colon and parenthesis becomes '?', so
    /// the text cannot carry field prefixes, groups or quoted phrases; for example, 'title: x'
    /// becomes 'title? x'.
    /// </summary>
    public static Query Parse(string defaultField, string queryString, bool clean = true) {
      if (clean) {
        queryString = queryString.Trim();
        if (queryString.IndexOfAny(new char[] { '"', ':', '(', ')' }) != -1) {
          queryString = queryString.Replace("\"", "?");
          queryString = queryString.Replace(":", "?");
          queryString = queryString.Replace("(", "?");
          queryString = queryString.Replace(")", "?");
        }
      }
      var parser = new QueryParser(defaultField);
      return parser.Parse(queryString);
    }

    #endregion Methods
  }
}
