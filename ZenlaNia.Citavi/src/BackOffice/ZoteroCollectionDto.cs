/*
 * Reads a collection as an envelope of key, version and ZoteroCollectionDataDto; ParentCollection
 * links collections into a tree.
 */
using System.Collections.Generic;

namespace ZenlaNia.Citavi.BackOffice
{
	public class ZoteroCollectionDto
	{
		public string Key { get; set; }
		public int Version { get; set; }
		public ZoteroCollectionDataDto Data { get; set; }
	}

	public class ZoteroCollectionDataDto
	{
		public string Key { get; set; }
		public string Name { get; set; }
		public string ParentCollection { get; set; }
		/// <summary>
		/// Relations values are untyped object, so callers must check each value's runtime type
		/// before using it.
		/// </summary>
		public Dictionary<string, object> Relations { get; set; }
	}
}
