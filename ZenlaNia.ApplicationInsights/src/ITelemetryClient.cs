/*
 * Contract a client must meet for the static Telemetry front to reach it: Telemetry casts
 * TelemetryClientBase.Instance to this interface and forwards each call, so an instance that does
 * not implement it turns every call into a no-op. Context getters and setters read and write the
 * ambient scope, session, operation and client version. StartOperation and StopOperation pair up
 * around timed work, and the Track methods take the caller file and member so that items can name
 * where they came from.
 */
using System;

namespace ZenlaNia.ApplicationInsights
{
	public interface ITelemetryClient
	{
		Version ApplicationVersion { get; set; }
		TelemetryScope GlobalScope { get; }

		TelemetryScope GetCurrentScope();
		string GetCurrentSessionId();
		string GetCurrentOperationId();
		string GetCurrentOperationName();
		string GetCurrentClientVersion();

		void Flush();
		void SetCurrentClientVersion(string value);
		void SetCurrentOperationId(string value);
		void SetCurrentOperationName(string value);
		void SetCurrentScope(TelemetryScope value);
		void SetCurrentSessionId(string value);

		/// <summary>
		/// Each start must be matched by a stop, or by disposing the returned holder, in reverse
		/// order, because a stop restores the id and name that were current when that operation
		/// started.
		/// </summary>
		GarretraDependencyOperationHolder StartOperation(GarretraDependencyTelemetry telemetry);
		GarretraRequestOperationHolder StartOperation(GarretraRequestTelemetry telemetry);
		GarretraDependencyOperationHolder StartOperation(string operationName);
		GarretraDependencyOperationHolder StartOperation(string operationName, string operationId, string parentOperationId);
		void StopOperation(GarretraDependencyOperationHolder operation);
		void StopOperation(GarretraRequestOperationHolder operation);

		/// <summary>
		/// In TelemetryClientBase, null or empty caller values leave the CallerFile and
		/// CallerMember properties off the item.
		/// </summary>
		void TrackDependency(GarretraDependencyTelemetry telemetry, string callerFilePath, string callerMemberName);
		/// <summary>
		/// Each tuple slot is one property; a (null, null) tuple adds nothing.
		/// </summary>
		void TrackDiagnostics(string message, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName);
		void TrackDiagnostics(GarretraTraceTelemetry telemetry, string callerFilePath, string callerMemberName);
		void TrackDiagnostics(Exception exception, SeverityLevel severityLevel, ExceptionFlow flow, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName);
		void TrackDiagnostics(GarretraExceptionTelemetry telemetry, ExceptionFlow flow, string callerFilePath, string callerMemberName);
		void TrackException(Exception exception, SeverityLevel severityLevel, ExceptionFlow flow, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName);
		void TrackException(GarretraExceptionTelemetry telemetry, ExceptionFlow flow, string callerFilePath, string callerMemberName);
		void TrackMetric(GarretraMetricTelemetry telemetry, string callerFilePath, string callerMemberName);
		void TrackTrace(string message, SeverityLevel severityLevel, (string key, object value) property1, (string key, object value) property2, (string key, object value) property3, string callerFilePath, string callerMemberName);
		void TrackTrace(GarretraTraceTelemetry telemetry, string callerFilePath, string callerMemberName);
		void TrackEvent(GarretraEventTelemetry telemetry, string callerFilePath, string callerMemberName);
		void TrackPageView(GarretraPageViewTelemetry telemetry, string callerFilePath, string callerMemberName);
		void TrackRequest(GarretraRequestTelemetry telemetry, string callerFilePath, string callerMemberName);
	}
}
