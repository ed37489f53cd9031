using System;
using Microsoft.Data.SqlClient;

namespace  ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts.Citavi6
{
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "ReferenceTranslatorTable.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ReferenceTranslatorTable : ReferenceTranslatorTableBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("\r\n");
 var schemaName = SqlCommandExtensions.QuoteName(SchemaName); 
            this.Write("\r\ncreate table ");
            this.Write(this.ToStringHelper.ToStringWithCulture(schemaName));
            this.Write(".ReferenceTranslator (\r\n\t[IntID] int identity(1,1) constraint PK_ReferenceTran" +
                    "slator primary key clustered,\r\n\tReferenceID uniqueidentifier,\r\n\tPersonID unique" +
                    "identifier,\r\n\t[Index] int);\r\n\r\ncreate unique index IX_ReferenceTranslator on ");
            this.Write(this.ToStringHelper.ToStringWithCulture(schemaName));
            this.Write(".[ReferenceTranslator] ( [ReferenceID], [PersonID], [Index] );\r\n\r\n\r\nalter table" +
                    " ");
            this.Write(this.ToStringHelper.ToStringWithCulture(schemaName));
            this.Write(".[ReferenceTranslator] add constraint [FK_ReferenceTranslator_Person] foreign key(" +
                    "[PersonID])\r\n\treferences ");
            this.Write(this.ToStringHelper.ToStringWithCulture(schemaName));
            this.Write(".[Person] ([ID])\r\n\ton delete cascade;\r\nalter table ");
            this.Write(this.ToStringHelper.ToStringWithCulture(schemaName));
            this.Write(".[ReferenceTranslator] add constraint [FK_ReferenceTranslator_Reference] foreign k" +
                    "ey([ReferenceID])\r\n\treferences ");
            this.Write(this.ToStringHelper.ToStringWithCulture(schemaName));
            this.Write(".[Reference] ([ID])\r\n\ton delete cascade;");
            return this.GenerationEnvironment.ToString();
        }
        public ReferenceTranslatorTable(string schemaName)
        {
            this.SchemaName = schemaName;
        }

        public string SchemaName { get; private set; }
    }
}
