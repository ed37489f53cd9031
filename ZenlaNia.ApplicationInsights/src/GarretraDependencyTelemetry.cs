/*
 * Dependency record that StartOperation completes with a new Id and a timestamp when they are
 * missing, and StopOperation completes with the elapsed Duration.
 */
using System;

namespace ZenlaNia.ApplicationInsights
{
	public class GarretraDependencyTelemetry : GarretraTelemetry
	{
		public string Data { get; set; }
		public TimeSpan Duration { get; set; }
		public string Id { get; set; }
		public string Name { get; set; }
		public string ResultCode { get; set; }
		public bool? Success { get; set; }
		public string Target { get; set; }
		public string Type { get; set; }
	}
}
