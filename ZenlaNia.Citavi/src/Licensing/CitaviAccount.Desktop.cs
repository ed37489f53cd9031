using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Licensing
{
	public static partial class CitaviAccount
	{
		// After an interactive login the desktop also asks whether this is the user's first desktop login.
		public static Task RunPostLoginTasksAsync()
		{
			return RunPostLoginTasksAsync(true, CancellationToken.None);
		}
	}
}
