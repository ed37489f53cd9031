using System;
using Microsoft.Data.SqlClient;
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts
{
    /// <summary>
    /// Class to generate files.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class SqlServer_Convert_530_531: SqlServer_Convert_530_531Base
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("\r\n");

            string schemaQuote = SqlCommandExtensions.QuoteName(SchemaName);

            this.Write("\r\nset nocount on;\r\ngo\r\n\r\nset ansi_nulls on;\r\ngo\r\n\r\nset quoted_identifier on;\r\ngo\r\n\r\nset ansi_p" +
                    "adding on;\r\ngo\r\n\r\ncreate table ");
            this.Write(schemaQuote);
            this.Write(@".[Group] (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_Group primary key clustered,
	CreatedBy nvarchar(max),
	CreatedByUserId nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedByUserId nvarchar(max),
	ModifiedOn datetime2,
	[Name] nvarchar(max),
	Notes nvarchar(max),
	ReservedData nvarchar(max));

create unique index IX_Group on ".Replace("\r\n", "\n").Replace("\n", "\r\n"));
            this.Write(schemaQuote);
            this.Write(".[Group] ( [ID] );\r\n\r\ncreate table ");
            this.Write(schemaQuote);
            this.Write(@".[ImportGroup] (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_ImportGroup primary key clustered,
	CreatedBy nvarchar(max),
	CreatedByUserId nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedByUserId nvarchar(max),
	ModifiedOn datetime2,
	ImportGroupType int NOT NULL constraint DF_ImportGroup_ImportGroupType default 0,
	Notes nvarchar(max),
	ReservedData nvarchar(max));

create unique index IX_ImportGroup on ".Replace("\r\n", "\n").Replace("\n", "\r\n"));
            this.Write(schemaQuote);
            this.Write(".[ImportGroup] ( [ID] );\r\n\r\ncreate table ");
            this.Write(schemaQuote);
            this.Write(@".[ImportGroupReference] (
	[IntID] int identity(1,1) constraint PK_ImportGroupReference primary key clustered,
	ImportGroupID uniqueidentifier,
	ReferenceID uniqueidentifier);

create unique index IX_ImportGroupReference on ".Replace("\r\n", "\n").Replace("\n", "\r\n"));
            this.Write(schemaQuote);
            this.Write(".[ImportGroupReference] ( [ImportGroupID], [ReferenceID] );\r\n\r\ncreate table ");
            this.Write(schemaQuote);
            this.Write(@".KnowledgeItemGroup (
	[IntID] int identity(1,1) constraint PK_KnowledgeItemGroup primary key clustered,
	KnowledgeItemID uniqueidentifier,
	GroupID uniqueidentifier);

create unique index IX_KnowledgeItemGroup on ".Replace("\r\n", "\n").Replace("\n", "\r\n"));
            this.Write(schemaQuote);
            this.Write(".[KnowledgeItemGroup] ( [KnowledgeItemID], [GroupID] );\r\n\r\ncreate table ");
            this.Write(schemaQuote);
            this.Write(@".ReferenceGroup (
	[IntID] int identity(1,1) constraint PK_ReferenceGroup primary key clustered,
	ReferenceID uniqueidentifier,
	GroupID uniqueidentifier);

create unique index IX_ReferenceGroup on ".Replace("\r\n", "\n").Replace("\n", "\r\n"));
            this.Write(schemaQuote);
            this.Write(@".[ReferenceGroup] ( [ReferenceID], [GroupID] );
go

create trigger ".Replace("\r\n", "\n").Replace("\n", "\r\n"));
            this.Write(schemaQuote);
            this.Write(".[Group_CascadeDelete]\r\n   on ");
            this.Write(schemaQuote);
            this.Write(".[Group]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete from " +
                    "");
            this.Write(schemaQuote);
            this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t[Ta" +
                    "rgetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
            this.Write(schemaQuote);
            this.Write(".[ImportGroup_CascadeDelete]\r\n   on ");
            this.Write(schemaQuote);
            this.Write(".[ImportGroup]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete fr" +
                    "om ");
            this.Write(schemaQuote);
            this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t[Ta" +
                    "rgetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[ImportGroupReference] add constraint [FK_ImportGroupReference_ImportGroup] fore" +
                    "ign key([ImportGroupID])\r\n\treferences ");
            this.Write(schemaQuote);
            this.Write(".[ImportGroup] ([ID])\r\n\ton delete cascade;\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[ImportGroupReference] add constraint [FK_ImportGroupReference_Reference] fore" +
                    "ign key([ReferenceID])\r\n\treferences ");
            this.Write(schemaQuote);
            this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[KnowledgeItemGroup] add constraint [FK_KnowledgeItemGroup_Group] foreign key(" +
                    "[GroupID])\r\n\treferences ");
            this.Write(schemaQuote);
            this.Write(".[Group] ([ID])\r\n\ton delete cascade;\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[KnowledgeItemGroup] add constraint [FK_KnowledgeItemGroup_KnowledgeItem] fore" +
                    "ign key([KnowledgeItemID])\r\n\treferences ");
            this.Write(schemaQuote);
            this.Write(".[KnowledgeItem] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[ReferenceGroup] add constraint [FK_ReferenceGroup_Group] foreign key([GroupID" +
                    "])\r\n\treferences ");
            this.Write(schemaQuote);
            this.Write(".[Group] ([ID])\r\n\ton delete cascade;\r\nalter table ");
            this.Write(schemaQuote);
            this.Write(".[ReferenceGroup] add constraint [FK_ReferenceGroup_Reference] foreign key([Ref" +
                    "erenceID])\r\n\treferences ");
            this.Write(schemaQuote);
            this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nIF (OBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[Collection_CascadeDelete]\', \'TR\') IS NOT NULL)\r\nDROP TRIGGER ");
            this.Write(schemaQuote);
            this.Write(".[Collection_CascadeDelete];\r\n\r\nIF (OBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[KnowledgeItemCollection]\', \'U\') IS NOT NULL AND\r\nOBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[FK_KnowledgeItemCollection_Collection]\', \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaQuote);
            this.Write(".[KnowledgeItemCollection] DROP CONSTRAINT [FK_KnowledgeItemCollection_Collecti" +
                    "on];\r\n\r\nIF (OBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[KnowledgeItemCollection]\', \'U\') IS NOT NULL AND\r\nOBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[FK_KnowledgeItemCollection_KnowledgeItem]\', \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaQuote);
            this.Write(".[KnowledgeItemCollection] DROP CONSTRAINT [FK_KnowledgeItemCollection_Knowledg" +
                    "eItem];\r\n\r\nIF (OBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[ReferenceCollection]\', \'U\') IS NOT NULL AND\r\nOBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[FK_ReferenceCollection_Collection]\', \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaQuote);
            this.Write(".[ReferenceCollection] DROP CONSTRAINT [FK_ReferenceCollection_Collection];\r\n\r" +
                    "\nIF (OBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[ReferenceCollection]\', \'U\') IS NOT NULL AND\r\nOBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[FK_ReferenceCollection_Reference]\', \'F\') IS NOT NULL)\r\nALTER TABLE ");
            this.Write(schemaQuote);
            this.Write(".[ReferenceCollection] DROP CONSTRAINT [FK_ReferenceCollection_Reference];\r\n\r" +
                    "\nIF (OBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[Collection]\', \'U\') IS NOT NULL)\r\nDROP TABLE ");
            this.Write(schemaQuote);
            this.Write(".[Collection];\r\n\r\nIF (OBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[KnowledgeItemCollection]\', \'U\') IS NOT NULL)\r\nDROP TABLE ");
            this.Write(schemaQuote);
            this.Write(".[KnowledgeItemCollection];\r\n\r\nIF (OBJECT_ID(\'");
            this.Write(schemaQuote);
            this.Write(".[ReferenceCollection]\', \'U\') IS NOT NULL)\r\nDROP TABLE ");
            this.Write(schemaQuote);
            this.Write(".[ReferenceCollection];\r\n\r\nupdate ");
            this.Write(schemaQuote);
            this.Write(".[DBVersion] set [Version] = \'5.3.1\', [ServiceRelease] = 0;");
            return this.GenerationEnvironment.ToString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlServer_Convert_530_531"/> class.
        /// </summary>
        public SqlServer_Convert_530_531(string schemaName)
        {
            this.SchemaName = schemaName;
        }
        
        /// <summary>
        /// Gets the <c>SchemaName</c> property.
        /// </summary>
        public string SchemaName { get; private set; }
    }
}
