using Microsoft.Data.SqlClient;

namespace  ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts.Citavi6
{
 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ProcedureIsManager : ProcedureIsManagerBase
    {
        public virtual string TransformText()
        {
            this.Write("\r\ncreate procedure ");
            this.Write(this.ToStringHelper.ToStringWithCulture(SqlCommandExtensions.QuoteName(this.SchemaName)));
            this.Write(".IsManager\r\nas\r\nbegin\r\n\tselect 1\r\nend;\r\n");
            return this.GenerationEnvironment.ToString();
        }
        public ProcedureIsManager(string schemaName)
        {
            this.SchemaName = schemaName;
        }
        public string SchemaName { get; private set; }
    }
}
