/*
 * Lists format categories as an enum that Json.NET reads and writes as text; each EnumMember value
 * equals its member's name, so the JSON holds names such as "Book" rather than numbers.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
	/// <summary>
	/// Placing the converter on the type applies it wherever this enum is serialized, with no
	/// attribute needed on each property.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public enum GeneralFormat
	{
		/// <summary>
		/// Numbering starts at 1, so the default value 0 names no member of this enum.
		/// </summary>
		[EnumMember(Value = "Archv")]
		Archv = 1,

		[EnumMember(Value = "ArtChapter")]
		ArtChapter = 2,

		[EnumMember(Value = "AudioBook")]
		AudioBook = 3,

		[EnumMember(Value = "Book")]
		Book = 4,

		[EnumMember(Value = "CompFile")]
		CompFile = 5,

		[EnumMember(Value = "Encyc")]
		Encyc = 6,

		[EnumMember(Value = "Game")]
		Game = 7,

		[EnumMember(Value = "Image")]
		Image = 8,

		[EnumMember(Value = "IntMM")]
		IntMM = 9,

		[EnumMember(Value = "Jrnl")]
		Jrnl = 10,

		[EnumMember(Value = "Kit")]
		Kit = 11,

		[EnumMember(Value = "Map")]
		Map = 12,

		[EnumMember(Value = "MsScr")]
		MsScr = 13,

		[EnumMember(Value = "Music")]
		Music = 14,

		[EnumMember(Value = "News")]
		News = 15,

		[EnumMember(Value = "Object")]
		Object = 16,

		[EnumMember(Value = "Snd")]
		Snd = 17,

		[EnumMember(Value = "Toy")]
		Toy = 18,

		[EnumMember(Value = "Video")]
		Video = 19,

		[EnumMember(Value = "Vis")]
		Vis = 20,

		[EnumMember(Value = "Web")]
		Web = 21
	}
}
