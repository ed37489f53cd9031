/*
 * Shared core of the concrete telemetry clients. Each Track method converts its item with
 * ToMsTelemetry and ends in Track, which adds the caller file and member. Track then sends the
 * record through the library TelemetryClient only when IsSentInScope allows it under the current
 * scope, and calls PostProcess in every case. Scope, session, operation and client version are
 * kept under fixed names: they are written through CallContext2 and read back through the
 * subclass's GetValueFromContextOrDefault. StartOperation makes an operation current and
 * StopOperation restores the one before it, so operations have to be stopped in the reverse order
 * of starting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;

namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// The work both clients share: each item is converted to the library's record type, passed to
	/// the library client (its initializers, then its channel) when the current scope lets it
	/// through, and then handed to the client's own post-processing.
	/// </summary>
	public abstract class TelemetryClientBase
	{
		#region Fields

		/// <summary>
		/// The library client, built once from the configuration in the constructor; Flush and
		/// every sent item go through it.
		/// </summary>
		readonly TelemetryClient _telemetryClient;

		#endregion

		#region Constructors

		/// <summary>
		/// Without a configuration the desktop channel and initializer are used. The instrumentation
		/// key is the "TelemetryInstrumentationKey" app setting unless the configuration has one.
		/// </summary>
		protected TelemetryClientBase(TelemetryConfiguration configuration)
		{
			// A null configuration is replaced by a fresh one with the desktop initializer and
			// channel; a configuration that is passed in is used as given, apart from the key
			// below.
			if (configuration == null)
			{
				configuration = new TelemetryConfiguration();
				configuration.TelemetryInitializers.Add(new DesktopTelemetryInitializer());
				configuration.TelemetryChannel = new DesktopTelemetryChannel();
			}

			// An empty key in a passed configuration is also taken from the app setting, and a
			// missing setting leaves an empty string, never null.
			if (string.IsNullOrEmpty(configuration.InstrumentationKey))
			{
				configuration.InstrumentationKey = System.Configuration.ConfigurationManager.AppSettings["TelemetryInstrumentationKey"] ?? string.Empty;
			}

			_telemetryClient = new TelemetryClient(configuration);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The single client that the static Telemetry front forwards to; it is a plain static, so
		/// the instance assigned last serves all threads.
		/// </summary>
		public static TelemetryClientBase Instance { get; protected internal set; }

		public Version ApplicationVersion { get; set; }

		/// <summary>
		/// The scope used whenever no Scope value is set in the current context.
		/// </summary>
		public abstract TelemetryScope GlobalScope { get; }

		#endregion

		#region Methods

		#region Context

		/// <summary>
		/// Read as a nullable scope so that an unset entry falls back to GlobalScope instead of the
		/// enum's default; with no Scope set and GlobalScope Extended the result is Extended, while
		/// after SetCurrentScope(None) it is None.
		/// </summary>
		public virtual TelemetryScope GetCurrentScope() => GetValueFromContextOrDefault<TelemetryScope?>("Scope") ?? GlobalScope;

		public virtual string GetCurrentSessionId() => GetValueFromContextOrDefault<string>("SessionId");

		public virtual string GetCurrentOperationId() => GetValueFromContextOrDefault<string>("OperationId");

		public virtual string GetCurrentOperationName() => GetValueFromContextOrDefault<string>("OperationName");

		public virtual string GetCurrentClientVersion() => GetValueFromContextOrDefault<string>("ClientVersion");

		/// <summary>
		/// Subclasses decide where these values are read from; the names must match those the
		/// setters below write through CallContext2.
		/// </summary>
		protected abstract T GetValueFromContextOrDefault<T>(string name);

		/// <summary>
		/// These setters are not virtual, so every client writes context through CallContext2 under
		/// these fixed names.
		/// </summary>
		public void SetCurrentClientVersion(string value) => CallContext2.SetData("ClientVersion", value);

		public void SetCurrentOperationId(string value) => CallContext2.SetData("OperationId", value);

		public void SetCurrentOperationName(string value) => CallContext2.SetData("OperationName", value);

		public void SetCurrentScope(TelemetryScope value) => CallContext2.SetData("Scope", value);

		public void SetCurrentSessionId(string value) => CallContext2.SetData("SessionId", value);

		#endregion

		#region Operations

		/// <summary>
		/// Type InProc marks work inside the process; the overload that takes the item fills in the
		/// id and timestamp.
		/// </summary>
		public GarretraDependencyOperationHolder StartOperation(string operationName) => StartOperation(new GarretraDependencyTelemetry { Name = operationName, Type = "InProc" });

		/// <summary>
		/// The parent id is kept only as the ParentOperationId property, and only when it is
		/// non-empty; an empty operationId is replaced with a new one.
		/// </summary>
		public GarretraDependencyOperationHolder StartOperation(string operationName, string operationId, string parentOperationId)
		{
			var telemetry = new GarretraDependencyTelemetry { Name = operationName, Id = operationId, Type = "InProc" };
			if (!string.IsNullOrEmpty(parentOperationId))
			{
				telemetry.Properties["ParentOperationId"] = parentOperationId;
			}
			return StartOperation(telemetry);
		}

		/// <summary>
		/// The operation's id and name become the current ones until it is stopped.
		/// </summary>
		public GarretraDependencyOperationHolder StartOperation(GarretraDependencyTelemetry telemetry)
		{
			if (string.IsNullOrEmpty(telemetry.Id))
			{
				// Format N gives 32 hex digits without hyphens.
				telemetry.Id = Guid.NewGuid().ToString("N");
			}
			// A timestamp set by the caller is kept; only the default value is replaced with the
			// current UTC time.
			if (telemetry.TimeStamp == default)
			{
				telemetry.TimeStamp = DateTimeOffset.UtcNow;
			}
			// The holder has to be built before the id and name change, because its constructor
			// records the values current now, and the stop puts those back.
			var operation = new GarretraDependencyOperationHolder(this, telemetry);
			SetCurrentOperationId(telemetry.Id);
			SetCurrentOperationName(telemetry.Name);
			return operation;
		}

		public GarretraRequestOperationHolder StartOperation(GarretraRequestTelemetry telemetry)
		{
			if (string.IsNullOrEmpty(telemetry.Id))
			{
				telemetry.Id = Guid.NewGuid().ToString("N");
			}
			if (telemetry.TimeStamp == default)
			{
				telemetry.TimeStamp = DateTimeOffset.UtcNow;
			}
			// Same order as for dependencies: capture the previous operation first, then replace
			// it.
			var operation = new GarretraRequestOperationHolder(this, telemetry);
			SetCurrentOperationId(telemetry.Id);
			SetCurrentOperationName(telemetry.Name);
			return operation;
		}

		/// <summary>
		/// A second stop of the same operation does nothing. The operation that was current when it
		/// started becomes current again before the item is tracked.
		/// </summary>
		public void StopOperation(GarretraDependencyOperationHolder operation)
		{
			// A null holder, or one already stopped, is ignored, so an explicit stop followed by
			// Dispose tracks only once.
			if (operation == null || operation.IsStopped)
			{
				return;
			}
			operation.IsStopped = true;
			// The stopwatch started in the holder's constructor, so the duration covers the time
			// from start to stop.
			operation.Telemetry.Duration = operation.Stopwatch.Elapsed;
			// Restores whatever was current at start. If A starts and then B, stopping B makes A
			// current again; if A is stopped first and B after, A is current after both, because B
			// recorded A.
			SetCurrentOperationId(operation.PreviousOperationId);
			SetCurrentOperationName(operation.PreviousOperationName);
			// Caller info is null, so the item carries no CallerFile or CallerMember property.
			TrackDependency(operation.Telemetry, null, null);
		}

		public void StopOperation(GarretraRequestOperationHolder operation)
		{
			if (operation == null || operation.IsStopped)
			{
				return;
			}
			operation.IsStopped = true;
			operation.Telemetry.Duration = operation.Stopwatch.Elapsed;
			SetCurrentOperationId(operation.PreviousOperationId);
			SetCurrentOperationName(operation.PreviousOperationName);
			TrackRequest(operation.Telemetry, null, null);
		}

		#endregion

		#region Tracking

		public void Flush() => _telemetryClient.Flush();

		/// <summary>
		/// Each of these overloads converts the item and funnels into Track.
		/// </summary>
		public void TrackDependency(GarretraDependencyTelemetry telemetry, string callerFilePath, string callerMemberName) => Track(telemetry.ToMsTelemetry(), callerFilePath, callerMemberName);

		public void TrackMetric(GarretraMetricTelemetry telemetry, string callerFilePath, string callerMemberName) => Track(telemetry.ToMsTelemetry(), callerFilePath, callerMemberName);

		public void TrackEvent(GarretraEventTelemetry telemetry, string callerFilePath, string callerMemberName) => Track(telemetry.ToMsTelemetry(), callerFilePath, callerMemberName);

		public void TrackPageView(GarretraPageViewTelemetry telemetry, string callerFilePath, string callerMemberName) => Track(telemetry.ToMsTelemetry(), callerFilePath, callerMemberName);

		public void TrackRequest(GarretraRequestTelemetry telemetry, string callerFilePath, string callerMemberName) => Track(telemetry.ToMsTelemetry(), callerFilePath, callerMemberName);

		/// <summary>
		/// The three slots go into one array, and AddProperties skips any slot with a null key.
		/// </summary>
		public void TrackTrace(string message, SeverityLevel severityLevel, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName)
		{
			var telemetry = new GarretraTraceTelemetry { Message = message, SeverityLevel = severityLevel };
			AddProperties(telemetry.Properties, new[] { property1, property2, property3 });
			TrackTrace(telemetry, callerFilePath, callerMemberName);
		}

		public void TrackTrace(GarretraTraceTelemetry telemetry, string callerFilePath, string callerMemberName) => Track(telemetry.ToMsTelemetry(), callerFilePath, callerMemberName);

		public void TrackException(Exception exception, SeverityLevel severityLevel, ExceptionFlow flow, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName)
		{
			var telemetry = new GarretraExceptionTelemetry { Exception = exception, SeverityLevel = severityLevel };
			AddProperties(telemetry.Properties, new[] { property1, property2, property3 });
			TrackException(telemetry, flow, callerFilePath, callerMemberName);
		}

		/// <summary>
		/// The flow is sent as the "ExceptionFlow" property, and a tracking other than Automatic as
		/// "ExceptionTracking".
		/// </summary>
		public void TrackException(GarretraExceptionTelemetry telemetry, ExceptionFlow flow, string callerFilePath, string callerMemberName)
		{
			// Flow and tracking are added to the converted record, so they never appear in the
			// item's own Properties.
			var msTelemetry = telemetry.ToMsTelemetry();
			// Always set, so an unspecified flow is sent as "Unspecified".
			msTelemetry.Properties["ExceptionFlow"] = flow.ToString();
			if (telemetry.ExceptionTracking != ExceptionTracking.Automatic)
			{
				msTelemetry.Properties["ExceptionTracking"] = telemetry.ExceptionTracking.ToString();
			}
			Track(msTelemetry, callerFilePath, callerMemberName);
		}

		/// <summary>
		/// Diagnostics are items marked with the "Diagnostics" property; a message without a level
		/// is Verbose, so only the tracing scopes send it.
		/// </summary>
		public void TrackDiagnostics(string message, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName)
		{
			var telemetry = new GarretraTraceTelemetry { Message = message, SeverityLevel = SeverityLevel.Verbose };
			AddProperties(telemetry.Properties, new[] { property1, property2, property3 });
			TrackDiagnostics(telemetry, callerFilePath, callerMemberName);
		}

		public void TrackDiagnostics(GarretraTraceTelemetry telemetry, string callerFilePath, string callerMemberName)
		{
			// Set on the item before conversion, so it travels with the other properties;
			// bool.TrueString is "True".
			telemetry.Properties["Diagnostics"] = bool.TrueString;
			TrackTrace(telemetry, callerFilePath, callerMemberName);
		}

		public void TrackDiagnostics(Exception exception, SeverityLevel severityLevel, ExceptionFlow flow, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName)
		{
			var telemetry = new GarretraExceptionTelemetry { Exception = exception, SeverityLevel = severityLevel };
			AddProperties(telemetry.Properties, new[] { property1, property2, property3 });
			TrackDiagnostics(telemetry, flow, callerFilePath, callerMemberName);
		}

		public void TrackDiagnostics(GarretraExceptionTelemetry telemetry, ExceptionFlow flow, string callerFilePath, string callerMemberName)
		{
			// Unlike the message form, the given severity is kept and only the Diagnostics mark is
			// added.
			telemetry.Properties["Diagnostics"] = bool.TrueString;
			TrackException(telemetry, flow, callerFilePath, callerMemberName);
		}

		/// <summary>
		/// Caller info is added only to records that support properties; the scope check comes
		/// after that, and PostProcess sees the record whether or not it was sent.
		/// </summary>
		void Track(ITelemetry telemetry, string callerFilePath, string callerMemberName)
		{
			if (telemetry is ISupportProperties withProperties)
			{
				if (!string.IsNullOrEmpty(callerFilePath))
				{
					// Keeps only the file name after the last slash or backslash, so
					// C:\src\App\Form1.cs gives Form1.cs; with no separator LastIndexOfAny returns
					// -1 and the whole path is kept.
					withProperties.Properties["CallerFile"] = callerFilePath.Substring(callerFilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
				}
				if (!string.IsNullOrEmpty(callerMemberName))
				{
					withProperties.Properties["CallerMember"] = callerMemberName;
				}
			}

			// The scope is read for each item, so SetCurrentScope takes effect from the next item
			// on.
			if (IsSentInScope(telemetry))
			{
				_telemetryClient.Track(telemetry);
			}

			// Runs for every item, including those the scope filtered out.
			PostProcess(telemetry);
		}

		/// <summary>
		/// None and GlobalOptOut send nothing; the opt-in and minimal scopes send only what
		/// IsCEIPRelevant accepts; every other scope sends everything.
		/// </summary>
		internal bool IsSentInScope(ITelemetry telemetry)
		{
			// The effective scope: the context value when it is set, otherwise GlobalScope.
			switch (GetCurrentScope())
			{
				case TelemetryScope.None:
				case TelemetryScope.GlobalOptOut:
					return false;
				case TelemetryScope.Limited:
				case TelemetryScope.Minimum:
				case TelemetryScope.Default:
				case TelemetryScope.Ceip:
				case TelemetryScope.Extended:
				case TelemetryScope.GlobalOptIn:
				case TelemetryScope.OptInButUseGlobalScope:
					// The subclass decides which items are relevant in these scopes.
					return IsCEIPRelevant(telemetry);
				default:
					return true;
			}
		}

		/// <summary>
		/// Entries without a key are left out; values are written in the invariant culture.
		/// </summary>
		internal static void AddProperties(IDictionary<string, string> target, IEnumerable<(string key, object value)> properties)
		{
			// A null sequence adds nothing.
			if (properties == null)
			{
				return;
			}
			foreach (var property in properties)
			{
				// Entries with a null key are skipped, so a default (null, null) tuple in an
				// unused slot adds nothing.
				if (property.key != null)
				{
					// Values are written in the invariant culture, so 1.5 becomes "1.5" under any
					// culture and a null value becomes an empty string; when a key repeats, the
					// last value is kept.
					target[property.key] = Convert.ToString(property.value, CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// Decides which items the restricted scopes in IsSentInScope may send.
		/// </summary>
		public abstract bool IsCEIPRelevant(ITelemetry value);

		/// <summary>
		/// Called for every tracked item after the send decision, whether or not the item was sent.
		/// </summary>
		protected abstract void PostProcess(ITelemetry telemetry);

		#endregion

		#endregion
	}
}
