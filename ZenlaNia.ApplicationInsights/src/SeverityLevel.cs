namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// Severity of a tracked item. The first five values equal those of the library's own severity
	/// level, so a value converts by a plain cast; the other names stand for one of them.
	/// </summary>
	public enum SeverityLevel
	{
		Verbose = 0,
		Information = 1,
		Warning = 2,
		Error = 3,
		Critical = 4,

		Debug = Verbose,
		Suppressed = Verbose,
		High = Error
	}
}
