/*
 * Sends Application Insights telemetry to the console. Initialize builds the shared client, and
 * its configuration holds only ConsoleTelemetryInitializer and sends through
 * ConsoleTelemetryChannel. The operation id, operation name and client version are read from
 * CallContext2 on each call, while the session id and scope are fixed per client instance.
 * PostProcess turns dependency, exception and trace items into one line of bracketed fields and
 * writes it, coloured by severity, followed by any exception. The ITelemetryClient members at the
 * end forward to the base class.
 */
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.ApplicationInsights.Extensibility.Implementation;
using System;
using System.Configuration;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading;

namespace ZenlaNia.ApplicationInsights
{
	public class ConsoleTelemetryClient : TelemetryClientBase, ITelemetryClient
	{
		/// <summary>
		/// Static, so it holds the configuration of the most recently constructed client; each
		/// construction replaces it.
		/// </summary>
		private static TelemetryConfiguration _telemetryConfiguration;
		/// <summary>
		/// A new GUID per client instance. It is shared by every thread and returned by
		/// GetCurrentSessionId, so a second Initialize call starts a new session id.
		/// </summary>
		public string GlobalSessionId { get; } = Guid.NewGuid().ToString();

		/// <summary>
		/// Prevents a default instance of the <see cref="ConsoleTelemetryClient" /> class from being created.
		/// </summary>
		private ConsoleTelemetryClient() : base(CreateTelemetryConfiguration())
		{
		}

		/// <summary>
		/// Runs before the base constructor receives its argument. Clearing the initializers first
		/// leaves ConsoleTelemetryInitializer as the only one in the configuration.
		/// </summary>
		private static TelemetryConfiguration CreateTelemetryConfiguration()
		{
			_telemetryConfiguration = new TelemetryConfiguration();
			_telemetryConfiguration.TelemetryInitializers.Clear();
			_telemetryConfiguration.TelemetryInitializers.Add(new ConsoleTelemetryInitializer());
			_telemetryConfiguration.TelemetryChannel = new ConsoleTelemetryChannel();
			return _telemetryConfiguration;
		}

		/// <summary>
		/// Backing state for LazyInitializer: the bool marks completion so the factory runs once
		/// per instance, and EnsureInitialized creates the lock object when it is first needed.
		/// </summary>
		private TelemetryScope _globalScope;
		private bool _globalScopeInitialized;
		private object _globalScopeSyncLock;
		public override TelemetryScope GlobalScope => LazyInitializer.EnsureInitialized(ref _globalScope, ref _globalScopeInitialized, ref _globalScopeSyncLock, () =>
		{
			// The TelemetryScope app setting is parsed case-sensitively. A missing key (null), an
			// empty value or an unknown name fails TryParse and falls back to Application. A
			// numeric string parses even when no member has that value.
			if (Enum.TryParse(ConfigurationManager.AppSettings["TelemetryScope"], out TelemetryScope scope))
			{
				return scope;
			}
			return TelemetryScope.Application;
		});

		/// <summary>
		/// Casts the shared base instance; if it holds a client of another type, the cast throws
		/// InvalidCastException.
		/// </summary>
		public static ConsoleTelemetryClient Instance => (ConsoleTelemetryClient)TelemetryClientBase.Instance;

		/// <summary>
		/// Gets the client version stored in the current call context.
		/// </summary>
		/// <returns>Returns the current client version. A <see langword="null"/> return value indicates that no client version has been set.</returns>
		public override string GetCurrentClientVersion() => CallContext2.GetData("ClientVersion") as string;

		/// <summary>
		/// Ignores the call context and returns the per-instance GlobalScope, so the scope is read
		/// from configuration only once.
		/// </summary>
		public override TelemetryScope GetCurrentScope() => GlobalScope;

		/// <summary>
		/// Gets the current session identifier for this telemetry client.
		/// </summary>
		/// <returns>A <c>String</c> value which identifies the current session.</returns>
		public override string GetCurrentSessionId() => GlobalSessionId;

		/// <summary>
		/// Gets the current operation identifier.
		/// </summary>
		/// <returns>A <c>String</c> value which identifies the current operation.</returns>
		public override string GetCurrentOperationId() => CallContext2.GetData("OperationId") as string;

		/// <summary>
		/// Gets the current name of the operation.
		/// </summary>
		/// <returns>A <c>String</c> value which contains the current operation's name.</returns>
		public override string GetCurrentOperationName() => CallContext2.GetData("OperationName") as string;

		/// <summary>
		/// Returns default(T) when nothing is stored under the name, for example 0 for int or null
		/// for string. A stored value of another type makes the unboxing cast throw
		/// InvalidCastException.
		/// </summary>
		protected override T GetValueFromContextOrDefault<T>(string name)
		{
			object value = CallContext2.GetData(name);
			if (value != null)
			{
				return (T)value;
			}
			else
			{
				return default;
			}
		}

		/// <summary>
		/// Initializes the telemetry client.
		/// </summary>
		/// <remarks>
		/// The telemetry client is a static property which allows you to work with
		/// the same telemetry client instance accross all objects.
		/// </remarks>
		public static void Initialize()
		{
			// Each call builds a new client, with a new configuration and session id, and replaces
			// the shared instance.
			TelemetryClientBase.Instance = new ConsoleTelemetryClient();
		}

		/// <summary>
		/// Only exception and trace telemetry can be relevant, and only at Warning or above. A null
		/// SeverityLevel compares false under the lifted &gt;= operator, so such an item returns
		/// false, and every other telemetry type also returns false.
		/// </summary>
		public override bool IsCEIPRelevant(ITelemetry value)
		{
			switch (value)
			{
				case ExceptionTelemetry exceptionTelemtry:
					return exceptionTelemtry.SeverityLevel >= Microsoft.ApplicationInsights.DataContracts.SeverityLevel.Warning;

				case TraceTelemetry traceTelemetry:
					return traceTelemetry.SeverityLevel >= Microsoft.ApplicationInsights.DataContracts.SeverityLevel.Warning;
			}
			return false;
		}

		/// <summary>
		/// The first switch builds the text and the severity, and the second writes them. Telemetry
		/// types other than dependency, exception and trace return before anything is written.
		/// Severity starts at Information, and dependency items never change it, so they always
		/// print in the default colour even when Success is false.
		/// </summary>
		protected override void PostProcess(ITelemetry telemetry)
		{
			var severityLevel = SeverityLevel.Information;
			var sb = new StringBuilder();
			var exception = default(Exception);

			switch (telemetry)
			{
				case DependencyTelemetry dependencyTelemetry:
					sb.Append("Dependency: ");
					sb.Append("[Type]: " + dependencyTelemetry.Type + " ");
					sb.Append("[Name]: " + dependencyTelemetry.Name + " ");
					// Target, Success, ResultCode, Data, Context and Sequence are written only
					// when present; Type, Name and Duration always appear.
					if (!string.IsNullOrEmpty(dependencyTelemetry.Target))
					{
						sb.Append("[Target]: " + dependencyTelemetry.Target + " ");
					}
					if (dependencyTelemetry.Success != null)
					{
						sb.Append($"[Success]: {dependencyTelemetry.Success} ");
					}
					if (!string.IsNullOrEmpty(dependencyTelemetry.ResultCode))
					{
						sb.Append("[ResultCode]: " + dependencyTelemetry.ResultCode + " ");
					}
					sb.Append($"[Duration]: {dependencyTelemetry.Duration} ");
					if (!string.IsNullOrEmpty(dependencyTelemetry.Data))
					{
						sb.Append("[Data]: " + dependencyTelemetry.Data + " ");
					}
					if (dependencyTelemetry.Context != null)
					{
						sb.Append($"[Context]: {dependencyTelemetry.Context} ");
					}
					if (!string.IsNullOrEmpty(dependencyTelemetry.Sequence))
					{
						sb.Append("[Sequence]: " + dependencyTelemetry.Sequence + " ");
					}
					break;

				case ExceptionTelemetry exceptionTelemetry:
					exception = exceptionTelemetry.Exception;
					if (exceptionTelemetry.SeverityLevel.HasValue)
					{
						// The nullable DataContracts level is cast by numeric value into the
						// SeverityLevel used below; without a value, Information is kept.
						severityLevel = (SeverityLevel)exceptionTelemetry.SeverityLevel.Value;
					}
					sb.Append("Exception: ");
					if (!string.IsNullOrEmpty(exceptionTelemetry.Message))
					{
						sb.Append("[Message]: " + exceptionTelemetry.Message + " ");
					}
					if (exceptionTelemetry.Context != null)
					{
						sb.Append($"[Context]: {exceptionTelemetry.Context} ");
					}
					if (!string.IsNullOrEmpty(exceptionTelemetry.Sequence))
					{
						sb.Append("[Sequence]: " + exceptionTelemetry.Sequence + " ");
					}
					break;

				case TraceTelemetry traceTelemetry:
					if (traceTelemetry.SeverityLevel.HasValue)
					{
						severityLevel = (SeverityLevel)traceTelemetry.SeverityLevel.Value;
					}
					sb.Append("Track: ");
					if (!string.IsNullOrEmpty(traceTelemetry.Message))
					{
						sb.Append("[Message]: " + traceTelemetry.Message + " ");
					}
					// Appended even when SeverityLevel is null, in which case the field is empty.
					sb.Append($"[SeverityLevel]: {traceTelemetry.SeverityLevel} ");
					if (!string.IsNullOrEmpty(traceTelemetry.Sequence))
					{
						sb.Append("[Sequence]: " + traceTelemetry.Sequence + " ");
					}
					break;

				default:
					return;
			}

			// Critical and Error print red, Warning dark yellow, and anything else in the current
			// colour. The finally blocks restore the console colour even if writing throws; the
			// default branch changes no colour, so it needs no reset.
			switch (severityLevel)
			{
				case SeverityLevel.Critical:
					try
					{
						Console.ForegroundColor = ConsoleColor.Red;
						// WriteLine(object) prints the builder's text, which ends with a trailing
						// space. Any exception follows on its own line through its ToString, which
						// includes the stack trace.
						Console.WriteLine(sb);
						if (exception != null)
						{
							Console.WriteLine(exception);
						}
					}
					finally
					{
						Console.ResetColor();
					}
					break;

				case SeverityLevel.Error:
					try
					{
						Console.ForegroundColor = ConsoleColor.Red;
						Console.WriteLine(sb);
						if (exception != null)
						{
							Console.WriteLine(exception);
						}
					}
					finally
					{
						Console.ResetColor();
					}
					break;

				case SeverityLevel.Warning:
					try
					{
						Console.ForegroundColor = ConsoleColor.DarkYellow;
						Console.WriteLine(sb);
						if (exception != null)
						{
							Console.WriteLine(exception);
						}
					}
					finally
					{
						Console.ResetColor();
					}
					break;

				default:
					Console.WriteLine(sb);
					if (exception != null)
					{
						Console.WriteLine(exception);
					}
					break;
			}
		}

		#region ITelemetryClient

		/// <summary>
		/// Each member forwards to the base member with the same signature, and calling through
		/// base binds to the base implementation non-virtually. Being explicit, these members are
		/// reachable only through an ITelemetryClient reference.
		/// </summary>
		Version ITelemetryClient.ApplicationVersion { get => base.ApplicationVersion; set => base.ApplicationVersion = value; }

		void ITelemetryClient.Flush() => base.Flush();

		void ITelemetryClient.SetCurrentClientVersion(string value) => base.SetCurrentClientVersion(value);

		void ITelemetryClient.SetCurrentOperationId(string value) => base.SetCurrentOperationId(value);

		void ITelemetryClient.SetCurrentOperationName(string value) => base.SetCurrentOperationName(value);

		void ITelemetryClient.SetCurrentScope(TelemetryScope value) => base.SetCurrentScope(value);

		void ITelemetryClient.SetCurrentSessionId(string value) => base.SetCurrentSessionId(value);

		GarretraDependencyOperationHolder ITelemetryClient.StartOperation(GarretraDependencyTelemetry telemetry) => base.StartOperation(telemetry);

		GarretraRequestOperationHolder ITelemetryClient.StartOperation(GarretraRequestTelemetry telemetry) => base.StartOperation(telemetry);

		GarretraDependencyOperationHolder ITelemetryClient.StartOperation(string operationName) => base.StartOperation(operationName);

		GarretraDependencyOperationHolder ITelemetryClient.StartOperation(string operationName, string operationId, string parentOperationId) => base.StartOperation(operationName, operationId, parentOperationId);

		void ITelemetryClient.StopOperation(GarretraDependencyOperationHolder operation) => base.StopOperation(operation);

		void ITelemetryClient.StopOperation(GarretraRequestOperationHolder operation) => base.StopOperation(operation);

		void ITelemetryClient.TrackDependency(GarretraDependencyTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackDependency(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackDiagnostics(string message, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName) => base.TrackDiagnostics(message, property1, property2, property3, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackDiagnostics(GarretraTraceTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackDiagnostics(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackDiagnostics(Exception exception, SeverityLevel severityLevel, ExceptionFlow flow, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName) => base.TrackDiagnostics(exception, severityLevel, flow, property1, property2, property3, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackDiagnostics(GarretraExceptionTelemetry telemetry, ExceptionFlow flow, string callerFilePath, string callerMemberName) => base.TrackDiagnostics(telemetry, flow, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackException(Exception exception, SeverityLevel severityLevel, ExceptionFlow flow, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName) => base.TrackException(exception, severityLevel, flow, property1, property2, property3, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackException(GarretraExceptionTelemetry telemetry, ExceptionFlow flow, string callerFilePath, string callerMemberName) => base.TrackException(telemetry, flow, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackMetric(GarretraMetricTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackMetric(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackTrace(string message, SeverityLevel severityLevel, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName) => base.TrackTrace(message, severityLevel, property1, property2, property3, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackTrace(GarretraTraceTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackTrace(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackEvent(GarretraEventTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackEvent(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackPageView(GarretraPageViewTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackPageView(telemetry, callerFilePath, callerMemberName);

		void ITelemetryClient.TrackRequest(GarretraRequestTelemetry telemetry, string callerFilePath, string callerMemberName) => base.TrackRequest(telemetry, callerFilePath, callerMemberName);

		#endregion ITelemetryClient
	}
}
