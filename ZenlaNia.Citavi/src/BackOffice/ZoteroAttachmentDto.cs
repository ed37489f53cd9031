/*
 * Describes an attachment by its key, parent item, link mode, content type, file name, MD5 hash
 * and modification time.
 */
namespace ZenlaNia.Citavi.BackOffice
{
	public class ZoteroAttachmentDto
	{
		public string Key { get; set; }
		public string ParentItem { get; set; }
		public string LinkMode { get; set; }
		public string ContentType { get; set; }
		public string Filename { get; set; }
		public string Md5 { get; set; }
		/// <summary>
		/// Mtime is nullable, so an absent value stays null instead of 0.
		/// </summary>
		public long? Mtime { get; set; }
	}
}
