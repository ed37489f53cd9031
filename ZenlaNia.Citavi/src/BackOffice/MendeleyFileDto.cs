/*
 * Describes a stored file by its id, owning document id, MIME type, file name and hash; the hash
 * and document id are the fields that match a file to MendeleyAnnotationDto and
 * MendeleyDocumentDto.
 */
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.BackOffice
{
	public class MendeleyFileDto
	{
		[JsonProperty("id")]
		public string Id { get; set; }

		[JsonProperty("document_id")]
		public string DocumentId { get; set; }

		[JsonProperty("mime_type")]
		public string MimeType { get; set; }

		[JsonProperty("file_name")]
		public string FileName { get; set; }

		[JsonProperty("filehash")]
		public string FileHash { get; set; }

		/// <summary>
		/// Size is a long, so files larger than int.MaxValue bytes still fit.
		/// </summary>
		[JsonProperty("size")]
		public long Size { get; set; }
	}
}
