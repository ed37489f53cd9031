namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Where a settings store keeps its values.
	/// </summary>
	public enum SettingsStoreType
	{
		Temporary,
		Xml,
		SQLite,
		TableStorage,
		SqlServer
	}
}
