namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Pending>")]
    public class LocationFull : LocationFullBase
    {
        public LocationFull(CloudProjectSubsetParameters parameters)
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
            this.Write("\n");
            
            #line 1 "LocationFull.tt"

#line default
#line hidden
            this.Write("\n\nSET NOCOUNT ON;\n\ndeclare @Location table(");

#line 4 "LocationFull.tt"

    this.Write(this.Parameters.GetMainTableDefinitionSql(CloudProjectSubset.LocationFullWeb));

#line default
#line hidden
            this.Write(");\n\n");

#line 6 "LocationFull.tt"

    this.Write(this.Parameters.GetInsertIntoMainTableSql("@Location"));

#line default
#line hidden
            this.Write("\n\n-- Location\n");

#line 9 "LocationFull.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.LocationFullWeb));

#line default
#line hidden
            this.Write("\nINNER JOIN @Location q ON a.ID = q.ID;\n\n-- Library\n");

#line 12 "LocationFull.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.LibraryCore));

#line default
#line hidden
            this.Write("\nINNER JOIN (\n\tSELECT DISTINCT Location.LibraryID \n\tFROM [");

#line 15 "LocationFull.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].Location (nolock) \n\tINNER JOIN @Location q ON Location.ID = q.ID\n\tWHERE NOT Location.LibraryID IS NULL) DistLibrary\nON a.ID = DistLibrary.LibraryID;\n\n-- ReferenceShortTitle\n");

#line 18 "LocationFull.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.ReferenceShortTitle));

#line default
#line hidden
            this.Write("\nINNER JOIN (\n    SELECT DISTINCT Location.ReferenceID\n    FROM [");

#line 21 "LocationFull.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].Location (nolock) \n    INNER JOIN @Location q ON Location.ID = q.ID\n    WHERE NOT Location.ReferenceID IS NULL) DistReference\nON a.ID = DistReference.ReferenceID;");
            return this.GenerationEnvironment.ToString();
        }
    }
}
