/*
 * Pairs a location id with its extraction result. The id is set only in the constructor, and the
 * result is written to JSON as its enum name rather than a number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZenlaNia.Citavi.Persistence;
using System;

namespace ZenlaNia.Citavi
{
	public class CloudFullTextExtractionStatus
	{
		#region Properties
		public Guid LocationId { get; private set; }

		[JsonConverter(typeof(StringEnumConverter))]
		public FullTextExtractionResult ExtractionResult { get; set; }
		#endregion Properties

		#region Constructors
		public CloudFullTextExtractionStatus(Guid locationId, FullTextExtractionResult result)
		{
			LocationId = locationId;
			ExtractionResult = result;
		}
		#endregion
	}
}
