namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// How much a client sends to its channel: nothing (None, GlobalOptOut), only the items its
	/// IsCEIPRelevant accepts (the opt-in and minimal scopes), or everything (the tracing scopes).
	/// </summary>
	public enum TelemetryScope
	{
		None = 0,
		GlobalOptOut,
		Limited,
		Minimum,
		Default,
		Ceip,
		Extended,
		GlobalOptIn,
		OptInButUseGlobalScope,
		Trace,
		Full,
		Application,
		Citavi,
		ClientWordAddin,
		Saas,
		User,
		Developers,

		DevOnly = Developers
	}
}
