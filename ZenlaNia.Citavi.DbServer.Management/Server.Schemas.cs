/*
 * Renames a project schema in one server batch and, once that batch has run, removes this
 * database's entry from SqlServerExtensions._databaseSchemas. The names are passed as @Old and
 * @New through ExecuteOnDatabaseAsync, which opens a fresh connection for the call.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DbServer.Management
{
	public partial class Server
	{
		#region Methods

		/// <summary>
		/// Renames a project: its roles ("name Manager", "name Author", "name Reader") get the new
		/// name, a schema of the new name (same owner) receives all objects, types and schema rights
		/// of the old one, and the old schema is dropped. Runs as one transaction.
		/// </summary>
		public async Task RenameSchemaAsync(Schema schema, string newName, CancellationToken cancellationToken)
		{
			// With xact_abort on, any error rolls back the whole transaction, so nothing is
			// half-renamed. The steps run in a set order. Roles are renamed first, so
			// user_name(grantee) already returns the new role names when the rights are copied.
			// The new schema must exist before anything is transferred. Only objects with
			// parent_object_id = 0 are moved, because constraints and triggers follow their table.
			// The old schema is dropped last, since a schema that still holds objects cannot be
			// dropped. GRANT_WITH_GRANT_OPTION is not a statement keyword, so it becomes "grant
			// ... with grant option"; for example, DENY SELECT to [X Reader] is rewritten as "DENY
			// SELECT on schema::[New] to [X Reader]".
			await ExecuteOnDatabaseAsync(@"set xact_abort on;
begin transaction;
declare @sql nvarchar(max), @name sysname, @state nvarchar(60), @permission nvarchar(128), @grantee sysname;
declare @suffixes table (Suffix nvarchar(20));
insert into @suffixes values (N' Manager'), (N' Author'), (N' Reader');
declare roles cursor local fast_forward for select Suffix from @suffixes where database_principal_id(@Old + Suffix) is not null;
open roles; fetch next from roles into @name;
while @@fetch_status = 0 begin set @sql = N'alter role ' + quotename(@Old + @name) + N' with name = ' + quotename(@New + @name); exec (@sql); fetch next from roles into @name; end
close roles; deallocate roles;
set @name = (select user_name(principal_id) from sys.schemas where name = @Old);
set @sql = N'create schema ' + quotename(@New) + N' authorization ' + quotename(@name); exec (@sql);
declare objects cursor local fast_forward for select name from sys.objects where schema_id = schema_id(@Old) and parent_object_id = 0;
open objects; fetch next from objects into @name;
while @@fetch_status = 0 begin set @sql = N'alter schema ' + quotename(@New) + N' transfer ' + quotename(@Old) + N'.' + quotename(@name); exec (@sql); fetch next from objects into @name; end
close objects; deallocate objects;
declare types cursor local fast_forward for select name from sys.types where schema_id = schema_id(@Old) and is_user_defined = 1;
open types; fetch next from types into @name;
while @@fetch_status = 0 begin set @sql = N'alter schema ' + quotename(@New) + N' transfer type::' + quotename(@Old) + N'.' + quotename(@name); exec (@sql); fetch next from types into @name; end
close types; deallocate types;
declare rights cursor local fast_forward for select state_desc, permission_name, user_name(grantee_principal_id) from sys.database_permissions where class = 3 and major_id = schema_id(@Old);
open rights; fetch next from rights into @state, @permission, @grantee;
while @@fetch_status = 0
begin
	set @sql = case @state when N'GRANT_WITH_GRANT_OPTION' then N'grant ' else @state + N' ' end + @permission + N' on schema::' + quotename(@New) + N' to ' + quotename(@grantee) + case @state when N'GRANT_WITH_GRANT_OPTION' then N' with grant option' else N'' end;
	exec (@sql);
	fetch next from rights into @state, @permission, @grantee;
end
close rights; deallocate rights;
set @sql = N'drop schema ' + quotename(@Old); exec (@sql);
commit transaction;", cancellationToken, ("@Old", schema.Name), ("@New", newName));
			// This runs only after the batch returned; if the batch throws, the entry stays.
			SqlServerExtensions._databaseSchemas.Remove(Database.Name);
		}

		#endregion
	}
}
