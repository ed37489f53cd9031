/*
 * Event record that carries only a name beyond the shared fields.
 */
namespace ZenlaNia.ApplicationInsights
{
	public class GarretraEventTelemetry : GarretraTelemetry
	{
		public string Name { get; set; }
	}
}
