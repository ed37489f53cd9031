namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// How a database user signs in.
	/// </summary>
	public enum UserType
	{
		SqlUser,
		WindowsUser,
		WindowsGroup,
		ExternalUser
	}
}
