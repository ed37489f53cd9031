namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class SqlServerDatabaseCreateNewIds : SqlServerDatabaseCreateNewIdsBase
    {
        public virtual string TransformText()
        {
            this.Write("\r\n");
             
	var schemaPrefix = Microsoft.Data.SqlClient.SqlCommandExtensions.QuoteName(this.SchemaName);

            this.Write("\r\nSET NOCOUNT ON;\r\n\r\ndeclare @P1 nvarchar(200);\r\ndeclare @P2 nvarchar(200);\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[Annotation]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_Annotation_Location]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P2, \'F\') IS NOT NU" +
                    "LL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[Annotation] DROP CONSTRAINT [FK_Annotation_Location];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[CategoryCategory]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_CategoryCategory_ParentCategory]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND O" +
                    "BJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[CategoryCategory] DROP CONSTRAINT [FK_CategoryCategory_ParentCategory];\r\n\r\nset" +
                    " @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[CategoryCategory]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_CategoryCategory_Subcategory]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJEC" +
                    "T_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[CategoryCategory] DROP CONSTRAINT [FK_CategoryCategory_Subcategory];\r\n\r\nset @P" +
                    "1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ImportGroupReference]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ImportGroupReference_ImportGroup]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND O" +
                    "BJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroupReference] DROP CONSTRAINT [FK_ImportGroupReference_ImportGroup];\r\n" +
                    "\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ImportGroupReference]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ImportGroupReference_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OB" +
                    "JECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroupReference] DROP CONSTRAINT [FK_ImportGroupReference_Reference];\r\n\r" +
                    "\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[KnowledgeItem]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_KnowledgeItem_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_I" +
                    "D(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItem] DROP CONSTRAINT [FK_KnowledgeItem_Reference];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[KnowledgeItemCategory]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_KnowledgeItemCategory_Category]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND O" +
                    "BJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemCategory] DROP CONSTRAINT [FK_KnowledgeItemCategory_Category];\r\n" +
                    "\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[KnowledgeItemCategory]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_KnowledgeItemCategory_KnowledgeItem]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL A" +
                    "ND OBJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemCategory] DROP CONSTRAINT [FK_KnowledgeItemCategory_KnowledgeItem" +
                    "];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[KnowledgeItemGroup]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_KnowledgeItemGroup_Group]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_" +
                    "ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemGroup] DROP CONSTRAINT [FK_KnowledgeItemGroup_Group];\r\n\r\nset @P" +
                    "1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[KnowledgeItemGroup]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_KnowledgeItemGroup_KnowledgeItem]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND O" +
                    "BJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemGroup] DROP CONSTRAINT [FK_KnowledgeItemGroup_KnowledgeItem];\r\n" +
                    "\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[KnowledgeItemKeyword]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_KnowledgeItemKeyword_Keyword]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJ" +
                    "ECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemKeyword] DROP CONSTRAINT [FK_KnowledgeItemKeyword_Keyword];\r\n\r\ns" +
                    "et @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[KnowledgeItemKeyword]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_KnowledgeItemKeyword_KnowledgeItem]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND" +
                    " OBJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemKeyword] DROP CONSTRAINT [FK_KnowledgeItemKeyword_KnowledgeItem" +
                    "];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[Location]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_Location_Library]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P2," +
                    " \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[Location] DROP CONSTRAINT [FK_Location_Library];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[Location]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_Location_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P" +
                    "2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[Location] DROP CONSTRAINT [FK_Location_Reference];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[Reference]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_Reference_Periodical]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(" +
                    "@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] DROP CONSTRAINT [FK_Reference_Periodical];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[Reference]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_Reference_SeriesTitle]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_I" +
                    "D(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] DROP CONSTRAINT [FK_Reference_SeriesTitle];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceAuthor]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceAuthor_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_I" +
                    "D(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceAuthor] DROP CONSTRAINT [FK_ReferenceAuthor_Person];\r\n\r\nset @P1 =" +
                    " \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceAuthor]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceAuthor_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJE" +
                    "CT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceAuthor] DROP CONSTRAINT [FK_ReferenceAuthor_Reference];\r\n\r\nset @P" +
                    "1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceCategory]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceCategory_Category]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJE" +
                    "CT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceCategory] DROP CONSTRAINT [FK_ReferenceCategory_Category];\r\n\r\nset " +
                    "@P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceCategory]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceCategory_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJ" +
                    "ECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceCategory] DROP CONSTRAINT [FK_ReferenceCategory_Reference];\r\n\r\ns" +
                    "et @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceCollaborator]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceCollaborator_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND O" +
                    "BJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceCollaborator] DROP CONSTRAINT [FK_ReferenceCollaborator_Person];" +
                    "\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceCollaborator]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceCollaborator_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND" +
                    " OBJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceCollaborator] DROP CONSTRAINT [FK_ReferenceCollaborator_Reference" +
                    "];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceGroup]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceGroup_Group]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID" +
                    "(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceGroup] DROP CONSTRAINT [FK_ReferenceGroup_Group];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceGroup]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceGroup_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT" +
                    "_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceGroup] DROP CONSTRAINT [FK_ReferenceGroup_Reference];\r\n\r\nset @P1 " +
                    "= \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceEditor]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceEditor_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_I" +
                    "D(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceEditor] DROP CONSTRAINT [FK_ReferenceEditor_Person];\r\n\r\nset @P1 =" +
                    " \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceEditor]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceEditor_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJE" +
                    "CT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceEditor] DROP CONSTRAINT [FK_ReferenceEditor_Reference];\r\n\r\nset @P1" +
                    " = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceKeyword]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceKeyword_Keyword]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_" +
                    "ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceKeyword] DROP CONSTRAINT [FK_ReferenceKeyword_Keyword];\r\n\r\nset @P1" +
                    " = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceKeyword]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceKeyword_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJEC" +
                    "T_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceKeyword] DROP CONSTRAINT [FK_ReferenceKeyword_Reference];\r\n\r\nset " +
                    "@P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceOrganization]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceOrganization_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND " +
                    "OBJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceOrganization] DROP CONSTRAINT [FK_ReferenceOrganization_Person];\r\n\r\n" +
                    "set @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceOrganization]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceOrganization_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND " +
                    "OBJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceOrganization] DROP CONSTRAINT [FK_ReferenceOrganization_Reference];\r" +
                    "\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceOthersInvolved]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceOthersInvolved_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND O" +
                    "BJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceOthersInvolved] DROP CONSTRAINT [FK_ReferenceOthersInvolved_Person]" +
                    ";\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceOthersInvolved]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceOthersInvolved_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AN" +
                    "D OBJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceOthersInvolved] DROP CONSTRAINT [FK_ReferenceOthersInvolved_Referen" +
                    "ce];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferencePublisher]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferencePublisher_Publisher]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OB" +
                    "JECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferencePublisher] DROP CONSTRAINT [FK_ReferencePublisher_Publisher];\r\n\r\n" +
                    "set @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferencePublisher]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferencePublisher_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND O" +
                    "BJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferencePublisher] DROP CONSTRAINT [FK_ReferencePublisher_Reference];\r\n\r\ns" +
                    "et @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[SeriesTitleEditor]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_SeriesTitleEditor_Person]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJE" +
                    "CT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[SeriesTitleEditor] DROP CONSTRAINT [FK_SeriesTitleEditor_Person];\r\n\r\nset @" +
                    "P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[SeriesTitleEditor]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_SeriesTitleEditor_SeriesTitle]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJ" +
                    "ECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[SeriesTitleEditor] DROP CONSTRAINT [FK_SeriesTitleEditor_SeriesTitle];\r\n\r\ns" +
                    "et @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[TaskItem]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_TaskItem_Reference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AND OBJECT_ID(@P" +
                    "2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[TaskItem] DROP CONSTRAINT [FK_TaskItem_Reference];\r\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceReference]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceReference_ChildReference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL AN" +
                    "D OBJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceReference] DROP CONSTRAINT [FK_ReferenceReference_ChildReference];\r" +
                    "\n\r\nset @P1 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[ReferenceReference]\';\r\nset @P2 = \'");
            this.Write(schemaPrefix.Replace("'", "''"));
            this.Write(".[FK_ReferenceReference_ParentReference]\';\r\nIF (OBJECT_ID(@P1, \'U\') IS NOT NULL A" +
                    "ND OBJECT_ID(@P2, \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceReference] DROP CONSTRAINT [FK_ReferenceReference_ParentReference];" +
                    "\r\n\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Annotation add new_id uniqueidentifier;\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Annotation set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Category add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Category set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".[Group] add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".[Group] set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroup] add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroup] set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink add new_id uniqueidentifier;\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Keyword add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Keyword set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItem add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItem set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Library add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Library set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Location add new_id uniqueidentifier;\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Location set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Person add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Person set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Periodical add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Periodical set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Publisher add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Publisher set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Reference add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Reference set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".SeriesTitle add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".SeriesTitle set new_id = newid();\r\ngo\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".TaskItem add new_id uniqueidentifier\r\ngo\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".TaskItem set new_id = newid();\r\ngo\r\n\r\nupdate t set t.LocationID = s.new_id" +
                    "\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".Annotation t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Location s\r\non t.LocationID = s.ID;\r\n\r\nupdate t set t.ParentCategoryID = s.new_" +
                    "id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".CategoryCategory t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Category s\r\non t.ParentCategoryID = s.ID;\r\n\r\nupdate t set t.SubcategoryID = s" +
                    ".new_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".CategoryCategory t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Category s\r\non t.SubcategoryID = s.ID;\r\n\r\nupdate t set t.ReferenceId = s.new_i" +
                    "d\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItem t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.KnowledgeItemId = s.ne" +
                    "w_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItemCategory t inner join ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItem s\r\non t.KnowledgeItemID = s.ID;\r\n\r\nupdate t set t.CategoryID = s" +
                    ".new_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItemCategory t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Category s\r\non t.CategoryID = s.ID;\r\n\r\nupdate t set t.KnowledgeItemId = s.ne" +
                    "w_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItemGroup t inner join ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItem s\r\non t.KnowledgeItemID = s.ID;\r\n\r\nupdate t set t.GroupId = s.n" +
                    "ew_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItemGroup t inner join ");
            this.Write(schemaPrefix);
            this.Write(".[Group] s\r\non t.GroupID = s.ID;\r\n\r\nupdate t set t.KnowledgeItemId = s.new_id" +
                    "\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItemKeyword t inner join ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItem s\r\non t.KnowledgeItemID = s.ID;\r\n\r\nupdate t set t.KeywordID = " +
                    "s.new_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItemKeyword t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Keyword s\r\non t.KeywordID = s.ID;\r\n\r\nupdate t set t.LibraryId = s.new_id\r\nfr" +
                    "om ");
            this.Write(schemaPrefix);
            this.Write(".Location t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Library s\r\non t.LibraryID = s.ID;\r\n\r\nupdate t set t.ReferenceID = s.new_id\r\nfr" +
                    "om ");
            this.Write(schemaPrefix);
            this.Write(".Location t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.PeriodicalID = s.new_id" +
                    "\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".Reference t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Periodical s\r\non t.PeriodicalID = s.ID;\r\n\r\nupdate t set t.SeriesTitleID = s.n" +
                    "ew_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".Reference t inner join ");
            this.Write(schemaPrefix);
            this.Write(".SeriesTitle s\r\non t.SeriesTitleID = s.ID;\r\n\r\nupdate t set t.ReferenceID = s.n" +
                    "ew_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceAuthor t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.PersonID = s.new_id\r" +
                    "\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceAuthor t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Person s\r\non t.PersonID = s.ID;\r\n\r\nupdate t set t.ReferenceID = s.new_id\r\nfr" +
                    "om ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceCategory t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.CategoryID = s.new_id" +
                    "\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceCategory t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Category s\r\non t.CategoryID = s.ID;\r\n\r\nupdate t set t.ReferenceID = s.new_id" +
                    "\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceCollaborator t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.PersonID = s.new_id\r" +
                    "\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceCollaborator t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Person s\r\non t.PersonID = s.ID;\r\n\r\nupdate t set t.ReferenceID = s.new_id\r\nfr" +
                    "om ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceEditor t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.PersonID = s.new_id\r" +
                    "\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceEditor t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Person s\r\non t.PersonID = s.ID;\r\n\r\nupdate t set t.ReferenceID = s.new_id\r\nfr" +
                    "om ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceGroup t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.GroupID = s.new_id\r\n" +
                    "from ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceGroup t inner join ");
            this.Write(schemaPrefix);
            this.Write(".[Group] s\r\non t.GroupID = s.ID;\r\n\r\nupdate t set t.ReferenceID = s.new_id\r\nfr" +
                    "om ");
            this.Write(schemaPrefix);
            this.Write(".ImportGroupReference t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.ImportGroupID = s.new_" +
                    "id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ImportGroupReference t inner join ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroup] s\r\non t.ImportGroupID = s.ID;\r\n\r\nupdate t set t.ReferenceID =" +
                    " s.new_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceKeyword t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.KeywordID = s.new_id" +
                    "\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceKeyword t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Keyword s\r\non t.KeywordID = s.ID;\r\n\r\nupdate t set t.ReferenceID = s.new_id\r\n" +
                    "from ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceOrganization t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.PersonID = s.new_id\r" +
                    "\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceOrganization t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Person s\r\non t.PersonID = s.ID;\r\n\r\nupdate t set t.ReferenceID = s.new_id\r\nfr" +
                    "om ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceOthersInvolved t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.PersonID = s.new_id" +
                    "\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceOthersInvolved t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Person s\r\non t.PersonID = s.ID;\r\n\r\nupdate t set t.ReferenceID = s.new_id\r\nfr" +
                    "om ");
            this.Write(schemaPrefix);
            this.Write(".ReferencePublisher t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.PublisherID = s.new_i" +
                    "d\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferencePublisher t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Publisher s\r\non t.PublisherID = s.ID;\r\n\r\nupdate t set t.ParentReferenceID =" +
                    " s.new_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceReference t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ParentReferenceID = s.ID;\r\n\r\nupdate t set t.ChildReference" +
                    "ID = s.new_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".ReferenceReference t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ChildReferenceID = s.ID;\r\n\r\nupdate t set t.PersonID = s.new" +
                    "_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".SeriesTitleEditor t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Person s\r\non t.PersonID = s.ID;\r\n\r\nupdate t set t.SeriesTitleID = s.new_id\r" +
                    "\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".SeriesTitleEditor t inner join ");
            this.Write(schemaPrefix);
            this.Write(".SeriesTitle s\r\non t.SeriesTitleID = s.ID;\r\n\r\nupdate t set t.ReferenceID = s.n" +
                    "ew_id\r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".TaskItem t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.ReferenceID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, " +
                    "t.Source = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s." +
                    "new_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Annotation s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t" +
                    ".Target = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s." +
                    "new_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Annotation s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, t." +
                    "Source = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s.n" +
                    "ew_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Category s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t.Ta" +
                    "rget = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s.new" +
                    "_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Category s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, t.S" +
                    "ource = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s.new" +
                    "_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".[Group] s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t.Tar" +
                    "get = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s.new_i" +
                    "d) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".[Group] s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, t.So" +
                    "urce = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s.new_" +
                    "id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroup] s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id," +
                    " t.Target = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, " +
                    "s.new_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroup] s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id" +
                    ", t.Source = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, " +
                    "s.new_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Keyword s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t.Ta" +
                    "rget = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s.new" +
                    "_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Keyword s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, t.Sou" +
                    "rce = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s.new_i" +
                    "d) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItem s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id," +
                    " t.Target = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, " +
                    "s.new_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItem s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id" +
                    ", t.Source = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, " +
                    "s.new_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Library s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t.Ta" +
                    "rget = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s.new" +
                    "_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Library s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, t.So" +
                    "urce = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s.new_" +
                    "id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Location s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t.T" +
                    "arget = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s.ne" +
                    "w_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Location s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, t.S" +
                    "ource = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s.new" +
                    "_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Periodical s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t" +
                    ".Target = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s." +
                    "new_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Periodical s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, t" +
                    ".Source = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s.n" +
                    "ew_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Person s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t.Tar" +
                    "get = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s.new_i" +
                    "d) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Person s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, t.So" +
                    "urce = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s.new_" +
                    "id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Publisher s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t.T" +
                    "arget = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s.ne" +
                    "w_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Publisher s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, t.S" +
                    "ource = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s.new" +
                    "_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t." +
                    "Target = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s.ne" +
                    "w_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".Reference s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, t." +
                    "Source = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s.ne" +
                    "w_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".SeriesTitle s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t" +
                    ".Target = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s." +
                    "new_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".SeriesTitle s\r\non t.TargetID = s.ID;\r\n\r\nupdate t set t.SourceID = s.new_id, t" +
                    ".Source = replace(t.Source COLLATE SQL_Latin1_General_Cp1_CI_AI, t.SourceId, s.n" +
                    "ew_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".TaskItem s\r\non t.SourceID = s.ID;\r\n\r\nupdate t set t.TargetID = s.new_id, t.T" +
                    "arget = replace(t.Target COLLATE SQL_Latin1_General_Cp1_CI_AI, t.TargetID, s.ne" +
                    "w_id) \r\nfrom ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink t inner join ");
            this.Write(schemaPrefix);
            this.Write(".TaskItem s\r\non t.TargetID = s.ID;\r\n\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Annotation set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Category set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".[Group] set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroup] set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Keyword set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItem set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Library set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Location set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Periodical set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Person set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Publisher set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".Reference set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".SeriesTitle set ID = new_id;\r\nupdate ");
            this.Write(schemaPrefix);
            this.Write(".TaskItem set ID = new_id;\r\n\r\n\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Annotation drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Category drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".[Group] drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroup] drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".EntityLink drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Keyword drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".KnowledgeItem drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Library drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Location drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Periodical drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Person drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Publisher drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".Reference drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".SeriesTitle drop column new_id;\r\nalter table ");
            this.Write(schemaPrefix);
            this.Write(".TaskItem drop column new_id;\r\n\r\ngo\r\n\r\n--------------------------------------------------------------------------------------\r\n--TRIGGERS AND FOREIGN KEY CONSTRAINTS\r\n--------------------------------------------------------------------------------------\r\n\r\n-- Foreign Keys\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[Annotation] ADD CONSTRAINT [FK_Annotation_Location] FOREIGN KEY([LocationID])\r" +
                    "\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Location] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[CategoryCategory]  ADD CONSTRAINT [FK_CategoryCategory_ParentCategory] FOREI" +
                    "GN KEY([ParentCategoryID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Category] ([ID]);\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[CategoryCategory]  ADD CONSTRAINT [FK_CategoryCategory_Subcategory] FOREIGN K" +
                    "EY([SubcategoryID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Category] ([ID]);\r\n-- No cascading. Table CategoryCategory contains two col" +
                    "umns which reference table Category. Double cascading is not supported\r\n-- by S" +
                    "QL Server. Instead, we work with the [Category_CascadeDelete] trigger.\r\n\r\nALTE" +
                    "R TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroupReference] ADD CONSTRAINT [FK_ImportGroupReference_ImportGroup] FOR" +
                    "EIGN KEY([ImportGroupID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroup] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ImportGroupReference] ADD CONSTRAINT [FK_ImportGroupReference_Reference] FOREI" +
                    "GN KEY([ReferenceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\t\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItem] ADD CONSTRAINT [FK_KnowledgeItem_Reference] FOREIGN KEY([Refere" +
                    "nceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemCategory] ADD CONSTRAINT [FK_KnowledgeItemCategory_Category] FOR" +
                    "EIGN KEY([CategoryID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Category] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemCategory] ADD CONSTRAINT [FK_KnowledgeItemCategory_KnowledgeItem" +
                    "] FOREIGN KEY([KnowledgeItemID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItem] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemGroup] ADD CONSTRAINT [FK_KnowledgeItemGroup_Group] FOREIGN KEY(" +
                    "[GroupID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Group] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemGroup] ADD CONSTRAINT [FK_KnowledgeItemGroup_KnowledgeItem] FOREI" +
                    "GN KEY([KnowledgeItemID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItem] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemKeyword] ADD CONSTRAINT [FK_KnowledgeItemKeyword_Keyword] FOREIGN" +
                    " KEY([KeywordID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Keyword] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItemKeyword] ADD CONSTRAINT [FK_KnowledgeItemKeyword_KnowledgeItem] " +
                    "FOREIGN KEY([KnowledgeItemID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[KnowledgeItem] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[Location] ADD CONSTRAINT [FK_Location_Library] FOREIGN KEY([LibraryID])\r\n\tRE" +
                    "FERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Library] ([ID])\r\n\tON DELETE SET NULL;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[Location] ADD CONSTRAINT [FK_Location_Reference] FOREIGN KEY([ReferenceID])" +
                    "\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ADD CONSTRAINT [FK_Reference_Periodical] FOREIGN KEY([PeriodicalID]" +
                    ")\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Periodical] ([ID])\r\n\tON DELETE SET NULL;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ADD CONSTRAINT [FK_Reference_SeriesTitle] FOREIGN KEY([SeriesTitleI" +
                    "D])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[SeriesTitle] ([ID])\r\n\tON DELETE SET NULL;\r\n\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceAuthor] ADD CONSTRAINT [FK_ReferenceAuthor_Person] FOREIGN KEY([Perso" +
                    "nID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Person] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceAuthor] ADD CONSTRAINT [FK_ReferenceAuthor_Reference] FOREIGN KEY([R" +
                    "eferenceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceCategory] ADD CONSTRAINT [FK_ReferenceCategory_Category] FOREIGN KEY" +
                    "([CategoryID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Category] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceCategory] ADD CONSTRAINT [FK_ReferenceCategory_Reference] FOREIGN KEY" +
                    "([ReferenceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceCollaborator] ADD CONSTRAINT [FK_ReferenceCollaborator_Person] FOREI" +
                    "GN KEY([PersonID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Person] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceCollaborator] ADD CONSTRAINT [FK_ReferenceCollaborator_Reference] FO" +
                    "REIGN KEY([ReferenceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceGroup] ADD CONSTRAINT [FK_ReferenceGroup_Group] FOREIGN KEY([GroupID]" +
                    ")\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Group] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceGroup] ADD CONSTRAINT [FK_ReferenceGroup_Reference] FOREIGN KEY([Refe" +
                    "renceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceEditor] ADD CONSTRAINT [FK_ReferenceEditor_Person] FOREIGN KEY([Perso" +
                    "nID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Person] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceEditor] ADD CONSTRAINT [FK_ReferenceEditor_Reference] FOREIGN KEY([R" +
                    "eferenceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceKeyword] ADD CONSTRAINT [FK_ReferenceKeyword_Keyword] FOREIGN KEY([Ke" +
                    "ywordID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Keyword] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceKeyword] ADD CONSTRAINT [FK_ReferenceKeyword_Reference] FOREIGN KEY(" +
                    "[ReferenceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceOrganization] ADD CONSTRAINT [FK_ReferenceOrganization_Person] FOREI" +
                    "GN KEY([PersonID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Person] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceOrganization] ADD CONSTRAINT [FK_ReferenceOrganization_Reference] FO" +
                    "REIGN KEY([ReferenceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceOthersInvolved] ADD CONSTRAINT [FK_ReferenceOthersInvolved_Person] FO" +
                    "REIGN KEY([PersonID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Person] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceOthersInvolved] ADD CONSTRAINT [FK_ReferenceOthersInvolved_Reference]" +
                    " FOREIGN KEY([ReferenceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferencePublisher] ADD CONSTRAINT [FK_ReferencePublisher_Publisher] FOREIGN K" +
                    "EY([PublisherID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Publisher] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferencePublisher] ADD CONSTRAINT [FK_ReferencePublisher_Reference] FOREIGN K" +
                    "EY([ReferenceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[SeriesTitleEditor] ADD CONSTRAINT [FK_SeriesTitleEditor_Person] FOREIGN KEY([P" +
                    "ersonID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Person] ([ID])\r\n\tON DELETE CASCADE;\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[SeriesTitleEditor] ADD CONSTRAINT [FK_SeriesTitleEditor_SeriesTitle] FOREIGN K" +
                    "EY([SeriesTitleID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[SeriesTitle] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[TaskItem] ADD CONSTRAINT [FK_TaskItem_Reference] FOREIGN KEY([ReferenceID])\r\n" +
                    "\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n\tON DELETE CASCADE;\r\n\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceReference] ADD  CONSTRAINT [FK_ReferenceReference_ChildReference] FO" +
                    "REIGN KEY([ChildReferenceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID]);\r\nALTER TABLE ");
            this.Write(schemaPrefix);
            this.Write(".[ReferenceReference] ADD CONSTRAINT [FK_ReferenceReference_ParentReference] FO" +
                    "REIGN KEY([ParentReferenceID])\r\n\tREFERENCES ");
            this.Write(schemaPrefix);
            this.Write(".[Reference] ([ID])\r\n-- No cascading. Table ReferenceReference contains two c" +
                    "olumns which reference table Reference. Double cascading is not supported\r\n-- b" +
                    "y SQL Server. Instead, we work with the [Reference_CascadeDelete] trigger.\r\n\r\n" +
                    "GO");
            return this.GenerationEnvironment.ToString();
        }
        
        public SqlServerDatabaseCreateNewIds(string schemaName)
        {
            this.SchemaName = schemaName;
        }
        
        public string SchemaName { get; private set; }
    }
}
