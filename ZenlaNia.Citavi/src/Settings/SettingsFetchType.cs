namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Whether a provider reads all values of its store at once or each value when first asked.
	/// </summary>
	public enum SettingsFetchType
	{
		Eager,
		Lazy
	}
}
