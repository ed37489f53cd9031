namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// How an exception came to be tracked; sent as the "ExceptionTracking" property unless it is
	/// Automatic.
	/// </summary>
	public enum ExceptionTracking
	{
		Automatic = 0,
		SentByUser
	}
}
