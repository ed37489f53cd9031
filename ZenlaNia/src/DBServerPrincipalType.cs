/*
 * Defines three upper-case principal type codes: Windows user, Windows group and SQL user.
 */
namespace ZenlaNia
{
	public static class DBServerPrincipalType
	{
		public const string WindowsUser = "WINDOWS_USER";
		public const string WindowsGroup = "WINDOWS_GROUP";
		public const string SQLUser = "SQL_USER";
	}
}
