/*
 * Tests the desktop client through DesktopTelemetryDomain.Client, one Runner in a separate
 * application domain shared by all three tests, so each test sets its own scope first. Requests
 * reaching the local listener are never removed, so each test tags its texts with a new GUID and
 * waits for its own. WaitForReceived polls at most 100 times, 100 ms apart.
 */
using System;
using Xunit;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Tests.TelemetryClients
{
	[Collection("Telemetry")]
	public class DesktopTelemetryClientTests
	{
		[Fact]
		public void TraceAndException_ReachTheDesktopChannel()
		{
			var client = DesktopTelemetryDomain.Client;
			client.SetGlobalScope(TelemetryScope.Full);
			var marker = Guid.NewGuid().ToString("N");

			client.TrackTrace("trace " + marker, SeverityLevel.Information);
			client.TrackException("exception " + marker, SeverityLevel.Error, ExceptionFlow.Handled);
			client.Flush();

			var received = DesktopTelemetryDomain.WaitForReceived("exception " + marker);
			Assert.Contains("trace " + marker, received);
			Assert.Contains("exception " + marker, received);
			Assert.Contains("\"ExceptionFlow\":\"Handled\"", received);
		}

		[Fact]
		public void DevelopersScope_SwitchesTheLocalLogOn_OtherScopesOff()
		{
			var client = DesktopTelemetryDomain.Client;
			client.SetGlobalScope(TelemetryScope.Developers);
			Assert.True(client.IsLocalLogActivated);
			// Empties whatever earlier tests logged, so the next take holds only the two entries
			// below.
			client.TakeLocalLog();

			client.TrackTrace("logged trace", SeverityLevel.Warning);
			client.TrackException("logged exception", SeverityLevel.Error, ExceptionFlow.Handled);

			var entries = client.TakeLocalLog();
			// Entries read level|message|exception message: the trace's exception part is empty,
			// and the exception's entry ends with its message.
			Assert.Contains(entries, entry => entry.StartsWith("WARN|") && entry.Contains("[Message]: logged trace"));
			Assert.Contains(entries, entry => entry.StartsWith("ERROR|") && entry.EndsWith("|logged exception"));

			client.SetGlobalScope(TelemetryScope.Ceip);
			Assert.False(client.IsLocalLogActivated);
			client.TrackTrace("not logged trace", SeverityLevel.Warning);
			Assert.Empty(client.TakeLocalLog());
		}

		[Fact]
		public void CeipScope_SendsOnlyWarningsAndAbove()
		{
			var client = DesktopTelemetryDomain.Client;
			client.SetGlobalScope(TelemetryScope.Ceip);
			var marker = Guid.NewGuid().ToString("N");

			// Verbose lies below Warning, so only the second trace reaches the listener.
			client.TrackTrace("verbose " + marker, SeverityLevel.Verbose);
			client.TrackTrace("warning " + marker, SeverityLevel.Warning);
			client.Flush();

			var received = DesktopTelemetryDomain.WaitForReceived("warning " + marker);
			Assert.Contains("warning " + marker, received);
			Assert.DoesNotContain("verbose " + marker, received);
		}
	}
}
