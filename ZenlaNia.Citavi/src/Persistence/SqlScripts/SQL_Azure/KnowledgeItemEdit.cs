namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Pending>")]
    public class KnowledgeItemEdit : KnowledgeItemEditBase
    {
        public KnowledgeItemEdit(CloudProjectSubsetParameters parameters)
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
            
            #line 1 "KnowledgeItemEdit.tt"

#line default
#line hidden
            this.Write("\n\nSET NOCOUNT ON;\n\ndeclare @KnowledgeItem table(");

#line 4 "KnowledgeItemEdit.tt"

    this.Write(this.Parameters.GetMainTableDefinitionSql(CloudProjectSubset.KnowledgeItemEdit));

#line default
#line hidden
            this.Write(");\r\nDECLARE @KnowledgeItemCategory TABLE(KnowledgeItemID uniqueidentifier, CategoryID uniqueidentifier, KnowledgeItemIndex int);\r\nDECLARE @KnowledgeItemKeyword TABLE(KnowledgeItemID uniqueidentifier, KeywordID uniqueidentifier, KnowledgeItemIndex int);\r\nDECLARE @KnowledgeItemGroup TABLE(KnowledgeItemID uniqueidentifier, GroupID uniqueidentifier, SortFullName varchar(300));\r\n\r\n");

#line 9 "KnowledgeItemEdit.tt"

    this.Write(this.Parameters.GetInsertIntoMainTableSql("@KnowledgeItem"));

#line default
#line hidden
            this.Write("\n\nINSERT INTO @KnowledgeItemCategory\nSELECT rp.KnowledgeItemID, rp.CategoryID, rp.KnowledgeItemIndex\nFROM [");

#line 11 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].KnowledgeItemCategory (nolock) rp\nINNER JOIN @KnowledgeItem r ON rp.KnowledgeItemID = r.ID\n\nINSERT INTO @KnowledgeItemKeyword\nSELECT rp.KnowledgeItemID, rp.KeywordID, rp.KnowledgeItemIndex\nFROM [");

#line 14 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].KnowledgeItemKeyword (nolock) rp\nINNER JOIN @KnowledgeItem r ON rp.KnowledgeItemID = r.ID\nINNER JOIN [");

#line 15 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].Keyword k ON rp.KeywordID = k.ID\nORDER BY [rp].[KnowledgeItemID], [k].[SortFullName];\n\nINSERT INTO @KnowledgeItemGroup\nSELECT rp.KnowledgeItemID, rp.GroupID, [k].[SortFullName]\nFROM [");

#line 18 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].KnowledgeItemGroup (nolock) rp\nINNER JOIN @KnowledgeItem r ON rp.KnowledgeItemID = r.ID\nINNER JOIN [");

#line 19 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].[Group] (nolock) k ON rp.GroupID = k.ID\nORDER BY [rp].[KnowledgeItemID], [k].[SortFullName];\n\n-- KnowledgeItem\n");

#line 22 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.KnowledgeItemEdit));

#line default
#line hidden
            this.Write("\r\nINNER JOIN @KnowledgeItem q ON a.ID = q.ID;\r\n\r\n-- KnowledgeItem > Keywords/Categories relationship\r\nSELECT * FROM @KnowledgeItemCategory order by KnowledgeItemIndex;\r\nSELECT * FROM @KnowledgeItemKeyword order by KnowledgeItemIndex;\r\nSELECT * FROM @KnowledgeItemGroup order by SortFullName;\r\n\r\n-- Category\r\n");

#line 28 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.Category));

#line default
#line hidden
            this.Write("\nINNER JOIN (SELECT DISTINCT rp.CategoryID FROM @KnowledgeItemCategory rp) q ON a.ID = q.CategoryID\n\n-- Keywords\n");

#line 31 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.KeywordCore));

#line default
#line hidden
            this.Write("\nINNER JOIN (SELECT DISTINCT rp.KeywordID FROM @KnowledgeItemKeyword rp) q ON a.ID = q.KeywordID\n\n-- Groups\n");

#line 34 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.GroupCore));

#line default
#line hidden
            this.Write("\nINNER JOIN (SELECT DISTINCT rp.GroupID FROM @KnowledgeItemGroup rp) q ON a.ID = q.GroupID\n\n-- ReferenceShortTitle\n");

#line 37 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.ReferenceShortTitle));

#line default
#line hidden
            this.Write("\nINNER JOIN \n(SELECT DISTINCT k.ReferenceID FROM [");

#line 40 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].KnowledgeItem (nolock) k\nINNER JOIN @KnowledgeItem q on k.ID = q.ID) d ON a.ID = d.ReferenceID;\n\nDECLARE @Annotation CitaviFunctions.IDTable;\ninsert into @Annotation\nselect TargetID from [");

#line 43 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].EntityLink (nolock) el\ninner join @KnowledgeItem ki on ki.ID = el.SourceID\nwhere el.Indication = \'PdfKnowledgeItem\';\n\n-- Annotation\n");

#line 46 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.AnnotationFull));

#line default
#line hidden
            this.Write("\ninner join @Annotation ann on a.ID = ann.ID\n\nDECLARE @Location CitaviFunctions.IDTable;\ninsert into @Location \nselect distinct LocationID from [");

#line 49 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].Annotation (nolock) ann\ninner join @Annotation a on a.ID = ann.ID\n \n--Location\n");

#line 51 "KnowledgeItemEdit.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.LocationCore));

#line default
#line hidden
            this.Write("\ninner join @Location l on a.ID = l.ID");
            return this.GenerationEnvironment.ToString();
        }
    }
}
