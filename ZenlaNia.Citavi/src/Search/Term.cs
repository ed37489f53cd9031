/*
 * Abstract base for a single search term. It stores the field the term targets, whether that field
 * equals the parser's default field, an optional relational operator, the typed value, and the
 * text the term was parsed from. Subclasses supply the value type, VirtualSearchField resolves the
 * stored field name, and ChangeField or SetValue can replace the field or the value after parsing.
 */
namespace ZenlaNia.Citavi.Search {
  public abstract class Term {
    #region Fields

    private string _field;
    private bool _isDefaultField;
    private RelationalOperator _relationalOperator;
    private string _userField;
    private object _value;

    #endregion Fields

    #region Constructors

    internal Term(string field, string defaultField, object value, string originalString) : this(field, defaultField, RelationalOperator.None, value, originalString) { }

    internal Term(string field, string defaultField, RelationalOperator relationalOperator, object value, string originalString) {
      this._field = field;
      // The comparison is ordinal and case-sensitive, and IsDefaultField decides whether a query's
      // ToString writes a field prefix.
      this._isDefaultField = string.CompareOrdinal(field, defaultField) == 0;
      // UserField keeps the field as first given; ChangeField updates Field and IsDefaultField but
      // not this one.
      this._userField = field;
      this._relationalOperator = relationalOperator;
      OriginalString = originalString;
      this._value = value;
    }

    #endregion Constructors

    #region Properties

    public string Field { get => this._field; }
    public bool IsDefaultField { get => this._isDefaultField; }
    public RelationalOperator RelationalOperator { get => this._relationalOperator; }
    public string OriginalString { get; }
    public string UserField { get => this._userField; }
    public object Value { get => this._value; }

    /// <summary>
    /// Field must be non-empty, since its first character is inspected.
    /// </summary>
    public VirtualSearchField VirtualSearchField {
      get {
        // A quoted field name keeps its quotes from the parser, so they are removed here before
        // lookup; a stored '"Some Field"' is looked up as 'Some Field'.
        if (this._field[0] == '"') {
          return VirtualSearchField.GetVirtualSearchField(this._field.Substring(1, this._field.Length - 2));
        }
        return VirtualSearchField.GetVirtualSearchField(this._field);
      }
    }

    #endregion Properties

    #region Methods

    public void ChangeField(string field, string defaultField) {
      this._field = field;
      this._isDefaultField = string.CompareOrdinal(field, defaultField) == 0;
    }

    public void SetValue(object value) {
      this._value = value;
    }

    #endregion Methods
  }
}
