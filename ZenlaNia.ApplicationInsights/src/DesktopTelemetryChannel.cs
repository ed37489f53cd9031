/*
 * Supplies the telemetry channel base with an in-memory Application Insights channel.
 */
using Microsoft.ApplicationInsights.Channel;

namespace ZenlaNia.ApplicationInsights
{
	public class DesktopTelemetryChannel : TelemetryChannelBase
	{
		public DesktopTelemetryChannel() : base(new InMemoryChannel())
		{
		}
	}
}
