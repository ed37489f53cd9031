/*
 * Holds one person's first and last name from the JSON keys first_name and last_name.
 */
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.BackOffice
{
	public class MendeleyPersonDto
	{
		[JsonProperty("first_name")]
		public string FirstName { get; set; }

		[JsonProperty("last_name")]
		public string LastName { get; set; }
	}
}
