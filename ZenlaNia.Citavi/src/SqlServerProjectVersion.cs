/*
 * Reads the project database's version and service release from the DBVersion table in the given
 * schema, using the caller's command, whose CommandText is overwritten.
 */
using System;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using Microsoft.Data.SqlClient;

namespace ZenlaNia.Citavi;

[EditorBrowsable(EditorBrowsableState.Never)]
public class SqlServerProjectVersion
{
	#region Constructors

	public SqlServerProjectVersion(DbCommand command, string schema)
	{
		command.CommandText = $"select [Version], [ServiceRelease] from {schema.QuoteName()}.[DBVersion]";

		using (var reader = command.ExecuteReader())
		{
			// Only the first row is read; Version is parsed from the text of the first column and
			// ServiceRelease converted from the second.
			reader.Read();
			Version = new Version(reader.GetString(0));
			ServiceRelease = Convert.ToInt32(reader[1]);
		}
	}

	#endregion Constructors

	#region Properties

	public int ServiceRelease { get; private set; }

	public Version Version { get; private set; }

	#endregion Properties
}
