/*
 * Text search term that classifies its text when constructed. An 'RX_' prefix marks a raw regular
 * expression, and a leading '=' or '==' is stripped and selects an exact-match position. For
 * enum-valued fields, the text is matched against the localized enum names in every installed UI
 * culture. Regex, Guid and Isbn are built lazily on first access and cached, and Regex reads the
 * query engine's current match type, so the settings in force at first access decide it.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using ZenlaNia.Resources;
using SearchResources = ZenlaNia.Resources.Strings;
using EnumResources = ZenlaNia.Resources.Enums;

namespace ZenlaNia.Citavi.Search {
  public class TextTerm : Term {
    #region Fields

    private Guid _guid;
    private bool _guidInitialized;
    private Isbn _isbn;
    private bool _isbnInitialized;
    private bool _isQuoted;
    private bool _isUnparsedRegex;
    private Regex _regex;
    /// <summary>
    /// Stays at the enum's default value unless the text starts with '='.
    /// </summary>
    private SearchTextMatchPositionType _searchTextMatchPositionType;
    #endregion Fields

    #region Constructors

    internal TextTerm(string field, string defaultField, string text, bool isQuoted = false) : this(field, defaultField, RelationalOperator.None, text, isQuoted) { }

    /// <summary>
    /// Value and OriginalString both receive the text as given, or an empty string when it is null.
    /// </summary>
    internal TextTerm(string field, string defaultField, RelationalOperator relationalOperator, string text, bool isQuoted) : base(field, defaultField, relationalOperator, text ?? string.Empty, text ?? string.Empty) {
      this._isQuoted = isQuoted;
      // Text longer than three characters that starts with 'RX_' is raw regex; such a term skips
      // the '=' handling and the enum lookup, and its text stays unchanged.
      if (text.Length > 3 && string.CompareOrdinal(text.Substring(0, 3), "RX_") == 0) {
        this._isUnparsedRegex = true;
      } else {
        // '=x' and '==x' both store 'x' as the value and ask for an exact match while
        // OriginalString keeps the prefix, so '==Smith' searches for 'Smith' with the Equals
        // position type.
        if (text.Length >= 1 && text[0] == '=') {// Text begins with =
          if (text.Length >= 2 && text[1] == '=') {
            SetValue(text.Substring(2));
          } else {
            SetValue(text.Substring(1));
          }

          this._searchTextMatchPositionType = SearchTextMatchPositionType.Equals;
        }

        // The lookup uses the field resolved from the stored field name and compares the possibly
        // stripped Text ordinally, and so case-sensitively, with each member's resource name in
        // each installed culture. The first hit wins and ends both loops.
        switch (this.VirtualSearchField.VirtualSearchFieldType) {
          case VirtualSearchFieldType.KnowledgeItemType: {
              foreach (KnowledgeItemType item in Enum.GetValues(typeof(KnowledgeItemType))) {
                {
                  foreach (CultureInfo culture in CitaviEngine.InstalledUICultures) {
                    // Resource keys are the enum type's name, an underscore and the member name.
                    var name = EnumResources.ResourceManager.GetString("KnowledgeItemType_" + item.ToString(), culture);
                    if (StringComparer.Ordinal.Compare(Text, name) == 0) {
                      this.EnumValue = item;
                      this.HasEnumValue = true;
                      break;
                    }
                  }
                  if (this.HasEnumValue) {
                    break;
                  }
                }
              }
              break;
            }
          case VirtualSearchFieldType.QuotationType: {
              foreach (QuotationType item in Enum.GetValues(typeof(QuotationType))) {
                {
                  foreach (CultureInfo culture in CitaviEngine.InstalledUICultures) {
                    var name = EnumResources.ResourceManager.GetString("QuotationType_" + item.ToString(), culture);
                    if (StringComparer.Ordinal.Compare(Text, name) == 0) {
                      this.EnumValue = item;
                      this.HasEnumValue = true;
                      break;
                    }
                  }
                  if (this.HasEnumValue) {
                    break;
                  }
                }
              }
              break;
            }
          case VirtualSearchFieldType.ReferenceType: {
              foreach (ReferenceTypeId item in Enum.GetValues(typeof(ReferenceTypeId))) {
                {
                  foreach (CultureInfo culture in CitaviEngine.InstalledUICultures) {
                    // Reference types use their own label resources, keyed by the member name
                    // alone.
                    var name = ReferenceTypeLabels.ResourceManager.GetString(item.ToString(), culture);
                    if (StringComparer.Ordinal.Compare(Text, name) == 0) {
                      this.EnumValue = item;
                      this.HasEnumValue = true;
                      break;
                    }
                  }
                  if (this.HasEnumValue) {
                    break;
                  }
                }
              }
              break;
            }
          case VirtualSearchFieldType.State: {
              foreach (TaskState item in Enum.GetValues(typeof(TaskState))) {
                {
                  foreach (CultureInfo culture in CitaviEngine.InstalledUICultures) {
                    var name = EnumResources.ResourceManager.GetString("TaskState_" + item.ToString(), culture);
                    if (StringComparer.Ordinal.Compare(Text, name) == 0) {
                      this.EnumValue = item;
                      this.HasEnumValue = true;
                      break;
                    }
                  }
                  if (this.HasEnumValue) {
                    break;
                  }
                }
              }
              break;
            }
          case VirtualSearchFieldType.Importance: {
              foreach (TaskImportance item in Enum.GetValues(typeof(TaskImportance))) {
                {
                  foreach (CultureInfo culture in CitaviEngine.InstalledUICultures) {
                    var name = EnumResources.ResourceManager.GetString("TaskImportance_" + item.ToString(), culture);
                    if (StringComparer.Ordinal.Compare(Text, name) == 0) {
                      this.EnumValue = item;
                      this.HasEnumValue = true;
                      break;
                    }
                  }
                  if (this.HasEnumValue) {
                    break;
                  }
                }
              }
              break;
            }
          case VirtualSearchFieldType.UpdateType: {
              foreach (UpdateType item in Enum.GetValues(typeof(UpdateType))) {
                {
                  foreach (CultureInfo culture in CitaviEngine.InstalledUICultures) {
                    var name = EnumResources.ResourceManager.GetString("UpdateType_" + item.ToString(), culture);
                    if (StringComparer.Ordinal.Compare(Text, name) == 0) {
                      this.EnumValue = item;
                      this.HasEnumValue = true;
                      break;
                    }
                  }
                  if (this.HasEnumValue) {
                    break;
                  }
                }
              }
              break;
            }
          // Other fields keep HasEnumValue false and are matched as plain text.
          default:
            break;
        }
      }
    }

    #endregion Constructors

    #region Properties

    public Enum EnumValue { get; private set; }

    /// <summary>
    /// Parsed from Text on first access and cached, so Text must be in a form the Guid constructor
    /// accepts.
    /// </summary>
    internal Guid Guid {
      get {
        if (!this._guidInitialized) {
          this._guidInitialized = true;
          this._guid = new Guid(Text);
        }
        return this._guid;
      }
    }

    public bool HasEnumValue { get; private set; }

    /// <summary>
    /// Built from Text on first access and then cached.
    /// </summary>
    internal Isbn Isbn {
      get {
        if (!this._isbnInitialized) {
          this._isbnInitialized = true;
          this._isbn = new Isbn(Text);
        }
        return this._isbn;
      }
    }

    public bool IsQuoted { get => this._isQuoted; }

    /// <summary>
    /// Unparsed Regular Expression isn't created in the QueryParser since it doesn't know the SearchMatchType.
    /// It contains unparsed characters, which must not be parsed.
    /// </summary>
    /// <remarks>
    /// This term doesn't know if its match type is case-sensitive because it doesn't know the SearchTextMatchType.
    /// </remarks>
    public bool IsUnparsedRegex { get => this._isUnparsedRegex; }

    /// <summary>
    /// Built on first access and cached, so later changes to the query engine's match type do not
    /// affect a term that already has its regex.
    /// </summary>
    public Regex Regex {
      get {
        if (this._regex == null) {
          // The prefix is checked again on Text. The part after 'RX_' becomes the pattern, always
          // with Singleline, and with IgnoreCase unless the engine's match type flags include
          // MatchCase.
          if (Text.Length > 3 && string.CompareOrdinal(Text.Substring(0, 3), "RX_") == 0) {
            try {
              var regex = new StringBuilder(Text.Substring(3));
              if ((QueryEngine.SearchTextMatchType & SearchTextMatchType.MatchCase) == SearchTextMatchType.MatchCase) {
                this._regex = new Regex($@"{regex}", RegexOptions.Singleline);
              } else {
                this._regex = new Regex($@"{regex}", RegexOptions.Singleline | RegexOptions.IgnoreCase);
              }
              this._isUnparsedRegex = true;
            } catch (ArgumentException ex) {
              throw new ArgumentException(string.Format(SearchResources.UnparsedRegexException, ex.Message), ex);
            }
          } else {
            // For plain text, FindString builds the pattern from the text, the engine's match type
            // and the exact-match position.
            this._regex = FindString.CreateRegex(Text, QueryEngine.SearchTextMatchType, _searchTextMatchPositionType);
          }
        }
        return this._regex;
      }
    }

    public string Text { get => (string)Value; }

    #endregion Properties

    #region Methods

    public override string ToString() {
      // A recognised enum member is shown by the name ResourceHelper gives it; otherwise the
      // stored text is shown, without any '=' prefix.
      return this.HasEnumValue ? ResourceHelper.GetEnumName(this.EnumValue) : Text;
    }

    public SearchTextMatchPositionType SearchTextMatchPositionType => this._searchTextMatchPositionType;

    #endregion Methods
  }
}
