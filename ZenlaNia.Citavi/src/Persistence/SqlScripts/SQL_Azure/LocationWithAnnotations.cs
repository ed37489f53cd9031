namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Pending>")]
    public class LocationWithAnnotations : LocationWithAnnotationsBase
    {
        public LocationWithAnnotations(CloudProjectSubsetParameters parameters)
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
            
            #line 1 "LocationWithAnnotations.tt"

#line default
#line hidden
            this.Write("\n\nset nocount on;\n\ndeclare @Location table(");

#line 4 "LocationWithAnnotations.tt"

    this.Write(this.Parameters.GetMainTableDefinitionSql(CloudProjectSubset.LocationWithAnnotations));

#line default
#line hidden
            this.Write(");\ndeclare @Reference CitaviFunctions.IDTable;\n\n");

#line 7 "LocationWithAnnotations.tt"

    this.Write(this.Parameters.GetInsertIntoMainTableSql("@Location"));

#line default
#line hidden
            this.Write("\n\ninsert into @Reference\nselect distinct ReferenceID from [");

#line 9 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].Location (nolock) where ID in (select ID from @Location)\n\n-- Reference\n");

#line 11 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.ReferenceShortTitle));

#line default
#line hidden
            this.Write("\ninner join @Reference r ON a.ID = r.ID;\n\n-- Location\n");

#line 14 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.LocationWithAnnotations));

#line default
#line hidden
            this.Write("\ninner join @Location l ON a.ID = l.ID;\n\n-- Quotations\ndeclare @KnowledgeItem CitaviFunctions.IDTable;\ninsert into @KnowledgeItem\nselect k.ID from [");

#line 17 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].KnowledgeItem (nolock) k\ninner join @Reference r on k.ReferenceID = r.ID;\n\n");

#line 19 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.KnowledgeItemEdit));

#line default
#line hidden
            this.Write("\ninner join @KnowledgeItem k ON a.ID = k.ID;\n\n-- Tasks\ndeclare @TaskItem CitaviFunctions.IDTable;\ninsert into @TaskItem\nselect t.ID from [");

#line 22 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].TaskItem (nolock) t\ninner join @Reference r on t.ReferenceID = r.ID;\n\n");

#line 24 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.TaskItemCore));

#line default
#line hidden
            this.Write("\ninner join @TaskItem t on a.ID = t.ID;\n\n-- EntityLinks\ndeclare @EntityLink CitaviFunctions.IDTable;\n\ninsert into @EntityLink\nselect el.ID from [");

#line 27 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].EntityLink (nolock) el\ninner join @KnowledgeItem k on el.SourceID = k.ID\nwhere el.Indication = \'PdfKnowledgeItem\'\nunion\nselect el.ID from [");

#line 28 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].EntityLink (nolock) el\ninner join @Reference r on el.SourceID = r.ID\nwhere el.Indication = \'PdfKnowledgeItem\' or el.Indication = \'ReferenceAbstract\' or el.Indication = \'ReferenceTableOfContents\';\n\ninsert into @EntityLink\nselect el.ID from [");

#line 31 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].EntityLink (nolock) el\r\ninner join @TaskItem t on el.SourceID = t.ID\r\nwhere el.Indication = \'PdfTaskItem\';\r\n\r\ndeclare @TargetIds CitaviFunctions.IDTable;\r\ninsert into @TargetIds\r\nselect distinct t.TargetID from [");
            this.Write(this.Parameters.Schema);
            this.Write("].EntityLink (nolock) t\r\ninner join @EntityLink el on el.ID = t.ID\r\n\r\ninsert into @EntityLink\r\nselect el.ID from [");
            this.Write(this.Parameters.Schema);
            this.Write("].EntityLink (nolock) el\r\ninner join @TargetIds t on el.TargetID = t.ID\r\nwhere el.Indication = \'SourceAnnotLink\'\r\n\r\n");

#line 38 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.EntityLinkCore));

#line default
#line hidden
            this.Write("\ninner join @EntityLink el on a.ID = el.ID;\n\n-- Annotation\n");

#line 41 "LocationWithAnnotations.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.AnnotationFull));

#line default
#line hidden
            this.Write("\ninner join @Location l ON a.LocationID = l.ID\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
