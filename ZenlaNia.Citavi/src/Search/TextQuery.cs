/*
 * Query leaf for a text term, also used for GUID and ISBN tokens, which TokenType tells apart. It
 * decides once whether a range comparison narrows the previous clause. It also rebuilds query
 * syntax from the field, the operator and the text, escaping and re-quoting as needed.
 */
using System;
using System.Text;

namespace ZenlaNia.Citavi.Search {
  public class TextQuery : TermQuery {
    #region Fields

    /// <summary>
    /// Plain text by default; the parser sets this for GUID and ISBN tokens.
    /// </summary>
    private TokenType _tokenType = TokenType.TextTerm;

    #endregion Fields

    #region Constructors

    internal TextQuery(TextTerm textTerm) : base(textTerm) { }

    #endregion Constructors

    #region Properties

    public override QueryType QueryType { get => QueryType.Text; }

    /// <summary>
    /// Null until first read, then cached; the result depends on Clause and the sibling clauses, so
    /// it must not be read before the parser has attached the clause.
    /// </summary>
    private bool? _treatAsRestrictionOfPreviousQuery;

    public override bool TreatAsRestrictionOfPreviousQuery {
      get {
        if (!this._treatAsRestrictionOfPreviousQuery.HasValue) {
          // Same candidate test as for numbers: the clause is required, is not the first, and uses
          // a range operator.
          var value = this.Clause.Required && this.Clause.Index > 0 && (this.TextTerm.RelationalOperator == RelationalOperator.GreaterThan ||
                                                                        this.TextTerm.RelationalOperator == RelationalOperator.GreaterThanOrEqual ||
                                                                        this.TextTerm.RelationalOperator == RelationalOperator.LessThan ||
                                                                        this.TextTerm.RelationalOperator == RelationalOperator.LessThanOrEqual);
          if (value) {
            var previousClause = this.Clause.Clauses[this.Clause.Index - 1].Query;
            // A preceding text query leaves the value true whatever its field, and so does a
            // preceding group. Any other term query counts only if it targets the same virtual
            // search field, so a number query on another field makes the value false.
            if (previousClause.QueryType != ZenlaNia.Citavi.Search.QueryType.Text) {
              if (previousClause is TermQuery previousTermQuery) {
                value = previousTermQuery.Term.VirtualSearchField == this.Term.VirtualSearchField;
              }
            }
          }
          this._treatAsRestrictionOfPreviousQuery = value;
        }
        return this._treatAsRestrictionOfPreviousQuery.Value;
      }
    }

    public TextTerm TextTerm { get => (TextTerm)this.Term; }

    public TokenType TokenType {
      get => this._tokenType;
      internal set => this._tokenType = value;
    }

    #endregion Properties

    #region Methods

    public override string ToString() {
      StringBuilder builder = new StringBuilder();

      // The field prefix and operator are written exactly as in NumberQuery.ToString.
      if (!Term.IsDefaultField) {
        string field = Term.VirtualSearchField.ToString();
        if (field.Contains(" ")) {
          field = '"' + field + '"';
        }
        builder.Append(field);
        builder.Append(": ");
      }

      switch (Term.RelationalOperator) {
        case RelationalOperator.Equals:
          builder.Append("= ");
          break;
        case RelationalOperator.GreaterThan:
          builder.Append("> ");
          break;
        case RelationalOperator.GreaterThanOrEqual:
          builder.Append(">= ");
          break;
        case RelationalOperator.LessThan:
          builder.Append("< ");
          break;
        case RelationalOperator.LessThanOrEqual:
          builder.Append("<= ");
          break;
      }

      // Starts from TextTerm.ToString, so a recognised enum value is written as its localized
      // name. Except for raw regex, backslashes are doubled before quotes are escaped, so the
      // added escape backslashes are not doubled; for example, say "hi" becomes say \"hi\".
      var textBuilder = new StringBuilder(this.TextTerm.ToString());
      if (!TextTerm.IsUnparsedRegex) {
        textBuilder = textBuilder.Replace(@"\", @"\\").Replace("\"", "\\\"");
      }

      // Quotes are added back only for terms that were quoted in the input.
      if (TextTerm.IsQuoted) {
        builder.Append("\"");
        builder.Append(textBuilder);
        builder.Append("\"");
      } else {
        builder.Append(textBuilder);
      }

      return builder.ToString();
    }

    #endregion Methods
  }
}
