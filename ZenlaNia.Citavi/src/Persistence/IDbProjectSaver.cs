using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// A project saver that writes through one open database connection. The per-database
	/// writers and the changeset manager read the pending changes and the connection from it.
	/// </summary>
	internal interface IDbProjectSaver
	{
		Dictionary<Object, EntityChange> ChangesetMap { get; }
		DbConnection Connection { get; }
		Project Project { get; }
		Dictionary<Object, EntityChange> SaveMap { get; }
	}
}
