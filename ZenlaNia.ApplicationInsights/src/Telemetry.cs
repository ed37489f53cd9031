/*
 * Static entry point that turns each call into a record and forwards it to
 * TelemetryClientBase.Instance whenever that instance implements ITelemetryClient. Overloads with
 * caller-info parameters pass on the file path and member name the compiler fills in. The params,
 * dictionary and array overloads build the record here and pass null caller info, so their items
 * carry no CallerFile or CallerMember property. Loose properties become string entries through
 * TelemetryClientBase.AddProperties. Current is read on every call, so assigning a new Instance
 * redirects all later calls at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// The front every program uses: each call goes to the client its Initialize set up. Before that
	/// (or without one) calls do nothing and reads give the defaults.
	/// </summary>
	public static class Telemetry
	{
		#region Properties

		/// <summary>
		/// Null both before any instance is set and when the instance does not implement
		/// ITelemetryClient; every member below treats null as no client.
		/// </summary>
		static ITelemetryClient Current => TelemetryClientBase.Instance as ITelemetryClient;

		/// <summary>
		/// The desktop client, or <see langword="null"/> when the program runs another one.
		/// </summary>
		public static IDesktopTelemetryClient Client => TelemetryClientBase.Instance as IDesktopTelemetryClient;

		public static Version ApplicationVersion
		{
			get => Current?.ApplicationVersion;
			set
			{
				// Without a client the assigned version is dropped, so a later read still gives
				// null.
				if (Current != null)
				{
					Current.ApplicationVersion = value;
				}
			}
		}

		/// <summary>
		/// Falls back to None, the scope under which IsSentInScope sends nothing.
		/// </summary>
		public static TelemetryScope GlobalScope => Current?.GlobalScope ?? TelemetryScope.None;

		#endregion

		#region Context

		public static TelemetryScope GetCurrentScope() => Current?.GetCurrentScope() ?? TelemetryScope.None;

		public static string GetCurrentSessionId() => Current?.GetCurrentSessionId();

		public static string GetCurrentOperationId() => Current?.GetCurrentOperationId();

		public static string GetCurrentOperationName() => Current?.GetCurrentOperationName();

		public static void SetCurrentOperationId(string value) => Current?.SetCurrentOperationId(value);

		public static void SetCurrentOperationName(string value) => Current?.SetCurrentOperationName(value);

		/// <summary>
		/// Builds one property for the Track overloads; its key and value become a string entry
		/// through AddProperties, which skips an entry whose key is null.
		/// </summary>
		public static TelemetryProperty Context(string key, object value) => new TelemetryProperty(key, value);

		/// <summary>
		/// Formats with the current culture, while AddProperties writes property values in the
		/// invariant culture; under a German culture 1.5 formats as "1,5" here but is stored as
		/// "1.5" in a property.
		/// </summary>
		public static string FormatString(string format, params object[] args) => string.Format(CultureInfo.CurrentCulture, format, args);

		#endregion

		#region Operations

		/// <summary>
		/// Without a client the holder only carries its item, so callers can still fill it in.
		/// </summary>
		public static GarretraDependencyOperationHolder StartOperation(string operationName)
			=> Current?.StartOperation(operationName) ?? new GarretraDependencyOperationHolder(null, new GarretraDependencyTelemetry { Name = operationName });

		public static void Flush() => Current?.Flush();

		#endregion

		#region Trace

		/// <summary>
		/// The three property slots map one-to-one onto the client's tuple slots; more properties
		/// need the array overloads below.
		/// </summary>
		public static void TrackTrace(string message, SeverityLevel severityLevel = SeverityLevel.Information, TelemetryProperty property1 = default, TelemetryProperty property2 = default, TelemetryProperty property3 = default, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
			=> Current?.TrackTrace(message, severityLevel, property1, property2, property3, callerFilePath, callerMemberName);

		/// <summary>
		/// Builds the item here with Information severity and no caller info.
		/// </summary>
		public static void TrackTrace(string message, params TelemetryProperty[] properties) => TrackTrace(message, SeverityLevel.Information, properties);

		public static void TrackTrace(string message, TelemetryProperty Properties) => TrackTrace(message, SeverityLevel.Information, new[] { Properties });

		/// <summary>
		/// Four properties are more than the client's three slots, so they go through the array
		/// path.
		/// </summary>
		public static void TrackTrace(string message, SeverityLevel severityLevel, TelemetryProperty property1, TelemetryProperty property2, TelemetryProperty property3, TelemetryProperty property4)
			=> TrackTrace(message, severityLevel, new[] { property1, property2, property3, property4 });

		/// <summary>
		/// The item is built and filled even when no client exists; only the final hand-off is
		/// skipped.
		/// </summary>
		static void TrackTrace(string message, SeverityLevel severityLevel, TelemetryProperty[] properties)
		{
			var telemetry = new GarretraTraceTelemetry { Message = message, SeverityLevel = severityLevel };
			AddProperties(telemetry, properties);
			// Null caller info means the item gets no CallerFile or CallerMember property.
			Current?.TrackTrace(telemetry, null, null);
		}

		public static void TrackTrace(GarretraTraceTelemetry telemetry, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
			=> Current?.TrackTrace(telemetry, callerFilePath, callerMemberName);

		/// <summary>
		/// The client turns this into a Verbose trace with the Diagnostics property set to True.
		/// </summary>
		public static void TrackDiagnostics(string message, TelemetryProperty property1 = default, TelemetryProperty property2 = default, TelemetryProperty property3 = default, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
			=> Current?.TrackDiagnostics(message, property1, property2, property3, callerFilePath, callerMemberName);

		#endregion

		#region Exception

		/// <summary>
		/// Defaults to Error severity and Unspecified flow; the client still sends the flow as the
		/// ExceptionFlow property when it is Unspecified.
		/// </summary>
		public static void TrackException(Exception exception, SeverityLevel severityLevel = SeverityLevel.Error, ExceptionFlow exceptionFlow = ExceptionFlow.Unspecified, TelemetryProperty property1 = default, TelemetryProperty property2 = default, TelemetryProperty property3 = default, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
			=> Current?.TrackException(exception, severityLevel, exceptionFlow, property1, property2, property3, callerFilePath, callerMemberName);

		/// <summary>
		/// Drops caller info, unlike the overload above.
		/// </summary>
		public static void TrackException(Exception exception, ExceptionFlow exceptionFlow) => Current?.TrackException(exception, SeverityLevel.Error, exceptionFlow, default, default, default, null, null);

		/// <summary>
		/// The form callers use with the name Flow; nullable, so a call that passes the flow by
		/// position takes the overload above.
		/// </summary>
		public static void TrackException(Exception exception, ExceptionFlow? Flow) => TrackException(exception, Flow ?? ExceptionFlow.Unspecified);

		public static void TrackException(Exception exception, params TelemetryProperty[] properties) => TrackException(exception, SeverityLevel.Error, ExceptionFlow.Unspecified, properties);

		public static void TrackException(Exception exception, SeverityLevel severityLevel, params TelemetryProperty[] properties) => TrackException(exception, severityLevel, ExceptionFlow.Unspecified, properties);

		/// <summary>
		/// The form callers use with the properties as an array of pairs; nullable, so a call that
		/// passes a severity and flow by position takes the overloads above.
		/// </summary>
		public static void TrackException(Exception exception, SeverityLevel? severityLevel, ExceptionFlow? exceptionFlow, (string, object)[] properties)
			=> TrackException(exception, severityLevel ?? SeverityLevel.Error, exceptionFlow ?? ExceptionFlow.Unspecified, Array.ConvertAll(properties, property => (TelemetryProperty)property));

		/// <summary>
		/// Severity goes on the item, while the flow is passed on separately because the client
		/// writes it onto the converted record and not onto this item.
		/// </summary>
		static void TrackException(Exception exception, SeverityLevel severityLevel, ExceptionFlow exceptionFlow, TelemetryProperty[] properties)
		{
			var telemetry = new GarretraExceptionTelemetry { Exception = exception, SeverityLevel = severityLevel };
			AddProperties(telemetry, properties);
			Current?.TrackException(telemetry, exceptionFlow, null, null);
		}

		/// <summary>
		/// The form callers use with the names severity, flow and parameter; nullable, so a call
		/// that passes a severity or flow by position takes the overloads above.
		/// </summary>
		public static void TrackException(Exception exception, SeverityLevel? severity = null, ExceptionFlow? flow = null, params TelemetryProperty[] parameter)
		{
			TrackException(exception, severity ?? SeverityLevel.Error, flow ?? ExceptionFlow.Unspecified, parameter);
		}

		/// <summary>
		/// The item's own SeverityLevel and ExceptionTracking are kept; the client adds the flow
		/// and the caller info.
		/// </summary>
		public static void TrackException(GarretraExceptionTelemetry telemetry, ExceptionFlow exceptionFlow = ExceptionFlow.Unspecified, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
			=> Current?.TrackException(telemetry, exceptionFlow, callerFilePath, callerMemberName);

		/// <summary>
		/// An exception that must not go unnoticed is tracked as Critical.
		/// </summary>
		public static void TrackExceptionImportant(Exception exception, ExceptionFlow exceptionFlow, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
			=> Current?.TrackException(exception, SeverityLevel.Critical, exceptionFlow, default, default, default, callerFilePath, callerMemberName);

		#endregion

		#region Event and request

		/// <summary>
		/// Event with no caller info; its properties go through AddProperties, so values become
		/// invariant-culture strings and null keys are skipped.
		/// </summary>
		public static void TrackEvent(string name, params TelemetryProperty[] properties)
		{
			var telemetry = new GarretraEventTelemetry { Name = name };
			AddProperties(telemetry, properties);
			Current?.TrackEvent(telemetry, null, null);
		}

		/// <summary>
		/// Unlike the params form, entries are copied as given, with no culture conversion, and a
		/// key already present is overwritten.
		/// </summary>
		public static void TrackEvent(string name, IDictionary<string, string> properties)
		{
			var telemetry = new GarretraEventTelemetry { Name = name };
			foreach (var property in properties)
			{
				telemetry.Properties[property.Key] = property.Value;
			}
			Current?.TrackEvent(telemetry, null, null);
		}

		public static void TrackRequest(GarretraRequestTelemetry telemetry, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
			=> Current?.TrackRequest(telemetry, callerFilePath, callerMemberName);

		#endregion

		/// <summary>
		/// Uses the static TelemetryClientBase.AddProperties, so it works without a client; a null
		/// array adds nothing, and a later duplicate key overwrites an earlier one.
		/// </summary>
		static void AddProperties(GarretraTelemetry telemetry, TelemetryProperty[] properties)
		{
			if (properties != null)
			{
				TelemetryClientBase.AddProperties(telemetry.Properties, Array.ConvertAll(properties, property => ((string key, object value))property));
			}
		}
	}
}
