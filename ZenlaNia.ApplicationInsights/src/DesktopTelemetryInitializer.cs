/*
 * Stamps each telemetry item with the application version, current operation id and name, session
 * id, client version and operating system version, all read from DesktopTelemetryClient.Instance,
 * so Initialize must have run first. Under the Developers scope it also sets the user id to the
 * user domain name.
 */
namespace ZenlaNia.ApplicationInsights
{
	using Microsoft.ApplicationInsights.Channel;
	using Microsoft.ApplicationInsights.DataContracts;
	using Microsoft.ApplicationInsights.Extensibility;
	using System;

	public class DesktopTelemetryInitializer : ITelemetryInitializer
	{
		public void Initialize(ITelemetry telemetry)
		{
			// Set the component version
			if (DesktopTelemetryClient.Instance.ApplicationVersion != null)
			{
				telemetry.Context.Component.Version = DesktopTelemetryClient.Instance.ApplicationVersion.ToString();
			}

			// There is no ASP.NET Core host container to detect and set the AI operation name automatically
			telemetry.Context.Operation.Id = DesktopTelemetryClient.Instance.GetCurrentOperationId();
			telemetry.Context.Operation.Name = DesktopTelemetryClient.Instance.GetCurrentOperationName();
			telemetry.Context.Session.Id = DesktopTelemetryClient.Instance.GetCurrentSessionId();

			telemetry.Context.GlobalProperties["Client Version"] = DesktopTelemetryClient.Instance.GetCurrentClientVersion();
			telemetry.Context.Device.OperatingSystem = Environment.OSVersion.VersionString;

			if (DesktopTelemetryClient.Instance.GetCurrentScope() == TelemetryScope.Developers)
			{
				// Built on the first Developers-scope item and reused by this initializer for all
				// later items.
				if (_traceContext == null)
				{
					_traceContext = InitializeTraceContext(telemetry);
				}

				telemetry.Context.User.Id = _traceContext.User.Id;
			}
		}

		TelemetryContext InitializeTraceContext(ITelemetry telemetry)
		{
			var context = new TelemetryContext();

			// Stores the user domain name from Environment as the user id.
			context.User.Id = Environment.UserDomainName;

			return context;
		}
		private TelemetryContext _traceContext;
	}
}
