using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The schemas of a database.
	/// </summary>
	public class SchemaCollection : List<Schema>
	{
		#region Methods

		/// <summary>
		/// The schema named <paramref name="name"/>, ignoring case; null without one.
		/// </summary>
		public Schema Find(string name)
		{
			return Find(schema => schema.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
		}

		#endregion
	}
}
