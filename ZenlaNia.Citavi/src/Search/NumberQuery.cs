/*
 * Represents a parsed numeric search term as a query. It wraps a NumberTerm and decides, once and
 * then from a cache, whether a range comparison should narrow the clause just before it. It also
 * renders itself back into query syntax as an optional field prefix, an operator and the number.
 */
using System.Text;

using ZenlaNia.Citavi.Search;

namespace ZenlaNia.Citavi.Search {
  public class NumberQuery : TermQuery {
    #region Constructors

    /// <summary>
    /// Only the parser creates this, passing the NumberTerm it built from a NumberTerm token.
    /// </summary>
    internal NumberQuery(NumberTerm numberTerm) : base(numberTerm) { }

    #endregion Constructors

    /// <summary>
    /// Casts the base Term; the constructor accepts only a NumberTerm, so the cast holds.
    /// </summary>
    public NumberTerm NumberTerm { get => (NumberTerm)this.Term; }

    public override QueryType QueryType { get => QueryType.Number; }

    #region Properties

    /// <summary>
    /// Null until the getter first runs, after which it holds the result, so the clause and its
    /// sibling clauses must be attached before the first read.
    /// </summary>
    private bool? _treatAsRestrictionOfPreviousQuery;

    public override bool TreatAsRestrictionOfPreviousQuery {
      get {
        if (!this._treatAsRestrictionOfPreviousQuery.HasValue) {
          // This is a candidate only when the clause is required, is not the first in its group,
          // and uses one of the four range operators. A second clause joined implicitly or by AND
          // becomes required, so 'a >5' qualifies here.
          var value = Clause.Required && Clause.Index > 0 && (this.NumberTerm.RelationalOperator == RelationalOperator.GreaterThan ||
                                                              this.NumberTerm.RelationalOperator == RelationalOperator.GreaterThanOrEqual ||
                                                              this.NumberTerm.RelationalOperator == RelationalOperator.LessThan ||
                                                              this.NumberTerm.RelationalOperator == RelationalOperator.LessThanOrEqual);
          if (value) {
            var previousClause = Clause.Clauses[Clause.Index - 1].Query;
            // A preceding number query keeps the value true. A preceding date query counts only if
            // this number looks like a year, so '>= 2010' qualifies and '>= 12' does not. Any
            // other term query counts only when both target the same virtual search field, and a
            // preceding group leaves the value true.
            switch (previousClause.QueryType) {
              case ZenlaNia.Citavi.Search.QueryType.Number:
                break;
              case ZenlaNia.Citavi.Search.QueryType.DateTime:
                value = this.NumberTerm.IsYear;
                break;
              default:
                if (previousClause is TermQuery previousTermQuery) {
                  value = previousTermQuery.Term.VirtualSearchField == this.Term.VirtualSearchField;
                }
                break;
            }
          }
          this._treatAsRestrictionOfPreviousQuery = value;
        }
        return this._treatAsRestrictionOfPreviousQuery.Value;
      }
    }

    #endregion Properties

    #region Methods

    public override string ToString() {
      var builder = new StringBuilder();

      // A field prefix is written only for non-default fields, and names containing a space are
      // quoted so the parser reads them back as one Quoted token.
      if (!Term.IsDefaultField) {
        string field = Term.VirtualSearchField.ToString();
        if (field.Contains(" ")) {
          field = '"' + field + '"';
        }
        builder.Append(field);
        builder.Append(": ");
      }

      // None, and any operator not listed here, adds no prefix.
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

      builder.Append(this.NumberTerm.Number);

      return builder.ToString();
    }

    #endregion Methods
  }
}
