/*
 * Holds an error message and a numeric code.
 */
namespace ZenlaNia.Citavi.BackOffice
{
	public class ZoteroApiErrorDto
	{
		public string Message { get; set; }
		public int Code { get; set; }
	}
}
