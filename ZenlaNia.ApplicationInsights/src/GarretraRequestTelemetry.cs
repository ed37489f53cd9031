/*
 * Request record that StartOperation completes with a new Id and a timestamp when they are
 * missing, and StopOperation completes with Duration.
 */
using System;

namespace ZenlaNia.ApplicationInsights
{
	public class GarretraRequestTelemetry : GarretraTelemetry
	{
		public TimeSpan Duration { get; set; }
		public string Id { get; set; }
		public string Name { get; set; }
		public string ResponseCode { get; set; }
		public string Source { get; set; }
		public bool? Success { get; set; }
		public Uri Url { get; set; }
	}
}
