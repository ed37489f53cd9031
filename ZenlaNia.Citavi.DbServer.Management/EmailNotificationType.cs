namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// Which backup results are sent by e-mail. Results that are not mailed go to the event log,
	/// except with OnlySuccess, which reports nothing but successes.
	/// </summary>
	public enum EmailNotificationType
	{
		None,
		All,
		OnlyFailure,
		OnlySuccess
	}
}
