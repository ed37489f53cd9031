using System;
using System.Diagnostics;

namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// A running request operation: its id and name are the current operation while it runs, and
	/// stopping or disposing it tracks the item with the elapsed duration. Without a client it only
	/// carries the item.
	/// </summary>
	public class GarretraRequestOperationHolder : IDisposable
	{
		internal GarretraRequestOperationHolder(TelemetryClientBase client, GarretraRequestTelemetry telemetry)
		{
			Client = client;
			Telemetry = telemetry;
			PreviousOperationId = client?.GetCurrentOperationId();
			PreviousOperationName = client?.GetCurrentOperationName();
			Stopwatch = Stopwatch.StartNew();
		}

		internal TelemetryClientBase Client { get; }
		internal string PreviousOperationId { get; }
		internal string PreviousOperationName { get; }
		internal Stopwatch Stopwatch { get; }
		internal bool IsStopped { get; set; }

		public GarretraRequestTelemetry Telemetry { get; }

		public void Dispose() => Client?.StopOperation(this);
	}
}
