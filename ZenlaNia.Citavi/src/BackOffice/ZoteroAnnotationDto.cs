/*
 * Reads an annotation as an envelope of key, version and a ZoteroAnnotationDataDto payload; the
 * payload repeats the key and names its parent item.
 */
using System.Collections.Generic;

namespace ZenlaNia.Citavi.BackOffice
{
	public class ZoteroAnnotationDto
	{
		/// <summary>
		/// No JsonProperty attributes are set, so JSON names must match these property names under
		/// the serializer's name matching.
		/// </summary>
		public string Key { get; set; }
		public int Version { get; set; }
		public ZoteroAnnotationDataDto Data { get; set; }
	}

	public class ZoteroAnnotationDataDto
	{
		public string Key { get; set; }
		public string ItemType { get; set; }
		public string ParentItem { get; set; }
		public string AnnotationType { get; set; }
		public string AnnotationText { get; set; }
		public string AnnotationComment { get; set; }
		/// <summary>
		/// Colour, page label and sort index stay as raw strings and are not parsed here.
		/// </summary>
		public string AnnotationColor { get; set; }
		public string AnnotationPageLabel { get; set; }
		public string AnnotationSortIndex { get; set; }
		/// <summary>
		/// Tags is null when the payload has no tags array.
		/// </summary>
		public List<ZoteroTagDto> Tags { get; set; }
	}
}
