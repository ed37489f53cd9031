/*
 * Reads an item as an envelope of key, version and one flat ZoteroItemDataDto. That class carries
 * bibliographic fields, attachment fields and a note body together, so the same shape serves every
 * item type. Fields a payload does not send stay null. Creators and tags nest ZoteroCreatorDto and
 * ZoteroTagDto, and Collections lists collection keys.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.BackOffice
{
	public class ZoteroItemResponseDto
	{
		public string Key { get; set; }
		public int Version { get; set; }
		public ZoteroItemDataDto Data { get; set; }
	}

	/// <summary>
	/// ItemType says which groups of fields are filled; nothing here enforces which ones a type may
	/// use.
	/// </summary>
	public class ZoteroItemDataDto
	{
		public string Key { get; set; }
		public string ItemType { get; set; }
		public string Title { get; set; }
		public string AbstractNote { get; set; }
		public string PublicationTitle { get; set; }
		public string Volume { get; set; }
		public string Issue { get; set; }
		public string Pages { get; set; }
		/// <summary>
		/// Date and AccessDate stay as unparsed strings, while only DateAdded and DateModified are
		/// converted to DateTime.
		/// </summary>
		public string Date { get; set; }
		public string Publisher { get; set; }
		public string Place { get; set; }
		public string Edition { get; set; }
		public string Series { get; set; }
		public string SeriesNumber { get; set; }
		public string NumPages { get; set; }
		public string DOI { get; set; }
		public string ISBN { get; set; }
		public string ISSN { get; set; }
		public string Url { get; set; }
		public string AccessDate { get; set; }
		public List<ZoteroCreatorDto> Creators { get; set; }
		public List<string> Collections { get; set; }
		public List<ZoteroTagDto> Tags { get; set; }
		/// <summary>
		/// Relations holds untyped values, so check each one's runtime type before casting.
		/// </summary>
		public Dictionary<string, object> Relations { get; set; }
		public string Language { get; set; }
		public string ShortTitle { get; set; }
		public string Rights { get; set; }
		public string Extra { get; set; }
		/// <summary>
		/// ParentItem through Mtime mirror ZoteroAttachmentDto, so one response can describe an
		/// attachment without a second DTO.
		/// </summary>
		public string ParentItem { get; set; }
		public string LinkMode { get; set; }
		public string ContentType { get; set; }
		public string Filename { get; set; }
		public string Md5 { get; set; }
		public long? Mtime { get; set; }
		public string Note { get; set; }

		/// <summary>
		/// The explicit names pin the camel-case keys, and the nullable type leaves a missing or
		/// null timestamp as null.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("dateAdded")]
		public DateTime? DateAdded { get; set; }
		[Newtonsoft.Json.JsonProperty("dateModified")]
		public DateTime? DateModified { get; set; }
	}

	/// <summary>
	/// A creator has either FirstName and LastName or a single Name, so code that formats a creator
	/// has to handle both forms.
	/// </summary>
	public class ZoteroCreatorDto
	{
		public string CreatorType { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Name { get; set; }
	}

	public class ZoteroTagDto
	{
		public string Tag { get; set; }
		/// <summary>
		/// Type is a plain int, so a tag without a type reads as 0.
		/// </summary>
		public int Type { get; set; }
	}
}
