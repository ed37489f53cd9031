using System.Collections.Concurrent;
using System.Threading;

namespace System
{
	/// <summary>
	/// Named values that flow with the logical call (across awaits), like the remoting call context.
	/// </summary>
	public static class CallContext2
	{
		static readonly ConcurrentDictionary<string, AsyncLocal<object>> Slots = new ConcurrentDictionary<string, AsyncLocal<object>>();

		public static void SetData(string name, object data) => Slots.GetOrAdd(name, _ => new AsyncLocal<object>()).Value = data;

		public static object GetData(string name) => Slots.TryGetValue(name, out var slot) ? slot.Value : null;
	}
}
