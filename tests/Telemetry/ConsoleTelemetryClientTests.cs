/*
 * Swaps the console telemetry client in, captures Console.Out in a StringWriter, and tracks a
 * trace, an exception and an event. It restores the previous client and writer in finally before
 * checking the captured text.
 */
using System;
using System.IO;
using Xunit;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Tests.TelemetryClients
{
	[Collection("Telemetry")]
	public class ConsoleTelemetryClientTests
	{
		[Fact]
		public void TraceAndException_AreWrittenToTheConsole_EventsAreNot()
		{
			// The shared instance is put back afterwards, and the Telemetry collection keeps tests
			// that swap it from running alongside one another.
			var previousClient = TelemetryClientBase.Instance;
			var previousOut = Console.Out;
			var output = new StringWriter();
			var exception = new InvalidOperationException("console exception");
			try
			{
				ConsoleTelemetryClient.Initialize();
				Console.SetOut(output);

				Telemetry.TrackTrace("console trace", SeverityLevel.Warning);
				Telemetry.TrackException(exception, SeverityLevel.Error);
				Telemetry.TrackEvent("console event");
			}
			finally
			{
				Console.SetOut(previousOut);
				TelemetryClientBase.Instance = previousClient;
			}

			var text = output.ToString();
			Assert.Contains("Track: [Message]: console trace [SeverityLevel]: Warning", text);
			Assert.Contains("Exception: [Message]: console exception", text);
			Assert.Contains(exception.ToString(), text);
			Assert.DoesNotContain("console event", text);
		}
	}
}
