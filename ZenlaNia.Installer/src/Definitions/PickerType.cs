namespace ZenlaNia.Installer.Definitions
{
	/// <summary>
	/// The host programs a picker is installed into.
	/// </summary>
	public enum PickerType
	{
		Pdf,
		Firefox,
		InternetExplorer
	}
}
