using System.Threading;
using System.Threading.Tasks;

namespace System
{
	/// <summary>
	/// Runs an asynchronous method to its end from synchronous code, without the caller's synchronization context
	/// (so a UI thread does not deadlock).
	/// </summary>
	public static class AsyncHelper
	{
		static readonly TaskFactory Factory = new TaskFactory(CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);

		public static void RunSync(Func<Task> function) => Factory.StartNew(function).Unwrap().GetAwaiter().GetResult();

		public static T RunSync<T>(Func<Task<T>> function) => Factory.StartNew(function).Unwrap().GetAwaiter().GetResult();
	}
}
