namespace System.ComponentModel
{
	/// <summary>
	/// Progress from a <see cref="BackgroundWorker"/> that does not fail when the worker does not report progress.
	/// </summary>
	public static class BackgroundWorkerUtility
	{
		public static void ReportProgressSafe(this BackgroundWorker worker, int percentProgress, object userState = null)
		{
			if (worker == null || !worker.WorkerReportsProgress) return;
			try
			{
				worker.ReportProgress(Math.Max(0, Math.Min(100, percentProgress)), userState);
			}
			catch (InvalidOperationException)
			{
			}
		}
	}
}
