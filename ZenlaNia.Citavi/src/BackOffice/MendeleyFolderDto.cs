/*
 * Maps a JSON folder with an id, a name, an optional parent id that builds a hierarchy, and
 * created and modified timestamps.
 */
using System;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.BackOffice
{
	public class MendeleyFolderDto
	{
		[JsonProperty("id")]
		public string Id { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("parent_id")]
		public string ParentId { get; set; }

		[JsonProperty("created")]
		public DateTime Created { get; set; }

		/// <summary>
		/// This record uses the key modified, not last_modified as the annotation and document
		/// records do.
		/// </summary>
		[JsonProperty("modified")]
		public DateTime Modified { get; set; }
	}
}
