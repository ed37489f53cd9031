/*
 * Holds a numeric search value and whether it looks like a calendar year. The year check inspects
 * the original text after stripping the operator characters that precede the number.
 */
using System;

using ZenlaNia.Citavi.Search;

namespace ZenlaNia.Citavi.Search {
  public class NumberTerm : Term {
    #region Constructors

    internal NumberTerm(string field, string defaultField, decimal number, string originalString) : this(field, defaultField, RelationalOperator.None, number,
                                                                                                         originalString) { }

    /// <summary>
    /// Only the local copy is trimmed; OriginalString on the base keeps the text as given. Each
    /// case strips only the characters belonging to its operator, then surrounding spaces, so
    /// '&gt;= 2015' becomes '2015'.
    /// </summary>
    internal NumberTerm(string field, string defaultField, RelationalOperator relationalOperator, decimal number, string originalString) : base(field, defaultField, relationalOperator, number, originalString) {
      switch (relationalOperator) {
        case RelationalOperator.Equals:
          originalString = originalString.TrimStart('=', ' ');
          break;
        case RelationalOperator.GreaterThan:
          originalString = originalString.TrimStart('>', ' ');
          break;
        case RelationalOperator.GreaterThanOrEqual:
          originalString = originalString.TrimStart('=', '>', ' ');
          break;
        case RelationalOperator.LessThan:
          originalString = originalString.TrimStart('<', ' ');
          break;
        case RelationalOperator.LessThanOrEqual:
          originalString = originalString.TrimStart('=', '<', ' ');
          break;
      }
      originalString = originalString.Trim(' ');
      // A year means exactly four characters and a value from 1000 up to the current year plus
      // two. '2015' qualifies; '0999' fails on value and '2015.0' fails on length.
      this._isYear = originalString != null && originalString.Length == 4 && number >= 1000 && number <= DateTime.Today.Year + 2;
    }

    #endregion Constructors

    #region Properties

    private bool _isYear;

    public bool IsYear { get => this._isYear; }

    /// <summary>
    /// Unboxes the decimal that the constructor passed to the base as Value.
    /// </summary>
    public decimal Number { get => (decimal)Value; }

    #endregion Properties

    #region Methods

    public override string ToString() {
      return Value.ToString();
    }

    #endregion Methods
  }
}
