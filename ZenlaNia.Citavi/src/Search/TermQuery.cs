/*
 * Base for query leaves that each wrap one Term, and the place that decides whether such a leaf
 * can be answered by full-text search. That needs a term without a relational operator on a field
 * offering full text. For the Full field it also depends on the project type and its settings.
 */
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Search {
  public abstract class TermQuery : Query {
    #region Constructors

    internal TermQuery(Term term) => _term = term;

    #endregion Constructors

    #region Properties

    private Term _term;

    public Term Term { get => _term; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Exists and Null queries never qualify. Other leaves need no relational operator and a field
    /// whose text, number and date properties include full text, and any field other than Full then
    /// qualifies at once.
    /// </summary>
    public bool IsFullTextTermQuery(Project project) {
      switch (QueryType) {
        case QueryType.Exists:
        case QueryType.Null:
          return false;
        default:
          if (this.Term.RelationalOperator != RelationalOperator.None || !this.Term.VirtualSearchField.TextNumberDateProperties.Contains(LocationPropertyDescriptor.FullText)) {
            return false;
          }
          break;
      }
      if (this.Term.VirtualSearchField.VirtualSearchFieldType == VirtualSearchFieldType.Full) {
        // For the Full field, cloud projects need a non-zero per-user registry setting, SQLite
        // projects never qualify, and SQL Server projects need full-text search enabled. Any other
        // project type falls through to the check below.
        switch (project.ProjectType) {
          case ProjectType.DesktopCloud:
            int alwaysSearchFullTextInCloud = 0;
            // Any error while reading or converting the setting is only reported to telemetry and
            // leaves the value at 0, which means not full text.
            try {
              using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\ZenlaNia Software\Garvetro 7")) {
                if (key != null) {
                  object registryValue = key.GetValue("AlwaysSearchFullTextInCloud");
                  if (registryValue != null) {
                    alwaysSearchFullTextInCloud = System.Convert.ToInt32(registryValue);
                  }
                }
              }
            } catch (System.Exception ex) {
              ApplicationInsights.Telemetry.TrackException(ex);
            }
            if (alwaysSearchFullTextInCloud == 0) return false;
            break;
          case ProjectType.DesktopSQLite:
            return false;
          case ProjectType.DesktopSqlServer:
            if (!project.DesktopProjectConfiguration.SqlServerProjectInfo.IsFullTextSearchEnabled) {
              return false;
            }
            break;
        }
        var isFullText = true;
        // Raw regex text (prefix 'RX_') is kept out of full-text search even when everything else
        // allows it.
        if (this.QueryType == QueryType.Text) {
          if (((TextQuery)this).TextTerm.IsUnparsedRegex) isFullText = false;
        }
        return isFullText;
      }
      return true;
    }

    #endregion Methods
  }
}
