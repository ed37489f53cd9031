namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server
{
  using System;
  using System.Linq;

#line 1 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
public class CreateSqlServerDesktopProject : CreateSqlServerDesktopProjectBase
{
#line default
#line hidden
/// <summary>
    /// Create the template output
    /// </summary>
    public virtual string TransformText()
    {
        this.Write("--wtf\r\n\r\nset nocount on;\r\ngo\r\n\r\nset ansi_nulls on;\r\ngo\r\n\r\nset quoted_id" +
                "entifier on;\r\ngo\r\n\r\nset ansi_padding on;\r\ngo\r\n\r\n");
#line 46 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"

string quotedSchemaName = Microsoft.Data.SqlClient.SqlCommandExtensions.QuoteName(this.SchemaName);
string quotedSchemaNameManager = Microsoft.Data.SqlClient.SqlCommandExtensions.QuoteName(this.SchemaName + " Manager");
string quotedSchemaNameAuthor = Microsoft.Data.SqlClient.SqlCommandExtensions.QuoteName(this.SchemaName + " Author");
string quotedSchemaNameReader = Microsoft.Data.SqlClient.SqlCommandExtensions.QuoteName(this.SchemaName + " Reader");
string quotedUserName = Microsoft.Data.SqlClient.SqlCommandExtensions.QuoteName(this.OwnerName);

#line default
#line hidden
        this.Write("\r\n-- prüfen da bei Benutzer aus WindowsGroup ein neues Schema==Benutzername ange" +
                "legt wird\r\nif OBJECT_ID(\'tempdb..#TempTable\') is null\r\ncreate table #TempTable (UserSc" +
                "hemaExisted bit); \r\n\r\nif exists (select * from sys.schemas where name = user_name()" +
                ")\r\ninsert into #TempTable values (1);\r\nelse\r\ninsert into #TempTable values (0);\r\n\r\nd" +
                "eclare @CurrentUser nvarchar(100);\r\nselect @CurrentUser = \'");
#line 58 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(this.UserName.Replace("'", "''")));

#line default
#line hidden
        this.Write("\';\r\n\r\ncreate role ");
#line 60 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(" authorization ");
#line 60 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedUserName));

#line default
#line hidden
        this.Write(";\r\n\r\nif @CurrentUser != \'dbo\'\r\nbegin\r\n");
#line 62 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"

if (this.SyntaxVersion == SqlServerSyntaxVersion.SqlServer2008 ||
    this.SyntaxVersion == SqlServerSyntaxVersion.SqlServer2008R2)
{

#line default
#line hidden
        this.Write("\t\tdeclare @SchemaNameManager nvarchar(200) = \'");
#line 66 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(this.SchemaName.Replace("'", "''")));

#line default
#line hidden
        this.Write(" Manager\';\r\n\t\texec sp_addrolemember @SchemaNameManager, @CurrentUser\r\n");
#line 67 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"

}
else
{

#line default
#line hidden
        this.Write("\t\talter role ");
#line 71 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(" add member ");
#line 71 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(Microsoft.Data.SqlClient.SqlCommandExtensions.QuoteName(this.UserName)));

#line default
#line hidden
#line 72 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"

}

#line default
#line hidden
        this.Write("\r\nend\r\n\r\ncreate role ");
#line 76 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameAuthor));

#line default
#line hidden
        this.Write(" authorization ");
#line 76 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(";\r\ncreate role ");
#line 77 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameReader));

#line default
#line hidden
        this.Write(" authorization ");
#line 77 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(";\r\ngo\r\n\r\ncreate schema ");
#line 79 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(" authorization ");
#line 79 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(";\r\ngo\r\n\r\nif (is_member(\'Garvetro Project Creator\') = 0)\r\n\tbegin\r\n\t\tgrant ins" +
                "ert on ");
#line 84 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(this.GarvetroSchemaName));

#line default
#line hidden
        this.Write(".[GarvetroUser] to ");
#line 84 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(";\r\n\t\tgrant update on ");
#line 85 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(this.GarvetroSchemaName));

#line default
#line hidden
        this.Write(".[GarvetroUser] to ");
#line 85 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(";\r\n\t\tgrant delete on ");
#line 86 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(this.GarvetroSchemaName));

#line default
#line hidden
        this.Write(".[GarvetroUser] to ");
#line 86 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(";\r\n\tend\r\nelse\r\n\tbegin\r\n\t\tgrant insert on ");
#line 89 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(this.GarvetroSchemaName));

#line default
#line hidden
        this.Write(".[GarvetroUser] to ");
#line 89 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(" as [Garvetro Project Creator];\r\n\t\tgrant update on ");
#line 90 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(this.GarvetroSchemaName));

#line default
#line hidden
        this.Write(".[GarvetroUser] to ");
#line 90 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(" as [Garvetro Project Creator];\r\n\t\tgrant delete on ");
#line 91 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(this.GarvetroSchemaName));

#line default
#line hidden
        this.Write(".[GarvetroUser] to ");
#line 91 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(" as [Garvetro Project Creator];\r\n\tend\r\n\r\ngrant select on schema::");
#line 94 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(" to ");
#line 94 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameAuthor));

#line default
#line hidden
        this.Write(";\r\ngrant insert on schema::");
#line 95 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(" to ");
#line 95 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameAuthor));

#line default
#line hidden
        this.Write(";\r\ngrant update on schema::");
#line 96 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(" to ");
#line 96 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameAuthor));

#line default
#line hidden
        this.Write(";\r\ngrant delete on schema::");
#line 97 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(" to ");
#line 97 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameAuthor));

#line default
#line hidden
        this.Write(";\r\n\r\ngrant select on schema::");
#line 99 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(" to ");
#line 99 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameReader));

#line default
#line hidden
        this.Write(";\r\n\r\nalter authorization on role::");
#line 101 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(" to ");
#line 101 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameManager));

#line default
#line hidden
        this.Write(";\r\n\r\n----------------------------------------\r\n-- Tables\r\n----------------------------------------\r\n\r\ncreate table ");
#line 109 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".Annotation (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_Annotation primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	LocationID uniqueidentifier NOT NULL,
	OriginalColor nvarchar(max),
	Quads nvarchar(max),
	Visible bit NOT NULL constraint DF_Annotation_Visible default 1,
	ReservedData nvarchar(max));

create unique index IX_Annotation on ");
#line 123 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Annotation] ( [ID] );\r\n\r\n");
#line 125 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
if (this.UseFileTable) { 
#line default
#line hidden
        this.Write("\tcreate table ");
#line 126 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".Attachments as filetable \r\n    with ( \r\n          FileTable_Directory = \'");
#line 128 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(this.SchemaName.Replace("'", "''")));

#line default
#line hidden
        this.Write("\',\r\n          FileTable_Collate_Filename = database_default\r\n         );\r\n");
#line default
#line hidden
       } 
#line default
#line hidden
        this.Write("\r\ncreate table ");
#line 132 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".Category (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_Category primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	[Name] nvarchar(max),
	[StaticIDs]	nvarchar(max) constraint [DF_Category_StaticIDs] default ('[""' + CONVERT(nvarchar(max), NEWID()) +  '""]') NOT NULL,
	ReservedData nvarchar(max));

create unique index IX_Category on ");
#line 144 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Category] ( [ID] );\r\n\r\ncreate table ");
#line 146 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".CategoryCategory (
	[IntID] int identity(1,1) constraint PK_CategoryCategory primary key clustered,
	ParentCategoryID uniqueidentifier,
	SubcategoryID uniqueidentifier NOT NULL constraint UQ_CategoryCategory unique,
	[Index] SMALLINT default 0);

create table ");
#line 151 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".Changeset (
	IntID BIGINT IDENTITY(1,1) CONSTRAINT PK_Changeset PRIMARY KEY CLUSTERED,
	[Number] BIGINT NOT NULL,
	EntityName nvarchar(100) NOT NULL,
	ID uniqueidentifier NOT NULL,
	ChangeType TINYINT NOT NULL,
	UpdatedFields nvarchar(2000));

create unique index IX_Changeset on ");
#line 159 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Changeset] ( [Number], [EntityName], [ID] );\r\n\r\ncreate table ");
#line 161 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ChangesetConstraint (
	[IntID]			BIGINT IDENTITY(1,1) CONSTRAINT PK_ChangesetConstraint PRIMARY KEY CLUSTERED,
	[Number]		BIGINT NOT NULL constraint UQ_Changeset unique);

create table ");
#line 165 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".DBVersion (
	[IntID] int identity(1,1) constraint PK_DBVersion primary key clustered,
	DummyPK int,
	Version nvarchar(20),
	ServiceRelease TINYINT,
	WriteTest TINYINT);

create unique index IX_DBVersion on ");
#line 172 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[DBVersion] ( [DummyPK] );\r\n\r\ninsert INTO ");
#line 174 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".DBVersion (DummyPK, Version, ServiceRelease) \r\nvalues (0, \'");
#line 175 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(this.DbVersion.Replace("'", "''")));

#line default
#line hidden
        this.Write("\', ");
#line 175 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(this.ServiceRelease));

#line default
#line hidden
        this.Write(");\r\n\r\ncreate table ");
#line 177 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".EntityLink (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_EntityLink primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	Indication nvarchar(max),
	Notes nvarchar(max),
	SourceType nvarchar(max),
	SourceID uniqueidentifier,
	SourceData nvarchar(max),
	TargetType nvarchar(max),
	TargetID uniqueidentifier,
	TargetData nvarchar(max),
	RelationType SMALLINT,
	ReservedData nvarchar(max));

create unique index IX_EntityLink on ");
#line 199 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink] ( [ID] );\r\n\r\ncreate table ");
#line 201 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".[Group] (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_Group primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	DisplayType int not null constraint DF_Group_DisplayType default 0,
	[Name] nvarchar(max),
	Notes nvarchar(max),
	ReservedData nvarchar(max),
	SortFullName nvarchar(100),
	UniqueFullName nvarchar(40) not null constraint DF_Group_UniqueFullName unique);

create unique index IX_Group on ");
#line 217 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Group] ( [ID] );\r\n\r\ncreate table ");
#line 219 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".[ImportGroup] (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_ImportGroup primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	ImportGroupType int NOT NULL constraint DF_ImportGroup_ImportGroupType default 0,
	Notes nvarchar(max),
	Source nvarchar(max),
	ReservedData nvarchar(max));

create unique index IX_ImportGroup on ");
#line 230 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ImportGroup] ( [ID] );\r\n\r\ncreate table ");
#line 232 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".[ImportGroupReference] (
	[IntID] int identity(1,1) constraint PK_ImportGroupReference primary key clustered,
	ImportGroupID uniqueidentifier,
	ReferenceID uniqueidentifier);

create unique index IX_ImportGroupReference on ");
#line 236 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ImportGroupReference] ( [ImportGroupID], [ReferenceID] );\r\n\r\ncreate table ");
#line 238 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".Keyword (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_Keyword primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	[Name] nvarchar(max),
	Notes nvarchar(max),
	[Protected] bit NOT NULL constraint DF_Keyword_Protected default 0,
	ReservedData nvarchar(max),
	SortFullName nvarchar(100),
	UniqueFullName nvarchar(40) not null constraint DF_Keyword_UniqueFullName unique);

create unique index IX_Keyword on ");
#line 255 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Keyword] ( [ID] );\r\n\r\ncreate table ");
#line 257 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".KnowledgeItem (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_KnowledgeItem primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	Address nvarchar(max),
	CoreStatement nvarchar(max),
	CoreStatementUpdateType int NOT NULL constraint DF_KnowledgeItem_CoreStatementUpdateType default 0,
	ImageDescription nvarchar(max),
	KnowledgeItemType int NOT NULL constraint DF_KnowledgeItem_KnowledgeItemType default 0,
	PageRange nvarchar(max),
	QuotationIndex int,
	QuotationType int NOT NULL constraint DF_KnowledgeItem_QuotationType default 0,
	ReferenceID uniqueidentifier,
	Relevance int NOT NULL constraint DF_KnowledgeItem_Relevance default 0,
	[Text] nvarchar(max),
	TextFormatted nvarchar(max),
	TextComplexity tinyint constraint DF_KnowledgeItem_TextComplexity default 0,
	TextSourceTextFormat int constraint DF_KnowledgeItem_TextSourceTextFormat default 0,
	ReservedData nvarchar(max),
	SortFullName nvarchar(100),
	[StaticIDs]	nvarchar(max) constraint [DF_KnowledgeItem_StaticIDs] default ('[""' + CONVERT(nvarchar(max), NEWID()) +  '""]') NOT NULL);

create unique index IX_KnowledgeItem on ");
#line 281 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItem] ( [ID] );\r\n\r\ncreate table ");
#line 283 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".KnowledgeItemCategory (
	[IntID] int identity(1,1) constraint PK_KnowledgeItemCategory primary key clustered,
	KnowledgeItemID uniqueidentifier,
	CategoryID uniqueidentifier,
	KnowledgeItemIndex int);

create unique index IX_KnowledgeItemCategory on ");
#line 287 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItemCategory] ( [KnowledgeItemID], [CategoryID] );\r\n\r\ncreate table ");
#line 289 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".KnowledgeItemGroup (
	[IntID] int identity(1,1) constraint PK_KnowledgeItemGroup primary key clustered,
	KnowledgeItemID uniqueidentifier,
	GroupID uniqueidentifier);

create unique index IX_KnowledgeItemGroup on ");
#line 292 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItemGroup] ( [KnowledgeItemID], [GroupID] );\r\n\r\ncreate table ");
#line 294 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".KnowledgeItemKeyword (
	[IntID] int identity(1,1) constraint PK_KnowledgeItemKeyword primary key clustered,
	KnowledgeItemID uniqueidentifier,
	KeywordID uniqueidentifier,
	KnowledgeItemIndex int);

create unique index IX_KnowledgeItemKeyword on ");
#line 298 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItemKeyword] ( [KnowledgeItemID], [KeywordID] );\r\n\r\ncreate table ");
#line 300 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".Library (
	ID uniqueidentifier constraint PK_Library primary key,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	Abbreviation nvarchar(max),
	[Name] nvarchar(max),
	Notes nvarchar(max),
	Priority int,
	ReservedData nvarchar(max),
	SortFullName nvarchar(100),
	UniqueFullName nvarchar(40) not null constraint DF_Library_UniqueFullName unique);

create unique index IX_Library on ");
#line 317 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Library] ( [ID] );\r\n\r\ncreate table ");
#line 319 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".Location (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_Location primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	Address nvarchar(max),
	CallNumber nvarchar(max),
	LibraryID uniqueidentifier,
	LocationType int NOT NULL constraint DF_Location_LocationType default 0,
	MirrorsReferencePropertyId nvarchar(max),
	Notes nvarchar(max),
	PreviewBehaviour int,
	ReferenceID uniqueidentifier,
	NameUpdateType tinyInt NOT NULL constraint DF_Location_NameUpdateType default 0,
	ReservedData nvarchar(max));

create unique index IX_Location on ");
#line 339 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Location] ( [ID] );\r\n\r\ncreate table ");
#line 341 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".Periodical (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_Periodical primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	ISSN nvarchar(max),
	[Name] nvarchar(max),
	Notes nvarchar(max),
	[Protected] bit NOT NULL constraint DF_Periodical_Protected default 0,
	StandardAbbreviation nvarchar(max),
	UserAbbreviation1 nvarchar(max),
	UserAbbreviation2 nvarchar(max),
	eISSN nvarchar(max),
	Pagination int NOT NULL constraint DF_Periodical_Pagination default 0,
	ReservedData nvarchar(max),
	SortFullName nvarchar(100),
	UniqueFullName nvarchar(40) not null constraint DF_Periodical_UniqueFullName unique);

create unique index IX_Periodical on ");
#line 362 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Periodical] ( [ID] );\r\n\r\ncreate table ");
#line 364 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".Person (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_Person primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	Abbreviation nvarchar(max),
	FirstName nvarchar(max),
	LastName nvarchar(max),
	LastNameForSorting nvarchar(max),
	MiddleName nvarchar(max),
	Notes nvarchar(max),
	Prefix nvarchar(max),
	[Protected] bit NOT NULL constraint DF_Person_Protected default 0,
	Sex int NOT NULL constraint DF_Person_Sex default 0,
	Suffix nvarchar(max),
	Title nvarchar(max),
	ReservedData nvarchar(max),
	SortFullName nvarchar(100),
	UniqueFullName nvarchar(40) not null constraint DF_Person_UniqueFullName unique);

create unique index IX_Person on ");
#line 385 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Person] ( [ID] );\r\n\r\ncreate table ");
#line 387 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ProjectSettings (
	[Key] nvarchar(200) constraint PK_ProjectSettings primary key clustered,
	[Value] nvarchar(max));

create table ");
#line 391 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ProjectUserSettings (
	[Key] nvarchar(200) constraint PK_ProjectUserSettings primary key clustered,
	[Value] nvarchar(max));

create table ");
#line 394 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".Publisher (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_Publisher primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	[Name] nvarchar(max),
	Notes nvarchar(max),
	[Protected] bit NOT NULL constraint DF_Publisher_Protected default 0,
	ReservedData nvarchar(max),
	SortFullName nvarchar(100),
	UniqueFullName nvarchar(40) not null constraint DF_Publisher_UniqueFullName unique);

create unique index IX_Publisher on ");
#line 408 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Publisher] ( [ID] );\r\n\r\ncreate table ");
#line 410 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".Reference (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_Reference primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	Abstract nvarchar(max),
	AbstractFormatted nvarchar(max),
	AbstractComplexity tinyint NOT NULL constraint DF_Reference_AbstractComplexity default 0,
	AbstractSourceTextFormat int NOT NULL constraint DF_Reference_AbstractSourceTextFormat default 0,
	AccessDate nvarchar(max),
	Additions nvarchar(max),
	BibTeXKey nvarchar(max),
	CitationKey nvarchar(max),
	CitationKeyUpdateType int NOT NULL constraint DF_Reference_CitationKeyUpdateType default 0,
	CoverPath nvarchar(max),
	CustomField1 nvarchar(max),
	CustomField2 nvarchar(max),
	CustomField3 nvarchar(max),
	CustomField4 nvarchar(max),
	CustomField5 nvarchar(max),
	CustomField6 nvarchar(max),
	CustomField7 nvarchar(max),
	CustomField8 nvarchar(max),
	CustomField9 nvarchar(max),
	[Date] nvarchar(max),
	Date2 nvarchar(max),
    DateForSorting datetime2,
	DOI nvarchar(max),
	Edition nvarchar(max),
	Evaluation nvarchar(max),
	EvaluationFormatted nvarchar(max),
	EvaluationComplexity tinyint NOT NULL constraint DF_Reference_EvaluationComplexity default 0,
	EvaluationSourceTextFormat int NOT NULL constraint DF_Reference_EvaluationSourceTextFormat default 0,
	HasLabel1 bit NOT NULL constraint DF_Reference_HasLabel1 default 0,
	HasLabel2 bit NOT NULL constraint DF_Reference_HasLabel2 default 0,
	ISBN nvarchar(max),
	[Language] nvarchar(max),
	[LanguageCode] nvarchar(max),
	Notes nvarchar(max),
	[Number] nvarchar(max),
	NumberOfVolumes nvarchar(max),
	OnlineAddress nvarchar(max),
	OriginalCheckedBy nvarchar(max),
	OriginalPublication nvarchar(max),
	PageCount nvarchar(max),
	PageRange nvarchar(max),
	ParallelTitle  nvarchar(max),
	PeriodicalID uniqueidentifier,
	PlaceOfPublication nvarchar(max),
	Price nvarchar(max),
	PubMedID nvarchar(max),
	Rating int NOT NULL constraint DF_Reference_Rating default 0 constraint CK_Reference_Rating CHECK (Rating >= 0 AND Rating <=5),
	ReferenceType nvarchar(max),
	SeriesTitleID uniqueidentifier,
	ShortTitle nvarchar(max),
	ShortTitleUpdateType int NOT NULL constraint DF_Reference_ShortTitleUpdateType default 0,
	SourceOfBibliographicInformation nvarchar(max),
	SpecificField1 nvarchar(max),
	SpecificField2 nvarchar(max),
	SpecificField3 nvarchar(max),
	SpecificField4 nvarchar(max),
	SpecificField5 nvarchar(max),
	SpecificField6 nvarchar(max),
	SpecificField7 nvarchar(max),
	StorageMedium nvarchar(max),
	Subtitle nvarchar(max),
	SubtitleTagged nvarchar(max),
	TableOfContents nvarchar(max),
	TableOfContentsFormatted nvarchar(max),
	TableOfContentsComplexity tinyint NOT NULL constraint DF_Reference_TableOfContentsComplexity default 0,
	TableOfContentsSourceTextFormat int NOT NULL constraint DF_Reference_TableOfContentsSourceTextFormat default 0,
	TextLinks nvarchar(max),
	Title nvarchar(max),
	TitleTagged nvarchar(max),
	TitleInOtherLanguages nvarchar(max),
	TitleSupplement nvarchar(max),
	TitleSupplementTagged nvarchar(max),
	TranslatedTitle nvarchar(max),
	UniformTitle nvarchar(max),
	[Volume] nvarchar(max),
	[Year] nvarchar(max),
	eISBN nvarchar(max),
	PMCID nvarchar(max),
	ArXivID nvarchar(max),
	Affiliation nvarchar(max),
	ReservedData nvarchar(max),
	[StaticIDs]	nvarchar(max) constraint [DF_Reference_StaticIDs] default ('[""' + CONVERT(nvarchar(max), NEWID()) +  '""]') NOT NULL);

create unique index IX_Reference on ");
#line 498 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ( [ID] );\r\n\r\ncreate table ");
#line 500 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ReferenceAuthor (
	[IntID] int identity(1,1) constraint PK_ReferenceAuthor primary key clustered,
	ReferenceID uniqueidentifier,
	PersonID uniqueidentifier,
	[Index] int);

create unique index IX_ReferenceAuthor on ");
#line 505 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceAuthor] ( [ReferenceID], [PersonID], [Index] );\r\n\r\ncreate table ");
#line 507 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ReferenceTranslator (
	[IntID] int identity(1,1) constraint PK_ReferenceTranslator primary key clustered,
	ReferenceID uniqueidentifier,
	PersonID uniqueidentifier,
	[Index] int);

create unique index IX_ReferenceTranslator on ");
#line 512 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceTranslator] ( [ReferenceID], [PersonID], [Index] );\r\n\r\ncreate table ");
#line 514 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ReferenceCategory (
	[IntID] int identity(1,1) constraint PK_ReferenceCategory primary key clustered,
	ReferenceID uniqueidentifier,
	CategoryID uniqueidentifier);

create unique index IX_ReferenceCategory on ");
#line 518 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceCategory] ( [ReferenceID], [CategoryID] );\r\n\r\ncreate table ");
#line 520 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ReferenceCollaborator (
	[IntID] int identity(1,1) constraint PK_ReferenceCollaborator primary key clustered,
	ReferenceID uniqueidentifier,
	PersonID uniqueidentifier,
	[Index] int);

create unique index IX_ReferenceCollaborator on ");
#line 525 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceCollaborator] ( [ReferenceID], [PersonID], [Index] );\r\n\r\ncreate table ");
#line 527 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ReferenceEditor (
	[IntID] int identity(1,1) constraint PK_ReferenceEditor primary key clustered,
	ReferenceID uniqueidentifier,
	PersonID uniqueidentifier,
	[Index] int);

create unique index IX_ReferenceEditor on ");
#line 532 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceEditor] ( [ReferenceID], [PersonID], [Index] );\r\n\r\ncreate table ");
#line 534 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ReferenceGroup (
	[IntID] int identity(1,1) constraint PK_ReferenceGroup primary key clustered,
	ReferenceID uniqueidentifier,
	GroupID uniqueidentifier);

create unique index IX_ReferenceGroup on ");
#line 537 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceGroup] ( [ReferenceID], [GroupID] );\r\n\r\ncreate table ");
#line 539 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ReferenceKeyword (
	[IntID] int identity(1,1) constraint PK_ReferenceKeyword primary key clustered,
	ReferenceID uniqueidentifier,
	KeywordID uniqueidentifier);

create unique index IX_ReferenceKeyword on ");
#line 543 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceKeyword] ( [ReferenceID], [KeywordID] );\r\n\r\ncreate table ");
#line 545 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ReferenceOrganization (
	[IntID] int identity(1,1) constraint PK_ReferenceOrganization primary key clustered,
	ReferenceID uniqueidentifier,
	PersonID uniqueidentifier,
	[Index] int);

create unique index IX_ReferenceOrganization on ");
#line 550 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceOrganization] ( [ReferenceID], [PersonID], [Index] );\r\n\r\ncreate table ");
#line 552 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ReferenceOthersInvolved (
	[IntID] int identity(1,1) constraint PK_ReferenceOthersInvolved primary key clustered,
	ReferenceID uniqueidentifier,
	PersonID uniqueidentifier,
	[Index] int);

create unique index IX_ReferenceOthersInvolved on ");
#line 557 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceOthersInvolved] ( [ReferenceID], [PersonID], [Index] );\r\n\r\ncreate table ");
#line 559 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ReferencePublisher (
	[IntID] int identity(1,1) constraint PK_ReferencePublisher primary key clustered,
	ReferenceID uniqueidentifier,
	PublisherID uniqueidentifier,
	[Index] int);

create unique index IX_ReferencePublisher on ");
#line 563 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferencePublisher] ( [ReferenceID], [PublisherID], [Index] );\r\n\r\ncreate table ");
#line 565 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".ReferenceReference (
	[IntID] int identity(1,1) constraint PK_ReferenceReference primary key clustered,
	ParentReferenceID uniqueidentifier,
	ChildReferenceID uniqueidentifier);

create unique index IX_ReferenceReference on ");
#line 569 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceReference] ( [ParentReferenceID], [ChildReferenceID] );\r\n\r\ncreate tabl" +
                "e ");
#line 571 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".SeriesTitle (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_SeriesTitle primary key clustered,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	[Name] nvarchar(max),
	Notes nvarchar(max),
	[Protected] bit NOT NULL constraint DF_SeriesTitle_Protected default 0,
	StandardAbbreviation nvarchar(max),
	UserAbbreviation1 nvarchar(max),
	UserAbbreviation2 nvarchar(max),
	ReservedData nvarchar(max),
	SortFullName nvarchar(100),
	UniqueFullName nvarchar(40) not null constraint DF_SeriesTitle_UniqueFullName unique);

create unique index IX_SeriesTitle on ");
#line 591 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[SeriesTitle] ( [ID] );\r\n\r\ncreate table ");
#line 593 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".SeriesTitleEditor (
	[IntID] int identity(1,1) constraint PK_SeriesTitleEditor primary key clustered,
	SeriesTitleID uniqueidentifier,
	PersonID uniqueidentifier,
	[Index] int);

create unique index IX_SeriesTitleEditor on ");
#line 598 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[SeriesTitleEditor] ( [SeriesTitleID], [PersonID], [Index] );\r\n\r\ncreate table ");
#line 600 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".TaskItem (
	ID uniqueidentifier NOT NULL,
	[IntID] int identity(1,1) constraint PK_TaskItem primary key,
	CreatedBy nvarchar(max),
	CreatedOn datetime2,
	ModifiedBy nvarchar(max),
	ModifiedOn datetime2,
	DueDate datetime2,
	FileLink nvarchar(max),
	Importance int NOT NULL constraint DF_TaskItem_Importance default 0,
	Name nvarchar(max),
	Notes nvarchar(max),
	ReferenceID uniqueidentifier,
	AssignedTo nvarchar(max),
	AssignedOn datetime2,
	[State] int NOT NULL constraint DF_TaskItem_State default 0,
	ReservedData nvarchar(max));

create unique index IX_TaskItem on ");
#line 621 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".[TaskItem] ( [ID] );

CREATE TABLE ");
#line 623 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".RecycleBin (
	[IntID] int identity(1,1) constraint PK_RecycleBin primary key clustered,
    ID uniqueidentifier, 
    ParentID uniqueidentifier,
	DeletionDate datetime2 NOT NULL,
	DeletedBy nvarchar(max) NOT NULL,
	Description nvarchar(max) NOT NULL,
	EntityType int NOT NULL,
	JsonCompressed nvarchar(max) NOT NULL);

create unique index IX_RecycleBin on ");
#line 633 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(@".[RecycleBin] ( [ID] );


CREATE TABLE ");
#line 637 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".RecycleBinConstraint (\r\n    Version int constraint PK_RecycleBinConstraint primary key clustered);\r\n\r\ngo\r\n\r\n\r\n--------------------------------------------------------------------------------------\r\n--TRIGGERS AND foreign key CONSTRAINTS\r\n--------------------------------------------------------------------------------------\r\n\r\ncreate trigger ");
#line 649 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Annotation_CascadeDelete]\r\n   on ");
#line 650 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Annotation]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete from ");
#line 654 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t" +
                "[TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
#line 657 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Category_CascadeDelete]\r\n   on ");
#line 658 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Category]\r\n   instead of delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\tdelete from " +
                "");
#line 662 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[CategoryCategory] \r\n\twhere \r\n\t\t[ParentCategoryID] IN (select [ID] from [D" +
                "ELETED]) OR\r\n\t\t[SubcategoryID] IN (select [ID] from [DELETED]);\r\n\t\r\n\tdelete fro" +
                "m ");
#line 666 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t" +
                "[TargetID] IN (select [ID] from [DELETED]);\r\n\r\n\tdelete from ");
#line 670 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Category] \r\n\twhere \r\n\t\t[ID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncr" +
                "eate trigger ");
#line 673 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Group_CascadeDelete]\r\n   on ");
#line 674 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Group]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete from ");
#line 678 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t" +
                "[TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
#line 681 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ImportGroup_CascadeDelete]\r\n   on ");
#line 682 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ImportGroup]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete from" +
                " ");
#line 686 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t[" +
                "TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
#line 689 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Keyword_CascadeDelete]\r\n   on ");
#line 690 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Keyword]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete from " +
                "");
#line 694 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t[" +
                "TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
#line 697 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItem_CascadeDelete]\r\n   on ");
#line 698 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItem]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete f" +
                "rom ");
#line 702 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t" +
                "[TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
#line 705 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Library_CascadeDelete]\r\n   on ");
#line 706 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Library]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete from " +
                "");
#line 710 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t" +
                "[TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
#line 713 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Location_CascadeDelete]\r\n   on ");
#line 714 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Location]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete from " +
                "");
#line 718 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t" +
                "[TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
#line 721 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Periodical_CascadeDelete]\r\n   on ");
#line 722 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Periodical]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete fro" +
                "m ");
#line 726 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t" +
                "[TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
#line 729 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Person_CascadeDelete]\r\n   on ");
#line 730 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Person]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete from ");
#line 735 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t[" +
                "TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
#line 738 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Publisher_CascadeDelete]\r\n   on ");
#line 739 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Publisher]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete fro" +
                "m ");
#line 743 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t" +
                "[TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
#line 746 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference_CascadeDelete]\r\n   on ");
#line 747 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference]\r\n   instead of delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\tdelete fro" +
                "m ");
#line 751 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceReference] \r\n\twhere \r\n\t\t[ParentReferenceID] IN (select [ID] from " +
                "[DELETED]) OR\r\n\t\t[ChildReferenceID] IN (select [ID] from [DELETED]);\r\n\r\n\tdelete" +
                " from ");
#line 755 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t" +
                "[TargetID] IN (select [ID] from [DELETED]);\r\n\r\n\tdelete from ");
#line 759 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] \r\n\twhere \r\n\t\t[ID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncr" +
                "eate trigger ");
#line 762 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[SeriesTitle_CascadeDelete]\r\n   on ");
#line 763 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[SeriesTitle]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete f" +
                "rom ");
#line 767 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t" +
                "[TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\ncreate trigger ");
#line 770 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[TaskItem_CascadeDelete]\r\n   on ");
#line 771 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[TaskItem]\r\n   after delete\r\nas \r\nbegin\r\n\tset nocount on;\r\n\r\n\tdelete from" +
                " ");
#line 775 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[EntityLink]\r\n\twhere\r\n\t\t[SourceID] IN (select [ID] from [DELETED]) OR\r\n\t\t[" +
                "TargetID] IN (select [ID] from [DELETED]);\r\nend\r\ngo\r\n\r\n-- Foreign Keys\r\n\r\nalte" +
                "r table ");
#line 778 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Annotation] add constraint [FK_Annotation_Location] foreign key([LocationID])\r" +
                "\n\treferences ");
#line 779 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Location] ([ID])\r\n\ton delete cascade;\r\n\r\n\r\nalter table ");
#line 782 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[CategoryCategory]  add constraint [FK_CategoryCategory_ParentCategory] foreign " +
                "key([ParentCategoryID])\r\n\treferences ");
#line 783 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Category] ([ID]);\r\nalter table ");
#line 784 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[CategoryCategory]  add constraint [FK_CategoryCategory_Subcategory] foreign key" +
                "([SubcategoryID])\r\n\treferences ");
#line 785 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Category] ([ID]);\r\n-- No cascading. Table CategoryCategory contains two column" +
                "s which reference table Category. Double cascading is not supported\r\n-- by SQL Ser" +
                "ver. Instead, we work with the [Category_CascadeDelete] trigger.\r\n\r\nalter table" +
                " ");
#line 789 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ImportGroupReference] add constraint [FK_ImportGroupReference_ImportGroup] for" +
                "eign key([ImportGroupID])\r\n\treferences ");
#line 790 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ImportGroup] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 791 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ImportGroupReference] add constraint [FK_ImportGroupReference_Reference] foreig" +
                "n key([ReferenceID])\r\n\treferences ");
#line 792 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 794 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItem] add constraint [FK_KnowledgeItem_Reference] foreign key([Refere" +
                "nceID])\r\n\treferences ");
#line 795 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 797 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItemCategory] add constraint [FK_KnowledgeItemCategory_Category] foreig" +
                "n key([CategoryID])\r\n\treferences ");
#line 798 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Category] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 799 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItemCategory] add constraint [FK_KnowledgeItemCategory_KnowledgeItem]" +
                " foreign key([KnowledgeItemID])\r\n\treferences ");
#line 800 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItem] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 802 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItemGroup] add constraint [FK_KnowledgeItemGroup_Group] foreign key([G" +
                "roupID])\r\n\treferences ");
#line 803 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Group] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 804 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItemGroup] add constraint [FK_KnowledgeItemGroup_KnowledgeItem] foreig" +
                "n key([KnowledgeItemID])\r\n\treferences ");
#line 805 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItem] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 807 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItemKeyword] add constraint [FK_KnowledgeItemKeyword_Keyword] foreign" +
                " key([KeywordID])\r\n\treferences ");
#line 808 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Keyword] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 809 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItemKeyword] add constraint [FK_KnowledgeItemKeyword_KnowledgeItem] f" +
                "oreign key([KnowledgeItemID])\r\n\treferences ");
#line 810 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[KnowledgeItem] ([ID])\r\n\ton delete cascade;\r\n\r\n\r\nalter table ");
#line 813 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Location] add constraint [FK_Location_Library] foreign key([LibraryID])\r\n\treferen" +
                "ces ");
#line 814 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Library] ([ID])\r\n\ton delete SET NULL;\r\nalter table ");
#line 815 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Location] add constraint [FK_Location_Reference] foreign key([ReferenceID])\r\n\tre" +
                "ferences ");
#line 816 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\n\r\nalter table ");
#line 819 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] add constraint [FK_Reference_Periodical] foreign key([Periodic" +
                "alID])\r\n\treferences ");
#line 820 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Periodical] ([ID])\r\n\ton delete SET NULL;\r\nalter table ");
#line 821 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] add constraint [FK_Reference_SeriesTitle] foreign key([SeriesTitle" +
                "ID])\r\n\treferences ");
#line 822 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[SeriesTitle] ([ID])\r\n\ton delete SET NULL;\r\n\r\n\r\nalter table ");
#line 825 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceAuthor] add constraint [FK_ReferenceAuthor_Person] foreign key([Perso" +
                "nID])\r\n\treferences ");
#line 826 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Person] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 827 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceAuthor] add constraint [FK_ReferenceAuthor_Reference] foreign key([R" +
                "eferenceID])\r\n\treferences ");
#line 828 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 830 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceTranslator] add constraint [FK_ReferenceTranslator_Person] foreign ke" +
                "y([PersonID])\r\n\treferences ");
#line 831 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Person] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 832 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceTranslator] add constraint [FK_ReferenceTranslator_Reference] foreign" +
                " key([ReferenceID])\r\n\treferences ");
#line 833 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 835 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceCategory] add constraint [FK_ReferenceCategory_Category] foreign key(" +
                "[CategoryID])\r\n\treferences ");
#line 836 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Category] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 837 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceCategory] add constraint [FK_ReferenceCategory_Reference] foreign key" +
                "([ReferenceID])\r\n\treferences ");
#line 838 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 840 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceCollaborator] add constraint [FK_ReferenceCollaborator_Person] foreig" +
                "n key([PersonID])\r\n\treferences ");
#line 841 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Person] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 842 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceCollaborator] add constraint [FK_ReferenceCollaborator_Reference] for" +
                "eign key([ReferenceID])\r\n\treferences ");
#line 843 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 845 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceEditor] add constraint [FK_ReferenceEditor_Person] foreign key([Perso" +
                "nID])\r\n\treferences ");
#line 846 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Person] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 847 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceEditor] add constraint [FK_ReferenceEditor_Reference] foreign key([Re" +
                "ferenceID])\r\n\treferences ");
#line 848 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 850 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceGroup] add constraint [FK_ReferenceGroup_Group] foreign key([GroupID" +
                "])\r\n\treferences ");
#line 851 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Group] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 852 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceGroup] add constraint [FK_ReferenceGroup_Reference] foreign key([Refe" +
                "renceID])\r\n\treferences ");
#line 853 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 855 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceKeyword] add constraint [FK_ReferenceKeyword_Keyword] foreign key([K" +
                "eywordID])\r\n\treferences ");
#line 856 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Keyword] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 857 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceKeyword] add constraint [FK_ReferenceKeyword_Reference] foreign key([" +
                "ReferenceID])\r\n\treferences ");
#line 858 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 860 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceOrganization] add constraint [FK_ReferenceOrganization_Person] foreig" +
                "n key([PersonID])\r\n\treferences ");
#line 861 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Person] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 862 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceOrganization] add constraint [FK_ReferenceOrganization_Reference] fo" +
                "reign key([ReferenceID])\r\n\treferences ");
#line 863 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 865 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceOthersInvolved] add constraint [FK_ReferenceOthersInvolved_Person] fo" +
                "reign key([PersonID])\r\n\treferences ");
#line 866 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Person] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 867 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceOthersInvolved] add constraint [FK_ReferenceOthersInvolved_Reference]" +
                " foreign key([ReferenceID])\r\n\treferences ");
#line 868 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 870 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferencePublisher] add constraint [FK_ReferencePublisher_Publisher] foreign k" +
                "ey([PublisherID])\r\n\treferences ");
#line 871 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Publisher] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 872 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferencePublisher] add constraint [FK_ReferencePublisher_Reference] foreign " +
                "key([ReferenceID])\r\n\treferences ");
#line 873 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 875 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[SeriesTitleEditor] add constraint [FK_SeriesTitleEditor_Person] foreign key([" +
                "PersonID])\r\n\treferences ");
#line 876 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Person] ([ID])\r\n\ton delete cascade;\r\nalter table ");
#line 877 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[SeriesTitleEditor] add constraint [FK_SeriesTitleEditor_SeriesTitle] foreign k" +
                "ey([SeriesTitleID])\r\n\treferences ");
#line 878 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[SeriesTitle] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 880 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[TaskItem] add constraint [FK_TaskItem_Reference] foreign key([ReferenceID])\r\n" +
                "\treferences ");
#line 881 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n\ton delete cascade;\r\n\r\nalter table ");
#line 883 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceReference] add  constraint [FK_ReferenceReference_ChildReference] fo" +
                "reign key([ChildReferenceID])\r\n\treferences ");
#line 884 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID]);\r\nalter table ");
#line 885 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ReferenceReference] add constraint [FK_ReferenceReference_ParentReference] for" +
                "eign key([ParentReferenceID])\r\n\treferences ");
#line 886 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[Reference] ([ID])\r\n-- No cascading. Table ReferenceReference contains two co" +
                "lumns which reference table Reference. Double cascading is not supported\r\n-- by S" +
                "QL Server. Instead, we work with the [Reference_CascadeDelete] trigger.\r\n\r\ngo\r\n\r" +
                "\n\r\n\r\ngrant insert on ");
#line 890 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ProjectUserSettings] to ");
#line 890 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameReader));

#line default
#line hidden
        this.Write(";\r\ngrant update on ");
#line 891 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ProjectUserSettings] to ");
#line 891 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameReader));

#line default
#line hidden
        this.Write(";\r\ngrant delete on ");
#line 892 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[ProjectUserSettings] to ");
#line 892 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameReader));

#line default
#line hidden
        this.Write(";\r\n\r\ngo\r\n\r\ncreate procedure ");
#line 896 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[IsManager]\r\nas\r\nbegin\r\n\tselect 1\r\nend;\r\n\r\ngo\r\n\r\ncreate procedure ");
#line 900 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[IsAuthor]\r\nas\r\nbegin\r\n\tselect 1\r\nend;\r\n\r\ngo\r\n\r\ngrant execute on ");
#line 904 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[IsAuthor] to ");
#line 904 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameAuthor));

#line default
#line hidden
        this.Write("; \r\n\r\ngo\r\n\r\ncreate procedure ");
#line 906 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[IsReader]\r\nas\r\nbegin\r\n\tselect 1\r\nend;\r\n\r\ngo\r\n\r\ngrant execute on ");
#line 910 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaName));

#line default
#line hidden
        this.Write(".[IsReader] to ");
#line 910 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"
this.Write(this.ToStringHelper.ToStringWithCulture(quotedSchemaNameReader));

#line default
#line hidden
        this.Write("; \r\n\r\ngo\r\n\r\n-- prüfen da bei Benutzer aus WindowsGroup ein neues Schema==Benut" +
                "zername angelegt wird \r\ndeclare @UserSchemaExists bit;\r\n\r\nif exists (select * fro" +
                "m sys.schemas where name = user_name())\r\nset @UserSchemaExists = 1;\r\nelse\r\nset @" +
                "UserSchemaExists = 0;\r\n\r\ndeclare @UserSchemaExisted bit;\r\nselect @UserSchemaExiste" +
                "d = UserSchemaExisted from #TempTable;\r\n\r\nif (@UserSchemaExisted = 0 and @UserSch" +
                "emaExists = 1)\r\nbegin\r\n\tdeclare @Sql nvarchar(200);\r\n\tset @Sql = \'drop schema \' + " +
                "quotename(user_name());\r\n\texecute sp_executesql @Sql;\r\nend\r\n\r\ndrop table #TempTa" +
                "ble");
        return this.GenerationEnvironment.ToString();
    }
    
#line 917 "C:\Repositories\coding\ZenlaNia.Garvetro.Core\Persistence\SqlScripts\SQL_Server\CreateSqlServerDesktopProject.ttinclude"

    public CreateSqlServerDesktopProject(string schemaName, string userName, string ownerName, SqlServerSyntaxVersion syntaxVersion, string garvetroSchemaName, string dbVersion, string serviceRelease, bool useFileTable)
    {
      this.SchemaName = schemaName;
      this.UserName = userName;
      this.OwnerName = ownerName;
      this.SyntaxVersion = syntaxVersion;
      this.GarvetroSchemaName = garvetroSchemaName;
      this.DbVersion = dbVersion;
      this.ServiceRelease = serviceRelease;
      this.UseFileTable = useFileTable;
    }

    public string DbVersion { get; private set; }

    public string ServiceRelease { get; private set; }

    public string GarvetroSchemaName { get; private set; }

    public string SchemaName { get; private set; }

    public SqlServerSyntaxVersion SyntaxVersion { get; private set; }

    public bool UseFileTable { get; private set; }

    public string UserName { get; private set; }

    public string OwnerName { get; private set; }

#line default
#line hidden
}
}
