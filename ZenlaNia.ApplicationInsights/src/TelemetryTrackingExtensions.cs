/*
 * Lets callers report an exception or a trace message straight from the value, and passes each
 * call on to the static Telemetry methods. In overloads with CallerFilePath and CallerMemberName,
 * the compiler fills in the calling file and member, so the report carries where it came from.
 * Track builds the exception item itself instead, attaching its extra values as properties before
 * handing it on with the flow and the caller.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// Tracks an exception or a message through <see cref="Telemetry"/> from the value itself.
	/// </summary>
	public static class TelemetryTrackingExtensions
	{
		/// <summary>
		/// Properties left at default carry a null key and, as TelemetryProperty states, are not
		/// sent.
		/// </summary>
		public static void TrackException(this Exception exception, SeverityLevel severityLevel = SeverityLevel.Error, ExceptionFlow exceptionFlow = ExceptionFlow.Unspecified, TelemetryProperty property1 = default, TelemetryProperty property2 = default, TelemetryProperty property3 = default, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
			=> Telemetry.TrackException(exception, severityLevel, exceptionFlow, property1, property2, property3, callerFilePath, callerMemberName);

		/// <summary>
		/// This overload and the next take no caller attributes, so they hand on no caller path or
		/// member name.
		/// </summary>
		public static void TrackException(this Exception exception, ExceptionFlow exceptionFlow) => Telemetry.TrackException(exception, exceptionFlow);

		public static void TrackException(this Exception exception, SeverityLevel severityLevel, TelemetryProperty property1) => Telemetry.TrackException(exception, severityLevel, property1);

		/// <summary>
		/// The form callers use with the names severity, flow and properties.
		/// </summary>
		public static void TrackException(this Exception exception, SeverityLevel? severity = null, ExceptionFlow? flow = null, params TelemetryProperty[] properties) => Telemetry.TrackException(exception, severity, flow, properties);

		/// <summary>
		/// The sub-description and the user property are sent as the "Subdescription" and
		/// "UserProperty" properties.
		/// </summary>
		public static void Track(this Exception exception, SeverityLevel severity = SeverityLevel.Error, ExceptionFlow flow = ExceptionFlow.Unspecified, TelemetryProperty addData = default, TelemetryProperty addData2 = default, string subdescription = null, object userProperty = null, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
		{
			var telemetry = new GarretraExceptionTelemetry { Exception = exception, SeverityLevel = severity };
			// Each TelemetryProperty becomes a tuple through its implicit operator; a null
			// sub-description or user property gets a null key, so it counts as an entry without a
			// key.
			TelemetryClientBase.AddProperties(telemetry.Properties, new (string key, object value)[]
			{
				addData,
				addData2,
				(subdescription != null ? "Subdescription" : null, subdescription),
				(userProperty != null ? "UserProperty" : null, userProperty)
			});
			Telemetry.TrackException(telemetry, flow, callerFilePath, callerMemberName);
		}

		/// <summary>
		/// The HandledAt value becomes the only property; the other two property slots stay empty.
		/// </summary>
		public static void Track(this Exception exception, HandledAt handledAt, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
			=> Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Unspecified, ("HandledAt", handledAt), default, default, callerFilePath, callerMemberName);

		public static void TrackTrace(this string message, SeverityLevel severityLevel = SeverityLevel.Information, TelemetryProperty property1 = default, TelemetryProperty property2 = default, TelemetryProperty property3 = default, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
			=> Telemetry.TrackTrace(message, severityLevel, property1, property2, property3, callerFilePath, callerMemberName);
	}
}
