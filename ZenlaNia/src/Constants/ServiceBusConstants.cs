/*
 * Defines two lowercase topic names as compile-time string constants.
 */
namespace ZenlaNia.Constants
{
	public static class ServiceBusConstants
	{
		public const string CacheTopic = "cache";
		public const string CancelWorkerRoleJobTopic = "cancelworkerrolejob";
	}
}
