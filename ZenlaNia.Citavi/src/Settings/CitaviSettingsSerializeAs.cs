namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// How a setting's value is written to its store. ProviderSpecific picks String for strings
	/// and primitives and Json for everything else.
	/// </summary>
	public enum CitaviSettingsSerializeAs
	{
		String,
		Xml,
		Binary,
		Json,
		ProviderSpecific
	}
}
