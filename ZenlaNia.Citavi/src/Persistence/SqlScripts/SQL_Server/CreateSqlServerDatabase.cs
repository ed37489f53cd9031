using System.CodeDom.Compiler;
using Microsoft.Data.SqlClient;

namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server
{

	#region CreateSqlServerDatabase

	[GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class CreateSqlServerDatabase : CreateSqlServerDatabaseBase
	{
		public virtual string TransformText()
		{
			Write("\r\n--#### NOTE: This logic is copied in the PowerShell script for our Cloud Build Servers. If we change something here, we also have to change it in the PS script. ####\r\n\r\n");

			string quotedSchema = SqlCommandExtensions.QuoteName(SchemaName);

			Write("\r\ncreate schema ");
			Write(quotedSchema);
			Write(" authorization dbo;\r\ngo\r\n\r\ncreate role [Garvetro Project Creator] authorization dbo;\r\ngo\r\n\r\ncreate role [Garvetro User Manager] authorization dbo;\r\ngo\r\n\r\ncreate role [Garvetro Settings Admin] authorization dbo;\r\ngo\r\n\r\n");

			switch (SyntaxVersion)
			{
				case SqlServerSyntaxVersion.SqlServer2008:
				case SqlServerSyntaxVersion.SqlServer2008R2:
					Write("\t\tEXEC sp_addrolemember [db_securityadmin], [Garvetro User Manager];\r\n\t\tEXEC sp_addrolemember [db_accessadmin], [Garvetro User Manager];\r\n");
					break;

				default:
					Write("\t\talter role [db_securityadmin] add MEMBER [Garvetro User Manager];\r\n\t\talter role [db_accessadmin] add MEMBER [Garvetro User Manager];\r\n");
					break;
			}

			Write("\r\ngrant create schema to [Garvetro Project Creator]\r\ngrant create table to [Garvetro Project Creator]\r\ngrant create role to [Garvetro Project Creator]\r\ngrant create procedure to [Garvetro Project Creator]\r\n\r\ncreate table ");
			Write(quotedSchema);
			Write(".[License](\r\n\t[IntID] [int] identity(1,1) constraint PK_License primary key clustered,\r\n\t[ID] uniqueidentifier not null,\r\n\t[License] [nvarchar](max) not null);\r\n\t\r\ncreate unique index IX_License on ");
			Write(quotedSchema);
			Write(".License ( [Id] );\r\n\r\ncreate table ");
			Write(quotedSchema);
			Write(".GarvetroUser(\r\n\t[IntID] [int] identity(1,1) constraint PK_PerSeat primary key clustered,\r\n\t[PrincipalId] [int] not null,\r\n\t[PerSeat] bit not null constraint DF_GarvetroUser_PerSeat default 0);\r\n\r\ncreate unique index IX_PerSeat on ");
			Write(quotedSchema);
			Write(".GarvetroUser ( [PrincipalId] );\r\n\r\ncreate table ");
			Write(quotedSchema);
			Write(".ProjectUser(\r\n\t[IntID] [int] identity(1,1) constraint PK_ProjectUser primary key clustered,\r\n\t[UserId] [nvarchar](200) not null,\r\n\t[ProjectName] [nvarchar](200) not null,\r\n\t[Concurrent] bit not null,\r\n\t[LastAccess] [datetime2](7) not null);\r\n\r\ncreate unique index IX_ProjectUser on ");
			Write(quotedSchema);
			Write(".ProjectUser ( [UserId], [ProjectName] );\r\n\r\ncreate table ");
			Write(quotedSchema);
			Write(".Settings(\r\n\t[IntID] [int] IDENTITY(1,1) primary key clustered, \r\n\t[Name] [nvarchar](50) not null, \r\n\t[Value] [nvarchar](max));\r\n\r\ncreate unique index ix_settings on ");
			Write(quotedSchema);
			Write(".Settings ( [Name] );\r\n\r\ninsert into ");
			Write(quotedSchema);
			Write(".Settings ([Name], [Value]) values ('RequestKey', convert(nvarchar(50), NEWID()));\r\n\r\ncreate type ");
			Write(quotedSchema);
			Write(".[IDTable] as table([ID] [uniqueidentifier] not null);\r\ngo\r\n\r\n-- suser_sname is not supported in SQL Azure, and we don't need it\r\n-- see https://issues.example/4468\r\n");

			Write("\tcreate procedure ");
			Write(quotedSchema);

			if (SyntaxVersion == SqlServerSyntaxVersion.Azure)
			{
				Write(".[ListUsers] (@ProjectName nvarchar(200))\r\n\twith execute as owner\r\n\r\n\tas\r\n\r\n\tselect \r\n\t\tdp.name as UserName,\r\n\t\tdp.type_desc as UserType,\r\n\t\tcase when\r\n\t\t\tis_rolemember('db_owner', dp.name) = 1\r\n\t\tthen\r\n\t\t\t'Owner'\r\n\t\telse\r\n\t\t\tcase when \r\n\t\t\t\tis_rolemember(@ProjectName + ' Manager', dp.name) = 1\r\n\t\t\tthen\r\n\t\t\t\t'Manager'\r\n\t\t\telse\r\n\t\t\t\tcase when\r\n\t\t\t\t\tis_rolemember(@ProjectName + ' Author', dp.name) = 1\r\n\t\t\t\tthen\r\n\t\t\t\t\t'Author'\r\n\t\t\t\telse\r\n\t\t\t\t\tcase when\r\n\t\t\t\t\t\tis_rolemember(@ProjectName + ' Reader', dp.name) = 1\r\n\t\t\t\t\tthen\r\n\t\t\t\t\t\t'Reader'\r\n\t\t\t\t\telse\r\n\t\t\t\t\t\tNULL\r\n\t\t\t\t\tend\r\n\t\t\t\tend\r\n\t\t\tend \r\n\t\tend as Role\r\n\tfrom sys.database_principals dp\r\n\twhere \r\n\t\tdp.type_desc = 'SQL_USER' AND\r\n\t\t(is_rolemember('db_owner', dp.name) = 1 or\r\n\t\tis_rolemember(@ProjectName + ' Manager', dp.name) = 1 or\r\n\t\tis_rolemember(@ProjectName + ' Author', dp.name) = 1 or\r\n\t\tis_rolemember(@ProjectName + ' Reader', dp.name) = 1)\r\n");
			}
			else
			{
				Write(".[ListUsers] (@ProjectName nvarchar(200))\r\n\twith execute as owner\r\n\r\n\tas\r\n\r\n\tselect \r\n\t\tcase\r\n\t\t\twhen \r\n\t\t\t\tdp.type_desc = 'SQL_USER'\r\n\t\t\tthen\r\n\t\t\t\tdp.name\r\n\t\t\telse\r\n\t\t\t\tsuser_sname(dp.sid)\r\n\t\t\tend\tas UserName,\r\n\t\tdp.type_desc as UserType,\r\n\t\tcase when\r\n\t\t\tis_srvrolemember('sysadmin', suser_sname(dp.sid)) = 1 or\r\n\t\t\tis_rolemember('db_owner', dp.name) = 1\r\n\t\tthen\r\n\t\t\t'Owner'\r\n\t\telse\r\n\t\t\tcase when \r\n\t\t\t\tis_rolemember(@ProjectName + ' Manager', dp.name) = 1\r\n\t\t\tthen\r\n\t\t\t\t'Manager'\r\n\t\t\telse\r\n\t\t\t\tcase when\r\n\t\t\t\t\tis_rolemember(@ProjectName + ' Author', dp.name) = 1\r\n\t\t\t\tthen\r\n\t\t\t\t\t'Author'\r\n\t\t\t\telse\r\n\t\t\t\t\tcase when\r\n\t\t\t\t\t\tis_rolemember(@ProjectName + ' Reader', dp.name) = 1\r\n\t\t\t\t\tthen\r\n\t\t\t\t\t\t'Reader'\r\n\t\t\t\t\telse\r\n\t\t\t\t\t\tNULL\r\n\t\t\t\t\tend\r\n\t\t\t\tend\r\n\t\t\tend \r\n\t\tend as Role\r\n\tfrom sys.database_principals dp\r\n\twhere \r\n\t\tdp.type_desc in ('SQL_USER', 'WINDOWS_GROUP', 'WINDOWS_USER') AND\r\n\t\t(is_srvrolemember('sysadmin', suser_sname(dp.sid)) = 1 or\r\n\t\tis_rolemember('db_owner', dp.name) = 1 or\r\n\t\tis_rolemember(@ProjectName + ' Manager', dp.name) = 1 or\r\n\t\tis_rolemember(@ProjectName + ' Author', dp.name) = 1 or\r\n\t\tis_rolemember(@ProjectName + ' Reader', dp.name) = 1)\r\n");
			}

			Write("\r\ngo\r\n\r\ngrant select on schema::");
			Write(quotedSchema);
			Write(" to [public];\r\ngrant execute on schema::");
			Write(quotedSchema);
			Write(" to [public];\r\n");

			WriteTableGrants(quotedSchema, "ProjectUser", "[public]");
			Write("\r\n\r\n");
			WriteTableGrants(quotedSchema, "Settings", "[Garvetro Settings Admin] with grant option");
			Write("\r\n\r\n");
			WriteTableGrants(quotedSchema, "GarvetroUser", "[Garvetro Project Creator] with grant option");
			Write("\r\n\r\n");
			WriteTableGrants(quotedSchema, "GarvetroUser", "[Garvetro User Manager] with grant option");

			return GenerationEnvironment.ToString();
		}

		void WriteTableGrants(string quotedSchema, string tableName, string grantee)
		{
			string[] permissions = { "insert", "update", "delete" };

			for (int i = 0; i < permissions.Length; i++)
			{
				if (i > 0)
					Write("\r\n");

				Write("grant " + permissions[i] + " on ");
				Write(quotedSchema);
				Write("." + tableName + " TO " + grantee + ";");
			}
		}

		public CreateSqlServerDatabase(SqlServerSyntaxVersion syntaxVersion, string schemaName) => (SyntaxVersion, SchemaName) = (syntaxVersion, schemaName);

		public string SchemaName { get; private set; }

		public SqlServerSyntaxVersion SyntaxVersion { get; private set; }
	}

	#endregion

}
