namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Toolbar identifier for the publication formatting form.
	/// </summary>
	public enum FormatPublicationFormCommandbarId
	{
		Menu,
		Toolbar
	}
}
