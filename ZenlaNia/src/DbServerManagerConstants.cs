/*
 * Defines two schema name strings, "Citavi" and "Citavi6", as constants.
 */
namespace ZenlaNia
{
	public static class DbServerManagerConstants
	{
		public const string SchemaNameC5 = "Citavi";
		public const string SchemaName = "Citavi6";
	}
}
