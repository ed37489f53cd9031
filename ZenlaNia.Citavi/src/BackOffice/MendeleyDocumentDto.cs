/*
 * Maps a JSON document record onto typed properties, with Newtonsoft.Json attributes binding
 * snake_case keys to PascalCase names. People come in as MendeleyPersonDto lists, dates and
 * identifiers stay in their separate raw fields, and folder membership is a list of id strings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.BackOffice
{
	public class MendeleyDocumentDto
	{
		[JsonProperty("id")]
		public string Id { get; set; }

		[JsonProperty("title")]
		public string Title { get; set; }

		[JsonProperty("type")]
		public string Type { get; set; }

		/// <summary>
		/// Authors and Editors share MendeleyPersonDto; a list is null when its key is absent, so
		/// test for null before iterating.
		/// </summary>
		[JsonProperty("authors")]
		public List<MendeleyPersonDto> Authors { get; set; }

		[JsonProperty("editors")]
		public List<MendeleyPersonDto> Editors { get; set; }

		/// <summary>
		/// Year, Month and Day are kept as three nullable parts and never combined here, so a
		/// record with only a year has null Month and Day rather than a made-up date.
		/// </summary>
		[JsonProperty("year")]
		public int? Year { get; set; }

		[JsonProperty("month")]
		public int? Month { get; set; }

		[JsonProperty("day")]
		public int? Day { get; set; }

		[JsonProperty("source")]
		public string Source { get; set; }

		[JsonProperty("volume")]
		public string Volume { get; set; }

		[JsonProperty("issue")]
		public string Issue { get; set; }

		[JsonProperty("pages")]
		public string Pages { get; set; }

		[JsonProperty("publisher")]
		public string Publisher { get; set; }

		[JsonProperty("city")]
		public string City { get; set; }

		[JsonProperty("edition")]
		public string Edition { get; set; }

		[JsonProperty("institution")]
		public string Institution { get; set; }

		[JsonProperty("series")]
		public string Series { get; set; }

		[JsonProperty("chapter")]
		public string Chapter { get; set; }

		[JsonProperty("abstract")]
		public string Abstract { get; set; }

		/// <summary>
		/// DOI, PMID, ISBN, ISSN and ArXiv have their own fields, while Identifiers holds whatever
		/// identifier keys the payload sends; the two sources are not merged, so the same value may
		/// appear in both.
		/// </summary>
		[JsonProperty("doi")]
		public string DOI { get; set; }

		[JsonProperty("pmid")]
		public string PMID { get; set; }

		[JsonProperty("isbn")]
		public string ISBN { get; set; }

		[JsonProperty("issn")]
		public string ISSN { get; set; }

		[JsonProperty("arxiv")]
		public string ArXiv { get; set; }

		[JsonProperty("websites")]
		public List<string> Websites { get; set; }

		[JsonProperty("identifiers")]
		public Dictionary<string, string> Identifiers { get; set; }

		[JsonProperty("keywords")]
		public List<string> Keywords { get; set; }

		[JsonProperty("tags")]
		public List<string> Tags { get; set; }

		[JsonProperty("notes")]
		public string Notes { get; set; }

		/// <summary>
		/// FileAttached is a plain bool, so a missing key reads as false.
		/// </summary>
		[JsonProperty("file_attached")]
		public bool FileAttached { get; set; }

		/// <summary>
		/// Both timestamps are non-nullable, so an absent key yields DateTime.MinValue instead of
		/// null.
		/// </summary>
		[JsonProperty("created")]
		public DateTime Created { get; set; }

		[JsonProperty("last_modified")]
		public DateTime LastModified { get; set; }

		/// <summary>
		/// The property name differs from the JSON key folder_uuids, so searching for the key will
		/// not find FolderIds by name.
		/// </summary>
		[JsonProperty("folder_uuids")]
		public List<string> FolderIds { get; set; }
	}
}
