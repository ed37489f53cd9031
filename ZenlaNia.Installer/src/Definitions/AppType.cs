namespace ZenlaNia.Installer.Definitions
{
	/// <summary>
	/// The installable parts; each has its own setup archive and transaction collection.
	/// </summary>
	public enum AppType
	{
		Citavi,
		PdfPicker,
		FirefoxPicker,
		InternetExplorerPicker
	}
}
