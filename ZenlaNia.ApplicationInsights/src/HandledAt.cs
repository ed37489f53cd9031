namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// Where a tracked exception was handled; sent as the "HandledAt" property.
	/// </summary>
	public enum HandledAt
	{
		TopOfStack,
		ReThrow,
		UI
	}
}
