using Microsoft.ApplicationInsights.Channel;

namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// Wraps an in-memory channel, so the console output comes from the client's post-processing
	/// rather than from the channel.
	/// </summary>
	public class ConsoleTelemetryChannel : TelemetryChannelBase
	{
		/// <summary>
		/// Initializes an instance of the <c>ConsoleTelemetryChannel</c> class.<br/>
		/// https://docs.microsoft.com/en-us/azure/azure-monitor/app/custom-channel
		/// </summary>		
		public ConsoleTelemetryChannel() : base(new InMemoryChannel())
		{
		}
	}
}
