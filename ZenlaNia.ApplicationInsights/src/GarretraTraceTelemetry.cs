/*
 * Trace record: a message with its severity, also used for diagnostics.
 */
namespace ZenlaNia.ApplicationInsights
{
	public class GarretraTraceTelemetry : GarretraTelemetry
	{
		public string Message { get; set; }
		public SeverityLevel SeverityLevel { get; set; }
	}
}
