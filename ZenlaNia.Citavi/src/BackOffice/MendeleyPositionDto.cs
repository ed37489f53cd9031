/*
 * Describes a rectangle on a page by its top-left and bottom-right MendeleyCoordinateDto corners,
 * with each corner holding doubles read from x and y.
 */
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.BackOffice
{
	public class MendeleyPositionDto
	{
		/// <summary>
		/// Unlike the annotation's nullable Page, this Page is a plain int, so a missing key reads
		/// as 0.
		/// </summary>
		[JsonProperty("page")]
		public int Page { get; set; }

		[JsonProperty("top_left")]
		public MendeleyCoordinateDto TopLeft { get; set; }

		[JsonProperty("bottom_right")]
		public MendeleyCoordinateDto BottomRight { get; set; }
	}

	public class MendeleyCoordinateDto
	{
		[JsonProperty("x")]
		public double X { get; set; }

		[JsonProperty("y")]
		public double Y { get; set; }
	}
}
