using System.Configuration;
using Microsoft.ApplicationInsights.Channel;

namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// Hands every item to the channel it wraps. The address the wrapped channel sends to is the
	/// "TelemetryEndpointAddress" app setting; without that setting the items are dropped here, so
	/// nothing leaves the machine.
	/// </summary>
	public abstract class TelemetryChannelBase : ITelemetryChannel
	{
		readonly ITelemetryChannel _channel;

		protected TelemetryChannelBase(ITelemetryChannel channel)
		{
			_channel = channel;
			EndpointAddress = ConfigurationManager.AppSettings["TelemetryEndpointAddress"];
		}

		public bool? DeveloperMode
		{
			get => _channel.DeveloperMode;
			set => _channel.DeveloperMode = value;
		}

		/// <summary>
		/// Only an address given by the setting or set here lets items through, so a channel without
		/// one never sends to the service's public address.
		/// </summary>
		public string EndpointAddress
		{
			get => _channel.EndpointAddress;
			set
			{
				_endpointAddress = value;
				if (!string.IsNullOrEmpty(value))
				{
					_channel.EndpointAddress = value;
				}
			}
		}
		string _endpointAddress;

		public void Send(ITelemetry item)
		{
			if (!string.IsNullOrEmpty(_endpointAddress))
			{
				_channel.Send(item);
			}
		}

		public void Flush() => _channel.Flush();

		public void Dispose() => _channel.Dispose();
	}
}
