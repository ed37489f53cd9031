using System.Configuration;

namespace ZenlaNia.ApplicationInsights.Configuration
{
	/// <summary>
	/// The telemetry settings read from the application's configuration file.
	/// </summary>
	public sealed class Configuration
	{
		public static Configuration Current { get; } = new Configuration();

		/// <summary>
		/// The "DebugMode" app setting; missing or not "true" (in any case) means off.
		/// </summary>
		public bool DebugMode { get; } = bool.TryParse(ConfigurationManager.AppSettings["DebugMode"], out var debugMode) && debugMode;
	}
}
