namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Pending>")]
    public class Lookups : LookupsBase
    {
        public Lookups(CloudProjectSubsetParameters parameters)
        {
            this.Parameters = parameters;
        }
        
        public CloudProjectSubsetParameters Parameters
        {
            get;
            set;
        }
        
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("\r\nSET NOCOUNT ON;\r\n\r\n");

#line 3 "Lookups.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.Category));

#line default
#line hidden
            this.Write(";\r\n");

#line 4 "Lookups.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.CategoryCategory));

#line default
#line hidden
            this.Write(";\r\n\r\nSELECT DISTINCT [Name], [NameId] FROM [");

#line 6 "Lookups.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].TaskItem (nolock) WHERE [Name] IS NOT NULL;\r\nSELECT DISTINCT [ReferenceType] FROM [");

#line 7 "Lookups.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].Reference (nolock);\r\nSELECT MAX([Number]) FROM [");

#line 8 "Lookups.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].[ChangesetConstraint] (nolock)\r\nSELECT [ID] FROM [");

#line 9 "Lookups.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].TaskItem (nolock) WHERE [DueDate] IS NOT NULL AND [DueDate] < DATEADD(dd, 1, DATEDIFF(dd, 0, GETDATE()));\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
