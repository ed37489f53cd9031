namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server
{
  using System.CodeDom.Compiler;
  /// <summary>
  /// Class to produce the template output
  /// </summary>
  
  #line 1 "C:\Build\WorkingDirectory\Persistence\SQL_Server\Scripts\SetupSqlServerDatabaseFullTextSearch.tt"
  [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
  public class SetupSqlServerDatabaseFullTextSearch : SetupSqlServerDatabaseFullTextSearchBase
  {
#line hidden
    /// <summary>
    /// Create the template output
    /// </summary>
    public virtual string TransformText()
    {
      this.Write("\r\ncreate fulltext catalog CitaviFullTextCatalog with accent_sensitivity = OFF authoriz" +
              "ation db_owner\r\ngrant references on fulltext catalog::CitaviFullTextCatalog to [Ci" +
              "tavi Project Creator]\r\n\r\ngo");
      return this.GenerationEnvironment.ToString();
    }
  }
  #line default
  #line hidden
}
