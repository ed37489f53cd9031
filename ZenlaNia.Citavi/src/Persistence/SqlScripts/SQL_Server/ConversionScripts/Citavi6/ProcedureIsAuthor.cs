using Microsoft.Data.SqlClient;
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts.Citavi6
{
    /// <summary>
    /// Class to generate files.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ProcedureIsAuthor: ProcedureIsAuthorBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("\r\ncreate procedure ");
            this.Write(SqlCommandExtensions.QuoteName(SchemaName));
            this.Write(".IsAuthor\r\nas\r\nbegin\r\n\tselect 1\r\nend;\r\n\r\nGO\r\n\r\ngrant execute on ");
            this.Write(SqlCommandExtensions.QuoteName(SchemaName));
            this.Write(".IsAuthor to ");
            this.Write(SqlCommandExtensions.QuoteName(SchemaName + " Author"));
            this.Write("; ");
            return this.GenerationEnvironment.ToString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcedureIsAuthor"/> class.
        /// </summary>
        public ProcedureIsAuthor(string schemaName)
        {
            this.SchemaName = schemaName;
        }
        
        /// <summary>
        /// Gets the <c>SchemaName</c> property.
        /// </summary>
        public string SchemaName { get; private set; }
    }
}
