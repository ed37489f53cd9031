using System;
using Microsoft.Data.SqlClient;

namespace  ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts.Citavi6
{
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "RecycleBin.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class RecycleBin : RecycleBinBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("\r\nCREATE TABLE ");
            this.Write(this.ToStringHelper.ToStringWithCulture(SqlCommandExtensions.QuoteName(this.SchemaName)));
            this.Write(".RecycleBin (\r\n\t[IntID] int identity(1,1) constraint PK_RecycleBin primary key cluste" +
                    "red,\r\n    ID uniqueidentifier, \r\n    ParentID uniqueidentifier,\r\n\tDeletionDat" +
                    "e datetime2 NOT NULL,\r\n\tDeletedBy nvarchar(max) NOT NULL,\r\n\tDescription nvarchar" +
                    "(max) NOT NULL,\r\n\tEntityType int NOT NULL,\r\n\tJsonCompressed nvarchar(max) NOT N" +
                    "ULL);\r\n\r\n\r\ncreate unique index IX_RecycleBin on ");
            this.Write(this.ToStringHelper.ToStringWithCulture(SqlCommandExtensions.QuoteName(this.SchemaName)));
            this.Write(".[RecycleBin] ( [ID] );\r\n\r\nCREATE TABLE ");
            this.Write(this.ToStringHelper.ToStringWithCulture(SqlCommandExtensions.QuoteName(this.SchemaName)));
            this.Write(".RecycleBinConstraint (\r\n    Version int constraint PK_RecycleBinConstraint prim" +
                    "ary key clustered);");
            return this.GenerationEnvironment.ToString();
        }
        public RecycleBin(string schemaName)
        {
            this.SchemaName = schemaName;
        }

        public string SchemaName { get; private set; }
    }
}
