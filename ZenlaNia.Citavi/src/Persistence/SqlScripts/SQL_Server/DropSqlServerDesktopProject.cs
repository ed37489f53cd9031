namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server {
    using Microsoft.Data.SqlClient;
    using System.CodeDom.Compiler;
    
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DropSqlServerDesktopProject : DropSqlServerDesktopProjectBase {
        public virtual string TransformText() {
            this.Write("\r\n");
            
            #line 2 "DropSqlServerDesktopProject.tt"
 string schemaName = SqlCommandExtensions.QuoteName(SchemaName); 
            
            #line default
            #line hidden
            this.Write(@"
-- prüfen da bei Benutzer aus WindowsGroup ein neues Schema==Benutzername angelegt wird
if OBJECT_ID('tempdb..#TempTable') is null
create table #TempTable (UserSchemaExisted bit); 

insert into #TempTable 
select count(*) from sys.schemas where name = user_name();

declare @P1 nvarchar(200);
declare @P2 nvarchar(200);

set @P1 = '");
            
            #line 9 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Annotation_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGER " +
                    "");
            
            #line 11 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Annotation_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 13 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write("." +
                    "[Category_CascadeUpdate]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGE" +
                    "R ");
            
            #line 15 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Category_CascadeUpdate];\r\n\r\nset @P1 = \'");
            
            #line 17 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write("." +
                    "[Reference_CascadeUpdate]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGER" +
                    " ");
            
            #line 19 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Reference_CascadeUpdate];\r\n\r\nset @P1 = \'");
            
            #line 21 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Category_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGER" +
                    " ");
            
            #line 23 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Category_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 25 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Group_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGER " +
                    "");
            
            #line 27 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Group_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 29 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ImportGroup_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGG" +
                    "ER ");
            
            #line 31 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ImportGroup_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 33 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Keyword_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGER " +
                    "");
            
            #line 35 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Keyword_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 37 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItem_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP T" +
                    "RIGGER ");
            
            #line 39 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItem_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 41 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Library_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGER " +
                    "");
            
            #line 43 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Library_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 45 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Location_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGER" +
                    " ");
            
            #line 47 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Location_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 49 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Periodical_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGE" +
                    "R ");
            
            #line 51 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Periodical_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 53 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Person_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGER " +
                    "");
            
            #line 55 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Person_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 57 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Publisher_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGER" +
                    " ");
            
            #line 59 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Publisher_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 61 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Reference_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGER" +
                    " ");
            
            #line 63 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Reference_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 65 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[SeriesTitle_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGE" +
                    "R ");
            
            #line 67 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[SeriesTitle_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 69 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[TaskItem_CascadeDelete]\';\r\nIF (OBJECT_ID(@P1, \'TR\') IS NOT NULL)\r\nDROP TRIGGER " +
                    "");
            
            #line 71 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[TaskItem_CascadeDelete];\r\n\r\nset @P1 = \'");
            
            #line 73 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Annotation]\';\r\nset @P2 = \'");
            
            #line 74 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_Annotation_Location]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P2," +
                    " \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 75 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Annotation] DROP CONSTRAINT [FK_Annotation_Location];\r\n\r\nset @P1 = \'");
            
            #line 77 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[CategoryCategory]\';\r\nset @P2 = \'");
            
            #line 78 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_CategoryCategory_ParentCategory]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJE" +
                    "CT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 79 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[CategoryCategory] DROP CONSTRAINT [FK_CategoryCategory_ParentCategory];\r\n\r\nset @P1 =" +
                    " \'");
            
            #line 81 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[CategoryCategory]\';\r\nset @P2 = \'");
            
            #line 82 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_CategoryCategory_Subcategory]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_" +
                    "ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 83 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[CategoryCategory] DROP CONSTRAINT [FK_CategoryCategory_Subcategory];\r\n\r\nset @P1 =" +
                    " \'");
            
            #line 85 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ImportGroupReference]\';\r\nset @P2 = \'");
            
            #line 86 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ImportGroupReference_ImportGroup]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJEC" +
                    "T_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 87 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ImportGroupReference] DROP CONSTRAINT [FK_ImportGroupReference_ImportGroup];\r\n\r\nse" +
                    "t @P1 = \'");
            
            #line 89 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ImportGroupReference]\';\r\nset @P2 = \'");
            
            #line 90 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ImportGroupReference_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJEC" +
                    "T_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 91 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ImportGroupReference] DROP CONSTRAINT [FK_ImportGroupReference_Reference];\r\n\r\nset " +
                    "@P1 = \'");
            
            #line 93 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItem]\';\r\nset @P2 = \'");
            
            #line 94 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_KnowledgeItem_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P" +
                    "2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 95 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItem] DROP CONSTRAINT [FK_KnowledgeItem_Reference];\r\n\r\nset @P1 = \'");
            
            #line 97 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemCategory]\';\r\nset @P2 = \'");
            
            #line 98 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_KnowledgeItemCategory_Category]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJEC" +
                    "T_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 99 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemCategory] DROP CONSTRAINT [FK_KnowledgeItemCategory_Category];\r\n\r\nse" +
                    "t @P1 = \'");
            
            #line 101 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemCategory]\';\r\nset @P2 = \'");
            
            #line 102 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_KnowledgeItemCategory_KnowledgeItem]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND " +
                    "OBJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 103 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemCategory] DROP CONSTRAINT [FK_KnowledgeItemCategory_KnowledgeItem];\r\n" +
                    "\r\nset @P1 = \'");
            
            #line 105 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemGroup]\';\r\nset @P2 = \'");
            
            #line 106 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_KnowledgeItemGroup_Group]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(" +
                    "@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 107 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemGroup] DROP CONSTRAINT [FK_KnowledgeItemGroup_Group];\r\n\r\nset @P1 = \'");
            
            #line 109 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemGroup]\';\r\nset @P2 = \'");
            
            #line 110 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_KnowledgeItemGroup_KnowledgeItem]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJE" +
                    "CT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 111 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemGroup] DROP CONSTRAINT [FK_KnowledgeItemGroup_KnowledgeItem];\r\n\r\nset " +
                    "@P1 = \'");
            
            #line 113 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemKeyword]\';\r\nset @P2 = \'");
            
            #line 114 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_KnowledgeItemKeyword_Keyword]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_" +
                    "ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 115 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemKeyword] DROP CONSTRAINT [FK_KnowledgeItemKeyword_Keyword];\r\n\r\nset @P" +
                    "1 = \'");
            
            #line 117 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemKeyword]\';\r\nset @P2 = \'");
            
            #line 118 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_KnowledgeItemKeyword_KnowledgeItem]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND O" +
                    "BJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 119 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemKeyword] DROP CONSTRAINT [FK_KnowledgeItemKeyword_KnowledgeItem];\r\n\r\ns" +
                    "et @P1 = \'");
            
            #line 121 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Location]\';\r\nset @P2 = \'");
            
            #line 122 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_Location_Library]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P2, \'F\'" +
                    ") IS NOT NULL)\r\nALTER TABLE ");
            
            #line 123 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Location] DROP CONSTRAINT [FK_Location_Library];\r\n\r\nset @P1 = \'");
            
            #line 125 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Location]\';\r\nset @P2 = \'");
            
            #line 126 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_Location_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P2, " +
                    "\'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 127 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Location] DROP CONSTRAINT [FK_Location_Reference];\r\n\r\nset @P1 = \'");
            
            #line 129 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Reference]\';\r\nset @P2 = \'");
            
            #line 130 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_Reference_Periodical]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P2" +
                    ", \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 131 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Reference] DROP CONSTRAINT [FK_Reference_Periodical];\r\n\r\nset @P1 = \'");
            
            #line 133 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Reference]\';\r\nset @P2 = \'");
            
            #line 134 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_Reference_SeriesTitle]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P2" +
                    ", \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 135 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Reference] DROP CONSTRAINT [FK_Reference_SeriesTitle];\r\n\r\nset @P1 = \'");
            
            #line 137 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceAuthor]\';\r\nset @P2 = \'");
            
            #line 138 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceAuthor_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P" +
                    "2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 139 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceAuthor] DROP CONSTRAINT [FK_ReferenceAuthor_Person];\r\n\r\nset @P1 = \'");
            
            #line 141 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceAuthor]\';\r\nset @P2 = \'");
            
            #line 142 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceAuthor_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@" +
                    "P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 143 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceAuthor] DROP CONSTRAINT [FK_ReferenceAuthor_Reference];\r\n\r\nset @P1 = \'");
            
            #line 145 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceTranslator]\';\r\nset @P2 = \'");
            
            #line 146 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceTranslator_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(" +
                    "@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 147 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceTranslator] DROP CONSTRAINT [FK_ReferenceTranslator_Person];\r\n\r\nset @P1" +
                    " = \'");
            
            #line 149 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceTranslator]\';\r\nset @P2 = \'");
            
            #line 150 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceTranslator_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT" +
                    "_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 151 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceTranslator] DROP CONSTRAINT [FK_ReferenceTranslator_Reference];\r\n\r\nset @" +
                    "P1 = \'");
            
            #line 153 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCategory]\';\r\nset @P2 = \'");
            
            #line 154 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceCategory_Category]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID" +
                    "(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 155 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCategory] DROP CONSTRAINT [FK_ReferenceCategory_Category];\r\n\r\nset @P1 =" +
                    " \'");
            
            #line 157 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCategory]\';\r\nset @P2 = \'");
            
            #line 158 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceCategory_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_I" +
                    "D(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 159 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCategory] DROP CONSTRAINT [FK_ReferenceCategory_Reference];\r\n\r\nset @P1 =" +
                    " \'");
            
            #line 161 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCollaborator]\';\r\nset @P2 = \'");
            
            #line 162 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceCollaborator_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT" +
                    "_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 163 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCollaborator] DROP CONSTRAINT [FK_ReferenceCollaborator_Person];\r\n\r\nse" +
                    "t @P1 = \'");
            
            #line 165 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCollaborator]\';\r\nset @P2 = \'");
            
            #line 166 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceCollaborator_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJE" +
                    "CT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 167 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCollaborator] DROP CONSTRAINT [FK_ReferenceCollaborator_Reference];\r\n\r\nse" +
                    "t @P1 = \'");
            
            #line 169 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceEditor]\';\r\nset @P2 = \'");
            
            #line 170 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceEditor_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@" +
                    "P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 171 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceEditor] DROP CONSTRAINT [FK_ReferenceEditor_Person];\r\n\r\nset @P1 = \'");
            
            #line 173 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceEditor]\';\r\nset @P2 = \'");
            
            #line 174 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceEditor_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID" +
                    "(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 175 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceEditor] DROP CONSTRAINT [FK_ReferenceEditor_Reference];\r\n\r\nset @P1 = \'");
            
            #line 177 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceGroup]\';\r\nset @P2 = \'");
            
            #line 178 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceGroup_Group]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P" +
                    "2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 179 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceGroup] DROP CONSTRAINT [FK_ReferenceGroup_Group];\r\n\r\nset @P1 = \'");
            
            #line 181 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceGroup]\';\r\nset @P2 = \'");
            
            #line 182 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceGroup_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(" +
                    "@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 183 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceGroup] DROP CONSTRAINT [FK_ReferenceGroup_Reference];\r\n\r\nset @P1 = \'");
            
            #line 185 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceKeyword]\';\r\nset @P2 = \'");
            
            #line 186 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceKeyword_Keyword]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(" +
                    "@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 187 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceKeyword] DROP CONSTRAINT [FK_ReferenceKeyword_Keyword];\r\n\r\nset @P1 = \'");
            
            #line 189 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceKeyword]\';\r\nset @P2 = \'");
            
            #line 190 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceKeyword_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_I" +
                    "D(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 191 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceKeyword] DROP CONSTRAINT [FK_ReferenceKeyword_Reference];\r\n\r\nset @P1 =" +
                    " \'");
            
            #line 193 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOrganization]\';\r\nset @P2 = \'");
            
            #line 194 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceOrganization_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJEC" +
                    "T_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 195 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOrganization] DROP CONSTRAINT [FK_ReferenceOrganization_Person];\r\n\r\nset" +
                    " @P1 = \'");
            
            #line 197 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOrganization]\';\r\nset @P2 = \'");
            
            #line 198 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceOrganization_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJE" +
                    "CT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 199 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOrganization] DROP CONSTRAINT [FK_ReferenceOrganization_Reference];\r\n\r\ns" +
                    "et @P1 = \'");
            
            #line 201 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOthersInvolved]\';\r\nset @P2 = \'");
            
            #line 202 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceOthersInvolved_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJ" +
                    "ECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 203 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOthersInvolved] DROP CONSTRAINT [FK_ReferenceOthersInvolved_Person];\r\n\r" +
                    "\nset @P1 = \'");
            
            #line 205 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOthersInvolved]\';\r\nset @P2 = \'");
            
            #line 206 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceOthersInvolved_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OB" +
                    "JECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 207 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOthersInvolved] DROP CONSTRAINT [FK_ReferenceOthersInvolved_Reference];\r\n" +
                    "\r\nset @P1 = \'");
            
            #line 209 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferencePublisher]\';\r\nset @P2 = \'");
            
            #line 210 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferencePublisher_Publisher]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJEC" +
                    "T_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 211 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferencePublisher] DROP CONSTRAINT [FK_ReferencePublisher_Publisher];\r\n\r\nset @P" +
                    "1 = \'");
            
            #line 213 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferencePublisher]\';\r\nset @P2 = \'");
            
            #line 214 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferencePublisher_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJEC" +
                    "T_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 215 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferencePublisher] DROP CONSTRAINT [FK_ReferencePublisher_Reference];\r\n\r\nset @P" +
                    "1 = \'");
            
            #line 217 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[SeriesTitleEditor]\';\r\nset @P2 = \'");
            
            #line 218 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_SeriesTitleEditor_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID" +
                    "(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 219 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[SeriesTitleEditor] DROP CONSTRAINT [FK_SeriesTitleEditor_Person];\r\n\r\nset @P1 =" +
                    " \'");
            
            #line 221 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[SeriesTitleEditor]\';\r\nset @P2 = \'");
            
            #line 222 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_SeriesTitleEditor_SeriesTitle]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT" +
                    "_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 223 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[SeriesTitleEditor] DROP CONSTRAINT [FK_SeriesTitleEditor_SeriesTitle];\r\n\r\nset @P" +
                    "1 = \'");
            
            #line 225 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[TaskItem]\';\r\nset @P2 = \'");
            
            #line 226 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_TaskItem_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P2, " +
                    "\'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 227 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[TaskItem] DROP CONSTRAINT [FK_TaskItem_Reference];\r\n\r\nset @P1 = \'");
            
            #line 229 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceReference]\';\r\nset @P2 = \'");
            
            #line 230 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceReference_ChildReference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJ" +
                    "ECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 231 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceReference] DROP CONSTRAINT [FK_ReferenceReference_ChildReference];\r\n\r\n" +
                    "set @P1 = \'");
            
            #line 233 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceReference]\';\r\nset @P2 = \'");
            
            #line 234 "DropSqlServerDesktopProject.tt"
    Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[FK_ReferenceReference_ParentReference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND O" +
                    "BJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            
            #line 235 "DropSqlServerDesktopProject.tt"
          Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceReference] DROP CONSTRAINT [FK_ReferenceReference_ParentReference];\r\n\r" +
                    "\n\r\nset @P1 = \'");
            
            #line 238 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Annotation]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 240 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Annotation];\r\n\r\nset @P1 = \'");
            
            #line 242 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Category]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 244 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Category];\r\n\r\nset @P1 = \'");
            
            #line 246 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[CategoryCategory]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 248 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[CategoryCategory];\r\n\r\nset @P1 = \'");
            
            #line 250 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Changeset]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 252 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Changeset];\r\n\r\nset @P1 = \'");
            
            #line 254 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ChangesetConstraint]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 256 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ChangesetConstraint];\r\n\r\nset @P1 = \'");
            
            #line 258 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[DBVersion]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 260 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[DBVersion];\r\n\r\nset @P1 = \'");
            
            #line 262 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[EntityLink]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 264 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[EntityLink];\r\n\r\nset @P1 = \'");
            
            #line 266 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Group]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 268 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Group];\r\n\r\nset @P1 = \'");
            
            #line 270 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ImportGroup]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 272 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ImportGroup];\r\n\r\nset @P1 = \'");
            
            #line 274 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ImportGroupReference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 276 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ImportGroupReference];\r\n\r\nset @P1 = \'");
            
            #line 278 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Keyword]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 280 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Keyword];\r\n\r\nset @P1 = \'");
            
            #line 282 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItem]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 284 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItem];\r\n\r\nset @P1 = \'");
            
            #line 286 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemCategory]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 288 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemCategory];\r\n\r\nset @P1 = \'");
            
            #line 290 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemGroup]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 292 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemGroup];\r\n\r\nset @P1 = \'");
            
            #line 294 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemKeyword]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 296 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[KnowledgeItemKeyword];\r\n\r\nset @P1 = \'");
            
            #line 298 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Library]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 300 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Library];\r\n\r\nset @P1 = \'");
            
            #line 302 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Location]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 304 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Location];\r\n\r\nset @P1 = \'");
            
            #line 306 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Periodical]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 308 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Periodical];\r\n\r\nset @P1 = \'");
            
            #line 310 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 312 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Person];\r\n\r\nset @P1 = \'");
            
            #line 314 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ProjectSettings]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 316 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ProjectSettings];\r\n\r\nset @P1 = \'");
            
            #line 318 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ProjectUserSettings]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 320 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ProjectUserSettings];\r\n\r\nset @P1 = \'");
            
            #line 322 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Publisher]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 324 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Publisher];\r\n\r\nset @P1 = \'");
            
            #line 326 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 328 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[Reference];\r\n\r\nset @P1 = \'");
            
            #line 330 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceAuthor]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 332 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceAuthor];\r\n\r\nset @P1 = \'");
            
            #line 334 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceTranslator]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 336 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceTranslator];\r\n\r\nset @P1 = \'");
            
            #line 338 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCategory]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 340 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCategory];\r\n\r\nset @P1 = \'");
            
            #line 342 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCollaborator]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 344 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceCollaborator];\r\n\r\nset @P1 = \'");
            
            #line 346 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceEditor]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 348 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceEditor];\r\n\r\nset @P1 = \'");
            
            #line 350 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOrganization]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 352 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOrganization];\r\n\r\nset @P1 = \'");
            
            #line 354 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceGroup]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 356 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceGroup];\r\n\r\nset @P1 = \'");
            
            #line 358 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceKeyword]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 360 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceKeyword];\r\n\r\nset @P1 = \'");
            
            #line 362 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOthersInvolved]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 364 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceOthersInvolved];\r\n\r\nset @P1 = \'");
            
            #line 366 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferencePublisher]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 368 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferencePublisher];\r\n\r\nset @P1 = \'");
            
            #line 370 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceReference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 372 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[ReferenceReference];\r\n\r\nset @P1 = \'");
            
            #line 374 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[SeriesTitle]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 376 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[SeriesTitle];\r\n\r\nset @P1 = \'");
            
            #line 378 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[SeriesTitleEditor]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 380 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[SeriesTitleEditor];\r\n\r\nset @P1 = \'");
            
            #line 382 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[TaskItem]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 384 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[TaskItem];\r\n\r\nset @P1 = \'");
            
            #line 386 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[RecycleBin]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 388 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[RecycleBin];\r\n\r\nset @P1 = \'");
            
            #line 390 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[RecycleBinConstraint]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL)\r\nDROP TABLE ");
            
            #line 392 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[RecycleBinConstraint];\r\n\r\nset @P1 = \'");
            
            #line 394 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[IsManager]\';\r\nIF (OBJECT_ID(@P1, \'P\') IS NOT NULL)\r\nDROP PROCEDURE ");
            
            #line 396 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[IsManager];\r\n\r\nset @P1 = \'");
            
            #line 398 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[IsAuthor]\';\r\nIF (OBJECT_ID(@P1, \'P\') IS NOT NULL)\r\nDROP PROCEDURE ");
            
            #line 400 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[IsAuthor];\r\n\r\nset @P1 = \'");
            
            #line 402 "DropSqlServerDesktopProject.tt"
   Write(schemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(".[IsReader]\';\r\nIF (OBJECT_ID(@P1, \'P\') IS NOT NULL)\r\nDROP PROCEDURE ");
            
            #line 404 "DropSqlServerDesktopProject.tt"
        Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(".[IsReader];\r\n\r\nset @P1 = \'");
            
            #line 406 "DropSqlServerDesktopProject.tt"
    Write(SchemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write("\';\r\nIF EXISTS (SELECT TOP 1 schema_id FROM sys.schemas WHERE name = @P1)\r\nDROP SCH" +
                    "EMA ");
            
            #line 407 "DropSqlServerDesktopProject.tt"
             Write(schemaName); 
            
            #line default
            #line hidden
            this.Write(";\r\n\r\nDECLARE @Counter tinyint;\r\nDECLARE @RoleName sysname;\r\nDECLARE @Sql nvarchar(2" +
                    "00);\r\n\r\nset @RoleName = \'");
            
            #line 411 "DropSqlServerDesktopProject.tt"
  Write(SchemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(" Manager\';\r\nset @Sql = \'alter authorization on role::\' + quotename(@RoleName) + \' to" +
                    " \' + quotename(current_user);\r\nexec sp_executesql @Sql;\r\n\r\nSET @Counter = 0;\r\nW" +
                    "HILE (@Counter < 3)\r\nBEGIN\r\n\tIF @Counter = 0\r\n\tSET @RoleName = \'");
            
            #line 416 "DropSqlServerDesktopProject.tt"
                          Write(SchemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(" Reader\'\r\n\r\n\tIF @Counter = 1\r\n\tSET @RoleName = \'");
            
            #line 419 "DropSqlServerDesktopProject.tt"
                          Write(SchemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(" Author\'\r\n\r\n\tIF @Counter = 2\r\n\tSET @RoleName = \'");
            
            #line 422 "DropSqlServerDesktopProject.tt"
                          Write(SchemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(" Manager\'\r\n\r\n\tif exists (select * from dbo.sysusers where name = @RoleName AND issqlr" +
                    "ole = 1)\r\n\tBEGIN\r\n\t\t\tdeclare @RoleMemberName sysname;\r\n\t\t\t/* Cursor to Loop in fo" +
                    "r Each Member have the Role Privilege and Drop RoleMember */\r\n\t\t\tdeclare Member_Curs" +
                    "or CURSOR FOR\r\n\t\t\tselect [name]\r\n\t\t\tfrom dbo.sysusers\r\n\t\t\twhere uid in (\r\n\t\t\t");
            
            #line 429 "DropSqlServerDesktopProject.tt"
                        if (SyntaxVersion == SqlServerSyntaxVersion.Azure) { 
            
            #line default
            #line hidden
            this.Write("\t\tselect member_principal_id\r\n\t\t\t\tfrom sys.database_role_members\r\n\t\t\t\twhere role_p" +
                    "rincipal_id in (\r\n");
            
            #line 432 "DropSqlServerDesktopProject.tt"
                        } else { 
            
            #line default
            #line hidden
            this.Write("\t\tselect memberuid\r\n\t\t\t\tfrom dbo.sysmembers\r\n\t\t\t\twhere groupuid in (\r\n");
            
            #line 435 "DropSqlServerDesktopProject.tt"
                        } 
            
            #line default
            #line hidden
            this.Write("\t\t\t\t\tselect uid\r\n\t\t\t\t\tFROM dbo.sysusers where [name] = @RoleName AND issqlrole" +
                    " = 1));\r\n \r\n\t\t\tOPEN Member_Cursor;\r\n \r\n\t\t\tFETCH NEXT FROM Member_Cursor\r\n\t\t\tINTO" +
                    " @RoleMemberName;\r\n \r\n\t\t\tWHILE @@FETCH_STATUS = 0\r\n\t\t\tBEGIN\r\n\t\t\t");
            
            #line 441 "DropSqlServerDesktopProject.tt"
               switch(SyntaxVersion) { case SqlServerSyntaxVersion.V2019_AND_OLDER: case SqlServerSyntaxVersion.V2022: 
            
            #line default
            #line hidden
            this.Write("\t\texec sp_droprolemember @RoleName, @RoleMemberName;\r\n");
            
            #line 443 "DropSqlServerDesktopProject.tt"
            break; default: 
            
            #line default
            #line hidden
            this.Write("\t\tset @Sql = \'ALTER ROLE \' + quotename(@RoleName) + \' DROP MEMBER \' + quotename(@R" +
                    "oleMemberName);\r\n\t\texecute sp_executesql @Sql;\r\n");
            
            #line 445 "DropSqlServerDesktopProject.tt"
            break; } 
            
            #line default
            #line hidden
            this.Write("\t\t\t\tFETCH NEXT FROM Member_Cursor\r\n\t\t\t\tinto @RoleMemberName\r\n\t\t\tEND\r\n \r\n\t\t" +
                    "\tCLOSE Member_Cursor;\r\n\t\t\tDEALLOCATE Member_Cursor;\r\n\t\t\t/* End Of Cursor */\r\n\r\n\t" +
                    "\t\tif @Counter != 2\r\n\t\t\tbegin\r\n\t\t\tSET @Sql = \'drop role \' + quotename(@RoleName);\r" +
                    "\n\t\t\tEXECUTE sp_executesql @Sql;\r\n\t\t\tend\r\n\tEND\r\n\r\n\tSET @Counter = @Counter + 1" +
                    "\r\nEND\r\n\r\nset @RoleName = \'");
            
            #line 455 "DropSqlServerDesktopProject.tt"
  Write(SchemaName.Replace("'", "''")); 
            
            #line default
            #line hidden
            this.Write(" Manager\';\r\nset @Sql = \'drop role \' + quotename(@RoleName);\r\nexecute sp_executesql" +
                    " @Sql;\r\n");
            this.Write("\r\nGO\r\n\r\n-- prüfen da bei Benutzer aus WindowsGroup ein neues Schema==Benutzername ang" +
                    "elegt wird \r\ndeclare @UserSchemaExists bit = (select count(*) from sys.schemas where nam" +
                    "e = user_name());\r\ndeclare @UserSchemaExisted bit = (select UserSchemaExisted from #Te" +
                    "mpTable);\r\n\r\nif (@UserSchemaExisted = 0 and @UserSchemaExists = 1)\r\nbegin\r\n declare @Sq" +
                    "l nvarchar(max);\r\n set @Sql = \'drop schema \' + quotename(user_name());\r\n execute sp_e" +
                    "xecutesql @Sql;\r\n set @Sql = \'drop user \' + quotename(user_name());\r\n execute sp_exec" +
                    "utesql @Sql;\r\nend\r\n\r\ndrop table #TempTable");
            return this.GenerationEnvironment.ToString();
        }
        public DropSqlServerDesktopProject(string schemaName, SqlServerSyntaxVersion syntaxVersion)
        {
            this.SchemaName = schemaName;
            this.SyntaxVersion = syntaxVersion;
        }
        public string SchemaName { get; private set; }

        public SqlServerSyntaxVersion SyntaxVersion { get; private set; }
    }
}
