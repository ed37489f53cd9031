namespace ZenlaNia.Citavi.Search
{
	/// <summary>
	/// The group a search field is listed under.
	/// </summary>
	public enum VirtualSearchFieldGroup
	{
		Common,
		Other
	}
}
