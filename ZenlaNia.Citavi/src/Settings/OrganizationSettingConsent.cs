namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// How users came to accept an organization's settings: not at all yet, or by hand.
	/// </summary>
	public enum OrganizationSettingConsent
	{
		None,
		Manual
	}
}
