using Microsoft.Data.SqlClient;
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts.Citavi6
{
    /// <summary>
    /// Class to generate files.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class KeyedEntities_SortFullName_UniqueFullName: KeyedEntities_SortFullName_UniqueFullNameBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("\r\n");

			string schemaQuote = SqlCommandExtensions.QuoteName(SchemaName);

            this.Write("\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[Group] add SortFullName nvarchar(100);\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[Group] add UniqueFullName nvarchar(40) NOT NULL DEFAULT \'\';\r\n\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[Keyword] add SortFullName nvarchar(100);\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[Keyword] add UniqueFullName nvarchar(40) NOT NULL DEFAULT \'\';\r\n\r\nalter table " +
                    "");
            this.Write(schemaQuote);
            this.Write(".[Library] add SortFullName nvarchar(100);\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[Library] add UniqueFullName nvarchar(40) NOT NULL DEFAULT \'\';\r\n\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[Periodical] add SortFullName nvarchar(100);\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[Periodical] add UniqueFullName nvarchar(40) NOT NULL DEFAULT \'\';\r\n\r\nalter table " +
                    "");
            this.Write(schemaQuote);
            this.Write(".[Person] add SortFullName nvarchar(100);\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[Person] add UniqueFullName nvarchar(40) NOT NULL DEFAULT \'\';\r\n\r\nalter table" +
                    " ");
            this.Write(schemaQuote);
            this.Write(".[Publisher] add SortFullName nvarchar(100);\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[Publisher] add UniqueFullName nvarchar(40) NOT NULL DEFAULT \'\';\r\n\r\nalter tab" +
                    "le ");
            this.Write(schemaQuote);
            this.Write(".[SeriesTitle] add SortFullName nvarchar(100);\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[SeriesTitle] add UniqueFullName nvarchar(40) NOT NULL DEFAULT \'\';\r\n\r\nalter ta" +
                    "ble ");
            this.Write(schemaQuote);
            this.Write(".[KnowledgeItem] add SortFullName nvarchar(100);");
            return this.GenerationEnvironment.ToString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyedEntities_SortFullName_UniqueFullName"/> class.
        /// </summary>
        public KeyedEntities_SortFullName_UniqueFullName(string schemaName)
        {
            this.SchemaName = schemaName;
        }
        
        /// <summary>
        /// Gets the <c>SchemaName</c> property.
        /// </summary>
        public string SchemaName { get; private set; }
    }
}
