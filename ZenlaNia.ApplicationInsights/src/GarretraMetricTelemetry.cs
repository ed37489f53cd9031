/*
 * Metric record in which Sum always has a value, while count, bounds and deviation may stay unset.
 */
namespace ZenlaNia.ApplicationInsights
{
	public class GarretraMetricTelemetry : GarretraTelemetry
	{
		public int? Count { get; set; }
		public double? Max { get; set; }
		public double? Min { get; set; }
		public string Name { get; set; }
		public double? StandardDeviation { get; set; }
		public double Sum { get; set; }
	}
}
