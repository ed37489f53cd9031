using Microsoft.Data.SqlClient;

namespace  ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts.Citavi6
{
 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ProcedureIsReader : ProcedureIsReaderBase
    {
        public virtual string TransformText()
        {
            this.Write("\r\ncreate procedure ");
            this.Write(this.ToStringHelper.ToStringWithCulture(SqlCommandExtensions.QuoteName(this.SchemaName)));
            this.Write(".IsReader\r\nas\r\nbegin\r\n\tselect 1\r\nend;\r\n\r\nGO\r\n\r\ngrant execute on ");
            this.Write(this.ToStringHelper.ToStringWithCulture(SqlCommandExtensions.QuoteName(this.SchemaName)));
            this.Write(".IsReader to ");
            this.Write(this.ToStringHelper.ToStringWithCulture(SqlCommandExtensions.QuoteName(this.SchemaName + " Reader")));
            this.Write(";");
            return this.GenerationEnvironment.ToString();
        }
        public ProcedureIsReader(string schemaName)
        {
            this.SchemaName = schemaName;
        }
        public string SchemaName { get; private set; }
    }
}
