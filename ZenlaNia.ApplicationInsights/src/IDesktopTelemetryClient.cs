/*
 * Contract of the desktop client, which adds a session id and a way to set the global scope.
 */
namespace ZenlaNia.ApplicationInsights
{
	public interface IDesktopTelemetryClient : ITelemetryClient
	{
		string GlobalSessionId { get; }

		void SetGlobalScope(TelemetryScope value);
	}
}
