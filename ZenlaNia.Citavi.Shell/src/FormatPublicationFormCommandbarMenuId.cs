namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Menu identifier for the publication formatting form.
	/// </summary>
	public enum FormatPublicationFormCommandbarMenuId
	{
		File,
		Edit,
		View,
		Citation,
		Format,
		Window,
		Help
	}
}
