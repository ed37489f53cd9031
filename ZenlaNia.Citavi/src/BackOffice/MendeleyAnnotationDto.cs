/*
 * Maps a JSON annotation record onto typed properties, using Newtonsoft.Json attributes to bind
 * snake_case keys such as document_id and last_modified to PascalCase names. Color and Positions
 * nest MendeleyColorDto and MendeleyPositionDto objects, and DocumentId and FileHash give the file
 * and document it belongs to.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.BackOffice
{
	public class MendeleyAnnotationDto
	{
		[JsonProperty("id")]
		public string Id { get; set; }

		[JsonProperty("type")]
		public string Type { get; set; }

		[JsonProperty("document_id")]
		public string DocumentId { get; set; }

		[JsonProperty("filehash")]
		public string FileHash { get; set; }

		/// <summary>
		/// Page is nullable, so a missing or null page stays null instead of becoming 0.
		/// </summary>
		[JsonProperty("page")]
		public int? Page { get; set; }

		[JsonProperty("text")]
		public string Text { get; set; }

		[JsonProperty("note")]
		public string Note { get; set; }

		[JsonProperty("color")]
		public MendeleyColorDto Color { get; set; }

		[JsonProperty("positions")]
		public List<MendeleyPositionDto> Positions { get; set; }

		/// <summary>
		/// Created and LastModified are not nullable: a missing key leaves DateTime.MinValue, and a
		/// JSON null fails to convert.
		/// </summary>
		[JsonProperty("created")]
		public DateTime Created { get; set; }

		[JsonProperty("last_modified")]
		public DateTime LastModified { get; set; }
	}
}
