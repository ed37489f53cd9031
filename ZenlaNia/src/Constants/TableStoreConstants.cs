/*
 * Defines one lowercase table name as a compile-time string constant.
 */
namespace ZenlaNia.Constants
{
	public static class TableStoreConstants
	{
		public const string SignalRConnectionCacheTableName = "signalrconnectioncache";
	}
}
