namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Whether a setting's key carries the settings version or only its name.
	/// </summary>
	public enum PropertyKeyFormat
	{
		Default,
		WithoutVersion
	}
}
