namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server
{
  using Microsoft.Data.SqlClient;
  using System.CodeDom.Compiler;
  /// <summary>
  /// Class to produce the template output
  /// </summary>
  
  #line 1 "C:\Build\WorkingDirectory\Persistence\SQL_Server\Scripts\SetupSqlServerProjectFullTextSearch.tt"
  [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
  public class SetupSqlServerProjectFullTextSearch : SetupSqlServerProjectFullTextSearchBase
  {
#line hidden
    /// <summary>
    /// Create the template output
    /// </summary>
    public virtual string TransformText()
    {
      this.Write("\r\nset nocount on;\r\ngo\r\n\r\nalter table ");
      this.Write(SqlCommandExtensions.QuoteName(SchemaName));
      this.Write(".[Location]\r\nadd [FullText] nvarchar(max), [FullTextExtractionResult] nvarchar(50" +
              "), [FullTextExtractionInfo] nvarchar(max);\r\n\r\ncreate fulltext index on ");
      this.Write(SqlCommandExtensions.QuoteName(SchemaName));
      this.Write(".Location ( \r\n\tFullText \r\n\tlanguage 1033) \r\n    key index IX_Location on C" +
              "itaviFullTextCatalog\r\n\r\ngo");
      return this.GenerationEnvironment.ToString();
    }

    public SetupSqlServerProjectFullTextSearch(string schemaName)
    {
      SchemaName = schemaName;
    }

    public string SchemaName { get; private set; }
  }
  #line default
  #line hidden
}
