using System.Runtime.Remoting.Messaging;

namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// Values stored in the logical call context, so they follow the call flow into awaited and
	/// started tasks but are not shared with other flows.
	/// </summary>
	public static class CallContext2
	{
		public static object GetData(string name) => CallContext.LogicalGetData(name);

		public static void SetData(string name, object data) => CallContext.LogicalSetData(name, data);
	}
}
