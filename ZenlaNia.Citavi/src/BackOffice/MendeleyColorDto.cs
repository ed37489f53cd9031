/*
 * Holds a colour as three integer channels read from the JSON keys r, g and b.
 */
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.BackOffice
{
	public class MendeleyColorDto
	{
		[JsonProperty("r")]
		public int R { get; set; }

		[JsonProperty("g")]
		public int G { get; set; }

		[JsonProperty("b")]
		public int B { get; set; }
	}
}
