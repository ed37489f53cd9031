/*
 * Page view record holding the page's name, id, duration and address.
 */
using System;

namespace ZenlaNia.ApplicationInsights
{
	public class GarretraPageViewTelemetry : GarretraTelemetry
	{
		public TimeSpan Duration { get; set; }
		public string Id { get; set; }
		public string Name { get; set; }
		public Uri Url { get; set; }
	}
}
