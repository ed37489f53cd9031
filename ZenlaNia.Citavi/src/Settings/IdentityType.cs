namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Whose identity keys the values of a settings store: the Windows user (User means the same)
	/// or the Citavi account.
	/// </summary>
	public enum IdentityType
	{
		Windows,
		Citavi,

		User = Windows
	}
}
