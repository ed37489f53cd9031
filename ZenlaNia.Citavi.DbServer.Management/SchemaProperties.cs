using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DbServer.Management
{
	public class SchemaProperties
	{
		#region Properties

		/// <summary>
		/// The folder of the project's attachments; empty for the program's own schema.
		/// </summary>
		public string GarvetroAttachmentsPath { get; set; }

		public int GarvetroServiceRelease { get; set; }

		/// <summary>
		/// The version of the project's tables; null where the schema holds none.
		/// </summary>
		public Version GarvetroVersion { get; set; }

		public List<Permission> Permissions { get; } = new List<Permission>();

		public SchemaType Type { get; set; }

		#endregion
	}
}
