/*
 * Stamps each telemetry item with values from the shared ConsoleTelemetryClient: the application
 * version when it is set, the current operation id and name, and the session id. When the client's
 * scope is User, it also sets the user id to Environment.UserDomainName.
 */
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.Extensibility;
using System;
using ZenlaNia.ApplicationInsights;
using System.Security.Cryptography;
using Microsoft.ApplicationInsights.DataContracts;

namespace ZenlaNia.ApplicationInsights
{
	public class ConsoleTelemetryInitializer : ITelemetryInitializer
	{
		TelemetryContext _traceContext;

		public ConsoleTelemetryInitializer()
		{
		}

		public void Initialize(ITelemetry telemetry)
		{
			if (ConsoleTelemetryClient.Instance.ApplicationVersion != null)
			{
				telemetry.Context.Component.Version = ConsoleTelemetryClient.Instance.ApplicationVersion.ToString();
			}

			telemetry.Context.Operation.Id = ConsoleTelemetryClient.Instance.GetCurrentOperationId();
			telemetry.Context.Operation.Name = ConsoleTelemetryClient.Instance.GetCurrentOperationName();
			telemetry.Context.Session.Id = ConsoleTelemetryClient.Instance.GetCurrentSessionId();
			if (ConsoleTelemetryClient.Instance.GetCurrentScope() == TelemetryScope.User)
			{
				// Built for the first User-scope item and reused afterwards, so the domain name is
				// read once per initializer.
				if (_traceContext == null)
				{
					_traceContext = InitializeTraceContext(telemetry);
				}
				telemetry.Context.User.Id = _traceContext.User.Id;
			}
		}

		private TelemetryContext InitializeTraceContext(ITelemetry telemetry) => new TelemetryContext()
		{
			User =
			{
				Id = Environment.UserDomainName
			}
		};
	}
}
