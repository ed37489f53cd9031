using ZenlaNia.Citavi.Shell;
using System.Threading;

namespace ZenlaNia.Citavi.Shell
{
	public static class AppLifetime
	{
		private static readonly object _sync = new object();
		private static volatile bool _isShuttingDown;

		private static CancellationTokenSource _shutdownCts = new CancellationTokenSource();

		/// <summary>True, sobald das Programm (Main) beendet wird.</summary>
		public static bool IsShuttingDown => _isShuttingDown;

		/// <summary>Optionaler Token, falls Threads sauber canceln sollen.</summary>
		public static CancellationToken ShutdownToken => _shutdownCts.Token;

		/// <summary>
		/// Setzt das Flag + cancelt laufende Arbeit.
		/// </summary>
		public static void BeginShutdown()
		{
			// Unlocked fast path; the volatile flag makes a finished shutdown visible to every
			// thread without taking the lock.
			if (_isShuttingDown) return;

			lock (_sync)
			{
				// Checked again under the lock so two concurrent callers cannot both cancel; only
				// the first one proceeds.
				if (_isShuttingDown) return;
				_isShuttingDown = true;

				// Cancel runs registered callbacks synchronously and can rethrow their exceptions;
				// these are swallowed so shutdown continues.
				try
				{
					if (!_shutdownCts.IsCancellationRequested)
					{
						_shutdownCts.Cancel();
					}
				}
				catch
				{ /* nie crashen im Shutdown */ }
			}
		}
	}
}
