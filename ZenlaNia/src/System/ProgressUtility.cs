/*
 * Sends progress to an IProgress receiver. Every overload ends in the generic ReportSafe, which
 * skips a null receiver and swallows ObjectDisposedException and InvalidOperationException from
 * Report. The overloads that take a percentage clamp it to 0–100 before building a
 * PercentageAndTextProgressInfo.
 */
using System.Threading.Tasks;

namespace System
{
	/// <summary>
	/// Reports progress without failing: a missing receiver is skipped and a receiver that is gone is ignored.
	/// </summary>
	public static class ProgressUtility
	{
		public static void ReportSafe<T>(this IProgress<T> progress, T value)
		{
			if (progress == null) return;
			try
			{
				progress.Report(value);
			}
			catch (ObjectDisposedException)
			{
			}
			catch (InvalidOperationException)
			{
			}
		}

		public static void ReportSafe(this IProgress<PercentageAndTextProgressInfo> progress, string text) => progress.ReportSafe(new PercentageAndTextProgressInfo { Text = text });

		public static void ReportSafe(this IProgress<PercentageAndTextProgressInfo> progress, int percentage) => progress.ReportSafe(new PercentageAndTextProgressInfo { Percentage = Clamp(percentage) });

		public static void ReportSafe(this IProgress<PercentageAndTextProgressInfo> progress, string text, int percentage) => progress.ReportSafe(new PercentageAndTextProgressInfo { Text = text, Percentage = Clamp(percentage) });

		public static void ReportSafe(this IProgress<PercentageAndTextProgressInfo> progress, string text, int percentage, Enum status, object tag = null) =>
			progress.ReportSafe(new PercentageAndTextProgressInfo { Text = text, Percentage = Clamp(percentage), Status = status, Tag = tag });

		public static void ReportSafe(this IProgress<PercentageAndTextProgressInfo> progress, string text, int percentage, object tag) =>
			progress.ReportSafe(new PercentageAndTextProgressInfo { Text = text, Percentage = Clamp(percentage), Tag = tag });

		/// <summary>
		/// Integer division gives a whole percentage: 37 of 120 gives 3700 / 120 = 30. A total of 0
		/// or less gives 0, so there is no division by zero.
		/// </summary>
		public static void ReportSafe(this IProgress<PercentageAndTextProgressInfo> progress, long done, long total) => progress.ReportSafe(total <= 0 ? 0 : (int)(done * 100 / total));

		public static void ReportSafe(this IProgress<int> progress, long done, long total) => progress.ReportSafe(total <= 0 ? 0 : Clamp((int)(done * 100 / total)));

		/// <summary>
		/// Keeps out-of-range values in bounds: 130 (done greater than total) becomes 100, and
		/// negatives become 0.
		/// </summary>
		static int Clamp(int percentage) => Math.Max(0, Math.Min(100, percentage));
	}
}
